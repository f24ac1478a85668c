using System;
using GameProtocol;
using UnityEngine;

/// <summary>
/// Profile card for one player, used as a club member view, a plain card or a shared-club view
/// according to m_type. It is registered as a FriendMgr listener while open.
/// </summary>
public class UIMember_info : UIForm, FriendMgr.Listener
{
    public GameObject Target;

    public UILabel ul_Title;

    // 成员信息
    private RoleInfoInClub m_Member;

    public UILabel ul_MemberID;

    public UILabel ul_MemberName;

    public UILabel ul_MemberCity;

    public UILabel ul_MemberNick;

    public UILabel ul_MemberDesc;

    public UISprite us_Sex;

    public UISprite us_Tag;

    public int m_type = 1; // 1 俱乐部面板， 2 个人名片 3 共享俱乐部面板
    
    // 修改备注
    public GameObject goMemoPrompt;

    // 职位管理
    public GameObject goTitle;
    public GameObject goTitle1;
    public GameObject goAdmin;
    public GameObject goAdmin1;

    public GameObject goUp_Down;

    public GameObject goKick;
    public UILabel ul_Nick;

    public GameObject goRevise;

    bool isInit = false;
    Vector3 KickPos = Vector3.zero;

    // avg玩家等级
    public UISprite us_VipIcon;
    public UILabel ul_VipTag;
    public UILabel ul_Money;

    public GameObject goPresent;
    public GameObject goHaveClub;
    public UITable table;
    public bool isOperation = false;

    public UIPortraitComponent Portrait;

    // 请求查看的玩家ID（只显示这位玩家的 GetOtherInfo_Res）
    public int iTempRoleID = 0;

    void Start()
    {
        // Paired with RemoveListener in OnClose.
        Singleton<FriendMgr>.Instance.AddListener(this);
    }

    public override void OnClose()
    {
        Singleton<FriendMgr>.Instance.RemoveListener(this);
        // Set before base.OnClose so the base close runs with the slide-out direction and the
        // destroy flag.
        mDirection = UIForm.ShowHideDirection.right_out;
        isDestroy = true;
        base.OnClose();
    }

    public override void _OnBack()
    {
        base._OnBack();
        if (Portrait)
        {
            Portrait.setDefault();
        }
    }

    void Update()
    {
        if(Application.platform == RuntimePlatform.Android)
        {
            if(Input.GetKeyDown(KeyCode.Escape))
            {
                btnBack();
            }
        }
        // The gesture flag is cleared before btnBack so one gesture gives one back.
        UISystem uiSystem = UnityEngine.Object.FindObjectOfType<UISystem>();
        if(uiSystem)
        {
            if(uiSystem.isGesture)
            {
                uiSystem.isGesture = false;
                btnBack();
            }
        }
    }

