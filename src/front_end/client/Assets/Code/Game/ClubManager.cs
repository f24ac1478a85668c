using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class ClubManager {
    public interface Listener {
        void OnAddClubItemObject(int club_id);
        void OnRemoveClubItemObject(int club_id);
        void OnAddApplyerInfoObject(ApplyerInfo applyInfo);
        void UpdateNews();
        void ModifyClubInfo(GameProtocol.ClubBaseInfo club_info);
        void BroadcastAdminChange();
        void BroadcastMemberChange(int club_id);
        void AdvancementClubMem(GameProtocol.AdvancementClubMem res);
        void UpdateClubGames(int club_id);
    }
    public interface ItemListener {
        void OnUpdateClubItemObject();
        void UpdateNews();
        void UpdatePlayerTag();
    }
    public enum Lobby_ClubType {
        Club_None,
        Club_Have,
    }

    /// <summary>
    /// Pairs a club id with the key used to order member-list requests in OnGetClubList.
    /// </summary>
    public class tempdata {
        public int clubid;
        public long time;
    }

    public ClubManager.Lobby_ClubType curLobbyClubType;
    public UITypeEnum OldClubType; //上一个俱乐部状态
    public UITypeEnum CurClubType;  //当前俱乐部状态
    public int CanCreateClubNum;
    public bool isSwitchUI_GetClubList; //进入俱乐部界面需 要请求俱乐部消息
    public bool isLoginIn_GetClubList;  //登录请求俱乐部消息
    public bool isAlreadyGetClubData;   //是否已经获得俱乐部数据
    public bool isClubCreateGame;

	private Dictionary<int, GameProtocol.ClubBaseInfo> ClubList = new Dictionary<int, GameProtocol.ClubBaseInfo>();
	private Dictionary<int, Dictionary<int, GameProtocol.RoleInfoInClub>> ClubMemberLists = new Dictionary<int, Dictionary<int, GameProtocol.RoleInfoInClub>>();
	//申请列表
	private Dictionary<int, List<ApplyerInfo>> ApplyerInfoLists = new Dictionary<int, List<ApplyerInfo>>();
	// key : first:clubid second:newsMsg
	public Dictionary<int, NewsMsg> ClubNewsList = new Dictionary<int, NewsMsg>();
	public Dictionary<int, GameProtocol.Discover_Runing> DiscoverRunList = new Dictionary<int, GameProtocol.Discover_Runing>();
	
	//俱乐部开关
	public Dictionary<int, int> Club_MsgSwitch = new Dictionary<int, int>();

    public bool isUpdateClubTop = true;
    private List<int> whoJoin = new List<int>();
    private bool isNewJoin;

	//聊天间隔时间管理
    private Dictionary<int, int> lastChatTimeList = new Dictionary<int, int>();
	public const long SPACE_TIME = 50000000;  // 5 * 1000 * 10000;

    public long s_nLastRefeash = 0L;
    public static ClubManager Instance{ get; private set; }

    public static void CreateClubManager()
	{
		// Repeated calls keep the first instance. Instance stays null until this runs.
		if (Instance == null)
		{
			Instance = new ClubManager();
		}
	}
	
	////////////////////
	//俱乐部管理
	/////////////////
	public Dictionary<int, GameProtocol.ClubBaseInfo> GetClubList()
	{
		return ClubList;
	}

	public Dictionary<int, NewsMsg> GetClubNewsList()
	{
		return ClubNewsList;
	}

	public NewsMsg GetClubNews(int club_id)
	{
        NewsMsg newsMsg = null;
        ClubNewsList.TryGetValue(club_id, out newsMsg);      
        return newsMsg;
	}

	
	public Dictionary<int, GameProtocol.Discover_Runing> GetDiscoverRunList()
	{
		return DiscoverRunList;
	}
	
	//添加
	public void AddClub(GameProtocol.ClubBaseInfo ClubInfo)
	{
		// A club already present is left untouched. A new one gets a news counter, a chat list
		// loaded from the local record, switch 1 unless already set, an empty applicant list and
		// chat time 0.
		if (!ClubList.ContainsKey(ClubInfo.club_id)) {
			ClubList.Add(ClubInfo.club_id, ClubInfo);
			NewsMsg newsMsg = new NewsMsg();
			newsMsg.chat_num = 0;
			newsMsg.Admin_num = 0;
			if (!ClubNewsList.ContainsKey(ClubInfo.club_id)) { //增加俱乐部消息列表
				ClubNewsList.Add(ClubInfo.club_id, newsMsg);
			}			
			//增加俱乐部聊天室
			ChatManager.ChatMsgList clubchatlist = new ChatManager.ChatMsgList();
            clubchatlist.Club_ID = ClubInfo.club_id;
            clubchatlist.ReadChatRec(); //读取本地聊天记录	
            ChatManager.Instance().AddClubChatList(ClubInfo.club_id, clubchatlist);
			
			//增加俱乐部开关
			if (!Club_MsgSwitch.ContainsKey(ClubInfo.club_id)) {
				Club_MsgSwitch.Add(ClubInfo.club_id, 1);
			}
			
            //申请人列表
            AddApplyerInfoList(ClubInfo.club_id);

            if (!lastChatTimeList.ContainsKey(ClubInfo.club_id)) {
                lastChatTimeList.Add(ClubInfo.club_id, 0);
            }
		}

	}
	//更新
	public void UpdateClubData(GameProtocol.ClubBaseInfo ClubInfo)
	{
		// Only clubs already in ClubList are replaced; unknown ids are ignored.
		if (ClubList.ContainsKey(ClubInfo.club_id)) {
			ClubList[ClubInfo.club_id] = ClubInfo;
		}			
	}
	//获取
	public GameProtocol.ClubBaseInfo GetCurClubInfo(int _id)
	{
		GameProtocol.ClubBaseInfo clubInfo = null;
		ClubList.TryGetValue(_id, out clubInfo);
		return clubInfo;
	}

    //删除单个俱乐部单条数据
    public void DelClub(int _id)
    {
        // Nothing happens for an unknown id. Otherwise every per-club table that AddClub filled is
        // cleared for this id.
        if (ClubList.ContainsKey(_id)) {
            ClubList.Remove(_id);
            if (ClubNewsList.ContainsKey(_id)) {
                ClubNewsList.Remove(_id);
            }
            ChatManager.Instance().RemoveClubChatList(_id);
            if (Club_MsgSwitch.ContainsKey(_id)) {
                Club_MsgSwitch.Remove(_id);
            }
            if (lastChatTimeList.ContainsKey(_id)) { 
                lastChatTimeList.Remove(_id);
            }
            DelApplyerInfoList(_id);
        }
    }
    //清理所有俱乐部数据
    public void ClearAllClubData()
    {
        ClubList.Clear();
        ClubNewsList.Clear();
        // Each chat list is cleaned before the dictionary is cleared, so its stored chat data is
        // dropped too.
        var iterator = ChatManager.Instance().GetClubChatLists().GetEnumerator();
        while (iterator.MoveNext())
        {
            iterator.Current.Value.Clean_AllList(); //删除聊天数据
        }
        ChatManager.Instance().GetClubChatLists().Clear();
		Club_MsgSwitch.Clear(); 
        ApplyerInfoLists.Clear();
        lastChatTimeList.Clear();
    }
    public void ClearClubData()
    {
        ClubList.Clear();
    }
	//俱乐部等级转换
	public int ClubLvlChange(int oldLvl)
	{
		int clubLvl = 0;
		// Levels up to 300 map to 1; higher ones subtract 300. Examples: 0 gives 1, 301 gives 1,
		// 305 gives 5.
		if (oldLvl < 300 + 1) {
			clubLvl = 1;
		}else {
			clubLvl = oldLvl - 300;
		}
		return clubLvl;
	}



	////////////////////
	//俱乐部成员管理
	/////////////////

    //俱乐部列表
    public Dictionary<int, Dictionary<int, GameProtocol.RoleInfoInClub>> GetClubMemberLists()
    {
        return ClubMemberLists;
    }
    //获得俱乐部成员列表
    public Dictionary<int, GameProtocol.RoleInfoInClub> GetClubMemberList(int ClubID)
    {
        Dictionary<int, GameProtocol.RoleInfoInClub> memberList = null;
        ClubMemberLists.TryGetValue(ClubID, out memberList);
        return memberList;
    }
    //获得俱乐部成员数量
	public int GetClubMemberNum(int clubId)
	{
		int cnt = 0;
		Dictionary<int, GameProtocol.RoleInfoInClub> memberList = null;
		ClubMemberLists.TryGetValue(clubId, out memberList);
		if (memberList != null) {
            cnt = memberList.Count;
		}
		return cnt;
	}
	//增加俱乐部成员
	public void AddClubMember(int ClubID, GameProtocol.RoleInfoInClub rolrInfo)
	{
        Dictionary<int, GameProtocol.RoleInfoInClub> memberList = null;
		ClubMemberLists.TryGetValue(ClubID, out memberList);
		if (memberList != null) {
            // Dictionary.Add throws if the role is already in the club. Nothing is stored when the
            // club has no member map yet.
            memberList.Add(rolrInfo.role_id, rolrInfo);
		}
	}
	//获得俱乐部单个成员数据
	public GameProtocol.RoleInfoInClub GetClubMember(int club_id, int RoleId)
	{
        GameProtocol.RoleInfoInClub roleInfo = null;
        Dictionary<int, GameProtocol.RoleInfoInClub> memberList = null;
		ClubMemberLists.TryGetValue(club_id, out memberList);
		if (memberList != null && memberList.ContainsKey(RoleId)) {
            roleInfo = memberList[RoleId];
		}
		return roleInfo;
	}
	//更新俱乐部成员数据
	public void UpdateMemberDataInClub(int club_id, GameProtocol.RoleInfoInClub RoleInfo)
	{
		Dictionary<int, GameProtocol.RoleInfoInClub> memberList = null;
		ClubMemberLists.TryGetValue(club_id, out memberList);
		if (memberList != null && memberList.ContainsKey(RoleInfo.role_id)) {
            memberList[RoleInfo.role_id] = RoleInfo;
		}
	}
	//删除单个成员
	public void DelClubMember(int ClubID, int RoleId)
	{
        Dictionary<int, GameProtocol.RoleInfoInClub> memberList = null;
		ClubMemberLists.TryGetValue(ClubID, out memberList);
        if (memberList != null && memberList.ContainsKey(RoleId))
        {
            memberList.Remove(RoleId);
        }
	}
	
	
	//////////////////////////
	////管理员申请管理
	/////////////////////////
	public void AddApplyerInfoList(int club_id)
	{
		if (!ApplyerInfoLists.ContainsKey(club_id)) {
			List<ApplyerInfo> list = new List<ApplyerInfo>();
			ApplyerInfoLists.Add(club_id, list);
		}
	}
	public void DelApplyerInfoList(int club_id)
	{
		if (ApplyerInfoLists.ContainsKey(club_id)) {
			ApplyerInfoLists.Remove(club_id);
		}
	}	
	public List<ApplyerInfo> GetApplyerInfoList(int club_id)
	{
        List<ApplyerInfo> applyList = null;
        if (ApplyerInfoLists.ContainsKey(club_id)) {
            applyList = ApplyerInfoLists[club_id];
		}
        return applyList;
	}	
	public void AddApplyer(int club_id, ApplyerInfo ApplyerInfo)
	{
        if (ApplyerInfoLists.ContainsKey(club_id)) {
            // New applicants go to index 0, so the list runs newest first. Nothing is stored for a
            // club that AddClub has not registered.
            ApplyerInfoLists[club_id].Insert(0, ApplyerInfo);
		}
	}
	public ApplyerInfo GetCurApplyerInfo(int Apply_id, int Club_id)
	{
		ApplyerInfo applyInfo = null;
		if (ApplyerInfoLists.ContainsKey(Club_id)) {
			foreach (ApplyerInfo info in ApplyerInfoLists[Club_id]) {
				if (info.applyer_id == Apply_id) {
					applyInfo = info;
					break;
				}
			}
		}
		return applyInfo;
	}
	public void DelApplyerInfo(int club_id, ApplyerInfo apply_info)
	{
        if (ApplyerInfoLists.ContainsKey(club_id) && apply_info != null) {
            ApplyerInfoLists[club_id].Remove(apply_info);
		}
	}
	//更新管理员申请列表
	public void UpdApplyerInfo(int club_id, ApplyerInfo apply_info)
	{
		if (ApplyerInfoLists.ContainsKey(club_id)) {
			foreach (ApplyerInfo info in ApplyerInfoLists[club_id]) {
				if (apply_info != null && info.applyer_id == apply_info.applyer_id) {
					info.applyer_name = apply_info.applyer_name;
					info.applyer_icon = apply_info.applyer_icon;
					info.verify_msg = apply_info.verify_msg;
					info.isRemind = apply_info.isRemind;
				}
			}
		}
	}
	
	public void DelApplyerInfo(int club_id, int apply_id)
	{
		if (ApplyerInfoLists.ContainsKey(club_id)) {
			ApplyerInfo tempapplyInfo = null;
			// The loop has no break, so if the id occurs more than once the last match is removed.
			// Admin_num drops only for a reminding record, matching how OnApplyerInfo counts.
			foreach (ApplyerInfo applyInfo in ApplyerInfoLists[club_id]) {
				if (applyInfo.applyer_id == apply_id) {
					tempapplyInfo = applyInfo;
				}
			}
			if (tempapplyInfo != null) {
				if (tempapplyInfo.isRemind) {
					NewsMsg news = GetClubNews(club_id);
					if (news != null) {
						news.Admin_num--;
					}
					UpdateNews();
					OnUpdateClubItemNews();
				}
				ApplyerInfoLists[club_id].Remove(tempapplyInfo);
			}
		}
	}

	///////////////////
	//服务器返回事件处理
	////////////////////
	public void OnGetClubList(List<GameProtocol.ClubBaseInfo> clubInfo)
	{ 
		//首先判断是否是登录请求
		if (isLoginIn_GetClubList) {
            // On the login reply all cached club data is dropped first. Every club in the reply
            // then goes through AddClub and raises OnAddClubItemObject, rather than being updated
            // in place.
            ClearAllClubData();
            UIClub_Have have = GameObject.FindObjectOfType<UIClub_Have>();
			if (have != null) {
                have.CleanClub_List(); 
			}
			isLoginIn_GetClubList = false;
			// This has to run after the clear and before the loop. AddClub only writes the default
			// switch 1 when the key is absent, so values read here survive for clubs in the reply.
			Club_MsgSwitch_Data_Read();
		}
        List<tempdata> tempList = new List<tempdata>();
		foreach (GameProtocol.ClubBaseInfo info in clubInfo) {
            if (!ClubList.ContainsKey(info.club_id)) {
                AddClub(info);
				foreach (Listener listener in lstListener) {
                    listener.OnAddClubItemObject(info.club_id);
                }
            }
            else {
				UpdateClubData(info);
			}
			
			ChatManager.ChatMsgList chatList = ChatManager.Instance().GetClubChatData(info.club_id);
			long now = 0;
			if (chatList != null) {
                List<ChatMsg> msgInfo = chatList.GetChatAllList();
                if (msgInfo != null) {
                    if (msgInfo.Count > 0) {
						// Sort key: a fixed constant minus the newest chat time, or minus the
						// creation time when there is no chat. Later times give smaller keys, so
						// the most active club sorts first. Example: times 200 and 100 give keys
						// 9999999800 and 9999999900, so the club with time 200 comes first. A club
						// with no chat list, or a null message list, keeps key 0 and sorts ahead
						// of all others.
						now = 10000000000 - msgInfo[msgInfo.Count - 1].time;
					}else {
						now = 10000000000 - info.create_time;
					}
				}
			}

            tempdata t = new tempdata();
            t.clubid = info.club_id;			
			t.time = now;
			tempList.Add(t);
		}
		if (tempList.Count > 0) {
            // Member lists are requested in ascending key order, so the most recently active clubs
            // are asked for first. List.Sort is not stable, so clubs with equal keys may come in
            // any order.
            tempList.Sort(tempCompareTo);
            foreach (var tempdata in tempList) {
                //发送请求成员列表
                ClubProtocol.SendGetClubMember(tempdata.clubid);
			}
		}
		
		if (isSwitchUI_GetClubList) {
			if (!UIFormManager.IsActive<UILobby>()) {
                UIFormManager.OpenForm<UILobby>(UILayerType.LATER_DOWN, UIForm.ShowHideDirection.none, UIForm.ShowHideDirection.right_out, UIAnchorType.CENTER);
			}

            // The lobby state follows the reply's count, not the size of the cache.
            curLobbyClubType = clubInfo.Count == 0 ? Lobby_ClubType.Club_None : Lobby_ClubType.Club_Have;
            UILobby _lobby = GameObject.FindObjectOfType<UILobby>();
            if (_lobby)
            {
                _lobby._ReShowLobbyUI(UILobby.ChooseType.CLUB);
            }
            ClubUtility.SelectClubID = 0;
		}       
	}
	public int tempCompareTo(tempdata data, tempdata data1)
	{
		if (data.time == data1.time) {
			return 0;
        } else if (data.time > data1.time) {
			return 1;
		}else {
			return -1;
		}
	}
	//创建俱乐部消息
	public void OnCreateClubRes(GameProtocol.ClubBaseInfo club_info)
	{
		AddClub(club_info);
		//发送请求成员列表
		ClubProtocol.SendGetClubMember(club_info.club_id);

        UICreate_Have form = GameObject.FindObjectOfType<UICreate_Have>();
        if (form) {
            form.ClubName.text = string.Empty;
            form.ClubArea.text = string.Empty;
        }

        UILobby _lobby = UIFormManager.OpenForm<UILobby>(UILayerType.LATER_DOWN, UIForm.ShowHideDirection.none, UIForm.ShowHideDirection.right_out, UIAnchorType.CENTER);
        curLobbyClubType = ClubManager.Lobby_ClubType.Club_Have;
        if (_lobby) {
            _lobby.InitClubInfo(curLobbyClubType);
        }
	}
	//申请加入俱乐部消息
	public void OnApplyClubRes(GameProtocol.ClubBaseInfo clubinfo)
	{
		if (!ClubList.ContainsKey(clubinfo.club_id)) {
            Instance.AddClub(clubinfo);
            Instance.OnAddClubObject(clubinfo.club_id);
			//发送请求成员列表
			ClubProtocol.SendGetClubMember(clubinfo.club_id);
		}
		return ;
	}
	
	public void OnAddClubObject(int club_id)
	{
		foreach (Listener listener in lstListener) {
			listener.OnAddClubItemObject(club_id);
		}
	}

	public void OnUpdateClubItem(int club_id)
	{
		foreach (ItemListener listener in lstItemListener) {
			listener.OnUpdateClubItemObject();
		}
        UIClub_Have obj = GameObject.FindObjectOfType<UIClub_Have>();
		if (obj) {
			obj.OnRepositionNow(club_id);
		}
	}
	public void OnUpdatePlayerTag()
	{
		foreach (ItemListener listener in lstItemListener) {
			listener.UpdatePlayerTag();
		}
	}
	public void OnUpdateClubItemNews()
	{
		foreach (ItemListener listener in lstItemListener) {
			listener.UpdateNews();
		}
	}
	//搜索俱乐部
	public void OnSearchClub(List<GameProtocol.ClubBaseInfo> clubList)
	{
		if (clubList.Count > 0) {
            UIClub ui = GameObject.FindObjectOfType<UIClub>();
			if (ui) {
				ui._ReShowClubUI(UITypeEnum.Search);
				if(ui.uiSearch)
				{
					UISearch search = ui.uiSearch.GetComponent<UISearch>();
					if (search)
					{
						search._Show();
						search.UpdateDraw(clubList);
					}
				}
				
			}
		}
		else {
            UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"), StringUtility.Localize(30030097, "没有找到相关俱乐部，请更换搜索条件再试"));
		}
	
	}

	//申请人发来加入俱乐部请求
	public void OnApplyerInfo(ApplyerInfo applyInfo)
	{
        // For a known applicant, the badge and sound are raised only if the stored record was not
        // already reminding. The record is then updated in place. A new applicant is counted,
        // announced and inserted at the front of the list.
        ApplyerInfo oldapplyInfo = GetCurApplyerInfo(applyInfo.applyer_id, applyInfo.club_id);
		if (oldapplyInfo != null) {
            if (!oldapplyInfo.isRemind)
            {
                NewsMsg news = GetClubNews(applyInfo.club_id);
                if (news != null)
                {
                    news.Admin_num++;
                }
                if (Singleton<GameAudio>.Instance.bMsgTipsOn)
                {
                    // Sound rule: with global tips on, play when the club switch is 1 and the game
                    // form is not active. Clubs with no switch entry always play, even in game.
                    if (Instance.Club_MsgSwitch.ContainsKey(applyInfo.club_id))
                    {
                        if (Instance.Club_MsgSwitch[applyInfo.club_id] == 1 && !UIFormManager.IsActive<UIGame>())
                        {
                            PubAudioPlayer.SoundPlay("infos", PubAudioPlayer.ePubAudioType.ui2);
                        }
                    }
                    else
                    {
                        PubAudioPlayer.SoundPlay("infos", PubAudioPlayer.ePubAudioType.ui2);
                    }
                }
                UpdateNews();
                OnUpdateClubItemNews();
            }
            UpdApplyerInfo(applyInfo.club_id, applyInfo);
            UIClub_Apply club_apply = GameObject.FindObjectOfType<UIClub_Apply>();
			if (club_apply) {
				club_apply.UpdAppler(applyInfo);
			}
		} else {
			NewsMsg news = GetClubNews(applyInfo.club_id);
			if (news != null) {
				news.Admin_num++;
			}
			if (Singleton<GameAudio>.Instance.bMsgTipsOn) {
				if (Instance.Club_MsgSwitch.ContainsKey(applyInfo.club_id)) {
					if (Instance.Club_MsgSwitch[applyInfo.club_id] == 1  && !UIFormManager.IsActive<UIGame>()){
						PubAudioPlayer.SoundPlay("infos", PubAudioPlayer.ePubAudioType.ui2);
					}
				}else {
					PubAudioPlayer.SoundPlay("infos", PubAudioPlayer.ePubAudioType.ui2);
				}
			}
			UpdateNews();
			OnUpdateClubItemNews();

			AddApplyer(applyInfo.club_id, applyInfo);

			foreach (Listener obj in lstListener) {
				obj.OnAddApplyerInfoObject(applyInfo);
			}
		}
	}
	
	public void OnApplyClub(GameProtocol.ApplyClub_Res res)
	{
		if (res.clubinfo != null) {
			//插入已操作的加入俱乐部申请消息
            GameProtocol.ClubNoticeMsg clubnoticemsg = new GameProtocol.ClubNoticeMsg();
			clubnoticemsg.club_id = res.clubinfo.club_id;
			clubnoticemsg.club_name = res.clubinfo.club_name;
            clubnoticemsg.type = GameProtocol.ClubNoticeType.JOIN;
			// The notice is recorded only when the reply carries club info.
			clubnoticemsg.result = res.code == 301004 ? 0 : 1;
			clubnoticemsg.extinfo = res.extinfo;
			clubnoticemsg.time = res.time;
			MeManager.Instance.AddMineMsg(clubnoticemsg);
		}
	}
	public bool isClubMemNumFull(int Club_ID)
	{
		GameProtocol.ClubBaseInfo clubinfo = GetCurClubInfo(Club_ID);
		if (clubinfo != null) {
			//查看俱乐部人数是否已经满了
			int Num = 0;
			CfgDef.CFG_Shop item = Singleton<ConfStore>.Instance.GetClubLevelItem(clubinfo.club_lvl);
			if (item != null) {
				Num = item.m_C1_A;
				// Full when the member count reaches m_C1_A for the club's level. An unknown club
				// or missing level item counts as not full.
				if (clubinfo.num >= Num) { //俱乐部人数已满
					return true;
				}
			}
		}
		return false;
	}

	//俱乐部成员列表
    public void UpdateClubMemberListsData(int ClubID, List<GameProtocol.RoleInfoInClub> ClubMemberList)
	{
        // Sorts by last_login_t descending, so the most recently logged-in member comes first.
        ClubMemberList.Sort(CompareTo);

        Dictionary<int, GameProtocol.RoleInfoInClub> memberList = new Dictionary<int, GameProtocol.RoleInfoInClub>();
        // Builds the map in three passes: founder, then admins, then members. Each group keeps the
        // login order from the sort. Members with any other character value are dropped. A role_id
        // that appears twice makes Dictionary.Add throw.
        for (int i = 1; i <= 3; ++i) {
			foreach (GameProtocol.RoleInfoInClub item in ClubMemberList) {
				if (i == 1 && item.character == GameProtocol.MemberCharacter.FOUNDER) {
                    memberList.Add(item.role_id, item);
				}else if (i == 2 && item.character == GameProtocol.MemberCharacter.ADMIN) {
                    memberList.Add(item.role_id, item);
				} else if (i == 3 && item.character == GameProtocol.MemberCharacter.MEMBER) {
                    memberList.Add(item.role_id, item);
				}
			}
		}
        // The whole map is replaced. A dictionary obtained earlier from GetClubMemberList no
        // longer reflects the cache.
        if (!ClubMemberLists.ContainsKey(ClubID))
        {
            ClubMemberLists.Add(ClubID, memberList);
        }
        else {
            ClubMemberLists[ClubID] = memberList;
        }

		//检测俱乐部成员是否还在线
		OnUpdatePlayerTag();
        // Must run after the new map is stored, because NewJoinClubMsg looks the joined players up
        // in it.
        NewJoinClubMsg(ClubID);
		foreach (Listener listener in lstListener) {
			listener.BroadcastMemberChange(ClubID);
		}
	}

    public int CompareTo(GameProtocol.RoleInfoInClub go, GameProtocol.RoleInfoInClub go1){
        if (go.last_login_t == go1.last_login_t)
        {
            return 0;
        }
        else if (go.last_login_t < go1.last_login_t)
        {
            return 1;
        }
        else
        {
            return -1;
        }
    }
	//俱乐部信息修改消息
	public void OnModifyClubInfoRes(GameProtocol.ClubBaseInfo club_info)
	{
		UpdateClubData(club_info);
		foreach (Listener listener in lstListener) {
			listener.ModifyClubInfo(club_info);
		}
        Instance.OnUpdateClubItem(club_info.club_id);
	}

	public void OnModifyClubInfo(GameProtocol.ModifyClubInfo res)
	{
		GameProtocol.ClubBaseInfo clubInfo = Instance.GetCurClubInfo(res.club_id);
		if (clubInfo != null) {
			clubInfo.club_icon = res.club_icon;
			clubInfo.club_city = res.club_city;
			clubInfo.club_name = res.club_name;
			clubInfo.intro = res.intro;
			// A create_switch of -1 leaves the stored value unchanged. The cached object is edited
			// in place, but listeners hear of it only for the selected club.
			if (res.create_switch != -1) {
				clubInfo.create_switch = res.create_switch;
			}
			if (res.club_id == ClubUtility.SelectClubID) {
				foreach (Listener listener in lstListener) {
					listener.ModifyClubInfo(clubInfo);
				}
			}
		}
	}	
	
	//踢出俱乐部消息
	public void OnKickCLubRes(int club_id, int role_id)
	{
	}
	//俱乐部晋升消息
	public void OnAdvancementClubMemRes(GameProtocol.AdvancementClubMem_Res res)
	{
		Dictionary<int, GameProtocol.RoleInfoInClub> memberList = Instance.GetClubMemberList(res.club_id);
		if (memberList != null && memberList.ContainsKey(res.role_id)) {
            memberList[res.role_id].character = res.type == 0 ? GameProtocol.MemberCharacter.ADMIN : GameProtocol.MemberCharacter.MEMBER;
		}

        if (UIFormManager.IsActive<UIClub>()) {
            UIClub_Member member_form = GameObject.FindObjectOfType<UIClub_Member>();
			if (member_form) {
				member_form.OnAdvancementClubMemRes(res);
			}
		}		
	}
	
	public void OnAdvancementClubMem(GameProtocol.AdvancementClubMem res)
	{
		Dictionary<int, GameProtocol.RoleInfoInClub> memberList = Instance.GetClubMemberList(res.club_id);
		if (memberList != null && memberList.ContainsKey(AvatarUtility.GetPlayerID())) {
            memberList[AvatarUtility.GetPlayerID()].character = res.type == 0 ? GameProtocol.MemberCharacter.ADMIN : GameProtocol.MemberCharacter.MEMBER;
		}

		foreach (Listener listener in lstListener) {
			listener.AdvancementClubMem(res);
		}
		GameProtocol.ClubNoticeMsg clubnoticemsg = new GameProtocol.ClubNoticeMsg();
		clubnoticemsg.club_id = res.club_id;
		if (GetCurClubInfo(res.club_id) != null) {
			clubnoticemsg.club_name = GetCurClubInfo(res.club_id).club_name;
		}
        clubnoticemsg.type = GameProtocol.ClubNoticeType.UPGRADE;
		// A type 0 promotion is recorded as result 1; any other type as 0.
		clubnoticemsg.result = res.type == 0 ? 1 : 0;
		clubnoticemsg.time = res.time;
		MeManager.Instance.AddMineMsg(clubnoticemsg);
	}
	
	//退出俱乐部
	public void OnExitClubRes(int club_id)
	{
		// Listeners are told before DelClub so they can still read the club's cached data. The
		// flag set below makes OnGetClubList reopen the lobby when the refreshed list arrives.
		foreach (Listener listener in lstListener) {
			listener.OnRemoveClubItemObject(club_id);
		}
        DelClub(club_id);
        Singleton<PlayerMain>.Instance.RemoveClubTask(club_id);
        Instance.isSwitchUI_GetClubList = true;
        ClubProtocol.SendGetClubList();
	}
	
	
	public void UpdateNews()
	{
		foreach (Listener listener in lstListener) {
			listener.UpdateNews();
		}
	}
	
	//成员更新通知事件
	public void OnBroadcastMemChange(GameProtocol.BroadcastMemChange res)
	{
        if (res.type == GameProtocol.MemChangeType.DISSOLVE)
		{
			foreach (Listener listener in lstListener) {
				listener.OnRemoveClubItemObject(res.info.club_id);
			}
            if (UIFormManager.IsActive<UIClub>() && ClubUtility.SelectClubID == res.info.club_id)
            {
                UIClub clubform = GameObject.FindObjectOfType<UIClub>();
                if (clubform)
                {
                    clubform.OnKickClubMsg(StringUtility.Localize(30030082, "俱乐部创始人解散了该俱乐部！"));
                }
            }
            if (UIFormManager.IsActive<UIMember_info>() && ClubUtility.SelectClubID == res.info.club_id)
            {
                UIMember_info member_info = GameObject.FindObjectOfType<UIMember_info>();
                if (member_info)
                {
                    member_info.OnKickClubMsg(StringUtility.Localize(30030082, "俱乐部创始人解散了该俱乐部！"));
                }
            }
			// The notice reads the club name from ClubList, so it has to be built before DelClub
			// removes the club.
			if (GetCurClubInfo(res.info.club_id) != null) {
				
				GameProtocol.ClubNoticeMsg clubnoticemsg = new GameProtocol.ClubNoticeMsg();
				clubnoticemsg.club_id = res.info.club_id;
				clubnoticemsg.club_name = GetCurClubInfo(res.info.club_id).club_name;
                clubnoticemsg.type = GameProtocol.ClubNoticeType.DISSOLVE;
				clubnoticemsg.result = 0;
				clubnoticemsg.time = res.time;
				MeManager.Instance.AddMineMsg(clubnoticemsg);
			}
			DelClub(res.info.club_id);
			if (UIFormManager.IsActive<UILobby>()) {
                UILobby parent = GameObject.FindObjectOfType<UILobby>();
				if (parent && parent.GetCurrentLobbyChoose() == UILobby.ChooseType.CLUB) {
					Instance.isSwitchUI_GetClubList = true;
					ClubProtocol.SendGetClubList();
				}
				UpdateNews();
			}
		}
        else if (res.type == GameProtocol.MemChangeType.REMOVED) //被踢
		{
			if (res.who == AvatarUtility.GetPlayerID()) {
				foreach (Listener listener in lstListener) {
					listener.OnRemoveClubItemObject(res.info.club_id);
				}
				
				// Built before DelClub for the same reason: the club name comes from the cached
				// club info.
				GameProtocol.ClubNoticeMsg clubnoticemsg = new GameProtocol.ClubNoticeMsg();
				clubnoticemsg.club_id = res.info.club_id;
				if (GetCurClubInfo(res.info.club_id) != null) {
					clubnoticemsg.club_name = GetCurClubInfo(res.info.club_id).club_name;
				}
                clubnoticemsg.type = GameProtocol.ClubNoticeType.REMOVED;
				clubnoticemsg.result = 0;
				clubnoticemsg.time = res.time;
				MeManager.Instance.AddMineMsg(clubnoticemsg);

				DelClub(res.info.club_id);
				if (UIFormManager.IsActive<UIClub>() && ClubUtility.SelectClubID == res.info.club_id) {
                    UIClub clubform = GameObject.FindObjectOfType<UIClub>();
					if (clubform) {
						clubform.OnKickClubMsg(StringUtility.Localize(30030083, "您被移除了俱乐部！"));
					}
				}
                if (UIFormManager.IsActive<UIMember_info>() && ClubUtility.SelectClubID == res.info.club_id)
                {
                    UIMember_info member_info = GameObject.FindObjectOfType<UIMember_info>();
                    if (member_info)
                    {
                        member_info.OnKickClubMsg(StringUtility.Localize(30030083, "您被移除了俱乐部！"));
                    }
                }
				if (UIFormManager.IsActive<UILobby>()) {
                    UILobby parent = GameObject.FindObjectOfType<UILobby>();
					if (parent && parent.GetCurrentLobbyChoose() == UILobby.ChooseType.CLUB) {
						Instance.isSwitchUI_GetClubList = true;
						ClubProtocol.SendGetClubList();
					}
					UpdateNews();
				}
			}
			else {
                // A message is shown only when the removed player is still in the cached member
                // list. The name is read before the member list is fetched again.
                if (GetClubMember(res.info.club_id, res.who) != null)
                {
					string club_remarkname = string.Empty;
                    string remarkName = Singleton<FriendMgr>.Instance.GetRemarkNameByPlayerID(res.who);
                    if (!string.IsNullOrEmpty(remarkName))
                    {
						club_remarkname = remarkName;
					}else {
						club_remarkname = GetClubMember(res.info.club_id, res.who).role_name;
					}
                    ShowChatMsg(res.info.club_id, string.Format(StringUtility.Localize(30030094, "{0}被移除了俱乐部！"), club_remarkname));
				}
				Instance.UpdateClubData(res.info);
                ClubProtocol.SendGetClubMember(res.info.club_id);
				foreach (Listener listener in lstListener) {
					listener.BroadcastAdminChange();
				}
			}
		}
        else if (res.type == GameProtocol.MemChangeType.QUIT) //退出
		{
            if (GetClubMember(res.info.club_id, res.who) != null)
            {
				string club_remarkname = string.Empty;
                string remarkName = Singleton<FriendMgr>.Instance.GetRemarkNameByPlayerID(res.who);
                if (!string.IsNullOrEmpty(remarkName))
                {
					club_remarkname = remarkName;
				}else {
					club_remarkname = GetClubMember(res.info.club_id, res.who).role_name;
				}
				ShowChatMsg(res.info.club_id, string.Format(StringUtility.Localize(30030095, "{0}退出了俱乐部！"), club_remarkname));
			}
			Instance.UpdateClubData(res.info);
            ClubProtocol.SendGetClubMember(res.info.club_id);
			foreach (Listener listener in lstListener) {
				listener.BroadcastAdminChange();
			}
		}
        else if (res.type == GameProtocol.MemChangeType.NEW) //成员进入俱乐部
		{
            // The join message is not posted here. The id is queued and announced by
            // NewJoinClubMsg once the requested member list arrives.
            isNewJoin = true;
		    whoJoin.Add(res.who);
			Instance.UpdateClubData(res.info);
            ClubProtocol.SendGetClubMember(res.info.club_id);
			foreach (Listener listener in lstListener) {
				listener.BroadcastAdminChange();
			}
		}  
        else if (res.type == GameProtocol.MemChangeType.PICTURE) //新图片
        {
			ShowChatMsg(res.info.club_id, res.message_content);
        }
	}
    public void NewJoinClubMsg(int clubid)
    {
        // After one call the queue is emptied whatever club each id belonged to. An id not found
        // in clubid's member list gets no message.
        if (isNewJoin)
        {
            foreach (int playerid in whoJoin)
            {
                if (GetClubMember(clubid, playerid) != null)
                {
                    string club_remarkname = string.Empty;
                    string remarkName = Singleton<FriendMgr>.Instance.GetRemarkNameByPlayerID(playerid);
                    if (!string.IsNullOrEmpty(remarkName))
                    {
                        club_remarkname = remarkName;
                    }else {
                        club_remarkname = GetClubMember(clubid, playerid).role_name;
                    }
                    ShowChatMsg(clubid, string.Format(StringUtility.Localize(30030096, "{0}加了俱乐部"), club_remarkname));
                }
            }
			whoJoin.Clear();
            isNewJoin = false;
        }
    }

	public void OnGetGameInClubRuningList(GameProtocol.GetGameInClubRuning_Res res)
	{
        // The list is cleared before the code is checked, so a failed reply leaves it empty.
        // clubid ends as the club of the last entry, or 0 when the reply is empty or failed. A
        // repeated room_id makes Add throw.
        DiscoverRunList.Clear();
        int clubid = 0;
        if (res.code == 0)
		{
			foreach (GameProtocol.Discover_Runing iter in res.info_runing) {
				DiscoverRunList.Add(iter.room_id, iter);
                clubid = iter.club_id;
			}
		}
		foreach (Listener listener in lstListener) {
            listener.UpdateClubGames(clubid);
		}
	}
	
	//获取创建俱乐部的剩余次数
	//VIP的创建总俱乐部次数 - 创建的俱乐部
	public int SureCreateNum()
	{
		int Num = 0;
        foreach (var pair in Instance.GetClubList()) {
			
            if (pair.Value.founder_id == AvatarUtility.GetPlayerID()) {
				Num++;
			}
		}

		int tempNum = 0;
		CfgDef.CFG_Shop vipItem = Singleton<ConfStore>.Instance.GetShopItem(AvatarUtility.GetPlayerVip());
		if (vipItem != null) {
			// Remaining creations = m_C2_A for the player's VIP item minus clubs the player
			// founded, floored at 0. Example: 3 allowed and 5 founded gives 0. A missing VIP item
			// also gives 0.
			tempNum = vipItem.m_C2_A - Num;
		}
		if (tempNum < 0) {
			tempNum = 0;
		}
		return tempNum;
	}

    public void OnAddDiscoverRun(GameProtocol.Discover_Runing run)
    {
        // A room already present is kept; the later copy is ignored.
        if (!DiscoverRunList.ContainsKey(run.room_id))
        {
            DiscoverRunList.Add(run.room_id, run);
        }
    }

	public void RemoveDiscoverRun(int room_id)
	{
		if (DiscoverRunList.ContainsKey(room_id)) {
			DiscoverRunList.Remove(room_id);
		}
        UIClub_Games clubGames = GameObject.FindObjectOfType<UIClub_Games>();
		if (clubGames) {
			clubGames.RemoveClubGameObject(room_id);
		}
	}
	
	public void OnBroadCreateRoom(GameProtocol.BroadCreateRoom res)
	{
		// Rooms are stored only for the selected club. The chat line below is posted to res.clubid
		// for every broadcast.
		if (res.info.club_id == ClubUtility.SelectClubID) {
			OnAddDiscoverRun(res.info);
			if (UIFormManager.IsActive<UIClub>()) {
                UIClub_Games clubform = GameObject.FindObjectOfType<UIClub_Games>();
				if (clubform) {
					clubform.UpdateClubGame(res.info);
				}
                UIClub_Chat clubchatform = GameObject.FindObjectOfType<UIClub_Chat>();
                if (clubchatform)
                {
                    clubchatform.UpdateClubGames(res.info.club_id);
                }
			}
		}
		string club_name = string.Empty;
        // Display name preference: friend remark name, then role_name in the cached member list,
        // then the builder_name carried in the message.
        string remarkName = Singleton<FriendMgr>.Instance.GetRemarkNameByPlayerID(res.info.builder_id);
        if (!string.IsNullOrEmpty(remarkName))
        {
			club_name = remarkName;
		}else {
            GameProtocol.RoleInfoInClub memberInfo = GetClubMember(res.info.club_id, res.info.builder_id);
            if (memberInfo == null)
            {
				club_name = res.info.builder_name;
			}else {
				club_name = memberInfo.role_name;
			}
		}
		ShowChatMsg(res.clubid, string.Format(StringUtility.Localize(30030100, "{0}创建了牌局"), club_name));
	}
	
	public void OnPushClubChatHistory(GameProtocol.PushClubChatHistory res)
	{
		// For every club still in ClubList, record.num is added to the unread chat count and that
		// club's history is requested. Records for other clubs are skipped.
		foreach (var record in res.history) {
			if (GetCurClubInfo(record.club_id) != null) {
				NewsMsg nd = GetClubNews(record.club_id);
				if (nd != null) {
					nd.chat_num += record.num;
				}
				ClubProtocol.SendGetHistoryChatInClub(record.club_id);
				UpdateNews();
				OnUpdateClubItemNews();
			}
		}
	}
	
	////俱乐部聊天相关
	public void DataDirectory()
	{
		if (!Directory.Exists(AvatarUtility.GetClubRootPath())) {
            Directory.CreateDirectory(AvatarUtility.GetClubRootPath());
        }
	}
	//读取俱乐部数据
	public void Club_MsgSwitch_Data_Read()
	{
		// Each line is "clubid^value". Lines with fewer than two fields are skipped. A non-numeric
		// field makes int.Parse throw. Keys already present keep their value. The club root
		// directory has to exist; DataDirectory creates it.
		FileStream FS = new FileStream(AvatarUtility.GetClubRootPath() + "/ClubMsgSwitch.txt", FileMode.OpenOrCreate, FileAccess.Read);
		StreamReader SR = new StreamReader(FS);
		string readStr = SR.ReadLine();
		
		while (readStr != null) {
			string[] hCString = readStr.Split(new char[]{'^'});
			if (hCString.Length >= 2) {
				int key = int.Parse(hCString[0]);
				int value = int.Parse(hCString[1]);
				if (!Club_MsgSwitch.ContainsKey(key)) {
					Club_MsgSwitch.Add(key, value);
				}
			}			
			readStr = SR.ReadLine();
		}
		SR.Close();
	}
	//写入俱乐部数据
	public void Club_MsgSwitch_Data_Write()
	{
		// FileMode.Create truncates, so the file always holds exactly the current switches, in the
		// format the reader expects.
		FileStream fs = new FileStream(AvatarUtility.GetClubRootPath() + "/ClubMsgSwitch.txt", FileMode.Create, FileAccess.Write);
		if (fs != null) {
			StreamWriter sw = new StreamWriter(fs);

            foreach (var pair in Club_MsgSwitch) {				
				sw.WriteLine(string.Format("{0}^{1}", pair.Key, pair.Value));				
			}
			sw.Flush();
			sw.Close();
			sw.Dispose();
			fs.Close();
			fs.Dispose();
		}
	}
    public void ShowChatTime(ChatMsg chat)
    {
        int last_chat_time = 0;
        if (lastChatTimeList.ContainsKey(chat.club_id))
        {
            last_chat_time = lastChatTimeList[chat.club_id];
        }
        else {
            return;
        }
        // Inserts a type 2 time marker when more than 180 has passed since the last marker for
        // this club. AddClub seeds the club with 0, so the first chat after AddClub always gets
        // one. Clubs without an entry return early and never get markers.
        int sertime = Singleton<ServerTime>.Instance.CurServerTime;
        if (sertime - last_chat_time > 180)
        {//后比前大为负，大于180秒 显示一次时间
            ChatMsg time = new ChatMsg();
            time.type = 2;
            if (chat.time == 0) {
                time.time = sertime - 1;
            }
            else {
                time.time = chat.time - 1;
            }
            
            time.role_id = chat.role_id;
            time.club_id = chat.club_id;
            // The marker's time and sort_time are one less than the chat's, so the marker sorts
            // just before the message it heads.
            time.sort_time = chat.sort_time - 1;
            ChatManager.Instance().AddChat(time.club_id, time);
            ChatManager.Instance().OnChatUpdate(time, true);
            // The stored value is the server time at insertion, not the chat's own time, so the
            // next gap is measured from now.
            lastChatTimeList[chat.club_id] = sertime;
            if (ChatManager.Instance().GetClubChatLists().ContainsKey(chat.club_id))
            {
                ChatManager.Instance().GetClubChatLists()[chat.club_id].WriteChatRec(time);
            }
        }
    }
	public void ShowChatMsg(int club_id, string t_msg)
	{
        int tackTime = Singleton<ServerTime>.Instance.CurServerTime;
		ChatMsg Chat = new ChatMsg();
		// Type 3 is used for these generated notices, unlike the type 2 time markers.
		Chat.type = 3;
        Chat.time = tackTime;
        // The sort key is server seconds followed by the local millisecond as three digits.
        // Example: time 1234567890 and millisecond 7 give "1234567890007", parsed to
        // 1234567890007. The digits come from two different clocks.
        long _sort_time = long.Parse(string.Format("{0}{1:D3}", Chat.time, DateTime.Now.Millisecond));
		Chat.sort_time = _sort_time;
		Chat.club_id = club_id;
		Chat.msg = t_msg;
		ChatManager.Instance().AddChat(Chat.club_id, Chat);
		ChatManager.Instance().OnChatUpdate(Chat, true);
		NewsMsg news = GetClubNews(club_id);
		if (news != null) {
			news.chat_num++;
		}

        if (Singleton<GameAudio>.Instance.bMsgTipsOn)
        {
            if (Club_MsgSwitch.ContainsKey(club_id))
            {
                if (Club_MsgSwitch[club_id] == 1 && !UIFormManager.IsActive<UIGame>())
                {
                    PubAudioPlayer.SoundPlay("message", PubAudioPlayer.ePubAudioType.ui2);
                }
            }
            else
            {
                PubAudioPlayer.SoundPlay("message", PubAudioPlayer.ePubAudioType.ui2);
            }
        }
		UpdateNews();
		OnUpdateClubItemNews();
		Instance.OnUpdateClubItem(club_id);
	}
	
	////////公会列表事件通知//
	public List<Listener> lstListener = new List<Listener>(); 
	/// <summary>
	/// Duplicates are ignored. Listeners must not add or remove themselves from inside a callback:
	/// the lists are walked with foreach, and changing them mid-walk throws.
	/// </summary>
	public void AddListener(Listener lsn)
	{
		if (!lstListener.Contains(lsn)) {
			lstListener.Add(lsn);
		}
	}
	public void RemoveListener(Listener lsn)
	{
		lstListener.Remove(lsn);
	}

	////公会中具体条目的通知///
	public List<ItemListener> lstItemListener = new List<ItemListener>();
	public void AddListener(ItemListener lsn)
	{
		if (!lstItemListener.Contains(lsn)) {
			lstItemListener.Add(lsn);
		}
	}
	public void RemoveListener(ItemListener lsn)
	{
		lstItemListener.Remove(lsn);
	}
}
