using UnityEngine;

/// <summary>
/// 3v3训练
/// </summary>
public class lgTrainingMag : MonoBehaviour
{
    public bool is_training = false;

    /// <summary>
    /// Through stateMgr, mainScene makes UIMgr change to the fight state if UIMgr.Ins exists.
    /// </summary>
    public void IniTraining()
    {
        is_training = true;
        dotaClient.Ins.mainState.changeState("mainScene");
    }
}
