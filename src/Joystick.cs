using UnityEngine;

/// <summary>
/// The on-screen joystick the battle scene refers to (MyGameMgr_Extensions_Normal).
/// </summary>
public class Joystick : MonoBehaviour
{
}
