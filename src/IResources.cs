/*
 * Loads every asset under a Resources path and keeps those whose names start with a prefix, in
 * LoadAll order. An optional count stops the search early.
 */
using UnityEngine;
using System.Collections.Generic;

public static class IResources
{
    /// <summary>
    /// 载入Sprite
    /// </summary>
    /// <param name="count"> 数量：0 - 全部 | N - 指定数量 </param>
    public static Sprite[] LoadSprite(string path, string name, int count = 0)
    {
        UnityEngine.Object[] objects = Resources.LoadAll(path);
        int i = 0;
        List<Sprite> spriteList = new List<Sprite>();
        for (var j = 0; j < objects.Length; ++j)
        {
            // Only Sprite assets are kept. The test matches a prefix, so the name "a" also matches
            // "ab".
            if (objects[j] is Sprite && objects[j].name.StartsWith(name))
            {
                spriteList.Add(objects[j] as Sprite);
                if (count != 0)
                {
                    // A count of 0 means no limit. A count of N returns as soon as N matches are
                    // found.
                    if (++i >= count) return spriteList.ToArray();
                }
            }
        }

        return spriteList.ToArray();
    }

    public static GameObject[] LoadGameObject(string path, string name, int count = 0)
    {
        UnityEngine.Object[] objects = Resources.LoadAll(path);
        int i = 0;
        List<GameObject> objectList = new List<GameObject>();
        for (var j = 0; j < objects.Length; ++j)
        {
            // Here only the name is checked. A matching asset that is not a GameObject is added as
            // null by the as cast.
            if (objects[j].name.StartsWith(name))
            {
                objectList.Add(objects[j] as GameObject);
                if (count != 0)
                {
                    if (++i >= count) return objectList.ToArray();
                }
            }
        }

        return objectList.ToArray();
    }
}
