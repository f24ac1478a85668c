using System;
using System.Collections.Generic;
using System.Collections;

using UnityEngine;

public class UILobby : UIForm, ClubManager.Listener, PlayerMain.Listener
{
    /// <summary>
    /// One lobby tab: its panel, its button and its label. The fields are object references, so
    /// changes made through a copy in foreach still reach the scene objects.
    /// </summary>
    public struct MainMenuItem
    {
        public ChooseType Type;
        public GameObject Panel;
        public GameObject Button;
        public UILabel lbDis;

        public MainMenuItem(ChooseType Type, GameObject Panel, GameObject Button, UILabel lable)
        {
            this.Type = Type;
            this.Panel = Panel;
            this.Button = Button;
            this.lbDis = lable;
        }
    }

    /// <summary>
    /// Highlight color for the selected tab label, RGB (24, 161, 197) on a 0-255 scale.
    /// </summary>
    private Color lbChooseColor = new Color(24f / 255, 161 / 255f, 197 / 255f);
    /// <summary>
    /// Seconds between notice downloads: 600 s is ten minutes.
    /// </summary>
    private float GameNoticeInterval = 600f;
    private string strRoomid = string.Empty;
    private List<MainMenuItem> arrMenu = new List<MainMenuItem>();

    #region ChooseType
    private ChooseType eCurrentChoose = ChooseType.None;
    public enum ChooseType
    {
        None = 0,
        NOTICE = 1,
        FAST = 2,   // 快速
        FIND = 3,   // 发现
        CLUB = 4,   // 俱乐部
        MINE = 5,   // 我的
    }
    #endregion

    #region  ***MenuUI***
    public GameObject goFast;
    public GameObject goClub;
    public GameObject goFind;
    public GameObject goMine;
    public GameObject goFrends;
    public GameObject goNotice;

    public GameObject btnFast;
    public GameObject btnClub;
    public GameObject btnFind;
    public GameObject btnMine;
    public GameObject btnNotice;


    public UILabel lbFast;
    public UILabel lbClub;
    public UILabel lbFind;
    public UILabel lbMine;
    public UILabel lbNote;
    #endregion

    //Club
    public GameObject goClub_None;
    public GameObject goClub_Have;

    //Find
    public GameObject goFind_News;
    public UILabel ul_Find_News_Num;

    public GameObject goClub_News;
    public UILabel ul_Club_News_Num;

    //M
    public GameObject goMe_Sub;

    //Mine_News
    public GameObject goMine_News;
    public UILabel ul_Mine_News_Num;

    //退出相关
    public GameObject goExit;
    public UIInput ipRoomID;

    public UILobby.ChooseType GetCurrentLobbyChoose()
    {
        return this.eCurrentChoose;
    }

    #region override
    void Start()
    {

        this.arrMenu.Clear();
        // Tabs are found by Type, not by list position.
        this.arrMenu.Add(new MainMenuItem(ChooseType.NOTICE, this.goNotice, this.btnNotice, this.lbNote));
        this.arrMenu.Add(new MainMenuItem(ChooseType.FAST, this.goFast, this.btnFast, this.lbFast));
        this.arrMenu.Add(new MainMenuItem(ChooseType.FIND, this.goFind, this.btnFind, this.lbFind));
        this.arrMenu.Add(new MainMenuItem(ChooseType.CLUB, this.goClub, this.btnClub, this.lbClub));
        this.arrMenu.Add(new MainMenuItem(ChooseType.MINE, this.goMine, this.btnMine, this.lbMine));

        // The lobby opens on the Find tab.
        _ReShowLobbyUI(ChooseType.FIND);

        // A zero delay fetches notices at once, then every GameNoticeInterval seconds.
        InvokeRepeating("TimingGetGameNotice", 0.0f, GameNoticeInterval); // 现在游戏要求十分钟刷新一次GameNoticeInterval


        goExit.SetActive(false);
    }
    protected override void _OnShow()
    {
        base._OnShow();
        ipRoomID.value = string.Empty;
        UpdateNews();
        UpdateMineNews();
        UpdateFindNews();
        // Listeners are added on every show and removed in _OnHide, so each show must be paired
        // with a hide.
        Singleton<PlayerMain>.Instance.AddListener(this);
        ClubManager.Instance.AddListener(this);
        UIFind.s_nLastRefeash = 0;
    }

    protected override void _OnHide()
    {
        base._OnHide();
        Singleton<PlayerMain>.Instance.RemoveListener(this);
        ClubManager.Instance.RemoveListener(this);
    }

