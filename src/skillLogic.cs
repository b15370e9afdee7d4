/*
 * skillInfo holds one skill's id, quality, level and slot. skillLogic sets Ins in Awake and keeps
 * the player's skills and two skill panels. initPlayerSkills needs skill_ui_pack.Ins to be set. It
 * clears the pack, copies the template item once per skill, fills each copy and lets UIGrid lay
 * them out. Each panel method shows its own panel and hides the other.
 */
using UnityEngine;
using System.Collections.Generic;

public class skillInfo
{
    public int id;
    public int quality;
    public int lvl;
    public int pos;
}

/// <summary>
/// 技能逻辑: the player's skills, the skill panel and the forge.
/// </summary>
public class skillLogic : MonoBehaviour
{
    public static skillLogic Ins;

    public List<skillInfo> player_skills = new List<skillInfo>();
    public int forge_skill_id;
    public GameObject UI_Panle_SkillReinforce;
    public GameObject UI_Panle_SkillUpgrade;

    void Awake()
    {
        Ins = this;
    }

    /// <summary>
    /// Rebuilds the pack: one copy of the skill item per player skill, named by its id.
    /// </summary>
    public void initPlayerSkills()
    {
        GameObject pack = skill_ui_pack.Ins.skillPack;
        // Counting down keeps the remaining indices valid, since Destroy takes each child out of
        // the list at once.
        for (int i = pack.transform.childCount - 1; i >= 0; --i)
        {
            GameObject.Destroy(pack.transform.GetChild(i).gameObject);
        }
        foreach (skillInfo info in player_skills)
        {
            GameObject item = NGUITools.AddChild(pack, skill_ui_pack.Ins.skillItem);
            item.name = info.id.ToString();
            // The copies inherit the template's inactive flag. Reposition skips inactive children,
            // so without this none would be placed.
            item.SetActive(true);
            item.GetComponent<skill_ui_info>().initInfo(info.id, info.quality, info.lvl, info.pos);
        }
        pack.GetComponent<UIGrid>().Reposition();
    }

    public void put_skill_to_forge(int id)
    {
        forge_skill_id = id;
    }

    public void init_Reinforce_panel()
    {
        UI_Panle_SkillReinforce.SetActive(true);
        UI_Panle_SkillUpgrade.SetActive(false);
    }

    public void init_upgrade_panel()
    {
        UI_Panle_SkillUpgrade.SetActive(true);
        UI_Panle_SkillReinforce.SetActive(false);
    }
}
