/*
 * Builds the example scene from scratch for each xUnit case and drives its scripts through text
 * commands to Program.Run: "send <object> <method> [arg]", "key <name>" and "touch <phase>
 * <points>". Each case then checks panel visibility, label texts, PlayerPrefs and fields on the
 * scripts' static singletons. Chat cases run a local ChatServer and poll with WaitFor, because
 * chat replies arrive off the calling thread. Standard output, PlayerPrefs and
 * Application.isQuitting stay shared between cases, so the cases that change the quit flags reset
 * them before they return.
 */
using System;
using System.IO;
using System.Threading;
using SimpleJson;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// What the scripts do, each through the example's scene built afresh; the scripts keep static
/// singletons, so these run one at a time.
/// </summary>
public class SceneTests
{
    /// <summary>
    /// Rebuilds the scene and runs one frame, so startup work done on the first frame has happened
    /// before any assertion; calling it again mid-test, as the guest/unknown account case does,
    /// gives fresh labels.
    /// </summary>
    static void StartScene()
    {
        // These two values choose the login face and the server-name label, and tests change them
        // on a static singleton, so they are reset here before every build.
        platformSys.Ins.cur_users = users_type.ut_bx;
        platformSys.Ins.is_develop = false;
        Program.Build();
        Application.RunFrame();
    }

    static GameObject Obj(string name)
    {
        return GameObject.Find(name);
    }

    /// <summary>
    /// Reads activeSelf, the object's own flag, so a panel counts as shown even if a parent were
    /// hidden.
    /// </summary>
    static bool On(string name)
    {
        return Obj(name).activeSelf;
    }

    /// <summary>
    /// Throws if the object has no UILabel, which fails the test rather than returning a default.
    /// </summary>
    static string Label(string name)
    {
        return Obj(name).GetComponent<UILabel>().text;
    }

    /// <summary>
    /// Standard output from here on, read under the writer's own lock.
    /// </summary>
    static Func<string> CaptureLog()
    {
        // Console.SetOut replaces output for the whole process and is never restored; the returned
        // function snapshots everything written so far, so calling it again inside a poll sees
        // newer lines.
        StringWriter log = new StringWriter();
        TextWriter writer = TextWriter.Synchronized(log);
        Console.SetOut(writer);
        return () => { lock (writer) return log.ToString(); };
    }

    static bool WaitFor(Func<bool> done)
    {
        // Polls up to 100 times with 50 ms between checks, about 5 seconds in all, then checks
        // once more so a condition that turns true during the last sleep still passes.
        for (int i = 0; i < 100 && !done(); i++)
        {
            Thread.Sleep(50);
        }
        return done();
    }

    /// <summary>
    /// A chat server stand-in on a free port, the gate pointed at it, and a fresh scene.
    /// </summary>
    static ChatServer StartChat()
    {
        ChatServer server = new ChatServer(0);
        // Set before the scene is built; the F6 test checks that the chat client took this exact
        // address.
        speakSys.Ins.gate_svr = "127.0.0.1:" + server.Port;
        StartScene();
        return server;
    }

    [Fact]
    public void StartUp_HidesAutoClosed_LoadsPushList_ShowsLogin()
    {
        StartScene();

        // Startup hides the skill panels and the debug overlay, attaches lgPushNotice to "client"
        // and fills list_push from push_list.txt one entry per line.
        Assert.False(On("UI_Panle_SkillReinforce"));
        Assert.False(On("UI_Panle_SkillUpgrade"));
        Assert.False(On("dbg_ui"));
        Assert.NotNull(Obj("client").GetComponent<lgPushNotice>());
        Assert.Equal(File.ReadAllLines(Application.streamingAssetsPath + "/push_list.txt"), configVerifyMgr.Ins.list_push);
        Assert.Same(Obj("skill_ui").GetComponent<skill_ui_pack>(), skill_ui_pack.Ins);
        Assert.True(On("UI_Panle_Login"));
    }

    [Fact]
    public void LoginFace_ByPlatform()
    {
        StartScene();
        Assert.True(On("UI_Panle_Login"));
        Assert.False(On("UI_Panle_Platform_Login"));

        // Changing cur_users alone does not switch faces; onInitSys has to run again to pick the
        // login panel for the new platform.
        platformSys.Ins.cur_users = users_type.ut_tb;
        UIMgr.Ins.onInitSys();
        Assert.False(On("UI_Panle_Login"));
        Assert.True(On("UI_Panle_Platform_Login"));
    }