    public void Update()
    {
        // Only the Android back key opens or closes the exit dialog.
        if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
        {
            if (!goExit.activeInHierarchy)
            {
                goExit.SetActive(true);
            }
            else
            {
                goExit.SetActive(false);
            }
        }
    }

    public void btnQuitSure()
    {
        Application.Quit();
    }

    public void btnQuitCancel()
    {
        goExit.SetActive(false);
    }

    public override void OnClose()
    {
        base.OnClose();
    }

    #endregion

    #region 游戏顶部通知，每十分钟拉取一次    
    private void TimingGetGameNotice()
    {
        // The repeating invoke keeps firing while the lobby is hidden; downloads happen only while
        // it is active.
        if (gameObject.activeInHierarchy)
        {
            StartCoroutine(DownloadGameNoticeList());
        }
    }

    IEnumerator DownloadGameNoticeList()
    {
        WWW wwwList = new WWW(TagDef.GetUrlNoticeConfig());
        yield return wwwList;
        // On a failed download the notice list is left as it was.
        if (string.IsNullOrEmpty(wwwList.error))
        {
            Singleton<NoticeManager>.Instance.LoadNoticeList(wwwList.text);
        }
    }
    #endregion

    #region 游戏按钮按下    
    public void OnClickJoinGame()
    {
        strRoomid = this.ipRoomID.value;

        // Only a six-character room number is sent; anything else shows an alert and stops.
        if (strRoomid.Length != 6)
        {
            UIMessageBox.ShowMessageOk(
                StringUtility.Localize((int)SD_LanguageCode.LC_LOBBY_ALERT, "提示"),
                StringUtility.Localize((int)SD_LanguageCode.LC_LOBBY_SIX_DIGIT, "请输入正确的6位房间号")
                );
            return;
        }

        GameProtocol.EnterRoom_Req enterRoomReq = new GameProtocol.EnterRoom_Req();

        int invitation_code = -1;
        // If the text is not numeric, TryParse sets the code to 0, not -1.
        Int32.TryParse(strRoomid, out invitation_code);

        enterRoomReq.invitation_code = invitation_code;
        // The wait block stays up for at most 8 seconds if no reply arrives.
        UIWaitBlock.ShowUI(StringUtility.Localize((int)SD_LanguageCode.LC_LOBBY_TIP_JOINING, "加入房间..."), 8.0f);
        NetUtility.Send(enterRoomReq);
    }
    #endregion

    #region 显示
    //跳转到X界面
    public void _ReShowLobbyUI(ChooseType type)
    {
        eCurrentChoose = type;
        bool bShow = false;
        foreach (MainMenuItem i in this.arrMenu)
        {
            // Items with a missing panel, button or label are skipped, not treated as errors.
            if (i.Panel == null || i.Button == null || i.lbDis == null) continue;
            bShow = (type == i.Type);
            i.Panel.SetActive(bShow);
            i.Button.gameObject.SetActive(bShow);
            i.lbDis.color = bShow ? lbChooseColor : Color.gray;
        }

        //刷新UI
        switch (type)
        {
            case ChooseType.None:
                break;
            case ChooseType.FAST:
                InitFastInfo();
                break;
            case ChooseType.FIND:
                InitFindInfo();
                break;
            case ChooseType.MINE:
                InitMeInfo();
                break;
            case ChooseType.CLUB:
                InitClubInfo(ClubManager.Instance.curLobbyClubType);
                break;
            default:
                break;
        }
    }
    //左右切换
    public void _ReShowLobbyUI(int type)
    {
        // type is a step such as +1 or -1. The result must stay within NOTICE (1) to MINE (5), so
        // a swipe never lands on None.
        if ((int)eCurrentChoose + type < 1 || (int)eCurrentChoose + type > 5)
            return;

        foreach (MainMenuItem i in this.arrMenu)
        {
            // A swipe is ignored while any tab panel is still animating, so two transitions never
            // overlap.
            if (i.Panel.GetComponent<Animation>().isPlaying) return;
        }

        // The old tab is kept so that it can play its slide-out animation.
        ChooseType current = eCurrentChoose;
        eCurrentChoose = (ChooseType)((int)eCurrentChoose + type);

        foreach (MainMenuItem i in this.arrMenu)
        {
            if (i.Panel == null || i.Button == null || i.lbDis == null) continue;
            if (eCurrentChoose == i.Type)
            {
                ShowItem(i, type);
            }
            else if (current == i.Type)
            {
                // Runs as a coroutine so the old panel stays visible during its out animation.
                StartCoroutine(HideItem(i, type));
            }
            else
            {
                i.Panel.SetActive(false);
                i.Button.gameObject.SetActive(false);
                i.lbDis.color = Color.grey;
            }
        }
        switch (eCurrentChoose)
        {
            case ChooseType.None:
                break;
            case ChooseType.FAST:
                InitFastInfo();
                break;
            case ChooseType.FIND:
                InitFindInfo();
                break;
            case ChooseType.MINE:
                InitMeInfo();
                break;
            case ChooseType.CLUB:
                InitClubInfo(ClubManager.Instance.curLobbyClubType);
                break;
            default:
                break;
        }
    }

