using UnityEngine;
using GameProtocol;
/// <summary>
/// Club screen form; it listens to chat, club, friend and city events and forwards them to
/// whichever child panel is present.
/// </summary>
public class UIClub : UIForm, ChatManager.Listener, ClubManager.Listener, FriendMgr.Listener, CityMgr.Listener
{
    public GameObject uiClub_Add;
    public GameObject uiCreate_Have;
    public GameObject uiSearch;
    public GameObject uiCreate_None;
    public GameObject uiClub_Join;
    public GameObject uiClub_Search;
    public GameObject uiClub_chat;
    public GameObject uiGames;
    public GameObject uiClub_Admin;
    public GameObject uiClub_info;
    public GameObject uiClub_Apply;
    public GameObject uiClub_Member;
    public GameObject uiMember_info;
    public GameObject uiClub_Star;

    /// <summary>
    /// Listeners are added on every show, but only the city listener is removed on hide; the others
    /// stay until OnClose, so callbacks can arrive while hidden and each handler checks IsActive
    /// first.
    /// </summary>
    protected override void _OnShow()
    {
        base._OnShow();
        ClubManager.Instance.AddListener(this);
        ChatManager.Instance().AddListener(this);
        Singleton<FriendMgr>.Instance.AddListener(this);
        CityMgr.Instance().AddListener(this);

        // Passing the current type keeps OldClubType unchanged and just rebuilds the visible
        // panel.
        _ReShowClubUI(ClubManager.Instance.CurClubType);
    }

    protected override void _OnHide()
    {
        base._OnHide();
        CityMgr.Instance().RemoveListener(this);
    }

    public override void OnClose()
    {
        Singleton<FriendMgr>.Instance.RemoveListener(this);
        ClubManager.Instance.RemoveListener(this);
        ChatManager.Instance().RemoveListener(this);
        base.OnClose();
    }

    /// <summary>
    /// The create panel is told about the back action before the base form handles it.
    /// </summary>
    public override void _OnBack()
    {
        //返回时通知创建界面
        UICreate_Have tmp_uiCreate = GameObject.FindObjectOfType<UICreate_Have>();
        if (tmp_uiCreate)
        {
            tmp_uiCreate.OnBack();
        }

        base._OnBack();
    }
    //========================================================================
    //增加俱乐部列表UI界面
    public void OnAddClubItemObject(int club_id)
    {
    }
    //移除俱乐部列表UI界面
    public void OnRemoveClubItemObject(int club_id)
    {
    }
    //=======================================================================
    //增加用户申请列表
    public void OnAddApplyerInfoObject(ApplyerInfo applyInfo)
    {
        // FindObjectOfType only returns active objects, so an applicant is added only while the
        // apply panel is open.
        UIClub_Apply tmp_UIApply = GameObject.FindObjectOfType<UIClub_Apply>();
        if (tmp_UIApply != null)
        {
            tmp_UIApply.AddApplyInfo(applyInfo);
        }
    }

    /// <summary>
    /// Refreshes the unread badge counts on the chat and admin panels.
    /// </summary>
    public void UpdateNews()
    {
        if (UIFormManager.IsActive<UIClub>())
        {
            if (uiClub_chat)
            {
                UIClub_Chat _UIClub_Chat = uiClub_chat.GetComponent<UIClub_Chat>();
                if (_UIClub_Chat)
                {
                    _UIClub_Chat.UpdateNewsNum();
                }
            }
            if (uiClub_Admin)
            {
                UIClub_Admin _UIClub_Admin = uiClub_Admin.GetComponent<UIClub_Admin>();
                if (_UIClub_Admin)
                {
                    _UIClub_Admin.UpdateNewsNum();
                }
            }
        }
    }

    //修改俱乐部信息
    public void ModifyClubInfo(ClubBaseInfo club_info)
    {
        if (UIFormManager.IsActive<UIClub>())
        {
            if (uiClub_Admin)
            {
                UIClub_Admin _uiClub_Admin = uiClub_Admin.GetComponent<UIClub_Admin>();
                if (_uiClub_Admin)
                {
                    _uiClub_Admin.ModifyClubInfo(club_info);
                }
            }
            if (uiClub_info)
            {
                UIClub_InfoEdit _uiClub_Info = uiClub_info.GetComponent<UIClub_InfoEdit>();
                if (_uiClub_Info)
                {
                    _uiClub_Info.ModifyClubInfo(club_info);
                }
            }
        }
    }

    //同意/拒绝的广播
    public void BroadcastAdminChange()
    {
        if (UIFormManager.IsActive<UIClub>())
        {
            if (uiClub_Admin)
            {
                UIClub_Admin _uiClub_Admin = uiClub_Admin.GetComponent<UIClub_Admin>();
                if (_uiClub_Admin)
                {
                    _uiClub_Admin.UpdateDataShow();
                }
            }
        }
    }

    //俱乐部成员广播
    public void BroadcastMemberChange(int club_id)
    {
        // Looks up the member panel by type rather than through uiClub_Member, so only an active
        // one is found.
        if (UIFormManager.IsActive<UIClub>())
        {
            UIClub_Member _uiClub_Member = GameObject.FindObjectOfType<UIClub_Member>();
            if (_uiClub_Member)
            {
                _uiClub_Member.UpdateShow(club_id,false);
            }
        }
    }

