using UnityEngine;
using System.Collections;

public class PlayerDeskInfo : MonoBehaviour {
	public UISprite spSitNull;						//空椅子背景
	public UILabel lbSitNull;

	public UISprite spMoneyBG;						//筹码背景

	public UISprite spHeadBG;						//头像背景

	public UISprite spCDBG;							//倒计时背景

	public UISprite spPlayerBG;						//玩家信息背景
	public UILabel lbPlayerName;					//玩家名称
	public UITexture spPlayerHead;					//玩家头像
	public UILabel lbPlayerBetNum;					//玩家筹码

	public UIGame ItemUIGame;

	public PlayerHanderPocker mShowPockers;				//玩家手牌

	public UISprite spShowCD;						//倒计时
	public UILabel lbTimeDis;						//剩余时间
	
	public UISprite spStatue;						//玩家状态
	public UILabel lbStatue;						//玩家状态

	public GameProtocol.PosInfo mPos;
	public GameProtocol.RoleInfoInRoom mPlayer;

	public GameObject goWinTips;					//底池获得
	public GameObject goInsurance;					//保险隔离

	public UISprite spTag;							//标签
	
	public int iRaiseDir;							//下注边
	
	public int mIdx;								//位置号
	public int mPlayerDeskIdx;						
	
	private float mWaitCD = 15.0f;					// 秒
	private float fAllCdTime = 15.0f;
	private bool  isShowCD = false;
	
	public GameObject goFlyBet;							//飞向底池的筹码
	public GameObject goFGBlock;						//发光效果遮罩

	private bool isShowNoTimeTips;

	Color cBuyBetTips = new Color(255.0f / 255.0f, (float)95 / 255.0f, (float)95 / 255.0f);			//买底池警告
	Color cSelfBet = new Color(196.0f / 255.0f, 211.0f / 255.0f, 252.0f / 255.0f);	//正常状态颜色

	public PlayerRaiseInfo mMainPot;					//主底池

	public UISpritePlay spPlayer;									//表情
	public UISprite spExpression;
	string sConfigPathInResource = "Atlas/Expression/";

	public GameObject goAllinTips;								//弹出all in tips

	public UIPortraitComponent Portrait;
	
	public long				iEndServerTime;

	private float fWide;
	private float fHeight;
	private float fXleft;
	private float fXRight;
	private float fYUp;
	private float fYDown;

	public GameObject goMoveInfo;
	public ParticleSystem psMoveInfo;

	private float fAtan1;
	private float fAtan2;

	private bool isShowTime;
	private int iEndTime;

	public UIPanel panel;

	private bool isShowBuyTetTips;
	private int iTipsBuyBetTime;

	private int itempgetnum;

	private int iTempDecueSevenBet = -1;
	
	private void Start()
	{
		if(goFlyBet)
			goFlyBet.SetActive(false);
		if(goFGBlock)
			goFGBlock.SetActive(false);
		if(spShowCD)
		{
			fWide = spShowCD.width - 6;
			fHeight = spShowCD.height - 6;
			fXleft = spShowCD.transform.localPosition.x - fWide/2;
			fXRight = spShowCD.transform.localPosition.x + fWide/2;
			fYUp = spShowCD.transform.localPosition.y + fHeight/2;
			fYDown = spShowCD.transform.localPosition.y - fHeight/2;

			float fX = Mathf.Atan(fWide/fHeight);
			float fY = (Mathf.PI / 2) - fX;
			fAtan1 = fX * 4 / Mathf.PI;
			fAtan2 = fY * 4 / Mathf.PI;
		}
	}

	public void Init(int idx)
	{
		if(idx < 0)
			return;
		if(mPos==null)
			return;
		mIdx = idx;
		
		lbPlayerName.text = string.Empty;
		lbPlayerName.color = cSelfBet;
		lbPlayerBetNum.text = string.Empty;
		lbTimeDis.text = string.Empty;
		mPlayer = null;
		isShowBuyTetTips = false;
		iTipsBuyBetTime = 0;
		spSitNull.gameObject.SetActive(true);
		spPlayerBG.gameObject.SetActive(false);
		lbPlayerName.gameObject.SetActive(false);
		lbPlayerBetNum.gameObject.SetActive(false);
		spStatue.gameObject.SetActive(false);
		lbStatue.gameObject.SetActive(false);
		spMoneyBG.gameObject.SetActive(false);
		spHeadBG.gameObject.SetActive(false);
		spCDBG.gameObject.SetActive(false);
		if(Portrait)
		{
			Portrait.ttPortrait.gameObject.SetActive(false);
			Portrait.SetPortrait("Texture/Portrait/sit_null");
		}
		if(spTag)
			spTag.gameObject.SetActive(false);
		if(mShowPockers)
		{
			mShowPockers.gameObject.SetActive(false);
			mShowPockers.HideAllPokers();
		}
		spShowCD.gameObject.SetActive(false);
		isShowCD = false;
		if(goFGBlock)
			goFGBlock.SetActive(false);
		isShowNoTimeTips = false;

		if(mPos.status == GameProtocol.PosStatus.POS_KEEP)				//留座状态
		{
			spStatue.gameObject.SetActive(true);
			lbStatue.gameObject.SetActive(true);
			spStatue.spriteName = PlayerItem.cKeepPos;
			lbStatue.text = StringUtility.Localize(20000281, "留座");
			lbPlayerName.color = new Color(0.7f,0.7f,0.7f,1.0f);
			lbPlayerBetNum.color = Color.grey;
			spPlayerHead.color = new Color(1,1,1,0.3f);
			isShowTime = true;
		}
		else
		{
			isShowTime = false;
		}
		spExpression.gameObject.SetActive(false);

		if(goWinTips)
			goWinTips.SetActive(false);

		if(goAllinTips)
			goAllinTips.SetActive(false);

		if(goMoveInfo)
			goMoveInfo.SetActive(false);
	}

