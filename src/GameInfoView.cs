using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Race HUD: speed needle, speed, gear, distance, time, near misses, the prop targets, the pass
/// labels and the pick-up effect. Its children are found by name from the dictionaries.
/// </summary>
public class GameInfoView : ViewMono
{
    string imgIndicName = "imgIndic";
    string txtCurrentSpeedName = "txtCurrentSpeed";
    string txtCurrentGearName = "txtCurrentGear";
    string txtDisName = "txtDis";
    string txtTimeName = "txtTime";
    string txtMissName = "txtMiss";
    string txtYellowName = "txtYellow";
    string txtGreenName = "txtGreen";
    string txtBlueName = "txtBlue";
    string imgDisName = "imgDis";
    string imgTimeBgName = "imgTimeBg";
    string imgGetPropName = "imgGetProp";
    string txtPassScoreLeftName = "txtPassScoreLeft";
    string txtPassScoreRightName = "txtPassScoreRight";

    [HideInInspector]
    public ChangeScale changeScale;
    [HideInInspector]
    public Image imgIndic;
    [HideInInspector]
    public Text txtCurrentSpeed, txtCurrentGear, txtDis, txtTime, txtMiss, txtYellow, txtGreen, txtBlue;
    [HideInInspector]
    public Image imgDis;

    Image imgTimeBg;
    Image imgGetProp;
    Text txtPassScoreLeft;
    Text txtPassScoreRight;
    Vector3 passLeftPos;
    Vector3 passRightPos;
    // Pick-up effect colour for the yellow, green and blue props.
    Color[] propColors = { Color.yellow, Color.green, Color.blue };

    /// <summary>
    /// Background colour of the time: green while a time pickup runs, white otherwise.
    /// </summary>
    public Color ImgTimeBgColor
    {
        get { return imgTimeBg.color; }
        set { imgTimeBg.color = value; }
    }

    protected override void Awake()
    {
        base.Awake();
        imgIndic = ImgDict[imgIndicName];
        txtCurrentSpeed = TextDict[txtCurrentSpeedName];
        txtCurrentGear = TextDict[txtCurrentGearName];
        txtDis = TextDict[txtDisName];
        txtTime = TextDict[txtTimeName];
        txtMiss = TextDict[txtMissName];
        txtYellow = TextDict[txtYellowName];
        txtGreen = TextDict[txtGreenName];
        txtBlue = TextDict[txtBlueName];
        imgDis = ImgDict[imgDisName];
        imgTimeBg = ImgDict[imgTimeBgName];
        imgGetProp = ImgDict[imgGetPropName];
        txtPassScoreLeft = TextDict[txtPassScoreLeftName];
        txtPassScoreRight = TextDict[txtPassScoreRightName];
        passLeftPos = txtPassScoreLeft.rectTransform.position;
        passRightPos = txtPassScoreRight.rectTransform.position;
        txtPassScoreLeft.gameObject.SetActive(false);
        txtPassScoreRight.gameObject.SetActive(false);
        imgGetProp.gameObject.SetActive(false);
        // The pulse of the last ten seconds, off until BeforeTen turns it on.
        changeScale = txtTime.gameObject.AddComponent<ChangeScale>();
        changeScale.enabled = false;
        gameObject.AddComponent<GameInfoViewPresenter>();
    }

    /// <summary>
    /// A near miss: the label on that side rises from its place and hides again (UIAnimation).
    /// </summary>
    public void PassAni(bool isRight)
    {
        Text txt = isRight ? txtPassScoreRight : txtPassScoreLeft;
        Vector3 from = isRight ? passRightPos : passLeftPos;
        UIAnimation.Instance.TransformPosition(txt.rectTransform, from, from + new Vector3(0, 100, 0), 0.5f);
    }

    /// <summary>
    /// Pick-up effect in the colour of prop 0 (yellow), 1 (green) or 2 (blue); it grows and hides.
    /// </summary>
    public void GetProp(int index)
    {
        imgGetProp.color = propColors[index];
        UIAnimation.Instance.TransformScale(imgGetProp.rectTransform, Vector3.one, Vector3.one * 2, 0.5f);
    }

    /// <summary>
    /// True shows the time and hides the distance; false the other way round.
    /// </summary>
    public void ShowTimeOrDistance(bool b)
    {
        txtTime.gameObject.SetActive(b);
        txtDis.gameObject.SetActive(!b);
    }
}