    //成员升权广播
    public void AdvancementClubMem(AdvancementClubMem res)
    {
        if (UIFormManager.IsActive<UIClub>())
        {
            if(uiClub_Member)
            {
                UIClub_Member _uiClub_Member = uiClub_Member.GetComponent<UIClub_Member>();
                if (_uiClub_Member)
                {
                    _uiClub_Member.AdvancementClubMem(res);
                }
            }
        }
    }
    //城市信息更新
    public void OnUpdateCity(CfgDef.CFG_City city)
    {
        if (UIFormManager.IsActive<UIClub>())
        {
            //俱乐部设定城市
            if (uiClub_info)
            {
                UIClub_InfoEdit _uiClub_Info = uiClub_info.GetComponent<UIClub_InfoEdit>();
                if (_uiClub_Info)
                {
                    _uiClub_Info.SetCity(city);
                }
            }
            if (uiCreate_Have)
            {
                UICreate_Have tmp_uiHave = uiCreate_Have.GetComponent<UICreate_Have>();
                if (tmp_uiHave)
                {
                    tmp_uiHave.SetCity(city);
                }
            }
        }
    }

    //聊天消息更新
    public void OnChatUpdate( ChatMsg msg  )
    {
	    // Only messages for the club currently selected are forwarded; messages for other clubs
	    // are ignored here.
	    if ( UIFormManager.IsActive<UIClub>( ) && msg.club_id == ClubUtility.SelectClubID )
	    {
            if (uiClub_chat)
            {
                UIClub_Chat tmp_UIClub_Chat = uiClub_chat.GetComponent<UIClub_Chat>();
                if (tmp_UIClub_Chat)
		        {
			        tmp_UIClub_Chat.OnChatUpdate( msg );
                }
            }
	    }
    }

    //更新俱乐部游戏
    public void UpdateClubGames(int club_id)
    {
        // Only panels currently active in the hierarchy are refreshed; hidden ones pick up the
        // change when next shown.
        if (UIFormManager.IsActive<UIClub>())
        {
            //更新公共提示
            if (uiClub_chat && uiClub_chat.activeInHierarchy)
            {
                UIClub_Chat tmp_UIClub_Chat = uiClub_chat.GetComponent<UIClub_Chat>();
                if (tmp_UIClub_Chat)
                {
                    tmp_UIClub_Chat.UpdateClubGames(club_id);
                }
            }
            //俱乐部游戏更新
            if (uiGames && uiGames.activeInHierarchy)
            {
                UIClub_Games tmp_UIGames = uiGames.GetComponent<UIClub_Games>();
                if (tmp_UIGames)
                {
                    tmp_UIGames.ShowClubGame();
                }
            }
        }
    }

