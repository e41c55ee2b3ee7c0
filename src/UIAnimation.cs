/*
 * Runs frame-by-frame UI and camera animations as coroutines on one scene instance, reached
 * through the static Instance set in Awake. Each public Trans or Transform method starts a
 * coroutine that waits waitTime. Then, every frame, it adds Time.deltaTime and lerps a property by
 * time / t. Because the Lerp calls clamp the fraction, the last frame lands exactly on the target.
 * TipViewAni drives a curve-based pop scale and StartShake a jittering local position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Advertisements;

public class UIAnimation : MonoBehaviour {
    public static UIAnimation Instance;
    /// <summary>
    /// Curve sampled over 0..1 of tipTime to give the tip's x and y scale.
    /// </summary>
    public AnimationCurve anic;
    public float tipTime;
    /// <summary>
    /// Set while Ani runs, so TipViewAni drops, rather than queues, calls made during a tip
    /// animation.
    /// </summary>
    bool showing = false;

    public void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// 文字数字变化动画
    /// </summary>
    public void TransFontNum(Text txt, float from, float to, float time, float waitTime = 0) {
        StartCoroutine(TransNum(txt, from, to, time, waitTime));
    }
    
    /// <summary>
    /// 文字大小变化动画
    /// </summary>
    public void TransFontSize(Text txt, float from, float to, float time, float waitTime = 0) {
        StartCoroutine(TransSize(txt, from, to, time, waitTime));
    }

    /// <summary>
    /// 位置移动动画
    /// </summary>
    public void TransformPosition(RectTransform rct, Vector3 from, Vector3 to, float time, float waitTime = 0) {
        StartCoroutine(TransPos(rct, from, to, time, waitTime));
    }

    /// <summary>
    /// 颜色渐变动画
    /// </summary>
    public void TransformColor(Image img, Color from, Color to, float time, float waitTime = 0)
    {
        StartCoroutine(TransColor(img, from, to, time, waitTime));
    }
    /// <summary>
    /// 大小变化动画
    /// </summary>
    public void TransformScale(RectTransform rct, Vector3 from, Vector3 to, float time, float waitTime = 0)
    {
        StartCoroutine(TransScale(rct, from, to, time, waitTime));
    }

    IEnumerator TransSize(Text txt, float from, float to, float t, float waitTime) {
        yield return new WaitForSeconds(waitTime);
        float time = 0.0f;
        // If t is zero or negative the loop never runs and the font size is left unchanged.
        while (time < t) {
            yield return 1.0f;
            time += Time.deltaTime;
            // The cast truncates, e.g. from 20 to 41 at time / t = 0.5 gives 30.5, shown as 30.
            txt.fontSize = (int)Mathf.Lerp(from, to, time / t);
        }
    }

    IEnumerator TransPos(RectTransform rct, Vector3 from, Vector3 to, float t, float waitTime = 0) {
        yield return new WaitForSeconds(waitTime);
        float time = 0.0f;
        while (time < t) {
            yield return 1.0f;
            time += Time.deltaTime;
            rct.position = Vector3.Lerp(from, to, time / t);
            // The object is switched on once the move has begun, so callers may pass a hidden
            // element.
            if (!rct.gameObject.activeSelf)
            {
                rct.gameObject.SetActive(true);
            }
        }
        // These two score labels are visible only while moving and are hidden again when the move
        // ends.
        if (rct.name == "txtPassScoreRight" || rct.name == "txtPassScoreLeft") {
            rct.gameObject.SetActive(false);
        }
    }

    IEnumerator TransColor(Image img, Color from, Color to, float t, float waitTime = 0) {
        yield return new WaitForSeconds(waitTime);
        float time = 0.0f;
        while (time < t)
        {
            yield return 1.0f;
            time += Time.deltaTime;
            img.color = Color.Lerp(from, to, time / t);
            if (!img.gameObject.activeSelf)
            {
                img.gameObject.SetActive(true);
            }
        }
    }

    IEnumerator TransNum(Text txt, float from, float to, float t, float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        GamePlay.Instance.moneyCounter.Play();
        float time = 0.0f;
        // Counts only upward; if from is not below to, the text is never updated and the counter
        // sound stops right after it starts.
        while (time < t && from < to)
        {
            yield return 1.0f;
            time += Time.deltaTime;

            txt.text = ((int)Mathf.Lerp(from, to, time / t)).ToString();
        }
        GamePlay.Instance.moneyCounter.Stop();
    }

    IEnumerator TransScale(RectTransform rct, Vector3 from, Vector3 to, float t, float waitTime = 0)
    {
        yield return new WaitForSeconds(waitTime);
        float time = 0.0f;
        while (time < t)
        {
            yield return 1.0f;
            time += Time.deltaTime;
            rct.localScale = Vector3.Lerp(from, to, time / t);
            if (!rct.gameObject.activeSelf)
            {
                rct.gameObject.SetActive(true);
            }
        }
        // Like the score labels in TransPos, this prop image is hidden once its scale animation
        // ends.
        if (rct.gameObject.name == "imgGetProp")
        {
            rct.gameObject.SetActive(false);
        }
    }

    public void TipViewAni(RectTransform rct) {
        if (showing) return;
        StartCoroutine(Ani(rct));
    }
    IEnumerator Ani(RectTransform rct) {
        showing = true;
        float time = 0.0f;
        time += Time.deltaTime;
        Vector3 scale = new Vector3();
        // z stays 0 for the whole animation; only x and y follow the curve.
        scale.z = 0;

        while (time < tipTime)
        {
            yield return 1.0f;
            time += Time.deltaTime;
            scale.x = anic.Evaluate(time / tipTime);
            scale.y = anic.Evaluate(time / tipTime);
            rct.localScale = scale;
        }
        // Hiding the object and clearing showing lets the next TipViewAni call start.
        rct.gameObject.SetActive(false);
        showing = false;
    }

    /// <summary>
    /// 摄像机震动
    /// </summary>
    public void StartShake(Transform tran, float time, float waitTime = 0)
    {
        StartCoroutine(Shake(tran, time, waitTime));
    }

    IEnumerator Shake(Transform tran, float time, float waitTime)
    {
        float shakeTime = 0;
        yield return new WaitForSeconds(waitTime);
        // Captured after the delay, so the shake returns to wherever the transform sits when it
        // starts.
        Vector3 origin = tran.localPosition;
        Vector3 from = origin + Random.insideUnitSphere*0.3f;
        Vector3 localPosition = tran.localPosition;
        while (time >= 0)
        {
            shakeTime += Time.deltaTime;
            time -= Time.deltaTime;
            yield return 1.0f;
            if (shakeTime >= 0)
            {
                // Every 0.05 s a new random target within 0.3 units of origin is chosen and motion
                // restarts from the current position. The factor 20 * shakeTime reaches 1 at 0.05
                // s, so each target is reached just as the next is chosen. A 0.2 s shake thus
                // visits about four targets.
                if (shakeTime >= 0.05f)
                {
                    from = origin + Random.insideUnitSphere * 0.3f;
                    shakeTime = 0;
                    localPosition = tran.localPosition;
                }
                tran.localPosition = Vector3.Lerp(localPosition, from, 20 * shakeTime);
            }
        }
        // Restoring origin removes any leftover offset once time drops below zero.
        tran.localPosition = origin;

    }
}
