using System;
using System.Collections.Generic;
using UnityEngine;
using GameProtocol;
/// <summary>
/// One row in the club list; it listens to club events between init and BtnGoClub.
/// </summary>
public class Club_Item : MonoBehaviour, ClubManager.ItemListener
{
    public int ClubID = 0;                  //俱乐部ID
    public UILabel ClubName = null;         //俱乐部名称
    public UILabel LastTalk = null;         //消息内容
    public UILabel LastTime = null;         //消息时间

    public GameObject MsgTag;               //消息接收标志

    public GameObject goClub_News = null;
    public UILabel ulNews_Num = null;
    public GameObject Tag = null;
    public UIPortraitComponent Portrait = null;
    void Start()
    {

    }

    void OnEnable()
    {

    }
    //初始化显示界面
    public void init(int club_id)
    {
        ClubManager.Instance.AddListener(this);
        ClubID = club_id;

        OnUpdateClubItemObject();
    }
    //--------------------------------------------------------------------

    //进入俱乐部
    public void BtnGoClub()
    {
        // The type and selected club must be set before OpenForm, because the form's show reads
        // CurClubType to pick the chat panel and chat updates are filtered by SelectClubID.
        ClubManager.Instance.CurClubType = UITypeEnum.Club_chat;
        ClubUtility.SelectClubID = ClubID;

        NewsMsg tmp_news = ClubManager.Instance.GetClubNews(ClubUtility.SelectClubID);
        if (tmp_news != null)
        {
            // Only the chat count is cleared on entry; the admin count stays in the badge.
            tmp_news.chat_num = 0;
        }

        UIFormManager.OpenForm<UIClub>(UILayerType.LATER_UP, UIForm.ShowHideDirection.right_in,
            UIForm.ShowHideDirection.none, UIAnchorType.CENTER);
        
        ClubProtocol.SendGetGameInClubRuning(ClubID);

        // After entering, the row stops listening and needs init again to receive updates.
        RemoveListener();
    }

