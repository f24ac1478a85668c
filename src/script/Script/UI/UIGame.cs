using System;
using System.Collections.Generic;
using UnityEngine;
using CfgDef;
using GameProtocol;
using Object = UnityEngine.Object;

public partial class UIGame : UIForm, FriendMgr.Listener, PlayerMain.Listener, RoomMgr.Listener
{
	
	private PlayerItem[] arrPlayerItem = null;
	public UILabel lbRoomName;
	public UILabel lbRoomNum;
	public UILabel lbRoomSet;
	public UILabel lbInsurance;

	public UIAtlas atlaspokers;
	public UIAtlas atlaspokers1;
	public UIAtlas atlaspokers2;
	public UIAtlas atlasUI;
	public UIFont ftMy;

	public GameObject goDealer;

	public GameObject goSelfBet;

	public GameObject goPlayerPocker;

	public GameObject goPlayerInfo;

	public GameObject goPlayerRaise;

	public GameObject goPanel;

	public RoomInfoItem mRoomInfoItem;

	public OtherRoleInfo mOtherRoleInfo;

	public ExpressionItem mExpressionItem;

	public ReView mReview;

	public RecordView mRecordView;

	public UILabel lbBasePot;

	public UISprite spChipBG;

	public UILabel lbChipNum;

	public GameObject btnSound;

	public UIButton btnSpeak;

	public UISprite spSpeakMark;

	public GameObject goSpeakText;

	public GameObject goLookerTalk;

	public UILabel lbLookerTalkName;

	public UISprite goRoomLock;

	public GameObject goAction;

	public RubPokerItem mRuPokerItem;

	public UIPanel plRubPoker;

	public GameObject goAddTime;

	public UIButton btnAddTime;

    public UILabel lbAddTimeCost;

	public UISprite spGodOrDia;

	public InsuranceStatus mInsuranceStatus;
	private CfgDef.CFG_BetSet mconf;
	private GameProtocol.RoomOptions mRoomOption;
	private float mEndTimes;
	private bool isSendBackMsg;
	private bool isRecord;
	private PlayerDeskInfo mTempWinTips;
	private bool isWaitShowIsResult;
	private bool isWaitDoResult;
	private GameProtocol.ChatInRoom mCurPlaySound;
	private bool isWaitPlayerRecord;
	private bool isEndAniDoind;
	/// <summary>
	/// Static, so the last seen screen size and orientation carry over between openings of this
	/// form.
	/// </summary>
	private static int s_nScrW;
	private static int s_nScrH;
	private int iAddTime;
	private static float s_fSliderHeightDiffer;
	private static float s_fSliderY;
	private static float s_fSliderHeightDifferReview;
	private static float s_fSliderYReview;
	private static float s_fBtnGroupY;
	private static Vector2 s_vSliderOffset;
	public static bool s_bScreenLocked = false;
	public static bool s_bScreenH = true;
	private int mRoomNum = 9;
	private int mCurrentOperPosIDX = -1;
	private int currentposid = -1;
	private int iTempRoleID = -1;
	private Vector3 vtOnTouch = default(Vector3);
	private int iBuyBet = -1;
	private bool isRendEnd = true;
	private string sConfigPathInResource = "Atlas/Expression/";
    private static bool sbFirstTime = false;
	
    protected override void _OnShow()
	{
		Singleton<RoomMgr>.Instance.AddListener(this);
		Singleton<FriendMgr>.Instance.AddListener(this);
		Singleton<PlayerMain>.Instance.AddListener(this);

		IntUI();
		base._OnShow();

		GameObject go = GameObject.Find("UISystem");
		if (null != go)
		{
			UIPanel panel = go.GetComponent<UIPanel>();
			if (null != panel)
			{
				// The UISystem panel is raised to the game depth while this form is shown, and
				// _OnHide puts it back to 200.
				panel.depth = (InsGetMainPanelDepth);
			}
		}

        iRubPokerPanelDepth = plRubPoker.depth;
        // The rub-poker depth is kept at or above InsPanelDepthAdd - 1.
        if (iRubPokerPanelDepth < InsPanelDepthAdd - 1) {
            iRubPokerPanelDepth = InsPanelDepthAdd - 1;
        }
	}

