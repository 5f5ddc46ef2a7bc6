using System;

/// <summary>
/// Start-up of the game data: Init loads the reference tables; Login signs the player in locally
/// (there is no login server): the device id, the profile and the systems that run beside the menu.
/// </summary>
public class MgrGameDataLogin
{
    public static MgrGameDataLogin Instance { get; set; }

    /// <summary>
    /// This device's id, kept with the profile.
    /// </summary>
    public static string DeviceUniqueId
    {
        get { return GameDataManager.PlayerID; }
    }

    public void Init(Action _done)
    {
        MgrRefData.Instance = new MgrRefData();
        MgrRefData.Instance.Init();
        MgrRefData.Instance.StartLoad2(_done);
    }

    public void Login(Action _done)
    {
        DebugGame.Log("Login " + DeviceUniqueId + " " + GameDataManager.PlayerNickname);
        MgrMusic.Instance.ResetIsOn();
        MgrMusic.Instance.BGMPlay((long)BgmBase.Main);
        EnergySystem.Ins.enabled = true;
        AutoSystem.Ins.enabled = true;
        _done();
    }
}
