using System;
using UnityEngine;

/// <summary>
/// The panel shown when the local player dies outside the lava modes: reborn or leave the room. Either button
/// hides the panel and runs its action.
/// </summary>
public class DeathPanel : MonoBehaviour
{
    public GameObject btnReborn;
    public GameObject btnLeave;

    private Action _reborn;
    private Action _leave;

    private void Awake()
    {
        CommonFunction.SetButtonClick(btnReborn, OnClickReborn);
        CommonFunction.SetButtonClick(btnLeave, OnClickLeave);
    }

    public void regDeathDelegate(Action reborn, Action leave)
    {
        _reborn = reborn;
        _leave = leave;
    }

    private void OnClickReborn(GameObject _obj)
    {
        gameObject.SetActive(false);
        _reborn();
    }

    private void OnClickLeave(GameObject _obj)
    {
        gameObject.SetActive(false);
        _leave();
    }
}
