/// <summary>
/// Daily quest window. MgrNewUI.Init binds it to its root; it has no behaviour beyond the base
/// window.
/// </summary>
public class WndNewQuest : BaseWndSingleton<WndNewQuest, WndNewQuestMono>
{
}
