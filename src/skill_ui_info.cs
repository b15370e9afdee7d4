/*
 * Holds one skill slot's id, quality, level and position, set by initInfo; clicking sends skill_id
 * to skillLogic's forge.
 */
using UnityEngine;

public class skill_ui_info : MonoBehaviour
{
    public int skill_id;
    public int quality;
    public int lvl;
    public int pos;

    void OnClick()
    {
        Debug.Log("技能点击 id:  "+ skill_id);
        //鼠标点击技能
        skillLogic.Ins.put_skill_to_forge(skill_id);

    }

    public void initInfo(int id, int q, int l, int p)
    {
        skill_id = id;
        quality = q;
        lvl = l;
        pos = p;
    }


}
