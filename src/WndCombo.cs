/// <summary>
/// Battle combo window. MyGameManager.Start binds it to its root in the battle scene; it has no
/// behaviour beyond the base window.
/// </summary>
public class WndCombo : BaseWndSingleton<WndCombo, WndComboMono>
{
}
