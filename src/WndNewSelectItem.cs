/*
 * One entry of the model picker: SetData shows a model's level label and icon, dark with a lock
 * overlay while the level is above the highest unlocked model, or hides the icon when the level
 * has no model data. RefreshData enlarges the entry that matches the selected level and shrinks
 * all others.
 */
using UnityEngine;
using UnityEngine.UI;

public class WndNewSelectItem : BaseSubWndItem<WndNewSelectItemMono>
{
    /// <summary>
    /// Level this item represents; WndNewSelect reads it to measure positions and match the
    /// selection.
    /// </summary>
    public int _currLvl;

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

    public void SetData(int _lvl)
    {
        _currLvl = _lvl;
        // The lock is hidden first, so a reused item only shows it when its level is still locked.
        CommonFunction.SetObjActive(this.mono.objLock, false);
        ModelData _dt = BaseRefDataSingleton<RefModelList>.Instance.GetDataByID(_lvl);
        var effectMax = GameDataManager.PlayerMaxModelId;
        if (_dt != null)
        {
            CommonFunction.SetText(this.mono.txtHeroLvl, "Lv." + _lvl.ToString());
            this.mono.imgHeroIcon.enabled = true;
            CommonFunction.SetIcon(this.mono.imgHeroIcon, _dt.IconName);
            if (_lvl > effectMax)
            {
                // A locked model's icon is tinted black and the lock overlay is shown.
                this.mono.imgHeroIcon.color = new Color(0, 0, 0, 255);
                CommonFunction.SetObjActive(this.mono.objLock, true);
            }
            else
            {
                this.mono.imgHeroIcon.color = new Color(255, 255, 255, 255);
            }
        }
        else
        {
            CommonFunction.SetText(this.mono.txtHeroLvl, string.Empty);
            // Without model data, the label is cleared and the icon is disabled, leaving an empty
            // slot.
            this.mono.imgHeroIcon.enabled = false;
        }
    }

    public void RefreshData(int _selectLvl)
    {
        // The selected level is scaled to 1.2 and all others to 0.8.
        if (this._currLvl == _selectLvl)
        {
            this.mono.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
        }
        else
        {
            this.mono.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        }
    }
}
