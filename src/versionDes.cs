using UnityEngine;

/// <summary>
/// Has no behaviour yet; Start does nothing.
/// </summary>
public class versionDes : MonoBehaviour {


    // Use this for initialization
    void Start()
    {
           
    }
}
