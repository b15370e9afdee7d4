/*
 * Clicking builds the player's skill info through skillLogic, then logs.
 */
using UnityEngine;

public class skill_info_click : MonoBehaviour
{
    void OnClick()
    {
        //打开技能信息
        skillLogic.Ins.initPlayerSkills();

        Debug.Log( "装备面板弹出...");
    }

}
