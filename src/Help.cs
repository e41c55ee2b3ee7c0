/*
 * Extension helper that returns the MonoBehaviour of type T already on a GameObject, adding one
 * only when GetComponent finds none.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public static class Help
{

    /// <summary>
    /// 获得或者创建组件
    /// </summary>
    /// <param name="go">GameObject</param>
    public static T GetOrCreateComponent<T>(this GameObject go) where T : MonoBehaviour
    {
        var result = go.GetComponent<T>();
        if (result == null)
        {
            result = go.AddComponent<T>();
        }
     
        return result;
    }
}