	public void OnPlayerSitDown(bool isShowCard)		//玩家坐下事件
	{
		spSitNull.gameObject.SetActive(false);
		spPlayerBG.gameObject.SetActive(true);
		lbPlayerName.gameObject.SetActive(true);
		lbPlayerBetNum.gameObject.SetActive(true);

		spMoneyBG.gameObject.SetActive(true);
		spHeadBG.gameObject.SetActive(true);
		spCDBG.gameObject.SetActive(false);

		string sPlayerName = StringUtility.SubStringByByte(mPlayer.name,12,true);
		string sRemarkName = Singleton<FriendMgr>.Instance.GetRemarkNameByPlayerID(mPlayer.id);
		if(sRemarkName != null)
		{
			sPlayerName = StringUtility.SubStringByByte(sRemarkName,12,true);
		}
		lbPlayerName.text = sPlayerName;
		SetTagShowStatus(mPlayer.id);

		lbPlayerName.color = cSelfBet;
		isShowBuyTetTips = false;
		iTipsBuyBetTime = 0;
		if(Portrait)
		{
			if(this.mPlayer.icon == 0)
				Portrait.setDefault();
			else
				Portrait.SetPortrait(this.mPlayer.icon,true);
			Portrait.ttPortrait.gameObject.SetActive(true);
		}
		spPlayerHead.color = Color.white;
		lbPlayerBetNum.text = StringUtility.ToCurrency(mPlayer.jetton);
		lbPlayerBetNum.color = cSelfBet;
		spStatue.gameObject.SetActive(false);
		lbStatue.gameObject.SetActive(false);

		mIdx = mPlayer.position;
		if(!isShowCard && mShowPockers)
		{
			mShowPockers.gameObject.SetActive(false);
			mShowPockers.HideAllPokers();
		}
		spShowCD.gameObject.SetActive(false);
		isShowCD = false;
		isShowNoTimeTips = false;
		lbTimeDis.text = string.Empty;

		if(mPos == null)
			return;

		if(mPos.status == GameProtocol.PosStatus.POS_KEEP)				//留座状态
		{
			spStatue.gameObject.SetActive(true);
			lbStatue.gameObject.SetActive(true);
			spStatue.spriteName = PlayerItem.cKeepPos;
			lbStatue.text = StringUtility.Localize(20000281, "留座");
			lbPlayerName.color = new Color(0.7f,0.7f,0.7f,1.0f);
			lbPlayerBetNum.color = Color.grey;
			spPlayerHead.color = new Color(1,1,1,0.3f);
			isShowTime = true;
			iEndTime = mPos.kp_time + 180;
		}
		else
		{
			isShowTime = false;
			GameProtocol.RoomStatus iRoomStatus = Singleton<RoomMgr>.Instance.GetCurrentRoomStatus();
			if(mPos.roleStatus == GameProtocol.RoleStatus.POS_F
				&& Singleton<RoomMgr>.Instance.GetCurrentGameStatus()!=GameProtocol.GameStatus.ST_GAME_INC_BET)	//弃牌状态
			{
				spStatue.gameObject.SetActive(true);
				lbStatue.gameObject.SetActive(true);
				spStatue.spriteName = PlayerItem.cFlod;
				lbStatue.text = StringUtility.Localize(20000052, "弃牌");
				spPlayerHead.color = new Color(1,1,1,0.3f);
			}
			else if(mPos.roleStatus == GameProtocol.RoleStatus.POS_WAIT)		//等待状态
			{
				if(iRoomStatus != GameProtocol.RoomStatus.ST_RESULTING)
				{
					lbPlayerBetNum.text = StringUtility.Localize(20000212, "等待下一局");
				}
			}
			else
			{
				if(iRoomStatus == GameProtocol.RoomStatus.SHOW_CARD || iRoomStatus == GameProtocol.RoomStatus.RESULTING)
				{
					lbPlayerBetNum.text = StringUtility.Localize(20000212, "等待下一局");
				}
			}
		}

		spExpression.gameObject.SetActive(false);
		if(goWinTips)
			goWinTips.SetActive(false);

		if(mPos.isallin)
		{
			if(goAllinTips)
				goAllinTips.SetActive(true);

			spStatue.gameObject.SetActive(true);
			lbStatue.gameObject.SetActive(true);
			spStatue.spriteName = PlayerItem.cAllIn;
			lbStatue.text = StringUtility.Localize(20000282, "AllIn");
		}
		else
		{
			if(goAllinTips)
				goAllinTips.SetActive(false);
		}

		if(goMoveInfo)
			goMoveInfo.SetActive(false);
		if(goFGBlock)
			goFGBlock.SetActive(false);
	}

	public void OnClickPlayer()
	{
		if(this.mPlayer != null)
			ShowPlayerInfo();
		else
		{
			if(ItemUIGame)
				ItemUIGame.ShowAddBet(mIdx);
		}
	}

	private void ShowPlayerInfo()
	{
		//玩家点击时的显示信息
		if(ItemUIGame)
			ItemUIGame.ShowOtherRoleInfo(mPlayer.id);
	}

