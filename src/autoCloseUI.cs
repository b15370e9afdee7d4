/*
 * IniObjShow deactivates each GameObject in startAutoClose and skips null entries; the array
 * itself must be assigned.
 */
using UnityEngine;

/// <summary>
/// 程序第一次进来时,自动关闭指定的UI...
/// </summary>
public class autoCloseUI : MonoBehaviour
{
    public GameObject[] startAutoClose;

    public void IniObjShow()
    {
        for (int i = 0; i < startAutoClose.Length; ++i)
        {
            GameObject gobj = startAutoClose[i];
            if (gobj != null)
            {
                gobj.SetActive(false);
            }
        }
    }
}
