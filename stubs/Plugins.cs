// Stand-ins for third-party plug-ins the scripts name: DG.Tweening (DOTween) and GameJolt.API are
// only named in `using` lines; uSkyManager is the sky plug-in; PreviewLabs.PlayerPrefs is a
// key-value store plug-in, kept here in memory.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    internal class _ { }
}

namespace GameJolt.API
{
    internal class _ { }
}

namespace PreviewLabs
{
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static void DeleteAll() => values.Clear();
        public static bool GetBool(string key) => values.TryGetValue(key, out var v) && (bool)v;
        public static void SetBool(string key, bool value) => values[key] = value;
    }
}

/// <summary>The sky plug-in: only the time of day the game advances.</summary>
public class uSkyManager : MonoBehaviour
{
    public static uSkyManager Instace;
    public float Timeline;

    void Awake()
    {
        Instace = this;
    }
}
