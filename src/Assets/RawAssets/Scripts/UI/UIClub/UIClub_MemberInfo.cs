using UnityEngine;
using System.Collections.Generic;
using CfgDef;
using GameProtocol;

/// <summary>
/// 俱乐部成员条目
/// </summary>
public class UIClub_MemberInfo : MonoBehaviour {

    public GameObject Target;
    public RoleInfoInClub RoleInfo;
    public UISprite us_Head;
    public UILabel ul_Name;
    public GameObject goOperation;
    public GameObject goTimeText;
    public GameObject goUpDownUs;
    public GameObject goKickUs;
    public GameObject goAdminTag;
    public UISprite us_Tag;

    public UIPortraitComponent Portrait;

	void Start () {
	}

    /// <summary>
    /// Fills one member row. Call it again whenever the role changes, because it resets the tag,
    /// the operation buttons, the time text and the admin badge.
    /// </summary>
    public void init(RoleInfoInClub _roleInfo)
    {
        RoleInfo = _roleInfo;

        // A remark name the player set for this friend takes priority over the member's own role
        // name.
        string remarkName = Singleton<FriendMgr>.Instance.GetRemarkNameByPlayerID(RoleInfo.role_id);
        if (!string.IsNullOrEmpty(remarkName))
        {
            ul_Name.text = remarkName;
        }
        else
        {
            ul_Name.text = _roleInfo.role_name;
        }

        // This runs after the name text is set, so the tag follows the name's width. For example,
        // a name at x 10 with width 120 and a tag 30 wide puts the tag at 10 + 120 + 20 = 150.
        float nameWidth = ul_Name.width;
        us_Tag.transform.localPosition = new Vector3(ul_Name.transform.localPosition.x + nameWidth + us_Tag.width * 2 / 3f, us_Tag.transform.localPosition.y, us_Tag.transform.localPosition.z);

        Remarks remark = Singleton<FriendMgr>.Instance.GetRemarkByPlayerID(RoleInfo.role_id);
        if (remark != null)
        {
            // A tag id of 0 means no tag, so the tag sprite is hidden.
            if (remark.tag_id != 0)
            {
                us_Tag.gameObject.SetActive(true);

                CFG_RemarkTag tagConf = Singleton<ConfTagColor>.Instance.GetRemarkTag((RemarkTagType)remark.tag_id);
                if (tagConf != null)
                {
                    // Config colours are 0–255 and Unity colours are 0–1. For example, 255,128,0
                    // becomes 1, about 0.502, 0, with alpha left at 1.
                    us_Tag.color = new Color(tagConf.m_R / 255f, tagConf.m_G / 255f, tagConf.m_B / 255f);
                }
            }
            else
            {
                us_Tag.gameObject.SetActive(false);
            }
        }
        else
        {
            us_Tag.gameObject.SetActive(false);
        }

        // Rows start with the operation buttons hidden and the last-login time shown.
        // FounderAdminShow or ManagerAdminShow turns the buttons on.
        goOperation.SetActive(false);
        goTimeText.SetActive(true);

        if (Portrait)
        {
            Portrait.SetPortrait(_roleInfo.icon_id, true);
        }

        System.DateTime loginTime = ServerTime.Instance.GetDateTimeByTime32(_roleInfo.last_login_t);
        System.DateTime curTime = ServerTime.Instance.GetDateTimeByTime32(ServerTime.Instance.CurServerTime);

        // A login today shows the clock time, and a login the day before in the same month shows
        // "yesterday". Other logins this year show month and day, and logins in other years show
        // the full date.
        string timeText = string.Empty;
        if (loginTime.Year == curTime.Year)
        {
            if (loginTime.Month == curTime.Month)
            {
                if (loginTime.Day == curTime.Day)
                {
                    timeText = string.Format(StringUtility.Localize(30030088, "{0:HH:mm}"), loginTime);
                }
                else if (loginTime.Day + 1 == curTime.Day)
                {
                    timeText = string.Format(StringUtility.Localize(30030091, "昨天"));
                }
                else
                {
                    timeText = string.Format(StringUtility.Localize(30030089, "{0:MM月dd日}"), loginTime);
                }
            }
            else
            {
                timeText = string.Format(StringUtility.Localize(30030089, "{0:MM月dd日}"), loginTime);
            }
        }
        else
        {
            timeText = string.Format(StringUtility.Localize(30030090, "{0:yyyy年MM月dd日}"), loginTime);
        }

        if (goTimeText)
        {
            // If the login time is 0 or less, the label stays empty even though a text was built.
            goTimeText.GetComponent<UILabel>().text = _roleInfo.last_login_t > 0 ? timeText : string.Empty;
        }

        if (goAdminTag)
        {
            // Only Member, Admin and Founder change the badge. Any other value leaves it as it
            // was.
            if (_roleInfo.character == MemberCharacter.Member)
            {
                goAdminTag.SetActive(false);
            }
            else if (_roleInfo.character == MemberCharacter.Admin)
            {
                goAdminTag.SetActive(true);
                goAdminTag.GetComponent<UISprite>().spriteName = "administrator";
            }
            else if (_roleInfo.character == MemberCharacter.Founder)
            {
                goAdminTag.SetActive(true);
                goAdminTag.GetComponent<UISprite>().spriteName = "creator";
            }
        }

        if (RoleInfo.character == MemberCharacter.Member)
        {
            Quaternion rotation = goUpDownUs.transform.localRotation;
            rotation.z = 0f;
            goUpDownUs.transform.localRotation = rotation;
        }
        else if (RoleInfo.character == MemberCharacter.Admin)
        {
            Quaternion rotation = goUpDownUs.transform.localRotation;
            rotation.z = -180f;
            goUpDownUs.transform.localRotation = rotation;
        }
    }

