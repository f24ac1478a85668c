using UnityEngine;
using System.Collections;
using GameProtocol;

public class UIFastPoker : UIForm
{
    public UILabel[] lbTime = new UILabel[7];
    Color cChoose = new Color(0x53 / 255.0f, 0xbf / 255.0f, 0xe2 / 255.0f);
    Color cNotChoose = new Color(0x6b / 255.0f, 0x8b / 255.0f, 0xb2 / 255.0f);
    public UILabel[] lbPlayerNum = new UILabel[5];
    public GameObject obCreateGame;
    public GameObject goIndivi;
    public GameObject goSubIndivi;
    public GameObject goHelp;
    public UILabel lbPlayerBetNum;
    public UISprite sp_Help;
    public UISprite sp_HelpMark;
    public UIInput ipRoomName;
    public UISlider sdBet;
    public UISlider sdTime;
    public UISlider sdNumOfPeople;
    public UISlider sdMinCarry;
    public UISlider sdMaxCarry;
    public UISlider sdMaxBuy;
    public UISlider sdAnte;
    public UIToggle tgStraddle;
    public UIToggle tgIpLimit;
    public UIToggle tgGpsLimit;
    public UIToggle tgDeuceSeven;
    public UIToggle tgMuch;
    public UIToggle tgInsurance;
    public UIToggle tgCtrlBuyin;
    public UISlider sdTexasOrOmha;
    bool isChangeSlider = true;
    public UIToggle tgRaiseLimit;
    public UILabel lbMinCarry;
    public UILabel lbMaxCarry;
    public UILabel lbMaxBuy;
    public UILabel lbAnte;
    public UISprite spSettingBG;
    public UILabel lbSettingText;
    public UILabel lbSmallAndBigBet;
    public UILabel lbTotalBet;
    public UILabel lbServerCost;
    public UILabel lbTexas;
    public UILabel lbOmaha;

    string strRoomName;
    int mSB;
    int mMinCarrySet;

    //控件个数
    int tempmaxset = 5;
    int tempMinCarrySet = 2;
    int mCfgNum = 8;
    int mTimeNum = 7;
    int mRoomNumSet = 5;
    int mMaxCarrySet = 11;
    int mMaxBuySet = 22;
    int mAnteSet = 11;

    //盲注数组
    int[] mListBlinds = new int[] { 1, 2, 5, 10, 20, 25, 50, 100, 500 };
    
    //房间计时器数组
    int[] mListTimes = new int[7] { 30, 60, 90, 120, 150, 240, 360 };
    bool isInit = false;
    int myTimeSize;
    int myRoleNumSize;
    Color myTimeColor;
    Color myRoleNumColor;
    Vector3[] myPosion;
    Vector3[] mPlayerNumPosion;

    //房间人数数组
    int[] mListRoomNums = new int[] { 2, 6, 7, 8, 9 };

    //最小带入，最大带入，最大买入数组
    System.Collections.Generic.List<CfgDef.CFG_RoomSet> mListMinCarry = new System.Collections.Generic.List<CfgDef.CFG_RoomSet>();
    System.Collections.Generic.List<CfgDef.CFG_RoomSet> mListMaxCarry = new System.Collections.Generic.List<CfgDef.CFG_RoomSet>();
    System.Collections.Generic.List<CfgDef.CFG_RoomSet> mListMaxBuy = new System.Collections.Generic.List<CfgDef.CFG_RoomSet>();
    System.Collections.Generic.List<CfgDef.CFG_RoomSet> mListAnte = new System.Collections.Generic.List<CfgDef.CFG_RoomSet>();

    //当前服务器给的比率
    CfgDef.CFG_BetSet mRoomSetConf;
    int mRoomTime;
    int mRoomNum;
    int mMinCarry;
    int mMaxCarry;
    int mMaxBuy;
    int mAnte;

    //服务器使用的比率id
    int iMinCarry = -1;
    int iMaxCarry = -1;
    int iMaxBuy = -1;
    int iAnte = -1;

    bool PreventGesture = false;

    //slider
    float m_fPeoPleSlider;
    float m_fMinCarrySlider;
    float m_fMaxCarrySlider;
    float m_fMaxBuySlider;
    float m_fAnteSlider;

    bool m_bStraddle;
    bool m_bIpLimit;
    bool m_bGpsLimit;
    bool m_bDeuceSeven;
    bool m_bLimtRaise;
    bool m_bAutoMuch;
    public GameObject goIP;
    public GameObject goGPS;

    static Color s_clrPlayerChips;
    static bool s_bFirst = false;
    bool bCreate = false;

    bool isShowInstrance = true;

