/*
 * Drives the front-end screens: loading, login, platform login, avatar selection, main index and
 * service notice panels. A single instance registers itself in Awake, is reached through Ins, and
 * clears Ins again in OnDestroy. Each screen method first hides the panels that onSetupUI manages
 * and then turns on just its own panel, so one of those screens shows at a time. onInitSys chooses
 * between plain and platform login by platformSys.Ins.cur_users. Login-screen text and the bind
 * and account buttons are filled from dotaClient.Ins.AccInfo into widgets held by UICollector.Ins.
 */
using UnityEngine;

public class UIMgr : MonoBehaviour
{
    private static UIMgr _ins = null;
    /// <summary>
    /// Returns null before any instance has run Awake and again after that instance is destroyed.
    /// </summary>
    public static UIMgr Ins
    {
        get
        {
            return _ins;
        }
    }

    /// <summary>
    /// Passed to _PanleIndex.IniOpenFun each time onIndex opens the main panel, to tell it which
    /// function to open.
    /// </summary>
    public int cur_mainScene_index = 0;

    /// <summary>
    /// 加载画面
    /// </summary>
    public GameObject UI_Panle_Loading;
    /// <summary>
    /// /登录...
    /// </summary>
    public GameObject UI_Panle_Login;

    /// <summary>
    /// 选择角色界面
    /// </summary>
    public GameObject UI_Panle_SelAvatar;

    /// <summary>
    /// 主界面
    /// </summary>
    public GameObject UI_Panle_Index;

    /// <summary>
    /// 维护公告界面
    /// </summary>
    public GameObject UI_Panle_SvrNotice;

    /// <summary>
    /// 平台账号登录界面
    /// </summary>
    public GameObject UI_Panle_Platform_Login;
    /// <summary>
    /// Must be assigned before onIndex runs, because onIndex calls it without a null check.
    /// </summary>
    public UIIndexPanelLogic _PanleIndex;

    public void OnDestroy()
    {
        // Clearing the static lets a later UIMgr register itself in Awake.
        _ins = null;
    }

    public void ChangeToFightState()
    {
        // Removes only this component, not its GameObject, at the end of the current frame;
        // OnDestroy then clears Ins.
        GameObject.Destroy(this,0.0f);
    }
   
        void Awake()
        {
            // The first instance wins; any later instance stays alive but cannot be reached
            // through Ins.
            if (_ins == null)
            {
                _ins = this;
            }
            else
            {
                var ex = new System.Exception("ui is init......");
            }
        }

        // Use this for initialization
        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {
        }

        public void onInitSys()
        {
            if (UI_Panle_Loading == null ||
                UI_Panle_Login == null ||
                UI_Panle_SelAvatar == null ||
                UI_Panle_Index == null)
            {
                var ex = new System.Exception("ui system error");
            }
            // Every managed panel is hidden first so that show_login_face leaves exactly one login
            // panel visible.
            onSetupUI();
            show_login_face();
        }
        /// <summary>
        /// Hides every managed panel except the loading panel, which no method here touches.
        /// </summary>
        public void onSetupUI()
        {
            UI_Panle_Login.SetActive(false);
            UI_Panle_SelAvatar.SetActive(false);
            UI_Panle_Index.SetActive(false);
            UI_Panle_SvrNotice.SetActive(false);
            UI_Panle_Platform_Login.SetActive(false);
        }
        /// <summary>
        /// Passing false leaves the login panel in whatever state it is in; passing true behaves
        /// like the parameterless overload.
        /// </summary>
        public void onSetupUI(bool setLoginactive)
        {
            if(setLoginactive)
            UI_Panle_Login.SetActive(false);
            UI_Panle_SelAvatar.SetActive(false);
            UI_Panle_Index.SetActive(false);
            UI_Panle_SvrNotice.SetActive(false);
            UI_Panle_Platform_Login.SetActive(false);
        }

        public void show_login_face()
        {
            // Both login panels are turned off first, so only one ends up active: the platform
            // panel for any user type other than ut_bx, the plain panel for ut_bx.
            UI_Panle_Login.SetActive(false);
            UI_Panle_Platform_Login.SetActive(false);
            if (platformSys.Ins.cur_users != users_type.ut_bx)
            {
                UI_Panle_Platform_Login.SetActive(true);
            }
            else
            {
                UI_Panle_Login.SetActive(true);
            }
        }

        public void onLoading()
        {

        }