	protected override void _OnHide()
	{
		Singleton<RoomMgr>.Instance.RemoveListener(this);
		Singleton<FriendMgr>.Instance.RemoveListener(this);
		Singleton<PlayerMain>.Instance.RemoveListener(this);

        // Leaving the game puts the app back to fixed portrait, with one touch and a 1136-high UI
        // root.
        Screen.orientation = ScreenOrientation.Portrait;
        Screen.autorotateToLandscapeLeft = false;
        Screen.autorotateToLandscapeRight = false;
        Screen.autorotateToPortrait = false;
        Screen.autorotateToPortraitUpsideDown = false;


        Input.multiTouchEnabled = false;
        GameObject goGui = GameObject.Find("UI Root (2D)");
        UIRoot rootPlayBack = goGui.GetComponent<UIRoot>();
        if (rootPlayBack)
        {
            rootPlayBack.minimumHeight = 1136;
            rootPlayBack.maximumHeight = 1136;
        }

		GameObject go = GameObject.Find("UISystem");
		if (null != go)
		{
			UIPanel panel = go.GetComponent<UIPanel>();
			if (null != panel)
			{
				panel.depth = (200);
			}
		}

        // Saved as 1/0 and read back by DoRotateWhenFirstOpen on the next launch.
        PlayerPrefs.SetInt("PokerFishs_ScreenHV_Lock", s_bScreenLocked?1:0);
        PlayerPrefs.SetInt("PokerFishs_ScreenHV", s_bScreenH ? 1 : 0);
		base._OnHide();
	}

	private static bool s_bFirstRecordView = true;
	private static bool s_bFirstReview = true;

