using UnityEngine;

/// <summary>
/// Root of the lottery window WndNewLottery2.
/// </summary>
public class WndNewLottery2Mono : BaseMono
{
}
