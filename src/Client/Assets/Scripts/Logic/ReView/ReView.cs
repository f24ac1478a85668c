using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using CfgDef;
using GameProtocol;

/// <summary>
/// Hand-history panel that shows one recorded hand at a time, paged by a slider and four step
/// buttons.
/// </summary>
public class ReView : MonoBehaviour 
{
	public UILabel lbMyPokerList;
	public UILabel lbCollect;
	public GameObject goPrefab;
	public UIGrid grItems;
	public GameObject NoneInfo;
	public ReViewItem[] arItems;
	public CommunityPockers mComPokerItem;

	//华丽的分割线
	private int mCurrentChosse = 0;		//根据时间表当前轨迹
	private int mTotal = 0;		//总轨迹

    public UILabel lbTitle;

    public UILabel lbTotalBet;
    
    public bool isOpenUI = false;
	public UILabel lbCurrOrTotal;

	public UIButton btnLeft;
	public UIButton btnRight;
	public UIButton btnBegin;
	public UIButton btnEnd;

	public UISlider sdSteps;
    public GameObject goUIGame;

    public UITexture spBG;
    public UIPanel plInfo;
    public GameObject goReviewBtnGroup;
    public GameObject play; //返回游戏按钮

    /// <summary>
    /// NGUI colour tags, each closed by "[-]". The win colour marks positive insurance; the loss
    /// colour marks negative insurance and the jackpot.
    /// </summary>
    private string colorWin = "[ff5f5f]";
    private string colorLoss = "[58d68d]";
    private string colorPot = "[53bfe2]";

	// Use this for initialization
	void Start () 
	{
		if (lbMyPokerList)
		{
			lbMyPokerList.gameObject.SetActive(false);
		}

		if (lbCollect)
		{
			lbCollect.gameObject.SetActive(false);
		}

		if (goPrefab)
		{
			goPrefab.SetActive(false);
		}

        if (lbTotalBet)
        {
            lbTotalBet.text = string.Empty;
        }

		if ( lbCurrOrTotal )
		{
			lbCurrOrTotal.text = "0/0";
		}

		// Stay disabled until UpdateStepsButton sets them from the loaded record position.
		btnLeft.isEnabled = false;
		btnRight.isEnabled = false;
		btnBegin.isEnabled = false;
		btnEnd.isEnabled = false;
        
        InitReviewInfo();

		// Set after InitReviewInfo, so slider value 1 matches mCurrentChosse = mTotal, the newest
		// record.
		sdSteps.value = 1;
	}

    public void Update()
    {
        // On Android the back key acts like pressing the return-to-game button.
        if (Application.platform == RuntimePlatform.Android &&
                   Input.GetKeyDown(KeyCode.Escape) && play != null)
        {
            play.SendMessage("OnClick");
        }
    }

	public void InitReviewInfo()
	{
        mComPokerItem.gameObject.SetActive(false);
        // Community cards are shown only when at least one record exists.
        mTotal = Singleton<RoomMgr>.Instance.GetReviewCount(); ;
        if (mTotal > 0 )
        {
            mComPokerItem.gameObject.SetActive(true);
        }
        else
        {
            mComPokerItem.gameObject.SetActive(false);
        }
		// The panel opens on the newest hand.
		mCurrentChosse = mTotal;//设置当前滑动条状态为最后一步
		CFG_ReView data = Singleton<RoomMgr>.Instance.GetRevireInfo( mTotal - 1 );
		UpDateReviewUi(data);

        isOpenUI = true;
	}