	public void ChangePlayerStatus(GameProtocol.OperType mOper,bool bNameGray = false,bool bHeadGray= false)
	{
		if(mPlayer == null)
			return;

		lbPlayerBetNum.text = StringUtility.ToCurrency(mPlayer.jetton);

		switch(mOper)
		{
		case GameProtocol.OperType.OP_CALL:
			spStatue.gameObject.SetActive(true);
			lbStatue.gameObject.SetActive(true);
			spStatue.spriteName = PlayerItem.cCall;
			lbStatue.text = StringUtility.Localize(20000283, "跟注");
			lbPlayerName.color = cSelfBet;
			lbPlayerBetNum.color = cSelfBet;
			spPlayerHead.color = Color.white;
			PubAudioPlayer.SoundPlay("call",PubAudioPlayer.ePubAudioType.pub);
			break;
		case GameProtocol.OperType.OP_RAISE:
			spStatue.gameObject.SetActive(true);
			lbStatue.gameObject.SetActive(true);
			spStatue.spriteName = PlayerItem.cRaise;
			lbStatue.text = StringUtility.Localize(20000284, "加注");
			lbPlayerName.color = cSelfBet;
			lbPlayerBetNum.color = cSelfBet;
			spPlayerHead.color = Color.white;
			PubAudioPlayer.SoundPlay("raise",PubAudioPlayer.ePubAudioType.pub);
			break;
		case GameProtocol.OperType.OP_CHECK:
			spStatue.gameObject.SetActive(true);
			lbStatue.gameObject.SetActive(true);
			spStatue.spriteName = PlayerItem.cCheck;
			lbStatue.text = StringUtility.Localize(20000285, "看牌");
			lbPlayerName.color = cSelfBet;
			lbPlayerBetNum.color = cSelfBet;
			spPlayerHead.color = Color.white;
			PubAudioPlayer.SoundPlay("check",PubAudioPlayer.ePubAudioType.pub);
			break;
		case GameProtocol.OperType.OP_FOLD:
			spStatue.gameObject.SetActive(true);
			lbStatue.gameObject.SetActive(true);
			spStatue.spriteName = PlayerItem.cFlod;
			lbStatue.text = StringUtility.Localize(20000052, "弃牌");
			lbPlayerName.color = new Color(0.7f,0.7f,0.7f,1.0f);
			lbPlayerBetNum.color = Color.grey;
			spPlayerHead.color = new Color(1,1,1,0.3f);
			PubAudioPlayer.SoundPlay("fold",PubAudioPlayer.ePubAudioType.pub);
			break;
		case GameProtocol.OperType.OP_ALLIN:
			spStatue.gameObject.SetActive(true);
			lbStatue.gameObject.SetActive(true);
			spStatue.spriteName = PlayerItem.cAllIn;
			lbStatue.text = StringUtility.Localize(20000282, "AllIn");
			lbPlayerName.color = cSelfBet;
			lbPlayerBetNum.color = cSelfBet;
			spPlayerHead.color = Color.white;
			PubAudioPlayer.SoundPlay("allin",PubAudioPlayer.ePubAudioType.pub);

			if(goAllinTips)
				goAllinTips.SetActive(true);
			break;
		default:
			spStatue.gameObject.SetActive(false);
			lbStatue.gameObject.SetActive(true);
			lbPlayerName.color = cSelfBet;
			lbPlayerBetNum.color = cSelfBet;
			spPlayerHead.color = Color.white;
			break;
		}
		string sPlayerName = StringUtility.SubStringByByte(mPlayer.name,12,true);
		string sRemarkName = Singleton<FriendMgr>.Instance.GetRemarkNameByPlayerID(mPlayer.id);
		if(sRemarkName != null)
		{
			sPlayerName = StringUtility.SubStringByByte(sRemarkName,12,true);
		}
		lbPlayerName.text = sPlayerName;
		SetTagShowStatus(mPlayer.id);
		if(this.mPlayer.icon == 0)
		{
			if(Portrait)
			{
				Portrait.setDefault();
			}
		}

		if(bNameGray)
		{
			lbPlayerName.color = Color.gray;
			lbPlayerBetNum.color = Color.grey;
		}

		if(bHeadGray)
		{
			spPlayerHead.color = new Color(1,1,1,0.3f);
		}
	}

	public void UpdateCDTimes(float ftime)
	{
		spShowCD.gameObject.SetActive(true);
		spCDBG.gameObject.SetActive(true);

		iEndServerTime = System.DateTime.UtcNow.Ticks / 10000000L + (int)ftime + 5;
		
		
		isShowCD = true;					
		spShowCD.alpha = 1;
		isShowNoTimeTips = false;
		
		mWaitCD = ftime;
		fAllCdTime = ftime-Time.realtimeSinceStartup;
		
		if(goMoveInfo)
			goMoveInfo.SetActive(true);
	}
	
	public void ShowCD(bool isMainRole,int itime,bool isDelay)
	{
		spShowCD.gameObject.SetActive(true);
		spCDBG.gameObject.SetActive(true);

		isShowCD = true;					
		spShowCD.alpha = 1;
		isShowNoTimeTips = false;
		
		mWaitCD = (float)itime * 1.0f+Time.realtimeSinceStartup; 

		iEndServerTime = System.DateTime.UtcNow.Ticks / 10000000L + itime + 5;	//预留一点网络延时
		fAllCdTime = (float)itime;

		CfgDef.OperEventInfo infos = new CfgDef.OperEventInfo();
		infos.isMainRole = isMainRole;
		infos.isDelay = isDelay;
		ItemUIGame.UpdatePlayerAddRaiseInfo(infos);

		if(mPlayer != null && mPlayer.id == AvatarUtility.GetPlayerID() && itime >= 7)
		{
			CancelInvoke("PlaySounCcooldown");
			Invoke("PlaySounCcooldown",((float)itime - 7.0f));
		}

		if(goMoveInfo)
			goMoveInfo.SetActive(true);
	}

	public void PlaySounCcooldown()
	{
		PubAudioPlayer.SoundPlay("cooldown2",PubAudioPlayer.ePubAudioType.pub);
	}
	
	public void UpdateTimes(int itimes)
	{
		isShowCD = true;					
		spShowCD.alpha = 1;
		isShowNoTimeTips = false;
		mWaitCD = (float)itimes * 1.0f+Time.realtimeSinceStartup; 
		iEndServerTime = System.DateTime.UtcNow.Ticks / 10000000L + itimes + 5;
		fAllCdTime = (float)itimes;

		if(goMoveInfo)
			goMoveInfo.SetActive(true);

		if(mPlayer != null)
		{
			if(mPlayer.id == AvatarUtility.GetPlayerID())
			{
				//主角加时警告
				CancelInvoke("PlaySounCcooldown");
				PubAudioPlayer.StopSound("cooldown2",PubAudioPlayer.ePubAudioType.pub);
				if(itimes >= 7)
				{
					Invoke("PlaySounCcooldown",((float)itimes - 7.0f));
				}
			}
			else
			{
				spStatue.gameObject.SetActive(true);
				lbStatue.gameObject.SetActive(true);
				spStatue.spriteName = PlayerItem.cAddTime;
				lbStatue.text = StringUtility.Localize(20000286, "延时");
			}
		}
	}
	