    //被踢出俱乐部消息
    public void OnKickClubMsg(string content)
    {
        // The box calls OnMsg on this gameObject by name when confirmed, so renaming OnMsg breaks
        // the callback.
        UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"),
            content, gameObject, "OnMsg");
    }
    //=====================================================================

    //退出俱乐部
    public void OnMsg()
    {
        // The flag is set before the request so it is already in place when the list reply is
        // handled.
        ClubManager.Instance.isSwitchUI_GetClubList = true;
        ClubProtocol.SendGetClubList();//没有退出或加入也刷新页面
    }
    //查看其他人的个人信息
    public void OnShowOtherRoleInfo(RoleInfo mrole)
    {

    }

    //好友修改备注回调
    public void ChanagePlayerRemark(int iPlayerID, string strRemark, CfgDef.RemarkTagType reTag = CfgDef.RemarkTagType.NONE)
    {

    }

    /// <summary>
    /// Hides every panel, then shows only the one for ClubUI_Type; a missing panel reference is
    /// skipped.
    /// </summary>
    public void _ReShowClubUI(UITypeEnum ClubUI_Type)
    { 
        // The previous type is recorded only on a real change, so reshowing the same type keeps
        // the earlier OldClubType.
        if(ClubUI_Type != ClubManager.Instance.CurClubType)
        {
            ClubManager.Instance.OldClubType = ClubManager.Instance.CurClubType;
            ClubManager.Instance.CurClubType = ClubUI_Type;
        }
        if (uiClub_Add)
        {
            uiClub_Add.SetActive(false);
        }
        if (uiCreate_Have)
        {
            uiCreate_Have.SetActive(false);
        }
        if (uiSearch)
        {
            uiSearch.SetActive(false);
        }
        if (uiCreate_None)
        {
            uiCreate_None.SetActive(false);
        }
        if (uiClub_Join)
        {
            uiClub_Join.SetActive(false);
        }
        if (uiClub_Search)
        {
            uiClub_Search.SetActive(false);
        }
        if (uiClub_chat)
        {
            uiClub_chat.SetActive(false);
        }
        if (uiGames)
        {
            uiGames.SetActive(false);
        }
        if (uiClub_Admin)
        {
            uiClub_Admin.SetActive(false);
        }
        if (uiClub_info)
        {
            uiClub_info.SetActive(false);
        }
        if (uiClub_Apply)
        {
            uiClub_Apply.SetActive(false);
        }
        if (uiClub_Member)
        {
            uiClub_Member.SetActive(false);
        }
        if(uiMember_info)
        {
            uiMember_info.SetActive(false);
        }
        if (uiClub_Star)
        {
            uiClub_Star.SetActive(false);
        }
        switch (ClubUI_Type)
        {
            case UITypeEnum.Club_Add:
                {
                    if (uiClub_Add) { uiClub_Add.SetActive(true); }
                    // The lookup has to follow SetActive, because GetComponentInChildren skips
                    // inactive children.
                    UIClub_Add tmp_UIAdd = this.GetComponentInChildren<UIClub_Add>();
                    if(tmp_UIAdd != null)
                    {
                        tmp_UIAdd.SetDefaultContent();
                    }
                    break;
                }
            case UITypeEnum.Create_Have:
                {
                    if (uiCreate_Have)
                    {
                        uiCreate_Have.SetActive(true);
                        UICreate_Have tmp_UICreate = uiCreate_Have.GetComponent<UICreate_Have>();
                        if (tmp_UICreate)
                        {
                            tmp_UICreate._Show();
                        }
                    }
                    break;
                }
            case UITypeEnum.Search:
                {
                    // Search, Club_info and Club_Member are only activated; their _Show is not
                    // called here.
                    if (uiSearch) { uiSearch.SetActive(true); }
                    break;
                }
            case UITypeEnum.Create_None:
                {
                    if (uiCreate_None)
                    {
                        uiCreate_None.SetActive(true);
                        UICreate_None tmp_UICreate = uiCreate_None.GetComponent<UICreate_None>();
                        if (tmp_UICreate)
                        {
                            tmp_UICreate._Show();
                        }
                    }
                    break;
                }
            case UITypeEnum.Club_Join:
                {         
                    if (uiClub_Join)
                    {
                        uiClub_Join.SetActive(true);
                        UIClub_Join tmp_UIClub_Join = uiClub_Join.GetComponent<UIClub_Join>();
                        if (tmp_UIClub_Join)
                        {
                            tmp_UIClub_Join._Show();
                        }
                    }
                    break;
                }
            case UITypeEnum.Club_Search:
                {
                    if (uiClub_Search) 
                    {
                        uiClub_Search.SetActive(true);
                        UIClub_SearchInfo tmp_UIClub_Search = uiClub_Search.GetComponent<UIClub_SearchInfo>();
                        if (tmp_UIClub_Search)
                        {
                            tmp_UIClub_Search._Show();
                        }
                    }
                    break;
                }
            case UITypeEnum.Club_chat:
                {
                    if (uiClub_chat)
                    {
                        uiClub_chat.SetActive(true);
                        UIClub_Chat tmp_UIClub_Chat = uiClub_chat.GetComponent<UIClub_Chat>();
                        if (tmp_UIClub_Chat)
                        {
                            tmp_UIClub_Chat._Show();
                        }
                    }
                    break;
                }
            case UITypeEnum.Games:
                {
                    if (uiGames)
                    {
                        uiGames.SetActive(true);
                        UIClub_Games tmp_UIClubGames = uiGames.GetComponent<UIClub_Games>();
                        if (tmp_UIClubGames)
                        {
                            tmp_UIClubGames._Show();
                        }
                    }
                    break;
                }
            case UITypeEnum.Club_Admin:
                {
                    if (uiClub_Admin)
                    {
                        uiClub_Admin.SetActive(true);
                        UIClub_Admin tmp_UIClubAdmin = uiClub_Admin.GetComponent<UIClub_Admin>();
                        if (tmp_UIClubAdmin)
                        {
                            tmp_UIClubAdmin._Show();
                        }
                    }
                    break;
                }
            case UITypeEnum.Club_info:
                {
                    if (uiClub_info) { uiClub_info.SetActive(true); }
                    break;
                }
            case UITypeEnum.Club_Apply:
                {
                    if (uiClub_Apply)
                    {
                        uiClub_Apply.SetActive(true);
                        UIClub_Apply tmp_UIApy = uiClub_Apply.GetComponent<UIClub_Apply>();
                        if (tmp_UIApy)
                        {
                            tmp_UIApy._Show();
                        } 
                    }
                    break;
                }
            case UITypeEnum.Club_Member:
                {
                    if (uiClub_Member)
                    {
                        uiClub_Member.SetActive(true);
                    }
                    break;
                }
            // Member_info shows nothing, so every panel stays hidden.
            case UITypeEnum.Member_info:
                {
                    break;
                }
            case UITypeEnum.Club_Star:
                {
                    if (uiClub_Star) 
                    {
                        uiClub_Star.SetActive(true);
                        UIClub_Star tmp_UIGrade = uiClub_Star.GetComponent<UIClub_Star>();
                        if (tmp_UIGrade)
                        {
                            tmp_UIGrade._Show();
                        }
                    }
                    break;
                }
            // Unknown types also leave every panel hidden.
            default:
                break;
        }
    }
}