    void Update()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if ((Input.GetKeyDown(KeyCode.Escape)))
            {
                // Back and gesture both leave the personal-settings panel first (restoring its
                // snapshot) and only close the form when that panel is hidden.
                if (goIndivi != null && goIndivi.gameObject.activeInHierarchy)
                {
                    OnClickExitIndiviSetting();
                }
                else
                {
                    OnClose();
                }    
            }
        }

        //Slider有值改变,滑动过程时不检测Slider.如果不这样做,在滑动过程中送包有可能会和服务器出现不同步的情况,此时滑杆会自动回到它应有的位置.
        if (UICamera.IsPressed(sdTime.gameObject) || UICamera.IsPressed(sdBet.gameObject)||
            UICamera.IsPressed(ipRoomName.gameObject)
             || UICamera.IsPressed(sdTexasOrOmha.gameObject)
             || UICamera.IsPressed(sdNumOfPeople.gameObject)
             || UICamera.IsPressed(sdMinCarry.gameObject) 
             || UICamera.IsPressed(sdMaxCarry.gameObject)
             || UICamera.IsPressed(sdMaxBuy.gameObject)  
             || UICamera.IsPressed(sdAnte.gameObject) )
            return;

        UISystem sys = UISystem.FindObjectOfType<UISystem>();
        // Any non-zero deferred or unmatched value leaves the previous step in place.
        // PreventGesture is set by every slider handler, so the first gesture after a slider
        // change is swallowed here instead of closing the form.
        if (sys != null)
        {
            if (PreventGesture == true)
            {
                PreventGesture = false;
                sys.isGesture = false;
                return;
            }

            if (sys.isGesture)
            {
                sys.isGesture = false;

                if (goIndivi != null && goIndivi.gameObject.activeInHierarchy)
                {
                    OnClickExitIndiviSetting();
                }
                else
                {
                    OnClose();
                }    
            }
        }

    }

    /// <summary>
    /// 刚显示时
    /// </summary>
    protected override void _OnShow()
    {
        InitUi();
        base._OnShow();
    }

    /// <summary>
    /// 刚隐藏时
    /// </summary>
    protected override void _OnHide()
    {
        base._OnHide();
    }

    public override void OnClose()
    {
        // Outside the club flow the form slides out right and is destroyed. In the club flow only
        // the flag is cleared.
        if (ClubManager.Instance.isClubCreateGame == false)
        {
            mDirection = ShowHideDirection.right_out;
            isDestroy = true;
        }
        else
        {
            ClubManager.Instance.isClubCreateGame = false;
        }
        base.OnClose();
    }

    void InitUi()
    {
        bCreate = false;
        isChangeSlider = true;

        //读取配置
        mCfgNum = Singleton<ConfBlindSet>.Instance.GetConfNum();
        // With no blind configuration there is nothing to choose, so the form closes before any
        // slider is set up.
        if (mCfgNum == 0)
        {
            OnClose();
            LogMgr.Log((int)GameDefine.eLogType.DefaultLog, "cfg_bet not have data");
            return;
        }
        mListBlinds = Singleton<ConfBlindSet>.Instance.GetAllSmallBet();

        mListMinCarry = Singleton<ConfRoomSet>.Instance.GetRoomSetByType((int)CfgDef.eRoomSetType.MIN_CARRY);
        mMinCarrySet = mListMinCarry.Count;

        mListMaxCarry = Singleton<ConfRoomSet>.Instance.GetRoomSetByType((int)CfgDef.eRoomSetType.MAX_CARRY);
        mMaxCarrySet = mListMaxCarry.Count;

        mListMaxBuy = Singleton<ConfRoomSet>.Instance.GetRoomSetByType((int)CfgDef.eRoomSetType.MAX_BUY);
        mMaxBuySet = mListMaxBuy.Count;

        mListAnte = Singleton<ConfRoomSet>.Instance.GetRoomSetByType((int)CfgDef.eRoomSetType.ANTE);
        mAnteSet = mListAnte.Count; 
        
        if (sdBet)
        {
            sdBet.numberOfSteps = mCfgNum;
        }

        if (sdTime)
        {
            sdTime.numberOfSteps = mTimeNum;
        }

        if (lbPlayerBetNum)
        {
            lbPlayerBetNum.text = StringUtility.Localize((int)GameDefine.eLocalizeID.L20000007, "个人财富：") + StringUtility.ToCurrency(AvatarUtility.GetPlayerGold());
        }

        if (sdNumOfPeople)
        {
            sdNumOfPeople.numberOfSteps = mRoomNumSet;
        }

        if (sdMinCarry)
        {
            sdMinCarry.numberOfSteps = mMinCarrySet;
        }

        if (sdMaxCarry)
        {
            sdMaxCarry.numberOfSteps = mMaxCarrySet;
        }

        if (sdMaxBuy)
        {
            sdMaxBuy.numberOfSteps = mMaxBuySet;
        }

        if (sdAnte)
        {
            sdAnte.numberOfSteps = mAnteSet;
        }

        // Original colors, font sizes and label positions are captured only on the first show, so
        // restyling a selected label never becomes the baseline. This needs at least five
        // lbPlayerNum and seven lbTime entries assigned.
        if (isInit == false)
        {
            isInit = true;
            myTimeColor = lbTime[0].color;
            myTimeSize = lbTime[0].fontSize;
            myRoleNumColor = lbPlayerNum[0].color;
            myRoleNumSize = lbPlayerNum[0].fontSize;

            mPlayerNumPosion = new Vector3[mRoomNumSet];
            for (int i = 0; i < mRoomNumSet; ++i)
            {
                mPlayerNumPosion[i] = lbPlayerNum[i].transform.position;
            }

            myPosion = new Vector3[mTimeNum];
            for (int i = 0; i < mTimeNum; ++i)
            {
                myPosion[i] = lbTime[i].transform.position;
            }
        }

		//俱乐部创建房间不显示动画
        if(ClubManager.Instance.isClubCreateGame)
        {
            TimePosion();
        }
        else
		{
            this.Invoke("TimePosion", 0.4f);
		}
    
        //保险
        isShowInstrance = ClientSwitchUtility.GetSwitch(ClientSwitchType.ModuleAppraise);

        //初始化信息
        InitInfo();
        DoRefeashSettingText();
    }

    public void UpdateMoney()
    {
        if (lbPlayerBetNum)
        {
            lbPlayerBetNum.text = StringUtility.Localize((int)GameDefine.eLocalizeID.L20000007, "个人财富：") + StringUtility.ToCurrency(AvatarUtility.GetPlayerGold());
        }
    }

    public void TimePosion()
    {
        sdTime.value = 0;
        SetRoomTime(0);
    }
  
    /// <summary>
    /// 初始化界面信息
    /// </summary>
    public void InitInfo()
    {
        if (obCreateGame)
        {
            obCreateGame.SetActive(true);
        }

        if (goIndivi)
        {
            goIndivi.SetActive(false);
        }

        //默认设置
        sdBet.value = 3.0f / (mCfgNum - 1);
        OnBetValueChange();

        // 房间名
        strRoomName = PlayerPrefs.GetString("PokerFishs_LastRoomName");
        if (strRoomName != string.Empty)
        {
            ipRoomName.value = strRoomName;
        }

        //玩法类型
        sdTexasOrOmha.value = 0; 
        
        //个性化结构
        InitInvidiSet();
    }

    void InitInvidiSet()
    {
        // Value 1 is the last step: 9 players and the last max-buy entry.
        sdNumOfPeople.value = 1;
        OnRoomNumChange();
        sdMaxBuy.value = 1;
        OnMaxBuyChange();

        // Max carry is set before min carry so OnClickMinCarry compares against the current max.
        // The slider lands on step tempmaxset - 1 = 4, e.g. 4 / 10 = 0.4 with 11 steps; min carry
        // lands on step 1.
        sdMaxCarry.value = (float)(tempmaxset - 1) / (sdMaxCarry.numberOfSteps - 1);
        OnMaxCarryChange();
        sdAnte.value = 0;
        OnAnteChange();
        sdMinCarry.value = (float)(tempMinCarrySet - 1) / (sdMinCarry.numberOfSteps - 1);
        OnClickMinCarry();
        tgStraddle.value = false;
        tgIpLimit.value = false;
        tgGpsLimit.value = false;
        tgInsurance.value = false;
        tgCtrlBuyin.value = false;
        tgRaiseLimit.value = true;
        tgDeuceSeven.value = false;
        tgMuch.value = true;
    }


    public void DoRefeashSettingText()
    {
        // The original label color is captured once per process (static), so it survives the red
        // tint applied below.
        if (!s_bFirst)
        {
            s_bFirst = true;
            s_clrPlayerChips = lbPlayerBetNum.color;
        }

        // The wealth label turns red when gold is below the min carry, matching the warning in
        // OnClikStartGame.
        if (AvatarUtility.GetPlayerGold() < mMinCarry)
        {
            lbPlayerBetNum.color = new Color(0xe6 / 255.0f, 0x51 / 255.0f, 0x51 / 255.0f);
        }
        else
        {
            lbPlayerBetNum.color = s_clrPlayerChips;
        }

        string strText = (mRoomNum).ToString() + StringUtility.Localize((int)GameDefine.eLocalizeID.L50050001, "人桌");
        if (mMinCarry == -1)
        {
            strText += StringUtility.Localize((int)GameDefine.eLocalizeID.L50050002, "  最小带入:") + StringUtility.Localize((int)GameDefine.eLocalizeID.L20000098, "无上限");
        }
        else
        {
            strText += StringUtility.Localize((int)GameDefine.eLocalizeID.L50050002, "  最小带入:") + mMinCarry;
        }
        if (mMaxCarry == -1)
        {
            strText += StringUtility.Localize((int)GameDefine.eLocalizeID.L50050003, "  最大带入:") + StringUtility.Localize((int)GameDefine.eLocalizeID.L20000098, "无上限");
        }
        else
        {
            strText += StringUtility.Localize((int)GameDefine.eLocalizeID.L50050003, "  最大带入:") + mMaxCarry;
        }
        
        if (mMaxBuy != -1)
        {
            strText +=StringUtility.Localize((int)GameDefine.eLocalizeID.L50050004, "  控制总带入:") + mMaxBuy;
        }
        
        if (mAnte > 0)
        {
            strText +="  Ante:" + mAnte;
        }

        if (tgStraddle.value == true)
        {
            strText += StringUtility.Localize((int)GameDefine.eLocalizeID.L50050005,"   开启强制Straddle");
        }
        if (tgIpLimit.value == true)
        {
            strText += StringUtility.Localize((int)GameDefine.eLocalizeID.L50050006, "   开启IP限制");
        }
        if (tgGpsLimit.value == true)
        {
            strText += StringUtility.Localize((int)GameDefine.eLocalizeID.L50050007, "   开启GPS限制");
        }

        if (tgDeuceSeven.value)
        {
            strText += StringUtility.Localize((int)GameDefine.eLocalizeID.L20000312, "   开启2/7玩法");
        }
        
        if (tgMuch.value)
        {
            strText += "   " + StringUtility.Localize((int)GameDefine.eLocalizeID.L10000192, "自动埋牌");
        }
        
        // The raise-limit text appears only for Omaha, the same condition DoCreateRoom uses to
        // choose OMAHA.
        if (sdTexasOrOmha.value >= 0.5f && tgRaiseLimit.value)
        {
            strText += "   " + StringUtility.Localize((int)GameDefine.eLocalizeID.L10000140, "限注1倍底池"); 
        }
        lbSettingText.text = strText;
    }

    /// <summary>
    /// 点击返回快速开局
    /// </summary>
    public void OnClickBackToFast()
    {
        OnClose();
    }


    /// <summary>
    /// 盲注变化
    /// </summary>
    public void OnBetValueChange()
    {
        float val = sdBet.value;
        PreventGesture = true;
        SetRoomInfo(val);
        DoRefeashSettingText();
    }

    /// <summary>
    /// 牌局时长变化
    /// </summary>
    public void OnRoomTimeValueChange()
    {
        float val = sdTime.value;
        PreventGesture = true;
        SetRoomTime( val );
    }

 
    /// <summary>
    /// 设置盲注/服务费
    /// </summary>
    /// <param name="val"></param>
    void SetRoomInfo( float val )
    {
        // Maps the slider fraction back to a step index: step i sits at i / (count - 1). If no
        // step matches within the tolerance, mSB keeps its previous value.
        for (int i = 0; i < mCfgNum; ++i)
        {
            //等分的数据
            float test = i * 1.0f / ((mCfgNum - 1) * 1.0f);

            //由于浮点可能误差的问题
            if (Mathf.Abs(val - test) < 0.00001f)
            {
                //得出小盲
                mSB = mListBlinds[i];
                break;
            }
        }

        //取得盲注配置
        mRoomSetConf = Singleton<ConfBlindSet>.Instance.GetBetConfBySmallBet(mSB);

        if (lbSmallAndBigBet)
        {
            lbSmallAndBigBet.text = StringUtility.ToCurrency(mSB) + "/" + StringUtility.ToCurrency((mRoomSetConf.m_BigBlind));
        }

        if (lbTotalBet)
        {
            lbTotalBet.text = StringUtility.ToCurrency((mRoomSetConf.m_MinTotalBlind));
        }

        if (lbServerCost)
        {
            if (mRoomSetConf.m_ServiceCharge <= 0)
            {
                lbServerCost.gameObject.SetActive(false);
            }
            else
            {
                lbServerCost.gameObject.SetActive(true);
                lbServerCost.text = StringUtility.Localize((int)GameDefine.eLocalizeID.L20000006, "服务费:") + StringUtility.ToCurrency(mRoomSetConf.m_ServiceCharge);
            }
        }
        
        //初始化个性化设置
        InitInvidiSet();
    }
   
    /// <summary>
    /// 设置计时器时间
    /// </summary>
    /// <param name="val"></param>
    void SetRoomTime(float val)
    {
        // Positions are captured in InitUi; until then there is nothing to restore.
        if (myPosion == null)
        {
            return;
        }

        for (int i = 0; i < mTimeNum; ++i)
        {
            //每7个等分的数据
            float test = i * 1.0f / ((mTimeNum - 1) * 1.0f);

            //由于浮点可能误差的问题
            if (Mathf.Abs(val - test) < 0.00001f)
            {
                lbTime[i].transform.position = myPosion[i];
                mRoomTime = mListTimes[i];
                lbTime[i].color = new Color(1, 220.0f / 255.0f, 104.0f / 255.0f);
                lbTime[i].transform.localPosition += new Vector3(0, 10, 0);
                lbTime[i].fontSize = 22;
            }
            else
            {
                lbTime[i].color = myTimeColor;
                lbTime[i].transform.position = myPosion[i];
                lbTime[i].fontSize = myTimeSize;
            }
        }
    }
    

    public void OnClickIndiviSetting()
    {
        // m_fMaxCarrySlider holds the max-buy slider and m_fMaxBuySlider holds the max-carry
        // slider. LogicBack reads them back the same way, so each slider gets its own value.
        m_fPeoPleSlider = sdNumOfPeople.value;
        m_fMinCarrySlider = sdMinCarry.value;
        m_fMaxCarrySlider = sdMaxBuy.value;
        m_fMaxBuySlider = sdMaxCarry.value;
        m_fAnteSlider = sdAnte.value;
        m_bStraddle = tgStraddle.value;
        m_bIpLimit = tgIpLimit.value;
        m_bGpsLimit = tgGpsLimit.value;
        m_bDeuceSeven = tgDeuceSeven.value;
        m_bLimtRaise = tgRaiseLimit.value;
        m_bAutoMuch = tgMuch.value;
        UpdateIndiviUI();
        if (goIndivi)
        {
            goIndivi.SetActive(true);
        }

        if (goSubIndivi)
        {
            goSubIndivi.SetActive(true);
        }

        if (goHelp)
        {
            goHelp.SetActive(false);
        }

        if (obCreateGame)
        {
            obCreateGame.SetActive(false);
        }
    }

    public void UpdateIndiviUI()
    {
        // Permissions are looked up by the current small blind. With no entry, control visibility
        // is left as it was.
        CfgDef.CFG_Promission pro = Singleton<ConfPromission>.Instance.GetPromission(mSB);
        if (pro == null)
        {
            return;
        }
        sdNumOfPeople.gameObject.SetActive(pro.m_bRoomNum);
        sdMinCarry.gameObject.SetActive(pro.m_bMinCarry);
        sdMaxCarry.gameObject.SetActive(pro.m_bMaxCarry);
        sdMaxBuy.gameObject.SetActive(pro.m_bMaxBuy);
        sdAnte.gameObject.SetActive(pro.m_bAnte);
        tgStraddle.gameObject.SetActive(pro.m_bStraddle);

        if (ClientSwitchUtility.GetSwitch(ClientSwitchType.ModuleGlobalLimit))
        {
            tgIpLimit.gameObject.SetActive(pro.m_bIP);
            tgGpsLimit.gameObject.SetActive(pro.m_bGPS);
        }
        else
        {
            tgIpLimit.gameObject.SetActive(false);
            tgGpsLimit.gameObject.SetActive(false);
        }

        // Below 0.5 is Texas: the 2/7 toggle can show (club switch permitting) and the raise-limit
        // toggle is hidden. For Omaha the reverse holds.
        if (sdTexasOrOmha.value < 0.5f)
        {
            if (ClientSwitchUtility.GetSwitch(ClientSwitchType.ModuleClubApply))
            {
                tgDeuceSeven.gameObject.SetActive(pro.m_27Play);
            }
            else
            {
                tgDeuceSeven.gameObject.SetActive(false);
            }
            
            tgRaiseLimit.gameObject.SetActive(false);
        }
        else
        {
            tgDeuceSeven.gameObject.SetActive(false);
            tgRaiseLimit.gameObject.SetActive(true);
        }
    }

    public void OnClickExitIndiviSetting()
    {
        UICaptureScreenshot.ShowUI();
        StartCoroutine(LogicBack());//外面检测异常
    }

	//异常原因:最小带入、最大带入、最大买入 需初始化
    IEnumerator LogicBack()
    {
        // Restoring happens one frame later. Min carry is restored before max carry, so the
        // max-carry handler can still lower the min if the pair conflicts.
        yield return new WaitForEndOfFrame();

        sdNumOfPeople.value = m_fPeoPleSlider;
        OnRoomNumChange();
        sdMinCarry.value = m_fMinCarrySlider;
        OnClickMinCarry();
        sdMaxBuy.value = m_fMaxCarrySlider;
        OnMaxBuyChange();
        sdMaxCarry.value = m_fMaxBuySlider;
        OnMaxCarryChange();
        sdAnte.value = m_fAnteSlider;
        OnAnteChange();
        tgStraddle.value = m_bStraddle;
        tgIpLimit.value = m_bIpLimit;
        tgGpsLimit.value = m_bGpsLimit;
        tgDeuceSeven.value = m_bDeuceSeven;
        tgRaiseLimit.value = m_bLimtRaise;
        tgMuch.value = m_bAutoMuch;

        if (goIndivi)
        {
            goIndivi.SetActive(false);
        }

        if (obCreateGame)
        {
            obCreateGame.SetActive(true);
        }
    }

    /// <summary>
    /// 点击弹出帮助
    /// </summary>
    public void OnClickHelp()
    {
        if (goSubIndivi)
        {
            goSubIndivi.SetActive(false);
        }

        if (goHelp)
        {
            goHelp.SetActive(true);
        }

        // The IP and GPS help entries follow the same switch that shows the IP and GPS toggles in
        // UpdateIndiviUI.
        bool bInAuditState = ClientSwitchUtility.GetSwitch(ClientSwitchType.ModuleGlobalLimit);
        goIP.SetActive(bInAuditState);
        goGPS.SetActive(bInAuditState);
    }

    public void OnClickCloseHelp()
    {
        if (goHelp)
        {
            goHelp.SetActive(false);
        }

        if (goSubIndivi)
        {
            goSubIndivi.SetActive(true);
        }
    }

    public void OnClickSureIndiviSetting()
    {
        if (obCreateGame)
        {
            obCreateGame.SetActive(true);
        }

        if (goIndivi)
        {
            goIndivi.SetActive(false);
        }

        DoRefeashSettingText();
    }

    /// <summary>
    /// 设置房间人数
    /// </summary>
    public void OnRoomNumChange()
    {
        float val = sdNumOfPeople.value;
        PreventGesture = true;
        SetRoomNum(val);
    }

    /// <summary>
    /// 设置房间人数
    /// </summary>
    /// <param name="val"></param>
    void SetRoomNum(float val)
    {
        for (int i = 0; i < mRoomNumSet; ++i)
        {
            //每5个等分的数据
            float test = i * 1.0f / ((mRoomNumSet - 1) * 1.0f);

            //由于浮点可能误差的问题
            if (Mathf.Abs(val - test) < 0.00001f)
            {
                lbPlayerNum[i].transform.position = mPlayerNumPosion[i];
                mRoomNum = mListRoomNums[i];
                lbPlayerNum[i].color = new Color(1, 220.0f / 255.0f, 104.0f / 255.0f);
                lbPlayerNum[i].transform.localPosition += new Vector3(0, 10, 0);
                lbPlayerNum[i].fontSize = 24;
            }
            else
            {
                lbPlayerNum[i].color = myRoleNumColor;
                lbPlayerNum[i].transform.position = mPlayerNumPosion[i];
                lbPlayerNum[i].fontSize = myRoleNumSize;
            }
        }
    }

    public void OnMaxCarryChange()
    {
        float val = sdMaxCarry.value;
        PreventGesture = true;
        SetMaxCarry(val);
    }

    /// <summary>
    /// 设置最大带入
    /// </summary>
    /// <param name="val"></param>
    void SetMaxCarry(float val)
    {
        for (int i = 0; i < mMaxCarrySet; ++i)
        {
            //等分的数据
            float test = i * 1.0f / ((mMaxCarrySet - 1) * 1.0f);
            
            //由于浮点可能误差的问题
            if (Mathf.Abs(val - test) < 0.00001f)
            {
                //得出最大带入大盲设置基数
                int SetNum = mListMaxCarry[i].m_SetNum;
                iMaxCarry = SetNum;
                if (SetNum == -1)
                {
                    mMaxCarry = -1;
                }
                else
                {
                    mMaxCarry = (SetNum) * mRoomSetConf.m_MinTotalBlind;
                }
                break;
            }
        }

        if (lbMaxCarry)
        {
            lbMaxCarry.text = (mMaxCarry == -1) ? StringUtility.Localize((int)GameDefine.eLocalizeID.L20000098, "无上限") : StringUtility.ToCurrency(mMaxCarry);
        }

        if (mMaxCarry == -1) //-1代表无上限
        {
            return;
        }

        //如果最大带入小于最小带入,把最小带入的值减小
        if (mMinCarry > mMaxCarry)
        {
            // -2 marks "no min step fits". The min slider is then left alone.
            int iFixMinSet = -2;
            for (int i = mMinCarrySet - 1; i >= 0; i--)
            {
                // Min-carry amounts are counted in big blinds, unlike max carry. The scan runs
                // downward, so the largest min not above the max is kept.
                int num = mListMinCarry[i].m_SetNum * mRoomSetConf.m_BigBlind;
                if (num <= mMaxCarry)
                {
                    iFixMinSet = i;
                    break;
                }
            }

            if (iFixMinSet == -2)
            {
                return;
            }

            sdMinCarry.value = (float)iFixMinSet / (sdMinCarry.numberOfSteps - 1);
        }
    }

    public void OnMaxBuyChange()
    {
        float val = sdMaxBuy.value;
        PreventGesture = true;
        SetMaxBuy(val);
    }

    /// <summary>
    /// 设置最大买入
    /// </summary>
    /// <param name="val"></param>
    void SetMaxBuy(float val)
    {
        for (int i = 0; i < mMaxBuySet; ++i)
        {
            //等分的数据
            float test = i * 1.0f / ((mMaxBuySet - 1) * 1.0f);

            //由于浮点可能误差的问题
            if (Mathf.Abs(val - test) < 0.00001f)
            {
                //得出最大买入大盲设置基数
                int SetNum = mListMaxBuy[i].m_SetNum;
                iMaxBuy = SetNum;
                if (SetNum == -1)
                {
                    mMaxBuy = -1;
                }
                else
                {
                    mMaxBuy = (SetNum) * mRoomSetConf.m_MinTotalBlind;
                }
                break;
            }
        }

        if (lbMaxBuy)
        {
            lbMaxBuy.text = (mMaxBuy == -1) ? StringUtility.Localize((int)GameDefine.eLocalizeID.L20000098, "无上限") : StringUtility.ToCurrency(mMaxBuy);
            if (mMaxBuy == -1) //-1代表无上限
            {
                // The control-buy-in toggle follows whether a limit is set, but only when lbMaxBuy
                // is assigned.
                tgCtrlBuyin.value = false;
            }
            else
            {
                tgCtrlBuyin.value = true;
            }
        }
    }

    public void OnAnteChange()
    {
        float val = sdAnte.value;
        PreventGesture = true;
        SetAnte(val);
    }

    /// <summary>
    /// 设置Ante
    /// </summary>
    /// <param name="val"></param>
    void SetAnte(float val)
    {
        for (int i = 0; i < mAnteSet; ++i)
        {
            //等分的数据
            float test = i * 1.0f / ((mAnteSet - 1) * 1.0f);

            //由于浮点可能误差的问题
            if (Mathf.Abs(val - test) < 0.001f)
            {
                //得出Ante基数
                int SetNum = mListAnte[i].m_SetNum;
                iAnte = SetNum;
                // Integer division: SetNum is in ten-thousandths of a big blind, e.g. 500 with a
                // big blind of 20 gives 1. Small products truncate to 0, and the settings text
                // then omits Ante.
                mAnte = SetNum * mRoomSetConf.m_BigBlind / 10000;
                break;
            }
        }

        if (lbAnte)
        {
            lbAnte.text = StringUtility.ToCurrency(mAnte);
        }

    }

    /// <summary>
    /// 开始游戏
    /// </summary>
    public void OnClikStartGame()
    {
        // bCreate blocks repeat requests for 0.5 s after a send.
        if (bCreate == true)
        {
            return;
        }

        bool bInAuditState = ClientSwitchUtility.GetSwitch(ClientSwitchType.ModuleOmaha);

        if (bInAuditState == false && sdTexasOrOmha.value >= 0.5f)
        {
            UIMessageBox.ShowMessageOk(StringUtility.Localize((int)GameDefine.eLocalizeID.L20000020, "提示"),
                StringUtility.Localize((int)GameDefine.eLocalizeID.L20000271, "奥马哈功能维护中..."),
                    null, null);
            return;
        }

        //房间名
        strRoomName = ipRoomName.value;
        // Length is counted in bytes by StringUtility, so 16 is a byte limit, not a character
        // limit.
        int iLength = StringUtility.LengthOfByte(strRoomName);
        if (iLength < 1 ||
            iLength > 16)
        {
            UIMessageBox.ShowMessageOk(StringUtility.Localize((int)GameDefine.eLocalizeID.L20000020, "提示"),
                StringUtility.Localize((int)GameDefine.eLocalizeID.L20000030, "房间名必须为1到16个字符"),
                    null, null);

            return;
        }

        // 记住房间名
        if (strRoomName != string.Empty)
        {
            PlayerPrefs.SetString("PokerFishs_LastRoomName", strRoomName);
        }

        //是否充值跳转判断
        if (AvatarUtility.GetPlayerGold() < mRoomSetConf.m_ServiceCharge)
        {
            UIMessageBox.ShowMessage(StringUtility.Localize((int)GameDefine.eLocalizeID.L20000020, "提示"),
             StringUtility.Localize((int)GameDefine.eLocalizeID.L20000031, "个人财富不足,是否前往充值？"),
                gameObject, "OnSuerCharge");
            return;
        }

        if (AvatarUtility.GetPlayerGold() < mMinCarry)
        {
            UIMessageBox.ShowMessage(StringUtility.Localize((int)GameDefine.eLocalizeID.L20000020, "提示"),
             StringUtility.Localize((int)GameDefine.eLocalizeID.L21000031, "您的个人财富小于牌局最小带入，您将无法入座，是否继续开局？"),
                gameObject, "OnSuerCreate");
            return;
        }

        DoCreateRoom();
    }

    public void OnSuerCreate(UIMessageBox.Message msg)
    {
        if (msg.result == UIMessageBox.eResult.ok)
        {
            DoCreateRoom();
        }
    }

    public void DoCreateRoom()
    {
        GameProtocol.CreateRoom_Req rq = new GameProtocol.CreateRoom_Req();

        rq.options = new RoomOptions();
        rq.options.name = strRoomName;
        // The room is identified by the blind config index, and carry, buy and ante are sent as
        // SetNum values (-1 for unlimited), not as computed amounts.
        rq.options.para_id = mRoomSetConf.idx;
        rq.options.time = mRoomTime;
        rq.options.max_carry = iMaxCarry;
        rq.options.max_buy = iMaxBuy;
        rq.options.ante = iAnte;
        rq.options.small_buy = iMinCarry;
        rq.options.num = mRoomNum;
        rq.options.straddle = tgStraddle.value;
        rq.options.insurance = tgInsurance.value;
        rq.options.ip_limit = tgIpLimit.value;
        rq.options.gps_limit = tgGpsLimit.value;
        rq.options.deuce_seven = tgDeuceSeven.value;
        rq.options.auto_muck = tgMuch.value;

        // The game-type slider is two-state: below 0.5 is Texas Hold'em. For Omaha, the
        // raise-limit toggle picks OMAHA when on and OMAHA_HI when off.
        if (sdTexasOrOmha.value < 0.5f)
        {
            rq.options.game_type = GameType.TEXASHOLDEM; // 德州
        }
        else
        {
            // 奥马哈
            if (tgRaiseLimit.value)
            {
                rq.options.game_type = GameType.OMAHA; // 限注1倍池
            }
            else
            {
                rq.options.game_type = GameType.OMAHA_HI; // 无限制
            }
        }

		//是否为俱乐部创建房间
	    if(ClubManager.Instance.isClubCreateGame)
	    {
            // 俱乐部ID
            rq.clubid = ClubUtility.SelectClubID;

            // The club flag is cleared once the request is built, so a later OnClose takes the
            // normal slide-out and destroy path.
            ClubManager.Instance.isClubCreateGame = false;
	    }

        UIWaitBlock.ShowUI(StringUtility.Localize((int)GameDefine.eLocalizeID.L20000029, "创建房间..."),
            8f, true, false, true);
        NetUtility.Send<CreateRoom_Req>(rq, -1, 2, string.Empty); // 发送创建房间请求
        
        //创建房间回来屏蔽多次下的请求
        bCreate = true;
        this.Invoke("ResetbCreate", 0.5f);
    }

    public void ResetbCreate()
    {
        bCreate = false;       
    }

    public void OnSuerCharge(UIMessageBox.Message msg)
    {
        if (msg.result == UIMessageBox.eResult.ok)
        {
            if (!ClientSwitchUtility.GetSwitch(GameProtocol.ClientSwitchType.recharge))
            {
                UIMessageBox.ShowMessageOk(string.Empty, StringUtility.Localize(20000279, "充值正在维护中，请稍后..."));
                return;
            }
            UIFormManager.OpenForm<UICharge>(UILayerType.LATER_UP, UIForm.ShowHideDirection.right_in, UIForm.ShowHideDirection.none);
        }
    }

    /// <summary>
    /// 最小带入变化
    /// </summary>
    public void OnClickMinCarry()
    {
        float val = sdMinCarry.value;
        PreventGesture = true;
        for (int i = 0; i < mMinCarrySet; ++i)
        {
            //等分的数据
            float test = i * 1.0f / ((mMinCarrySet - 1) * 1.0f);

            //由于浮点可能误差的问题
            if (Mathf.Abs(val - test) < 0.001f)
            {
                //得出最小带入大盲设置基数
                int SetNum = mListMinCarry[i].m_SetNum;
                iMinCarry = SetNum;
                // Min carry is SetNum big blinds, e.g. SetNum 100 with a big blind of 2 gives 200.
                mMinCarry = SetNum * mRoomSetConf.m_BigBlind;
                break;
            }
        }

        if (lbMinCarry)
        {
            lbMinCarry.text = StringUtility.ToCurrency(mMinCarry);
        }

        if (lbTotalBet)
        {
            // lbTotalBet shows the min carry here, replacing the minimum total blind that
            // SetRoomInfo wrote.
            lbTotalBet.text = StringUtility.ToCurrency(mMinCarry);
        }

        if (mMaxCarry == -1) //-1代表无上限
        {
            return;
        }

        //如果最小带入大于最大带入,把最大带入的值增大
        if (mMinCarry > mMaxCarry)
        {
            // -2 means "no max step found"; -1 means the unlimited entry was met before any
            // large-enough limit.
            int iFix = -2;
            for (int i = 0; i < mMaxCarrySet; i++)
            {
                //得出最大带入大盲设置基数
                int SetNum = mListMaxCarry[i].m_SetNum;
                if (SetNum == -1)
                {
                    iFix = SetNum;
                    break;
                }

                SetNum *= mRoomSetConf.m_MinTotalBlind;
                if (SetNum >= mMinCarry)
                {
                    iFix = i;
                    break;
                }
            }

            if (iFix == -2)
            {
                return;
            }

            if (iFix == -1)
            {
                // Reaching the unlimited entry moves the max-carry slider to its far end.
                sdMaxCarry.value = 1;
            }
            else
            {
                sdMaxCarry.value = (float)iFix / (sdMaxCarry.numberOfSteps - 1);
            }
        }
    }

    /// <summary>
    /// 点击控制总买入
    /// </summary>
    public void OnClickCtrlBuyin()
    {
        if (tgCtrlBuyin.value)
        {
            // Turning the control on while the slider sits at the unlimited end moves it to the
            // first limit. Turning it off puts it back at the end.
            if (sdMaxBuy.value == 1.0f)
            {
                sdMaxBuy.value = 0.0f;
            }
        }
        else
        {
            sdMaxBuy.value = 1.0f;
        }

        OnMaxBuyChange();
        DoRefeashSettingText();
    }

    public void OnClickInsurance()
    {
        
    }

    public void OnClickRaiseLimit()
    {
        
    }

    /// <summary>
    /// 选择德州或者奥马哈
    /// </summary>
    public void OnChooseGameType()
    {
        // ResetSlideerToZero/One clear isChangeSlider, so the change raised by their snap
        // assignment is skipped once here instead of resetting settings again.
        if (isChangeSlider == false)
        {
            isChangeSlider = true;
            return;
        }

        //保险
        tgInsurance.gameObject.SetActive(isShowInstrance);

        if (sdTexasOrOmha.value < 0.5f)
        {
            InitInvidiSet();
            DoRefeashSettingText();
            lbTexas.color = cChoose;
            lbOmaha.color = cNotChoose;
            lbTexas.effectStyle = UILabel.Effect.Outline8;
            lbOmaha.effectStyle = UILabel.Effect.None;
        }
        else
        {
            InitInvidiSet();
            DoRefeashSettingText();        
            lbTexas.color = cNotChoose;
            lbOmaha.color = cChoose;    
            lbTexas.effectStyle = UILabel.Effect.None;
            lbOmaha.effectStyle = UILabel.Effect.Outline8;
        }
    }

    public void OnReleaseFg()
    {
        // A release between the ends snaps the slider to the nearer end after 0.05 s.
        if (sdTexasOrOmha.value == 0 || sdTexasOrOmha.value == 1)
            return;

        if (sdTexasOrOmha.value < 0.5f)
        {
            Invoke("ResetSlideerToZero", 0.05f);
        }
        else
        {
            Invoke("ResetSlideerToOne", 0.05f);
        }
    }

    public void ResetSlideerToZero()
    {
        isChangeSlider = false;
        sdTexasOrOmha.value = 0;
    }


    public void ResetSlideerToOne()
    {
        isChangeSlider = false;
        sdTexasOrOmha.value = 1;
    }

}
