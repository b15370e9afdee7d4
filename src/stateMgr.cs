/// <summary>
/// 游戏状态
/// </summary>
public class stateMgr
{
    public string cur_state;

    /// <summary>
    /// "mainScene" is the fight scene, where the UI manager ends.
    /// </summary>
    public void changeState(string state)
    {
        cur_state = state;
        if (state == "mainScene" && UIMgr.Ins != null)
        {
            UIMgr.Ins.ChangeToFightState();
        }
    }
}
