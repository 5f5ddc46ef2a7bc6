/// <summary>
/// Player level-up window. MgrNewUI.Init binds it to its root; it has no behaviour beyond the base
/// window.
/// </summary>
public class WndNewLevelUp : BaseWndSingleton<WndNewLevelUp, WndNewLevelUpMono>
{
}