    //--------------------------------------------------------------------
    //处理Club_Item临时信息
    public void RemoveListener()
    {
        ClubManager.Instance.RemoveListener(this);
    }
    //更新Club_Item信息
    public void OnUpdateClubItemObject()
    {
        ClubBaseInfo base_info =  ClubManager.Instance.GetCurClubInfo(ClubID);
        // With no cached info, the row keeps whatever it showed before.
        if (base_info == null)
        {
            return;
        }
        //设定俱乐部头像
        if (Portrait)
        {
            Portrait.SetPortrait((int)base_info.club_icon);
        }

        if (ClubName)
        {
            ClubName.text = base_info.club_name;
        }

        ChatManager.ChatMsgList ChatMsg_list = ChatManager.Instance().GetClubChatData(ClubID); 
        if (ChatMsg_list != null)
        {
            List<ChatMsg> ChatMsg_tmp_list = ChatMsg_list.GetChatAllList();
            if(ChatMsg_tmp_list.Count > 0)
            {
                // The last entry in the list is taken as the newest message.
                ChatMsg LastMsg = ChatMsg_tmp_list[ChatMsg_tmp_list.Count - 1];
                string tmp_str = string.Empty;
                // A time of zero or less leaves the time label empty.
                if (LastMsg.time>0)
                {
                    //本地时区转换
                    DateTime dsNow = Singleton<ServerTime>.Instance.GetDateTimeByTime32(LastMsg.time);
                    // Both times go through the same converter, so the year, month and day
                    // comparisons use one time zone.
                    DateTime dsCmp = Singleton<ServerTime>.Instance.GetDateTimeByTime32(Singleton<ServerTime>.Instance.CurServerTime);      

                    if (dsNow.Year == dsCmp.Year)
                    {
                        if (dsNow.Month == dsCmp.Month)
                        {
                            if (dsNow.Day == dsCmp.Day)
                            {
                                tmp_str = string.Format(StringUtility.Localize(30030088, "{0:HH:mm}"), dsNow);
                            }
                            else if (dsNow.Day + 1 == dsCmp.Day)
                            {
                                tmp_str = string.Format(StringUtility.Localize(30030091, "昨天"));
                            }
                            else
                            { 
                                tmp_str = string.Format(StringUtility.Localize(30030089, "{0:MM月dd日}"), dsNow);
                            }
                        }
                        else
                        {
                            tmp_str = string.Format(StringUtility.Localize(30030089, "{0:MM月dd日}"), dsNow);
                        }
                    }
                    else
                    {
                        tmp_str = string.Format(StringUtility.Localize(30030090, "{0:yyyy年MM月dd日}"), dsNow);
                    }
                }


                if (LastTime)
                {
                    LastTime.text = tmp_str; //俱乐部消息时间
                }
                if (LastTalk)
                {
                    string str_player = string.Empty;
                    string strFriendRemarkName = Singleton<FriendMgr>.Instance.GetRemarkNameByPlayerID(LastMsg.role_id);
                    // A friend remark takes priority, then the sender name in the message, then
                    // the cached club member name.
                    if (!string.IsNullOrEmpty(strFriendRemarkName))
                    {
                        str_player = strFriendRemarkName;
                    }
                    else
                    {
                        str_player = LastMsg.role_name;
                    }
                    
                    //如果玩家离开俱乐部，名字为空，所以用本地消息
                    if (string.IsNullOrEmpty(str_player) && ClubManager.Instance.GetClubMember(ClubID, LastMsg.role_id) != null)
                    {
                        str_player = ClubManager.Instance.GetClubMember(ClubID, LastMsg.role_id).role_name;
                    }
                    if (LastMsg.type == (int)MsgType.Voice)
                    {
                        LastTalk.text = String.Format("{0}：{1}", str_player, "[语音]");    //[语音]
                    }
                    else if (LastMsg.type == (int)MsgType.Count)
                    {
                        LastTalk.text = String.Format("{0}：{1}", str_player, LastMsg.Text);
                    }
                    else if (LastMsg.type == (int)MsgType.gameinvite)
                    {
                        LastTalk.text = LastMsg.msg;
                    }
                    else
                    {
                        // Types other than voice, Count and gameinvite show no preview text.
                        if(LastTalk)
                        {
                            LastTalk.text = String.Empty;
                        }
                    }
                
                    // Previews over 15 characters are cut to 15 plus "...", e.g. 20 characters
                    // become 15 followed by the ellipsis.
                    if (LastTalk.text.Length > 15)
                    {
                        LastTalk.text = LastTalk.text.Substring(0, 15) + "...";
                    }
                }
            }
            else
            {
                if (LastTime)
                {
                    LastTime.text = string.Empty;
                }
                if(LastTalk)
                {
                    LastTalk.text = string.Empty;
                }
            }
        }
        
        //玩家自身的位置
        UpdatePlayerTag();

        //俱乐部信息开关
        Dictionary<int, int> tmp_list  = ClubManager.Instance.Club_MsgSwitch;
        // The tag is shown when the switch value is 0; a club with no entry leaves the tag as it
        // was.
        if (tmp_list.ContainsKey(ClubID))
        {
            if (MsgTag) MsgTag.SetActive((tmp_list[ClubID] == 0));
        }
    }

    //更新玩家自身位置
    public void UpdatePlayerTag()
    {

        RoleInfoInClub tmp_roleInfo = ClubManager.Instance.GetClubMember(ClubID, AvatarUtility.GetPlayerID());
        // A player not in the cached member list leaves Tag unchanged.
        if ((tmp_roleInfo != null))
        {
            switch (tmp_roleInfo.character)
            {
                case MemberCharacter.MC_LEADER:
                    {
                        if (Tag)
                        {
                            Tag.SetActive(true);
                            Tag.GetComponent<UISprite>().spriteName = "creator";
                        }
                        break;
                    }
                case MemberCharacter.MC_ADMIN:
                    {
                        if (Tag)
                        {
                            Tag.SetActive(true);
                            Tag.GetComponent<UISprite>().spriteName = "administrator";
                        }
                        break;
                    }
                case MemberCharacter.MC_MEMBER:
                    {
                        if (Tag)
                        {
                            Tag.SetActive(false);
                        }
                        break;
                    }
                default:
                    break;
            }
        }
    }

    //新消息提示
    public void UpdateNews()
    {
        int num = 0;
        NewsMsg tmpNews = ClubManager.Instance.GetClubNews(ClubID);
        if (tmpNews != null)
        {
            // Badge total is admin plus chat, e.g. 60 + 50 = 110, which is shown as ".." because
            // it exceeds 99.
            num = tmpNews.Admin_num + tmpNews.chat_num;
        }

        if (num > 0)
        {
            if (goClub_News)
            {
                goClub_News.SetActive(true);
            }
            if (ulNews_Num)
            {
                ulNews_Num.text = num > 99 ? ".." : num.ToString();
            }
        }
        else
        {
            // At zero only the badge object is hidden; the number label keeps its old text.
            if (goClub_News)
            {
                goClub_News.SetActive(false);
            }
        }
    }
};