	public void EndCd()
	{
		isShowCD = false;		
		isShowNoTimeTips = false;
		spShowCD.gameObject.SetActive(false);
		spCDBG.gameObject.SetActive(false);
		
		if(goMoveInfo)
			goMoveInfo.SetActive(false);

		lbTimeDis.text = string.Empty;
		StopCoroutine("ShowTips");

		if(mPlayer != null && mPlayer.id == AvatarUtility.GetPlayerID())
		{
			CancelInvoke("PlaySounCcooldown");
			PubAudioPlayer.StopSound("cooldown2",PubAudioPlayer.ePubAudioType.pub);
		}

		ItemUIGame.InitCdInfo(mIdx);
	}
	
	//更新CD
	void Update()
	{
		if(isShowCD)
		{
			float dt = mWaitCD - Time.realtimeSinceStartup;
			if(iEndServerTime <= System.DateTime.UtcNow.Ticks / 10000000L)
			{
				spShowCD.gameObject.SetActive(false);
				spCDBG.gameObject.SetActive(false);
				lbTimeDis.text = string.Empty;
				isShowCD = false;
				isShowNoTimeTips = false;
				CancelInvoke();
				return;
			}

			float fRate = dt / fAllCdTime;
			spShowCD.fillAmount = fRate;
			lbTimeDis.text = ((int)dt).ToString() + "s";

			float fTR = 1.0f - fRate;
			Vector3 v3Mpv = new Vector3();
			float ftan = 0;
			if(fTR <= 0.125f)			//0.0 - 45		
			{
				ftan = fTR * fAtan1 * Mathf.PI * 2;
				v3Mpv.x = spShowCD.transform.localPosition.x + Mathf.Tan(ftan) * fHeight / 2;
				v3Mpv.y = fYUp - 2;
			}
			else if(fTR <= 0.375f)		//45 - 90
			{
				if(fTR <= 0.25f)
				{
					ftan = (0.25f - fTR) * fAtan2 * Mathf.PI * 2;
					v3Mpv.y = spShowCD.transform.localPosition.y + Mathf.Tan(ftan) * fWide / 2;
				}
				else
				{
					ftan = (fTR - 0.25f) * fAtan2 * Mathf.PI * 2;
					v3Mpv.y = spShowCD.transform.localPosition.y - Mathf.Tan(ftan) * fWide / 2;
				}
				v3Mpv.x = fXRight - 2;
			}
			else if(fTR <= 0.625f)		//90 - 135
			{
				if(fTR <= 0.5f)
				{
					ftan = (0.5f - fTR) * fAtan1 * Mathf.PI * 2;
					v3Mpv.x = spShowCD.transform.localPosition.x + Mathf.Tan(ftan) * fHeight / 2;
				}
				else
				{
					ftan = (fTR - 0.5f) * fAtan1 * Mathf.PI * 2;
					v3Mpv.x = spShowCD.transform.localPosition.x - Mathf.Tan(ftan) * fHeight / 2;
				}
				v3Mpv.y = fYDown + 2;
			}
			else if(fTR <= 0.875f)		//135 - 180
			{
				if(fTR <= 0.75f)
				{
					ftan = (0.75f - fTR) * fAtan2 * Mathf.PI * 2;
					v3Mpv.y = spShowCD.transform.localPosition.y - Mathf.Tan(ftan) * fWide / 2;
				}
				else
				{
					ftan = (fTR - 0.75f) * fAtan2 * Mathf.PI * 2;
					v3Mpv.y = spShowCD.transform.localPosition.y + Mathf.Tan(ftan) * fWide / 2;
				}
				v3Mpv.x = fXleft + 2;
			}
			else if(fTR <= 1.0f)			//180 - 225
			{
				ftan = (1.0f - fTR) * fAtan1 * Mathf.PI * 2;
				v3Mpv.x = spShowCD.transform.localPosition.x - Mathf.Tan(ftan) * fHeight / 2;
				v3Mpv.y = fYUp - 2;
			}

			if(goMoveInfo)
				goMoveInfo.transform.localPosition = v3Mpv;

			if(psMoveInfo)
			{
				int irender = 3007;
				psMoveInfo.startSize = TagDef.fParticleSize;
				foreach(UIDrawCall idrawcall in panel.drawCalls)
				{
					if(idrawcall.depthEnd >= spShowCD.depth && idrawcall.depthStart <= spShowCD.depth)
					{
						irender = idrawcall.renderQueue + 1;
						break;
					}
				}
				psMoveInfo.GetComponent<Renderer>().sharedMaterial.renderQueue = irender;
			}

			if(fTR < 0.2f)
			{
				float fGreen = 217 + (150 * fTR) ;
				float fBlue = 247 - (420 * fTR);			
				spShowCD.color = new Color(89.0f/255.0f, fGreen / 255.0f, fBlue / 255.0f);
			}
			else if(fTR < 0.4f)
			{
				float fRed = (17 + 72) + 315 * (fTR - 0.2f);
				float fBlue = (75 + 88) - 370 * (fTR - 0.2f);	
				spShowCD.color = new Color(fRed / 255.0f, 247/255.0f, fBlue / 255.0f);
			}
			else if(fTR < 0.6f)
			{
				float fRed = 152 + 475 * (fTR - 0.4f);
				float fGreen = 247 - 45 * (fTR - 0.4f);
				spShowCD.color = new Color(fRed / 255.0f, fGreen / 255.0f, 89.0f/255.0f);
			}
			else if(fTR < 0.8f)
			{
				float fGreen = 238 - 555 * (fTR - 0.6f);
				spShowCD.color = new Color(247/255.0f, fGreen / 255.0f, 89.0f/255.0f);
			}
			else if(fTR < 1.0f)
			{
				float fGreen = 127 - 185 * (fTR - 0.8f);
				spShowCD.color = new Color(247/255.0f, fGreen / 255.0f, 89.0f/255.0f);
			}
			else
			{
				spShowCD.color = Color.red;
			}
			if(dt <= 0)
			{
				spShowCD.gameObject.SetActive(false);
				spCDBG.gameObject.SetActive(false);
				lbTimeDis.text = string.Empty;
				isShowCD = false;
				isShowNoTimeTips = true;
				ShowNoTimeTips();

				if(goMoveInfo)
					goMoveInfo.SetActive(false);
			}

			if(dt <= 7 + Time.deltaTime && dt >= 7 - Time.deltaTime && mPlayer!=null && mPlayer.id == AvatarUtility.GetPlayerID())
			{
				PubAudioPlayer.ShakePhone();
			}
		}
		else if(isShowTime)
		{
			int dt = iEndTime - Singleton<ServerTime>.Instance.CurServerTime;
			if(dt > 0)
			{
				lbTimeDis.text = dt.ToString() + "s";
			}
			else
			{
				isShowTime = false;
				lbTimeDis.text = string.Empty;
			}
		}

		if(isShowBuyTetTips)
		{
			if(iTipsBuyBetTime == 100)
			{
				isShowBuyTetTips = false;
				lbPlayerBetNum.color = cSelfBet;
				iTipsBuyBetTime = 0;
				return;
			}
			if(iTipsBuyBetTime % 10 == 0)
			{
				if((iTipsBuyBetTime / 10) % 2 == 0)
					lbPlayerBetNum.color = cBuyBetTips;
				else
					lbPlayerBetNum.color = cSelfBet;
			}
			iTipsBuyBetTime++;
		}
	}

