using UnityEngine;

/// <summary>
/// The player part of LaunchManager.
/// </summary>
public static class LaunchExtensions_Player
{
    /// <summary>
    /// Registers a player object (PlayerCtrl.Start); LaunchManager drops it when the room is left.
    /// </summary>
    public static void AddPlayerObj(this LaunchManager _launch, GameObject _playerObj)
    {
        if (!_launch.PlayerObjList.Contains(_playerObj))
        {
            _launch.PlayerObjList.Add(_playerObj);
        }
    }
}
