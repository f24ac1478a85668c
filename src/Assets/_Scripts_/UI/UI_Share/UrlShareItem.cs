using System;
using UnityEngine;
using GameProtocol;

public class UrlShareItem : MonoBehaviour
{
    public GameObject goOmaha;
    public GameObject goTexas;
    public UISprite spTexasPoker1;
    public UISprite spTexasPoker2;
    public UISprite spOmahaPoker1;
    public UISprite spOmahaPoker2;
    public UISprite spOmahaPoker3;
    public UISprite spOmahaPoker4;
    public GameObject goHands;

    public PokerRocordItem mRocordItem;
    public UISprite bg;
    string s_strLink = string.Empty;
    string s_strTitle = string.Empty;
    string s_strDesc;
    byte[] s_pPic = null;
    SHARE_CHANNEL shartType = SHARE_CHANNEL.SC_QQ;
    /// <summary>
    /// Set false when a share click starts and back to true only in GetBytesCallBack. Further
    /// clicks are ignored while a screenshot is pending.
    /// </summary>
    bool bCanShare = true;

    string strHead = "http://";
    #region ==================================================  Share ==================================================
    
    
    /// <summary>
    /// WeChat chat and Moments share one call, where the last argument is 0 for SC_WEIXIN and 1 for
    /// SC_FRIEND_CIRCLE. Any other channel sends nothing.
    /// </summary>
    void DoShare(SHARE_CHANNEL sc)
    {
        if (SHARE_CHANNEL.SC_WEIXIN == sc || sc == SHARE_CHANNEL.SC_FRIEND_CIRCLE)
        {
            int share = 0;
            if (sc == SHARE_CHANNEL.SC_FRIEND_CIRCLE)
                share = 1;

            ZSDK.Instance.SendWXWebpage(s_strTitle, s_strDesc, s_strLink, s_pPic, share);
        }
        else if (sc == SHARE_CHANNEL.SC_QQ)
        {
            ZSDK.Instance.SendBitmapAndWordsToFriends(s_strTitle, s_strDesc, s_strLink, false, s_pPic, true);
        }
        else if (sc == SHARE_CHANNEL.SC_QQ_ZONE)
        {
            ZSDK.Instance.SendBitmapAndWordsToQzone(s_strTitle, s_strDesc, s_strLink, false, s_pPic);
        }
    }
    
    /// <summary>
    /// Click handlers only record the channel and request a screenshot. The send happens later in
    /// GetBytesCallBack.
    /// </summary>
    public void OnClickWeixin()
    {
        if (!bCanShare)
            return;
        shartType = SHARE_CHANNEL.SC_WEIXIN;
        bCanShare = false;
        GetPic();
    }

    public void OnClickCircle()
    {
        if (!bCanShare)
            return;
        shartType = SHARE_CHANNEL.SC_FRIEND_CIRCLE;
        bCanShare = false;
        GetPic();
    }

    public void OnClickQQ()
    {
        if (!bCanShare)
            return;

        shartType = SHARE_CHANNEL.SC_QQ;
        bCanShare = false;

        GetPic();
    }

    public void OnClickQQZone()
    {
        if (!bCanShare)
            return;

        shartType = SHARE_CHANNEL.SC_QQ_ZONE;
        bCanShare = false;

        GetPic();
    }

    public void RushInfo(string strUrl, string title, string strDesc, string strCards)
    {
        s_strLink = strHead + strUrl;
        s_strTitle = title;
        s_strDesc = strDesc;
        if (!string.IsNullOrEmpty(strCards))
        {
            // Exactly 4 ids show the four-card layout. Any other count of 2 or more shows the
            // first two as the two-card layout, and fewer hides both. int.Parse throws on a
            // non-numeric id. A null or empty strCards leaves the card views unchanged.
            string[] tempCards = strCards.Split(',');
            if (tempCards.Length == 4)
            {
                spOmahaPoker1.spriteName = CardUtility.GetImageById(int.Parse(tempCards[0]));
                spOmahaPoker2.spriteName = CardUtility.GetImageById(int.Parse(tempCards[1]));
                spOmahaPoker3.spriteName = CardUtility.GetImageById(int.Parse(tempCards[2]));
                spOmahaPoker4.spriteName = CardUtility.GetImageById(int.Parse(tempCards[3]));
                spOmahaPoker1.gameObject.SetActive(true);
                spOmahaPoker2.gameObject.SetActive(true);
                spOmahaPoker3.gameObject.SetActive(true);
                spOmahaPoker4.gameObject.SetActive(true);
                goOmaha.SetActive(true);
                goTexas.SetActive(false);
            }
            else if (tempCards.Length >= 2)
            {
                spTexasPoker1.spriteName = CardUtility.GetImageById(int.Parse(tempCards[0]));
                spTexasPoker2.spriteName = CardUtility.GetImageById(int.Parse(tempCards[1]));
                spTexasPoker1.gameObject.SetActive(true);
                spTexasPoker2.gameObject.SetActive(true);
                goOmaha.SetActive(false);
                goTexas.SetActive(true);
            }
            else
            {
                goOmaha.SetActive(false);
                goTexas.SetActive(false);
            }
        }
        if (goHands.activeInHierarchy)
            goHands.SetActive(false);
    }
   

    void GetPic()
    {
        // The capture region is sized from bg's height, width and local y.
        ScreenShotUtility.ScreenShotToBytes1(gameObject, GetBytesCallBack,bg.height,bg.transform.localPosition.y,bg.width);
    }
    
    
    /// <summary>
    /// Order matters. The image is stored before DoShare reads s_pPic, and only then is sharing
    /// re-enabled and the record item's share panel closed.
    /// </summary>
    public void GetBytesCallBack(byte[] btyes)
    {
        s_pPic = btyes;
        DoShare(shartType);
        bCanShare = true;
        mRocordItem.OnClickCancelShare();
    }
    #endregion

}
