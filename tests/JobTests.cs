using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The jobs, each through the example's scene, built afresh; the scripts keep static singletons,
/// so these run one at a time.
/// </summary>
public class JobTests
{
    static void StartScene()
    {
        platformSys.Ins.cur_users = users_type.ut_bx;
        platformSys.Ins.is_develop = false;
        Program.Build();
        Application.RunFrame();
    }

    static GameObject Obj(string name)
    {
        return GameObject.Find(name);
    }

    [Fact]
    public void StartUp_HidesAutoClosed_LoadsPushList_ShowsLogin()
    {
        StartScene();

        Assert.False(Obj("UI_Panle_SkillReinforce").activeSelf);
        Assert.False(Obj("UI_Panle_SkillUpgrade").activeSelf);
        Assert.False(Obj("dbg_ui").activeSelf);
        Assert.NotNull(Obj("client").GetComponent<lgPushNotice>());
        Assert.Equal(File.ReadAllLines(Application.streamingAssetsPath + "/push_list.txt"), configVerifyMgr.Ins.list_push);
        Assert.NotNull(skill_ui_pack.Ins);
        Assert.True(Obj("UI_Panle_Login").activeSelf);
    }
}