	void Update()
	{
        if (Singleton<RoomMgr>.Instance.GetCurrentRoomStatus() >= RoomStatus.eRoomPlaying)
        {
            GameProtocol.RoomInfo roomInfo = Singleton<RoomMgr>.Instance.GetRoomInfoByRoomID();
            if (null != roomInfo)
            {
                // Seconds left in the room: start time plus the room length in minutes times 60,
                // minus server time. For example, with a 30 minute room, a note appears when 600,
                // 300 and 60 seconds remain.
                int iCurTime = roomInfo.baseinfo.starttime + roomInfo.option.time * 60 -Singleton<ServerTime>.Instance.CurServerTime;
                // Update runs every frame, so the last value is remembered and each note fires
                // only once per second value rather than on every frame of that second.
                if (iCurTime != iAddTime)
                {
                    if (iCurTime == 10 * 60)
                    {
                        ShowTopNote(iCurTime);
                    }
                    else if (iCurTime == 5 * 60)
                    {
                        ShowTopNote(iCurTime);
                    }
                    else if (iCurTime == 60)
                    {
                        ShowTopNote(iCurTime);
                    }
                    iAddTime = iCurTime;
                }
            }
        }


        {
            // Voice messages play one at a time, only while AudioUI1 is idle. A pending replay of
            // the current message goes before dequeuing the next one.
            if (!PubAudioPlayer.GetCurrent().AudioUI1.isPlaying)
            {
                if (isWaitPlayerRecord)
                {
                    if (null != mCurPlaySound)
                    {
                        OnChatInRoom(mCurPlaySound, false);
                    }

                    isWaitPlayerRecord = false;
                }
                else if (Singleton<RoomMgr>.Instance.mQueuePlayerVolice.Count != 0)
                {
                    // Entries that are not ChatInRoom are still dequeued and then skipped.
                    var msg = Singleton<RoomMgr>.Instance.mQueuePlayerVolice.Dequeue() as GameProtocol.ChatInRoom;
                    if (null != msg)
                    {
                        mCurPlaySound = msg;
                        OnChatInRoom(msg, true);
                    }
                }
            }
        }


        if (isRecord)
        {
            UpDateFinger();
        }

        // While isRendEnd is false, the orientation checks and the Android back key are both
        // skipped for this frame.
        if (!isRendEnd)
            return;


        // A rotation is needed when the stored orientation flag disagrees with the real aspect of
        // the screen.
        bool bDoRotate = false;
        if (Screen.width > Screen.height)
        {
            if (!s_bScreenH)
                bDoRotate = true;
        }
        else
        {
            if (s_bScreenH)
                bDoRotate = true;
        }


        // A change in resolution also forces a re-layout, even when the orientation flag already
        // matches.
        if (Screen.width != s_nScrW || Screen.height != s_nScrH)
        {
            bDoRotate = true;
            s_nScrW = Screen.width;
            s_nScrH = Screen.height;
        }

        if (bDoRotate)
        {
            // The flag always follows the actual aspect, so a square screen counts as portrait.
            if (Screen.width > Screen.height)
            {
                s_bScreenH = true;
                DoRotate();
            }
            else
            {
                s_bScreenH = false;
                DoRotate();
            }
        }


        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                if (isShowAddBet)
                {
                    OnClickCloseAddBet();
                }
            }
        }
	}

    public void PRI_SetActive(bool b)
    {
        // Both panels are hidden first, so at most the one for the current orientation is shown.
        if (mPlayeRiseInfo == null || mPlayeRiseInfoV == null)
            return;

        mPlayeRiseInfo.gameObject.SetActive(false);
        mPlayeRiseInfoV.gameObject.SetActive(false);

        if (s_bScreenH)
        {
            mPlayeRiseInfo.gameObject.SetActive(b);
        }
        else
        {
            mPlayeRiseInfoV.gameObject.SetActive(b);
        }
    }

	public void PRI_ShowCtrlGroup(bool isOnRotate = false)
	{
		if (mPlayeRiseInfo == null || mPlayeRiseInfoV == null)
			return;


		if (Singleton<RoomMgr>.Instance.isShowAudo && !isOnRotate)
		{
			// The flag is cleared first so a preset action fires at most once each time it is set.
			// A rotation (isOnRotate) never fires it.
			Singleton<RoomMgr>.Instance.isShowAudo = false;
			if (Singleton<RoomMgr>.Instance.m_OperIdx != 0)
			{
				// Chips the main role still has to put in to match the highest bet this round:
				// zero means it can check.
				int iBlind = Singleton<RoomMgr>.Instance.m_HeightBlind -
					Singleton<RoomMgr>.Instance.GetPosInfoByPosID(Singleton<RoomMgr>.Instance.mMainRoleInfoInRoom.position).num;
				switch (Singleton<RoomMgr>.Instance.m_OperIdx)
				{
					// Fold preset, or check-or-fold: fold when chips are owed, check when nothing
					// is owed.
					case 1:
						if (Singleton<RoomMgr>.Instance.m_OperType == AduoOper.FLOD)
						{
							SendMessage(OperType.OPER_FOLD, 0);
							return;
						}
						else if (Singleton<RoomMgr>.Instance.m_OperType == AduoOper.CHECK_OR_FOLD)
						{
							if (iBlind > 0)
							{
								SendMessage(OperType.OPER_FOLD, 0);
								return;
							}
							else if (iBlind == 0)
							{
								SendMessage(OperType.OPER_CHECK, 0);
								return;
							}
						}
						break;
					// These presets only fire if the situation still matches. Check needs nothing
					// owed, and call needs the owed amount to equal the preset m_AudoAddNum.
					case 2:
						if (Singleton<RoomMgr>.Instance.m_OperType == AduoOper.Check)
						{
							if (iBlind == 0)
							{
								SendMessage(OperType.OPER_CHECK, 0);
								return;
							}
						}
						else if (Singleton<RoomMgr>.Instance.m_OperType == AduoOper.CALL_SOME)
						{
							if (iBlind == Singleton<RoomMgr>.Instance.m_AudoAddNum)
							{
								SendMessage(OperType.OPER_CALL, iBlind);
								return;
							}
						}
						else if (Singleton<RoomMgr>.Instance.m_OperType == AduoOper.All_In)
						{
							SendMessage(OperType.OPER_ALL_IN,
								AvatarUtility.GetPlayerRemainingChips(Singleton<RoomMgr>.Instance.CurrentRoomid));
							return;
						}
						break;
					// Call-any preset, landscape only. When the amount owed reaches the remaining
					// chips, all-in is sent instead of call.
					case 3:
						if (!s_bScreenH)
						{
							break;
						}
						if (Singleton<RoomMgr>.Instance.m_OperType == AduoOper.All_In)
						{
							SendMessage(OperType.OPER_ALL_IN,
								AvatarUtility.GetPlayerRemainingChips(Singleton<RoomMgr>.Instance.CurrentRoomid));
							return;
						}
						else
						{
							if (iBlind > 0)
							{
								if (iBlind >= AvatarUtility.GetPlayerRemainingChips(Singleton<RoomMgr>.Instance.CurrentRoomid))
								{
									SendMessage(OperType.OPER_ALL_IN,
										AvatarUtility.GetPlayerRemainingChips(Singleton<RoomMgr>.Instance.CurrentRoomid));
									return;
								}
								else
								{
									SendMessage(OperType.OPER_CALL, iBlind);
									return;
								}
							}
						}
						break;
					default:
						break;
				}
			}

			// Reached only when no preset action was sent. A sent action returns above, leaving
			// these fields as they are and not showing the controls.
			Singleton<RoomMgr>.Instance.m_OperIdx = 0;
			Singleton<RoomMgr>.Instance.m_OperType = AduoOper.NONE;
			Singleton<RoomMgr>.Instance.m_AudoAddNum = 0;
		}

		bool b;
		if (s_bScreenH)
		{
			mPlayeRiseInfo.ShowCtrlGroup(out b, mRoomOption.game_type == GameType.CAN_ADD, true);
		}
		else
		{
			mPlayeRiseInfoV.ShowCtrlGroup(mRoomOption.game_type == GameType.CAN_ADD);
		}

		UpDateAddTimeLable(Singleton<RoomMgr>.Instance.mMainRoleInfoInRoom.delayednum);
	}

	public void PRI_ShowCheckGroup()
	{
		if (mPlayeRiseInfo == null || mPlayeRiseInfoV == null)
			return;
		if (s_bScreenH)
		{
			mPlayeRiseInfo.ShowCheckGroup();
		}
		else
		{
			mPlayeRiseInfoV.ShowCheckGroup();
		}
		goAddTime.gameObject.SetActive(false);
	}

	public void PRI_OnRotate()
	{
		if (mPlayeRiseInfo == null || mPlayeRiseInfoV == null)
			return;
		
		// The panels are only swapped if the other orientation's panel was visible. The shown
		// group is then rebuilt from whether it is the main role's turn.
		if (s_bScreenH)
		{
			if (mPlayeRiseInfoV.isActiveAndEnabled)
			{
				mPlayeRiseInfoV.gameObject.SetActive(false);
				mPlayeRiseInfo.gameObject.SetActive(true);
				if (!Singleton<RoomMgr>.Instance.isMainRoleOper())
				{
					PRI_ShowCheckGroup();
				}
				else
				{
					// true keeps the rebuild from running any preset action.
					PRI_ShowCtrlGroup(true);
				}
			}
		}
		else
		{
			if (mPlayeRiseInfo.isActiveAndEnabled)
			{
				mPlayeRiseInfo.gameObject.SetActive(false);
				mPlayeRiseInfoV.gameObject.SetActive(true);
				if (!Singleton<RoomMgr>.Instance.isMainRoleOper())
				{
					PRI_ShowCheckGroup();
				}
				else
				{
					PRI_ShowCtrlGroup(true);
				}
			}
		}
	}

	public PlayerAddRaise mPlayeRiseInfo;

	public PlayerAddRaiseV mPlayeRiseInfoV;

	public UITexture txBG;
	
	public UITexture txBGV;

	public UITexture txTable;

	public UISprite spBottomPan;

	public UISprite spBottomPanV;

	public GameObject goMainPlayer;


	public GameObject goRecord;

	public GameObject goExpression;


	public GameObject goStraddle;


    public PotItem goPot;

	public GameObject goPublicCard;

	public UISprite goLogo;

	public UIButton btnStraddle;

	public UILabel lbStraddle;

	public GameObject goMainPlayerChips;

    public stPosHV m_stPos = new stPosHV();

    public stPosHV m_stPosV = new stPosHV();

    private static Vector2 s_fSliderOffset = default(Vector2);

    private float nTrueW = Screen.width;

    private float nTrueH = Screen.height;

    private float nAdpW = UnityEngine.Screen.width;

    private float nAdpH = UnityEngine.Screen.height;

    private int PlayerPosidx = -1;

    private int mCurrDealerPosid = -1;

    private float mLastSoundVolume = 1.0f;

	public void DoRotateWhenFirstOpen()
	{
        // The saved preferences are read only once per process, since sbFirstTime is static. Later
        // openings reuse the static flags.
        if (!sbFirstTime)
        {
            sbFirstTime = true;
            int iScreenH = PlayerPrefs.GetInt("PokerFishs_ScreenHV_Lock", -1);
            // A missing lock key is stored as 0, which means unlocked.
            if (iScreenH == -1)
            {
                PlayerPrefs.SetInt("PokerFishs_ScreenHV_Lock", 0);
                s_bScreenLocked = false;
            }
            else if (iScreenH == 1)
            {
                s_bScreenLocked = true;
            }
            else
            {
                s_bScreenLocked = false;
            }

            int iScreenLock = PlayerPrefs.GetInt("PokerFishs_ScreenHV", -1);
            // A missing orientation key is stored as 1, while this run still starts in portrait.
            if (iScreenLock == -1)
            {
                PlayerPrefs.SetInt("PokerFishs_ScreenHV", 1);
                s_bScreenH = false;
            }
            else if (iScreenLock == 1)
            {
                s_bScreenH = true;
            }
            else
            {
                s_bScreenH = false;
            }
        }

        // When not locked, the game always opens in portrait. Update then switches to the real
        // aspect on the first frame that differs.
        if (!s_bScreenLocked)
        {
            s_bScreenH = false;
        }

        // Recording the size now keeps Update from treating the first frame as a resolution
        // change.
        s_nScrW = Screen.width;
        s_nScrH = Screen.height;

        // This must run before DoRotate moves any widget, because the landscape set is read from
        // their current positions.
        Init_SavePos_H();


        DoRotateScreen();


        DoRotate();
    }

    /// <summary>
    /// Fills the two layout snapshots. Landscape comes from the widgets' current transforms, and
    /// portrait comes from ConfScreenHV entries by ID.
    /// </summary>
    public void Init_SavePos_H()
    {
        m_stPos.vMainPlayer.x = goMainPlayer.transform.localPosition.x;
        m_stPos.vMainPlayer.y = goMainPlayer.transform.localPosition.y;
        m_stPos.vSpeaker.x = btnSound.transform.localPosition.x;
        m_stPos.vSpeaker.y = btnSound.transform.localPosition.y;
        m_stPos.vRecord.x = goRecord.transform.localPosition.x;
        m_stPos.vRecord.y = goRecord.transform.localPosition.y;

        m_stPos.vExpression.x = goExpression.transform.localPosition.x;
        m_stPos.vExpression.y = goExpression.transform.localPosition.y;
        m_stPos.vStraddle.x = goStraddle.transform.localPosition.x;
        m_stPos.vStraddle.y = goStraddle.transform.localPosition.y;
        m_stPos.vDelay.x = goAddTime.transform.localPosition.x;
        m_stPos.vDelay.y = goAddTime.transform.localPosition.y;
        m_stPos.vPot.x = goPot.transform.localPosition.x;
        m_stPos.vPot.y = goPot.transform.localPosition.y;
        m_stPos.vMainPot.x = goPot.pot1.transform.localPosition.x;
        m_stPos.vMainPot.y = goPot.pot1.transform.localPosition.y;
        m_stPos.vBasePot.x = lbBasePot.transform.localPosition.x;
        m_stPos.vBasePot.y = lbBasePot.transform.localPosition.y;
        m_stPos.vDeskInfo.x = lbRoomNum.transform.localPosition.x;
        m_stPos.vDeskInfo.y = lbRoomNum.transform.localPosition.y;
        m_stPos.vBlindInfo.x = lbRoomSet.transform.localPosition.x;
        m_stPos.vBlindInfo.y = lbRoomSet.transform.localPosition.y;
        m_stPos.vInsurance.x = lbInsurance.transform.localPosition.x;
        m_stPos.vInsurance.y = lbInsurance.transform.localPosition.y;
        m_stPos.vIsTips.x = mInsuranceStatus.gameObject.transform.localPosition.x;
        m_stPos.vIsTips.y = mInsuranceStatus.gameObject.transform.localPosition.y;
        m_stPos.vPublicCard.x = goPublicCard.transform.localPosition.x;
        m_stPos.vPublicCard.y = goPublicCard.transform.localPosition.y;

        m_stPos.vWhoWangCheck.x = goWhoWangCheck.transform.localPosition.x;
        m_stPos.vWhoWangCheck.y = goWhoWangCheck.transform.localPosition.y;

        m_stPos.vPublicCardScale.x = goPublicCard.transform.localScale.x;
        m_stPos.vPublicCardScale.y = goPublicCard.transform.localScale.y;

        m_stPos.colorPot = lbBasePot.color;
        m_stPos.colorRoomInfo = lbRoomNum.color;
        m_stPos.colorLogo = goLogo.color;
        m_stPos.vLogo.x = goLogo.transform.localPosition.x;
        m_stPos.vLogo.y = goLogo.transform.localPosition.y;

        m_stPos.vMainPlayerChip.x = goMainPlayerChips.transform.localPosition.x;
        m_stPos.vMainPlayerChip.y = goMainPlayerChips.transform.localPosition.y;


        m_stPos.vCheckNextPoker.x = goCheckNextPokers.transform.localPosition.x;
        m_stPos.vCheckNextPoker.y = goCheckNextPokers.transform.localPosition.y;

        // m_stPosV.vSpeaker is never set here, so it keeps its default zero vector.
        m_stPosV.vMainPlayer = Singleton<ConfScreenHV>.Instance.GetPosByID(0);
        m_stPosV.vRecord = Singleton<ConfScreenHV>.Instance.GetPosByID(1);
        m_stPosV.vExpression = Singleton<ConfScreenHV>.Instance.GetPosByID(2);
        m_stPosV.vStraddle = Singleton<ConfScreenHV>.Instance.GetPosByID(3);
        m_stPosV.vDelay = Singleton<ConfScreenHV>.Instance.GetPosByID(4);
        m_stPosV.vPot = Singleton<ConfScreenHV>.Instance.GetPosByID(5);
        m_stPosV.vBasePot = Singleton<ConfScreenHV>.Instance.GetPosByID(6);
        m_stPosV.vDeskInfo = Singleton<ConfScreenHV>.Instance.GetPosByID(7);
        m_stPosV.vBlindInfo = Singleton<ConfScreenHV>.Instance.GetPosByID(8);
        m_stPosV.vPublicCard = Singleton<ConfScreenHV>.Instance.GetPosByID(9);
        m_stPosV.vPublicCardScale = Singleton<ConfScreenHV>.Instance.GetPosByID(10);
        // IDs 11 to 14 hold R, G, B and A as 0 to 255, in x for the pot label and y for the room
        // info. Dividing by 255 gives Unity's 0 to 1 range, for example 255 becomes 1.0.
        m_stPosV.colorPot.r = Singleton<ConfScreenHV>.Instance.GetPosByID(11).x / 255;
        m_stPosV.colorPot.g = Singleton<ConfScreenHV>.Instance.GetPosByID(12).x / 255;
        m_stPosV.colorPot.b = Singleton<ConfScreenHV>.Instance.GetPosByID(13).x / 255;
        m_stPosV.colorPot.a = Singleton<ConfScreenHV>.Instance.GetPosByID(14).x / 255;
        m_stPosV.colorRoomInfo.r = Singleton<ConfScreenHV>.Instance.GetPosByID(11).y / 255;
        m_stPosV.colorRoomInfo.g = Singleton<ConfScreenHV>.Instance.GetPosByID(12).y / 255;
        m_stPosV.colorRoomInfo.b = Singleton<ConfScreenHV>.Instance.GetPosByID(13).y / 255;
        m_stPosV.colorRoomInfo.a = Singleton<ConfScreenHV>.Instance.GetPosByID(14).y / 255;
        m_stPosV.vLogo = Singleton<ConfScreenHV>.Instance.GetPosByID(15);
        m_stPosV.vMainPot = Singleton<ConfScreenHV>.Instance.GetPosByID(16);
        // IDs 17 to 20 hold the logo colour the same way, in x only.
        m_stPosV.colorLogo.r = Singleton<ConfScreenHV>.Instance.GetPosByID(17).x / 255;
        m_stPosV.colorLogo.g = Singleton<ConfScreenHV>.Instance.GetPosByID(18).x / 255;
        m_stPosV.colorLogo.b = Singleton<ConfScreenHV>.Instance.GetPosByID(19).x / 255;
        m_stPosV.colorLogo.a = Singleton<ConfScreenHV>.Instance.GetPosByID(20).x / 255;
        m_stPosV.vMainPlayerChip = Singleton<ConfScreenHV>.Instance.GetPosByID(21);
        m_stPosV.vInsurance = Singleton<ConfScreenHV>.Instance.GetPosByID(22);
        m_stPosV.vIsTips = Singleton<ConfScreenHV>.Instance.GetPosByID(23);
        m_stPosV.vWhoWangCheck = Singleton<ConfScreenHV>.Instance.GetPosByID(24);

        // In portrait, the check-next button sits at its landscape position moved up 120 units.
        m_stPosV.vCheckNextPoker.x = m_stPos.vCheckNextPoker.x;
        m_stPosV.vCheckNextPoker.y = m_stPos.vCheckNextPoker.y + 120;
    }

    public bool GetScreenLocked()
    {
        return s_bScreenLocked;
    }

    /// <summary>
    /// Locking turns autorotation off without setting Screen.orientation, so the screen keeps the
    /// orientation it has now. Unlocking never allows upside-down portrait.
    /// </summary>
    public void SetScreenLocked(bool  b)
    {
        s_bScreenLocked = b;
        if (s_bScreenLocked)
        {
            Screen.autorotateToLandscapeLeft = false;
            Screen.autorotateToLandscapeRight = false;
            Screen.autorotateToPortrait = false;
            Screen.autorotateToPortraitUpsideDown = false;
        }
        else
        {
            Screen.orientation = ScreenOrientation.AutoRotation;
            Screen.autorotateToLandscapeLeft = true;
            Screen.autorotateToLandscapeRight = true;
            Screen.autorotateToPortrait = true;
            Screen.autorotateToPortraitUpsideDown = false;
        }
    }

    /// <summary>
    /// When locked, the screen is pinned to Portrait or LandscapeLeft, following s_bScreenH.
    /// </summary>
    public void DoRotateScreen()
    {
        if (!s_bScreenLocked)
        {
            Screen.orientation = ScreenOrientation.AutoRotation;
            Screen.autorotateToLandscapeLeft = true;
            Screen.autorotateToLandscapeRight = true;
            Screen.autorotateToPortrait = true;
            Screen.autorotateToPortraitUpsideDown = false;
        }
        else
        {
            if (!s_bScreenH)
            {
                Screen.orientation = ScreenOrientation.Portrait;
                Screen.autorotateToLandscapeLeft = false;
                Screen.autorotateToLandscapeRight = false;
                Screen.autorotateToPortrait = false;
                Screen.autorotateToPortraitUpsideDown = false;
            }
            else
            {
                Screen.orientation = ScreenOrientation.LandscapeLeft;
                Screen.autorotateToLandscapeLeft = false;
                Screen.autorotateToLandscapeRight = false;
                Screen.autorotateToPortrait = false;
                Screen.autorotateToPortraitUpsideDown = false;
            }
        }
    }


	public UIButton btnBegin;
	public UISprite spBtnBegin;
	public UILabel lbBtnBegin;

	public MeuaItem mMeuaItem;

	public Tableset mTableSet;

    public GameObject goAddBet;
	public UILabel lbCurrOrMax;//最大买入/目标买入
	public UILabel lbBuyBlindNum;
	public UILabel lbSelfGold;
	public UILabel lbBuySChange;
	public UILabel lbNoteCreaterTips;
	//买入界面小字
	public UILabel lbBtnSureText; //修改按钮确认文字
	public UISlider sdBuyBlind;
    public UISprite spBuySliderPic;
	public UIButton btnSureBuy;
	private bool isShowAddBet = false;
	private bool isNoMoney = false;
	private bool isNoteCreate = false;
	private int mBuyBetNum = 0;
	private Color mInitColor;

	public int mAddInfo = 0;
	/// <summary>
	//改变最大筹码数量
	/// </summary>

	private int mChangeMax = 0;

	public PlayerItem mMainRoleItem;

	public CommunityPockers mCommunityPockers;

	public PotItem mPotItem;



	/// <summary>
	///语音聊天区域
	/// </summary>
	private bool bIsRecording = false;

	public ChatAudioRecord mAudioRecord;

	public GameObject goIsChattingPanel;

	public UISprite spSpeakCancel;

	public UISprite spSpeakTimer;

	public UILabel lbSpeakTimer;

	public UILabel lbSpeakCancel;

	private bool isSpeakTimeOut;

	private long lSpeakTimes;

	private float fTotalSpeakTime = 10f;

	public GameObject goTaskBtn;

	public UILabel lbTask;
	public GameObject goTaskBG;

	private float mPressEllaps = 0;

    public LookActionName mLookActionName;

	private List<int> lstISouts = new List<int>();
	
	////保险
	private GameProtocol.InsuranceBegin mISInfo;
	private bool bChooseRubPoker = false;
	public GameObject goCheckNextPokers;
    private bool isEnoughMoneyToCheckNextPoker = true;
	private int iCurBuyISNum;

	public UISprite spPriceType;
	public UILabel lbPrice;
	public UILabel lbDis;
    /// <summary>
    /// RGB 83, 191, 226 over 255, giving Unity colour values from 0 to 1.
    /// </summary>
    private UnityEngine.Color mColorBlueStyle = new UnityEngine.Color(83.0f / 255.0f, 191.0f / 255.0f, 226.0f / 255.0f);
    private UnityEngine.Color mColorGreenStyle = new UnityEngine.Color(44.0f / 255.0f, 148.0f / 255.0f, 142.0f / 255.0f);
    private long lTickTime = 0;


    public GameObject goWhoWangCheck;
    public GameObject goWho1;
    public GameObject goWho2;
    public GameObject goWho3;
    public UILabel lbWho1;
    public UILabel lbWho2;
    public UILabel lbWho3;
    public UIGrid grWhoSort;

	private CfgDef.eumPokerStyle eumCurPokerStyle;
	private CfgDef.eumTableStyle eumCurTableStyle;
    private bool bHideCheckNext = false;
    //////deuceseven
    public GameObject goDeuceSevenAni;

	public UISprite spMeua;

    public UISprite spRoomInfo;

    public UISprite spTips;

    public UISprite spReview;
	
	private int iAppPostion=-1 ;
    private int iRubPokerPanelDepth = -1;

   /// <summary>
   /// One layout snapshot per orientation: positions, the public card scale, and label and logo
   /// colours.
   /// </summary>
   public struct stPosHV
   {
       public Vector3 vMainPlayer;
       public Vector3 vSpeaker;
       public Vector3 vRecord;
       public Vector3 vExpression;
       public Vector3 vStraddle;
       public Vector3 vDelay;
       public Vector3 vPot;
       public Vector3 vMainPot;
       public Vector3 vBasePot;
       public Vector3 vDeskInfo;
       public Vector3 vBlindInfo;
       public Vector3 vPublicCard;

       public Vector3 vLogo;
       public Vector3 vMainPlayerChip;

       public Vector3 vInsurance;
       public Vector3 vIsTips;

       public Vector3 vWhoWangCheck;


       public Vector3 vPublicCardScale;
       public Color  colorPot;
       public Color colorRoomInfo;
       public Color colorLogo;

       public Vector3 vCheckNextPoker;
   }
}