    /// <summary>
    /// Updates the badge and the promote/demote arrow after a role change. Only Member and Admin
    /// are handled, so any other value changes nothing.
    /// </summary>
    public void ShowAdminTag(MemberCharacter character)
    {
        if (character == MemberCharacter.Member)
        {
            goAdminTag.SetActive(false);

            Quaternion rotation = goUpDownUs.transform.localRotation;
            rotation.z = 0f;
            goUpDownUs.transform.localRotation = rotation;
        }
        else if (character == MemberCharacter.Admin)
        {
            goAdminTag.SetActive(true);
            goAdminTag.GetComponent<UISprite>().spriteName = "administrator";

            Quaternion rotation = goUpDownUs.transform.localRotation;
            rotation.z = -180f;
            goUpDownUs.transform.localRotation = rotation;
        }
    }

    /// <summary>
    /// 成员信息按钮
    /// </summary>
    public void btnMemberInfo()
    {
        // The member is stored in shared state before the form opens, so anything the form reads
        // from ClubUtility already holds this row's member.
        ClubUtility.SelectClubRoleInfo = RoleInfo;

        UIMember_info tInfo = UIFormManager.OpenForm<UIMember_info>(UILayerType.LATER_UP, UIForm.ShowHideDirection.right_in, UIForm.ShowHideDirection.none, UIAnchorType.CENTER, true);
        if (tInfo)
        {
            tInfo._Show(1);
        }
    }

    /// <summary>
    /// In the founder's view the founder's own row has no buttons. Every other row gets
    /// promote/demote and kick.
    /// </summary>
    public void FounderAdminShow()
    {
        if (RoleInfo.character == MemberCharacter.Founder)
        {
            goUpDownUs.SetActive(false);
            goKickUs.SetActive(false);
        }
        else
        {
            goUpDownUs.SetActive(true);
            goKickUs.SetActive(true);

            if (RoleInfo.character == MemberCharacter.Member)
            {
                Quaternion rotation = goUpDownUs.transform.localRotation;
                rotation.z = 0f;
                goUpDownUs.transform.localRotation = rotation;
            }
            else if (RoleInfo.character == MemberCharacter.Admin)
            {
                Quaternion rotation = goUpDownUs.transform.localRotation;
                rotation.z = -180f;
                goUpDownUs.transform.localRotation = rotation;
            }
        }
    }