	//游戏结束请求结算信息的时候
    public void UpdateReviewInfo(List<SettltNode> result, int iPotNums, int insurance_result)
	{
        if (null == result || result.Count == 0)
        {
            return;
        }
        RoomOptions roomInfo = Singleton<RoomMgr>.Instance.GetCurrentRoomOptions();
        if (null == roomInfo)
        {
            return;
        }
        List<PosInfo> mLstActivePlayer = Singleton<RoomMgr>.Instance.GetAllPlayerWhoHaveBet();
        CFG_ReView mReInfo = new CFG_ReView();

        PotInfo mPotInfo = Singleton<RoomMgr>.Instance.GetRoomInfoByRoomID(-1).potinfo;
        // Board cards are copied only from the flop on, meaning three or more cards.
        if (mPotInfo != null && mPotInfo.card.Count >= 3)
        {
            mReInfo.m_CommunityPockers = new List<int>(mPotInfo.card);
        }

        BCDeuceSeven DeuceSeven = Singleton<RoomMgr>.Instance.GetCurDeuceSevenInfo();
          
        mReInfo.m_ServerTime = Singleton<ServerTime>.Instance.CurServerTime;
        mReInfo.m_TotalBet = iPotNums;
        mReInfo.m_Insurance = insurance_result;
        if (DeuceSeven != null)
        {
            // Stored with the sign flipped, e.g. jackpot_pay 200 gives m_JackPot -200.
            mReInfo.m_JackPot = 0 - DeuceSeven.jackpot_pay;
        }
        else
        {
            mReInfo.m_JackPot = 0;
        }
        // Every non-HOLDEM type is flagged here and carries four hole cards instead of two.
        if (roomInfo.game_type != GameType.HOLDEM)
        {
            mReInfo.m_IsOmhaGame = 1;
        }
        mReInfo.m_lstAllRoleInfo.Clear();

        for (int i = 0; i < mLstActivePlayer.Count; i++)
        {
            bool bHasToSettle = false;
            bool bAllInHasShow = false;
            bool bAllInHasNotShow = false;
            CFG_ReRoleInfo mOneOfRoleInfo = new CFG_ReRoleInfo();
            SettltNode mOneSettle = new SettltNode();

            for (int j = 0; j < result.Count; j++)
            {
                if (result[j].posnum == mLstActivePlayer[i].posid)
                {
                    // A seat with no cards in the result, among several settlers, that was never
                    // shown, becomes m_isFold = 2.
                    if (result[j].hand1 != 0 && result[j].hand2 != 0)
                    {
                        bAllInHasShow = true;
                    }
                    else if (result[j].hand1 == 0 && result[j].hand2 == 0 && result.Count > 1 &&
                        !Singleton<RoomMgr>.Instance.PosIsShowPoker(result[j].posnum))
                    {
                        bAllInHasNotShow = true;
                    }
                    mOneSettle = result[j];
                    bHasToSettle = true;
                    break;
                }
            }

            RoleInfoInRoom mRoleInfoID = null;
            // roleid_pre takes precedence when nonzero. A player whose role info is missing is
            // left out of the record entirely.
            if (mLstActivePlayer[i].roleid_pre == 0)
            {
                mRoleInfoID = Singleton<RoomMgr>.Instance.GetRoleInfoByRoleID(mLstActivePlayer[i].roleid_cur);
            }
            else
            {
                mRoleInfoID = Singleton<RoomMgr>.Instance.GetRoleInfoByRoleID(mLstActivePlayer[i].roleid_pre);
            }
            if (null == mRoleInfoID)
            {
                continue;
            }
            mOneOfRoleInfo.m_RoleName = mRoleInfoID.name;
            mOneOfRoleInfo.m_Head = mRoleInfoID.icon;
            mOneOfRoleInfo.m_RoleId = mRoleInfoID.id;
            mOneOfRoleInfo.m_lstCard.Clear();

            // A player absent from the result counts as folded and loses the bet, e.g. bet 50
            // gives -50. The show flag is set when any hole card is known.
            if (!bHasToSettle)
            {
                mOneOfRoleInfo.m_WinNum = 0 - mLstActivePlayer[i].bet;
                mOneOfRoleInfo.m_lstCard.Add(mLstActivePlayer[i].hand1);
                mOneOfRoleInfo.m_lstCard.Add(mLstActivePlayer[i].hand2);

				if (roomInfo.game_type != GameType.HOLDEM )
                {
                    mOneOfRoleInfo.m_lstCard.Add(mLstActivePlayer[i].hand3);
                    mOneOfRoleInfo.m_lstCard.Add(mLstActivePlayer[i].hand4);
                    if (mLstActivePlayer[i].hand1 > 0 ||
                        mLstActivePlayer[i].hand2 > 0 ||
                        mLstActivePlayer[i].hand3 > 0 ||
                        mLstActivePlayer[i].hand4 > 0 )
                    {
                        mOneOfRoleInfo.m_isShowPoker = 1;
                    }
                }
                else if(mLstActivePlayer[i].hand1 > 0 || mLstActivePlayer[i].hand2 > 0)
                {
                    mOneOfRoleInfo.m_isShowPoker = 1;
                }
                
                mOneOfRoleInfo.m_isFold = 1;
                mOneOfRoleInfo.m_CardType = string.Empty;
            }
            else
            {
                // Net result, e.g. grade 300, bet 100, insurance paid 40, bought 20 gives 220.
                mOneOfRoleInfo.m_WinNum = mOneSettle.grade - mLstActivePlayer[i].bet + mOneSettle.insurance_payment - mOneSettle.insurance_buy;
                mOneOfRoleInfo.m_iBuyInsurance = mOneSettle.insurance_buy;
                mOneOfRoleInfo.m_iPayNum = mOneSettle.insurance_payment;

                if (bAllInHasNotShow)
                {
                    mOneOfRoleInfo.m_isFold = 2;
                }
                // A locally known card wins; the settlement card fills any zero slot.
                if (mLstActivePlayer[i].hand1 > 0)
                {
                    mOneOfRoleInfo.m_lstCard.Add(mLstActivePlayer[i].hand1);
                }
                else
                {
                    mOneOfRoleInfo.m_lstCard.Add(mOneSettle.hand1);
                }

                if (mLstActivePlayer[i].hand2 > 0)
                {
                    mOneOfRoleInfo.m_lstCard.Add(mLstActivePlayer[i].hand2);
                }
                else
                {
                    mOneOfRoleInfo.m_lstCard.Add(mOneSettle.hand2);
                }

                if (roomInfo.game_type != GameType.HOLDEM)
                {
                    if (mLstActivePlayer[i].hand3 > 0)
                    {
                        mOneOfRoleInfo.m_lstCard.Add(mLstActivePlayer[i].hand3);
                    }
                    else
                    {
                        mOneOfRoleInfo.m_lstCard.Add(mOneSettle.hand3);
                    }
                    if (mLstActivePlayer[i].hand4 > 0)
                    {
                        mOneOfRoleInfo.m_lstCard.Add(mLstActivePlayer[i].hand4);
                    }
                    else
                    {
                        mOneOfRoleInfo.m_lstCard.Add(mOneSettle.hand4);
                    }
                }
                
                // A hand type is evaluated only with at least two known hole cards and three or
                // more board cards.
                int ihaveHand = 0;
                if (mOneOfRoleInfo.m_lstCard[0] > 0)
                {
                    ihaveHand++;
                }
                if (mOneOfRoleInfo.m_lstCard[1] > 0 )
                {
                    ihaveHand++;
                }
                if (roomInfo.game_type != GameType.HOLDEM )
                {
                    if (mOneOfRoleInfo.m_lstCard.Count >= 4)
                    {
                        if (mOneOfRoleInfo.m_lstCard[2] > 0)
                        {
                            ihaveHand++;
                        }
                        if (mOneOfRoleInfo.m_lstCard[3] > 0)
                        {
                            ihaveHand++;
                        }
                    }
                }

                // m_lstCard layout: the hole cards (2 or 4), then either the chosen best cards or
                // the plain board cards.
                if (mPotInfo != null && mPotInfo.card != null && mPotInfo.card.Count >= 3)
                {
                    if (ihaveHand >= 2)
                    {
                        List<int> mLstChooseCard = new List<int>();
                        mLstChooseCard.Clear();

                        List<Poker> mLstCardList = new List<Poker>();

                        CardTypeTips mTpesInfo = null;
                        mLstChooseCard.Add(mOneOfRoleInfo.m_lstCard[0]);
                        mLstChooseCard.Add(mOneOfRoleInfo.m_lstCard[1]);


                        if (roomInfo.game_type != GameType.HOLDEM)
                        {
                            mLstChooseCard.Add(mOneOfRoleInfo.m_lstCard[2]);
                            mLstChooseCard.Add(mOneOfRoleInfo.m_lstCard[3]);
                            foreach (int iID in mPotInfo.card)
                            {
                                mLstChooseCard.Add(iID);
                            }
                            // The true flag selects the four-hole-card evaluation used for
                            // non-HOLDEM games.
                            mTpesInfo = CardUtility.GetPokerType(mLstChooseCard, true);
                            if (mTpesInfo != null)
                            {
                               mOneOfRoleInfo.m_CardType = mTpesInfo.m_strTypeName;
                            }
                        }
                        else
                        {
                            foreach (int iID in mPotInfo.card)
                            {
                                mLstChooseCard.Add(iID);
                            }
                            mTpesInfo = CardUtility.GetPokerType(mLstChooseCard, false);
                            if (mTpesInfo != null)
                            {
                                mOneOfRoleInfo.m_CardType = mTpesInfo.m_strTypeName;
                            }                           
                        }

                        if (mTpesInfo != null)
                        {
                            mLstCardList = mTpesInfo.m_lstChooseCard;
                        }
               
                        if (null != mLstCardList &&
                            mLstCardList.Count != 0)
                        {
                            foreach (Poker item in mLstCardList)
                            {
                                // Encodes a card as 10 * num + suit, e.g. num 12, tag "3" gives
                                // 123. int.Parse throws FormatException if the tag is not numeric.
                                int ihandID = 10 * item.getNum() + int.Parse(item.getTag());
                                mOneOfRoleInfo.m_lstCard.Add(ihandID);
                            }
                        }                        
                    }
                    else
                    {
                        // With fewer than two known hole cards the board is appended and no type
                        // name is set.
                        foreach (int iID in mPotInfo.card)
                        {
                            mOneOfRoleInfo.m_lstCard.Add(iID);
                        }
                        mOneOfRoleInfo.m_CardType = string.Empty;
                    }
                }
            }

            //德扑七
            if (DeuceSeven != null)
            {
                //最后赢家加钱
                if (mOneOfRoleInfo.m_RoleId == DeuceSeven.winer_id)
                {
                    // The winner gets player_pay from every listed player plus jackpot_pay, e.g. 3
                    // players at 10 plus 50 adds 80.
                    mOneOfRoleInfo.m_iDeuceSevenNum = DeuceSeven.lst_player_id.Count * DeuceSeven.player_pay + DeuceSeven.jackpot_pay;
                    mOneOfRoleInfo.m_WinNum += mOneOfRoleInfo.m_iDeuceSevenNum;
                }
               else
                {
                    //最后败者，扣钱
                    foreach (int isid in DeuceSeven.lst_player_id)
                    {
                        if (isid == mOneOfRoleInfo.m_RoleId)
                        {
                            // Each listed loser pays player_pay once.
                            mOneOfRoleInfo.m_WinNum -= DeuceSeven.player_pay;
                            break;
                        }
                    }
                  
                }
            }

            mReInfo.m_lstAllRoleInfo.Add(mOneOfRoleInfo);
        }

        Singleton<RoomMgr>.Instance.AddTempViewInfo(mReInfo);
	}

