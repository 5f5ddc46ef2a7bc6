using UnityEngine;

/// <summary>
/// Root of the purchase window (WndNewPurchase).
/// </summary>
public class WndNewPurchaseMono : BaseMono
{
}
