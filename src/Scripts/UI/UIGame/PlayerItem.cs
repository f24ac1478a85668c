using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Drives one seat on the table: dealer mark, bet chip, hand cards, info panel and bet panel. It
/// also holds a bet amount until its chip animation ends.
/// </summary>
public class PlayerItem : MonoBehaviour {

    /// <summary>
    /// Sprite names for the seat status icon. cKeepPos is the one shown while the seat is kept.
    /// </summary>
    public static string cKeepPos = "ps-hold";
    public static string cStraddle = "ps-straddle";
    public static string cRaise = "ps-raise";
    public static string cCheck = "ps-check";
    public static string cCall = "ps-call";
    public static string cAllIn = "ps-allin";
    public static string cFlod = "ps-flod";
    public static string cAddTime = "ps-delay";
    public static string cCoverage    ="ps-join";

	public GameObject        goDealer;      //庄家图片
    public GameObject        goSelfBet;     //下注图片
    public PlayerHanderPocker     mPlayerPocker;        //手牌
    public PlayerDeskInfo    mPlayerInfo;   //玩家点信息
    public PlayerRaiseInfo   mPlayerRaise;  //玩家下注信息
    public CfgDef.SeatInRoomState mSeatState;  
    public bool isMainRole = false;

    public GameObject goShowPocker = null;
    public GameObject goBackToSit = null;

    public UILabel lbTipsPoker;


	//--1:gameover的时候数据清0
	private int mTempAddNum = 0;
	
    public bool isShowPoker1 = false;
    public bool isShowPoker2 = false;
    //omaha
    public bool isShowOmhaPoler1 = false;
    public bool isShowOmhaPoler2 = false;
    public bool isShowOmhaPoler3 = false;
    public bool isShowOmhaPoler4 = false;
    public float mPokerHeight = 0f;    

    public UIGame uigame = null;

    //是否为奥马哈
    public bool isOmahaGame = false;

    /// <summary>
    /// The fold card flight lasts this many seconds.
    /// </summary>
    private float mFlodSpeed = 0.4f;
    
   
    //--2:每轮下注开始时清空
    public void CleanTempDate()
	{
		mTempAddNum = 0;
	}

    //初始化坐位的坐标
    public void InitSeatLocation(CfgDef.CFG_PlayerLocation mconf, bool isInit = false)
    {
        if (null != goDealer)
        {
            goDealer.transform.localPosition = new Vector3(mconf.m_DealerLocation.x, mconf.m_DealerLocation.y, goDealer.transform.localPosition.z);
        }
        if (null != goSelfBet)
        {
            goSelfBet.transform.localPosition = new Vector3(mconf.m_HanderDlind.x, mconf.m_HanderDlind.y, goSelfBet.transform.localPosition.z);
        }
        if (null != mPlayerPocker)
        {
            mPlayerPocker.gameObject.transform.localPosition = new Vector3(mconf.m_HanderPockerLocation.x, mconf.m_HanderPockerLocation.y, mPlayerPocker.transform.localPosition.z);
            if (isInit)
            {
                mPlayerPocker.HideEyes();
                mPlayerPocker.HideAllPokers();
            }
        }
        if (null != mPlayerInfo)
        {
            mPlayerInfo.gameObject.transform.localPosition = new Vector3(mconf.m_PlayerInfo.x, mconf.m_PlayerInfo.y, mPlayerInfo.transform.localPosition.z);
            if (isInit)
            {
                mPlayerInfo.mShowPockers.HideAllPokers();
            }
        }
        if (null != mPlayerRaise)
        {
            mPlayerRaise.gameObject.transform.localPosition = new Vector3(mconf.m_PlayerRaiseLocation.x, mconf.m_PlayerRaiseLocation.y, mPlayerRaise.transform.localPosition.z);
        }
        if (null != mPlayerInfo.spStatue)
        {
            float mF = mconf.m_HanderDlind.x;
            float mT = mconf.m_HanderDlind.y;
            float mZ = mPlayerInfo.spStatue.gameObject.transform.localPosition.z;
            // When m_RaiseDir is 0, the status sprite's x is mirrored: x 50 becomes -50.
            if (mconf.m_RaiseDir == 0)
            {
                mF = -mconf.m_HanderDlind.x;
            }
            mPlayerInfo.spStatue.transform.localPosition = new Vector3(mF, mT, mZ);
        }
        if (null != mPlayerInfo.goFGBlock)
        {
            if (mconf.m_RaiseDir == 0)
            {
                float fX = mPlayerInfo.goFGBlock.gameObject.transform.localPosition.x;
                float fY = mPlayerInfo.goFGBlock.gameObject.transform.localPosition.y;
                float fZ = mPlayerInfo.goFGBlock.gameObject.transform.localPosition.z;
                // The block is flipped only while its x is negative. Once it is positive, later
                // calls leave it alone, so repeated layout calls do not flip it back.
                if (fX < 0)
                {
                    fX = -fX;
                    mPlayerInfo.goFGBlock.transform.localPosition = new Vector3(fX, fY, fZ);
                    mPlayerInfo.goFGBlock.transform.localRotation = Quaternion.Euler(0f, 0f, 180f);
                }
            }
        }

        // iRaiseDir is copied last, after the positions above have been set.
        mPlayerInfo.iRaiseDir = mconf.m_RaiseDir;
    }