    [Fact]
    public void Screens_EachShowsItsPanelOnly_IndexOpensItsFunction()
    {
        StartScene();
        // With index 1, onIndex hides fun_0 and shows fun_1.
        UIMgr.Ins.cur_mainScene_index = 1;
        string[] calls = { "onLogin", "onPlatformLogin", "onSelAvatar", "onSvrNotice", "onIndex" };
        string[] panels = { "UI_Panle_Login", "UI_Panle_Platform_Login", "UI_Panle_SelAvatar", "UI_Panle_SvrNotice", "UI_Panle_Index" };
        // The first, onLogin, comes while login already shows.
        for (int i = 0; i < calls.Length; i++)
        {
            Program.Run("send UI_Root " + calls[i]);
            foreach (string panel in panels)
            {
                // After each call exactly one of the five panels is active: the one matching the
                // call.
                Assert.Equal(panel == panels[i], On(panel));
            }
        }
        Assert.False(On("fun_0"));
        Assert.True(On("fun_1"));
    }

    [Fact]
    public void ServerName_NoneChosenAsksForOne_ChosenShowsItsName()
    {
        StartScene();
        // With no stored server_id, the listed server 7 is not chosen, so the label shows the
        // fixed prompt instead of a name.
        PlayerPrefs.DeleteAll();
        serverListMgr.Ins.list_server.Add(new serverInfo { id = 7, name = "east" });
        UIMgr.Ins.refresh_server_name();
        Assert.Equal("选择服务器", Label("lab_server_name"));

        // Storing 7 selects the list entry with id 7, whose name "east" then fills the label.
        PlayerPrefs.SetInt("server_id", 7);
        UIMgr.Ins.refresh_server_name();
        Assert.Equal("east", Label("lab_server_name"));
    }

    [Fact]
    public void ServerName_PlatformUsersWriteThePlatformLabel_DevelopTheMainOne()
    {
        StartScene();
        serverListMgr.Ins.list_server.Add(new serverInfo { id = 8, name = "west" });
        PlayerPrefs.SetInt("server_id", 8);
        // Platform users get the name on the platform label while the main label is left empty;
        // with is_develop set, the main label gets "west".
        platformSys.Ins.cur_users = users_type.ut_tb;
        UIMgr.Ins.refresh_server_name();
        Assert.Equal("west", Label("platform_lab_server_name"));
        Assert.Equal("", Label("lab_server_name"));

        platformSys.Ins.is_develop = true;
        UIMgr.Ins.refresh_server_name();
        Assert.Equal("west", Label("lab_server_name"));
    }

    [Fact]
    public void Account_EmailFillsTheLoginTexts_ShowsAccountButton()
    {
        StartScene();
        // An email account writes its address to three labels and the password to a masked label,
        // shows the account button and hides the bind button.
        dotaClient.Ins.AccInfo = new userInfo { userAccType = userInfo.accType.ct_email, email = "a@b.c", password = "pw" };
        Program.Run("send UI_Root onLogin");

        Assert.All(new[] { "login_email", "login_main_email", "modify_email" }, label => Assert.Equal("a@b.c", Label(label)));
        Assert.Equal("pw", Label("login_password"));
        Assert.True(Obj("login_password").GetComponent<UILabel>().password);
        Assert.True(On("BT_Account"));
        Assert.False(On("BT_BindAcc"));
    }

    [Fact]
    public void Account_GuestMayBind_UnknownWritesNothing()
    {
        StartScene();
        // A guest label is a fixed prefix followed by strAccount, here "42".
        dotaClient.Ins.AccInfo = new userInfo { userAccType = userInfo.accType.ct_guest, strAccount = "42" };
        Program.Run("send UI_Root onLogin");
        Assert.Equal("游客42", Label("login_main_email"));
        Assert.True(On("BT_BindAcc"));
        Assert.False(On("BT_Account"));

        StartScene();
        // A default userInfo writes an empty label and leaves binding hidden.
        dotaClient.Ins.AccInfo = new userInfo();
        Program.Run("send UI_Root onLogin");
        Assert.Equal("", Label("login_main_email"));
        Assert.False(On("BT_BindAcc"));
    }

    [Fact]
    public void Training_StartsAndEndsTheUIManager()
    {
        StartScene();
        Program.Run("send UI_Root EnterTraining");

        // Training marks the manager as training, moves the main state to "mainScene" and leaves
        // UIMgr.Ins null.
        Assert.True(Obj("UI_Root").GetComponent<lgTrainingMag>().is_training);
        Assert.Equal("mainScene", dotaClient.Ins.mainState.cur_state);
        Assert.Null(UIMgr.Ins);
    }

