using System;
using UnityEngine;
using GameProtocol;

/// <summary>
/// The share payload is held in statics so that OpenShareWnd can set it before the form exists.
/// DoShare reads it on a click, and InitShareData clears it after each share.
/// </summary>
public class UIShare : UIForm
{
    static SHARE_TYPE s_typeShare = SHARE_TYPE.ST_NONE;
    static string s_strTitle;
    static string s_strDesc;
    static string s_strLink;
    static byte[] s_pPic;

    public static void InitShareData()
    {        
        s_typeShare = SHARE_TYPE.ST_NONE;
        s_strTitle = null;
        s_strDesc = null;
        s_strLink = null;
        s_pPic = null;
    }

    public static void OpenShareWnd(SHARE_TYPE st, string title = "德友圈", string desc = null, string link = null, byte[] bs = null, string strName = null)
    {
        s_typeShare = st;
        s_strTitle = title;
        s_strDesc = desc;
        s_strLink = link;
        s_pPic = bs;

        UIFormManager.OpenForm<UIShare>(UILayerType.LATER_UP, UIForm.ShowHideDirection.none, UIForm.ShowHideDirection.none, UIAnchorType.CENTER, true, "UIShare", false, strName);
    }

    /// <summary>
    /// Counts as open only when a child named "UIShare" under Anchor_Center has an active, enabled
    /// UIShare. That name is the one OpenShareWnd passes to OpenForm.
    /// </summary>
    public static bool IsOpened()
    {
        GameObject gaa = GameObject.Find("Anchor_Center");
        if (gaa == null)
        {
            return false;
        }
        Transform form = gaa.transform.Find("UIShare");
        if (form == null)
        {
            return false;
        }

        GameObject go = form.gameObject;
        if (go != null)
        {
            UIShare comp = go.GetComponent<UIShare>();
            if (comp != null && comp.isActiveAndEnabled)
            {              
                return true;
            }
        }

        return false;
    }
    void Update()
    {
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                this.OnClose();
            }
        }
    }

    void DoShare(SHARE_CHANNEL sc)
    {
        // SC_WEIXIN and SC_FRIEND_CIRCLE share the same calls and differ only in the flag, 0 or 1.
        if (sc == SHARE_CHANNEL.SC_WEIXIN || sc == SHARE_CHANNEL.SC_FRIEND_CIRCLE)
        {
            int flag = 0;
            if (sc == SHARE_CHANNEL.SC_FRIEND_CIRCLE)
                flag = 1;
            // ST_NONE and any type not listed send nothing.
            switch (s_typeShare)
            {
                case SHARE_TYPE.ST_TEXT:
                    ZSDK.Instance.SendWXText(UIShare.s_strDesc, flag);
                    break;
                case SHARE_TYPE.ST_PIC:
                    ZSDK.Instance.SendWXImage(UIShare.s_pPic, flag);
                    break;
                case SHARE_TYPE.ST_PIC_LINK:
                    ZSDK.Instance.SendWXWebpage(UIShare.s_strTitle, UIShare.s_strDesc, UIShare.s_strLink, UIShare.s_pPic, flag);
                    break;
            }
        }
        else if (sc == SHARE_CHANNEL.SC_QQ)
        {          
            switch (s_typeShare)
            {
                case SHARE_TYPE.ST_TEXT:
                    //德友圈的icon
                    UnityEngine.Object obj = Resources.Load("Atlas/icon-share");
                    Texture2D tObj = obj as Texture2D;
                    if (tObj)
                    {                   
                        byte[] bytes = tObj.EncodeToJPG();
                        if (bytes != null)
                        {                                          
                            ZSDK.Instance.SendBitmapAndWordsToFriends(StringUtility.Localize(50070017, "德友圈"), UIShare.s_strDesc, "http://www.cardclub.example", true, bytes);
                        }
                    }
                    break;
                case SHARE_TYPE.ST_PIC:
                    ZSDK.Instance.SendBitmapAndWordsToFriends(StringUtility.Localize(50070017, "德友圈"), StringUtility.Localize(50070022, "德友圈分享"), "http://www.cardclub.example", false, UIShare.s_pPic);
                    break;
                case SHARE_TYPE.ST_PIC_LINK:
                    ZSDK.Instance.SendBitmapAndWordsToFriends(UIShare.s_strTitle, UIShare.s_strDesc, UIShare.s_strLink, true, UIShare.s_pPic);
                    break;
            }
        }
        else if (sc == SHARE_CHANNEL.SC_QQ_ZONE)
        {
            switch (s_typeShare)
            {
                case SHARE_TYPE.ST_TEXT:
                    UnityEngine.Object obj = Resources.Load("Atlas/icon-share");
                    Texture2D tObj = obj as Texture2D;
                    if (tObj)
                    {
                        byte[] bytes = tObj.EncodeToJPG();
                        if (bytes != null)
                        {                            
                            ZSDK.Instance.SendBitmapAndWordsToQzone(StringUtility.Localize(50070017, "德友圈"), UIShare.s_strDesc, "http://www.cardclub.example", true, bytes);
                        }
                    }
                    break;
                case SHARE_TYPE.ST_PIC:
                    ZSDK.Instance.SendBitmapAndWordsToQzone(StringUtility.Localize(50070017, "德友圈"), StringUtility.Localize(50070022, "德友圈分享"), "http://www.cardclub.example", false, UIShare.s_pPic);
                    break;
                case SHARE_TYPE.ST_PIC_LINK:
                    ZSDK.Instance.SendBitmapAndWordsToQzone(UIShare.s_strTitle, UIShare.s_strDesc, UIShare.s_strLink, true, UIShare.s_pPic);
                    break;
            }
        }
    }

    public void OnClickWeixin()
    {
        DoShare(SHARE_CHANNEL.SC_WEIXIN);
        UIShare.InitShareData();
        // The data is cleared right after DoShare returns, so the calls above must consume it at
        // once. OnClose is invoked by name 0.2 seconds later.
        Invoke("OnClose", 0.2f);
    }
    public void OnClickCircle()
    {
        DoShare(SHARE_CHANNEL.SC_FRIEND_CIRCLE);
        UIShare.InitShareData();
        Invoke("OnClose", 0.2f);
    }

    public void OnClickQQ()
    {
        DoShare(SHARE_CHANNEL.SC_QQ);
        UIShare.InitShareData();
        Invoke("OnClose", 0.2f);
    }

    public void OnClickQQZone()
    {
        DoShare(SHARE_CHANNEL.SC_QQ_ZONE);
        UIShare.InitShareData();
        Invoke("OnClose", 0.2f);
    }
}