	public float GetTimesToEnd()
	{
		return mWaitCD-Time.realtimeSinceStartup;
	}

	public float GetCdEndTime()
	{
		return mWaitCD;
	}

	// 显示单个选手手牌
	public CfgDef.CardTypeTips ShowHanderPocker(int mhand1,int mhand2,bool isShowAni = false)
	{
		CfgDef.CardTypeTips pTips = null;
		if(mPlayer == null)
			return pTips;
		if (mhand1 > 0)
			mPos.hand1 = mhand1;
		if (mhand2 > 0)
			mPos.hand2 = mhand2;

		if(mShowPockers != null)
		{
			mShowPockers.gameObject.SetActive(true);
			
			pTips = mShowPockers.ShowPlayerPoker(mhand1,mhand2,isShowAni,mPos.hand1,mPos.hand2);
			
			if(pTips != null && mPlayer.id != AvatarUtility.GetPlayerID())
			{
				lbPlayerBetNum.text = pTips.m_strTypeName;
			}
		}
		
		return pTips;
	}
	
	public void ReSetInfo(int iNum,bool isErroeStatus)			//把还未到底池的筹码隐藏
	{
		if(goWinTips)
			goWinTips.SetActive(false);

		if(goAllinTips)
			goAllinTips.SetActive(false);
		
		if(mPlayer == null)
		{
			Init(mIdx);
			return;
		}		
		
		spSitNull.gameObject.SetActive(false);
		spPlayerBG.gameObject.SetActive(true);
		lbPlayerName.gameObject.SetActive(true);
		lbPlayerBetNum.gameObject.SetActive(true);
		
		spMoneyBG.gameObject.SetActive(true);
		spHeadBG.gameObject.SetActive(true);
		spCDBG.gameObject.SetActive(false);
		
		string sPlayerName = StringUtility.SubStringByByte(mPlayer.name,12,true);
		string sRemarkName = Singleton<FriendMgr>.Instance.GetRemarkNameByPlayerID(mPlayer.id);
		if(sRemarkName != null)
		{
			sPlayerName = StringUtility.SubStringByByte(sRemarkName,12,true);
		}
		lbPlayerName.text = sPlayerName;
		lbPlayerName.color = cSelfBet;
		isShowBuyTetTips = false;
		iTipsBuyBetTime = 0;
		SetTagShowStatus(mPlayer.id);
		if(Portrait)
		{
			if(this.mPlayer.icon == 0)
				Portrait.setDefault();
			else
				Portrait.SetPortrait(this.mPlayer.icon,true);
			Portrait.ttPortrait.gameObject.SetActive(true);
		}

		if(isErroeStatus)
		{
			lbPlayerBetNum.text = StringUtility.ToCurrency(mPlayer.jetton);
		}
		else
		{
			lbPlayerBetNum.text = StringUtility.ToCurrency((mPlayer.jetton + mPos.bet) - iNum);
		}
		lbPlayerBetNum.color = cSelfBet;
		
		spStatue.gameObject.SetActive(false);
		lbStatue.gameObject.SetActive(false);
		
		if(mShowPockers)
		{
			mShowPockers.gameObject.SetActive(false);
			mShowPockers.HideAllPokers();
		}
		spShowCD.gameObject.SetActive(false);
		isShowCD = false;
		isShowNoTimeTips = false;
		lbTimeDis.text = string.Empty;
		spPlayerHead.color = Color.white;
		
		if(mPos.status == GameProtocol.PosStatus.POS_KEEP)				//留座状态
		{
			spStatue.gameObject.SetActive(true);
			lbStatue.gameObject.SetActive(true);
			spStatue.spriteName = PlayerItem.cKeepPos;
			lbStatue.text = StringUtility.Localize(20000281, "留座");
			lbPlayerName.color = new Color(0.7f,0.7f,0.7f,1.0f);
			lbPlayerBetNum.color = Color.grey;
			spPlayerHead.color = new Color(1,1,1,0.3f);
			isShowTime = true;
			iEndTime = mPos.kp_time + 180;
		}
		else
		{
			GameProtocol.RoomStatus iRoomStatus = Singleton<RoomMgr>.Instance.GetCurrentRoomStatus();
			if(mPos.roleStatus == GameProtocol.RoleStatus.POS_WAIT)		//等待状态
			{
				lbPlayerBetNum.text = StringUtility.Localize(20000212, "等待下一局");
			}
			else
			{
				if(iRoomStatus == GameProtocol.RoomStatus.SHOW_CARD || iRoomStatus == GameProtocol.RoomStatus.RESULTING)//等待
				{
					lbPlayerBetNum.text = StringUtility.Localize(20000212, "等待下一局");
				}
			}
			isShowTime = false;
		}
		
		if(mPos.isallin)
		{
			if(goAllinTips)
				goAllinTips.SetActive(true);
			
			spStatue.gameObject.SetActive(true);
			lbStatue.gameObject.SetActive(true);
			spStatue.spriteName = PlayerItem.cAllIn;
			lbStatue.text = StringUtility.Localize(20000282, "AllIn");
		}
		else
		{
			if(goAllinTips)
				goAllinTips.SetActive(false);
		}
	}

