/*
 * Hosts the scripts in place of Unity. Main sets the platform flags from its args, starts the chat
 * server, builds the scene with Build and runs one frame. It then passes each console line to Run
 * until the game quits or input ends, and then stops the server. Build puts every root object into
 * roots through Root and wires each component's fields by hand. Run turns a line into Input state
 * or a message and then runs a frame. Because show and each rebuild go through roots, Build first
 * destroys whatever it made before.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Does Unity's part as the host of the scripts: builds the scene, starts the chat server
/// stand-in and runs a frame for each typed line.
/// </summary>
public static class Program
{
    /// <summary>
    /// Holds only the objects made by Root; their children are reached through their transforms.
    /// </summary>
    static readonly List<GameObject> roots = new List<GameObject>();

    /// <summary>
    /// Args: tb for the TB platform, dev for a develop build.
    /// </summary>
    public static void Main(string[] args)
    {
        // For example, args {"dev","tb"} give ut_tb and is_develop true. These are set before
        // Build, so every Awake and Start sees them.
        platformSys.Ins.cur_users = Array.IndexOf(args, "tb") >= 0 ? users_type.ut_tb : users_type.ut_bx;
        platformSys.Ins.is_develop = Array.IndexOf(args, "dev") >= 0;
        // Port 3014 matches speakSys's default gate_svr, so a chat request from the first frame on
        // finds the server listening.
        ChatServer server = new ChatServer(3014);
        Build();
        // This first frame calls Start on each active component before any line is read.
        Application.RunFrame();
        string line;
        // The loop ends when Application.Quit sets isQuitting, as the SDK exit does, or when
        // ReadLine gives null at the end of input.
        while (!Application.isQuitting && (line = Console.ReadLine()) != null)
        {
            Run(line);
        }
        server.Stop();
    }

    /// <summary>
    /// Destroys the scene built before, then builds it afresh; its first frame is not run.
    /// </summary>
    public static void Build()
    {
        // Destroy also detaches the root, removes it from the scene and sends OnDestroy to every
        // component in its tree.
        foreach (GameObject old in roots)
        {
            Object.Destroy(old);
        }
        // Without this, show would print the destroyed roots and a second Build would destroy them
        // again.
        roots.Clear();

        // The managers share UI_Root, and each one's Awake runs as it is added. So UICollector and
        // skillLogic set Ins here, before their fields are filled.
        GameObject ui = Root("UI_Root");
        UIMgr mgr = ui.AddComponent<UIMgr>();
        UICollector col = ui.AddComponent<UICollector>();
        ui.AddComponent<lgTrainingMag>();
        skillLogic skills = ui.AddComponent<skillLogic>();
        // These fields are set after AddComponent, so Awake sees them null; they are filled before
        // the first frame's Start.
        mgr.UI_Panle_Loading = Child("UI_Panle_Loading", ui);
        mgr.UI_Panle_Login = Child("UI_Panle_Login", ui);
        col.lab_server_name = Label("lab_server_name", mgr.UI_Panle_Login);
        col.login_email = Label("login_email", mgr.UI_Panle_Login);
        col.login_password = Label("login_password", mgr.UI_Panle_Login);
        col.login_main_email = Label("login_main_email", mgr.UI_Panle_Login);
        col.modify_email = Label("modify_email", mgr.UI_Panle_Login);
        col.BT_BindAcc = Child("BT_BindAcc", mgr.UI_Panle_Login);
        col.BT_Account = Child("BT_Account", mgr.UI_Panle_Login);
        mgr.UI_Panle_SelAvatar = Child("UI_Panle_SelAvatar", ui);
        mgr.UI_Panle_Index = Child("UI_Panle_Index", ui);
        mgr._PanleIndex = mgr.UI_Panle_Index.AddComponent<UIIndexPanelLogic>();
        // These are the two panels that IniOpenFun switches between, by index 0 and 1.
        mgr._PanleIndex.fun_panels = new[] { Child("fun_0", mgr.UI_Panle_Index), Child("fun_1", mgr.UI_Panle_Index) };
        mgr.UI_Panle_SvrNotice = Child("UI_Panle_SvrNotice", ui);
        mgr.UI_Panle_Platform_Login = Child("UI_Panle_Platform_Login", ui);
        col.platform_lab_server_name = Label("platform_lab_server_name", mgr.UI_Panle_Platform_Login);
        skills.UI_Panle_SkillReinforce = Child("UI_Panle_SkillReinforce", ui);
        skills.UI_Panle_SkillUpgrade = Child("UI_Panle_SkillUpgrade", ui);
        // With three skills, initPlayerSkills puts three items into skill_pack.
        skills.player_skills = new List<skillInfo>
        {
            new skillInfo { id = 101, quality = 1, lvl = 1, pos = 0 },
            new skillInfo { id = 102, quality = 2, lvl = 3, pos = 1 },
            new skillInfo { id = 103, quality = 3, lvl = 5, pos = 2 },
        };

        col.dbgUI = Root("dbg_ui");
        col.dbgUI.AddComponent<autoCloseObj>();
        Child("dbg_list", col.dbgUI).AddComponent<UITextList>();

        GameObject skill_ui = Root("skill_ui");
        skill_ui_pack pack = skill_ui.AddComponent<skill_ui_pack>();
        pack.skillPack = Child("skill_pack", skill_ui);
        pack.skillPack.AddComponent<UIGrid>();
        pack.skillItem = Child("skill_item", skill_ui);
        pack.skillItem.AddComponent<skill_ui_info>();
        // The template is inactive, so its own skill_ui_info gets no Start or Update. The copies
        // made from it by AddChild also start inactive.
        pack.skillItem.SetActive(false);
        Child("skill_info", skill_ui).AddComponent<skill_info_click>();
        Child("skill_reinforce", skill_ui).AddComponent<skill_reinforce_click>();
        Child("skill_upgrade", skill_ui).AddComponent<skill_upgrade_click>();

        GameObject client = Root("client");
        clientTest ct = client.AddComponent<clientTest>();
        ct.autoCloseUICS = client.AddComponent<autoCloseUI>();
        ct.autoCloseUICS.startAutoClose = new[] { skills.UI_Panle_SkillReinforce, skills.UI_Panle_SkillUpgrade, null };

        Root("version").AddComponent<versionDes>();
    }

    /// <summary>
    /// Every new GameObject joins the scene's roots; Child then moves it under the parent, which
    /// takes it out of them.
    /// </summary>
    static GameObject Root(string name)
    {
        GameObject g = new GameObject(name);
        roots.Add(g);
        return g;
    }

    static GameObject Child(string name, GameObject parent)
    {
        GameObject g = new GameObject(name);
        g.transform.parent = parent.transform;
        return g;
    }

    static UILabel Label(string name, GameObject parent)
    {
        return Child(name, parent).AddComponent<UILabel>();
    }

    /// <summary>
    /// One typed line: key NAME, touch PHASE x,y ..., send OBJECT METHOD [ARG], show, or an empty
    /// line; each but show runs a frame.
    /// </summary>
    public static void Run(string line)
    {
        // Repeated spaces collapse. An empty line gives the command "", which only runs a frame.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string command = w.Length > 0 ? w[0] : "";
        if (command == "show")
        {
            roots.ForEach(g => Show(g, ""));
            return;
        }
        if (command == "key")
        {
            // An unknown key name or a missing word throws here. Neither Run nor Main catches it,
            // so the program ends.
            Input.keys.Add(Enum.Parse<KeyCode>(w[1]));
        }
        else if (command == "touch")
        {
            // For example, "touch Began 10,20 30,40" adds finger 0 at (10,20) and finger 1 at
            // (30,40), both in phase Began.
            for (int i = 2; i < w.Length; i++)
            {
                string[] xy = w[i].Split(',');
                Input.touches.Add(new Touch { fingerId = i - 2, phase = Enum.Parse<TouchPhase>(w[1]), position = new Vector2(float.Parse(xy[0]), float.Parse(xy[1])) });
            }
        }
        else if (command == "send")
        {
            // If no object has that name, Find gives null and this line throws. The method is
            // called on each component of the object that has it.
            GameObject.Find(w[1]).SendMessage(w[2], w.Length > 3 ? Arg(w[3]) : null);
        }
        // The keys and touches added above are read by this frame's Update calls and cleared at
        // the frame's end.
        Application.RunFrame();
    }

    static object Arg(string text)
    {
        // Bool is tried first, so "true" becomes a bool, "12" an int and "1.5" stays a string.
        if (bool.TryParse(text, out bool b)) return b;
        if (int.TryParse(text, out int n)) return n;
        return text;
    }

    /// <summary>
    /// Prints each object's own active flag, not its hierarchy state. A password label shows one
    /// asterisk per character. A UIGrid child shows its position: skills 101, 102 and 103 print at
    /// 0,0, 200,0 and 400,0. Children follow, indented two more spaces.
    /// </summary>
    static void Show(GameObject g, string indent)
    {
        string line = indent + g.name + (g.activeSelf ? " on" : " off");
        UILabel label = g.GetComponent<UILabel>();
        if (label != null)
        {
            line += " \"" + (label.password ? new string('*', label.text.Length) : label.text) + "\"";
        }
        if (g.transform.parent != null && g.transform.parent.GetComponent<UIGrid>() != null)
        {
            line += " at " + g.transform.localPosition.x + "," + g.transform.localPosition.y;
        }
        Console.WriteLine(line);
        for (int i = 0; i < g.transform.childCount; i++)
        {
            Show(g.transform.GetChild(i).gameObject, indent + "  ");
        }
    }
}
