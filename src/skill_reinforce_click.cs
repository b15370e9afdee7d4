/*
 * Clicking opens the skill reinforce panel through skillLogic.
 */
using UnityEngine;

public class skill_reinforce_click : MonoBehaviour {

    void OnClick()
    {
        skillLogic.Ins.init_Reinforce_panel();
        Debug.Log("equip_reinforce_click");
    }
}
