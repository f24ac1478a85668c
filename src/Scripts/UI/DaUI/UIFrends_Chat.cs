using UnityEngine;

/// <summary>
/// Chat form. It listens for IME events while shown. Opening the emoji or other panel pushes the
/// chat panel and input bar up by the height of goOther's "bg".
/// </summary>
public class UIFrends_Chat : UIForm, IMEPlugin.Listener
{
    public Transform trChatList;
    public GameObject goChatLinePrefab;
    public GameObject goMyChatLinePrefab;

    public GameObject NoneInfo;

    public GameObject goPanel;
    public GameObject goInput;
    public GameObject goEmoji;
    public GameObject goOther;
    public GameObject goNone;

    public UILabel ul_Test;

    public bool isOpen;

    /// <summary>
    /// Keyboard height already applied to the input bar. Only the difference from it is applied on
    /// the next report.
    /// </summary>
    private float imeOffset;

    public GameObject goPicture;
    public UITexture testTex;

    // Use this for initialization
    void Start()
    {
        Debug.Log("Screen.height: " + Screen.height);
    }

    protected override void _OnShow()
    {
        base._OnShow();
        // Registered on show; removed again on both hide and close.
        IMEPlugin.Plugin().AddListener(this);

        goInput.SetActive(true);
        goEmoji.SetActive(false);
        goOther.SetActive(false);

        goPicture.SetActive(false);
    }

    protected override void _OnHide()
    {
        base._OnHide();
        IMEPlugin.Plugin().RemoveListener(this);
    }

    public override void OnClose()
    {
        //退出监听
        mDirection = ShowHideDirection.right_out;
        isDestroy = true;
        base.OnClose();

        IMEPlugin.Plugin().RemoveListener(this);
    }

