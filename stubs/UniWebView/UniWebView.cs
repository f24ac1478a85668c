// Stands in for UniWebView, the web view component that UINotice (notice pages) and UIPokerRocordItem
// (hand record pages) add to their object. No page can be shown here: it holds the url, insets and
// visibility, fetches the page that Load names, and reports the result through OnLoadComplete in a
// later Update. Nothing is drawn and no script runs: the "uniwebview://path?args" messages that a
// loaded page names (those its script sends, e.g. the hand record page's pageLoad and share) are
// passed to OnReceivedMessage in their order, after OnLoadComplete; no close request or script result comes.
using System;
using System.IO;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;

public class UniWebView : MonoBehaviour
{
    public delegate void LoadCompleteDelegate(UniWebView webView, bool success, string errorMessage);
    public delegate void ReceivedMessageDelegate(UniWebView webView, UniWebViewMessage message);
    public delegate bool WebViewShouldCloseDelegate(UniWebView webView);
    public delegate void EvalJavaScriptFinishedDelegate(UniWebView webView, string result);

    public event LoadCompleteDelegate OnLoadComplete;
    public event ReceivedMessageDelegate OnReceivedMessage;
#pragma warning disable CS0067 // a running page raises these, and no page runs here
    public event WebViewShouldCloseDelegate OnWebViewShouldClose;
    public event EvalJavaScriptFinishedDelegate OnEvalJavaScriptFinished;
#pragma warning restore CS0067

    public bool autoShowWhenLoadComplete;
    public bool bouncesEnable;
    public UniWebViewEdgeInsets insets = new UniWebViewEdgeInsets(0, 0, 0, 0);

    static readonly HttpClient sHttp = new HttpClient { Timeout = TimeSpan.FromSeconds(15) };

    bool mTransparentBackground;
    bool mShowSpinnerWhenLoading = true;
    string mSpinnerLabelText;
    CancellationTokenSource mLoadCancel;
    Task<string> mLoading;
    string mPage;

    public string url { get; private set; }

    // Whether the page would be on screen; nothing is drawn.
    public bool isShowing { get; private set; }

    public void Load(string aUrl)
    {
        Stop();
        url = aUrl;
        mLoadCancel = new CancellationTokenSource();
        mLoading = Fetch(aUrl, mLoadCancel.Token, page => mPage = page);
    }

    public void Reload()
    {
        if (url != null)
        {
            Load(url);
        }
    }

    public void Stop()
    {
        if (mLoadCancel != null)
        {
            mLoadCancel.Cancel();
            mLoadCancel = null;
        }
        mLoading = null;
    }

    public void Show()
    {
        isShowing = true;
    }

    public void Hide()
    {
        isShowing = false;
    }

    public void CleanCache()
    {
        // Nothing is cached: every Load fetches the page anew.
    }

    public void SetTransparentBackground(bool transparent)
    {
        mTransparentBackground = transparent;
    }

    public void SetShowSpinnerWhenLoading(bool show)
    {
        mShowSpinnerWhenLoading = show;
    }

    public void SetSpinnerLabelText(string text)
    {
        mSpinnerLabelText = text;
    }

    void Update()
    {
        if (mLoading == null || !mLoading.IsCompleted)
        {
            return;
        }
        string error = mLoading.Result;
        mLoading = null;
        mLoadCancel = null;
        if (error == null && autoShowWhenLoadComplete)
        {
            Show();
        }
        if (OnLoadComplete != null)
        {
            OnLoadComplete(this, error == null, error);
        }
        foreach (Match m in Regex.Matches(error == null ? mPage ?? string.Empty : string.Empty, "uniwebview://[^\"'<>\\s]+"))
        {
            if (OnReceivedMessage != null)
            {
                OnReceivedMessage(this, new UniWebViewMessage(m.Value.Replace("&amp;", "&")));
            }
        }
    }

    void OnDestroy()
    {
        Stop();
    }

    // Gives null when the page could be had (and hands its text on), else the error.
    static async Task<string> Fetch(string aUrl, CancellationToken token, Action<string> page)
    {
        try
        {
            Uri uri = new Uri(aUrl);
            if (uri.IsFile)
            {
                if (!File.Exists(uri.LocalPath))
                {
                    return "File not found: " + uri.LocalPath;
                }
                page(File.ReadAllText(uri.LocalPath));
                return null;
            }
            using (HttpResponseMessage response = await sHttp.GetAsync(uri, token))
            {
                page(await response.Content.ReadAsStringAsync(token));
                return response.IsSuccessStatusCode ? null : "HTTP " + (int)response.StatusCode + " " + response.ReasonPhrase;
            }
        }
        catch (Exception e)
        {
            return e.Message;
        }
    }
}