    public void _Show(int tType)
    {
        m_type = tType;
        // initGo
        if(goTitle)
        {
            goTitle.SetActive(false);
        }
        if(goTitle1)
        {
            goTitle1.SetActive(false);
        }
        // The first call records the kick button's position; later calls put it back there.
        if (!isInit)
        {
            KickPos = goKick.transform.localPosition;
            isInit = true;
        }
        else
        {
            goKick.transform.localPosition = KickPos;
        }
        
        // Title
        ul_Title.text = m_type == 1 ? StringUtility.Localize(30030067, "成员资料") : StringUtility.Localize(30030062, "个人名片");

        m_Member = ClubUtility.SelectClubRoleInfo;
        // With no selected member the panel keeps whatever it showed before; only the title and
        // kick position were reset.
        if (m_Member == null)
        {
            return;
        }
        // Kept in ClubUtility so other panels act on the member shown here.
        ClubUtility.SelectRoleID = m_Member.role_id;

        // Icon
        if (Portrait)
        {
            Portrait.SetPortrait(m_Member.icon_id, true);
        }

        ul_MemberID.text = string.Format("ID:{0}", m_Member.role_id);

        ul_MemberCity.text = Singleton<ConfCity>.Instance.GetCityName(m_Member.role_city);

        ul_MemberDesc.text = m_Member.desc;

        if (TagDef.isLimit)
        {
            us_Sex.gameObject.SetActive(false);
        }
        else
        {
            us_Sex.gameObject.SetActive(true);
            us_Sex.spriteName = m_Member.sex ? "male" : "female";
            // The sex icon sits right of the name: x = name x + name width + icon width. A name at
            // x 10 that is 120 wide, with a 30-wide icon, puts the icon at 160.
            float f = ul_MemberName.width;
            us_Sex.transform.localPosition = new Vector3(ul_MemberName.transform.localPosition.x + f + us_Sex.width, us_Sex.transform.localPosition.y, us_Sex.transform.localPosition.z);
        }

        us_VipIcon.spriteName = Singleton<ConfVipCardPic>.Instance.GetVipCardPic(m_Member.vip);
        ul_VipTag.text = Singleton<ConfStore>.Instance.GetShopItem(m_Member.vip).m_Name;
        ul_Money.text = m_Member.gold.ToString();

        // Fills the name, remark and tag from FriendMgr for m_Member.
        ChanagePlayerRemark(0, String.Empty, CfgDef.RemarkTagType.NONE);

        if(m_type == 1)
        {
            goPresent.SetActive(true);
            goHaveClub.SetActive(false);
            goAdmin.gameObject.SetActive(true);
            goAdmin1.gameObject.SetActive(false);

            // The present button is shown only when the switch is on and the member is not the
            // viewer.
            bool bPresentOpen = ClientSwitchUtility.GetSwitch(ClientSwitchType.ClientSwitchType_PresentOpen);
            goPresent.SetActive(bPresentOpen);
            if (m_Member.role_id == Singleton<PlayerMain>.Instance.MainRole.roleid)
            {
                goPresent.SetActive(false);
            }
        }
        else if(m_type == 2)
        {
            goPresent.SetActive(false);
            goHaveClub.SetActive(false);
            goAdmin.gameObject.SetActive(false);
            goAdmin1.gameObject.SetActive(false);
        }
        else if(m_type == 3)
        {
            goPresent.SetActive(false);
            goHaveClub.SetActive(true);
            goAdmin.gameObject.SetActive(false);
            goAdmin1.gameObject.SetActive(true);
        }

        if (m_Member.role_id == AvatarUtility.GetPlayerID())
        {
            goRevise.SetActive(false);
        }
        else
        {
            goRevise.SetActive(true);
        }

        // This is the viewer's own role in the selected club. Only a host looking at someone else
        // gets the admin controls; admins and contacts have them hidden. If the viewer is not a
        // member, the visibility set above stands.
        RoleInfoInClub askMember = ClubManager.Instance.GetClubMember(ClubUtility.SelectClubID, AvatarUtility.GetPlayerID());
        if (askMember != null)
        {
            switch (askMember.character)
            {
                case MemberCharacter.MEMBER_CHARACTER_CLUB_HOST:
                    {
                        if(m_Member.role_id == AvatarUtility.GetPlayerID())
                        {
                            goAdmin.SetActive(false);
                        }
                        else
                        {
                            goAdmin.SetActive(true);
                            // The label names the action the button will take: demote an admin or
                            // promote a contact. Any other character leaves the label as it was.
                            if (m_Member.character == MemberCharacter.MEMBER_CHARACTER_CLUB_ADMIN)
                            {
                                UILabel ul = goUp_Down.GetComponent<UILabel>();
                                if (ul)
                                {
                                    ul.text = StringUtility.Localize(30030084, "删除管理员");
                                }
                            }
                            else if (m_Member.character == MemberCharacter.MEMBER_CHARACTER_CLUB_CONTACTS)
                            {
                                UILabel ul = goUp_Down.GetComponent<UILabel>();
                                if (ul)
                                {
                                    ul.text = StringUtility.Localize(30030085, "升为管理员");
                                }
                            }
                        }
                    }
                    break;
                case MemberCharacter.MEMBER_CHARACTER_CLUB_ADMIN:
                    {
                        goAdmin.SetActive(false);
                    }
                    break;
                case MemberCharacter.MEMBER_CHARACTER_CLUB_CONTACTS:
                    {
                        goAdmin.SetActive(false);
                    }
                    break;
            }
        }
        // Re-lays the table after the show and hide changes so hidden rows leave no gap.
        table.Reposition();
    }

