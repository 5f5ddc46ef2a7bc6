using UnityEngine;

/// <summary>
/// The sheep model a player becomes under the BecomeSheep buff (pooled "Sheep"); its animator stands in for
/// the player's while the buff lasts.
/// </summary>
public class SheepLogic : MonoBehaviour
{
    [SerializeField]
    private Animator _animator;

    public Animator Animator
    {
        get { return _animator; }
    }
}
