/*
 * Base for UI panels. Awake scans ViewObject's children, inactive ones included, and indexes every
 * Button, Text and Image whose name starts with btn, txt or img into dictionaries keyed by object
 * name. Subclasses then reach controls by name through the Set helpers, and each indexed button's
 * click is routed to HandleButton. ViewObject must be assigned before Awake runs.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ViewMono : MonoBehaviour
{
    /// <summary>
    /// Same shape as the presenters' Execute method, so a presenter's handler can be subscribed to
    /// OnSendMessage.
    /// </summary>
    public delegate void ViewDelegate(ViewEvent ve, object o = null);
    public const string BTN = "btn";
    public const string IMG = "img";
    public const string TXT = "txt";

    public ViewDelegate OnSendMessage;

    [SerializeField]
    protected GameObject ViewObject;

    protected Dictionary<string, Button> ButtonDict = new Dictionary<string, Button>();
    protected Dictionary<string, Text> TextDict = new Dictionary<string, Text>();
    protected Dictionary<string, Image> ImgDict = new Dictionary<string, Image>();

    /// <summary>
    /// InitPanel runs last so that overrides of it can already use all three dictionaries.
    /// </summary>
    protected virtual void Awake()
    {
        InitButton();
        InitText();
        InitImg();
        InitPanel();

    }

    protected virtual void InitPanel()
    {
        //初始化子面板
    }

    protected virtual void InitButton()
    {
        // Passing true includes inactive children and ViewObject itself.
        Button[] btns = ViewObject.transform.GetComponentsInChildren<Button>(true);
        for (int i = 0; i < btns.Length; i++)
        {
            Button btn = btns[i];
            if (btn.name.StartsWith(BTN))
            {
                // A duplicate name is only logged; the Add below then throws ArgumentException,
                // which stops the rest of the scan.
                if (ButtonDict.ContainsKey(btn.name))
                {
                    Debug.LogError(" Button has key");
                }
                // btn is declared inside the loop, so each listener captures its own button rather
                // than the last one.
                btn.onClick.AddListener(() => { HandleButton(btn.gameObject); });
                ButtonDict.Add(btn.name, btn);
            }
        }
    }


    protected virtual Button GetButton(string key)
    {
        // Unknown keys return null instead of throwing.
        if (ButtonDict.ContainsKey(key))
        {
            return ButtonDict[key];
        }
        return null;
    }


    protected virtual void InitText()
    {
        Text[] texts = ViewObject.transform.GetComponentsInChildren<Text>(true);
        for (int i = 0; i < texts.Length; i++)
        {
            Text text = texts[i];
            if (text.name.StartsWith(TXT))
            {
                if (TextDict.ContainsKey(text.name))
                {
                    Debug.LogError(" TextDict has key:" + text.name );
                }
                TextDict.Add(text.name, text);
            }
        }
    }

    protected virtual void InitImg()
    {
        Image[] imgs = ViewObject.transform.GetComponentsInChildren<Image>(true);
        for (int i = 0; i < imgs.Length; i++)
        {
            Image img = imgs[i];
            if (img.name.StartsWith(IMG))
            {
                if (ImgDict.ContainsKey(img.name))
                {
                    Debug.LogError(" ImgDict has key");
                }
                ImgDict.Add(img.name, img);
            }
        }
    }

    /// <summary>
    /// 处理按钮事件
    /// 执行默认逻辑
    /// 如果有委托，委托不执行父物体的逻辑,子物体执行逻辑
    /// </summary>
    protected virtual bool HandleButton(GameObject btn)
    {
        //执行默认逻辑
        if (OnSendMessage == null)
        {
            // The click listener discards this return value, so only overriding subclasses that
            // call the base method can act on it.
            return true;
        }
        return false;
    }

    protected virtual void SetButtonInteractable(string key, bool flag)
    {
        // Unknown keys are ignored silently, and the same holds for the other Set helpers.
        if (ButtonDict.ContainsKey(key))
        {
            ButtonDict[key].interactable = flag;
        }
    }

    protected virtual void SetButtonActive(string key, bool flag)
    {
        if (ButtonDict.ContainsKey(key))
        {
            ButtonDict[key].gameObject.SetActive(flag);
        }
    }

    protected virtual void SetImageState(string key, bool flag)
    {
        if (ImgDict.ContainsKey(key))
        {
            ImgDict[key].gameObject.SetActive(flag);
        }
    }

    public virtual void ShowPanel()
    {

        // SetActive is called only when the active state actually changes.
        if (!ViewObject.activeSelf)
            ViewObject.SetActive(true);
    }

    public virtual void HidePanel()
    {
      
        if (ViewObject.activeSelf)
            ViewObject.SetActive(false);
    }


}