	//刷新下注
	public void RushSelfBet(int iNum)
	{
		if(iNum != -1)
			lbPlayerBetNum.text = StringUtility.ToCurrency((mPlayer.jetton + mPos.bet) - iNum);
		else
			lbPlayerBetNum.text = StringUtility.ToCurrency(mPlayer.jetton);
	}

	/// <summary>
	/// 表情显示
	/// </summary>
	/// <param name="id">Identifier.</param>
	public void ShowExpression(int id)
	{
		PlayerExpression(id);
	}

	private void ShowNoTimeTips()
	{
		StopCoroutine("ShowTips");
		StartCoroutine("ShowTips");
	}

	IEnumerator ShowTips()
	{
		spShowCD.fillAmount = 1;
		spShowCD.gameObject.SetActive(true);
		spCDBG.gameObject.SetActive(true);
		spShowCD.color = new Color(spShowCD.color.r,spShowCD.color.g,spShowCD.color.b,1.0f);
		while(isShowNoTimeTips)
		{
			if(!Singleton<RoomMgr>.Instance.isShowAnition)
				break;
			float fa = 0.01f;
			if(spShowCD.color.a != 1)
				fa = 1;
			spShowCD.color = new Color(spShowCD.color.r,spShowCD.color.g,spShowCD.color.b,fa);
			yield return new WaitForSeconds(0.3f);
		}
		yield break;
	}

	public void RushPlayerColor()
	{
		spStatue.gameObject.SetActive(false);
		lbStatue.gameObject.SetActive(false);
		lbPlayerName.color = cSelfBet;
		lbPlayerBetNum.color = cSelfBet;
		spPlayerHead.color = Color.white;
	}

	public void GetJetton(int iGetNum,bool isShowAni)
	{
		if(mPlayer == null)
			return;
		
		itempgetnum = iGetNum;		
		if(!isShowAni)
		{
			OnGetJettonEnd();
			return;
		}	
		bool isMainRole = false;
		if(mPlayer.id == AvatarUtility.GetPlayerID())
			isMainRole = true;		

		ShowChipMove(isMainRole);
		ShowChipMove(isMainRole,true);

		PubAudioPlayer.SoundPlay("chipmove",PubAudioPlayer.ePubAudioType.pub);
	}

	public void GetJettonAndEnd(int iGetNum,bool isShowAni,int iBet)
	{
		if(mPlayer == null)
			return;
		
		if(iBet < iGetNum)
		{
			if(goWinTips)
				goWinTips.SetActive(true);
		}
		itempgetnum = iGetNum - iBet;
		if(!isShowAni)
		{
			OnGetJettonEndAndRushSelfBet();
			return;
		}	
		bool isMainRole = false;
		if(mPlayer.id == AvatarUtility.GetPlayerID())
			isMainRole = true;		
		
		ShowChipMove(isMainRole);
		ShowChipMove(isMainRole,true,true);
		
		PubAudioPlayer.SoundPlay("chipmove",PubAudioPlayer.ePubAudioType.pub);
	}

	//飞筹码结束
	public void OnGetJettonEnd()
	{
		if(itempgetnum > 0)
		{
			lbPlayerName.text = StringUtility.ToCurrency(itempgetnum);
			lbPlayerName.color = Color.white;
			if(spTag)
				spTag.gameObject.SetActive(false);
		}
		itempgetnum = 0;
	}

	public void OnGetJettonEndAndRushSelfBet()
	{
		if(itempgetnum > 0)
		{
			lbPlayerName.text = "+" + StringUtility.ToCurrency(itempgetnum);
			lbPlayerName.color = Color.yellow;
		}
		else if(itempgetnum < 0)
		{
			lbPlayerName.text = "-" + StringUtility.ToCurrency(Mathf.Abs(itempgetnum));
			lbPlayerName.color = Color.green;
		}
		itempgetnum = 0;

		GameProtocol.RoleInfoInRoom mRole = Singleton<RoomMgr>.Instance.GetRoleInfoByPos(mPos.posid);
		if(mRole != null)
		{
			mPlayer = mRole;
			lbPlayerBetNum.text = StringUtility.ToCurrency(mPlayer.jetton);
			lbPlayerBetNum.color = cSelfBet;
		}

		if(spTag)
			spTag.gameObject.SetActive(false);
	}


	public void PlayerExpression(int iid)
	{
		CfgDef.CFG_Expression mExpression = Singleton<ConfExpression>.Instance.GetConfByID(iid);
		if(mExpression == null)
			return;
		spPlayer.Stop();

		string sAtlsAdd = sConfigPathInResource + mExpression.m_AtlsName;
		GameObject obj = Resources.Load(sAtlsAdd) as GameObject;
		GameObject objload = Instantiate(obj) as GameObject;
		obj = null;
		UIAtlas mAtls = objload.GetComponentInChildren<UIAtlas>();
		if(mAtls == null)
		{
			Destroy(objload);
			objload = null;
		}
		spPlayer.lstDestoty.Add(objload);
		spExpression.atlas = mAtls;
		spPlayer.Times = mExpression.m_Times;
		spPlayer.Framerate = mExpression.m_Framerate;
		spExpression.gameObject.SetActive(true);
		spPlayer.Play(true);
	}

