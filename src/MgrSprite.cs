/*
 * Caches sprites read from prefabs under Resources/Sprite, keyed by the requested name. GetSprite
 * returns a cached entry when present; otherwise it loads the prefab, takes the sprite from its
 * SpriteRenderer and stores it. InitLogout empties the cache, so later calls load again.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 从Resources/Sprite下获取UI贴图，做缓存处理的类
/// </summary>
public class MgrSprite : BaseMgrSingleton<MgrSprite>
{
    Dictionary<string, Sprite> list = new Dictionary<string, Sprite>();

    public void InitLogout()
    {
        list.Clear();
    }
    /// <summary>
    /// 取得显示图片
    /// </summary>
    /// <returns>The sprite.</returns>
    /// <param name="spriteName">Sprite name.</param>
    public Sprite GetSprite(string spriteName)
    {
        if (list.ContainsKey(spriteName))
        {
            return list[spriteName];
        }
        else
        {
            // 读取新资源
            GameObject obj = Resources.Load<GameObject>("Sprite/" + spriteName);
            if (obj != null)
            {
                SpriteRenderer renderer = obj.GetComponent<SpriteRenderer>();
                Sprite s = renderer != null ? renderer.sprite : null;
                // Failed lookups are not cached, so each later call for the same name loads the
                // prefab again and logs again.
                if (s == null)
                {
                    DebugGame.LogWarning("Sprite/" + spriteName + " 没有SpriteRenderer控件  ", DebugColor.Null);
                    return null;
                }
                else
                {
                    // Add cannot throw here, because the key was checked as absent above.
                    list.Add(spriteName, s);
                    return s;
                }
            }
            else
            {
                DebugGame.LogWarning("Sprite/" + spriteName + " 没有obj预制  ", DebugColor.Null);
                return null;
            }
        }
    }
}
