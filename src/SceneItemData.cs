using System;

/// <summary>
/// A scene item's settings, filled in the scene: its key (the same on every client, used by the
/// GameMaster RPCs, SceneItemCD_Dict and its slider bar) and its cooldown after each use.
/// </summary>
[Serializable]
public class SceneItemData
{
    public int SceneItemKey;
    public float sceneItemCD = 30f;
}
