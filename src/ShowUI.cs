using UnityEngine;

/// <summary>
/// A battle UI element shown by MyGameManager.
/// </summary>
public class ShowUI : MonoBehaviour
{
}
