/*
 * Declares a MonoBehaviour with no members, so it has no Awake, Start or Update.
 */
using UnityEngine;

public class lgPushNotice : MonoBehaviour
{
}
