using UnityEngine;

/// <summary>
/// One cell of the merge board. itemObj's first child is the highlight shown on cells whose pet can
/// merge with the pressed one; the pet of the cell is parented to itemParent.
/// </summary>
public class MyBaseItem : MonoBehaviour
{
    public int itemId;
    public GameObject itemObj;
    public GameObject itemParent;
}