    // 职位管理
    public void btnTitle()
    {
        goTitle.SetActive(true);
    }
    public void btnOther()
    {
        goTitle.SetActive(false);
    }

    public void btnUp_Down()
    {
        if (m_Member == null)
        {
            return;
        }
        goTitle.SetActive(false);
        if (m_Member.character == MemberCharacter.MEMBER_CHARACTER_CLUB_ADMIN)
        {
            // 1 is sent for a member who is an admin now, 0 below for a contact. The label flips
            // to the opposite action at once, without waiting for a reply.
            ClubProtocol.SendAdvancementClubMem(ClubUtility.SelectClubID, 1, m_Member.role_id);
            UILabel ul = goUp_Down.GetComponent<UILabel>();
            if (ul)
            {
                ul.text = StringUtility.Localize(30030085, "升为管理员");
            }
        }
        else if (m_Member.character == MemberCharacter.MEMBER_CHARACTER_CLUB_CONTACTS)
        {
            // Counts the current admins against the cap from the club-level shop row. With m_C2_A
            // of 3 and three admins already, the message box shows and no request is sent.
            int iadminCount = 0;
            var enumData = ClubManager.Instance.GetClubMemberList(ClubUtility.SelectClubID).GetEnumerator();
            while(enumData.MoveNext())
            {
                if (enumData.Current.Value.character == MemberCharacter.MEMBER_CHARACTER_CLUB_ADMIN) iadminCount++;
            }

            CfgDef.CFG_Shop item = Singleton<ConfStore>.Instance.GetClubLevelItem(ClubManager.Instance.GetCurClubInfo(ClubUtility.SelectClubID).club_lvl);
            int idMax = item.m_C2_A;
            if(iadminCount >= idMax)
            {
                UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"), 
                                            string.Format(StringUtility.Localize(30030101, "当前俱乐部等级最大拥有{0}位管理员"), idMax),
                                            null);
            }
            else
            {
                ClubProtocol.SendAdvancementClubMem(ClubUtility.SelectClubID, 0, m_Member.role_id);
                UILabel ul = goUp_Down.GetComponent<UILabel>();
                if (ul)
                {
                    ul.text = StringUtility.Localize(30030084, "删除管理员");
                }
            }
        }
        
