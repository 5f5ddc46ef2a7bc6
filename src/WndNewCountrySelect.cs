/*
 * Country picker: OnOpen loads the saved country into the static nowFlag, fills countryDatas once
 * and builds a LoopGridView sized to the list. Items write nowFlag and call Refresh to redraw the
 * ticks. Only confirm saves nowFlag as the local country and refreshes the change-name window's
 * flag. Closing otherwise keeps the saved value, and nowFlag is reloaded on the next OnOpen.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using SuperScrollView;
using UnityEngine;

public class WndNewCountrySelect : BaseWndSingleton<WndNewCountrySelect, WndNewCountrySelectMono>
{
    /// <summary>
    /// Pending selection shared with WndNewCountrySelectItem, which compares its entry against it
    /// to show the tick.
    /// </summary>
    public static string nowFlag;
    
    #region Common

    private List<CountryData> countryDatas = new List<CountryData>();
    
    public override void OnInit(GameObject _wnd)
    {
        base.OnInit(_wnd);
        CommonFunction.SetButtonClick(mono.closeObj,(obj)=>OnClose());
        CommonFunction.SetButtonClick(mono.confirmObj,(obj) =>
        {
            OnClose();
            BaseRefDataSingleton<RefCountryList>.Instance.SetLocalCountry(nowFlag);
            BaseWndSingleton<WndNewChangeName, WndNewChangeNameMono>.Instance.RefreshFlag();
        });
    }

    public override void OnOpen()
    {
        base.OnOpen();
        nowFlag = BaseRefDataSingleton<RefCountryList>.Instance.GetLocalCountry();
        if( countryDatas.Count <= 0 )
        {
            // countryDatas refers to refList itself and is assigned only while it is still empty.
            countryDatas = BaseRefDataSingleton<RefCountryList>.Instance.refList;
        }
        OnSetAchieveData();
    }

    public override void OnClose()
    {
        base.OnClose();
        
    }

    /// <summary>
    /// The index is not used; this simply opens the window.
    /// </summary>
    public void Show(int index)
    {
        OnOpen();
    }
    
    private LoopGridViewItem OnGetItemByRowColumn(LoopGridView gridView, int itemIndex, int row, int column)
    {
        CountryData _itemData = countryDatas[itemIndex];
        if( _itemData == null )
            return null;
        LoopGridViewItem item = gridView.NewListViewItem("Subitem");
        // A fresh item wrapper is created for each requested index and bound to the grid's pooled
        // object.
        var _script = new WndNewCountrySelectItem();
        _script.Init(item.gameObject);
        _script.SetData(countryDatas[itemIndex]);
        _script.Show();
        return item;
    }

    private void OnSetAchieveData()
    {
        if( countryDatas.Count > 0 )
        {
            this.mono.LoopScrollView.InitGridView(
                countryDatas.Count,
                OnGetItemByRowColumn,
                null,
                null);
            this.mono.LoopScrollView.RefreshAllShownItem();
        }
    }

    public void Refresh()
    {
        this.mono.LoopScrollView.RefreshAllShownItem();
    }
    #endregion

}