    private void RushComPokers(List<int> lstCards)
    {
        mComPokerItem.gameObject.SetActive(false);
        mComPokerItem.InitInfoReview(lstCards);
    }

	/// <summary>
	/// Appends one record per call, framed by "///start" and "///end", with tab-separated fields
	/// and cards joined by '&amp;'. A reader must match this field order.
	/// </summary>
	public static void WiteFile(CFG_ReView minfo)
	{
		if (!Directory.Exists(UnityPlatformUtils.GetPersistPath() + TagDef.m_LocalFoldName))
		{
			Directory.CreateDirectory(UnityPlatformUtils.GetPersistPath() + TagDef.m_LocalFoldName);
		}

		string strName = Singleton<RoomMgr>.Instance.GetLocalFileName();
		FileStream file = new FileStream(strName, FileMode.Append, FileAccess.Write);
		StreamWriter sw = new StreamWriter(file);
		sw.WriteLine("///start");
		sw.WriteLine(minfo.m_ServerTime.ToString() + "\t" + minfo.m_TotalBet.ToString()+ "\t" + 
			minfo.m_Insurance.ToString() + "\t" + minfo.m_IsOmhaGame.ToString() + "\t" + minfo.m_JackPot.ToString());

        string strcomm = "CommuityPokers" + "\t";
        // With fewer than three board cards only the label is written.
        if (minfo.m_CommunityPockers.Count >= 3)
        {
            for (int i = 0; i < minfo.m_CommunityPockers.Count - 1; i++)
            {
                strcomm = strcomm + minfo.m_CommunityPockers[i].ToString() + "\t";
            }
            strcomm = strcomm + minfo.m_CommunityPockers[minfo.m_CommunityPockers.Count - 1].ToString();
        }

        sw.WriteLine(strcomm);
           
		for (int i = 0; i < minfo.m_lstAllRoleInfo.Count; i++)
		{
			CFG_ReRoleInfo item = minfo.m_lstAllRoleInfo[i];
			string str = string.Empty;
			// Field order: name, card type, net win, role id, head, fold flag, show flag,
			// insurance bought, insurance paid, DeuceSeven amount, cards.
			str = str + item.m_RoleName + "\t";
            str = str + item.m_CardType + "\t";				
			str = str + item.m_WinNum.ToString() + "\t";
			str = str + item.m_RoleId.ToString() + "\t";
			str = str + item.m_Head.ToString() + "\t";
            str = str + item.m_isFold.ToString() + "\t";
            str = str + item.m_isShowPoker.ToString() + "\t";
            str = str + item.m_iBuyInsurance.ToString() + "\t";
            str = str + item.m_iPayNum.ToString() + "\t";
            str = str + item.m_iDeuceSevenNum.ToString() + "\t";
            string iscard = string.Empty;
            // Expects each role to hold at least one card; the last card is written without a
            // separator.
            for (int j = 0; j < item.m_lstCard.Count - 1; j++)
            {
                iscard = iscard + item.m_lstCard[j].ToString() + '&';
            }
            iscard = iscard + item.m_lstCard[item.m_lstCard.Count - 1].ToString();

            str += iscard;
			sw.WriteLine(str);
		}
		sw.WriteLine("///end");
		sw.Flush();
		sw.Close();
		sw.Dispose();
		file.Close();
		file.Dispose();
		sw = null;
        file = null;
	}

