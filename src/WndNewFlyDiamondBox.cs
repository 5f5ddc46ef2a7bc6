/*
 * Shows a floating gift box whose physics body is launched at a random angle. Clicking it opens
 * WndNewFlyDiamondConfirm with the rolled amount and closes the box. MyClose slows the box,
 * removes its walls and closes the window after a timer; isOpenSelf records whether the box is
 * active.
 */
using UnityEngine;

public class WndNewFlyDiamondBox : BaseWndSingleton<WndNewFlyDiamondBox, WndNewFlyDiamondBoxMono>
{

    private int bonusDiamond = 40;
    public bool isOpenSelf = false;


    public override void OnInit(GameObject _wnd)
    {
        base.OnInit(_wnd);

        CommonFunction.SetButtonClick(mono.clickObj, delegate (GameObject obj)
        {
            BaseWndSingleton<WndNewFlyDiamondConfirm, WndNewFlyDiamondConfirmMono>.Instance.MyOpen(bonusDiamond);
            GiftThrower.instance.FlyShowClose();
            OnClose();
        });
    }

    public override void OnOpen()
    {
        base.OnOpen();
        isOpenSelf = true;
        CommonFunction.SetObjActive(mono.wallRoot, true);
        CommonFunction.SetFadeObjIMD(mono.clickObj);
        mono.r2d.transform.localPosition = new Vector3(0, 300, 0);
        Vector2 velocity = Vector2.one;
        // A 50/50 choice between rising and falling directions. Integer Range excludes its max, so
        // y is 3..7 or -8..-4 with x fixed at 5.
        int rangeType = UnityEngine.Random.Range(0, 2);
        if (rangeType == 0)
        {
            velocity = new Vector2(5, UnityEngine.Random.Range(3, 8));
        }
        else
        {
            velocity = new Vector2(5, UnityEngine.Random.Range(-8, -3));
        }
        // Normalising first makes the force magnitude 600 whatever angle was rolled; velocity is
        // zeroed so a previous flight does not carry over.
        velocity = velocity.normalized * 600;
        mono.r2d.velocity = Vector2.zero;
        mono.r2d.AddForce(velocity);
        // Integer Range with max 41 yields 20 to 40 inclusive.
        bonusDiamond = UnityEngine.Random.Range(20, 41);
        CommonFunction.SetText(mono.diamondCount, bonusDiamond.ToString());
    }

    public override void OnClose()
    {
        base.OnClose();
    }

    public void MyClose()
    {
        isOpenSelf = false;
        // Keeps the direction but cuts the speed to 40, and disables the walls, presumably so the
        // box drifts out before the delayed OnClose.
        mono.r2d.velocity = mono.r2d.velocity.normalized * 40;
        CommonFunction.SetObjActive(mono.wallRoot, false);
        TimerSystem.Inst.AddTimer(3000, delegate ()
        {
            OnClose();
        });
    }
}
