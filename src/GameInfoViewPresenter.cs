/*
 * Pushes race HUD values (speed needle, gear, distance, timer, miss count and the yellow, green
 * and blue target counters) into the view component's UI elements. Each public method writes
 * straight into the view. The only state kept here is the cached scale component that BeforeTen
 * switches on and off for the timer warning.
 */
using UnityEngine;
using DG.Tweening;

public class GameInfoViewPresenter : ViewPresenterMono<GameInfoViewPresenter, GameInfoView>
{

    public ChangeScale cs;

    protected override void Awake()
    {
        base.Awake();
        // Cached once here so BeforeTen can enable or disable it without going through the view
        // each time.
        cs = ViewComponent.changeScale;
    }


    public void ShowPass(bool isRight) {
        ViewComponent.PassAni(isRight);
    }

    public void UpdateInfo(float speed,int gear,float dis)
    {
        // Speed 0 maps to 130 degrees and speed 200 maps to -90. Mathf.Lerp clamps its t to 0..1,
        // so speeds above 200 leave the needle at -90. For example, speed 100 gives t = 0.5 and an
        // angle of 20.
        ViewComponent.imgIndic.transform.localEulerAngles = new Vector3(0, 0, Mathf.Lerp(130, -90, speed / 200f));
        // The int cast truncates, so 99.9 shows as "99".
        ViewComponent.txtCurrentSpeed.text = ((int)speed).ToString();
        ViewComponent.txtCurrentGear.text = gear.ToString();
        ViewComponent.txtDis.text = ((int)dis).ToString();
    }

    public void UpdateTime(int t)
    {
        ViewComponent.txtTime.text = t.ToString();
    }

    public void UpdateMiss(int num)
    {
        ViewComponent.txtMiss.text = num.ToString();
    }

    public void ShowTimeOrDistance(bool b)
    {
        ViewComponent.ShowTimeOrDistance(b);
    }

    public void SetImgColorBgColor(Color c)
    {
        ViewComponent.ImgTimeBgColor = c;
    }

    public void InitTargetYGB(int yellow, int green, int blue, int miss)
    {
        ViewComponent.txtYellow.text = yellow.ToString();
        ViewComponent.txtGreen.text = green.ToString();
        ViewComponent.txtBlue.text = blue.ToString();
        ViewComponent.txtMiss.text = miss.ToString();
    }

    public void UpdateYellow(int yellow)
    {
        // GetProp runs before the count check, so it fires even on the pickup that reaches DONE.
        // This method passes index 0, green passes 1 and blue passes 2.
        ViewComponent.GetProp(0);
        // Zero or any negative remainder shows "DONE" instead of a number.
        if (yellow <= 0)
        {
            ViewComponent.txtYellow.text = "DONE";
        }
        else
            ViewComponent.txtYellow.text = yellow.ToString();
    }
    public void UpdateGreen(int green)
    {
        ViewComponent.GetProp(1);
        if (green <= 0)
        {
            ViewComponent.txtGreen.text = "DONE";
        }
        else
            ViewComponent.txtGreen.text = green.ToString();
    }
    public void UpdateBlue(int blue)
    {
        ViewComponent.GetProp(2);
        if (blue <= 0)
        {
            ViewComponent.txtBlue.text = "DONE";
        }
        else
            ViewComponent.txtBlue.text = blue.ToString();
    }

    public void BeforeTen(bool b)
    {
        // True turns on the scale effect and a red timer. False turns the effect off and puts the
        // timer back to green.
        if (b)
        {
            cs.enabled = true;
            ViewComponent.txtTime.color = Color.red;
        }
        else
        {
            cs.enabled = false;
            ViewComponent.txtTime.color = Color.green;

        }
    }

    public void UpdateImgDis(float current,float target)
    {
        // Unity clamps fillAmount to 0..1. For example, current 250 and target 1000 fill a
        // quarter, and any current beyond target shows full.
        ViewComponent.imgDis.fillAmount = current / target;
    }
}