    //清空
    public void RushZreoState(int idx)
    {
		// The pending amount is cleared even when the seat info lookup fails below.
		mTempAddNum=0;
        GameProtocol.PosInfo pPosInfo = Singleton<RoomMgr>.Instance.GetPosInfoByPosID(idx);
        if (null == pPosInfo)
        {
            return;
        }
        if (idx == Singleton<RoomMgr>.Instance.GetDelerPosID())
        {
            goDealer.SetActive(true);
        }
        else
        {
            goDealer.SetActive(false);
        }

        GameProtocol.RoomStatus eumCurrentRoomStatus = Singleton<RoomMgr>.Instance.GetCurrentRoomStatus();
        if (0 != pPosInfo.num)
        {
            // Between hands, at game over, or while the desk is updating, the bet panel stays
            // hidden even when there is an amount.
            if (eumCurrentRoomStatus == GameProtocol.RoomStatus.gameover || eumCurrentRoomStatus==(GameProtocol.RoomStatus.between)
                || Singleton<RoomMgr>.Instance.GetCurrentGameStatus()==GameProtocol.GameStatus.ClassicUpdateDesk)
            {
                mPlayerRaise.gameObject.SetActive(false);
            }
            else
            {
                mPlayerRaise.gameObject.SetActive(true);
                mPlayerRaise.SetPlayerRaiseInfo(pPosInfo.num);
            }
        }
        else
        {
            mPlayerRaise.gameObject.SetActive(false);
        }

        goSelfBet.SetActive(false);
        mPlayerPocker.gameObject.SetActive(false);
        mPlayerInfo.gameObject.SetActive(true);
        mPlayerInfo.mPos = pPosInfo;
        mPlayerInfo.Init(idx);
        mSeatState = CfgDef.SeatInRoomState.nopeople;

        isMainRole = false;

        if (null != goShowPocker)
        {
            goShowPocker.SetActive(false);
        }        

        if (null != goBackToSit)
        {
            goBackToSit.SetActive(false);
        }
        if (null != lbTipsPoker)
        {
            lbTipsPoker.text = string.Empty;
        }
       
    }

    //进入房间重新开始游戏组件初始化
    public void InitCommpentState(int idx, GameProtocol.PosInfo mpos, bool isRush)
    {
        if (isRush)
        {
            goDealer.SetActive(idx == Singleton<RoomMgr>.Instance.GetDelerPosID());
            mPlayerPocker.gameObject.SetActive(false);
            // A null mpos keeps the seat info already held.
            mPlayerInfo.mPos = mpos ?? mPlayerInfo.mPos;
            mPlayerInfo.Init(idx);
            mSeatState = CfgDef.SeatInRoomState.nopeople;

            isMainRole = false;

            if (null != goShowPocker)
            {
                goShowPocker.SetActive(false);
            }

            if (null != goBackToSit)
            {
                goBackToSit.SetActive(false);
            }
            if (null != lbTipsPoker)
            {
                lbTipsPoker.text = string.Empty;
            }
            
            // This early return skips the reset at the end, so mTempAddNum keeps its value on the
            // rush path.
            return;
        }

        // With a null mpos and isRush false, only the pending amount below is cleared.
        if (null != mpos)
        {
            if (mpos.posid == Singleton<RoomMgr>.Instance.GetDelerPosID())
            {
                goDealer.SetActive(true);
            }
            else
            {
                goDealer.SetActive(false);
            }

        
            GameProtocol.RoomStatus eumCurrentRoomStatus = Singleton<RoomMgr>.Instance.GetCurrentRoomStatus();
            if (0 != mpos.num)
            {
                if (Singleton<RoomMgr>.Instance.GetCurrentGameStatus() == GameProtocol.GameStatus.ClassicUpdateDesk ||
                    (eumCurrentRoomStatus==GameProtocol.RoomStatus.gameover || eumCurrentRoomStatus==GameProtocol.RoomStatus.between))
                {
                    mPlayerRaise.gameObject.SetActive(false);
                }
                else
                {
                    mPlayerRaise.gameObject.SetActive(true);
                    mPlayerRaise.SetPlayerRaiseInfo(mpos.num);
                }
            }
            else
            {
                mPlayerRaise.gameObject.SetActive(false);
            }

            goSelfBet.SetActive(false);
            mPlayerPocker.gameObject.SetActive(false);
            mPlayerInfo.gameObject.SetActive(true);
            mPlayerInfo.mPos = mpos;
            mPlayerInfo.Init(idx);
            mSeatState = CfgDef.SeatInRoomState.nopeople;

            isMainRole = false;

            if (null != goShowPocker)
            {
                goShowPocker.SetActive(false);
            }           

            if (null != goBackToSit)
            {
                goBackToSit.SetActive(false);
            }
            if (null != lbTipsPoker)
            {
                lbTipsPoker.text = string.Empty;
            }
        }

		//开始下一局的时候，重置数据
		mTempAddNum=0;
    }

