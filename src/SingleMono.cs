/*
 * Instance holds the last T to run Awake, so overrides must call base.Awake.
 */
using UnityEngine;

public class SingleMono<T> : MonoBehaviour where T : MonoBehaviour
{
    public static T Instance { get; private set; }
    protected virtual void Awake()
    {
        Instance = this as T;
    }
}