    [Fact]
    public void Training_WithoutItsManager_StillEntersTheFight()
    {
        StartScene();
        // Clearing the state first proves EnterTraining sets "mainScene" itself, even with
        // lgTrainingMag removed.
        dotaClient.Ins.mainState.cur_state = null;
        Object.Destroy(Obj("UI_Root").GetComponent<lgTrainingMag>());
        Program.Run("send UI_Root EnterTraining");

        Assert.Equal("mainScene", dotaClient.Ins.mainState.cur_state);
        Assert.Null(UIMgr.Ins);
    }

    [Fact]
    public void DeveloperKeys_F1WipesPrefsButTheServer()
    {
        StartScene();
        PlayerPrefs.SetInt("server_id", 3);
        PlayerPrefs.SetInt("music", 1);
        Program.Run("key F1");

        // F1 keeps server_id at 3 while music falls back to GetInt's default of 0; F2 below clears
        // server_id as well.
        Assert.Equal(3, PlayerPrefs.GetInt("server_id"));
        Assert.Equal(0, PlayerPrefs.GetInt("music"));
    }

    [Fact]
    public void DeveloperKeys_F2WipesAll_SRoundTrips_NCounts_EscapeQuitsUnlessX()
    {
        StartScene();
        PlayerPrefs.SetInt("server_id", 3);
        Program.Run("key F2");
        Assert.Equal(0, PlayerPrefs.GetInt("server_id"));

        // Capture must begin before the key, since S writes its round trip to standard output.
        Func<string> log = CaptureLog();
        Program.Run("key S");
        Assert.Contains("qweqwe23e42343464754786jtherhgdfasassadqwqwqw:qwe231212?///asdasd", log());
        Assert.NotEqual("qwe231212?///", stringEncodeMgr.Ins.Encrypt("qwe231212?///"));

        // Read first so the check is one more than whatever earlier runs left.
        int count = clientTest.Ins.g_count;
        Program.Run("key N");
        Assert.Equal(count + 1, clientTest.Ins.g_count);

        // The first Escape, with X added, does not quit; the second does. The flag is static and
        // is reset afterwards.
        Application.isQuitting = false;
        Input.keys.Add(KeyCode.X);
        Program.Run("key Escape");
        Assert.False(Application.isQuitting);
        Program.Run("key Escape");
        Assert.True(Application.isQuitting);
        Application.isQuitting = false;
    }

    [Fact]
    public void Chat_F6EntersTheWorld_MLeavesIt()
    {
        ChatServer server = StartChat();
        // Captured before F6 because the world-chat callback logs from another thread; talk_state
        // 2 and talk_svr show the client entered through the gate set by StartChat.
        Func<string> log = CaptureLog();
        Program.Run("key F6");

        Assert.True(WaitFor(() => log().Contains("OnChat_world: ")));
        Assert.Equal(2, clientTest.Ins.talk_state);
        Assert.Equal("127.0.0.1:" + server.Port, clientTest.Ins.talk_svr);

        // M drops the world connection: talk_state back to 0 and pc_world null.
        Program.Run("key M");
        Assert.Equal(0, clientTest.Ins.talk_state);
        Assert.Null(clientTest.Ins.pc_world);
        server.Stop();
    }

    [Fact]
    public void Chat_GateReplyWithout200_IsLoggedAndEntersNothing()
    {
        StartScene();
        Func<string> log = CaptureLog();
        // Calls the gate reply handler directly with code 500, so no server is needed; the state
        // stays 0 and the handler's name is logged.
        clientTest.Ins.OnQuery_C(new JsonObject { ["code"] = 500 });

        Assert.Equal(0, clientTest.Ins.talk_state);
        Assert.Contains("OnQuery_C", log());
    }

    [Fact]
    public void Pause_DropsTheChat_ResumeEntersItAgain()
    {
        ChatServer server = StartChat();
        Program.Run("key F6");
        Assert.True(WaitFor(() => clientTest.Ins.talk_state == 2));

        // Pausing drops the chat like M does; resuming reconnects and is polled until talk_state
        // is 2 again.
        Program.Run("send client OnApplicationPause true");
        Assert.Equal(0, clientTest.Ins.talk_state);
        Assert.Null(clientTest.Ins.pc_world);

        Program.Run("send client OnApplicationPause false");
        Assert.True(WaitFor(() => clientTest.Ins.talk_state == 2));
        // Clears the connection that resuming reopened before the server stops.
        speakSys.Ins._clear_pomelo();
        server.Stop();
    }

