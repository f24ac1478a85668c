using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using GameProtocol;

/// <summary>
/// Club settings page. The current player's role (founder or not) decides which controls are
/// enabled and whether the bottom button reads exit or dissolve.
/// </summary>
public class UIClub_Admin : MonoBehaviour
{
    public GameObject Target;

    public GameObject goAminNewsUs;
    public GameObject goAminNewsNum;

    public GameObject Star;
    public GameObject Icon;
    public UILabel ClubName;
    public UILabel ClubName1;
    public UILabel ClubID;
    public UILabel ClubArea;
    public UILabel ClubStar;
    public UILabel ExpireDate;
    public UILabel ClubMember;
    public UILabel ClubCreateTime;
    public UILabel ClubAbout;
    public UILabel ClubExit_Diss;

    public GameObject goMsg;
    public GameObject goCard;
    public GameObject goStar;
    public GameObject goMsgSwitch;
    public GameObject goSwitch;
    public GameObject goHistory;
    public UISprite us_On;
    public UISprite us_Off;

    public UIToggle tgCheckMsg;
    public UIToggle tgCheckSwitch;
    public UITable table;

    public UIPortraitComponent Portrait;
    private GameObject[] StarGameObj;

    void OnEnable()
    {
    }

    public void OnDisable()
    {
        // Resets the club icon whenever the page is hidden, so the next club shown starts from the
        // default portrait.
        if (Portrait != null)
            Portrait.setDefault();
    }

    public void _Show()
    {
        if (Portrait != null)
            Portrait.SetPortrait(ClubUtility.GetClubIcon(), true);

        UpdateDataShow();
        UpdateNewsNum();
    }