	public void ChangrRoleName(string strName)
	{
		if(strName == string.Empty)							//还原为玩家昵称
		{
			string sPlayerName = StringUtility.SubStringByByte(mPlayer.name,12,true);
			lbPlayerName.text = sPlayerName;
			lbPlayerName.color = cSelfBet;
		}
		else
		{
			string sPlayerName = StringUtility.SubStringByByte(strName,12,true);
			lbPlayerName.text = sPlayerName;
			lbPlayerName.color = cSelfBet;
		}
		SetTagShowStatus(mPlayer.id);
	}

	public void RushPlayerStatus(string strStatus)
	{
		if(string.Empty != strStatus && spStatue && lbStatue)
		{
			spStatue.gameObject.SetActive(true);
			lbStatue.gameObject.SetActive(true);
			spStatue.spriteName = PlayerItem.cStraddle;
			lbStatue.text = strStatus;
		}
	}

	public void OnStratTalk(float fTime)
	{
		//玩家说话
	}

	//飞筹码前往底池
	void ShowChipMove(bool isMainRole,bool isEnd = false,bool isRushSelfBet = false)
	{
		GameObject objt = Instantiate(goFlyBet.gameObject) as GameObject;
		if(isMainRole)
			objt.transform.parent = this.gameObject.transform.parent.transform.parent;
		else
			objt.transform.parent = this.gameObject.transform.parent.transform;
		objt.transform.localPosition = mMainPot.gameObject.transform.localPosition + 
			mMainPot.goBet.gameObject.transform.localPosition +
				mMainPot.gameObject.transform.parent.transform.localPosition + 
					mMainPot.gameObject.transform.parent.transform.parent.transform.localPosition;
		objt.transform.localRotation = Quaternion.identity;
		objt.transform.localScale = goFlyBet.gameObject.transform.localScale;
		objt.SetActive(true);
		Vector3 mLocal = new Vector3();
		if(isMainRole)
			mLocal = this.gameObject.transform.parent.transform.localPosition + 
				this.gameObject.transform.localPosition + 
					goFlyBet.gameObject.transform.localPosition;
		else
			mLocal = this.gameObject.transform.localPosition + 
				goFlyBet.gameObject.transform.localPosition;


		if(isMainRole)
		{
			if(!isEnd)
				UIAnim.PlayChipMove(objt,this.gameObject.transform.parent.gameObject,mLocal,null,0.5f);
			else
			{
				if(!isRushSelfBet)
					UIAnim.PlayChipMove(objt,this.gameObject.transform.parent.gameObject,mLocal,OnGetJettonEnd,0.5f,false,false,true,0.3f);
				else
					UIAnim.PlayChipMove(objt,this.gameObject.transform.parent.gameObject,mLocal,OnGetJettonEndAndRushSelfBet,0.5f,false,false,true,0.3f);
			}
		}
		else
		{
			if(!isEnd)
				UIAnim.PlayChipMove(objt,this.gameObject,mLocal,null,0.5f);
			else
			{
				if(!isRushSelfBet)
					UIAnim.PlayChipMove(objt,this.gameObject,mLocal,OnGetJettonEnd,0.5f,false,false,true,0.3f);
				else
					UIAnim.PlayChipMove(objt,this.gameObject,mLocal,OnGetJettonEndAndRushSelfBet,0.5f,false,false,true,0.3f);
			}
		}
	}

	public void HideKeepTime()
	{
		isShowTime = false;
		lbTimeDis.text = string.Empty;
	}

	public void ShowKeepTime()
	{
		isShowTime = true;
		iEndTime = mPos.kp_time + 180;
	}


	public void GetIcJetton(int iGetNum,bool isShowAni)
	{
		if(mPlayer == null)
			return;
		
		if(!isShowAni)
		{
			RushJetton();
			return;
		}	
		bool isMainRole = false;
		if(mPlayer.id == AvatarUtility.GetPlayerID())
			isMainRole = true;		

		ShowIcChipMove(isMainRole);
		
		PubAudioPlayer.SoundPlay("chipmove",PubAudioPlayer.ePubAudioType.pub);
	}

	public void RushJetton()							//刷新玩家筹码数量
	{
		lbPlayerBetNum.text = StringUtility.ToCurrency(mPlayer.jetton);
		lbPlayerBetNum.color = cSelfBet;
	}
	
	void ShowIcChipMove(bool isMainRole)
	{
		GameObject objt = Instantiate(goFlyBet.gameObject) as GameObject;
		objt.transform.parent = this.gameObject.transform.parent.transform.parent.transform.parent;
		objt.transform.localPosition = goInsurance.transform.parent.transform.localPosition + 
			goInsurance.transform.localPosition;
		objt.transform.localRotation = Quaternion.identity;
		objt.transform.localScale = goFlyBet.gameObject.transform.localScale;
		objt.SetActive(true);
		Vector3 mLocal = new Vector3();
		
		mLocal = this.gameObject.transform.parent.transform.parent.transform.localPosition + 
			this.gameObject.transform.parent.transform.localPosition + 
				this.gameObject.transform.localPosition +
					goFlyBet.gameObject.transform.localPosition;
		
		UIAnim.PlayChipMove(objt,objt.gameObject,mLocal,new CfgDef.PlayChipCallBack(RushJetton),0.5f);
	}

	public CfgDef.CardTypeTips ShowOmahaHanderPocker(int mhand1,int mhand2,int mhand3,int mhand4,bool isShowAni = false)
	{
		CfgDef.CardTypeTips pTips = null;
		if(mPlayer == null)
			return pTips;
		if(mhand1 > 0)
			mPos.hand1 = mhand1;
		if(mhand2 > 0)
			mPos.hand2 = mhand2;
		if(mhand3 > 0)
			mPos.hand3 = mhand3;
		if(mhand4 > 0)
			mPos.hand4 = mhand4;

		if(mShowPockers != null)
		{
			mShowPockers.gameObject.SetActive(true);

			pTips = mShowPockers.ShowOmahaPoker(mhand1,mhand2,mhand3,mhand4,isShowAni,mPos.hand1,mPos.hand2,mPos.hand3,mPos.hand4);

			if(pTips != null && mPlayer.id != AvatarUtility.GetPlayerID())
			{
				lbPlayerBetNum.text = pTips.m_strTypeName;
			}
		}

		return pTips;
	}