    //玩家坐下
    public void PlayerSitDown(GameProtocol.RoleInfoInRoom mplayerinfo, bool isInit, GameProtocol.PosInfo mPosInfo, bool bMainRole = false)
    {
        if (null == mplayerinfo)
        {
            return;
        }
		if(null==mPosInfo)
		{
			return;
		}
        mPlayerInfo.mPlayer = mplayerinfo;
        mPlayerInfo.mPos = mPosInfo;

        //进入房间下一局开始的时候重置数据
        mTempAddNum = 0;

        // bMainRole is true only when called through MainRoleSitDown.
        isMainRole = bMainRole;        
        if (mPosInfo.posid == Singleton<RoomMgr>.Instance.GetDelerPosID())
        {
            goDealer.gameObject.SetActive(true);
        }
        else
        {
            goDealer.gameObject.SetActive(false);
        }

        bool isSeatHanderPoker = false;

        //开牌阶段赋值手牌信息
        if (isInit)
        {
            mPlayerPocker.gameObject.SetActive(false);

            if (null != lbTipsPoker)
            {
                lbTipsPoker.text = string.Empty;
            }
        }
        else if (Singleton<RoomMgr>.Instance.IsShowPocker())
        {
		if(isMainRole)
		{
			// The main role's cards stay visible only while normal or all-in; a folded main role
			// has its hand hidden.
			if(mPosInfo.roleStatus == GameProtocol.RoleStatus.normal
				||mPosInfo.roleStatus == GameProtocol.RoleStatus.allin)
			{
				mPlayerPocker.gameObject.SetActive(true);
                
                if (isOmahaGame)
                {
                    mPlayerPocker.SetOmahaPockerInfo(mPosInfo.hand1, mPosInfo.hand2, mPosInfo.hand3, mPosInfo.hand4);
                }
                else
                {
                    mPlayerPocker.SetPockerInfo(mPosInfo.hand1, mPosInfo.hand2);
                }                
			}
            else
            {
                mPlayerPocker.gameObject.SetActive(false);
            }
			
			// Unlike UpdatePokerType, this evaluates the hand type even when fewer than three
			// community cards are on the table.
			if (mPosInfo.hand1 > 0 && mPosInfo.hand2 > 0)
			{
				
				//奥马哈手牌类型是5个牌的组合
				if (null != lbTipsPoker)
				{
					//手牌和公共牌的组合
					List<int> mIntCardLst = new List<int>();
					mIntCardLst.Clear();
					mIntCardLst.Add(mPosInfo.hand1);
					mIntCardLst.Add(mPosInfo.hand2);
                    if (isOmahaGame)
                    {
                        mIntCardLst.Add(mPosInfo.hand3);
                        mIntCardLst.Add(mPosInfo.hand4);
                    }
					
					GameProtocol.PotInfo pPotInfo = Singleton<RoomMgr>.Instance.GetCurrentPotInfo();
					if (null != pPotInfo)
					{
						foreach (int value in pPotInfo.card)
						{
							mIntCardLst.Add((int)value);
						}
					}

					lbTipsPoker.text = CardUtility.GetPokerType(mIntCardLst, isOmahaGame).m_strTypeName;
				}
			}
			else
			{
				if (null != lbTipsPoker)
				{
					lbTipsPoker.text = string.Empty;
				}
			}
		}
		else
		{
			// For other players each positive card becomes -1 in their own hand slot, and the real
			// values go to the info panel's card display. The flag tells OnPlayerSitDown that
			// cards were placed there.
			if (mPosInfo.hand1 > 0 
				|| mPosInfo.hand2 > 0
                || mPosInfo.hand3 > 0
                || mPosInfo.hand4 > 0)
			{
                int hand1 = 0, hand2 = 0, hand3 = 0, hand4 = 0;

                if (mPosInfo.hand1 > 0)
                {
                    hand1 = -1;
                }
                if (mPosInfo.hand2 > 0)
                {
                    hand2 = -1;
                }
                if (mPosInfo.hand3 > 0)
                {
                    hand3 = -1;
                }
                if (mPosInfo.hand4 > 0)
                {
                    hand4 = -1;
                }

                if (isOmahaGame)
                {
                    mPlayerPocker.SetOmahaPockerInfo(hand1, hand2, hand3, hand4);
                    mPlayerInfo.ShowOmahaHanderPocker(mPosInfo.hand1, mPosInfo.hand2, mPosInfo.hand3, mPosInfo.hand4);
                }
                else
                {
                    mPlayerPocker.SetPockerInfo(hand1, hand2);
                    mPlayerInfo.ShowHanderPocker(mPosInfo.hand1, mPosInfo.hand2);
                }
				isSeatHanderPoker = true;
			}
            else if (mPosInfo.roleStatus == GameProtocol.RoleStatus.normal && mPosInfo.roleid_cur != 0)
			{
                // This branch is reached only when all four card values are 0 or less, and those
                // values are passed as they are.
                if (isOmahaGame)
                {
                    mPlayerPocker.gameObject.SetActive(true);
                    mPlayerPocker.SetOmahaPockerInfo(mPosInfo.hand1, mPosInfo.hand2, mPosInfo.hand3, mPosInfo.hand4);
                }
                else
                {
                    mPlayerPocker.gameObject.SetActive(true);
                    mPlayerPocker.SetPockerInfo(mPosInfo.hand1, mPosInfo.hand2);
                }               
			}
            else
            {
                mPlayerPocker.gameObject.SetActive(false);
            }
			}

        }
        else
        {
            mPlayerPocker.gameObject.SetActive(false);

            if (null != lbTipsPoker)
            {
                lbTipsPoker.text = string.Empty;
            }
        }

        GameProtocol.RoomStatus eumCurrentRoomStatus = Singleton<RoomMgr>.Instance.GetCurrentRoomStatus();
        if (0 != mPosInfo.num)
        {
            if (Singleton<RoomMgr>.Instance.GetCurrentGameStatus() == GameProtocol.GameStatus.ClassicUpdateDesk ||
                eumCurrentRoomStatus == GameProtocol.RoomStatus.gameover ||
                eumCurrentRoomStatus==GameProtocol.RoomStatus.between)
            {
                mPlayerRaise.gameObject.SetActive(false);
            }
            else
            {
                mPlayerRaise.gameObject.SetActive(true);
                mPlayerRaise.SetPlayerRaiseInfo(mPosInfo.num);
            }
        }
        else
        {
            mPlayerRaise.gameObject.SetActive(false);
        }       
        
        goSelfBet.SetActive(false);        
        mPlayerInfo.gameObject.SetActive(true);

        mPlayerInfo.OnPlayerSitDown(isSeatHanderPoker);

        mSeatState = CfgDef.SeatInRoomState.sitdown;


        if(null!= goBackToSit)
        {
            // The back-to-seat button follows the keep_pos status here for any seat.
            // ShowSitDownBtn shows it only for the main role.
            if(mPosInfo.status==GameProtocol.PosStatus.keep_pos)
            {
                goBackToSit.SetActive(true);
            }
            else
            {
                goBackToSit.SetActive(false);
            }
        }
    }

