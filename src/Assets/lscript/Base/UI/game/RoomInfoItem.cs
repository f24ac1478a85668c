using System;
using System.Collections.Generic;
using UnityEngine;

public class RoomInfoItem : MonoBehaviour
{
	public GameObject goUIGame;
	public GameObject mRoomInfo;
	public GameObject mBlacklist;
	public GameObject minfo;
	public RoomSetup mRoomSetupWnd;
	public bool isOpened;
	public bool isOpenBlackList;
	/// <summary>
	/// This is server time in seconds. It is 0 while the room is waiting and the countdown is
	/// stopped.
	/// </summary>
	private int iGameStartTime;
	public UILabel lbRoomName;
	public UILabel lbCreateName;
	public UILabel lbStartTime;
	public UILabel lbSBBlind;
	public UILabel lbMaxCarry;
	public UILabel lbAllTime;
	public UILabel lbMinCarry;
	public UILabel lbMaxBuy;
	public UIToggle tgOpenIPLimit;
	public UIToggle tgOpenStraddle;
	public UIToggle tgOpenGPSLimit;
	public UIToggle tg27Play;
	public UIToggle tgAutoMuch;
	public BoxCollider bxOpenIPLimit;
	public BoxCollider bxOpenStraddle;
	public BoxCollider bxOpenGPSLimit;
	public BoxCollider bx27Play;
	public BoxCollider bxAutoMuch;
	public UILabel lbStraddle;
	public UILabel lbIPLimit;
	public UILabel lbGPSLimit;
	public UILabel lb27Play;
	public UILabel lbAutoMuch;
	public GameObject goAddRemark;
	public GameObject goShare;
	public UIButton btnStopDeal;
	public UIButton btnNotChat;
	public UIButton btnBlackList;
	public UIButton btnStrangerLimit;
	public UILabel lbStopDeal;
	public UILabel lbNotChat;
	public UILabel lbBlackList;
	public UILabel lbStrangerLimit;
	public UIToggle tgOpenVoice;
	public UIToggle tgScreenRotate;
	public UIToggle tgGameVoice;
	public UILabel lbCountDown;
	public GameObject goIP;
	public GameObject goGPS;
	private bool isNotChat;
	private bool isStopDeal;
	private bool isStrangerLimit;
	private string mstrRemark;
	private CfgDef.RemarkTagType mtag;
	public GameObject goPrefabBtn;
	public GameObject goPrefabPlayer;
	public GameObject NoneInfo;
	public UIGrid grAllPrefab;
	public List<BanBtnItem> lstGameoBject;
	public List<GameObject> lstEnterItem;
	public List<GameObject> lstSitDownItem;
	public List<GameObject> lstTalkItem;
	/// <summary>
	/// 0 means no blacklist group is expanded. 1, 2 and 3 match the iType of the enter, sit-down
	/// and chat headers.
	/// </summary>
	public int CurretnChoose;
	/// <summary>
	/// -1 means no creator id is known. ShowInfo stops early on it, and SendRemarkMsg sends
	/// nothing.
	/// </summary>
	private int iCreateID = -1;
	public Color cDisAble = new Color(0.28627452f, 0.4f, 0.5372549f);
	public Color cEnable = new Color(0.08235294f, 0.101960786f, 0.14509805f);
	private Color cLbEnAble = new Color(0.41960785f, 0.54509807f, 0.69803923f);
	private Color cLbDisAble = new Color(0.39215687f, 0.39215687f, 0.39215687f);
	private GameObject goForm;
	/// <summary>
	/// Only the Android back key closes the panel this way. It goes through HideInfo, so a first
	/// press only leaves the blacklist view.
	/// </summary>
	public void Update()
	{
		if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
		{
			this.HideInfo();
		}
	}
	public void ShowInfo()
	{
		this.isOpened = true;
		this.isOpenBlackList = false;
		// SetRoomInfo and the remark calls use this id, so it must be read before them.
		this.iCreateID = Singleton<RoomMgr>.Instance.GetCreateID();
		if (this.iCreateID == -1)
		{
			return;
		}
		if (AvatarUtility.MainRoleIsCreater())
		{
			this.mRoomInfo.SetActive(true);
			this.mBlacklist.SetActive(false);
			this.minfo.SetActive(true);
			this.SetRoomInfo(true);
		}
		else
		{
			this.mRoomInfo.SetActive(true);
			this.mBlacklist.SetActive(false);
			this.minfo.SetActive(false);
			this.SetRoomInfo(false);
		}
		GameProtocol.RoomOptions currentRoomOptions = Singleton<RoomMgr>.Instance.GetCurrentRoomOptions();
		if (currentRoomOptions == null)
		{
			return;
		}
		this.RushBtnState(currentRoomOptions);
		this.tgOpenVoice.value = Singleton<GameAudio>.Instance.bSoundEffOn;
		this.tgGameVoice.value = Singleton<GameAudio>.Instance.bGameVoiceOn;
		UIGame component = this.goUIGame.GetComponent<UIGame>();
		// The toggle shows "rotation allowed", which is the inverse of the UIGame lock flag.
		this.tgScreenRotate.value = !component.GetScreenLocked();
		this.mRoomSetupWnd.gameObject.SetActive(false);
	}
	/// <summary>
	/// Closing works in two steps. If the blacklist subpanel is open, only that is closed and the
	/// room info comes back. Otherwise the whole window is hidden and the repeating countdown is
	/// cancelled.
	/// </summary>
	public void HideInfo()
	{
		if (this.isOpenBlackList)
		{
			this.mRoomInfo.SetActive(true);
			this.mBlacklist.SetActive(false);
			this.isOpenBlackList = false;
			return;
		}
		base.CancelInvoke("SetremainingTime");
		base.gameObject.SetActive(false);
		this.mRoomSetupWnd.gameObject.SetActive(false);
		this.isOpened = false;
	}
	/// <summary>
	/// This refreshes the option buttons and the start time/countdown, with the same rules as
	/// SetRoomInfo. Any missing room, options or blind config leaves the panel as it is.
	/// </summary>
	public void RushStatus()
	{
		GameProtocol.RoomInfo roomInfoByRoomID = Singleton<RoomMgr>.Instance.GetRoomInfoByRoomID(-1);
		if (roomInfoByRoomID == null)
		{
			return;
		}
		GameProtocol.RoomOptions currentRoomOptions = Singleton<RoomMgr>.Instance.GetCurrentRoomOptions();
		if (currentRoomOptions == null)
		{
			return;
		}
		CfgDef.CFG_BetSet confByIDX = Singleton<ConfBlindSet>.Instance.GetConfByIDX(currentRoomOptions.para_id);
		if (confByIDX == null)
		{
			return;
		}
		this.RushBtnState(currentRoomOptions);
		if (roomInfoByRoomID.baseinfo.status == GameProtocol.RoomStatus.RS_WAIT)
		{
			if (this.lbStartTime)
			{
				this.lbStartTime.text = StringUtility.Localize(20000078u, "暂未开局:");
			}
			if (this.lbCountDown)
			{
				this.lbCountDown.text = string.Empty;
			}
			this.iGameStartTime = 0;
			base.CancelInvoke("SetremainingTime");
			return;
		}
		DateTime dateTimeByTime = Singleton<ServerTime>.Instance.GetDateTimeByTime32(roomInfoByRoomID.baseinfo.starttime);
		if (this.lbStartTime)
		{
			this.lbStartTime.text = StringUtility.Localize(20000057u, "开局时间:") + " " + string.Format(StringUtility.Localize(20000055u, "{0:D2}月{1:D2}日 {2:D2}:{3:D2}"), new object[]
			{
				dateTimeByTime.Month,
				dateTimeByTime.Day,
				dateTimeByTime.Hour,
				dateTimeByTime.Minute
			});
		}
		this.iGameStartTime = roomInfoByRoomID.baseinfo.starttime;
		// The timer is cancelled before it is restarted so repeated refreshes never stack several
		// repeating calls. The direct call fills the label without waiting the first second.
		base.CancelInvoke("SetremainingTime");
		base.InvokeRepeating("SetremainingTime", 1f, 1f);
		this.SetremainingTime();
	}
	private void SetRoomInfo(bool isCreater)
	{
		GameProtocol.RoomInfo roomInfoByRoomID = Singleton<RoomMgr>.Instance.GetRoomInfoByRoomID(-1);
		if (roomInfoByRoomID == null)
		{
			return;
		}
		GameProtocol.RoomOptions currentRoomOptions = Singleton<RoomMgr>.Instance.GetCurrentRoomOptions();
		if (currentRoomOptions == null)
		{
			return;
		}
		CfgDef.CFG_BetSet confByIDX = Singleton<ConfBlindSet>.Instance.GetConfByIDX(currentRoomOptions.para_id);
		if (confByIDX == null)
		{
			return;
		}
		if (this.lbRoomName)
		{
			this.lbRoomName.text = currentRoomOptions.name;
		}
		if (this.lbCreateName)
		{
			this.mstrRemark = Singleton<FriendMgr>.Instance.GetRemarkNameByPlayerID(this.iCreateID);
			// A personal remark for the creator takes precedence. With no remark, the room's
			// creator name is shown.
			if (this.mstrRemark != null)
			{
				this.lbCreateName.text = StringUtility.Localize(20000058u, "房主:") + " " + this.mstrRemark;
			}
			else
			{
				this.lbCreateName.text = StringUtility.Localize(20000058u, "房主:") + " " + Singleton<RoomMgr>.Instance.GetCurRoomCreateName();
			}
			this.mtag = Singleton<FriendMgr>.Instance.GetRemarkTagByPlayerID(this.iCreateID);
		}
		if (roomInfoByRoomID.baseinfo.status == GameProtocol.RoomStatus.RS_WAIT)
		{
			if (this.lbStartTime)
			{
				this.lbStartTime.text = StringUtility.Localize(20000078u, "暂未开局:");
			}
			if (this.lbCountDown)
			{
				this.lbCountDown.text = string.Empty;
			}
			this.iGameStartTime = 0;
			base.CancelInvoke("SetremainingTime");
		}
		else
		{
			DateTime dateTimeByTime = Singleton<ServerTime>.Instance.GetDateTimeByTime32(roomInfoByRoomID.baseinfo.starttime);
			if (this.lbStartTime)
			{
				this.lbStartTime.text = StringUtility.Localize(20000057u, "开局时间:") + " " + string.Format(StringUtility.Localize(20000055u, "{0:D2}月{1:D2}日 {2:D2}:{3:D2}"), new object[]
				{
					dateTimeByTime.Month,
					dateTimeByTime.Day,
					dateTimeByTime.Hour,
					dateTimeByTime.Minute
				});
			}
			this.iGameStartTime = roomInfoByRoomID.baseinfo.starttime;
			base.CancelInvoke("SetremainingTime");
			base.InvokeRepeating("SetremainingTime", 1f, 1f);
			this.SetremainingTime();
		}
		int num = Singleton<RoomMgr>.Instance.GetRoomBigBlind();
		int smallBlind = Singleton<RoomMgr>.Instance.GetSmallBlind();
		if (this.lbSBBlind)
		{
			this.lbSBBlind.text = StringUtility.Localize(20000056u, "盲    注:") + " " + smallBlind + "/" + num;
			// The ante is stored in ten-thousandths of the big blind. For example, ante 1000 with
			// big blind 200 gives 1000 * 200 / 10000 = 20, shown as "(20)". Integer division drops
			// fractions, and a result of 0 adds nothing.
			int num2 = currentRoomOptions.ante * confByIDX.m_BigBlind / 10000;
			if (num2 > 0)
			{
				this.lbSBBlind.text = this.lbSBBlind.text + "(" + num2 + ")";
			}
		}
		if (this.lbMaxCarry)
		{
			// -1 means there is no upper limit. Any other value is a multiple of m_MinTotalBlind,
			// e.g. 5 * 300 = 1500 before currency formatting.
			string text = (currentRoomOptions.max_carry == -1) ? StringUtility.Localize(20000098u, "无上限") : StringUtility.ToCurrency(currentRoomOptions.max_carry * confByIDX.m_MinTotalBlind);
			this.lbMaxCarry.text = StringUtility.Localize(10000027u, "单手最大带入记分牌数量") + ": " + text;
		}
		if (this.lbAllTime)
		{
			this.lbAllTime.text = StringUtility.Localize(20000061u, "牌局时间:") + " " + currentRoomOptions.time + StringUtility.Localize(20000059u, "分钟");
		}
		if (this.lbMinCarry)
		{
			// The minimum buy-in is counted in big blinds, e.g. small_buy 40 with big blind 200
			// gives 8000.
			this.lbMinCarry.text = StringUtility.Localize(10000059u, "单手最小带入记分牌数量") + ": " + StringUtility.ToCurrency(currentRoomOptions.small_buy * confByIDX.m_BigBlind);
		}
		if (this.lbMaxBuy)
		{
			string text2 = (currentRoomOptions.max_buy == -1) ? StringUtility.Localize(20000098u, "无上限") : StringUtility.ToCurrency(currentRoomOptions.max_buy * confByIDX.m_MinTotalBlind);
			this.lbMaxBuy.text = StringUtility.Localize(10000028u, "单人总带入记分牌上限") + ": " + text2;
		}
		this.UpdateIndiviUI(currentRoomOptions, isCreater);
		// The add-remark button is placed 20 units to the right of the rendered end of the creator
		// name. For that reason it must run after the name text is set.
		float x = this.lbCreateName.printedSize.x;
		this.goAddRemark.transform.localPosition = new Vector3(this.lbCreateName.transform.localPosition.x + x + 20f, this.lbCreateName.transform.localPosition.y, this.lbCreateName.transform.localPosition.z);
		bool @switch = ClientSwitchUtility.GetSwitch(GameProtocol.ClientSwitchType.CST_ShowIPGPS);
		this.goIP.SetActive(@switch);
		this.goGPS.SetActive(@switch);
		// Sharing is only offered for rooms outside a club, where the club id is 0.
		if (Singleton<RoomMgr>.Instance.GetClubIDInRoom() != 0)
		{
			this.goShare.SetActive(false);
		}
		else
		{
			this.goShare.SetActive(true);
		}
	}
	/// <summary>
	/// Permissions are looked up by the room's small blind. If there is no entry, every button
	/// keeps its previous state. isStopDeal, isNotChat and isStrangerLimit are set only here, and
	/// the click handlers read them to choose which request to send.
	/// </summary>
	private void RushBtnState(GameProtocol.RoomOptions moption)
	{
		int smallBlind = Singleton<RoomMgr>.Instance.GetSmallBlind();
		CfgDef.CFG_Promission promission = Singleton<ConfPromission>.Instance.GetPromission(smallBlind);
		if (promission == null)
		{
			return;
		}
		if (this.btnStopDeal && this.lbStopDeal)
		{
			if (!promission.m_bPause)
			{
				this.btnStopDeal.gameObject.SetActive(false);
				this.lbStopDeal.color = this.cDisAble;
			}
			else
			{
				GameProtocol.RoomStatus currentRoomStatus = Singleton<RoomMgr>.Instance.GetCurrentRoomStatus();
				// Deals can only be paused or resumed while a game is running. Waiting and ended
				// rooms hide the button.
				if (currentRoomStatus == GameProtocol.RoomStatus.RS_WAIT || currentRoomStatus == GameProtocol.RoomStatus.RS_END)
				{
					this.btnStopDeal.gameObject.SetActive(false);
					this.lbStopDeal.color = this.cDisAble;
					this.lbStopDeal.text = StringUtility.Localize(20000062u, "暂停发牌");
				}
				else
				{
					this.btnStopDeal.gameObject.SetActive(true);
					this.lbStopDeal.color = this.cEnable;
					if (currentRoomStatus != GameProtocol.RoomStatus.RS_PAUSE)
					{
						this.isStopDeal = false;
						this.lbStopDeal.text = StringUtility.Localize(20000062u, "暂停发牌");
					}
					else
					{
						this.isStopDeal = true;
						this.lbStopDeal.text = StringUtility.Localize(20000065u, "继续发牌");
					}
				}
			}
		}
		if (this.btnNotChat)
		{
			this.btnNotChat.gameObject.SetActive(promission.m_bBanRoomSpeak);
			if (promission.m_bBanRoomSpeak)
			{
				this.lbNotChat.color = this.cEnable;
			}
			else
			{
				this.lbNotChat.color = this.cDisAble;
			}
		}
		if (this.btnBlackList)
		{
			this.btnBlackList.gameObject.SetActive(promission.m_bBlackList);
			if (promission.m_bBlackList)
			{
				this.lbBlackList.color = this.cEnable;
			}
			else
			{
				this.lbBlackList.color = this.cDisAble;
			}
		}
		if (this.btnStrangerLimit)
		{
			this.btnStrangerLimit.gameObject.SetActive(promission.m_bLock);
			if (promission.m_bLock)
			{
				this.lbStrangerLimit.color = this.cEnable;
			}
			else
			{
				this.lbStrangerLimit.color = this.cDisAble;
			}
		}
		// Chat is considered banned when the room's voice option is off.
		this.isNotChat = !moption.voice;
		this.isStrangerLimit = moption.stranger;
		if (this.isNotChat)
		{
			if (this.lbNotChat)
			{
				this.lbNotChat.text = StringUtility.Localize(20000066u, "恢复聊天");
			}
		}
		else if (this.lbNotChat)
		{
			this.lbNotChat.text = StringUtility.Localize(20000063u, "禁止聊天");
		}
		if (this.isStrangerLimit)
		{
			if (this.lbStrangerLimit)
			{
				this.lbStrangerLimit.text = StringUtility.Localize(20000067u, "关闭陌生人限制");
			}
		}
		else if (this.lbStrangerLimit)
		{
			this.lbStrangerLimit.text = StringUtility.Localize(20000064u, "开启陌生人限制");
		}
	}
	public void OnClickStopDeal()
	{
		// The wait block covers the screen for up to 8 s while the request is pending. isStopDeal
		// itself changes only when RushBtnState runs again.
		UIWaitBlock.ShowUI(StringUtility.Localize(20000037u, "同步操作中..."), 8f, true, false, true);
		if (this.isStopDeal)
		{
			GameProtocol.HouseOwnerOper_Req houseOwnerOper_Req = new GameProtocol.HouseOwnerOper_Req();
			houseOwnerOper_Req.oper = GameProtocol.OperTypeByHouseOwner.OTHO_CONTINUE;
			NetUtility.Send<GameProtocol.HouseOwnerOper_Req>(houseOwnerOper_Req, Singleton<RoomMgr>.Instance.CurrentRoomid, 1, string.Empty);
		}
		else
		{
			GameProtocol.HouseOwnerOper_Req houseOwnerOper_Req2 = new GameProtocol.HouseOwnerOper_Req();
			houseOwnerOper_Req2.oper = GameProtocol.OperTypeByHouseOwner.OTHO_PAUSE;
			NetUtility.Send<GameProtocol.HouseOwnerOper_Req>(houseOwnerOper_Req2, Singleton<RoomMgr>.Instance.CurrentRoomid, 1, string.Empty);
		}
	}
	public void OnClickNotChat()
	{
		UIWaitBlock.ShowUI(StringUtility.Localize(20000037u, "同步操作中..."), 8f, true, false, true);
		if (this.isNotChat)
		{
			GameProtocol.HouseOwnerOper_Req houseOwnerOper_Req = new GameProtocol.HouseOwnerOper_Req();
			houseOwnerOper_Req.oper = GameProtocol.OperTypeByHouseOwner.OTHO_ALLOW_CHAT;
			NetUtility.Send<GameProtocol.HouseOwnerOper_Req>(houseOwnerOper_Req, Singleton<RoomMgr>.Instance.CurrentRoomid, 1, string.Empty);
		}
		else
		{
			GameProtocol.HouseOwnerOper_Req houseOwnerOper_Req2 = new GameProtocol.HouseOwnerOper_Req();
			houseOwnerOper_Req2.oper = GameProtocol.OperTypeByHouseOwner.OTHO_FORBID_CHAT;
			NetUtility.Send<GameProtocol.HouseOwnerOper_Req>(houseOwnerOper_Req2, Singleton<RoomMgr>.Instance.CurrentRoomid, 1, string.Empty);
		}
	}
	public void OnClickStrangerLimit()
	{
		// Locking asks for confirmation first, and unlocking is sent immediately.
		if (!this.isStrangerLimit)
		{
			string s = StringUtility.Localize(20000199u, "是否锁定房间？");
			// The callback is looked up by name on this object, so it must match OnSureLockRoom
			// exactly.
			UIMessageBox.ShowMessage(StringUtility.Localize(20000020u, "提示"), s, base.gameObject, "OnSureLockRoom", null);
		}
		else if (this.isStrangerLimit)
		{
			UIWaitBlock.ShowUI(StringUtility.Localize(20000037u, "同步操作中..."), 8f, true, false, true);
			GameProtocol.HouseOwnerOper_Req houseOwnerOper_Req = new GameProtocol.HouseOwnerOper_Req();
			houseOwnerOper_Req.oper = GameProtocol.OperTypeByHouseOwner.OTHO_UNLOCK;
			NetUtility.Send<GameProtocol.HouseOwnerOper_Req>(houseOwnerOper_Req, Singleton<RoomMgr>.Instance.CurrentRoomid, 1, string.Empty);
		}
	}
	public void OnSureLockRoom(UIMessageBox.Message msg)
	{
		if (msg.result == UIMessageBox.eResult.ok)
		{
			UIWaitBlock.ShowUI(StringUtility.Localize(20000037u, "同步操作中..."), 8f, true, false, true);
			GameProtocol.HouseOwnerOper_Req houseOwnerOper_Req = new GameProtocol.HouseOwnerOper_Req();
			houseOwnerOper_Req.oper = GameProtocol.OperTypeByHouseOwner.OTHO_LOCK;
			NetUtility.Send<GameProtocol.HouseOwnerOper_Req>(houseOwnerOper_Req, Singleton<RoomMgr>.Instance.CurrentRoomid, 1, string.Empty);
		}
	}
	public void OnClickBlackList()
	{
		this.mBlacklist.SetActive(true);
		this.mRoomSetupWnd.gameObject.SetActive(false);
		this.mRoomInfo.SetActive(false);
		this.isOpenBlackList = true;
		this.CurretnChoose = 0;
		this.RushBlackList();
	}
	public void OnClickChangeName()
	{
		UIMessageInput.ShowInput(base.gameObject, "SendRemarkMsg", this.mtag, this.mstrRemark);
	}
	public void SendRemarkMsg(GameProtocol.Remarks tRemark)
	{
		if (this.iCreateID == -1)
		{
			return;
		}
		UIWaitBlock.ShowUI(StringUtility.Localize(20000129u, "修改备注名..."), 8f, true, false, true);
		GameProtocol.Remarks remarks = new GameProtocol.Remarks();
		remarks.role_id = this.iCreateID;
		remarks.remarks = tRemark.remarks;
		remarks.tag_id = tRemark.tag_id;
		// The remark is added to the local friend list before the request is sent, so the new name
		// can be used without waiting for the reply.
		Singleton<FriendMgr>.Instance.AddLocalList(remarks);
		GameProtocol.SetRemarks_Req setRemarks_Req = new GameProtocol.SetRemarks_Req();
		setRemarks_Req.role_id = this.iCreateID;
		setRemarks_Req.remarks = tRemark.remarks;
		setRemarks_Req.tag_id = tRemark.tag_id;
		NetUtility.Send<GameProtocol.SetRemarks_Req>(setRemarks_Req, -1, 2, string.Empty);
	}
	public void OnVoiceChange()
	{
		bool value = this.tgOpenVoice.value;
		Singleton<GameAudio>.Instance.SetSoundOn(value);
	}
	public void OnGameVoice()
	{
		bool value = this.tgGameVoice.value;
		Singleton<GameAudio>.Instance.SetGameVoiceOn(value);
		this.goUIGame.SendMessage("RushBtnSoundStatus");
	}
	public void OnScreenRotateChange()
	{
		bool value = this.tgScreenRotate.value;
		UIGame component = this.goUIGame.GetComponent<UIGame>();
		if (component != null)
		{
			component.SetScreenLocked(!value);
		}
	}
	public void ChangeRoomCreateName(string mname)
	{
		this.lbCreateName.text = StringUtility.Localize(20000058u, "房主:") + " " + mname;
	}
	private void SetremainingTime()
	{
		// This is the elapsed time in whole seconds since the game started. For example, 3725 s
		// shows as 01:02:05.
		int num = Singleton<ServerTime>.Instance.CurServerTime - this.iGameStartTime;
		string text = StringUtility.Localize(20000088u, "进行时间:");
		// Below 100 hours the hour is padded to two digits. From 100 hours on it is printed in
		// full, e.g. 360000 s shows as 100:00:00.
		if (num / 3600 < 100)
		{
			text += string.Format("{0:D2}:{1:D2}:{2:D2}", num / 3600, num / 60 % 60, num % 60);
		}
		else
		{
			text += string.Format("{0}:{1:D2}:{2:D2}", num / 3600, num / 60 % 60, num % 60);
		}
		this.lbCountDown.text = text;
	}
	public void RushBlackList()
	{
		if (this.goPrefabBtn)
		{
			this.goPrefabBtn.SetActive(false);
		}
		if (this.goPrefabPlayer)
		{
			this.goPrefabPlayer.SetActive(false);
		}
		foreach (BanBtnItem current in this.lstGameoBject)
		{
			// Destroy only takes effect after the current frame, so the object is deactivated
			// first. That way it drops out of the grid layout at once and is not counted by
			// Reposition below.
			if (current != null)
			{
				current.gameObject.SetActive(false);
				UnityEngine.Object.Destroy(current.gameObject);
			}
		}
		foreach (GameObject current2 in this.lstEnterItem)
		{
			if (current2 != null)
			{
				current2.SetActive(false);
				UnityEngine.Object.Destroy(current2);
			}
		}
		foreach (GameObject current3 in this.lstSitDownItem)
		{
			if (current3 != null)
			{
				current3.SetActive(false);
				UnityEngine.Object.Destroy(current3);
			}
		}
		foreach (GameObject current4 in this.lstTalkItem)
		{
			if (current4 != null)
			{
				current4.SetActive(false);
				UnityEngine.Object.Destroy(current4);
			}
		}
		this.lstGameoBject.Clear();
		this.lstEnterItem.Clear();
		this.lstSitDownItem.Clear();
		this.lstTalkItem.Clear();
		List<GameProtocol.RoleInfoInRoom> enterBlackList = Singleton<RoomMgr>.Instance.GetEnterBlackList();
		List<GameProtocol.RoleInfoInRoom> sitDownBlackList = Singleton<RoomMgr>.Instance.GetSitDownBlackList();
		List<GameProtocol.RoleInfoInRoom> talkBlackList = Singleton<RoomMgr>.Instance.GetTalkBlackList();
		BanBtnItem banBtnItem = this.CreateGameObject<BanBtnItem>(this.goPrefabBtn, "0btnEnter", true);
		banBtnItem.lbType.text = StringUtility.Localize(20000084u, "禁止进入") + "(" + enterBlackList.Count + ")";
		banBtnItem.iType = 1;
		banBtnItem.isCheck = false;
		banBtnItem.RushBtn();
		this.lstGameoBject.Add(banBtnItem);
		for (int i = 0; i < enterBlackList.Count; i++)
		{
			// The names start with the group digit, and rows get a two-digit index. If the grid
			// orders children by name, each header ("0btn…" sorts before "0enter…") comes before
			// its own rows and the groups stay in the order 0, 1, 2. That order holds for up to
			// 100 rows per group.
			string text = string.Format("0enterItem{0:D2}", i);
			bool isShow = this.CurretnChoose == 1;
			BlackListItem blackListItem = this.CreateGameObject<BlackListItem>(this.goPrefabPlayer, text, isShow);
			blackListItem.SetInfo(enterBlackList[i].icon, enterBlackList[i].id, enterBlackList[i].icon, enterBlackList[i].name, 1, enterBlackList[i].ban);
			this.lstEnterItem.Add(blackListItem.gameObject);
		}
		BanBtnItem banBtnItem2 = this.CreateGameObject<BanBtnItem>(this.goPrefabBtn, "1btnSitDown", true);
		banBtnItem2.lbType.text = StringUtility.Localize(20000085u, "禁止入座") + "(" + sitDownBlackList.Count + ")";
		banBtnItem2.iType = 2;
		banBtnItem2.isCheck = false;
		banBtnItem2.RushBtn();
		this.lstGameoBject.Add(banBtnItem2);
		for (int j = 0; j < sitDownBlackList.Count; j++)
		{
			string text2 = string.Format("1sitDownItem{0:D2}", j);
			bool isShow2 = this.CurretnChoose == 2;
			BlackListItem blackListItem2 = this.CreateGameObject<BlackListItem>(this.goPrefabPlayer, text2, isShow2);
			blackListItem2.SetInfo(sitDownBlackList[j].icon, sitDownBlackList[j].id, sitDownBlackList[j].icon, sitDownBlackList[j].name, 2, sitDownBlackList[j].ban);
			this.lstSitDownItem.Add(blackListItem2.gameObject);
		}
		BanBtnItem banBtnItem3 = this.CreateGameObject<BanBtnItem>(this.goPrefabBtn, "2btnTalk", true);
		banBtnItem3.lbType.text = StringUtility.Localize(20000086u, "禁止聊天") + "(" + talkBlackList.Count + ")";
		banBtnItem3.iType = 3;
		banBtnItem3.isCheck = false;
		banBtnItem3.RushBtn();
		this.lstGameoBject.Add(banBtnItem3);
		for (int k = 0; k < talkBlackList.Count; k++)
		{
			string text3 = string.Format("2talkItem{0:D2}", k);
			bool isShow3 = this.CurretnChoose == 3;
			BlackListItem blackListItem3 = this.CreateGameObject<BlackListItem>(this.goPrefabPlayer, text3, isShow3);
			blackListItem3.SetInfo(talkBlackList[k].icon, talkBlackList[k].id, talkBlackList[k].icon, talkBlackList[k].name, 3, talkBlackList[k].ban);
			this.lstTalkItem.Add(blackListItem3.gameObject);
		}
		GameObject gameObject = GameObject.Find("GameFramework");
		UIAnim component = gameObject.GetComponent<UIAnim>();
		// Only the three group headers count here. Rows are created hidden unless their group
		// matches CurretnChoose, and OnClickBlackList resets that to 0 first.
		int count = 3;
		component.UpdateNoneObj(count, this.grAllPrefab, this.NoneInfo, 0);
		this.grAllPrefab.Reposition();
	}
	/// <summary>
	/// The clone copies the prefab's local position. Rotation and scale are reset after reparenting
	/// because setting transform.parent keeps the world transform. If the prefab has no T, one is
	/// added, so the result is never null.
	/// </summary>
	private T CreateGameObject<T>(GameObject goPrefab, string Name, bool isShow = false) where T : MonoBehaviour
	{
		GameObject gameObject = UnityEngine.Object.Instantiate(goPrefab) as GameObject;
		gameObject.transform.parent = this.grAllPrefab.transform;
		gameObject.transform.localPosition = new Vector3(goPrefab.transform.localPosition.x, goPrefab.transform.localPosition.y, goPrefab.transform.localPosition.z);
		gameObject.transform.localRotation = Quaternion.identity;
		gameObject.transform.localScale = Vector3.one;
		gameObject.SetActive(isShow);
		gameObject.name = Name;
		T t = gameObject.GetComponent<T>();
		if (t == null)
		{
			t = gameObject.AddComponent<T>();
		}
		return t;
	}
	public void RushGrInfo(int itype, bool ischecked)
	{
		// The header logic depends on exactly the three headers that RushBlackList creates. Any
		// other count means the list has not been built.
		if (this.lstGameoBject == null || this.lstGameoBject.Count != 3)
		{
			return;
		}
		// Checking one header unchecks the other two, so at most one group is expanded.
		if (ischecked)
		{
			foreach (BanBtnItem current in this.lstGameoBject)
			{
				if (current.iType != itype)
				{
					current.isCheck = false;
					current.RushBtn();
				}
			}
		}
		// The rows of the currently open group are always hidden first. This happens before the
		// open group is compared with itype.
		switch (this.CurretnChoose)
		{
		case 1:
			this.HideListGameObject(this.lstEnterItem, false);
			break;
		case 2:
			this.HideListGameObject(this.lstSitDownItem, false);
			break;
		case 3:
			this.HideListGameObject(this.lstTalkItem, false);
			break;
		}
		int num = 3;
		// Clicking the header of the group that is already open collapses it, leaving only the
		// three headers visible.
		if (itype == this.CurretnChoose)
		{
			this.CurretnChoose = 0;
			GameObject gameObject = GameObject.Find("GameFramework");
			UIAnim component = gameObject.GetComponent<UIAnim>();
			component.UpdateNoneObj(num, this.grAllPrefab, this.NoneInfo, 0);
			this.grAllPrefab.Reposition();
			return;
		}
		switch (itype)
		{
		case 1:
			// The visible count is the three headers plus the rows of the newly opened group.
			num += this.lstEnterItem.Count;
			this.HideListGameObject(this.lstEnterItem, true);
			break;
		case 2:
			num += this.lstSitDownItem.Count;
			this.HideListGameObject(this.lstSitDownItem, true);
			break;
		case 3:
			num += this.lstTalkItem.Count;
			this.HideListGameObject(this.lstTalkItem, true);
			break;
		}
		this.CurretnChoose = itype;
		GameObject gameObject2 = GameObject.Find("GameFramework");
		UIAnim component2 = gameObject2.GetComponent<UIAnim>();
		component2.UpdateNoneObj(num, this.grAllPrefab, this.NoneInfo, 0);
		this.grAllPrefab.Reposition();
	}
	private void HideListGameObject(List<GameObject> lstgo, bool isSHow)
	{
		if (lstgo == null || lstgo.Count == 0)
		{
			return;
		}
		foreach (GameObject current in lstgo)
		{
			current.SetActive(isSHow);
		}
	}
	public void SendMessageToServer(int itype, int iplayerid, int iban)
	{
		int num = iban;
		switch (itype)
		{
		case 1:
			// The ban value is a bit mask with one bit per group: 1 for enter, 2 for sit-down, 4
			// for chat. Each case clears only its own group's bit, so this method can only lift a
			// ban. For example, iban 7 with itype 2 gives 7 & 5 = 5.
			num &= 6;
			break;
		case 2:
			num &= 5;
			break;
		case 3:
			num &= 3;
			break;
		}
		// If the bit was already clear, nothing changes and no request or wait block is raised. An
		// itype outside 1..3 also lands here.
		if (num == iban)
		{
			return;
		}
		UIWaitBlock.ShowUI(StringUtility.Localize(20000037u, "同步操作中..."), 8f, true, false, true);
		GameProtocol.InsertBlackList_Req insertBlackList_Req = new GameProtocol.InsertBlackList_Req();
		insertBlackList_Req.roleid = iplayerid;
		insertBlackList_Req.ban = num;
		NetUtility.Send<GameProtocol.InsertBlackList_Req>(insertBlackList_Req, Singleton<RoomMgr>.Instance.CurrentRoomid, 1, string.Empty);
	}
	public void UpdateName(int iPlayerID, string strRemark)
	{
		if (iPlayerID != this.iCreateID)
		{
			return;
		}
		// An empty remark falls back to the room's creator name.
		if (strRemark == string.Empty)
		{
			this.lbCreateName.text = StringUtility.Localize(20000058u, "房主:") + " " + Singleton<RoomMgr>.Instance.GetCurRoomCreateName();
		}
		else
		{
			this.lbCreateName.text = StringUtility.Localize(20000058u, "房主:") + " " + strRemark;
		}
		float x = this.lbCreateName.width;
		this.goAddRemark.transform.localPosition = new Vector3(this.lbCreateName.transform.localPosition.x + x + 20f, this.lbCreateName.transform.localPosition.y, this.lbCreateName.transform.localPosition.z);
		this.mtag = Singleton<FriendMgr>.Instance.GetRemarkTagByPlayerID(this.iCreateID);
		this.mstrRemark = strRemark;
	}
	public void OnClickSetup()
	{
		this.mRoomSetupWnd.gameObject.SetActive(true);
		this.mRoomSetupWnd.OnOpenThisWnd();
	}
	public void OnClickShare()
	{
		GameProtocol.RoomOptions currentRoomOptions = Singleton<RoomMgr>.Instance.GetCurrentRoomOptions();
		int roomBigBlind = Singleton<RoomMgr>.Instance.GetRoomBigBlind();
		int smallBlind = Singleton<RoomMgr>.Instance.GetSmallBlind();
		if (currentRoomOptions != null)
		{
			GameObject gameObject = Resources.Load("Prefab/UIShareroom") as GameObject;
			if (gameObject != null)
			{
				GameObject gameObject2 = GameObject.Find("Anchor_Center_Out");
				this.goForm = (UnityEngine.Object.Instantiate(gameObject) as GameObject);
				if (gameObject2 != null && this.goForm != null)
				{
					// The prefab's local scale and position are captured before reparenting and
					// restored afterwards, because setting the parent keeps the world values
					// instead.
					Vector3 localScale = this.goForm.transform.localScale;
					Vector3 localPosition = this.goForm.transform.localPosition;
					this.goForm.name = "UIShareroom";
					this.goForm.transform.parent = gameObject2.transform;
					this.goForm.transform.localPosition = localPosition;
					this.goForm.transform.localScale = localScale;
					this.goForm.SetActive(true);
					UIShareRoom component = this.goForm.GetComponent<UIShareRoom>();
					if (component)
					{
						component.SetInvitationInfo();
						ScreenShotUtility.ScreenShotToBytes1(this.goForm, new ScreenShotUtility.GetBytesCallBack(this.GetBytesCallBack), component.us_Bg.height, component.us_Bg.transform.localPosition.y, 640f);
					}
				}
				// The share form stays alive until GetBytesCallBack destroys it.
				gameObject = null;
				gameObject2 = null;
			}
		}
	}
	public void GetBytesCallBack(byte[] btyes)
	{
		UIShare.OpenShareWnd(SHARE_TYPE.ST_PIC, StringUtility.Localize(50070020u, "德友圈"), string.Empty, "http://www.share.example", btyes, "UIGame");
		if (this.goForm)
		{
			this.goForm.SetActive(false);
			UnityEngine.Object.Destroy(this.goForm);
		}
	}
	public void OnClickStraddele()
	{
		GameProtocol.RoomOptions currentRoomOptions = Singleton<RoomMgr>.Instance.GetCurrentRoomOptions();
		if (currentRoomOptions == null)
		{
			return;
		}
		// Only a real difference from the stored options is sent. A toggle that merely mirrors the
		// options produces no request.
		if (currentRoomOptions.straddle != this.tgOpenStraddle.value)
		{
			this.SendMessage(GameProtocol.ChangRoomSetupType.CRST_STRADDLE, this.tgOpenStraddle.value);
		}
	}
	public void OnClickIPLimit()
	{
	}
	public void OnClickGPSLimit()
	{
	}
	public void OnClick27play()
	{
		GameProtocol.RoomOptions currentRoomOptions = Singleton<RoomMgr>.Instance.GetCurrentRoomOptions();
		if (currentRoomOptions == null)
		{
			return;
		}
		if (currentRoomOptions.deuce_seven != this.tg27Play.value)
		{
			this.SendMessage(GameProtocol.ChangRoomSetupType.CRST_DEUCE_SEVEN, this.tg27Play.value);
		}
	}
	public void OnClickAutoMuch()
	{
		GameProtocol.RoomOptions currentRoomOptions = Singleton<RoomMgr>.Instance.GetCurrentRoomOptions();
		if (currentRoomOptions == null)
		{
			return;
		}
		if (currentRoomOptions.auto_muck != this.tgAutoMuch.value)
		{
			this.SendMessage(GameProtocol.ChangRoomSetupType.CRST_AUTOMUCK, this.tgAutoMuch.value);
		}
	}
	/// <summary>
	/// Toggle values are always copied from the options. Who may edit them depends on isCreater and
	/// the small-blind permission.
	/// </summary>
	public void UpdateIndiviUI(GameProtocol.RoomOptions mOption, bool isCreater)
	{
		if (this.tgOpenStraddle)
		{
			this.tgOpenStraddle.value = mOption.straddle;
		}
		if (this.tgOpenIPLimit)
		{
			this.tgOpenIPLimit.value = mOption.ip_limit;
		}
		if (this.tgOpenGPSLimit)
		{
			this.tgOpenGPSLimit.value = mOption.gps_limit;
		}
		if (this.tg27Play)
		{
			this.tg27Play.value = mOption.deuce_seven;
		}
		if (this.tgAutoMuch)
		{
			this.tgAutoMuch.value = mOption.auto_muck;
		}
		if (this.goAddRemark)
		{
			this.goAddRemark.SetActive(!isCreater);
		}
		if (isCreater)
		{
			int smallBlind = Singleton<RoomMgr>.Instance.GetSmallBlind();
			CfgDef.CFG_Promission promission = Singleton<ConfPromission>.Instance.GetPromission(smallBlind);
			// With no permission entry, the colliders and colours keep their old state, and the
			// IP/GPS and 2-7 visibility below is skipped too.
			if (promission == null)
			{
				return;
			}
			// IP and GPS limits are shown but can never be edited here, even by the creator.
			if (this.bxOpenIPLimit)
			{
				this.bxOpenIPLimit.enabled = false;
			}
			if (this.bxOpenGPSLimit)
			{
				this.bxOpenGPSLimit.enabled = false;
			}
			if (this.bx27Play)
			{
				this.bx27Play.enabled = promission.m_27Play;
			}
			if (this.bxAutoMuch)
			{
				// Auto-muck is the only option the creator can always change. Straddle and 2-7
				// follow the permission.
				this.bxAutoMuch.enabled = true;
			}
			if (this.bxOpenStraddle)
			{
				this.bxOpenStraddle.enabled = promission.m_bStraddle;
			}
			if (this.lbAutoMuch)
			{
				this.lbAutoMuch.color = this.cLbEnAble;
			}
			if (this.lb27Play)
			{
				this.lb27Play.color = ((!promission.m_27Play) ? this.cLbDisAble : this.cLbEnAble);
			}
			if (this.lbIPLimit)
			{
				this.lbIPLimit.color = this.cLbDisAble;
			}
			if (this.lbGPSLimit)
			{
				this.lbGPSLimit.color = this.cLbDisAble;
			}
			if (this.lbStraddle)
			{
				this.lbStraddle.color = ((!promission.m_bStraddle) ? this.cLbDisAble : this.cLbEnAble);
			}
			// The active sprite is only visible when a toggle is on, so it is only tinted then.
			if (this.tgOpenStraddle.value)
			{
				this.tgOpenStraddle.activeSprite.color = ((!promission.m_bStraddle) ? this.cLbDisAble : Color.white);
			}
			if (this.tgOpenIPLimit.value)
			{
				this.tgOpenIPLimit.activeSprite.color = this.cLbDisAble;
			}
			if (this.tgOpenGPSLimit.value)
			{
				this.tgOpenGPSLimit.activeSprite.color = this.cLbDisAble;
			}
			if (this.tg27Play.value)
			{
				this.tg27Play.activeSprite.color = ((!promission.m_27Play) ? this.cLbDisAble : Color.white);
			}
			if (this.tgAutoMuch.value)
			{
				this.tgAutoMuch.activeSprite.color = Color.white;
			}
		}
		else
		{
			if (this.bxOpenIPLimit)
			{
				this.bxOpenIPLimit.enabled = false;
			}
			if (this.bxOpenGPSLimit)
			{
				this.bxOpenGPSLimit.enabled = false;
			}
			if (this.bx27Play)
			{
				this.bx27Play.enabled = false;
			}
			if (this.bxAutoMuch)
			{
				this.bxAutoMuch.enabled = false;
			}
			if (this.bxOpenStraddle)
			{
				this.bxOpenStraddle.enabled = false;
			}
			if (this.lb27Play)
			{
				this.lb27Play.color = this.cLbDisAble;
			}
			if (this.lbIPLimit)
			{
				this.lbIPLimit.color = this.cLbDisAble;
			}
			if (this.lbGPSLimit)
			{
				this.lbGPSLimit.color = this.cLbDisAble;
			}
			if (this.lbStraddle)
			{
				this.lbStraddle.color = this.cLbDisAble;
			}
			if (this.lbAutoMuch)
			{
				this.lbAutoMuch.color = this.cLbDisAble;
			}
			if (this.tgOpenStraddle.value)
			{
				this.tgOpenStraddle.activeSprite.color = this.cLbDisAble;
			}
			if (this.tgOpenIPLimit.value)
			{
				this.tgOpenIPLimit.activeSprite.color = this.cLbDisAble;
			}
			if (this.tgOpenGPSLimit.value)
			{
				this.tgOpenGPSLimit.activeSprite.color = this.cLbDisAble;
			}
			if (this.tg27Play.value)
			{
				this.tg27Play.activeSprite.color = this.cLbDisAble;
			}
			if (this.tgAutoMuch.value)
			{
				this.tgAutoMuch.activeSprite.color = this.cLbDisAble;
			}
		}
		bool @switch = ClientSwitchUtility.GetSwitch(GameProtocol.ClientSwitchType.CST_ShowIPGPS);
		this.tgOpenIPLimit.gameObject.SetActive(@switch);
		this.tgOpenGPSLimit.gameObject.SetActive(@switch);
		// The 2-7 option exists only for Texas games, and only when its client switch is on.
		if (mOption.game_type == GameProtocol.GameType.GT_TEXAS)
		{
			@switch = ClientSwitchUtility.GetSwitch(GameProtocol.ClientSwitchType.CST_27Switch);
			this.tg27Play.gameObject.SetActive(@switch);
		}
		else
		{
			this.tg27Play.gameObject.SetActive(false);
		}
	}
	/// <summary>
	/// This overloads Unity's Component.SendMessage by argument types. A call with a
	/// ChangRoomSetupType and a bool reaches this method, not the Unity one. The bool is sent as 1
	/// or 0.
	/// </summary>
	private void SendMessage(GameProtocol.ChangRoomSetupType mtype, bool tgValue)
	{
		GameProtocol.ChangeRoomSetup_Req changeRoomSetup_Req = new GameProtocol.ChangeRoomSetup_Req();
		GameProtocol.ChangRoomSetupNode changRoomSetupNode = new GameProtocol.ChangRoomSetupNode();
		changRoomSetupNode.type = mtype;
		changRoomSetupNode.value = (tgValue ? 1 : 0);
		changeRoomSetup_Req.node.Add(changRoomSetupNode);
		NetUtility.Send<GameProtocol.ChangeRoomSetup_Req>(changeRoomSetup_Req, Singleton<RoomMgr>.Instance.CurrentRoomid, 1, string.Empty);
	}
}
