// Stands in for UniWebView, the web view component that UINotice (notice pages) and UIPokerRocordItem
// (hand record pages) add to their object. No page can be shown here: it holds the url, insets and
// visibility, fetches the page that Load names, and reports the result through OnLoadComplete in a
// later Update. Nothing is drawn, and no page runs, so no message, close request or script result comes.
using System;
using System.IO;
using System.Net.Http;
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
#pragma warning disable CS0067 // a running page raises these, and no page runs here
    public event ReceivedMessageDelegate OnReceivedMessage;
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

    public string url { get; private set; }

    // Whether the page would be on screen; nothing is drawn.
    public bool isShowing { get; private set; }

    public void Load(string aUrl)
    {
        Stop();
        url = aUrl;
        mLoadCancel = new CancellationTokenSource();
        mLoading = Fetch(aUrl, mLoadCancel.Token);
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
    }

    void OnDestroy()
    {
        Stop();
    }

    // Gives null when the page could be had, else the error.
    static async Task<string> Fetch(string aUrl, CancellationToken token)
    {
        try
        {
            Uri uri = new Uri(aUrl);
            if (uri.IsFile)
            {
                return File.Exists(uri.LocalPath) ? null : "File not found: " + uri.LocalPath;
            }
            using (HttpResponseMessage response = await sHttp.GetAsync(uri, token))
            {
                return response.IsSuccessStatusCode ? null : "HTTP " + (int)response.StatusCode + " " + response.ReasonPhrase;
            }
        }
        catch (Exception e)
        {
            return e.Message;
        }
    }
}