    //单击玩家头像
    public void OnClickPlayerHead()
    {
        if (CfgDef.SeatInRoomState.nopeople == mSeatState)
        {
            return;
        }       
      
    }

    //隐藏不必要图片
    public void HideGameObject()
    {
        goDealer.SetActive(false);
    	goSelfBet.SetActive(false);
        mPlayerPocker.gameObject.SetActive(false);
        mPlayerRaise.gameObject.SetActive(false);
        mPlayerInfo.gameObject.SetActive(false);

        if (null != goBackToSit)
        {
            goBackToSit.SetActive(false);
        }      

        mSeatState = CfgDef.SeatInRoomState.nopeople;
    }

    /// <summary>
    /// 玩家坐下
    /// </summary>
    public void MainRoleSitDown(bool isInit, GameProtocol.PosInfo mPosInfo)
    {
        PlayerSitDown(Singleton<RoomMgr>.Instance.mMainRoleInfoInRoom, isInit, mPosInfo, true);
    }

    //显示补牌图标
    public void ShowSitDownBtn()
    {        
        if (isMainRole && null != goBackToSit)
        {
            goBackToSit.SetActive(true);
        }

        this.mPlayerInfo.spStatue.gameObject.SetActive(true);
        this.mPlayerInfo.spStatue.spriteName = cKeepPos;
		
		this.mPlayerInfo.lbStatue.text = StringUtility.Localize(20000281, "留座");

        this.mPlayerInfo.lbStatue.gameObject.SetActive(true);
        mPlayerInfo.lbPlayerName.color = new Color(0.7f, 0.7f, 0.7f, 1f);
        mPlayerInfo.lbPlayerBetNum.color = Color.grey;
        // Keep-seat look: a grey name and bet, and the head at 30% opacity.
        mPlayerInfo.spPlayerHead.color = new Color(1f, 1f, 1f, 0.3f);

        mPlayerPocker.gameObject.SetActive(false);
        this.mPlayerInfo.ShowKeepTime();
    }

    public void HideKeepPosinfo()
    {
        if (isMainRole && null != goBackToSit)
        {
            goBackToSit.SetActive(false);
        }

        this.mPlayerInfo.spStatue.gameObject.SetActive(false);
        this.mPlayerInfo.HideKeepTime();
        // The normal name colour is (196,221,252)/255, about (0.77,0.87,0.99).
        this.mPlayerInfo.lbPlayerName.color = new Color(196f / 255f, 221f / 255f, 252f / 255f);
        this.mPlayerInfo.lbPlayerBetNum.color = new Color(196f / 255f, 221f / 255f, 252f / 255f);
        this.mPlayerInfo.spPlayerHead.color = Color.white;
    }


    /// <summary>
    /// 改变玩家状态并实时更新玩家SB信息
    /// </summary>
    public void UpdatePlayerDeskInfo(GameProtocol.OperType mOper, GameProtocol.RoleInfoInRoom mplayerinfo, GameProtocol.PosInfo mPosInfo, bool isShowAni, bool bBet)
    {
        if (null == mplayerinfo)
        {
            return;
        }
        mPlayerInfo.mPlayer = mplayerinfo;

        // Clear the pending amount first, so that fold and other operations leave nothing to show
        // if a late bet callback fires.
        mTempAddNum = 0;

        if (mOper == GameProtocol.OperType.allin || mOper == GameProtocol.OperType.raise || mOper == GameProtocol.OperType.call)
        {
            // A bet operation without seat info returns before ChangePlayerStatus and EndCd, so
            // the status and countdown stay as they were.
            if (null == mPosInfo)
            {
                return;
            }

            // Keep the amount here rather than showing it now, so the number changes when the chip
            // arrives. With isShowAni false the callback runs at once.
            mTempAddNum = mPosInfo.num;
            if (isShowAni)
            {
                ShowAnimation(1);
            }
            else
            {
                OnBetAntmationEnd();
            }

        }
        else if (mOper == GameProtocol.OperType.fold)
        {
            // Other players' cards vanish and a copy flies to the fold spot. The main role keeps
            // its cards, greyed, and the community cards get their colours reset.
            if (!isMainRole)
            {
                mPlayerPocker.gameObject.SetActive(false);
                if (isShowAni)
                {
                    ShowAnimation(2);
                }
            }
            else
            {
                mPlayerPocker.SetColorToGray();
                if (null!=uigame)
                {
                    uigame.ResetCommuityPokersColor();
                }
            }
        }

        mPlayerInfo.ChangePlayerStatus(mOper);

        // This runs after ChangePlayerStatus so the "bet" text replaces whatever status text that
        // call wrote.
        if (true == bBet)
        {
            mPlayerInfo.lbStatue.text = StringUtility.Localize(20000337,"下注");
        }
        mPlayerInfo.EndCd();
    }

