using UnityEngine;

/// <summary>
/// Hides its own GameObject on its first Start, so the object only counts when it is shown later
/// on.
/// </summary>
public class autoCloseObj : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
