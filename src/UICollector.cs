using UnityEngine;

/// <summary>
/// Holds the scene's buttons, labels and debug overlay for the managers that fill them.
/// </summary>
public class UICollector : MonoBehaviour
{
    public static UICollector Ins;

    public GameObject BT_BindAcc;
    public GameObject BT_Account;
    /// <summary>
    /// 调试界面
    /// </summary>
    public GameObject dbgUI;

    public UILabel lab_server_name;
    public UILabel platform_lab_server_name;
    public UILabel login_email;
    public UILabel login_password;
    public UILabel login_main_email;
    public UILabel modify_email;

    void Awake()
    {
        Ins = this;
    }
}