    //显示动画
    public void ShowAnimation(int itype)
    {
        if (1 == itype)
        {
            if (null != mPlayerInfo.goFlyBet && null != mPlayerRaise && null != mPlayerRaise.goBet)
            {
                GameObject goPlaychip = (GameObject)GameObject.Instantiate(mPlayerInfo.goFlyBet);

                goPlaychip.transform.parent = mPlayerInfo.goFlyBet.transform.parent.transform;
                goPlaychip.transform.localPosition = mPlayerInfo.goFlyBet.transform.localPosition;
                goPlaychip.transform.localRotation = Quaternion.identity;
                goPlaychip.transform.localScale = mPlayerInfo.goFlyBet.transform.localScale;
                goPlaychip.SetActive(true);

                //获取位置
                Vector3 vec3 = mPlayerRaise.goBet.transform.localPosition + mPlayerRaise.gameObject.transform.localPosition - mPlayerInfo.gameObject.transform.localPosition;

                // The clone flies from the info panel to the bet panel's chip, and
                // OnBetAntmationEnd runs when it lands, so the bet amount only appears after the
                // flight. The target is goBet's position seen from the info panel. For example,
                // goBet (10,0), raise panel (120,40) and info panel (100,0) give (30,40).
                UIAnim.PlayChipMove(goPlaychip, mPlayerInfo.goFlyBet, vec3, OnBetAntmationEnd, TagDef.fChipMoveTime, false, false, true, 0f, false, CfgDef.EnmSoundType.NONE);
            }
        }
        else if (2 == itype)
        {
            if (null != mPlayerPocker && null != mPlayerPocker.goFold)
            {
                
                GameObject goPlayPocker = null;
                if (isOmahaGame)
                {
                    goPlayPocker = (GameObject)GameObject.Instantiate(mPlayerPocker.goOmaha.gameObject);
                }
                else
                {
                    goPlayPocker = (GameObject)GameObject.Instantiate(mPlayerPocker.goTexsa.gameObject);
                }
                goPlayPocker.transform.parent = mPlayerPocker.gameObject.transform.parent.transform;
                goPlayPocker.transform.localPosition = mPlayerPocker.gameObject.transform.localPosition;
                goPlayPocker.transform.localRotation = Quaternion.identity;
                goPlayPocker.transform.localScale = mPlayerPocker.gameObject.transform.localScale;
                PlayerHanderPocker mPlayerHanderPocker = goPlayPocker.GetComponent<PlayerHanderPocker>();
                // The copy gets the current table's card back, so the flying cards match the ones
                // they replace.
                if(null!=mPlayerHanderPocker)
                {
                    mPlayerHanderPocker.ChanrePokerBackStyle(Singleton<TableStyleMgr>.Instance.eumCurTableStyle);
                }
                goPlayPocker.SetActive(true);

                //获取位置
                Vector3 vec3 = mPlayerPocker.goFold.transform.localPosition;

                // The fold flight has no end callback and takes mFlodSpeed seconds.
                UIAnim.PlayChipMove(goPlayPocker, mPlayerPocker.gameObject, vec3, null, mFlodSpeed, false, true, false, 0f, false, CfgDef.EnmSoundType.NONE);
            }
        }
    }

    /// <summary>
    /// 动画播放结束
    /// </summary>
    public void OnBetAntmationEnd()
    {
        if (null == mPlayerRaise)
        {
            return;
        }
        // mTempAddNum is the amount waiting to be shown. A bet that ends up as 0 hides the bet
        // panel rather than showing "0". After it is shown, the value is cleared so a second
        // callback cannot show it again.
        if (0 != mTempAddNum)
        {
            mPlayerRaise.gameObject.SetActive(true);
            mPlayerRaise.SetPlayerRaiseInfo(mTempAddNum);

            //数值重新设置为0
            CleanTempDate();
        }
        else
        {
            mPlayerRaise.gameObject.SetActive(false);
        }
    }    

    //补牌按钮
    public void OnClickBackToSitDown()
    {
        // Only the main role can ask to take the seat back, by its seat index.
        if (!isMainRole)
        {
            return;
        }

        if (null != uigame)
        {
            uigame.BackToSitDown(mPlayerInfo.mIdx);
        }
    }

