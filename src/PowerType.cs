/// <summary>
/// Which stat a power bonus raises (PlayerCtrl.AddPower).
/// </summary>
public enum PowerType
{
    Hp,
    Damage,
    MoveSpeed,
    Size,
    Speed,
    Thrust,
    Range,
}
