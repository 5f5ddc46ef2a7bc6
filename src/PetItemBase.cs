/*
 * Component holding a slot index and PetItemType for an item object.
 */
using UnityEngine;

public class PetItemBase : MonoBehaviour {
    public int index;
    public PetItemType itemType;
}
