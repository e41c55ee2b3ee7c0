/*
 * Drives the end-of-run results panel. UpdateOverInfo fills the stat texts and stores the coin and
 * experience values. Show or ShowPanel then picks the outcome graphics and starts UIAni, which
 * slides the five stat images in from off-screen, grows the level bar through LevelChange and
 * counts the coin total up. Buttons stay disabled while this runs, and Next is re-enabled only on
 * a win. Clicks are routed by GameObject name, mostly into ViewEvent messages for the attached
 * OverViewPresenter. UIAni reads the stored fields, so UpdateOverInfo must run before the panel is
 * shown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class OverView : ViewMono
{
    public const string btnNext = "btnNext";
    public const string btnLevel = "btnLevel";
    public const string btnMenu = "btnMenu";
    public const string btnRestart = "btnRestart";
    public const string btnRank = "btnRank";
    string imgCrashed = "imgCrashed";
    string imgBroken = "imgBroken";
    string imgOver = "imgOver";
    string imgDis = "imgDis";
    string imgMiss = "imgMiss";
    string imgHighSpeed = "imgHighSpeed";
    string imgTotalCoins = "imgTotalCoins";
    string imgAward = "imgAward";
    string imgLevel = "imgLevel";
    string txtMiss = "txtMiss";
    string txtScore = "txtScore";
    string txtDistance = "txtDistance";
    string txtHighSpeed = "txtHighSpeed";
    string txtCoins = "txtCoins";
    string txtTitle = "txtTitle";
    string txtdisc = "txtdisc";
    string txtmissc = "txtmissc";
    string txthightspeedc = "txthightspeedc";
    string txtAwardc = "txtAwardc";
    string txtLevel = "txtLevel";
    public const string btnRate = "btnRate";
    public const string btnShare = "btnShare";
    public const string btnCancel = "btnCancel";
    public const string btnFree = "btnFree";
    public const string btnClose = "btnClose";
    public const string btnRate2 = "btnRate2";
    public GameObject load;
    /// <summary>
    /// Home positions of the stat images, cached in Start. UIAni offsets each one by a screen width
    /// and slides it back to these points.
    /// </summary>
    Vector3 imgDisPos;
    Vector3 imgMissPos;
    Vector3 imgHighSpeedPos;
    Vector3 imgTotalCoinsPos;
    Vector3 imgAwardPos;
    /// <summary>
    /// Title font size from the layout, used as the end size when UIAni shrinks the title from 100.
    /// </summary>
    int txtTitleSize;
    /// <summary>
    /// Coin total stored by UpdateOverInfo. UIAni counts the coins text up from 0 to this value.
    /// </summary>
    int coinsTemp;
    // 经验相关状态-上局
    int lastLevel;
    float lastExp;
    float lastNeedExp;
    // 经验相关状态-当前
    int currentLevel;
    float currentExp;
    float currentNeedExp;
    [HideInInspector]
    public Image imgRate;
    protected override void Awake()
    {
        base.Awake();
        // imgRate is read from ImgDict only after base.Awake has run, and the presenter is added
        // as a component on this same object.
        imgRate = ImgDict["imgRate"];
        gameObject.AddComponent<OverViewPresenter>();
    }
    private void Start()
    {
        // Positions are read here, while the images are at their layout places and before any
        // animation has moved them.
        imgDisPos = ImgDict[imgDis].transform.position;
        imgMissPos = ImgDict[imgMiss].transform.position;
        imgHighSpeedPos = ImgDict[imgHighSpeed].transform.position;
        imgTotalCoinsPos = ImgDict[imgTotalCoins].transform.position;
        imgAwardPos = ImgDict[imgAward].transform.position;
        txtTitleSize = TextDict[txtTitle].fontSize;
    }

    protected override bool HandleButton(GameObject btn)
    {
        // Base handling goes first and a true result ends here. Otherwise the clicked object's
        // name picks the action, and true is returned for any name, including names that match no
        // case.
        if (base.HandleButton(btn))
        {
            return true;
        }
        switch (btn.name)
        {
            case btnCancel:
                btnCancelActive();
                break;
            case btnFree:
                OnSendMessage.Invoke(ViewEvent.FreeCoins, null);
                break;
            case btnRank:
                OnSendMessage.Invoke(ViewEvent.Rank, null);
                break;
            case btnNext:
                OnSendMessage.Invoke(ViewEvent.Next, null);
                break;
            case btnMenu:
                // Menu loads scene index 0 directly instead of sending an event.
                SceneManager.LoadScene(0);
                break;
            case btnRestart:
                OnSendMessage.Invoke(ViewEvent.Restart, null);
                break;
            case btnLevel:
                OnSendMessage.Invoke(ViewEvent.Achievement, null);
                break;
            case btnRate:
                OnSendMessage.Invoke(ViewEvent.Rate, null);
                break;
            case btnShare:
                OnSendMessage.Invoke(ViewEvent.Share, null);
                break;
            case btnClose:
                // Close hides only the rating image, and the results panel stays up.
                imgRate.gameObject.SetActive(false);
                break;
            case btnRate2:
                OnSendMessage.Invoke(ViewEvent.Rate, null);
                break;
            case "btnGame1":
                OnSendMessage.Invoke(ViewEvent.Game1, null);
                break;
            case "btnGame2":
                OnSendMessage.Invoke(ViewEvent.Game2, null);
                break;
        }
        return true;
    }
    /// <summary>
    /// 设计概念。显示界面由view激发。需要的数据由外部提供。在外面准备好，代处理内容将其传入
    /// </summary>
    public override void ShowPanel()
    {
        // Opening through ShowPanel turns the broken image on and then runs the failed
        // presentation of the parameterless Show.
        base.ShowPanel();
        ImgDict[imgBroken].gameObject.SetActive(true);
        Show();
    }
    public void btnCancelActive()
    {
        // Swaps the crash image for the over image and starts the losing animation. This is the
        // step after the crash branch of Show(bool, bool), which shows imgCrashed without
        // animating.
        ImgDict[imgCrashed].gameObject.SetActive(false);
        ImgDict[imgOver].gameObject.SetActive(true);
        StartUIAni(false);
        SoundManager.Instance.PlayAudio(MusicName.Failed);
    }
    /// <summary>
    /// 更新其他数据，等待点击显示时才显示出来，并且调用播放动画
    /// </summary>
    /// <param name="oa"></param>
    public void UpdateOverInfo(OverArgs oa)
    {
        // Distance and top speed are rounded to one decimal, so 12.34 shows as 12.3. The score is
        // cast to int, so 99.9 shows as 99.
        TextDict[txtDistance].text = System.Math.Round(oa.dis, 1).ToString();
        TextDict[txtdisc].text = oa.disCoins.ToString();
        TextDict[txtHighSpeed].text = System.Math.Round(oa.highSpeed, 1).ToString();
        TextDict[txthightspeedc].text = oa.highSpeedCoins.ToString();
        TextDict[txtScore].text = ((int)oa.score).ToString();
        TextDict[txtAwardc].text = oa.awardCoins.ToString();
        TextDict[txtMiss].text = oa.miss.ToString();
        TextDict[txtmissc].text = oa.missCoins.ToString();
        TextDict["txtCurrentLevel"].text = oa.currentMapID.ToString();
        TextDict["txtHighLevel"].text = oa.highLevel.ToString();
        TextDict[txtLevel].text = oa.currentLevel.ToString();

        // These values are kept for UIAni, which reads them when the animation starts rather than
        // here.
        coinsTemp = oa.coins;
        lastLevel = oa.lastLevel;
        lastExp = oa.lastExp;
        lastNeedExp = oa.lastNeedExp;
        currentLevel = oa.currentLevel;
        currentExp = oa.currentExp;
        currentNeedExp = oa.currentNeedExp;
    }
    public void Show(bool isWin, bool isTimeOver)
    {
        ViewObject.SetActive(true);
        if (isWin == true)
        {
            ImgDict[imgCrashed].gameObject.SetActive(false);
            ImgDict[imgOver].gameObject.SetActive(true);
            ImgDict[imgBroken].gameObject.SetActive(false);
            TextDict[txtTitle].text = "COMPLETE";
            // Next is made interactable here, but UIAni disables it again before its first wait
            // and re-enables it only at the end, because win is true.
            ButtonDict[btnNext].interactable = true;
            StartUIAni(true);
            SoundManager.Instance.PlayAudio(MusicName.Success);
        }
        else
        {
            SoundManager.Instance.PlayAudio(MusicName.Failed);
            ButtonDict[btnNext].interactable = false;

            // A time-over goes straight to the over image and the animation. A crash instead shows
            // imgCrashed with no animation and leaves that to btnCancelActive.
            if (isTimeOver == true)
            {
                ImgDict[imgOver].gameObject.SetActive(true);
                ImgDict[imgCrashed].gameObject.SetActive(false);
                StartUIAni(false);
            }
            else
            {
                ImgDict[imgCrashed].gameObject.SetActive(true);
                ImgDict[imgOver].gameObject.SetActive(false);
            }
            TextDict[txtTitle].text = "FAILED";
        }
        // Background music stops for every outcome.
        SoundManager.Instance.StopBGM();
    }
    public void Show()
    {
        // This is the failed presentation without the win or crash choice, and it also calls
        // GamePause with false.
        ButtonDict[btnNext].interactable = false;
        ImgDict[imgOver].gameObject.SetActive(true);
        StartUIAni(false);
        TextDict[txtTitle].text = "FAILED";
        GameMgr.Instance.GamePause(false);
    }

    private void StartUIAni(bool win)
    {
        StartCoroutine(UIAni(win));
    }

    IEnumerator UIAni(bool win)
    {
        // StartCoroutine runs this part at once, up to the first yield, so all seven buttons are
        // disabled before the panel starts moving.
        ButtonDict[btnNext].interactable = false;
        ButtonDict[btnLevel].interactable = false;
        ButtonDict[btnMenu].interactable = false;
        ButtonDict[btnRestart].interactable = false;
        ButtonDict[btnRank].interactable = false;
        ButtonDict[btnRate].interactable = false;
        ButtonDict[btnShare].interactable = false;

        // The distance, top speed and coin images start one screen width right of their cached
        // positions, and miss and award start one width left.
        ImgDict[imgDis].rectTransform.position = new Vector3(imgDisPos.x + Screen.width, imgDisPos.y, imgDisPos.z);
        ImgDict[imgMiss].rectTransform.position = new Vector3(imgMissPos.x - Screen.width, imgMissPos.y, imgMissPos.z);
        ImgDict[imgHighSpeed].rectTransform.position = new Vector3(imgHighSpeedPos.x + Screen.width, imgHighSpeedPos.y, imgHighSpeedPos.z);
        ImgDict[imgAward].rectTransform.position = new Vector3(imgAwardPos.x - Screen.width, imgAwardPos.y, imgAwardPos.z);
        ImgDict[imgTotalCoins].rectTransform.position = new Vector3(imgTotalCoinsPos.x + Screen.width, imgTotalCoinsPos.y, imgTotalCoinsPos.z);

        // 经验激发变化
        int num = currentLevel - lastLevel;
        var startF = lastExp / lastNeedExp;
        var endF = currentExp / currentNeedExp;
        StartCoroutine(LevelChange(ImgDict[imgLevel].gameObject, num, startF, endF));

        // The title shrinks from size 100 to its layout size over 0.5 s. After that, each image
        // slides home over 0.3 s, with the slides started 0.2 s apart.
        UIAnimation.Instance.TransFontSize(TextDict[txtTitle], 100, txtTitleSize, 0.5f);
        yield return new WaitForSeconds(0.2f);
        UIAnimation.Instance.TransformPosition(ImgDict[imgDis].rectTransform, ImgDict[imgDis].rectTransform.position, imgDisPos, 0.3f);
        yield return new WaitForSeconds(0.2f);
        UIAnimation.Instance.TransformPosition(ImgDict[imgMiss].rectTransform, ImgDict[imgMiss].rectTransform.position, imgMissPos, 0.3f);
        yield return new WaitForSeconds(0.2f);
        UIAnimation.Instance.TransformPosition(ImgDict[imgHighSpeed].rectTransform, ImgDict[imgHighSpeed].rectTransform.position, imgHighSpeedPos, 0.3f);
        yield return new WaitForSeconds(0.2f);
        UIAnimation.Instance.TransformPosition(ImgDict[imgAward].rectTransform, ImgDict[imgAward].rectTransform.position, imgAwardPos, 0.3f);
        yield return new WaitForSeconds(0.2f);
        UIAnimation.Instance.TransformPosition(ImgDict[imgTotalCoins].rectTransform, ImgDict[imgTotalCoins].rectTransform.position, imgTotalCoinsPos, 0.3f);
        yield return new WaitForSeconds(0.2f);
        // After six 0.2 s waits (1.2 s in), the coin text counts from 0 to coinsTemp over 0.5 s,
        // and the buttons return at about 1.7 s.
        UIAnimation.Instance.TransFontNum(TextDict[txtCoins], 0, coinsTemp, 0.5f);
        yield return new WaitForSeconds(0.5f);

        ButtonDict[btnLevel].interactable = true;
        ButtonDict[btnMenu].interactable = true;
        ButtonDict[btnRestart].interactable = true;
        ButtonDict[btnRank].interactable = true;
        ButtonDict[btnRate].interactable = true;
        ButtonDict[btnShare].interactable = true;
        // Next ends up enabled only when the run was won.
        ButtonDict[btnNext].interactable = win;

    }

    /// <summary>
    /// Animates levelImg's x scale in segments of about 0.5 s each. With num level-ups it goes from
    /// startF to 1, then 0 to 1 for num-1 more segments, then 0 to endF. With num 0 it goes from
    /// startF to endF only, and with a negative num the loop never runs.
    /// </summary>
    IEnumerator LevelChange(GameObject levelImg, int num, float startF, float endF)
    {
        float timer = 0.5f;
        float time = 0;
        Vector3 start = new Vector3(startF, 1, 1);
        Vector3 end = new Vector3(endF, 1, 1);
        // i keeps the starting count, so the first segment, which begins at startF, can be told
        // apart from the middle ones.
        int i = num;
        while (num > -1)
        {
            if (num == 0)
            {
                // Yielding a plain value waits one frame. time / timer passes 1 after about 0.5 s,
                // and Lerp clamps there.
                yield return 1f;
                time += Time.deltaTime;
                levelImg.transform.localScale = Vector3.Lerp(start, end, time / timer);

                // Unity's Vector3 equality is approximate, so a segment ends once the clamped lerp
                // reaches its target. Decrementing num to -1 here exits the loop.
                if (levelImg.transform.localScale == end)
                {
                    time = 0;
                    num--;
                }
            }
            else if (i == num)
            {
                yield return 1f;
                time += Time.deltaTime;
                levelImg.transform.localScale = Vector3.Lerp(start, Vector3.one, time / timer);

                if (levelImg.transform.localScale == Vector3.one)
                {
                    time = 0;
                    num--;
                    // Only the final segment reads start, so it begins from an empty bar.
                    start = new Vector3(0, 1, 1);
                }
            }
            else
            {
                yield return 1f;
                time += Time.deltaTime;
                levelImg.transform.localScale = Vector3.Lerp(new Vector3(0, 1, 1), Vector3.one, time / timer);

                if (levelImg.transform.localScale == Vector3.one)
                {
                    time = 0;
                    num--;
                }
            }
        }
    }
}
