/*
 * Runs a bonus spin in which a row of reward images scrolls sideways for a random time and then
 * stops. The reward image closest to the check marker is then shown in an animation and paid out.
 * StartBonusGame sets isStart and disables both buttons, then StartGame moves the strip and calls
 * Check. Check starts AwardAnimation, which clears isStart, restores the buttons and calls
 * GetAward. A rotating variant follows the same path through StartRotate and CheckRotate. isStart
 * is the shared lock that keeps a second spin from starting and blocks BackBonusGame while one is
 * running.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;



public class Bonus : MonoBehaviour {
    public Button btnBack,btnBonusStart;
    public Image[] imgBonus;
    public Image check;
    public AnimationCurve ac;
    public AnimationCurve ac2;
    /// <summary>
    /// Wrap threshold, set to minus half of the first image's width at the start of each spin, so a
    /// strip 200 wide gives -100.
    /// </summary>
    float minx;
    /// <summary>
    /// True whenever no spin or award animation is in progress.
    /// </summary>
    public bool IsOK {
        get {
            return !isStart;
        }
    }
    public bool isStart = false;
    public void StartBonusGame() {
        // A second call while spinning does nothing, so only one spin coroutine runs at a time.
        if (isStart) return;
        isStart = true;
        btnBack.interactable = false;
        btnBonusStart.interactable = false;
        StartCoroutine(StartGame());
    }
    public void BackBonusGame() {
        if (isStart) return;
        // Hides the panel that holds the check marker, but only when no spin is running.
        check.transform.parent.gameObject.SetActive(false);
    }
    IEnumerator StartGame() {
        minx = -imgBonus[0].rectTransform.sizeDelta.x / 2;
        float time = 0f;
        float speed = UnityEngine.Random.Range(400, 600);
        float speedNow = 0;
        // Spin length is 7 to 10 seconds: each loop pass waits one frame and adds its deltaTime.
        int v = UnityEngine.Random.Range(7, 11);
        while (time <= v) {
            yield return null;
            time += Time.deltaTime;
            // The speed is the curve value minus one, times a random base of 400 to 599, so the
            // curve shapes how the strip speeds up and slows down.
            speedNow = (ac.Evaluate(time / v) - 1) * speed;
            for (int i = 0; i < imgBonus.Length; i++) {
                imgBonus[i].rectTransform.Translate(Vector3.left * Time.deltaTime * speedNow);            
            }
            for (int i = 0; i < imgBonus.Length; i++) {
                Vector3 v3 = imgBonus[i].rectTransform.localPosition;
                // An image whose x reaches minx is moved to one image width past its neighbour.
                // With width 200, an image at -101 goes to the neighbour's x plus 200. Index i
                // uses i-1, which this pass has already moved, so the strip stays in one piece.
                if (v3.x <= minx) {
                    if (i == 0) {
                        // The first image has no left neighbour, so it goes after the last one.
                        imgBonus[0].rectTransform.localPosition = new Vector3(imgBonus[imgBonus.Length - 1].rectTransform.localPosition.x + imgBonus[0].rectTransform.sizeDelta.x, imgBonus[0].rectTransform.localPosition.y, imgBonus[0].rectTransform.localPosition.z);
                    } else {
                        imgBonus[i].rectTransform.localPosition = new Vector3(imgBonus[i - 1].rectTransform.localPosition.x + imgBonus[0].rectTransform.sizeDelta.x, imgBonus[i - 1].rectTransform.localPosition.y, imgBonus[i - 1].rectTransform.localPosition.z);
                    }
                }
            }
        }
        Check();
    }
    public void Check() {
        // The comparison is strict, so on a tie the lower index wins and index 0 is the default.
        int index = 0;
        for (int i = 0; i < imgBonus.Length; i++) {
            if(Vector3.Distance(check.transform.position, imgBonus[i].transform.position) < Vector3.Distance(check.transform.position, imgBonus[index].transform.position)) {
                index = i;
            }
        }
        StartCoroutine(AwardAnimation(imgBonus[index].rectTransform, index));
    }
    /// <summary>
    /// Spins the images about their z axis with the same curve-driven speed and random length as
    /// StartGame, then calls CheckRotate.
    /// </summary>
    IEnumerator StartRotate() {
        float time = 0f;
        float speed = UnityEngine.Random.Range(400, 600);
        float speedNow = 0;
        int v = UnityEngine.Random.Range(7, 11);
        while (time <= v) {
            yield return null;
            time += Time.deltaTime;
            speedNow = (ac.Evaluate(time / v) - 1) * speed;
            for (int i = 0; i < imgBonus.Length; i++) {
                imgBonus[i].transform.Rotate(Vector3.forward * Time.deltaTime * speedNow);
            }
        }
        CheckRotate();
    }
    private void CheckRotate() {
        int index = 0;
        for (int i = 0; i < imgBonus.Length; i++) {
            // Picks the image whose direction from the check marker is nearest in angle to the
            // marker's up vector.
            if (Vector3.Angle(imgBonus[i].transform.position - check.transform.position,check.transform.up) < Vector3.Angle(imgBonus[index].transform.position - check.transform.position, check.transform.up)) {
                index = i;
            }
        }
        StartCoroutine(AwardAnimation(imgBonus[index].rectTransform, index));
    }
    IEnumerator AwardAnimation(RectTransform rct, int id) {
        Transform parent = rct.transform.parent;
        // The image moves under the check marker so that it is drawn above the strip. The parent
        // saved above is restored at the end.
        rct.transform.parent = check.transform;
        rct.SetAsLastSibling();
        Vector3 pos = rct.position;
        Vector3 cpos = check.transform.position;
        Vector3 scale = Vector3.one;
        float time = 0;
        while (time <= 2) {
            time += Time.deltaTime;
            if (time < 0.5f) {
                // time * 2 reaches 1 at half a second, so the image reaches the marker early while
                // the scaling continues.
                rct.position =  Vector3.Lerp(pos, cpos, time * 2);
            }
            // The scale is twice the ac2 curve value over the two-second window, so a curve value
            // of 0.5 gives the normal size.
            scale.x = ac2.Evaluate(time / 2) * 2;
            scale.y = ac2.Evaluate(time / 2) * 2;
            rct.localScale = scale;
            yield return new WaitForSeconds(0.01f);
        }
        time = 0;
        yield return new WaitForSeconds(1.5f);
        // Each pass waits one frame and adds its deltaTime, so the return trip takes half a second.
        while (time <= 0.5f) {
            yield return null;
            time += Time.deltaTime;
            rct.position = Vector3.Lerp(cpos, pos, time * 2);
            rct.localScale = Vector3.Lerp(rct.localScale, Vector3.one, time * 2);
        }
        // isStart clears only after the image has returned, so the buttons and BackBonusGame stay
        // locked through the whole animation.
        isStart = false;
        rct.transform.parent = parent;
        btnBack.interactable = true;
        btnBonusStart.interactable = true;
        GetAward(id);
    }
    void GetAward(int awardId) {
        // The award depends on the image's array index. An index outside 0 to 6 pays nothing but
        // still refreshes the coin and ticket display.
        switch (awardId) {
            case 0:
                PlayerManager.Instance.AddCoins(500);
                break;
            case 1:
                PlayerManager.Instance.AddCoins(100);
                break;
            case 2:
                PlayerManager.Instance.AddTickets(1);
                break;
            case 3:
                PlayerManager.Instance.AddCoins(5000);
                break;
            case 4:
                PlayerManager.Instance.AddCoins(1000);
                break;
            case 5:
                PlayerManager.Instance.AddTickets(2);
                break;
            case 6:
                PlayerManager.Instance.AddCoins(500);
                break;
        }
        CarsViewPresenter.Instance.UpdateCoin();
        CarsViewPresenter.Instance.UpdateTickets();
    }
}
