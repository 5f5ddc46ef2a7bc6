/*
 * Makes a thunder trigger strike its target six times. BaseAction schedules CreateOne at delays of
 * 500, 1000 and so on up to 3000, and each strike places a pooled effect at the target's current
 * position.
 */
using UnityEngine;

public class ItemTrigger_Thunder:SceneItemTrigger
{
    public override void BaseAction()
    {
        base.BaseAction();
		for (int i = 0; i < 6; i++)
		{
            int index = i;
			TimerSystem.Inst.AddTimer(500 + index * 500, CreateOne);
		} 
    }
    
    private void CreateOne()
    {
        // The target is looked up again on every strike, so strikes follow it and are skipped once
        // it is gone.
        CharacterBaseCtrl ctrl = RoomDataManager.instance.GetPlayerCtrl(targetOwnerID);
        if (ctrl != null)
        {
            GameObject effectItem = WeaponPool.instance.GetGO(WeaponPoolType.SKILL_THUNDER_PUNISH, null);
            effectItem.GetComponent<SceneItemTrigger>().mySISBase = mySISBase;
            effectItem.GetComponent<SceneItemTrigger>().triOwnerID = triOwnerID;
            // The strike takes the target's x and z but keeps this trigger's own height.
            effectItem.transform.position = new Vector3(ctrl.transform.position.x,transform.position.y, ctrl.transform.position.z);
            effectItem.transform.localScale=Vector3.one;
            effectItem.GetComponent<SceneItemTrigger>().SetActiveTime(1, 0.1f);
            effectItem.GetComponent<PoolTick>().DestorySelf(2.0f);
        }
    }
}
