using UnityEngine;

/// <summary>
/// 场景物件: a trap or box placed in the battle scene. Every client has its copy; GameMaster's RPCs,
/// keyed by sceneItemData.SceneItemKey, make all copies go off (SceneItemAction) and come back after
/// their cooldown (SceneItemReady) together.
/// </summary>
public abstract class SceneItemSystemBase : MonoBehaviour
{
    public const string Method_RPC_SceneItemCapture = "RPC_SceneItemCapture";
    public const string Method_RPC_SceneItemEvent = "RPC_SceneItemEvent";
    /// <summary>
    /// The character RPC that casts a skill with no skill or cooldown check.
    /// </summary>
    public const string Method_RPC_UseSkillNoConditgion = "RPC_UseSkillNoConditgion";

    public SceneItemData sceneItemData;
    public SliderBarType barType;
    public Animator sceneItemAni;
    /// <summary>
    /// The item's hitting part (flame, needle), credited to the player who set the item off.
    /// </summary>
    public SceneItemTrigger SI_Trigger;

    [HideInInspector]
    public bool sceneItemReady;

    private void Awake()
    {
        if (SI_Trigger != null)
        {
            SI_Trigger.mySISBase = this;
        }
        GameMaster.instance.AddSceneItem(this);
    }

    /// <summary>
    /// The item goes off for triggerOwnerID.
    /// </summary>
    public virtual void SceneItemAction(string triggerOwnerID)
    {
    }

    public virtual void SceneItemReady()
    {
    }

    public abstract void SceneItemClose();
}
