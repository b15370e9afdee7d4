using UnityEngine;

public class skill_ui_pack : MonoBehaviour
{
    public static skill_ui_pack Ins;

    public GameObject skillItem;
    public GameObject skillPack;

    // Use this for initialization
    void Start()
    {
        // Ins is set in Start, so code that runs before this object starts sees null.
        Ins = this;

        // Lays out the children of the pack grid once at start; items added later need another
        // Reposition.
        skillPack.GetComponent<UIGrid>().Reposition();

    }

    // Update is called once per frame
    void Update()
    {
    }
}