    //显示界面
    public void ShowItem(MainMenuItem Item, int type)
    {
        Item.Panel.SetActive(true);
        Item.Button.gameObject.SetActive(true);
        Item.lbDis.color = lbChooseColor;

        if (Item.Panel.GetComponent<Animation>() && Item.Panel.GetComponent<Animation>().enabled)
        {
            Item.Panel.GetComponent<Animation>().Rewind();
            // +1 slides the new panel in from the right, -1 from the left. Other values show it
            // without animation.
            if (type == 1)
            {
                Item.Panel.GetComponent<Animation>().Play("UIRollInR_In");
            }
            else if (type == -1)
            {
                Item.Panel.GetComponent<Animation>().Play("UIRollInL_In");
            }
        }
    }

    //隐藏界面
    private IEnumerator HideItem(MainMenuItem Item, int type)
    {
        // The outgoing panel is re-activated and kept highlighted so that its out animation can be
        // seen.
        Item.Panel.SetActive(true);
        Item.Button.gameObject.SetActive(true);
        Item.lbDis.color = lbChooseColor;

        if (Item.Panel.GetComponent<Animation>() && Item.Panel.GetComponent<Animation>().enabled)
        {
            Item.Panel.GetComponent<Animation>().Rewind();
            if (type == 1)
            {
                Item.Panel.GetComponent<Animation>().Play("UIRollInL_Out");
            }
            else if (type == -1)
            {
                Item.Panel.GetComponent<Animation>().Play("UIRollInR_Out");
            }
            // The 0.4 s wait happens only when an animation was played. Otherwise the panel is
            // hidden at once.
            yield return new WaitForSeconds(0.4f);
        }
        Item.Panel.SetActive(false);
        Item.Button.gameObject.SetActive(false);
        Item.lbDis.color = Color.grey;
    }

    #region Button Created
    public void OnClickCreateGame()
    {
        UIFormManager.OpenForm<UIFastPoker>(UILayerType.LATER_UP, ShowHideDirection.right_in, ShowHideDirection.none, UIAnchorType.CENTER);
    }
    #endregion

    #region  Frends消息

    public void OnClickFrends()
    {
        _ReShowLobbyUI(ChooseType.NOTICE);
    }
    public void OnClikFast()
    {
        _ReShowLobbyUI(ChooseType.FAST);
    }
    //我的
    public void OnClickMe()
    {
        _ReShowLobbyUI(ChooseType.MINE);
    }
    //俱乐部点击
    public void OnClickClub()
    {
        bool IsClubOpen = ClientSwitchUtility.GetSwitch(GameProtocol.ClientSwitchType.CS_CLUB);
        if (!IsClubOpen)
        {
            UIMessageBox.ShowMessageOk(string.Empty,
                StringUtility.Localize((int)SD_LanguageCode.LC_GAMELOBBY_CLUB_NOOPEN, "俱乐部正在维护中，请稍后..."));
            return;
        }

        // The club type must be set before _ReShowLobbyUI so InitClubInfo picks the right panel.
        // The count comes from the cached list, which can be stale until the new list arrives.
        ClubManager.Instance.curLobbyClubType
            = ClubManager.Instance.GetClubList().Count == 0 ?
                ClubManager.Lobby_ClubType.Club_None : ClubManager.Lobby_ClubType.Club_Have;

        _ReShowLobbyUI(ChooseType.CLUB);

        // Ticks are 100 ns, so 5 * 1000 * 10000 = 50,000,000 ticks = 5 s. The club list is
        // requested at most once every five seconds.
        if (System.DateTime.Now.Ticks > (ClubManager.Instance.s_nLastRefeash + 5 * 1000 * 10000))
        {
            // The flag is cleared before the request is sent.
            ClubManager.Instance.isSwitchUI_GetClubList = false;
            ClubProtocol.SendGetClubList();
            ClubManager.Instance.s_nLastRefeash = DateTime.Now.Ticks;
        }
    }
    //发现
    public void OnClickFind()
    {
        _ReShowLobbyUI(ChooseType.FIND);
    }
    #endregion
    //快速
    private void InitFastInfo()
    {
        ipRoomID.value = string.Empty;
    }
    //发现
    private void InitFindInfo()
    {
    }
    //俱乐部
    public void InitClubInfo(ClubManager.Lobby_ClubType curType = ClubManager.Lobby_ClubType.Club_None)
    {
        if (curType == ClubManager.Lobby_ClubType.Club_None)
        {
            goClub_None.SetActive(true);
            goClub_Have.SetActive(false);
        }
        else if (curType == ClubManager.Lobby_ClubType.Club_Have)
        {
            goClub_None.SetActive(false);
            goClub_Have.SetActive(true);
            if (goClub_Have)
                goClub_Have.GetComponent<UIClub_Have>()._Show();
        }
    }
    //我的
    private void InitMeInfo()
    {
        goMe_Sub.SetActive(true);
        if (goMe_Sub)
            goMe_Sub.GetComponent<UISubMe>()._Show();
    }

