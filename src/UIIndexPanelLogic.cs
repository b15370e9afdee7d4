using UnityEngine;

/// <summary>
/// 主界面功能面板
/// </summary>
public class UIIndexPanelLogic : MonoBehaviour
{
    public GameObject[] fun_panels;

    /// <summary>
    /// Shows fun_panels[index] and hides the others.
    /// </summary>
    public void IniOpenFun(int index)
    {
        for (int i = 0; i < fun_panels.Length; ++i)
        {
            fun_panels[i].SetActive(i == index);
        }
    }
}
