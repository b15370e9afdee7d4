// Stand-in for NGUI, the UI library, not the library itself: labels, a grid that lays its children
// in a row, a text list and AddChild. Nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = "";
    public bool password;
}

public class UIGrid : MonoBehaviour
{
    public float cellWidth = 200;

    /// <summary>
    /// Puts each active child in one row, cellWidth apart.
    /// </summary>
    public void Reposition()
    {
        int n = 0;
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            if (child.gameObject.activeSelf)
            {
                child.localPosition = new Vector3(cellWidth * n++, 0, 0);
            }
        }
    }
}

public class UITextList : MonoBehaviour
{
    public List<string> lines = new List<string>();

    public void Add(string text)
    {
        lines.Add(text);
    }
}

public static class NGUITools
{
    /// <summary>
    /// A copy of prefab, with copies of its components, under parent.
    /// </summary>
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject copy = new GameObject(prefab.name);
        copy.transform.parent = parent.transform;
        copy.SetActive(prefab.activeSelf);
        foreach (Component c in prefab.components)
        {
            Component each = c.Copy();
            each.started = false;
            copy.Add(each);
        }
        return copy;
    }
}
