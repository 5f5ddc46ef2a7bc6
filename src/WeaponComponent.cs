/// <summary>
/// The weapon a hero holds (RefWeaponList): its data names the skill the weapon casts, which the
/// skill component builds as the charged skill.
/// </summary>
public class WeaponComponent
{
    private WeaponData _wponData;

    public WeaponData WponData
    {
        get { return _wponData; }
    }

    public void Init(PlayerCtrl owner, int weaponId)
    {
        _wponData = BaseRefDataSingleton<RefWeaponList>.Instance.GetDataByID(weaponId);
        if (_wponData == null)
        {
            DebugGame.LogError("武器不存在: " + weaponId);
        }
    }

    public void Clear()
    {
        _wponData = null;
    }
}