	public void ShowBuyBetStatus()
	{
		isShowBuyTetTips = true;
		iTipsBuyBetTime = 0;			
		PubAudioPlayer.SoundPlay("addchip",PubAudioPlayer.ePubAudioType.pub);
	}

	public void GetDeuceSevenBet(Vector3 v3End,int iNum)
	{
		GameObject objt = Instantiate(goFlyBet.gameObject) as GameObject;
		objt.transform.parent = this.gameObject.transform.parent.transform.parent;
		objt.transform.localPosition = goFlyBet.transform.localPosition + 
			this.gameObject.transform.localPosition + 
				this.gameObject.transform.parent.transform.localPosition;
		objt.transform.localRotation = Quaternion.identity;
		objt.transform.localScale = goFlyBet.gameObject.transform.localScale;
		objt.SetActive(true);
		Vector3 mLocal = new Vector3();
		mLocal = v3End;
		UIAnim.PlayChipMove(objt,objt.gameObject,mLocal,null,0.8f,false,false,false);

		lbPlayerName.text = "-" + StringUtility.ToCurrency(iNum);
		if(spTag)
			spTag.gameObject.SetActive(false);
		lbPlayerName.color = Color.green;
		mPlayer = Singleton<RoomMgr>.Instance.GetRoleInfoByRoleID(mPlayer.id);
		lbPlayerBetNum.text = StringUtility.ToCurrency(mPlayer.jetton);
	}

	public void RushDecueSevenWinNuM()
	{
		mPlayer = Singleton<RoomMgr>.Instance.GetRoleInfoByRoleID(mPlayer.id);
		lbPlayerBetNum.text = StringUtility.ToCurrency(mPlayer.jetton);

		if(iTempDecueSevenBet > 0)
		{
			lbPlayerName.text = "+" + StringUtility.ToCurrency(iTempDecueSevenBet);
			lbPlayerName.color = Color.yellow;
			iTempDecueSevenBet = -1;
			if(spTag)
				spTag.gameObject.SetActive(false);
		}
	}

	public void SetTepmDeuceSevenBet(int iTemp)
	{
		iTempDecueSevenBet = iTemp;
	}

	#region //标记功能


	void SetTagShowStatus(int iPlayerID)
	{
		if(spTag != null && lbPlayerName != null)
		{
			CfgDef.RemarkTagType emRemarkType = Singleton<FriendMgr>.Instance.GetRemarkTagByPlayerID(iPlayerID);
			if(emRemarkType == CfgDef.RemarkTagType.NONE)
			{
				spTag.gameObject.SetActive(false);
			}
			else
			{
				CfgDef.CFG_RemarkTag mColorTag = Singleton<ConfTagColor>.Instance.GetRemarkTag(emRemarkType);
				if(mColorTag != null)
					spTag.color = new Color(mColorTag.m_R / 255f,mColorTag.m_G / 255f,mColorTag.m_B / 255f);
				float fX = spTag.width * 2/3f + lbPlayerName.printedSize.x / 2;
				if(iRaiseDir == 0)
					fX = -fX;
				spTag.transform.localPosition = new Vector3(lbPlayerName.transform.localPosition.x + fX,spTag.transform.localPosition.y,spTag.transform.localPosition.z);
				spTag.gameObject.SetActive(true);
			}
		}
	}

	#endregion



	#region 显示弃牌，补盲的标签
	public void ShowMuch()
	{
		spStatue.gameObject.SetActive(true);
		lbStatue.gameObject.SetActive(true);
		spStatue.spriteName = PlayerItem.cFlod;
		lbStatue.text = StringUtility.Localize(20000328, "弃牌");
		spPlayerHead.color = new Color(1,1,1,0.3f);
	}

	public void ShowCoverage()
	{
		spStatue.gameObject.SetActive(true);
		lbStatue.gameObject.SetActive(true);
		spStatue.spriteName = PlayerItem.cCoverage;
		lbStatue.text = StringUtility.Localize(20000329, "补盲");
	}

	#endregion


	public void ChangeLableColor(CfgDef.eumTableStyle eunStyle)
	{
		if(eunStyle == CfgDef.eumTableStyle.blueStyle)			//蓝色
		{
			cSelfBet = new Color(196.0f / 255.0f, 211.0f / 255.0f, 252.0f / 255.0f);
			Color cSelfint = new Color(144.0f / 255.0f, 188.0f / 255.0f, 161.0f / 255.0f);
			if(lbPlayerName.color == cSelfint)
			{
				lbPlayerName.color = cSelfBet;
			}

			if(lbPlayerBetNum.color == cSelfint)
			{
				lbPlayerBetNum.color = cSelfBet;
			}

			spSitNull.spriteName = "sit_null";
			lbSitNull.color = new Color(100.0f / 255.0f, 140.0f / 255.0f, 200.0f / 255.0f);
		}
		else if(eunStyle == CfgDef.eumTableStyle.greenStyle)	//绿色
		{
			cSelfBet = new Color(144.0f / 255.0f, 188.0f / 255.0f, 161.0f / 255.0f);
			Color cSelfint = new Color(196.0f / 255.0f, 211.0f / 255.0f, 252.0f / 255.0f);
			if(lbPlayerName.color == cSelfint)
			{
				lbPlayerName.color = cSelfBet;
			}
			
			if(lbPlayerBetNum.color == cSelfint)
			{
				lbPlayerBetNum.color = cSelfBet;
			}

			spSitNull.spriteName = "sit_null_green";
			lbSitNull.color = new Color(104.0f / 255.0f, 104.0f / 255.0f, 104.0f / 255.0f);
		}
	}
}