    //外部通知自身
    public void UpdatePokerType(bool isUpdatePosInfo = true)
    {
        // A hidden info panel means the seat is not shown, so nothing is evaluated.
        if (!mPlayerInfo.gameObject.activeInHierarchy)
        {
            return;
        }


        // With isUpdatePosInfo false the cached mPos is used, and it may be older than RoomMgr's
        // data.
        GameProtocol.PosInfo mPosInfo = mPlayerInfo.mPos;
        if (isUpdatePosInfo)
        {
            mPosInfo = Singleton<RoomMgr>.Instance.GetPosInfoByPosID(mPlayerInfo.mPos.posid);
        }

        if (null == mPosInfo)
        {
            return;
        }

        //至少有两张手牌
        int iHandNum = 0;
        if (mPosInfo.hand1 > 0)
        {
            iHandNum++;
        }
        if (mPosInfo.hand2 > 0)
        {
            iHandNum++;
        }
        if (mPosInfo.hand3 > 0)
        {
            iHandNum++;
        }
        if (mPosInfo.hand4 > 0)
        {
            iHandNum++;
        }

        if (0 != mPosInfo.roleid_cur)
        {
            if ((mPosInfo.roleStatus == GameProtocol.RoleStatus.normal
                || mPosInfo.roleStatus == GameProtocol.RoleStatus.allin))
            {
                // At least two positive card values are needed. Only hand1 and hand2 are added,
                // plus hand3 and hand4 in Omaha.
                if (2 <= iHandNum)
                {
                    List<int> mIntCardLst = new List<int>();
                    mIntCardLst.Clear();
                    mIntCardLst.Add(mPosInfo.hand1);
                    mIntCardLst.Add(mPosInfo.hand2);
                    if (isOmahaGame)
                    {
                        mIntCardLst.Add(mPosInfo.hand3);
                        mIntCardLst.Add(mPosInfo.hand4);
                    }
                    GameProtocol.PotInfo pPotInfo = Singleton<RoomMgr>.Instance.GetCurrentPotInfo();
                    if (null != pPotInfo)
                    {
                        // With pot info present but fewer than three community cards, this returns
                        // without touching the label, so the earlier text stays. With no pot info
                        // at all, the type is worked out from the hand cards alone.
                        if (null == pPotInfo.card || pPotInfo.card.Count < 3)
                        {
                            return;
                        }
                        foreach (int value in pPotInfo.card)
                        {
                            mIntCardLst.Add((int)value);
                        }
                    }

                    CfgDef.CardTypeTips tips = CardUtility.GetPokerType(mIntCardLst, isOmahaGame);
                    string strDesctiption = tips.m_strTypeName;

                    if (isMainRole)
                    {
                        if (null != lbTipsPoker)
                        {
                            lbTipsPoker.text = strDesctiption;
                            // Omaha card highlighting is shown only while the main role is still
                            // in play and not all-in.
                            if (null != uigame
                                && isOmahaGame
                                && mPosInfo.roleStatus == GameProtocol.RoleStatus.normal
                                && !mPosInfo.isallin)
                            {
                                uigame.SetOmhaPokerTips(tips.m_lstCardIdx);
                            }
                        }
                    }
                    else
                    {
                        // For other players the hand type is written into the bet-number label,
                        // replacing the chip count shown there.
                        mPlayerInfo.lbPlayerBetNum.text = strDesctiption;
                    }
                }
                else
                {
                    if (isMainRole)
                    {
                        if (null != lbTipsPoker)
                        {
                            lbTipsPoker.text = string.Empty;
                        }
                    }
                }
            }
            else
            {
                if (isMainRole)
                {
                    if (null != lbTipsPoker)
                    {
                        lbTipsPoker.text = string.Empty;
                    }
                }
            }
        }
        else
        {
            if (isMainRole)
            {
                if (null != lbTipsPoker)
                {
                    lbTipsPoker.text = string.Empty;
                }
            }
        }
    }

    /// <summary>
    /// 展示手牌
    /// </summary>
    public void OnClickSelfPoker1()
    {
        if (isMainRole && mPlayerInfo.mPos.hand1 > 0)
        {
            GameProtocol.ShowPoker_Req pPoker = new GameProtocol.ShowPoker_Req();
            pPoker.which = 1;
            // The wait block stays up for up to 8 seconds while the request to show card 1 is sent
            // for the main role's own card.
            UIWaitBlock.ShowUI(StringUtility.Localize(20000037, "同步操作中..."), 8f, true, false, true);
            NetUtility.Send<GameProtocol.ShowPoker_Req>(pPoker, Singleton<RoomMgr>.Instance.CurrentRoomid, 1, string.Empty);
        }
    }

    /// <summary>
    /// 展示手牌
    /// </summary>
    public void OnClickSelfPoker2()
    {
        if (isMainRole && mPlayerInfo.mPos.hand2 > 0)
        {
            GameProtocol.ShowPoker_Req pPoker = new GameProtocol.ShowPoker_Req();
            pPoker.which = 2;
            UIWaitBlock.ShowUI(StringUtility.Localize(20000037, "同步操作中..."), 8f, true, false, true);
            NetUtility.Send<GameProtocol.ShowPoker_Req>(pPoker, Singleton<RoomMgr>.Instance.CurrentRoomid, 1, string.Empty);
        }
    }

    /// <summary>
    /// OMAHA手牌3的展示
    /// </summary>
    public void OnClickSelfPoker3()
    {
        if (isMainRole && mPlayerInfo.mPos.hand3 > 0)
        {
            GameProtocol.ShowPoker_Req pPoker = new GameProtocol.ShowPoker_Req();
            pPoker.which = 3;
            UIWaitBlock.ShowUI(StringUtility.Localize(20000037, "同步操作中..."), 8f, true, false, true);
            NetUtility.Send<GameProtocol.ShowPoker_Req>(pPoker, Singleton<RoomMgr>.Instance.CurrentRoomid, 1, string.Empty);
        }
    }

    /// <summary>
    /// OMAHA手牌4的展示
    /// </summary>
    public void OnClickSelfPoker4()
    {
        if (isMainRole && mPlayerInfo.mPos.hand4 > 0)
        {
            GameProtocol.ShowPoker_Req pPoker = new GameProtocol.ShowPoker_Req();
            pPoker.which = 4;
            UIWaitBlock.ShowUI(StringUtility.Localize(20000037, "同步操作中..."), 8f, true, false, true);
            NetUtility.Send<GameProtocol.ShowPoker_Req>(pPoker, Singleton<RoomMgr>.Instance.CurrentRoomid, 1, string.Empty);
        }
    }