        // Reached after every branch, including the capped one, so the next back refreshes the
        // member list.
        isOperation = true;
    }

    public void btnKick()
    {
        if (m_Member == null)
        {
            return;
        }

        // A member whose role_id is the builder of a listed room cannot be kicked; the check stops
        // at the first match.
        var enumData = ClubManager.Instance.GetDiscoverRunList().GetEnumerator();
        while(enumData.MoveNext())
        {
            if (m_Member.role_id == enumData.Current.Value.builder_id)
            {
                UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"),
                    StringUtility.Localize(30030150, "该成员创建了房间，暂时不能将其移除"), null);
                return;  
            }
        }
        
        // "OnKick" is looked up by name on this gameObject, so renaming that method breaks the
        // confirm callback.
        UIMessageBox.ShowMessage(StringUtility.Localize(20000020, "提示"), string.Format(StringUtility.Localize(30030079, "是否确定将{0}踢出俱乐部？"), m_Member.role_name), gameObject, "OnKick");
    }

    public void OnKick(UIMessageBox.Message msg)
    {
        if (m_Member == null)
        {
            return;
        }

        if (msg.result == UIMessageBox.eResult.ok)
        {
            ClubProtocol.SendKickCLub(ClubUtility.GetClubID(), m_Member.role_id);

            // The panel closes before the member list is patched. m_Member is still held, so
            // DelMember and DelSearchMember get the kicked member.
            OnClose();

            UIClub_Member clubMember = UnityEngine.Object.FindObjectOfType<UIClub_Member>();
            if (clubMember)
            {
                clubMember.DelMember(this.m_Member);
                if (clubMember.isInSearchState)
                {
                    clubMember.DelSearchMember(this.m_Member);
                }
                clubMember._Show();
            }
        }

        // Runs on cancel as well as on OK, so the title menu is always hidden after the dialog.
        goTitle.SetActive(false);
    }

    public void OnKickClubMsg(string content)
    {
        // The message box calls "OnMsg" on this gameObject by name after OK, so renaming that
        // method breaks it too.
        UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"), content, gameObject, "OnMsg");
    }

    public void OnMsg()
    {
        // The flag is set before the request goes out, so it is already in place when the club
        // list reply is handled.
        ClubManager.Instance.isSwitchUI_GetClubList = true;
        ClubProtocol.SendGetClubList();
    }

    public void btnMemoPrompt()
    {
        Remarks reMark = Singleton<FriendMgr>.Instance.GetRemarkByPlayerID(m_Member.role_id);
        if (reMark != null)
        {
            UIMessageInput.ShowInput(gameObject, "OnRevise", (CfgDef.RemarkTagType)reMark.tag_id, reMark.remarks);
        }
        else
        {
            UIMessageInput.ShowInput(gameObject, "OnRevise", CfgDef.RemarkTagType.NONE, string.Empty);
        }
    }

    public void OnRevise(Remarks tRemark)
    {
        if (m_Member == null) return;
        UIWaitBlock.ShowUI(StringUtility.Localize(20000129, "修改备注名..."), 8f, true, false, true);
        Remarks info = new Remarks();
        info.role_id = m_Member.role_id;
        info.remarks = tRemark.remarks;
        info.tag_id = tRemark.tag_id;
        // The remark goes into FriendMgr's local list before the request is sent, so lookups by
        // role_id return it right away.
        Singleton<FriendMgr>.Instance.AddLocalList(info);
        NetUtility.Send<SetRemarks_Req>(new SetRemarks_Req
        {
            role_id = m_Member.role_id,
            remarks = tRemark.remarks,
            tag_id = tRemark.tag_id
        }, -1, 2, string.Empty);

        isOperation = true;
    }

    public void btnOKReviseMemo()
    {
        goMemoPrompt.SetActive(false);
    }

    public void btnCancelReviseMemo()
    {
        goMemoPrompt.SetActive(false);
    }

    public void btnBack()
    {
        // Back is ignored while a message box, wait block or input box is open, so it cannot close
        // the panel underneath a dialog.
        if (UIFormManager.IsActive<UIMessageBox>() || UIWaitBlock.IsShowed() || UIFormManager.IsActive<UIMessageInput>())
        {
            return;
        }

        OnClose();
        // Refresh only when something changed here. The member list is redrawn and the search
        // reapplied, and this member's entry in any open remarks list gets the stored remark and
        // tag.
        if(isOperation)
        {
            UIClub_Member clubMember = UnityEngine.Object.FindObjectOfType<UIClub_Member>();
            if (clubMember)
            {
                clubMember._Show();
                if (clubMember.isInSearchState)
                {
                    clubMember.NameSeanch();
                }
            }

            UIRemarks uiRemarks = UnityEngine.Object.FindObjectOfType<UIRemarks>();
            if(uiRemarks)
            {
                Remarks info = Singleton<FriendMgr>.Instance.GetRemarkByPlayerID(m_Member.role_id);
                if(info != null)
                {
                    uiRemarks.UpdateItem(m_Member.role_id, info.remarks, (CfgDef.RemarkTagType)info.tag_id);
                    uiRemarks.UpdateSearchFrendItem(m_Member.role_id, info.remarks, (CfgDef.RemarkTagType)info.tag_id);
                }
            }

            isOperation = false;
        }
    }

    public void OnShowOtherRoleInfo(RoleInfo mrole)
    {
        // Replies for any player other than iTempRoleID are dropped. A null mrole skips the copy
        // and redraws the member already held.
        if (mrole != null && mrole.roleid != iTempRoleID)
        {
            return;
        }
        if (mrole != null)
        {
            // Only these fields are copied from RoleInfo; club fields such as character are not
            // set on this new object.
            m_Member = new RoleInfoInClub();
            m_Member.role_id = mrole.roleid;
            m_Member.role_name = mrole.rolebaseinfo.name;
            m_Member.icon_id = mrole.rolebaseinfo.icon;
            m_Member.role_city = mrole.rolebaseinfo.city;
            m_Member.desc = mrole.rolebaseinfo.desc;
            m_Member.sex = mrole.rolebaseinfo.sex;
            m_Member.vip = mrole.roletreasure.vip;
            m_Member.gold = mrole.roletreasure.gold;
        }

        if (m_Member == null)
        {
            return;
        }
        // Kept in ClubUtility as in _Show. An icon id of 0 below falls back to the default
        // portrait.
        ClubUtility.SelectRoleID = m_Member.role_id;

        // Icon
        if (m_Member.icon_id != 0)
        {
            if (Portrait)
            {
                Portrait.SetPortrait(m_Member.icon_id, true);
            }
        }
        else
        {
            if(Portrait)
            {
                Portrait.setDefault();
            }
        }
        

        ul_MemberID.text = string.Format("ID:{0}", m_Member.role_id);

        ul_MemberCity.text = Singleton<ConfCity>.Instance.GetCityName(m_Member.role_city);

        ul_MemberDesc.text = m_Member.desc;

        if (TagDef.isLimit)
        {
            us_Sex.gameObject.SetActive(false);
        }
        else
        {
            us_Sex.gameObject.SetActive(true);
            us_Sex.spriteName = m_Member.sex ? "male" : "female";
            float f = ul_MemberName.width;
            us_Sex.transform.localPosition = new Vector3(ul_MemberName.transform.localPosition.x + f + us_Sex.width, us_Sex.transform.localPosition.y, us_Sex.transform.localPosition.z);
        }

        us_VipIcon.spriteName = Singleton<ConfVipCardPic>.Instance.GetVipCardPic(m_Member.vip);
        ul_VipTag.text = Singleton<ConfStore>.Instance.GetShopItem(m_Member.vip).m_Name;
        ul_Money.text = m_Member.gold.ToString();

        ChanagePlayerRemark(0, String.Empty, CfgDef.RemarkTagType.NONE);

        if (m_Member.role_id == AvatarUtility.GetPlayerID())
        {
            goRevise.SetActive(false);
        }
        else
        {
            goRevise.SetActive(true);
        }

        // Unlike _Show, the viewer's club role is checked here only for type 1.
        if (m_type == 1)
        {
            goPresent.SetActive(true);
            goHaveClub.SetActive(false);
            goAdmin.gameObject.SetActive(true);
            goAdmin1.gameObject.SetActive(false);
            bool bPresentOpen = ClientSwitchUtility.GetSwitch(ClientSwitchType.ClientSwitchType_PresentOpen);
            goPresent.SetActive(bPresentOpen);
            if (m_Member.role_id == Singleton<PlayerMain>.Instance.MainRole.roleid)
            {
                goPresent.SetActive(false);
            }
            RoleInfoInClub askMember = ClubManager.Instance.GetClubMember(ClubUtility.SelectClubID, AvatarUtility.GetPlayerID());
            if (askMember != null)
            {
                switch (askMember.character)
                {
                    case MemberCharacter.MEMBER_CHARACTER_CLUB_HOST:
                        {
                            if (m_Member.role_id == AvatarUtility.GetPlayerID())
                            {
                                goAdmin.SetActive(false);
                            }
                            else
                            {
                                goAdmin.SetActive(true);
                                if (m_Member.character == MemberCharacter.MEMBER_CHARACTER_CLUB_ADMIN)
                                {
                                    UILabel ul = goUp_Down.GetComponent<UILabel>();
                                    if (ul)
                                    {
                                        ul.text = StringUtility.Localize(30030084, "删除管理员");
                                    }
                                }
                                else if (m_Member.character == MemberCharacter.MEMBER_CHARACTER_CLUB_CONTACTS)
                                {
                                    UILabel ul = goUp_Down.GetComponent<UILabel>();
                                    if (ul)
                                    {
                                        ul.text = StringUtility.Localize(30030085, "升为管理员");
                                    }
                                }
                            }
                        }
                        break;
                    case MemberCharacter.MEMBER_CHARACTER_CLUB_ADMIN:
                        {
                            goAdmin.SetActive(false);
                        }
                        break;
                    case MemberCharacter.MEMBER_CHARACTER_CLUB_CONTACTS:
                        {
                            goAdmin.SetActive(false);
                        }
                        break;
                }
            }
        }
        else if (m_type == 2)
        {
            goPresent.SetActive(false);
            goHaveClub.SetActive(false);
            goAdmin.gameObject.SetActive(false);
            goAdmin1.gameObject.SetActive(false);
        }
        else if(m_type == 3)
        {
            goPresent.SetActive(false);
            goHaveClub.SetActive(true);
            goAdmin.gameObject.SetActive(false);
            goAdmin1.gameObject.SetActive(true);
        }

        table.Reposition();
    }

    public void ChanagePlayerRemark(int iPlayerID, string strRemark, CfgDef.RemarkTagType reTag = CfgDef.RemarkTagType.NONE)
    {
        if (m_Member == null) return;
        ul_MemberName.text = m_Member.role_name;
        string tName = Singleton<FriendMgr>.Instance.GetRemarkNameByPlayerID(m_Member.role_id);
        if (!string.IsNullOrEmpty(tName))
        {
            ul_MemberNick.text = string.Format(StringUtility.Localize(30030099, "备注：{0}"), tName);
        }
        else
        {
            ul_MemberNick.text = StringUtility.Localize(50010006, "备注：无");
        }

        CfgDef.RemarkTagType tag = Singleton<FriendMgr>.Instance.GetRemarkTagByPlayerID(m_Member.role_id);
        if (tag == CfgDef.RemarkTagType.NONE)
        {
            us_Tag.gameObject.SetActive(false);
        }
        else
        {
            us_Tag.gameObject.SetActive(true);
            CfgDef.CFG_RemarkTag remarkTag = Singleton<ConfTagColor>.Instance.GetRemarkTag(tag);
            if (remarkTag != null)
            {
                // Config colours are 0 to 255 and are scaled to 0 to 1, so 255 becomes 1.0 and 128
                // about 0.50. With no config row the sprite keeps its previous colour.
                us_Tag.color = new Color(remarkTag.m_R / 255f, remarkTag.m_G / 255f, remarkTag.m_B / 255f);
            }
            float i = ul_MemberNick.width;
            // The tag sits right of the remark label, offset by two thirds of its own width. A
            // label at x 0 that is 90 wide, with a 24-wide tag, gives 90 + 16 = 106.
            us_Tag.transform.localPosition = new Vector3(ul_MemberNick.transform.localPosition.x + i + ((us_Tag.width * 2) / 3.0f),  us_Tag.transform.localPosition.y, us_Tag.transform.localPosition.z);
        }

        // Placed again here because the name text was just reset and its width may have changed.
        float f = ul_MemberName.width;
        us_Sex.transform.localPosition = new Vector3(ul_MemberName.transform.localPosition.x + f + us_Sex.width, us_Sex.transform.localPosition.y, us_Sex.transform.localPosition.z);
    }

    public void btnAnalysis()
    {
        if(m_Member == null)
        {
            return;
        }
        UIAnalysis ui = UIFormManager.OpenForm<UIAnalysis>(UILayerType.LATER_UP, UIForm.ShowHideDirection.right_in, UIForm.ShowHideDirection.none, UIAnchorType.CENTER, true, null, true, null);

        if(ui != null)
        {
            ui.ClearData();
            // Set before the request is sent so the form only takes the reply for this player.
            ui.iTempRoleID = m_Member.role_id;
            UIWaitBlock.ShowUI(StringUtility.Localize(20000125, "获取信息中..."), 8f, true, false, true);
            GameProtocol.GetOtherInfo_Req roleInfoMsg = new GameProtocol.GetOtherInfo_Req();
            roleInfoMsg.roleid = m_Member.role_id;
            NetUtility.Send<GameProtocol.GetOtherInfo_Req>(roleInfoMsg, -1, 2, string.Empty);
        }

        if(Portrait)
        {
            Portrait._OnDisable();
        }
    }

    public void btnPresent()
    {
        if (m_Member == null) return;
        // No present to oneself.
        if (m_Member.role_id != Singleton<PlayerMain>.Instance.MainRole.roleid)
        {
            // A missing remark name is passed on as an empty string rather than null.
            string nick = Singleton<FriendMgr>.Instance.GetRemarkNameByPlayerID(m_Member.role_id);
            if (String.IsNullOrEmpty(nick)) {
                nick = String.Empty; }
            int iGold = Singleton<PlayerMain>.Instance.MainRole.roletreasure.gold;
            UIPresent.OpenPresentWnd(m_Member.role_name, m_Member.role_id, m_Member.icon_id, nick, iGold, ClubUtility.SelectClubID, "UIMember_info");
        }
    }

    public void btnHaveClub()
    {
        if (m_Member == null)
        {
            return;
        }
        UIClubList m_ClubList  = UIFormManager.OpenForm<UIClubList>(UILayerType.LATER_UP, UIForm.ShowHideDirection.none, UIForm.ShowHideDirection.none, UIAnchorType.CENTER, true, null, true, null);
        if(m_ClubList)
        {
            // Mode 0 lists the clubs of this player, requested by role_id; btnShareClub uses mode
            // 1.
            m_ClubList._Show(0);

            NetUtility.Send<GetClubListWithRid_Req>(new GetClubListWithRid_Req
            {
                role_id = m_Member.role_id
            }, -1, 10, string.Empty);
        } 
    }

    public void btnShareClub()
    {
        if (m_Member == null)
        {
            return;
        }
        btnCloseTitle1();
        UIClubList m_ClubList = UIFormManager.OpenForm<UIClubList>(UILayerType.LATER_UP, UIForm.ShowHideDirection.none, UIForm.ShowHideDirection.none, UIAnchorType.CENTER, true, null, true, null);
        if (m_ClubList)
        {
            m_ClubList._Show(1);
            string tName = Singleton<FriendMgr>.Instance.GetRemarkNameByPlayerID(m_Member.role_id);
            if (string.IsNullOrEmpty(tName))
            {
                // The remark name, when set, is shown in place of the role name.
                m_ClubList.mCurSeeRoleName = m_Member.role_name;
            }
            else
            {
                m_ClubList.mCurSeeRoleName = tName;
            }
            m_ClubList.mCurSeeRoleID = m_Member.role_id;
        }
    }

    public void btnOpenTitle1()
    {
        if(goTitle1)
        {
            goTitle1.SetActive(true);
        }
    }
    public void btnCloseTitle1()
    {
        if (goTitle1)
        {
            goTitle1.SetActive(false);
        }
    }
}
