using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System;

/// <summary>
/// Replays saved hands from a text file, one hand at a time. mCurrentChosse is 1-based, from 1 to
/// mTotal.
/// </summary>
public class UIReviewDetail : UIForm
{
    public UIGrid grItems;
    public GameObject goPrefab;
    public UILabel lbTitle;
    public UILabel lbTotalBet;
    public GameObject NoneInfo;
    public ReViewItem[] arItems;
    public UILabel lbCurrOrTotal;
    public UIButton btnLeft;
    public UIButton btnRight;
    public UIButton btnBegin;
    public UIButton btnEnd;
    public UISlider sdSteps;
    private int mCurrentChosse = 0;
    private int mTotal = 0;
    private List<CfgDef.CFG_ReView> m_lstAllReView = new List<CfgDef.CFG_ReView>();
    private string colorWin = "[ff5f5f]";
    private string colorLoss = "[58d68d]";
    private string colorPot = "[53bfe2]";

    public CommunityPockers mComPokerItem;

    public GameObject goShareItem;

    protected override void _OnShow()
    {
        base._OnShow();
    }

    // Use this for initialization
    void Start ()
    {

    }

    protected override void _OnHide()
    {
        base._OnHide();
    }

    // Update is called once per frame
    void Update ()
    {
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                OnClose();
            }
        }

        // The gesture flag is cleared here, so a single gesture closes the form only once.
        UISystem system = FindObjectOfType<UISystem>();
        if (system && system.isGesture)
        {
        	system.isGesture = false;
            OnClose();
        }
    }

    /// <summary>
    /// File format: each hand sits between "///start" and "///end". Its first line is the header,
    /// its second the community cards, and every later line is one player. All fields are
    /// tab-separated, and lines outside a block are skipped. A non-numeric field makes int.Parse
    /// throw and stops loading.
    /// </summary>
    public void InitUI(string strFileName)
    {
    	string strFullName = strFileName;
        bool tisFile = File.Exists(strFullName);
        if(!tisFile)
        {
            OnClose();
            return;
        }       

        m_lstAllReView.Clear();
        string filedata = File.ReadAllText(strFullName, Encoding.UTF8);
        StringReader file = new StringReader(filedata);
        string tReadData = string.Empty;
        int iIndex = 0;

        bool isStart = false;
        while ((tReadData = file.ReadLine()) != null)
        {
            //hand start
            if (tReadData == "///start")
            {
                CfgDef.CFG_ReView mReView = new CfgDef.CFG_ReView();
                m_lstAllReView.Add(mReView);
                isStart = true;
                // Sets iIndex to 1, so the next line is read as the header.
                iIndex = iIndex + 1;
                continue;
            }
            //has end
            else if (tReadData == "///end")
            {
                iIndex = 0;
                isStart = false;
                continue;
            }
            else // hand info
            {
                if (!isStart)
                {
                    continue;
                }

                if (iIndex == 1)
                {
                    //底池和时间标题
                    string[] tTitle = tReadData.Split(new char[] { '\t' });
                    // Exactly 4 fields means the header has no jackpot; 5 or more adds it. Fewer
                    // than 4 leaves the defaults.
                    if(tTitle.Length == 4)
                    {
                        m_lstAllReView[m_lstAllReView.Count - 1].m_ServerTime = int.Parse(tTitle[0]);
                        m_lstAllReView[m_lstAllReView.Count - 1].m_TotalBet = int.Parse(tTitle[1]);
                        m_lstAllReView[m_lstAllReView.Count - 1].m_Insurance = int.Parse(tTitle[2]);
                        // 1 marks an Omaha hand; UpDateUi passes m_IsOmhaGame == 1 to each row.
                        m_lstAllReView[m_lstAllReView.Count - 1].m_IsOmhaGame =int.Parse(tTitle[3]);
                    }
                    else if(tTitle.Length >= 5)
                    {
                        m_lstAllReView[m_lstAllReView.Count - 1].m_ServerTime = int.Parse(tTitle[0]);
                        m_lstAllReView[m_lstAllReView.Count - 1].m_TotalBet = int.Parse(tTitle[1]);
                        m_lstAllReView[m_lstAllReView.Count - 1].m_Insurance = int.Parse(tTitle[2]);
                        m_lstAllReView[m_lstAllReView.Count - 1].m_IsOmhaGame = int.Parse(tTitle[3]);
                        m_lstAllReView[m_lstAllReView.Count - 1].m_JackPot = int.Parse(tTitle[4]);
                    }
                }
                else if (iIndex == 2)
                {
                    //公牌数据
                    m_lstAllReView[m_lstAllReView.Count - 1].m_CommunityPockers.Clear();
                    string[] tTitle = tReadData.Split(new char[] { '\t' });
                    if(tTitle.Length >= 1)
                    {
                        // Field 0 is not a card, so reading starts at 1. Empty fields from extra
                        // tabs are skipped.
                        for(int i = 1; i < tTitle.Length; i++)
                        {
                            if(tTitle[i] != string.Empty)
                            {
                                m_lstAllReView[m_lstAllReView.Count - 1].m_CommunityPockers.Add(int.Parse(tTitle[i]));
                            }
                        }
                    }
                }
                else
                {
                    //role 信息                
                    CfgDef.CFG_ReRoleInfo mReRoleInfo = new CfgDef.CFG_ReRoleInfo();               
                    string[] tRoleValues = tReadData.Split(new char[] { '\t' });
                    //德州普通牌局
                    if (tRoleValues.Length == 10)
                    {
                        mReRoleInfo.m_RoleName = tRoleValues[0];
                        mReRoleInfo.m_CardType = tRoleValues[1];
                        mReRoleInfo.m_WinNum = int.Parse(tRoleValues[2]);
                        mReRoleInfo.m_RoleId = int.Parse(tRoleValues[3]);
                        mReRoleInfo.m_Head = int.Parse(tRoleValues[4]);
                        mReRoleInfo.m_isFold = int.Parse(tRoleValues[5]);
                        mReRoleInfo.m_isShowPoker = int.Parse(tRoleValues[6]);
                        mReRoleInfo.m_iBuyInsurance = int.Parse(tRoleValues[7]);
                        mReRoleInfo.m_iPayNum = int.Parse(tRoleValues[8]);

                        string tPoker = tRoleValues[9];
                        // Cards are separated by '&' and empty pieces are dropped, so "12&34&"
                        // gives two cards.
                        string[] tTitle = tPoker.Split(new char[] { '&' });
                        mReRoleInfo.m_lstCard.Clear();
                        for(int i = 0; i < tTitle.Length; i++)
                        {
                            if(tTitle[i] != string.Empty)
                            {
                                mReRoleInfo.m_lstCard.Add(int.Parse(tTitle[i]));
                            }
                        }                                             
                    }
                    //德州含有大小手
                    else if (tRoleValues.Length >= 11)
                    {
                        mReRoleInfo.m_RoleName = tRoleValues[0];
                        mReRoleInfo.m_CardType = tRoleValues[1];
                        mReRoleInfo.m_WinNum = int.Parse(tRoleValues[2]);
                        mReRoleInfo.m_RoleId = int.Parse(tRoleValues[3]);
                        mReRoleInfo.m_Head = int.Parse(tRoleValues[4]);
                        mReRoleInfo.m_isFold = int.Parse(tRoleValues[5]);
                        mReRoleInfo.m_isShowPoker = int.Parse(tRoleValues[6]);
                        mReRoleInfo.m_iBuyInsurance = int.Parse(tRoleValues[7]);
                        mReRoleInfo.m_iPayNum = int.Parse(tRoleValues[8]);
                        mReRoleInfo.m_iDeuceSevenNum = int.Parse(tRoleValues[9]);

                        string tPoker = tRoleValues[10];
                        string[] tTitle = tPoker.Split(new char[] { '&' });
                        mReRoleInfo.m_lstCard.Clear();
                        for (int i = 0; i < tTitle.Length; i++)
                        {
                            if (tTitle[i] != string.Empty)
                            {
                                mReRoleInfo.m_lstCard.Add(int.Parse(tTitle[i]));
                            }
                        }
                    }

                    m_lstAllReView[m_lstAllReView.Count - 1].m_lstAllRoleInfo.Add(mReRoleInfo);
                }

                iIndex = iIndex + 1;
                continue;
            }
        }
        file.Close();
        file.Dispose();
        file = null;

        // A file with no "///start" block closes the form and shows a message.
        if(m_lstAllReView.Count < 1)
        {
            OnClose();
            HUDInfo.ShowErrorMsg(StringUtility.Localize(20000210, "没有可查看的记录"));
            return;
        }

        mTotal = m_lstAllReView.Count;
        // Opens on the last hand in the file.
        mCurrentChosse = mTotal;

        UpDateUi(m_lstAllReView[m_lstAllReView.Count - 1]);
        UpdateStepsButton();

        sdSteps.numberOfSteps = mTotal;
    }

    private void UpDateUi(CfgDef.CFG_ReView minfo)
    {
        if (grItems == null || goPrefab == null || minfo == null)
        {
            return;
        }

        // The template stays hidden; only its clones are activated.
        goPrefab.SetActive(false);

        //设置当前页眉信息
        if (lbTitle)
        {
            DateTime specTime = ServerTime.Instance.GetDateTimeByTime32(minfo.m_ServerTime);
            lbTitle.text = string.Format(StringUtility.Localize(20000055, "{0:D2}月{1:D2}日 {2:D2}:{3:D2}"), specTime.Month, specTime.Day, specTime.Hour, specTime.Minute);
        }

        if (lbTotalBet)
        {
            lbTotalBet.text = colorPot + StringUtility.Localize(20000040, "底池") + ":" + StringUtility.ToCurrency(minfo.m_TotalBet) + "[-]";
        
            bool isneedNextLine = true;
            if (minfo.m_Insurance != 0)
            {                
                string mInsurance = StringUtility.ToCurrency(Math.Abs(minfo.m_Insurance));
                // The sign picks both the colour and the prefix, and the amount is shown as an
                // absolute value. For example, -500 shows as "-" plus 500 in the loss colour.
                lbTotalBet.text += "\n" + (minfo.m_Insurance > 0 ? colorWin : colorLoss) + StringUtility.Localize(20000266, "保险池") + ":" + (minfo.m_Insurance > 0 ? "+" + mInsurance : "-" + mInsurance) + "[-]";
                isneedNextLine = false;              
            }
            // The jackpot goes on the insurance line when there is one; otherwise it starts a new
            // line.
            if(minfo.m_JackPot != 0)
            {
                if(isneedNextLine)
                {
                    lbTotalBet.text += "\n";
                }
                lbTotalBet.text += " " + colorLoss + StringUtility.Localize(20000313, "JackPot") + ":" + StringUtility.ToCurrency(minfo.m_JackPot) + "[-]";
            }
        }

        // Destroy takes effect at the end of the frame, so SetActive(false) hides the old rows
        // straight away.
        foreach (ReViewItem item in arItems)
        {
            if (item != null)
            {
                item.gameObject.SetActive(false);
                Destroy(item.gameObject);
            }
        }

        arItems = new ReViewItem[minfo.m_lstAllRoleInfo.Count];
        for (int ik = 0; ik < minfo.m_lstAllRoleInfo.Count; ik++)
        {
            GameObject goItem = UnityEngine.Object.Instantiate(goPrefab) as GameObject;
            goItem.transform.parent = grItems.transform;
            goItem.transform.localPosition = Vector3.zero;
            goItem.transform.localRotation = Quaternion.identity;
            goItem.transform.localScale = Vector3.one;
            goItem.SetActive(true);
            goItem.name = string.Format("ReItem{0:D2}", ik);

            ReViewItem reViewItem = goItem.GetComponent<ReViewItem>();
            if (reViewItem == null)
            {
                reViewItem = goItem.AddComponent<ReViewItem>();
            }
            CfgDef.CFG_ReRoleInfo rol =  minfo.m_lstAllRoleInfo[ik];
            // A player with fewer than two cards gets a hidden row and leaves a null slot.
            // arItems.Length still counts that player.
            if (rol.m_lstCard.Count < 2)
            {
                goItem.SetActive(false);
                continue;
            }

            reViewItem.SetReviewInfo(rol, minfo.m_IsOmhaGame == 1, minfo.m_CommunityPockers);
            arItems[ik] = reViewItem;          
        }

        //公牌数据
        RushComPokers(minfo.m_CommunityPockers);

        // Assumes a "GameFramework" object carrying UIAnim exists.
        GameObject ga = GameObject.Find("GameFramework");
        UIAnim am = ga.GetComponent<UIAnim>();        
        am.UpdateNoneObj(arItems.Length, grItems, NoneInfo);

        grItems.Reposition();

        //更新按钮状态
        UpdateStepsButton();
    }

    private void UpdateStepsButton()
    {
        if (lbCurrOrTotal)
        {
            lbCurrOrTotal.text = mCurrentChosse.ToString() + "/" + mTotal.ToString();
        }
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
        float value = sdSteps.value;
        // Maps the slider's 0-1 value to 1..mTotal. For example, with 5 hands, 0.5 gives 3, and
        // 1.0 gives 6, which is clamped to 5.
        mCurrentChosse = (int)((mTotal) * value) + 1;
        if(mCurrentChosse > mTotal)
        {
            mCurrentChosse = mTotal;
        }

        CfgDef.CFG_ReView info = m_lstAllReView[mCurrentChosse - 1];

        UpDateUi(info);
    }

    public void UpdateSliderValue()
    {
        // The inverse of OnStepValueChange. With 5 hands, hand 3 gives 0.5, which maps back to
        // hand 3.
        float mvalue = (float)(mCurrentChosse - 1) / (float)(mTotal - 1);
        sdSteps.value = mvalue;
    }
    /// <summary>
    /// The index is not range-checked here; UpdateStepsButton disables these buttons at either end.
    /// </summary>
    public void OnClickBtnLeft()
    {
        mCurrentChosse--;
        UpdateSliderValue();
    }

    public void OnClickBtnRight()
    {
        mCurrentChosse++;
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

    //刷新公牌数据
    private void RushComPokers(List<int> lstCards)
    {
        mComPokerItem.gameObject.SetActive(false);

        mComPokerItem.InitInfoReview(lstCards);
    }

    //点击分享按钮
    public void OnClickShare()
    {        
        // 160 plus one cell per row, hidden rows included. For example, 4 rows of 100 give 560,
        // with an offset of 560/2 - 160 = 120.
        float hei = 160 + (grItems.cellHeight * arItems.Length);
        ScreenShotUtility.ScreenShotToBytes1(goShareItem, GetBytesCallBack, hei, hei / 2 - 160, 640);
    }

    public void GetBytesCallBack(byte[] btyes)
    {
        UIShare.OpenShareWnd(SHARE_TYPE.ST_PIC, StringUtility.Localize(50070023, "德友圈-手牌回顾"), string.Empty, "http://www.cardclub.example", btyes, "UIReviewDetail");
    }
}
