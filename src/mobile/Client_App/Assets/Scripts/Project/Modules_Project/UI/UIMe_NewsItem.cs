using System;
using UnityEngine;
using GameProtocol;

public class UIMe_NewsItem : MonoBehaviour
{
    public int NewsType;
    public GameObject ob_NewsNot;
    public UILabel lb_NewsHead;
    public UILabel lb_NewsContent;
    public UILabel lb_Ext;
    public GameObject goSystemPro;
    public GameObject goOtherPro;
    public UILabel ul_ClubName;
    public UILabel ul_MsgTime;
    public UIPortraitComponent Portrait;
    private GameProtocol.ClubNoticeMsg mMsg;
    /// <summary>
    /// Fills one news row. is_NewsNot only toggles the unread marker.
    /// </summary>
    public void init(GameProtocol.ClubNoticeMsg msg, bool is_NewsNot)
    {
        mMsg = msg;
        ob_NewsNot.SetActive(is_NewsNot);
        // 默认系统通知
        lb_NewsHead.text = StringUtility.Localize(40010010, "系统通知");

        // Both panels are hidden first and then exactly one is shown: recommendations use
        // goOtherPro and every other type uses goSystemPro.
        goOtherPro.SetActive(false);
        goSystemPro.SetActive(false);
        if (msg.type == ClubNoticeType.CNT_TYPE_RECOMMEND)
        {
            goOtherPro.SetActive(true);
        }
        else
        {
            goSystemPro.SetActive(true);
        }

        // 具体信息
        string newsMsg = string.Empty;
        switch (msg.type)
        {
            case ClubNoticeType.CNT_TYPE_REQ_JOIN:      // 申请反馈
                {
                    // Result 0 means rejected, 1 means accepted, and any other value shows the
                    // club-full text.
                    if (msg.result == 0)
                    {
                        newsMsg = string.Format(StringUtility.Localize(40010011, "“{0}”管理员拒绝您的加入请求。"), msg.club_name);       // “{0}”管理员拒绝您的加入请求。
                        if (String.IsNullOrEmpty(msg.extinfo))
                        {
                            // This writes the placeholder into msg.extinfo itself, so mMsg keeps
                            // it too.
                            msg.extinfo = StringUtility.Localize(20000290, "无");
                        }
                        lb_Ext.text = StringUtility.Localize(30030149, "附加信息：") + msg.extinfo;
                    }                        
                    else if (msg.result == 1)
                    {
                        newsMsg = string.Format(StringUtility.Localize(40010012, "“{0}”管理员已同意你的加入请求。"), msg.club_name);       // “{0}”管理员已同意你的加入请求
                    }
                    else
                    {
                        newsMsg = string.Format(StringUtility.Localize(40010019, "“{0}”俱乐部成员已满！"), msg.club_name);       // “{0}”俱乐部成员已满！
                    }
                    break;
                }
            case ClubNoticeType.CNT_TYPE_REMOVE_IN_CLUB:    // 俱乐部被踢
                {
                    newsMsg = string.Format(StringUtility.Localize(40010013, "您已被“{0}”管理员移出该俱乐部。"), msg.club_name);       // “{0}”管理员将您移出该俱乐部
                    break;
                }
            case ClubNoticeType.CNT_TYPE_CHANGE_POSITION:   // 俱乐部职位修改
                {
                    if (msg.result == 0)
                    {
                        newsMsg = string.Format(StringUtility.Localize(40010014, "“{0}”创始人已将您降为普通成员。"), msg.club_name);       // “{0}”创始人已将您降为普通成员。
                    }
                    else
                    {
                        newsMsg = string.Format(StringUtility.Localize(40010015, "“{0}”创始人已将您升为管理员。"), msg.club_name);       // “{0}”创始人已将您升为管理员
                    }
                    break;
                }
            case ClubNoticeType.CNT_TYPE_CLEARED:           // 俱乐部解散
                {
                    newsMsg = string.Format(StringUtility.Localize(40010016, "“{0}”创始人解散了该俱乐部。"), msg.club_name);       // “{0}”创始人将该俱乐部解散
                    break;
                }
            case ClubNoticeType.CNT_TYPE_GIVE_GOLD:         // 创始人给成员金钱
                {
                    // For gold gifts, extinfo holds the giver's name and result holds the gold
                    // amount.
                    newsMsg = string.Format(StringUtility.Localize(30030147, "“{0}”俱乐部的{1}，赠送给您{2}金币。"), msg.club_name, msg.extinfo, msg.result);       // “{0}”俱乐部的“{1}”赠送给您{2}金币。 
                    break;
                }
            case ClubNoticeType.CNT_TYPE_RECOMMEND:      // 推荐加入
                {
                    // For recommendations, extinfo is the inviter and result is used as the
                    // portrait id. newsMsg stays empty here.
                    lb_NewsHead.text = string.Format(StringUtility.Localize(30030148, "{0}邀请您加入俱乐部"), msg.extinfo);       // msg.extinfo首发者
                    ul_ClubName.text = msg.club_name;
                    if (Portrait)
                    {
                        Portrait.SetPortrait(msg.result, true);
                    }
                    break;
                }
            case ClubNoticeType.CNT_TYPE_CLAN_MSG:      // 俱乐部留言
                {
                    newsMsg = msg.notification;
                    break;
                }
        }
        lb_NewsContent.text = newsMsg;

        // 附加消息。被拒绝的时候
        if ((msg.type == ClubNoticeType.CNT_TYPE_REQ_JOIN) && (msg.result == 0))
        {
            lb_Ext.gameObject.SetActive(true);
        }
        else
        {
            // With the extra-info label hidden, the content label moves down 20 units to take its
            // place.
            lb_Ext.gameObject.SetActive(false);
            Vector3 npos = lb_NewsContent.gameObject.transform.localPosition;
            npos.y -= 20;
            lb_NewsContent.gameObject.transform.localPosition = npos;
        }

        // 时间
        string timeStr = string.Empty;
        // A time of zero or less shows no time at all.
        if (msg.time <= 0)
        {
            timeStr = string.Empty;
        }
        else
        {
            DateTime bTime = Singleton<ServerTime>.Instance.GetDateTimeByTime32(msg.time);
            DateTime cTime = Singleton<ServerTime>.Instance.GetDateTimeByTime32(Singleton<ServerTime>.Instance.CurServerTime);
            // Same day shows HH:mm, the previous day shows "昨天", the rest of the same year shows
            // month and day, and older years show the full date.
            if (bTime.Year == cTime.Year)
            {
                if (bTime.Month == cTime.Month)
                {
                    if (bTime.Day == cTime.Day)
                    {
                        timeStr = String.Format(StringUtility.Localize(30030088, "{0:HH:mm}"), bTime);
                    }
                    else if (bTime.Day + 1 == cTime.Day)
                    {
                        timeStr = String.Format(StringUtility.Localize(30030091, "昨天"));
                    }
                    else
                    {
                        timeStr = String.Format(StringUtility.Localize(30030089, "{0:MM月dd日}"), bTime);
                    }
                }
                else
                {
                    timeStr = String.Format(StringUtility.Localize(30030089, "{0:MM月dd日}"), bTime);
                }
            }
            else
            {
                timeStr = String.Format(StringUtility.Localize(30030090, "{0:yyyy年MM月dd日}"), bTime);
            }
        }
        if (ul_MsgTime)
        {
            ul_MsgTime.text = timeStr;
        }
    }
    public void BtnFind()
    {
        // The club info request is sent before the search form opens. The form is then switched to
        // search mode.
        GameProtocol.GetClubInfo_Req req = new GameProtocol.GetClubInfo_Req();
        req.club_id = mMsg.club_id;
        NetUtility.Send<GameProtocol.GetClubInfo_Req>(req, -1, 10, string.Empty);

        // UIClub
        UIClub uiClub = (UIClub)UIFormManager.OpenForm<UIClub>(UILayerType.LATER_UP, UIForm.ShowHideDirection.none, UIForm.ShowHideDirection.none, UIAnchorType.CENTER, true);
        if (uiClub)
        {
            uiClub._ReShowClubUI(UITypeEnum.Club_Search);
        }

        // 搜索俱乐部
        UIClub_SearchInfo uiClubSearch = GameObject.FindObjectOfType<UIClub_SearchInfo>();
        if (uiClubSearch)
        {
            uiClubSearch.init(2);
        }
    }
}