    /// <summary>
    /// 每轮刷新信息
    /// </summary>
    public void EveryTurnInit(int iAnte, bool isErroeStatus = false)
    {
        // An ante of 0 marks the start of a new hand and resets the seat. Any other value only
        // plays the ante chip flight, and only for a seat with a positive bet.
        if (0 == iAnte)
        {
			//下一局开始，重置临时数据
			mTempAddNum=0;
			
            GameProtocol.PosInfo pPos = Singleton<RoomMgr>.Instance.GetPosInfoByPosID(mPlayerInfo.mIdx);
            if (null == pPos)
            {
                return;
            }
            GameProtocol.RoleInfoInRoom pPlayer = Singleton<RoomMgr>.Instance.GetRoleInfoByPos(mPlayerInfo.mIdx);

            mPlayerPocker.gameObject.SetActive(false);

            if (null != lbTipsPoker)
            {
                lbTipsPoker.text = string.Empty;
            }

            mPlayerRaise.gameObject.SetActive(false);
            goDealer.gameObject.SetActive(false);

            if (null != goBackToSit)
            {
				goBackToSit.SetActive(false);
            }

            mPlayerInfo.mPos = pPos;
            mPlayerInfo.mPlayer = pPlayer;

			//下一局开始的时候重置信息
            mPlayerInfo.ReSetInfo(0, isErroeStatus);

            // Only an empty seat is set to nopeople here; an occupied seat keeps its current
            // state.
            if (null == pPlayer)
            {
                mSeatState = CfgDef.SeatInRoomState.nopeople;
            }

            //留座时显示补牌按钮
            if (isMainRole && null != goBackToSit)
            {
                if (mPlayerInfo.mPos.status == GameProtocol.PosStatus.keep_pos)
                {
                    goBackToSit.SetActive(true);
                }
            }

            //隐藏手牌眼睛
            mPlayerPocker.HideEyes();

            // Each flag set means that card sprite is lowered by 10 units once and the flag
            // cleared, so the offset is never applied twice.
            if (isShowPoker1)
            {
                mPlayerPocker.spPoker1.transform.localPosition = new Vector3(mPlayerPocker.spPoker1.transform.localPosition.x, mPlayerPocker.spPoker1.transform.localPosition.y - 10, mPlayerPocker.spPoker1.transform.localPosition.z);
                isShowPoker1 = false;
            }
            if (isShowPoker2)
            {
                mPlayerPocker.spPoker2.transform.localPosition = new Vector3(mPlayerPocker.spPoker2.transform.localPosition.x, mPlayerPocker.spPoker2.transform.localPosition.y - 10, mPlayerPocker.spPoker2.transform.localPosition.z);
                isShowPoker2 = false;
            }
            //omaha
            if (isShowOmhaPoler1)
            {
                mPlayerPocker.spOmahaPoker1.transform.localPosition = new Vector3(mPlayerPocker.spOmahaPoker1.transform.localPosition.x, mPlayerPocker.spOmahaPoker1.transform.localPosition.y - 10, mPlayerPocker.spOmahaPoker1.transform.localPosition.z);
                isShowOmhaPoler1 = false;
            }
            if (isShowOmhaPoler2)
            {
                mPlayerPocker.spOmahaPoker2.transform.localPosition = new Vector3(mPlayerPocker.spOmahaPoker2.transform.localPosition.x, mPlayerPocker.spOmahaPoker2.transform.localPosition.y - 10, mPlayerPocker.spOmahaPoker2.transform.localPosition.z);
                isShowOmhaPoler2 = false;
            }
            if (isShowOmhaPoler3)
            {
                mPlayerPocker.spOmahaPoker3.transform.localPosition = new Vector3(mPlayerPocker.spOmahaPoker3.transform.localPosition.x, mPlayerPocker.spOmahaPoker3.transform.localPosition.y - 10, mPlayerPocker.spOmahaPoker3.transform.localPosition.z);
                isShowOmhaPoler3 = false;
            }
            if (isShowOmhaPoler4)
            {
                mPlayerPocker.spOmahaPoker4.transform.localPosition = new Vector3(mPlayerPocker.spOmahaPoker4.transform.localPosition.x, mPlayerPocker.spOmahaPoker4.transform.localPosition.y - 10, mPlayerPocker.spOmahaPoker4.transform.localPosition.z);
                isShowOmhaPoler4 = false;
            }
        }
        else
        {
            if (mPlayerInfo.mPos.bet > 0)
            {
                mPlayerInfo.RushSelfBet(iAnte);
                mTempAddNum = iAnte;
                ShowAnimation(1);

                PubAudioPlayer.SoundPlay("raise", PubAudioPlayer.ePubAudioType.pub);
            }
        }
    }

