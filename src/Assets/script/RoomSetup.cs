using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Panel for changing the current room's max buy-in and ante and for extending game time. Only
/// values that differ from the opening values are sent.
/// </summary>
public class RoomSetup : MonoBehaviour {

    public RoomInfoItem minfo;

    public UILabel lbTotelBuyNum;
    public UILabel lbGameDelayNum;
    public UISprite spDiamond;
    public UILabel lbDiamondCost;
    public UISlider sdTotelBuy;
    public UISlider sdGameDelay;
    public UIButton btnSubmit;
    public UILabel lbDiamondTips;
    public UISprite spDiamondMine;
    public UILabel lbDiamondMine;

    public UILabel lbAnte;
    public UISlider sdAnte;

    private int m_iStartTotelBuyIndex = 0;
    private int m_iStartGameDelay = 0;
    private int m_iStartGameAnte = 0;

    private int m_iNowTotelBuyIndex = 0;
    private int m_iNowGameDelay = 0;
    private int m_iNowAnteNum = 0;

    private List<CfgDef.CFG_RoomSet> mListMaxBuy = new List<CfgDef.CFG_RoomSet>();
    private List<CfgDef.CFG_RoomSet> mListAnte = new List<CfgDef.CFG_RoomSet>();

    public void OnClickClose()
    {
        this.gameObject.SetActive(false);
    }

    public void OnOpenThisWnd()
    {
        // Nine steps map to 0..8 in OnDelayChange, which is 0 to 240 minutes in 30-minute steps.
        sdGameDelay.numberOfSteps = 9;

        // Config lists are loaded once and kept across openings.
        if (mListMaxBuy.Count <= 0)
            mListMaxBuy = Singleton<ConfRoomSet>.Instance.GetRoomSetByType(2);

        if (mListAnte.Count <= 0)
            mListAnte = Singleton<ConfRoomSet>.Instance.GetRoomSetByType(3);

        // The panel closes instead of showing when config or room data is unavailable.
        if (mListMaxBuy.Count <= 0 || mListAnte.Count <= 0)
        {
            this.OnClickClose();
            return;
        }

        GameProtocol.RoomOptions options = Singleton<RoomMgr>.Instance.GetCurrentRoomOptions();
        if (options == null)
        {
            this.OnClickClose();
            return;
        }

        int smallBind = Singleton<RoomMgr>.Instance.GetSmallBlind();
        CfgDef.CFG_Promission cfg = Singleton<ConfPromission>.Instance.GetPromission(smallBind);
        sdTotelBuy.gameObject.SetActive(cfg.m_bMaxBuy);
        sdAnte.gameObject.SetActive(cfg.m_bAnte);

        float iTotelBuyIndex = -1;
		int val = (int)options.max_buy;
        // -1 means no limit and puts the slider at its far end.
        if (val == -1)
        {
            iTotelBuyIndex = 1;
        }
        else
        {
            // The slider position is index / (Count - 1). For example, index 2 of 5 entries gives
            // 0.5.
            iTotelBuyIndex = (float)mListMaxBuy.FindIndex(item => item.m_SetNum == val) / (float)(mListMaxBuy.Count - 1);
        }

        CfgDef.CFG_BetSet pconf = Singleton<ConfBlindSet>.Instance.GetConfByIDX(options.para_id);
        if (pconf == null)
        {
            this.OnClickClose();
            return;
        }

        float fAnteIndex = 0;
        int i = 0;
        for (; i < mListAnte.Count; i++)
        {
            if (options.ante == mListAnte[i].m_SetNum)
                break;
        }
        if (i == mListAnte.Count - 1)
        {
            fAnteIndex = 1;
        }
        else
        {
            // For example, i = 1 with 4 entries gives 0.333.
            fAnteIndex = i * 1f / (mListAnte.Count - 1);
        }

        m_iStartTotelBuyIndex = val;
        m_iNowTotelBuyIndex = m_iStartTotelBuyIndex;

        m_iStartGameAnte = options.ante;
        m_iNowTotelBuyIndex = m_iStartGameAnte;

        // Delay always starts at zero, so any nonzero delay counts as a change.
        m_iStartGameDelay = 0;
        m_iNowGameDelay = 0;
        sdGameDelay.value = 0;
        btnSubmit.isEnabled = false;
        sdTotelBuy.value = iTotelBuyIndex;
        sdAnte.value = fAnteIndex;

        // These handlers read values back from the slider positions and each ends in RefeashUI,
        // which sets the submit state.
        OnTotelBuyChange();
        OnAnteChange();
        OnDelayChange();
    }

    public void OnTotelBuyChange()
    {
        float fvalue = sdTotelBuy.value;
        int iMax = mListMaxBuy.Count;
        int iBigbind = Singleton<RoomMgr>.Instance.GetRoomBigBlind();

        // value * Count, clamped to the last index. For example, with 5 entries 0.5 gives 2, and 1
        // gives 5, which is clamped to 4.
        int index = (int)(fvalue * iMax);
        if (index >= iMax)
        {
            index = iMax - 1;
        }

        if (mListMaxBuy[index].m_SetNum == -1)
        {
            m_iNowTotelBuyIndex = -1;
            lbTotelBuyNum.text = StringUtility.Localize(20000098, "无上限");
        }
        else
        {
            m_iNowTotelBuyIndex = mListMaxBuy[index].m_SetNum;
            // Shown as SetNum * 100 big blinds. For example, SetNum 2 with big blind 10 shows
            // 2000.
            lbTotelBuyNum.text = (m_iNowTotelBuyIndex * 100 * iBigbind).ToString();
        }

        RefeashUI();
    }