	//刷新面板信息
    
    //显示 ReView 的内容
	private void UpDateReviewUi(CFG_ReView minfo)
	{
        // Rebuilds the whole list on every call. A null record or a missing UIGame form leaves the
        // panel unchanged.
        if (grItems == null || goPrefab == null || minfo == null)
        {
            return;
        }
		goPrefab.SetActive(false);
        
        UIGame mGameForm = UIFormManager.GetForm<UIGame>();
        if (mGameForm == null)
        {
            return;
        }
        UIAtlas mCurrAtlas = mGameForm.GetCurPokersAtls();

		//更新时间
		if (lbTitle)
		{
			DateTime mDate = Singleton<ServerTime>.Instance.GetDateTimeByTime32(minfo.m_ServerTime);
			lbTitle.text = string.Format(StringUtility.Localize(20000055,"{0:D2}月{1:D2}日 {2:D2}:{3:D2}"), mDate.Month, mDate.Day, mDate.Hour, mDate.Minute);
		}

		//更新奖池
		if (lbTotalBet)
		{
            lbTotalBet.text = colorPot + StringUtility.Localize(20000040, "底池") + ":" + StringUtility.ToCurrency(minfo.m_TotalBet) + "[-]";
            
            // After an insurance line the jackpot shares that line after a space; otherwise it
            // starts a new line.
            bool bAddSpace = true;
            if (minfo.m_Insurance != 0)
            {
                // The sign is written explicitly, so ToCurrency receives the absolute value.
                string iConvert = StringUtility.ToCurrency(System.Math.Abs(minfo.m_Insurance));
                lbTotalBet.text += "\n" + (minfo.m_Insurance > 0 ? colorWin : colorLoss) +
                    StringUtility.Localize(20000266, "保险池") + ":" + (minfo.m_Insurance > 0 ? "+" + iConvert : "-" + iConvert) + "[-]";
                bAddSpace = false;                
            }

            if (minfo.m_JackPot != 0)
            {
                if (bAddSpace)
                {
                    lbTotalBet.text += "\n";
                }
                lbTotalBet.text += " " + colorLoss +
                    StringUtility.Localize(20000313, "JackPot") + ":" + StringUtility.ToCurrency(minfo.m_JackPot) + "[-]";
            }
		}

		//清除先有数据  
		foreach (ReViewItem item in arItems)
		{
			if (item != null)
			{
				// Destroy takes effect at frame end; hiding first keeps old rows out of the grid
				// reposition below.
				item.gameObject.SetActive(false);
				GameObject.Destroy(item.gameObject);
			}
		}
		arItems = new ReViewItem[minfo.m_lstAllRoleInfo.Count];
		//添加数据
        for (int i = 0; i < minfo.m_lstAllRoleInfo.Count; i++)
		{
			GameObject go = GameObject.Instantiate(goPrefab) as GameObject;
			go.transform.parent = grItems.transform;
			go.transform.localPosition = Vector3.zero;
			go.transform.localRotation = Quaternion.identity;
			go.transform.localScale = Vector3.one;
			go.SetActive(true);
			go.name = string.Format("ReItem{0:D2}", i);
			ReViewItem comp = go.GetComponent<ReViewItem>();
			if (comp == null)
			{
				comp = go.AddComponent<ReViewItem>();
			}
            CFG_ReRoleInfo mOneInfo = minfo.m_lstAllRoleInfo[i];
			// Roles with fewer than two cards get an inactive row and a null slot, yet still count
			// in arItems.Length.
			if (mOneInfo.m_lstCard.Count < 2)
			{
				go.SetActive(false);
			}
			else
			{
				comp.SetReviewInfo(mOneInfo, minfo.m_IsOmhaGame == 1, minfo.m_CommunityPockers, mCurrAtlas);
				arItems[i] = comp;
			}
		}
		
		RushComPokers(minfo.m_CommunityPockers);

        // Requires a scene object named "GameFramework" carrying UIAnim.
        GameObject mFrameObj = GameObject.Find("GameFramework");
        UIAnim mAniInfo = mFrameObj.GetComponent<UIAnim>();
        mAniInfo.UpdateNoneObj(arItems.Length, grItems, NoneInfo);

		// The slider snaps to one step per record.
		sdSteps.numberOfSteps = mTotal;
		grItems.Reposition();
		UpdateStepsButton();
	}

