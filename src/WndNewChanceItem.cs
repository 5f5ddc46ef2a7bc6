/*
 * Fills one chance row: a name looked up in the language table using itemId as its key, and the
 * value shown as a percentage.
 */
using UnityEngine;
using UnityEngine.UI;

public class WndNewChanceItem : BaseSubWndItem<WndNewChanceItemMono>
{
    public override void Init(GameObject _baseWnd)
    {
        base.Init(_baseWnd);
        
    }

    public override void Show()
    {
        base.Show();
    }

    public override void Hide()
    {
        base.Hide();
    }

    public override void Discard()
    {
        base.Discard();
    }

    public void SetData()
    {
        // Ids 1054 and 1002 get a count suffix added to the name. An id not listed here leaves the
        // name text unchanged.
        switch(mono.itemId)
        {
            //不加数量
            case 1051:
            case 1052:
            case 1053:
            case 1055:
                CommonFunction.SetText(mono.txtItemName, BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(mono.itemId));
                break;
            case 1054:
                CommonFunction.SetText(mono.txtItemName, BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(mono.itemId)+"x20");
                break;
            case 1002:
                CommonFunction.SetText(mono.txtItemName, BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(mono.itemId) + "x4");
                break;
        }
        // Example: itemValue 15 shows "15%". The value is set even when the id was not matched.
        CommonFunction.SetText(mono.txtItemValue,mono.itemValue+"%");
    }
}
