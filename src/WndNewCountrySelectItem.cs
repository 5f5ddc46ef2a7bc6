/*
 * Grid cell for one country: SetData stores the entry and sets the flag icon, and Show ticks the
 * cell when its short name equals WndNewCountrySelect.nowFlag. The button makes this country the
 * pending choice and redraws the shown cells.
 */
using UnityEngine;
using UnityEngine.UI;

public class WndNewCountrySelectItem : BaseSubWndItem<WndNewCountrySelectItemMono>
{
    private CountryData currDataInfo;

    #region Common

    public override void Init(GameObject _baseWnd)
    {
        base.Init(_baseWnd);
        // Listeners are cleared first so a reused item object keeps a single handler bound to its
        // latest data.
        mono.btnGet.onClick.RemoveAllListeners();
        mono.btnGet.onClick.AddListener(delegate
            {
                WndNewCountrySelect.nowFlag = currDataInfo.ShortName;
                BaseWndSingleton<WndNewCountrySelect, WndNewCountrySelectMono>.Instance.Refresh();
            }
        );
    }

    public override void Show()
    {
        base.Show();
        CommonFunction.SetObjActive(mono.chosenTickObj,currDataInfo.ShortName == WndNewCountrySelect.nowFlag);
    }

    public override void Hide()
    {
        base.Hide();
    }

    public override void Discard()
    {
        base.Discard();
    }

    public void SetData(CountryData _data)
    {
        currDataInfo = _data;
        CommonFunction.SetIcon(mono.flag_icon , currDataInfo.ShortName);
    }
    #endregion


}
