using System;
using System.Linq;
using UnityEngine;
using GameProtocol;

/// <summary>
/// Shows the notice list in a web view that sits between the header and footer sprites.
/// </summary>
public class UINotice : MonoBehaviour {
    public UIButton btnBack;
    public GameObject goHead;
    public GameObject goFoot;
    UniWebView uiWebView;
    DateTime lastViewTime;
    bool bLoaded = true;
	// Use this for initialization
    void Start()
    {
        // Setup and event hooks only run when this script adds the web view itself. An existing
        // UniWebView component is used exactly as it is.
        uiWebView = GetComponent<UniWebView>();
        if (uiWebView == null)
        {
            uiWebView = gameObject.AddComponent<UniWebView>();
            uiWebView.SetTransparentBackground(true);
            RefreshInsets();
            uiWebView.OnReceivedMessage += OnReceivedMessage;
            uiWebView.OnLoadComplete += OnLoadComplete;
            uiWebView.OnWebViewShouldClose += OnWebViewShouldClose;
            uiWebView.OnEvalJavaScriptFinished += OnEvalJavaScriptFinished;
            uiWebView.CleanCache();
            // The view is shown explicitly below and in OnEnable, not when a page finishes
            // loading.
            uiWebView.autoShowWhenLoadComplete = false; // 加载完是否自动弹出网页
            uiWebView.bouncesEnable = true;
            uiWebView.SetShowSpinnerWhenLoading(true); // 加载中显示菊花
            uiWebView.SetSpinnerLabelText(StringUtility.Localize(20000004, "获取公告信息..."));
        }
        Load(TagDef.GetUrlNoticeList());
        uiWebView.Show();
        // Start always opens the list page, so the back button begins hidden.
        btnBack.gameObject.SetActive(false);
    }
    void RefreshInsets()
    {
        if (uiWebView== null)
        {
            return;
        }
	    // These defaults are in NGUI units and apply only when no sprite is found. Top and bottom
	    // insets stay 0 when their object is unassigned.
	    float width = 640f;
        float top = 130f;
        float bottom = 105f;
        if (goHead)
        {
			UISprite sp = goHead.GetComponent<UISprite>();
            if (sp)
            {
	            width = sp.width;
                top = sp.height - 25;
            }
        }
        if (goFoot)
        {
            UISprite sp = goFoot.GetComponent<UISprite>();
            if (sp)
            {
                bottom = sp.height - 10;
            }
        }
        UIRoot root = NGUITools.FindInParents<UIRoot>(gameObject);
        if (root != null)
        {
            int iTop = 0;
            int iLeft = 0;
            int iBottom = 0;
            int iRight = 0;
				
            // Converts NGUI units to screen pixels. For example, pixelSizeAdjustment 0.5 gives
            // fScale 2, so top 130 becomes iTop 260. With a width of 640 on a 1920-pixel screen,
            // left and right are each (1920 - 1280) / 2 = 320.
            float fScale = 1f / root.pixelSizeAdjustment;
            if (goHead)
            {
                iTop = (int)(top * fScale);
            }
            if (goFoot)
            {
                iBottom = (int)(bottom * fScale);
            }
            // Max keeps the side insets from going negative when the content is wider than the
            // screen.
            iLeft = iRight = (int)(Mathf.Max(0, Screen.width - width * fScale) / 2);
				
            uiWebView.insets = new UniWebViewEdgeInsets(iTop, iLeft, iBottom, iRight);
			
            Debug.Log(String.Format("RefreshInsets: fScale = {0}, iTop = {1}, iLeft ={2}, iBottom={3}, iRight={4}",
                                    fScale, iTop, iLeft, iBottom, iRight));
        }
    }
    void OnEnable()
    {
        // Unity calls OnEnable before Start, so on first activation this returns and Start
        // performs the first load.
        if(uiWebView == null)
        {
            return;
        }
        uiWebView.Show();

        RefreshInsets();
        
        DateTime now = System.DateTime.Now;
        // lastViewTime starts at DateTime.MinValue, so the first re-enable after Start always
        // clears the cache and reloads.
        if ((now - lastViewTime).TotalMilliseconds > 300000 || Singleton<NoticeManager>.Instance.NotViewedCount > 0)
        {/// 超过5分钟或有未看过的公告，重新加载列表
            uiWebView.CleanCache();
            uiWebView.Reload();
            lastViewTime = now;
        }
        else if (!bLoaded)
        {
            uiWebView.Reload();
        }
        btnBack.gameObject.SetActive(!IsAtListPage());
    }
    bool IsAtListPage()
    {
        // The comparison trims and lowercases the current URL but only lowercases the list URL.
        return uiWebView != null && uiWebView.url != null
               && uiWebView.url.Trim().ToLower() == TagDef
               .GetUrlNoticeList().ToLower();
    }
    void OnDisable()
    {
        if(uiWebView == null)
        {
            return;
        }
        uiWebView.Hide();
        btnBack.gameObject.SetActive(false);
    }
    // Update is called once per frame
    void Update()
    {
    }
    void Load(string Url)
    {
        if(uiWebView == null)
        {
            return;
        }
        uiWebView.Load(Url);
        // This stays false until OnLoadComplete succeeds, so a failed load is retried on the next
        // OnEnable.
        bLoaded = false;
    }
    void OnLoadComplete(UniWebView webView, bool success, string errorMessage)
    {
        if (!success)
        {
            Debug.Log("网页加载失败：" + errorMessage);
            return;
        }
        // Only successfully loaded pages are reported to NoticeManager as viewed.
        Singleton<NoticeManager>.Instance.Viewed(webView.url);
        btnBack.gameObject.SetActive(!IsAtListPage());
        bLoaded = true;
    }
    void OnReceivedMessage(UniWebView webView, UniWebViewMessage message)
    {
        Debug.Log("收到动作事件：" + message.rawMessage);
        // 与JS约定，path 要么列表(list)，要么显示(view)
        if (string.Equals(message.path, "view"))
        {
            string strurl = message.args["notice"];
            if (strurl != null)
            {
                Load(strurl);
            }
        }
        else if (string.Equals(message.path, "list"))
        {
            Load(TagDef.GetUrlNoticeList());
        }
    }
    void OnEvalJavaScriptFinished(UniWebView webView, string result)
    {
        Debug.Log("js result: " + result);
    }
    bool OnWebViewShouldClose(UniWebView webView)
    {
        return false;	// 按返回不关闭
    }
    public void OnClickBack()
    {// 返回到公告列表
        Load(TagDef.GetUrlNoticeList());
    }

}