	//更新按钮状态
	private void UpdateStepsButton()
	{
		if (lbCurrOrTotal)
		{
			lbCurrOrTotal.text = mCurrentChosse.ToString() + "/" + mTotal.ToString();
		}

		//1.只有一Review 时候左右不能点击
		//2.多个Review 时候 根据位置判断
		if (mCurrentChosse <= 1)
		{
			btnLeft.isEnabled = false;
			btnBegin.isEnabled = false;
		}
		else
		{
			btnLeft.isEnabled = true;
			btnBegin.isEnabled = true;
		}

		// Forward buttons are disabled on the newest record.
		if (mCurrentChosse >= mTotal)
		{
			btnRight.isEnabled = false;
			btnEnd.isEnabled = false;
		}
		else
		{
			btnRight.isEnabled = true;
			btnEnd.isEnabled = true;
		}
	}

	public void OnStepValueChange()
	{
		float tempValue = sdSteps.value;
		// Maps slider [0,1] to 1..mTotal, e.g. mTotal 4, value 0.5 gives 3; value 1 gives 5,
		// clamped to 4.
		mCurrentChosse = (int)(mTotal * tempValue) + 1;
        if (mCurrentChosse > mTotal)
        {
            mCurrentChosse = mTotal;
        }
		CFG_ReView data = Singleton<RoomMgr>.Instance.GetRevireInfo(mCurrentChosse - 1);
		UpDateReviewUi(data);
	}

