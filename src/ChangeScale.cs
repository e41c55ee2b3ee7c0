using UnityEngine;

/// <summary>
/// Pulse: while enabled the object's scale swings between 1 and maxScale, once per period;
/// disabling puts the scale back.
/// </summary>
public class ChangeScale : MonoBehaviour
{
    public float maxScale = 1.3f;
    public float period = 0.5f;
    float time;

    void OnEnable()
    {
        time = 0;
    }

    void Update()
    {
        time += Time.deltaTime;
        // Up over the first half of each period, down over the second.
        float p = time / period % 1f;
        float s = Mathf.Lerp(1, maxScale, p < 0.5f ? p * 2 : 2 - p * 2);
        transform.localScale = new Vector3(s, s, s);
    }

    void OnDisable()
    {
        transform.localScale = Vector3.one;
    }
}
