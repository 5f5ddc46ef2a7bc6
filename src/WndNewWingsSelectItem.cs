/*
 * One carousel cell for a wings level. SetData records the level and, when the table has data for
 * it, takes the wings model from GamePool once and parents it under modelRoot. RefreshData scales
 * the cell up when its level is the selected one. Init, Show, Hide and Discard only forward to the
 * base.
 */
using UnityEngine;

public class WndNewWingsSelectItem : BaseSubWndItem<WndNewWingsSelectItemMono>
{
    /// <summary>
    /// WndNewWingsSelect reads this to map cells to levels when scrolling.
    /// </summary>
    public int _currLvl;
    private GameObject modelObj;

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

        CommonFunction.SetObjActive(mono.objLock, false);
        CommonFunction.SetObjActive(mono.imgHeroIcon.gameObject, false);

        WingsData currData = BaseRefDataSingleton<RefWingsList>.Instance.GetDataByID(_lvl);
        if (currData != null)
        {
            // The model is made only once per cell; OnData always gives a cell the same index, so
            // it keeps matching.
            if (modelObj == null)
            {
                modelObj = GamePool.instance.GetGO(currData.GetResName(), true);
                modelObj.transform.SetParent(mono.modelRoot.transform);
                modelObj.transform.localPosition = new Vector3(0, -60, -250);
                modelObj.transform.localScale = Vector3.one * 10f;
                modelObj.transform.localRotation = Quaternion.Euler(180, 90, 110);
                // Layer 5 is Unity's built-in UI layer.
                CommonFunction.SetObjLayer(modelObj, 5);
                CommonFunction.SetObjCustomDepth(modelObj, 349);
            }
        }
        else
        {
            // Cells with no table data, such as the padding ends, hide their icon.
            mono.imgHeroIcon.enabled = false;
        }
    }

    public void RefreshData(int _selectLvl)
    {
        if (_currLvl == _selectLvl)
        {
            // Selected cell at 1.2 scale, all others at 0.8.
            mono.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
        }
        else
        {
            mono.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        }
    }
}
