/*
 * Represents one floor area of the lava arena, with its state, spawn point and effect objects, and
 * manages one buff object placed on it. The buff comes from four pooled prefabs, chosen at random
 * or by index. Index 3 is the ground debuff, set up through DownSpeedSystem; the others are set up
 * through BuffSystem. The object is removed when it sinks below y -1.3, or, for a debuff from
 * CreateBuffObjNew, after a timer. Both paths report the area through DeleteFxBuff.
 */
using UnityEngine;

public enum LavaState
{
    Normal,
    Up,//浮空
    Down,//下降
}

/// <summary>
/// 地板
/// </summary>
public class LavaGround : MonoBehaviour
{
    public int AreaId;
    private int _currIndex;
    private float _currY;
    public LavaState State;
    public Transform Vec;
    public GameObject FxGround;
    public GameObject RedGround;
    public GameObject Fx;
    public GameObject objTran;
    public GameObject objBuffFx;
    /// <summary>
    /// Order matters: entries 0 to 2 are buffs using BuffSystem, and entry 3 is the debuff using
    /// DownSpeedSystem.
    /// </summary>
    private string[] _buffList = new[] { "Buff_Hp", "Buff_attack", "Buff_Speed","DeBuffGround" };
    public int GetCurrIndex()
    {
        return _currIndex;
    }
    public void CreateBuffObj()
    {
        int index = CommonFunction.RandomNum(4);
        // Caps the random index at 3, the last entry of _buffList.
        if (index > 3)
        {
            index = 3;
        }
        _currIndex = index;
        objBuffFx = GamePool.instance.GetGO(_buffList[index], true);
        objBuffFx.transform.parent = objTran.transform;
        objBuffFx.transform.localPosition = new Vector3(0, 0f, 0.5f);
        objBuffFx.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
        if (index == 3)
        {
            objBuffFx.GetComponent<DownSpeedSystem>()._buffId = index;
            objBuffFx.GetComponent<DownSpeedSystem>()._aredId = AreaId;
        }
        else
        {
            objBuffFx.GetComponent<BuffSystem>()._buffId = index;
            objBuffFx.GetComponent<BuffSystem>()._aredId = AreaId;
        }
        DebugGame.Log("AreaId:" + AreaId + ",BuffId:" + index, DebugColor.Blue);
    }
    public void CreateBuffObjNew(int _index)
    {
        _currIndex = _index;
        objBuffFx = GamePool.instance.GetGO(_buffList[_index], true);
        objBuffFx.transform.parent = objTran.transform;
        objBuffFx.transform.localPosition = new Vector3(0, 0f, 0.5f);
        objBuffFx.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
        if (_index == 3)
        {
            objBuffFx.GetComponent<DownSpeedSystem>()._buffId = _index;
            objBuffFx.GetComponent<DownSpeedSystem>()._aredId = AreaId;
            // The timer removes the debuff only if it is still the current object, so a newer buff
            // on this area is left alone.
            GameObject debuff = objBuffFx;
            TimerSystem.Inst.AddTimer(10000, () => {
                if (objBuffFx != null && objBuffFx == debuff)
                {
                    Destroy(objBuffFx);
                    (GameModeManager.Instance.GameMode as GameMode_WarlockBattle).DeleteFxBuff(AreaId);
                }
            });
        }
        else
        {
            objBuffFx.GetComponent<BuffSystem>()._buffId = _index;
            objBuffFx.GetComponent<BuffSystem>()._aredId = AreaId;
        }
        DebugGame.Log("AreaId:" + AreaId + ",BuffId:" + _index, DebugColor.Blue);
    }

    private void Update()
    {
        if (objBuffFx != null)
        {
            var y = objBuffFx.transform.position.y;
            // The check runs only when the height changes; below -1.3 the object is destroyed and
            // the area is reported.
            if (_currY != y)
            {
                _currY = y;
                if (y < -1.3f)
                {
                    Destroy(objBuffFx);
                    (GameModeManager.Instance.GameMode as GameMode_WarlockBattle).DeleteFxBuff(AreaId);

                }
            }
        }
    }
}
