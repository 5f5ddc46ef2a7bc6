using UnityEngine;

/// <summary>
/// Root of the lottery multiplier window WndNewLottery2Multiple.
/// </summary>
public class WndNewLottery2MultipleMono : BaseMono
{
}