    [Fact]
    public void Quit_TrueQuitsAndIgnoresPauses_FalseDoesNothing()
    {
        StartScene();
        Application.isQuitting = false;
        Program.Run("send client Quit_game false");
        Assert.False(dotaClient.Ins.is_quitGame);
        Assert.False(Application.isQuitting);

        // talk_state is set by hand with no server; after Quit_game true, a pause leaves it at 2
        // while the quit flag is set.
        clientTest.Ins.talk_state = 2;
        Program.Run("send client Quit_game true");
        Program.Run("send client OnApplicationPause true");
        Assert.Equal(2, clientTest.Ins.talk_state);
        Assert.True(Application.isQuitting);
        dotaClient.Ins.is_quitGame = false;
        Application.isQuitting = false;
    }

    [Fact]
    public void ReadOneFile_HandsEachFileTextToItsOwnCallback()
    {
        StartScene();
        string path = Application.streamingAssetsPath + "/push_list.txt";
        string other = Path.Combine(AppContext.BaseDirectory, "Tests.deps.json");
        string text = null, second = null;
        // Both reads are queued before the frame that delivers them, so each callback must get its
        // own file's text rather than the later one.
        clientTest.Ins.ReadOneFile(path, t => text = t);
        clientTest.Ins.ReadOneFile(other, t => second = t);
        Application.RunFrame();

        Assert.Equal(File.ReadAllText(path), text);
        Assert.Equal(File.ReadAllText(other), second);
    }

    [Fact]
    public void DebugOverlay_ThreeFingersUpShowIt_DownHideIt()
    {
        StartScene();
        dbgMgr.Ins.ds = debugstate.ds_normal;
        // Three touches all moving up 10 show the overlay; all moving down 10 hide it.
        Program.Run("touch Began 0,0 50,0 100,0");
        Program.Run("touch Moved 0,10 50,10 100,10");
        Assert.True(On("dbg_ui"));

        Program.Run("touch Moved 0,-10 50,-10 100,-10");
        Assert.False(On("dbg_ui"));
    }

    [Fact]
    public void DebugOverlay_OneFingerShortChangesNothing_MessagesGoToTheList_ToggleFlips()
    {
        StartScene();
        dbgMgr.Ins.ds = debugstate.ds_normal;
        Program.Run("touch Began 0,0 50,0 100,0");
        // The third touch moves 9 while the others move 10, and the overlay stays hidden.
        Program.Run("touch Moved 0,10 50,10 100,9");
        Assert.False(On("dbg_ui"));

        dbgMgr.Ins.postDebugMsg("hello");
        Assert.Equal(new[] { "hello" }, Obj("dbg_list").GetComponent<UITextList>().lines);

        // Each toggle flips isToggled and the overlay follows it.
        dbgMgr.Ins.toggle();
        Assert.Equal(dbgMgr.Ins.isToggled, On("dbg_ui"));
        dbgMgr.Ins.toggle();
        Assert.Equal(dbgMgr.Ins.isToggled, On("dbg_ui"));
    }

    [Fact]
    public void SkillPanel_OneItemPerSkillInARow()
    {
        StartScene();
        Program.Run("send skill_info OnClick");

        Transform pack = Obj("skill_pack").transform;
        // One child per player skill, named by its id, copying id, quality, level and slot, placed
        // at x = 200 × index: 0, 200, 400.
        Assert.Equal(3, pack.childCount);
        for (int i = 0; i < 3; i++)
        {
            skillInfo skill = skillLogic.Ins.player_skills[i];
            skill_ui_info item = pack.GetChild(i).GetComponent<skill_ui_info>();
            Assert.Equal(skill.id.ToString(), item.gameObject.name);
            Assert.Equal(new[] { skill.id, skill.quality, skill.lvl, skill.pos }, new[] { item.skill_id, item.quality, item.lvl, item.pos });
            Assert.Equal(200f * i, pack.GetChild(i).localPosition.x);
        }
    }

    [Fact]
    public void SkillPanel_ReopenKeepsTheCount_ItemGoesToTheForge_PanelsSwitch()
    {
        StartScene();
        Program.Run("send skill_info OnClick");
        // A second click rebuilds rather than appends, so the count stays 3.
        Program.Run("send skill_info OnClick");
        Assert.Equal(3, Obj("skill_pack").transform.childCount);

        // Items are named by skill id, so "102" is one of the player's skills; clicking it sets it
        // as the forge skill.
        Program.Run("send 102 OnClick");
        Assert.Equal(102, skillLogic.Ins.forge_skill_id);

        Program.Run("send skill_reinforce OnClick");
        Assert.True(On("UI_Panle_SkillReinforce"));
        Assert.False(On("UI_Panle_SkillUpgrade"));
        Program.Run("send skill_upgrade OnClick");
        Assert.False(On("UI_Panle_SkillReinforce"));
        Assert.True(On("UI_Panle_SkillUpgrade"));
    }
}
