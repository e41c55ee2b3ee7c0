using UnityEngine;

/// <summary>
/// Loads prefabs and clips from Resources. Created by GameContext.
/// </summary>
public class ResManager
{
    public static ResManager Instance;

    public ResManager()
    {
        Instance = this;
    }

    /// <summary>
    /// Null when nothing is stored under path.
    /// </summary>
    public Object LoadPrefab(string path)
    {
        return Resources.Load(path);
    }
}
