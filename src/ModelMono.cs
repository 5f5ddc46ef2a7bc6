using UnityEngine;

/// <summary>
/// Component of a hero model shown in the menu (the mono of a cached UiModelItem).
/// </summary>
public class ModelMono : MonoBehaviour
{
}
