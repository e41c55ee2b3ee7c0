/*
 * Plays the level intro. Start records where each panel sits on screen, then hides it, scales it
 * to zero or moves it to an off-screen anchor. The StartGame coroutine animates the panels back
 * according to the current map's gameMode and gameType. Only when it finishes does it set
 * GameMgr.start and deactivate this object. Deactivating the object earlier would stop the
 * coroutine and leave start false.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;

public class UIGameStart : MonoBehaviour
{
    public Text txtMission, keepYourEyes, Txtovertake;
    public RectTransform mission, missiontemp, missionScale;
    public RectTransform[] imgs, imgPos;
    public RectTransform txtovertakes, time, timeTempPos, imgDisbg;
    public GameObject[] sc;

    private Vector3 missionGotoPos;
    private Vector3 timeGotoPos;
    /// <summary>
    /// Fixed at three slots. Start fills one slot per entry of imgs and the Prop case reads indices
    /// 0 to 2, so imgs must hold exactly three icons for both to work.
    /// </summary>
    private Vector3[] imgGotoPos = new Vector3[3];
    void Start()
    {
        // These positions must be captured before the panels are moved away, since the intro
        // animations slide the panels back to them.
        missionGotoPos = mission.position;
        timeGotoPos = time.position;

        // Map Id is shown one-based, so Id 0 displays 1.
        txtMission.text = (MapManager.Instance.currentMap.Id + 1).ToString();

        for (int i = 0; i < imgs.Length; i++)
        {
            imgGotoPos[i] = imgs[i].position;
            // imgPos must be at least as long as imgs; each icon starts at its imgPos spot and
            // later slides back to imgGotoPos[i].
            imgs[i].position = imgPos[i].position;
            imgs[i].gameObject.SetActive(false);
        }

        // Starts at zero scale so the MISS intro can grow it to full size.
        missionScale.localScale = Vector3.zero;

        txtovertakes.gameObject.SetActive(false);
        keepYourEyes.gameObject.SetActive(false);
        imgDisbg.gameObject.SetActive(false);

        // The timer panel waits at timeTempPos, hidden, until a later step moves it to
        // timeGotoPos.
        time.position = timeTempPos.position;
        time.gameObject.SetActive(false);

        // The mission panel begins at missiontemp; the MISS intro slides it to missionGotoPos.
        mission.position = missiontemp.position;

        StartCoroutine(StartGame());
    }

    /// <summary>
    /// Each wait matches or exceeds the length of the tween just started, so the steps play one
    /// after another instead of overlapping. The first wait is 0.5 s after a 0.3 s slide.
    /// </summary>
    IEnumerator StartGame()
    {
        // MISS mode slides in the mission panel and pops its contents to full scale. It then plays
        // the part for the map's gameType. A gameType with no case skips straight to starting the
        // game.
        if (MapManager.Instance.currentMap.gameMode == Map.GameMode.MISS)
        {
            UIAnimation.Instance.TransformPosition(mission, mission.position, missionGotoPos, 0.3f, 0);
            yield return new WaitForSeconds(0.5f);
            UIAnimation.Instance.TransformScale(missionScale, Vector3.zero, Vector3.one, 0.3f);
            yield return new WaitForSeconds(0.5f);


            switch (MapManager.Instance.currentMap.gameType)
            {
                // Types the objective one fragment every 0.1 seconds. The overtake count missNum
                // and the time limit passTime are wrapped in green rich-text color tags. The timer
                // then moves to its place over 0.6 seconds before txtovertakes is shown.
                case Map.GameType.Miss:
                    Txtovertake.text = "O";
                    yield return new WaitForSeconds(0.1f);
                    Txtovertake.text += "V";
                    yield return new WaitForSeconds(0.1f);
                    Txtovertake.text += "E";
                    yield return new WaitForSeconds(0.1f);
                    Txtovertake.text += "R";
                    yield return new WaitForSeconds(0.1f);
                    Txtovertake.text += "T";
                    yield return new WaitForSeconds(0.1f);
                    Txtovertake.text += "A";
                    yield return new WaitForSeconds(0.1f);
                    Txtovertake.text += "K";
                    yield return new WaitForSeconds(0.1f);
                    Txtovertake.text += "E ";
                    yield return new WaitForSeconds(0.1f);
                    Txtovertake.text += "<color=#28ff00ff>" + MapManager.Instance.currentMap.missNum + "</color>";
                    yield return new WaitForSeconds(0.1f);
                    Txtovertake.text += " C";
                    yield return new WaitForSeconds(0.1f);
                    Txtovertake.text += "A";
                    yield return new WaitForSeconds(0.1f);
                    Txtovertake.text += "R";
                    yield return new WaitForSeconds(0.1f);
                    Txtovertake.text += "S ";
                    yield return new WaitForSeconds(0.1f);
                    Txtovertake.text += "I";
                    yield return new WaitForSeconds(0.1f);
                    Txtovertake.text += "N ";
                    yield return new WaitForSeconds(0.1f);
                    Txtovertake.text += "<color=#28ff00ff>" + MapManager.Instance.currentMap.passTime + "</color>";
                    yield return new WaitForSeconds(0.1f);
                    Txtovertake.text += " S";
                    yield return new WaitForSeconds(0.1f);
                    Txtovertake.text += "E";
                    yield return new WaitForSeconds(0.1f);
                    Txtovertake.text += "C";
                    yield return new WaitForSeconds(0.1f);
                    Txtovertake.text += "O";
                    yield return new WaitForSeconds(0.1f);
                    Txtovertake.text += "N";
                    yield return new WaitForSeconds(0.1f);
                    Txtovertake.text += "D";
                    yield return new WaitForSeconds(0.1f);
                    Txtovertake.text += "S";
                    yield return new WaitForSeconds(0.1f);

                    UIAnimation.Instance.TransformPosition(time, time.position, timeGotoPos, 0.6f);
                    yield return new WaitForSeconds(0.6f);

                    txtovertakes.gameObject.SetActive(true);
                    break;
                //道具
                case Map.GameType.Prop:


                    // All three icons are shown at their imgPos spots. Each then slides home in
                    // turn, 0.5 seconds apiece, and finally the timer is revealed and slid in.
                    for (int j = 0; j < imgs.Length; j++)
                    {
                        imgs[j].gameObject.SetActive(true);
                    }

                    UIAnimation.Instance.TransformPosition(imgs[0], imgs[0].transform.position, imgGotoPos[0], 0.5f, 0);
                    yield return new WaitForSeconds(0.5f);
                    UIAnimation.Instance.TransformPosition(imgs[1], imgs[1].transform.position, imgGotoPos[1], 0.5f, 0);
                    yield return new WaitForSeconds(0.5f);
                    UIAnimation.Instance.TransformPosition(imgs[2], imgs[2].transform.position, imgGotoPos[2], 0.5f, 0);
                    yield return new WaitForSeconds(0.5f);

                    time.gameObject.SetActive(true);
                    UIAnimation.Instance.TransformPosition(time, time.position, timeGotoPos, 0.5f, 0);
                    yield return new WaitForSeconds(0.5f);

                    break;
                // Pulses the keepYourEyes text between 1.2 and 0.8 scale twice. Each tween starts
                // from the current localScale, so it continues from wherever the previous one
                // stopped. The 0.7 second wait after the last 0.2 second pulse is a pause before
                // the timer moves.
                case Map.GameType.Distance:
                    keepYourEyes.gameObject.SetActive(true);
                    UIAnimation.Instance.TransformScale(keepYourEyes.rectTransform, keepYourEyes.rectTransform.localScale, new Vector3(1.2f, 1.2f, 1.2f), 0.2f);
                    yield return new WaitForSeconds(0.2f);
                    UIAnimation.Instance.TransformScale(keepYourEyes.rectTransform, keepYourEyes.rectTransform.localScale, new Vector3(0.8f, 0.8f, 0.8f), 0.2f);
                    yield return new WaitForSeconds(0.2f);
                    UIAnimation.Instance.TransformScale(keepYourEyes.rectTransform, keepYourEyes.rectTransform.localScale, new Vector3(1.2f, 1.2f, 1.2f), 0.2f);
                    yield return new WaitForSeconds(0.2f);
                    UIAnimation.Instance.TransformScale(keepYourEyes.rectTransform, keepYourEyes.rectTransform.localScale, new Vector3(0.8f, 0.8f, 0.8f), 0.2f);
                    yield return new WaitForSeconds(0.7f);
                    UIAnimation.Instance.TransformPosition(time, time.position, timeGotoPos, 0.7f);
                    yield return new WaitForSeconds(0.7f);
                    imgDisbg.gameObject.SetActive(true);
                    break;

            }


        }
        else
        {
            // Other modes show each sc object for one second, in array order. An empty sc skips
            // straight on.
            for (int i = 0; i < sc.Length; i++)
            {
                sc[i].SetActive(true);
                yield return new WaitForSeconds(1);
                sc[i].SetActive(false);
            }


            // TIME mode snaps the timer into place without animation; other modes leave it hidden.
            if (MapManager.Instance.currentMap.gameMode == Map.GameMode.TIME)
            {
                time.transform.position = timeGotoPos;
                time.gameObject.SetActive(true);
            }
        }

        // Gameplay waits on this flag, so it is raised only after every intro step has finished.
        GameMgr.Instance.start = true;
        gameObject.SetActive(false);
    }
}