    public void OnDelayChange()
    {
        float fvalue = sdGameDelay.value;
        // For example, value 0.5 gives step 4, which is 120 minutes.
        int time = (int)(fvalue * 8);
        m_iNowGameDelay = time * 30;
        int bindv = Singleton<RoomMgr>.Instance.GetSmallBlind();
        int mydiamondNum = AvatarUtility.GetPlayerJewel();
        int cost = Singleton<ConfDelayGame>.Instance.GetDelayGameCost(bindv, m_iNowGameDelay);
        if (m_iNowGameDelay <= 0)
        {
            spDiamond.gameObject.SetActive(false);
            lbDiamondCost.gameObject.SetActive(false);
            lbDiamondTips.gameObject.SetActive(false);
            spDiamondMine.gameObject.SetActive(false);
            lbDiamondMine.gameObject.SetActive(false);
        }
        else
        {
            if(mydiamondNum < cost)
            {
                // Cost is shown in red when the player's jewels cannot cover it.
                lbDiamondCost.color = new Color(230f / 255f, 81f / 255f, 81f / 255f);
            }
            else
            {
                lbDiamondCost.color = Color.white;
            }

            lbDiamondCost.text = "-" + cost.ToString();
            lbDiamondCost.gameObject.SetActive(true);
            spDiamond.gameObject.SetActive(true);

			lbDiamondMine.text = mydiamondNum.ToString();
            lbDiamondTips.gameObject.SetActive(true);
            spDiamondMine.gameObject.SetActive(true);
            lbDiamondMine.gameObject.SetActive(true);
        }
        lbGameDelayNum.text = m_iNowGameDelay.ToString() + StringUtility.Localize(20000082, "分钟");
        RefeashUI();
    }

    public void OnAnteChange()
    {
        float fvalue = sdAnte.value;
        int iMax = mListAnte.Count;
        int iBigbind = Singleton<RoomMgr>.Instance.GetRoomBigBlind();
        int index = (int)(fvalue * iMax);
        // A value of 1 would give index Count, which is out of range, so it is pinned to the last
        // entry.
        if(fvalue == 1)
        {
            index = mListAnte.Count -1;
        }
        m_iNowAnteNum = mListAnte[index].m_SetNum;
        // Integer division truncates. For example, SetNum 5000 with big blind 20 shows 10.
        lbAnte.text = (m_iNowAnteNum * iBigbind / 10000).ToString();
        RefeashUI();
    }

    public void RefeashUI()
    {
        int bindv = Singleton<RoomMgr>.Instance.GetSmallBlind();
        int mydiamondNum = AvatarUtility.GetPlayerJewel();
        int cost = Singleton<ConfDelayGame>.Instance.GetDelayGameCost(bindv, m_iNowGameDelay);
        // Enabled only when at least one setting differs from its start value and the player can
        // afford the delay cost.
        if ((m_iNowGameDelay != m_iStartGameDelay || m_iNowAnteNum != m_iStartGameAnte
            || m_iNowTotelBuyIndex != m_iStartTotelBuyIndex) && mydiamondNum >= cost )
        {
            btnSubmit.isEnabled = true;
        }else
        {
            btnSubmit.isEnabled = false;
        }
    }

    public void OnClickSubmit()
    {
        bool sureSend = false;
        if(m_iNowGameDelay > 0)
        {
            // The delay request is sent on its own and before the setup change.
            NetUtility.Send<GameProtocol.HODelayGame_Req>(new GameProtocol.HODelayGame_Req { minute = this.m_iNowGameDelay },
                Singleton<RoomMgr>.Instance.CurrentRoomid, 1, string.Empty);
        }
        GameProtocol.ChangeRoomSetup_Req pk = new GameProtocol.ChangeRoomSetup_Req();

        if(m_iNowTotelBuyIndex != m_iStartTotelBuyIndex)
        {
            GameProtocol.ChangRoomSetupNode node = new GameProtocol.ChangRoomSetupNode();
            node.type = GameProtocol.ChangRoomSetupType.EM_CHANGE_SETUP_MAX_BUY_INDEX;
            node.value = m_iNowTotelBuyIndex;
            pk.node.Add(node);
            sureSend = true;
        }

        if(m_iStartGameAnte != m_iNowAnteNum)
        {
            GameProtocol.ChangRoomSetupNode node = new GameProtocol.ChangRoomSetupNode();
            node.type = GameProtocol.ChangRoomSetupType.EM_CHANGE_SETUP_ANTE;
            node.value = m_iNowAnteNum;
            pk.node.Add(node);
            sureSend = true;
        }
	
        // A setup request with no nodes is never sent.
        if(sureSend == true)
        {
            NetUtility.Send<GameProtocol.ChangeRoomSetup_Req>(pk, Singleton<RoomMgr>.Instance.CurrentRoomid, 1, string.Empty);
        }

        this.gameObject.SetActive(false);
        // Resets the delay slider so the next opening starts at zero minutes.
        sdGameDelay.value = 0f;
    }
}
