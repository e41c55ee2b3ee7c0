using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Pool of the props, by prefab name. Copies of a scene that was unloaded are dropped before use.
/// </summary>
public class PoolManager : Single<PoolManager>
{
    /// <summary>
    /// Prefabs are loaded through ResManager from ResDir + name, e.g. "Prop/Prop0".
    /// </summary>
    public string ResDir = "Prop/";
    Dictionary<string, List<GameObject>> pool = new Dictionary<string, List<GameObject>>();

    /// <summary>
    /// Reuses a hidden copy of that prefab, or makes one; the copy is returned active.
    /// </summary>
    public GameObject GetObject(string name)
    {
        if (!pool.ContainsKey(name))
        {
            pool.Add(name, new List<GameObject>());
        }
        List<GameObject> list = pool[name];
        list.RemoveAll(g => g == null);
        GameObject go = list.Find(g => !g.activeSelf);
        if (go == null)
        {
            go = Object.Instantiate(ResManager.Instance.LoadPrefab(ResDir + name)) as GameObject;
            list.Add(go);
        }
        go.SetActive(true);
        return go;
    }

    public void HideObject(GameObject go)
    {
        go.SetActive(false);
    }
}