    //刷初俱乐部消息
    public void UpdateNews()
    {
        int club_msg_num = 0;
        // Admin and chat messages across all clubs are counted together.
        foreach (KeyValuePair<int, NewsMsg> pair in ClubManager.Instance.GetClubNewsList())
        {
            club_msg_num += pair.Value.Admin_num;
            club_msg_num += pair.Value.chat_num;
        }
        if (club_msg_num > 0)
        {
            goClub_News.SetActive(true);
            // Counts above 99 are shown as ".." to fit the badge.
            ul_Club_News_Num.text = (club_msg_num > 99 ? ".." : club_msg_num.ToString());
        }
        else
        {
            goClub_News.SetActive(false);
        }
    }
    public void UpdateMineNews()
    {
        int new_msg_num = 0;
        new_msg_num += MeManager.Instance.GetMineNews().Admin_num;
        if (new_msg_num > 0)
        {
            goMine_News.SetActive(true);
            ul_Mine_News_Num.text = (new_msg_num > 99 ? ".." : new_msg_num.ToString());
        }
        else
        {
            goMine_News.SetActive(false);
        }
    }
    public void UpdateFindNews()
    {
        RushTaskInfo();
    }
    public void OnAddClubItemObject(int club_id)
    {
        if (goClub_Have)
            goClub_Have.GetComponent<UIClub_Have>().AddClubItemObject(club_id);
    }
    public void OnRemoveClubItemObject(int club_id)
    {
        if (goClub_Have)
            goClub_Have.GetComponent<UIClub_Have>().RemoveClubItemObject(club_id);
    }
    public void OnAddApplyerInfoObject(ApplyerInfo applyInfo)
    {
    }
    public void ModifyClubInfo(GameProtocol.ClubBaseInfo club_info)
    {
    }
    public void BroadcastAdminChange()
    {
    }
    public void BroadcastMemberChange(int club_id)
    {
    }
    public void AdvancementClubMem(GameProtocol.AdvancementClubMem res)
    {
    }
    public void UpdateClubGames(int club_id)
    {
    }
    public void OnGetRoomOption(int iSmallBuy)
    {
    }
    public void OnTaskChange()
    {
        RushTaskInfo();
    }
    private void RushTaskInfo()
    {
        int OngoingNum = Singleton<PlayerMain>.Instance.GetDoingTaskNum;
        // New notes and ongoing tasks are added together for the Find badge.
        int num = Singleton<PlayerMain>.Instance.GetisHaveNewNote() + OngoingNum;
        if (num > 0)
        {
            goFind_News.SetActive(true);
            ul_Find_News_Num.gameObject.SetActive(true);
            if (OngoingNum == 0)
                OngoingNum++;
            ul_Find_News_Num.text = num.ToString();
        }
        else
        {
            goFind_News.SetActive(false);
            ul_Find_News_Num.gameObject.SetActive(false);
        }
    }

    public void OnMoneyChange()
    {
        if (this.goMe_Sub)
            this.goMe_Sub.GetComponent<UISubMe>().UpdateMoney();
    }
    #endregion
}
