using UnityEngine;

/// <summary>
/// Shows the poker record page in a UniWebView that is created on the first Init and reused after
/// that.
/// </summary>
public class PokerRocordItem : MonoBehaviour 
{
    public bool bComeFormClub = false;              //来自于社团或者玩家
    public GameObject goHead = null;                //自动适应头部位置
    public GameObject goFoot = null;                //自动适应尾部位置
    public UILabel lbTitle = null;                  //牌局记录标题
    public UrlShareItem ShareItem = null;           //分享操作
    public GameObject goExit = null;
    public int iClubID = -1;

    UniWebView uiWebView = null;
    bool bLoaded = true;

    string GetUrl
    {
        get
        {
            // strBase is a format string: {0} is "club" or "player", {1} is the login token, {2}
            // is the language. A LanguageID other than 1 or 2 leaves the language empty.
            string strBase = TagDef.GetPokerRecordUrl();
            string finalUrl = string.Empty;
            string strType = string.Empty;
            string strToken = string.Empty;
            string strLang = string.Empty;

            if (bComeFormClub == true)
            {
                strType = "club";
            }
            else
            {
                strType = "player";
            }
            strToken = Singleton<GameSystem>.Instance.mClient.mLoginMgr.stoken;

            if (LoginMgr.LanguageID == 1)
            {
                strLang = "cn";
            }
            else if (LoginMgr.LanguageID == 2)
            {
                strLang = "en";
            }

            finalUrl = string.Format(strBase, strType, strToken, strLang);
            return finalUrl;
        }
    }

    public void Init()
    {
        if (lbTitle)
        {
            lbTitle.text = string.Empty;
        }

		if(ShareItem)
			ShareItem.gameObject.SetActive(false);

        // Handlers are subscribed only when the component is added here, so calling Init again
        // does not stack them.
        uiWebView = GetComponent<UniWebView>();
        if (uiWebView == null)
        {
            uiWebView = gameObject.AddComponent<UniWebView>();
            uiWebView.SetTransparentBackground(true);
            RefreshInsets(false);

            uiWebView.OnReceivedMessage += OnReceivedMessage;
            uiWebView.OnLoadComplete += OnLoadComplete;
            uiWebView.OnWebViewShouldClose += OnWebViewShouldClose;
            uiWebView.OnEvalJavaScriptFinished += OnEvalJavaScriptFinished;

            uiWebView.CleanCache();
            // Auto-show is off because Init calls Show right after Load.
            uiWebView.autoShowWhenLoadComplete = false;
            uiWebView.bouncesEnable = true;
            uiWebView.SetShowSpinnerWhenLoading(false);
            //自定义加载界面，不使用webview自带的加载界面
            uiWebView.SetSpinnerLabelText(StringUtility.Localize(20000340, "牌谱加载中..."));

        }
        else
        {
            RefreshInsets(false);
            uiWebView.CleanCache();
        }

        Load(GetUrl);
        uiWebView.Show();
    }

    /// <summary>
    /// 自动适应头部和尾部
    /// </summary>
    /// <param name="bScale"></param>
    void RefreshInsets(bool bScale = false)
    {
        if (uiWebView == null)
        {
            return;
        }

        // Defaults in UI units, used when no head or foot sprite is found.
        float fParentWidth = 640;
        float fTop = 130f;
        float fBottom = 105f;
        if (goHead)
        {
            UISprite head = goHead.GetComponent<UISprite>();
            if (head)
            {
                fParentWidth = head.width;
                fTop = head.height - 25;
            }
        }
        // The bottom inset is only applied with bScale, that is, while the share panel is shown.
        // Otherwise it stays 0.
        if (goFoot && bScale)
        {
            UISprite foot = goFoot.GetComponent<UISprite>();
            if (foot)
            {
                fBottom = foot.height - 10;
            }
        }

        UIRoot uiRoot = NGUITools.FindInParents<UIRoot>(gameObject);
        if (uiRoot != null)
        {
            int iTop = 0;
            int iBottom = 0;
            int iLeft = 0;
            int iRight = 0;

            // Converts UI units to screen pixels. For example, pixelSizeAdjustment 0.5 gives
            // fScale 2, and a 155-high head gives iTop (155-25)×2 = 260.
            float fScale = 1f / uiRoot.pixelSizeAdjustment;
            if (goHead)
            {
                iTop = (int)(fTop * fScale);
            }
            if (goFoot && bScale)
            {
                iBottom = (int)(fBottom * fScale);
            }
            // Centres the page horizontally. For example, Screen.width 1440 with parent width 640
            // and fScale 2 gives (1440-1280)/2 = 80 on each side. Screens narrower than the scaled
            // width give 0.
            iRight = iLeft = (int)Mathf.Max(0, Screen.width - fParentWidth * fScale) / 2;

            uiWebView.insets = new UniWebViewEdgeInsets(iTop, iLeft, iBottom, iRight);
            Debug.Log(string.Format("RefreshInsets: fScale = {0}, iTop = {1}, iLeft ={2}, iBottom={3}, iRight={4}", fScale, iTop, iLeft, iBottom, iRight));
        }

    }

    private bool IsAtListPage()
    {
        // Compares the current URL with the list URL ignoring case, and ignoring whitespace on the
        // current URL.
        return uiWebView != null && uiWebView.url != null && uiWebView.url.Trim().ToLower() == GetUrl.ToLower();
    }


    //加载的Url
    private void Load(string Url)
    {
        if (uiWebView == null)return;

        uiWebView.Load(Url);
        // Stays false until a successful OnLoadComplete; a failed load leaves it false.
        bLoaded = false;
    }

    //OnLoadComplete在webview加载完web页面后调用。该方法有两个参数：webview是webview组件的引用，success用来表示web加载是否成功。
    //如果加载失败，通常是因为URL不正确。你可以通过errorMessage参数得到加载中发生的错误信息。
    private void OnLoadComplete(UniWebView webView, bool success, string errorMessage)
    {
        if (!success)
        {
            Debug.Log("网页加载失败：" + errorMessage);
            return;
        }
        else
        {
            bLoaded = true;
        }
    }


    private void OnReceivedMessage(UniWebView webView, UniWebViewMessage message)
    {
        // "pageLoad" sets the title. "share" opens the share panel only when url, title and
        // summary are all non-null; cards is not checked.
        if (string.Equals(message.path, "pageLoad"))
        {
            if (lbTitle)
            {
                lbTitle.text = message.args["title"];
            }
        }
        else if (string.Equals(message.path, "share"))
        {
            string strURL = message.args["url"];
            string strTitle = message.args["title"];
            string strSummary = message.args["summary"];
            string strCards = message.args["cards"];

            if (strURL != null && strTitle != null && strSummary != null)
            {
                // Insets are recomputed with the footer before the share panel appears.
                // OnClickCancelShare reverses this.
                RefreshInsets(true);
                ShareItem.gameObject.SetActive(true);
                ShareItem.RushInfo(strURL, strTitle, strSummary,strCards);
            }
        }
    }
    
    private void OnEvalJavaScriptFinished(UniWebView webView, string result)
    {
        Debug.LogError("js result: " + result);
        HUDInfo.ShowErrorMsg(result);
    }

    private bool OnWebViewShouldClose(UniWebView webView)
    {
        // Always refuses self-close requests from the web view; CloseWeb hides it instead.
        return false;
    }

    public void CloseWeb()
    {
        if (uiWebView == null)return;

        uiWebView.Stop();
        uiWebView.Hide();
    }

    public void OnClickCancelShare()
    {
        RefreshInsets(false);
        ShareItem.gameObject.SetActive(false);
    }
}