        /// <summary>
        /// 登录界面绑定按钮逻辑
        /// </summary>
        public void loginBindLogic( )
        {
            //如果是匿名或者是邮箱玩家，不能绑定账号...
            if (dotaClient.Ins.AccInfo.userAccType == userInfo.accType.ct_email || dotaClient.Ins.AccInfo.userAccType == userInfo.accType.ct_unknow)
            {
                // Email and unknown accounts lose the bind button, and only email accounts get the
                // account button; for unknown accounts BT_Account keeps its current state.
                UICollector.Ins.BT_BindAcc.SetActive(false);

                if (dotaClient.Ins.AccInfo.userAccType == userInfo.accType.ct_email)
                {
                    UICollector.Ins.BT_Account.SetActive(true);
                }
            }
            else//如果是匿名用户
            {
                // Every other account type is offered binding, and the account button is hidden.
                UICollector.Ins.BT_BindAcc.SetActive(true);
                UICollector.Ins.BT_Account.SetActive(false);
            }
        }

        public void onLogin()
        {
            // When login is already visible, onSetupUI(false) keeps it on, so it is not hidden and
            // shown again; otherwise every panel is hidden first.
            if (UI_Panle_Login.activeSelf)
            {
                onSetupUI(false);
            }
            else
            {
                onSetupUI();
            }
            
            UI_Panle_Login.SetActive(true);
            initUIText();
            loginBindLogic();
        }

        public void onPlatformLogin()
        {
            onSetupUI();
            UI_Panle_Platform_Login.SetActive(true);
        }

        public void refresh_server_name()
        {

            // Develop builds always use the plain label whatever the user type; otherwise
            // non-ut_bx users get the platform label and ut_bx users the plain one. Each branch
            // writes nothing if its label is null, and shows the placeholder prompt when no
            // current server is set.
            if (platformSys.Ins.is_develop)
            {
                if (UICollector.Ins.lab_server_name != null)
                {
                    serverInfo svInfo = serverListMgr.Ins.getCurServer();
                    if (svInfo == null)
                    {
                        UICollector.Ins.lab_server_name.text = "选择服务器";
                    }
                    else
                    {
                        UICollector.Ins.lab_server_name.text = svInfo.name;
                    }
                }
            }
            else if (platformSys.Ins.cur_users != users_type.ut_bx)
            {
                if (UICollector.Ins.platform_lab_server_name != null)
                {
                    serverInfo svInfo = serverListMgr.Ins.getCurServer();
                    if (svInfo == null)
                    {
                        UICollector.Ins.platform_lab_server_name.text = "选择服务器";
                    }
                    else
                    {
                        UICollector.Ins.platform_lab_server_name.text = svInfo.name;
                    }
                }
            }
            else
            {
                if (UICollector.Ins.lab_server_name != null)
                {
                    serverInfo svInfo = serverListMgr.Ins.getCurServer();
                    if (svInfo == null)
                    {
                        UICollector.Ins.lab_server_name.text = "选择服务器";
                    }
                    else
                    {
                        UICollector.Ins.lab_server_name.text = svInfo.name;
                    }
                }
            }
        }

        public void initUIText()
        {
            refresh_server_name();


            // Unknown accounts leave all fields unchanged.
            if (dotaClient.Ins.AccInfo.userAccType == userInfo.accType.ct_unknow)
            {
            }
            else if (dotaClient.Ins.AccInfo.userAccType == userInfo.accType.ct_email)
            {
                UICollector.Ins.login_email.text = dotaClient.Ins.AccInfo.email;
                UICollector.Ins.login_password.text = dotaClient.Ins.AccInfo.password;
                // Masks the password field that was just filled from the stored account.
                UICollector.Ins.login_password.password = true;

                //主界面邮箱显示
                UICollector.Ins.login_main_email.text = dotaClient.Ins.AccInfo.email;
                //账号设置邮箱
                UICollector.Ins.modify_email.text = dotaClient.Ins.AccInfo.email;

            }
            else
            {
                // Any other account type shows the guest prefix followed by strAccount, so
                // strAccount "1234" gives "游客1234".
                UICollector.Ins.login_main_email.text = "游客" + dotaClient.Ins.AccInfo.strAccount;
            }
        }
        public void onSelAvatar()
        {
            onSetupUI();
            UI_Panle_SelAvatar.SetActive(true);

        }
        public void onIndex()
        {
            onSetupUI();
            UI_Panle_Index.SetActive(true);
           // Runs after the panel is activated, so the panel is on when IniOpenFun runs.
           _PanleIndex.IniOpenFun(cur_mainScene_index);
        }

        /// <summary>
        /// 进入3v3训练
        /// </summary>
        public void EnterTraining()
        {
            // Looks only on this GameObject; if lgTrainingMag is absent, the main state machine
            // switches to "mainScene" instead.
            lgTrainingMag trainingMgr = this.gameObject.GetComponent<lgTrainingMag>();
            if (trainingMgr != null)
            {
                trainingMgr.IniTraining();
            }
            else  //3V3没找到或3v3没在训练模式的则设置为战斗场景
            {
                dotaClient.Ins.mainState.changeState("mainScene");
            }
        }

        public void onSvrNotice()
        {
            onSetupUI();
            UI_Panle_SvrNotice.SetActive(true);
        }
    
   
}
