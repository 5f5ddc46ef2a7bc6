/// <summary>
/// Lottery window. MgrNewUI.Init does not bind it; RefreshLight works on the wheel window
/// (WndNewLottery3).
/// </summary>
public class WndNewLottery2 : BaseWndSingleton<WndNewLottery2, WndNewLottery2Mono>
{
    /// <summary>
    /// Lights the chest mark of every ten-spin bar of the wheel that is full.
    /// </summary>
    public void RefreshLight()
    {
        WndNewLottery3Mono wheel = BaseWndSingleton<WndNewLottery3, WndNewLottery3Mono>.Instance.mono;
        for (int i = 0; i < wheel.lstLineImg.Count; i++)
        {
            wheel.lstRewardRecv[i].SetActive(wheel.lstLineImg[i].fillAmount == 1f);
        }
    }
}