    /// <summary>
    /// In an admin's view, founders and admins have no buttons. Plain members can only be kicked,
    /// never promoted.
    /// </summary>
    public void ManagerAdminShow()
    {
        if (RoleInfo.character == MemberCharacter.Founder || RoleInfo.character == MemberCharacter.Admin)
        {
            goUpDownUs.SetActive(false);
            goKickUs.SetActive(false);
        }
        else
        {
            goUpDownUs.SetActive(false);
            goKickUs.SetActive(true);
        }
    }

    /// <summary>
    /// 升降管理员按钮
    /// </summary>
    public void btnUp_Down()
    {
        // Admins are sent with flag 1 and plain members with flag 0. Other roles send nothing.
        if (RoleInfo.character == MemberCharacter.Admin)
        {
            ClubProtocol.SendAdvancementClubMem(ClubUtility.SelectClubID, 1, RoleInfo.role_id);
        }
        else if (RoleInfo.character == MemberCharacter.Member)
        {
            // Admins are counted from the local member list and checked against the level cap
            // m_C2_A. For example, with a cap of 3 and 3 admins, a message is shown and nothing is
            // sent.
            int adminCount = 0;
            foreach (KeyValuePair<int, RoleInfoInClub> member in ClubManager.Instance.GetClubMemberList(ClubUtility.SelectClubID))
            {
                if (member.Value.character == MemberCharacter.Admin)
                {
                    adminCount++;
                }
            }

            ClubBaseInfo curClub = ClubManager.Instance.GetCurClubInfo(ClubUtility.SelectClubID);
            // If the club or its level config is missing, no request is sent and no message is
            // shown.
            if (curClub != null)
            {
                CFG_Shop clubLvl = Singleton<ConfStore>.Instance.GetClubLevelItem(curClub.club_lvl);
                if (clubLvl != null)
                {
                    if (adminCount >= clubLvl.m_C2_A)
                    {
                        UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"), string.Format(StringUtility.Localize(30030101, "当前俱乐部等级最大拥有{0}位管理员"), clubLvl.m_C2_A));
                    }
                    else
                    {
                        ClubProtocol.SendAdvancementClubMem(ClubUtility.SelectClubID, 0, RoleInfo.role_id);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 踢出成员按钮
    /// </summary>
    public void btnKick()
    {
        // A member cannot be kicked while they are the builder of any running room in the discover
        // list.
        foreach (KeyValuePair<int, Discover_Runing> room in ClubManager.Instance.GetDiscoverRunList())
        {
            if (RoleInfo.role_id == room.Value.builder_id)
            {
                UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"), StringUtility.Localize(30030150, "该成员创建了房间，暂时不能将其移除"));
                return;
            }
        }

        // The message box calls OnKick on this gameObject by name, so renaming OnKick breaks the
        // confirmation.
        UIMessageBox.ShowMessage(StringUtility.Localize(20000020, "提示"), string.Format(StringUtility.Localize(30030079, "是否确定将{0}踢出俱乐部？"), RoleInfo.role_name), gameObject, "OnKick");
    }

    public void OnKick(UIMessageBox.Message msg)
    {
        if (msg.result == UIMessageBox.eResult.ok)
        {
            // The row is removed locally right after sending, without waiting for a reply. It is
            // also removed from search results when a search is active.
            ClubProtocol.SendKickCLub(ClubUtility.GetClubID(), RoleInfo.role_id);

            UIClub_Member tMember = GameObject.FindObjectOfType<UIClub_Member>();
            if (tMember)
            {
                tMember.DelMember(RoleInfo);

                if (tMember.isInSearchState)
                {
                    tMember.DelSearchMember(RoleInfo);
                }
            }
        }
    }
}