	public void UpdateSliderValue()
	{
		// Inverse of the mapping above, e.g. mTotal 5 and index 3 give 0.5.
		float r = (float)(mCurrentChosse - 1) / (float)(mTotal - 1);
		sdSteps.value = r;
	}

	/// <summary>
	/// The step buttons change only the index and the slider; UpdateSliderValue does not reload the
	/// record itself.
	/// </summary>
	public void OnClickBtnLeft()
	{
		--mCurrentChosse;
		UpdateSliderValue();
	}

	public void OnClickBtnRight()
	{
		++mCurrentChosse;
		UpdateSliderValue();
	}

	public void OnClickBtnBegin()
	{
		mCurrentChosse = 1;
		UpdateSliderValue();
	}

	public void OnClickBtnEnd()
	{
		mCurrentChosse = mTotal;
		UpdateSliderValue();
	}

	public void OnReviewDateSuccess()
	{ 
		mTotal = Singleton<RoomMgr>.Instance.GetReviewCount();
		// A viewer on the newest record follows a newly arrived one; any other position stays put.
		if (mCurrentChosse  == mTotal - 1)
		{
			mCurrentChosse = mTotal;
			sdSteps.value = 1;
		}
		CFG_ReView data = Singleton<RoomMgr>.Instance.GetRevireInfo( mCurrentChosse - 1 );
		UpDateReviewUi(data);
	} 

	/// <summary>
	/// 重置牌面
	/// </summary>
	public void RushReview()
	{
        //重放Rreview 
        CFG_ReView data = Singleton<RoomMgr>.Instance.GetRevireInfo(mCurrentChosse - 1);
        UpDateReviewUi(data);
	}
}