    // Update is called once per frame
    void Update()
    {
        if (TouchIng())
        {
            Debug.Log(Input.mousePosition);
            if (isOpen)
            {
                float otherY = goOther.transform.FindChild("bg").localScale.y;
                float inputY = goInput.transform.FindChild("bg").localScale.y;
                // A touch above the opened panels closes them. 1136 is the reference screen
                // height. Example: otherY 500 and inputY 100 on a 2272-pixel screen give a
                // threshold of 2272*600/1136 = 1200 pixels from the bottom.
                if (Input.mousePosition.y > Screen.height * (otherY + inputY) / 1136f)
                {
                    WinClose();
                }
            }
        }

        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                OnClose();
            }
        }
        // 处理Unity控件的回退事件
        UISystem uiSystem = GameObject.FindObjectOfType<UISystem>();
        if (uiSystem)
        {
            if (uiSystem.isGesture)
            {
                uiSystem.isGesture = false;
                OnClose();
            }
        }
    }

    /// <summary>
    /// True while mouse button 0 is held or the first touch is moving. A stationary touch does not
    /// count.
    /// </summary>
    public bool TouchIng()
    {
        if (Input.GetMouseButton(0))
        {
            return true;
        }

        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Input按钮的回调
    /// </summary>
    public void btnIput()
    {
        if (isOpen)
        {
            WinClose();
        }
    }

    /// <summary>
    /// Emoji按钮的回调
    /// </summary>
    public void btnEmoji()
    {
        if (!isOpen)
        {
            WinOpen();
        }

        goEmoji.SetActive(true);
        goOther.SetActive(false);
    }

    /// <summary>
    /// Other按钮的回调
    /// </summary>
    public void btnOther()
    {
        if (!isOpen)
        {
            WinOpen();
        }

        goOther.SetActive(true);
        goEmoji.SetActive(false);
    }

    public void btnNone()
    {
        if (isOpen)
        {
            WinClose();
        }
    }

    /// <summary>
    /// WinOpen and WinClose shift by the same otherY in opposite directions, so they must
    /// alternate. The isOpen checks in the button callbacks keep them paired. The clip centre moves
    /// down by half of otherY and its height shrinks by otherY, so the top edge stays put. Example:
    /// otherY 400 turns a clip height of 900 into 500.
    /// </summary>
    public void WinOpen()
    {
        isOpen = true;

        float otherY = goOther.transform.FindChild("bg").localScale.y;

        Vector3 panelpos = goPanel.gameObject.transform.localPosition;
        panelpos.y += otherY;
        goPanel.gameObject.transform.localPosition = panelpos;

        Vector3 inputpos = goInput.gameObject.transform.localPosition;
        inputpos.y += otherY;
        goInput.gameObject.transform.localPosition = inputpos;

        UIPanel sp = goPanel.GetComponent<UIPanel>();
        Vector4 clipRegion = sp.baseClipRegion;
        clipRegion.y -= otherY / 2f;
        clipRegion.w -= otherY;

        sp.baseClipRegion = clipRegion;
    }

    /// <summary>
    /// Exactly reverses WinOpen, then hides both sub-panels.
    /// </summary>
    public void WinClose()
    {
        isOpen = false;

        float otherY = goOther.transform.FindChild("bg").localScale.y;

        Vector3 panelpos = goPanel.gameObject.transform.localPosition;
        panelpos.y -= otherY;
        goPanel.gameObject.transform.localPosition = panelpos;

        Vector3 inputpos = goInput.gameObject.transform.localPosition;
        inputpos.y -= otherY;
        goInput.gameObject.transform.localPosition = inputpos;

        UIPanel sp = goPanel.GetComponent<UIPanel>();
        Vector4 clipRegion = sp.baseClipRegion;
        clipRegion.y += otherY / 2f;
        clipRegion.w += otherY;

        sp.baseClipRegion = clipRegion;

        goEmoji.SetActive(false);
        goOther.SetActive(false);
    }

    #region IME

    public void IMEHeight(string height)
    {
        // Negative heights clamp to 0. float.Parse throws on non-numeric text and uses the current
        // culture. Example: with imeOffset 0, a report of 500 raises the bar by 500, and a later 0
        // lowers it by 500.
        float toggleH = Mathf.Max(0f, float.Parse(height));

        if (toggleH != imeOffset)
        {
            Vector3 inputpos = goInput.gameObject.transform.localPosition;
            inputpos.y += toggleH - imeOffset;
            goInput.gameObject.transform.localPosition = inputpos;
            imeOffset = toggleH;
        }
    }

    public void IMEInput(string str)
    {
        if (!string.IsNullOrEmpty(str))
        {
            ul_Test.text += str;
        }
    }

    public void IMEDel()
    {
        if (ul_Test.text.Length > 0)
        {
            // Removes one UTF-16 code unit, so a character stored as a surrogate pair needs two
            // deletes.
            ul_Test.text = ul_Test.text.Substring(0, ul_Test.text.Length - 1);
        }
    }

    public void IMEEnter()
    {
    }

    #endregion

    #region Picture

    /// <summary>
    /// 发送图片的回调
    /// </summary>
    public void SendPicture()
    {
        NativeTools.GetTools().GetPicture(0, 0, new NativeTools.GetPictureHandler(SelectPicture));
    }

    public void SelectPicture(string path)
    {
        goPicture.SetActive(true);

        // 将图片转换成较小的头像
        byte[] portraitdata = PortraitManager.Instance.GetPortraitData(path);
        // With no data the picture panel stays shown but nothing is loaded or saved.
        if (portraitdata == null)
        {
            return;
        }
        #region test

        // LoadImage replaces this starting size with the image's own size.
        int w1 = 640;
        int h1 = 1136;
        Texture2D icoper = new Texture2D(w1, h1);
        icoper.LoadImage(portraitdata);
        icoper.Apply();

        if (testTex)
        {
            testTex.mainTexture = icoper;
        }
        #endregion

        // 保存成本地覆盖的头像
        string portraitPath = PortraitManager.Instance.GetPictureFullPath(1);


        // File.Create overwrites any existing file at this path each time.
        System.IO.FileStream fs = System.IO.File.Create(portraitPath);
        fs.Write(portraitdata, 0, portraitdata.Length);
        fs.Flush();
        fs.Close();
    }

    /// <summary>
    /// 发图
    /// </summary>
    public void btnSendPic()
    {
        goPicture.SetActive(false);
    }

    /// <summary>
    /// 取消发图
    /// </summary>
    public void btnCancelPic()
    {
        goPicture.SetActive(false);
    }
    #endregion
}