    void Update()
    {
        // The Android back key closes this page only when no share window is open.
        if(Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
        {
            if(!UIShare.IsOpened())
                btnBack();
        }
        // Polled every frame. Clearing isGesture before going back makes one gesture trigger a
        // single back.
        UISystem us = GameObject.FindObjectOfType<UISystem>();
        if (us != null && us.isGesture == true)
        {
            us.isGesture = false;
            btnBack();
        }
    }

    //更新界面显示
    public void UpdateDataShow()
    {
        // If the selected club's info is not cached yet, nothing on the page is refreshed and old
        // values stay visible.
        if(ClubManager.Instance.GetCurClubInfo(ClubUtility.SelectClubID)== null)
        {
            return;
        }
        us_On.gameObject.SetActive(true);
        us_Off.gameObject.SetActive(true);

        //俱乐部等级
        if (StarGameObj != null)
        {
            for (int i = 0; i < StarGameObj.Length; i++)
            {
                GameObject.Destroy(StarGameObj[i]);
            }
            StarGameObj = null;
        }

        GameObject obj = GameObject.Find("GameFramework");
        UIAnim sr = obj.GetComponent<UIAnim>();
        if (sr != null)
        {
            StarGameObj = sr.CreateMoreObj(Star, Star.transform.parent.gameObject, ClubManager.Instance.ClubLvlChange(ClubUtility.GetClubLvl()), false, 5, 0);
        }
        // The clickable area of the star row grows with the star count: a 30-wide sprite and 3
        // stars give (30 + 5) * 3 = 105.
        BoxCollider cd = Star.transform.parent.gameObject.GetComponent<BoxCollider>();
        if (cd != null)
        {
            Vector3 size = cd.size;
            size.x = (Star.GetComponent<UISprite>().width + 5)
                * ClubManager.Instance.ClubLvlChange(ClubUtility.GetClubLvl());
            cd.size = size;
        }

        ClubName.text = ClubUtility.GetClubName();
        ClubName1.text = ClubUtility.GetClubName();
        ClubID.text = string.Format("ID：{0}", ClubUtility.GetClubID());
        ClubArea.text = Singleton<ConfCity>.Instance.GetCityName(ClubUtility.GetClubArea());
        ClubStar.text = Singleton<ConfStore>.Instance.GetClubLevelItem(ClubUtility.GetClubLvl()).m_Name;
        DateTime expireDate = Singleton<ServerTime>.Instance.GetDateTimeByTime32(ClubUtility.GetClubExpire_date());
        string s = string.Format(StringUtility.Localize(30030015, "有效期至：{0:yyyy/MM/dd}"), expireDate);
        // An expiry of -1 shows no date at all. The formatted string is built anyway and then
        // discarded.
        ExpireDate.text = ClubUtility.GetClubExpire_date() == -1 ? string.Empty : s;
        ClubMember.text = string.Format(StringUtility.Localize(30030016, "俱乐部成员：{0}/{1}"),
            ClubManager.Instance.GetClubMemberNum(ClubUtility.SelectClubID),
            Singleton<ConfStore>.Instance.GetClubLevelItem(ClubUtility.GetClubLvl()).m_C1_A);
        DateTime createTime = Singleton<ServerTime>.Instance.GetDateTimeByTime32(ClubUtility.GetClubCreateTime());
        string st = string.Format(StringUtility.Localize(30030017, "创建于{0:yyyy年MM月dd日}"), createTime);
        ClubCreateTime.text = st;
        ClubAbout.text = ClubUtility.GetClubIntro();

        
        // Without a stored entry for this club, the message toggle keeps whatever value it last
        // had.
        if(ClubManager.Instance.Club_MsgSwitch.ContainsKey(ClubUtility.SelectClubID))
        {
            tgCheckMsg.value = (ClubManager.Instance.Club_MsgSwitch[ClubUtility.SelectClubID] == 1);
        }
        ClubBaseInfo cb = ClubManager.Instance.GetCurClubInfo(ClubUtility.SelectClubID);
        if(cb != null)
        {
            tgCheckSwitch.value = (cb.create_switch == 1);
        }

        //退出 || 解散 设置
        if (AvatarUtility.GetPlayerID() != ClubUtility.GetClubFounderID())
        {
            Star.transform.parent.GetComponent<UIButton>().isEnabled = false;
            Icon.GetComponent<UIButton>().isEnabled = false;
            goMsg.SetActive(false);
            goCard.SetActive(false);
            goStar.SetActive(false);
            goSwitch.GetComponent<BoxCollider>().enabled = false;
            us_Off.color = Color.gray;
            // us_On is recoloured only while fully visible, so a hidden "on" sprite keeps its
            // colour.
            if(us_On.alpha == 1.0f)
                us_On.color = Color.gray;
            ClubExit_Diss.text = StringUtility.Localize(30030012, "退出");
        }
        else
        {
            Star.transform.parent.GetComponent<UIButton>().isEnabled = true;
            Icon.GetComponent<UIButton>().isEnabled = true;
            goMsg.SetActive(true);
            goCard.SetActive(true);
            goStar.SetActive(true);
            goSwitch.GetComponent<BoxCollider>().enabled = true;
            us_Off.color = Color.white;
            if (us_On.alpha == 1.0f)
                us_On.color = Color.white;
            ClubExit_Diss.text = StringUtility.Localize(30030013, "解散");
        }

        // History is shown to admins and the founder only. If the player's member record is
        // missing, the button keeps its previous state.
        RoleInfoInClub rfic = ClubManager.Instance.GetClubMember(ClubUtility.SelectClubID, AvatarUtility.GetPlayerID());
        if (rfic != null)
        {
            if (rfic.character == MemberCharacter.MC_Admin
                || rfic.character == MemberCharacter.MC_Founder)
            {
                goHistory.SetActive(true);
            }
            else
            {
                goHistory.SetActive(false);
            }
        }

        if (table != null)
        {
            // Runs after the SetActive calls above, so the table closes the gaps left by hidden
            // rows.
            table.Reposition();
        }
    }

    //修改显示
    public void ModifyClubInfo(ClubBaseInfo club_info)
    {
        // Applies an edit result to the page. Only name, area, intro, icon and the create switch
        // change; stars, members and dates stay as they are.
        if (club_info == null)
        {
            return;
        }

        ClubName.text = club_info.club_name;
        ClubName1.text = club_info.club_name;
        ClubArea.text = Singleton<ConfCity>.Instance.GetCityName(club_info.club_city);
        ClubAbout.text = club_info.intro;
        if (Portrait != null)
        {
            Portrait.SetPortrait(ClubUtility.GetClubIcon(), true);
        }

        if (tgCheckSwitch != null)
        {
            tgCheckSwitch.value = (club_info.create_switch == 1);
        }
    }

    public void UpdateNewsNum()
    {
        // The badge is updated only while the admin page is the active club view.
        if (ClubManager.Instance.CurClubType != UITypeEnum.Club_Admin)
        {
            return;
        }
        NewsMsg newMsg = ClubManager.Instance.GetClubNews(ClubUtility.SelectClubID);
        
        // With no news record for the club, the badge is left as it was.
        if (newMsg != null)
        {
            int num = newMsg.Admin_num;
            if (num > 0)
            {
                goAminNewsUs.SetActive(true);
                goAminNewsNum.SetActive(true);
                // Counts above 99 show ".." so the badge text stays at most two characters.
                goAminNewsNum.GetComponent<UILabel>().text = num > 99 ? ".." : num.ToString();
            }
            else
            {
                goAminNewsUs.SetActive(false);
                goAminNewsNum.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 跳转申请列表
    /// </summary>
    public void btnGoApply()
    {
        UIClub a = Target.GetComponent<UIClub>();
        if (a != null)
        {
            a._ReShowClubUI(UITypeEnum.Club_Apply);
        }

        if (Portrait != null)
            Portrait.setDefault();
    }

    /// <summary>
    ///  点击标准升级
    /// </summary>
    public void btnGoStar()
    {
        UIClub a = Target.GetComponent<UIClub>();
        if (a != null)
        {
            a._ReShowClubUI(UITypeEnum.Club_Star);
        }

        if (Portrait != null)
            Portrait.setDefault();
    }

    /// <summary>
    /// 点击图标
    /// </summary>
    public void btnGoIcon()
    {
        btnGoInfoEdit();
    }

    /// <summary>
    /// 跳转信息修改
    /// </summary>
    public void btnGoInfoEdit()
    {
        ClubBaseInfo cbi = ClubManager.Instance.GetCurClubInfo(ClubUtility.SelectClubID);
        if (cbi != null)
        {
            // The club's current city is preselected before the edit page opens, so it starts from
            // the stored value.
            CityMgr.SelectCity = Singleton<ConfCity>.Instance.GetCityItem(cbi.club_city);
        }
        UIClub a = Target.GetComponent<UIClub>();
        if (a != null)
        {
            a._ReShowClubUI(UITypeEnum.Club_info);
        }
        // The edit page's _Show runs after _ReShowClubUI has switched views.
        if (a != null && a.uiClub_info != null)
        {
            a.uiClub_info.GetComponent<UIClub_InfoEdit>()._Show();
        }

        if (Portrait != null)
            Portrait.setDefault();
    }

    /// <summary>
    /// 跳转成员管理
    /// </summary>
    public void btnGoMember()
    {
        UIClub a = Target.GetComponent<UIClub>();
        if (a != null)
        {
            a._ReShowClubUI(UITypeEnum.Club_Member);
            if (a.uiClub_Member != null)
            {
                UIClub_Member tCMember = a.uiClub_Member.GetComponent<UIClub_Member>();
                if (tCMember != null)
                {
                    // _Show runs before InitListShow so the member page is set up before its list
                    // is filled.
                    tCMember._Show();
                    tCMember.InitListShow();
                }
            }
        }

        if (Portrait != null)
            Portrait.setDefault();
    }

    /// <summary>
    /// 计录
    /// </summary>
    public void btnHistory()
    {
        // Set before opening the form so the history is reloaded rather than shown from its last
        // contents.
        UIClubHistory.m_bForceRefeash = true;
        UIClubHistory clubHistoryForm = UIFormManager.OpenForm<UIClubHistory>(UILayerType.LATER_UP, UIForm.ShowHideDirection.right_in);
        if(clubHistoryForm != null )
        {
            clubHistoryForm.InitHistoryUi();
        }
        
    }

    /// <summary>
    /// 清空俱乐部聊天记录
    /// </summary>
    public void btnCleanClubChat()
    {
        if (UIShare.IsOpened() == true)
            return;
        // The answer comes back to this gameObject through a method named "OnClean"; renaming that
        // method breaks the callback.
        UIMessageBox.ShowMessage(StringUtility.Localize(20000020, "提示"), string.Format(StringUtility.Localize(30030081, "是否确定清空{0}俱乐部聊天记录？"), ClubUtility.GetClubName()), gameObject, "OnClean");
    }

    public void OnClean(UIMessageBox.Message msg)
    {
        if (msg.result == UIMessageBox.eResult.ok)
        {
            ChatManager.Instance().CleanChat(ClubUtility.SelectClubID);
        }
    }

    /// <summary>
    /// 退出俱乐部
    /// </summary>
    public void btnExitClub()
    {
        if (UIShare.IsOpened() == true)
            return;
        // The founder dissolves instead of exiting. Dissolving is refused while the running-games
        // list is non-empty.
        if (AvatarUtility.GetPlayerID() == ClubUtility.GetClubFounderID())
        {
            if (ClubManager.Instance.GetDiscoverRunList().Count > 0)
            {
                string s = StringUtility.Localize(30030107, "有牌局进行中，不能解散俱乐部！");
                UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"), s, null);
            }
            else
            {
                UIDismissClub tUIClub = UIFormManager.OpenForm<UIDismissClub>(UILayerType.LATER_UP, UIForm.ShowHideDirection.right_in);
                if (tUIClub != null)
                    tUIClub.Init(ClubUtility.SelectClubID);
            }
        }
        else
        {
            // The answer arrives through the method named "OnExit".
            UIMessageBox.ShowMessage(StringUtility.Localize(20000020, "提示"), string.Format(StringUtility.Localize(30030009, "是否确定{0} {1} 俱乐部？"), StringUtility.Localize(30030012, "退出"),ClubUtility.GetClubName()),
            gameObject, "OnExit");
        }
    }

    public void OnExit(UIMessageBox.Message msg)
    {
        if (msg.result == UIMessageBox.eResult.ok)
        {
            ClubProtocol.SendExitClub(ClubUtility.SelectClubID, 0);
            if (Portrait != null)
                Portrait.setDefault();
        }
    }

    public void btnBack()
    {
        // Back is ignored while a message box, wait block, screenshot or share window is up.
        if (UIFormManager.IsActive<UIMessageBox>() || UIWaitBlock.IsShowed()
            || UICaptureScreenshot.IsShowed() || UIFormManager.IsActive<UIShare>())
            return;
        // The screenshot overlay is shown first. The view switch then waits for the end of the
        // frame, so it happens after the current frame has rendered.
        UICaptureScreenshot.ShowUI();
        StartCoroutine(LogicBack());
    }

    IEnumerator LogicBack()
    {
        yield return new WaitForEndOfFrame();
        UIClub mClub = Target.GetComponent<UIClub>();
        if (mClub != null)
        {
            mClub._ReShowClubUI(UITypeEnum.Club_chat);
        }

        if (Portrait != null)
            Portrait.setDefault();
    }

    public void OnCheckMsg()
    {
        // Only an existing entry is changed; a club with no entry is not added. The settings are
        // written either way.
        Dictionary<int, int> ClubMsgSwitch = ClubManager.Instance.Club_MsgSwitch;
        if(ClubMsgSwitch != null && ClubMsgSwitch.ContainsKey(ClubUtility.SelectClubID))
        {
            ClubMsgSwitch[ClubUtility.SelectClubID] = tgCheckMsg.value ? 1 : 0;
        }
        ClubManager.Instance.Club_MsgSwitch_Data_Write();
    }

    public void OnCheckSwitch()
    {
        ClubBaseInfo c = ClubManager.Instance.GetCurClubInfo(ClubUtility.SelectClubID);
        // A request goes out only when the value actually changed. The cached club info is updated
        // before sending, so the page shows the new value without waiting for a reply.
        if(c != null && c.create_switch != (tgCheckSwitch.value ? 1 : 0))
        {
            c.create_switch = tgCheckSwitch.value ? 1 : 0;
            ModifyClubInfo_Req req = new ModifyClubInfo_Req();
            req.club_id = ClubUtility.SelectClubID;
            req.create_switch = tgCheckSwitch.value ? 1 : 0;

            NetUtility.Send<ModifyClubInfo_Req>(req, -1, 10, string.Empty);
        }
    }

    public void btnShare()
    {
        // The share text uses the name currently displayed on the label together with the selected
        // club ID.
        string strContext = string.Format(StringUtility.Localize(50070016, "专业、安全的德州扑克，我在德友圈等着你！搜索俱乐部：{0}，ID:{1}，在俱乐部等着你！www.download.example（下载链接）"), ClubName.text, ClubUtility.SelectClubID);
        UIShare.OpenShareWnd(SHARE_TYPE.ST_TEXT, StringUtility.Localize(50070017, "德友圈"), strContext, null, null, "UIClub");
    }
}
