using UnityEngine;

/// <summary>
/// The game's client state; clientTest drives its Start and Update.
/// </summary>
public class dotaClient
{
    private static dotaClient _ins = null;
    public static dotaClient Ins
    {
        get
        {
            if (_ins == null)
            {
                _ins = new dotaClient();
            }
            return _ins;
        }
    }

    public autoCloseUI autoCloseUICS;
    public userInfo AccInfo = new userInfo();
    public stateMgr mainState = new stateMgr();
    public bool is_quitGame = false;
    bool talk_before_pause = false;

    public void Start()
    {
        autoCloseUICS.IniObjShow();
        dbgMgr.Ins.registerDebugUI(UICollector.Ins.dbgUI);
        UIMgr.Ins.onInitSys();
    }

    /// <summary>
    /// Hands each touch to dbgMgr as a finger state, then lets it judge the gesture.
    /// </summary>
    public void Update()
    {
        for (int i = 0; i < Input.touchCount; ++i)
        {
            Touch touch = Input.GetTouch(i);
            fingerstate state = fingerstate.fs_move;
            if (touch.phase == TouchPhase.Began)
            {
                state = fingerstate.fs_press;
            }
            else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
            {
                state = fingerstate.fs_up;
            }
            dbgMgr.Ins.reportFingerInfo(touch.fingerId, state, touch.position);
        }
        dbgMgr.Ins.update();
    }

    /// <summary>
    /// A pause drops the chat; the resume enters it again if it had been entered.
    /// </summary>
    public void on_pause(bool pause)
    {
        if (is_quitGame)
        {
            return;
        }
        if (pause)
        {
            talk_before_pause = clientTest.Ins.talk_state == 2;
            speakSys.Ins._clear_pomelo();
        }
        else if (talk_before_pause)
        {
            talk_before_pause = false;
            speakSys.Ins.ask_speak_gate();
        }
    }
}