    public void GetSBlind(int iAnte)
    {
        // Only a seat whose bet is above the ante gets the blind display. The sound and chip
        // flight also play when the big blind is 0 or less; only the labels are skipped.
        if (mPlayerInfo.mPos.bet > iAnte)
        {
            mPlayerInfo.RushSelfBet(-1);
            mTempAddNum = mPlayerInfo.mPos.num;
			int iBigBlind = Singleton<RoomMgr>.Instance.GetRoomBigBlind();
			
            if (iBigBlind > 0)
            {
                // iMultiple uses integer division, and only exact doublings of the big blind (2,
                // 4, 8 up to 64 times) get a straddle label. With big blind 10, a bet of 40 gives
                // 4 and "straddle x2", and 45 also gives 4. A bet of 50 gives 5, so there is no
                // label.
                if (mTempAddNum >= iBigBlind * 2)
                {
                    //比较字符处理
                    int iMultiple = mTempAddNum / iBigBlind;
                    
                    if (iMultiple>0)
                    {
                        string mStrDesc = string.Empty;
                        switch (iMultiple)
                        {
                            case 2:
                                mStrDesc ="straddle x1";
								break;
                            case 4:
                                mStrDesc ="straddle x2";
                                break;
                            case 8:
                                mStrDesc ="straddle x3";
                                break;
                            case 16:
                                mStrDesc ="straddle x4";
                                break;
                            case 32:
                                mStrDesc ="straddle x5";
                                break;
                            case 64:
                                mStrDesc ="straddle x6";
                                break;
                            default:
                                break;
                        }

						if(mStrDesc!=string.Empty)
						{
							mPlayerInfo.RushPlayerStatus(mStrDesc);
						}
                    }
                }
                else
                {
                    // A bet of less than twice the big blind shows the coverage mark, but only on
                    // the small or big blind seat.
                    bool bIsSBOrBB = Singleton<RoomMgr>.Instance.PosIsSBOrBB(mPlayerInfo.mPos.posid);
                    if (bIsSBOrBB)
                    {
                        mPlayerInfo.ShowCoverage();
                    }
                }
            }
            ShowAnimation(1);

            PubAudioPlayer.SoundPlay("raise", PubAudioPlayer.ePubAudioType.pub);
        }
    }

    /// <summary>
    /// 动态移动信息
    /// </summary>
    public void MovePlayerDeskInfo(Vector2 newpos)
    {
        // The real parts are hidden, and only the copy is seen moving over 0.5 seconds.
        goDealer.SetActive(false);
        mPlayerPocker.gameObject.SetActive(false);
        mPlayerInfo.gameObject.SetActive(false);
        mPlayerRaise.gameObject.SetActive(false);

        GameObject obj = (GameObject)GameObject.Instantiate(mPlayerInfo.gameObject);
        obj.transform.parent = mPlayerInfo.gameObject.transform.parent.transform;
        obj.transform.localPosition = mPlayerInfo.gameObject.transform.localPosition;
        obj.transform.localRotation = Quaternion.identity;
        obj.transform.localScale = mPlayerInfo.gameObject.transform.localScale;
        obj.SetActive(true);

        //获取位置
        Vector3 vec3 = (mPlayerPocker.goFold.transform.localPosition + mPlayerInfo.gameObject.transform.localPosition) / 3 * 2;
        // The start point is two thirds of the sum of the fold spot and the info panel position,
        // not their midpoint. For example, (30,0) and (90,60) give (80,40). The end point keeps
        // that z.
        Vector3 vec32 = new Vector3(newpos.x, newpos.y, vec3.z);

        UIAnim.PlayerPosMove(obj, vec3, vec32, 0.5f);
    }

    /// <summary>
    /// 显示手牌眼睛
    /// </summary>
    public void ShowPokerSuccess(int ihand1, int ihand2)
    {
        if (!isMainRole)
        {
            return;
        }

        // Only -1 hides a slot's eye and card. Any other value leaves the slot as it is.
        if (-1 == ihand1)
        {
            if (null != mPlayerPocker.spEye1)
            {
                mPlayerPocker.spEye1.gameObject.SetActive(false);
            }
            mPlayerPocker.spPoker1.gameObject.SetActive(false);
        }
        if (-1 == ihand2)
        {
            if (null != mPlayerPocker.spEye2)
            {
                mPlayerPocker.spEye2.gameObject.SetActive(false);
            }
            mPlayerPocker.spPoker2.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 显示OMAHA手牌眼睛
    /// </summary>
    public void ShowOmahaPokerSuccess(int ihand1, int ihand2, int ihand3, int ihand4)
    {
        if (!isMainRole)
        {
            return;
        }

        if (-1 == ihand1)
        {
            if (null != mPlayerPocker.spOmahaEye1)
            {
                mPlayerPocker.spOmahaEye1.gameObject.SetActive(false);
            }
            mPlayerPocker.spOmahaPoker1.gameObject.SetActive(false);
        }
        if (-1 == ihand2)
        {
            if (null != mPlayerPocker.spOmahaEye2)
            {
                mPlayerPocker.spOmahaEye2.gameObject.SetActive(false);
            }
            mPlayerPocker.spOmahaPoker2.gameObject.SetActive(false);
        }
        if (-1 == ihand3)
        {
            if (null != mPlayerPocker.spOmahaEye3)
            {
                mPlayerPocker.spOmahaEye3.gameObject.SetActive(false);
            }
            mPlayerPocker.spOmahaPoker3.gameObject.SetActive(false);
        }
        if (-1 == ihand4)
        {
            if (null != mPlayerPocker.spOmahaEye4)
            {
                mPlayerPocker.spOmahaEye4.gameObject.SetActive(false);
            }
            mPlayerPocker.spOmahaPoker4.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 修改牌的花色
    /// </summary>
    public void ChanrePokerStyle(CfgDef.eumPokerStyle eunStyle, UIAtlas atls)
    {
        // Both the hand cards and the info panel's shown cards take the new atlas, so they look
        // the same.
        mPlayerPocker.ChanrePokerStyle(atls);
        mPlayerInfo.mShowPockers.ChanrePokerStyle(atls);
    }

    /// <summary>
    /// 修改牌背面的样式
    /// </summary>
    public void ChanrePokerBackStyle(CfgDef.eumTableStyle eunStyle)
    {
        mPlayerPocker.ChanrePokerBackStyle(eunStyle);
        mPlayerInfo.mShowPockers.ChanrePokerBackStyle(eunStyle);
        mPlayerInfo.ChangeLableColor(eunStyle);
    }
}
