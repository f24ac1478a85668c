/*
 * Round data lives in static fields, so it survives closing the window and can be updated by
 * pushes while the window is hidden. Instance fields hold only the built rows. OpenInsuranceWnd
 * resets outs and the buy amount only when a different InsuranceBegin arrives, and then opens the
 * form. _OnShow builds rows from the static data, and _Refresh syncs checkmarks, labels, slider
 * and buttons. The buyer's changes are sent to the server and redrawn locally. The Rush methods
 * update the statics and redraw only while the window is showing. The buy amount is always clamped
 * to the pot divided by the odds.
 */
using System.Collections.Generic;
using UnityEngine;

// 全下后的保险窗口（牌桌 UIGame 上的弹出界面）。
// 显示各玩家手牌（UIInsurance_Member）、领先者可买的补牌 outs（每行 8 张，UIInsurance_OutItem）、赔率、投保额、赔付额和倒计时。
// 领先者（InsuranceHands.type == 1）自己可以操作：勾选 outs（InsuranceChangeOuts_Req）、拖动投保额（InsuranceChangeNum_Req）、
// 购买/放弃（InsuranceConfirm_Req）、延时（InsuranceApplyDelay_Req）；rub_role_id 是自己时可以申请搓牌（RubApply_Req）。
// 其他人看到的 outs、投保额、时间由服务器推送（RushOuts、RushBuyValue、RushDelayTime）。
// 预制 "Prefab/UIInsurance"（UIInsurance 组件在根上）的序列化字段：
//   grMember (UIGrid) + goMemberItem (未激活，带 UIInsurance_Member) 玩家行，
//   grOuts (UIGrid) + goOutItem (未激活，带 UIInsurance_OutItem，8 个 UIInsurance_Member_Outs) outs 行，
//   lbOuts、lbOdds、lbBuy、lbPay、lbTime、lbDelayCost (UILabel) outs 数、赔率、投保额、赔付额、倒计时、延时费用，
//   sdBuy (UISlider) 投保额，goOperate (GameObject) 领先者的操作区（含 sdBuy 和下面前三个按钮），
//   btnBuy、btnGiveUp、btnDelay、btnRub、btnClose (GameObject，带 BoxCollider) 购买、放弃、延时、搓牌、关闭窗口。
public class UIInsurance : UIForm
{
    private const int CONFIRM_BUY = 0;
    private const int CONFIRM_GIVE_UP = 1;
    private const int OUTS_PER_ROW = 8;

    public UIGrid grMember;
    public GameObject goMemberItem;
    public UIGrid grOuts;
    public GameObject goOutItem;
    public UILabel lbOuts;
    public UILabel lbOdds;
    public UILabel lbBuy;
    public UILabel lbPay;
    public UILabel lbTime;
    public UILabel lbDelayCost;
    public UISlider sdBuy;
    public GameObject goOperate;
    public GameObject btnBuy;
    public GameObject btnGiveUp;
    public GameObject btnDelay;
    public GameObject btnRub;
    public GameObject btnClose;

    // 本轮保险数据（窗口关掉后还能从牌桌上的提示重新打开）
    private static GameProtocol.InsuranceBegin s_Info;
    private static bool s_bCanRub;
    private static bool s_bChooseRub;
    private static UIAtlas s_Atlas;
    /// <summary>
    /// The all-outs list is the union of the positive outs of every hand, without duplicates and in
    /// first-seen order. The chosen list is the subset currently selected.
    /// </summary>
    private static List<int> s_lstAllOuts = new List<int>();
    private static List<int> s_lstChooseOuts = new List<int>();
    private static int s_iBuyNum;

    private List<GameObject> m_lstGo = new List<GameObject>();
    private List<UIInsurance_Member_Outs> m_lstOutItem = new List<UIInsurance_Member_Outs>();
    private bool m_bRefreshing = false;

    public static void OpenInsuranceWnd(GameProtocol.InsuranceBegin info, bool bCanRub, UIAtlas atlas, bool bChooseRub)
    {
        if (info == null)
        {
            return;
        }
        // The comparison is by reference. Reopening with the same object keeps the choices and
        // amount; a new object selects all outs and sets the amount to 0.
        if (s_Info != info)
        {
            s_lstAllOuts.Clear();
            foreach (GameProtocol.InsuranceHands hands in info.player_hands)
            {
                foreach (int iCard in hands.outs)
                {
                    if (iCard > 0 && !s_lstAllOuts.Contains(iCard))
                    {
                        s_lstAllOuts.Add(iCard);
                    }
                }
            }
            // The chosen list is a copy, so removing a choice never shrinks the all-outs list.
            s_lstChooseOuts = new List<int>(s_lstAllOuts);
            s_iBuyNum = 0;
        }
        s_Info = info;
        s_bCanRub = bCanRub;
        s_bChooseRub = bChooseRub;
        s_Atlas = atlas;
        UIFormManager.OpenForm<UIInsurance>(UILayerType.LATER_UP, ShowHideDirection.none, ShowHideDirection.none,
            UIAnchorType.CENTER, true, null, false, "UIGame");
    }

    // bEnd：本轮保险结束，同时丢掉本轮数据
    public static void CloseInsuranceWnd(bool bEnd)
    {
        if (bEnd)
        {
            // Without bEnd the round data is kept, so the window can be reopened for the same
            // round.
            s_Info = null;
        }
        UIInsurance ui = UIFormManager.GetForm<UIInsurance>();
        if (ui != null && ui.IsShowed())
        {
            ui.CloseUi();
        }
    }

    public static void RushOuts(List<int> lstOuts)
    {
        // A null push clears every choice. A copy is taken, so the caller's list is not shared.
        s_lstChooseOuts = lstOuts == null ? new List<int>() : new List<int>(lstOuts);
        _RefreshShown();
    }

    public static void RushBuyValue(int iNum)
    {
        s_iBuyNum = iNum;
        _RefreshShown();
    }

    public static void RushDelayTime(int iEndTime, int iCost)
    {
        if (s_Info != null)
        {
            s_Info.end_time = iEndTime;
            // A negative cost leaves the previous delay cost in place.
            if (iCost >= 0)
            {
                s_Info.delay_cost = iCost;
            }
        }
        _RefreshShown();
    }

    public void CloseUi()
    {
        OnClose();
    }

    // UIInsurance_Member_Outs 点选 / 取消一张 out
    public void OnChooseOut(int iCard)
    {
        // Duplicates are ignored. The full chosen list is sent each time, not just the change.
        if (!s_lstChooseOuts.Contains(iCard))
        {
            s_lstChooseOuts.Add(iCard);
        }
        _SendOuts();
    }

    public void OnCancelOut(int iCard)
    {
        s_lstChooseOuts.Remove(iCard);
        _SendOuts();
    }

    protected override void _OnShow()
    {
        UIEventListener.Get(btnBuy).onClick = OnClickBuy;
        UIEventListener.Get(btnGiveUp).onClick = OnClickGiveUp;
        UIEventListener.Get(btnDelay).onClick = OnClickDelay;
        UIEventListener.Get(btnRub).onClick = OnClickRub;
        UIEventListener.Get(btnClose).onClick = OnClickClose;
        EventDelegate.Set(sdBuy.onChange, OnBuySliderChange);
        _BuildList();
        _Refresh();
        base._OnShow();
    }

    void Update()
    {
        if (s_Info == null)
        {
            return;
        }
        // Remaining seconds are measured against server time. For example, an end of 1000 at
        // server time 985 shows "15s", and 0 or less shows nothing.
        int iLeave = s_Info.end_time - Singleton<ServerTime>.Instance.CurServerTime;
        lbTime.text = iLeave > 0 ? iLeave.ToString() + "s" : string.Empty;
    }

    private static bool IsBuyer()
    {
        if (s_Info == null)
        {
            return false;
        }
        foreach (GameProtocol.InsuranceHands hands in s_Info.player_hands)
        {
            // Only the first hand with type 1 counts, and the result is whether it belongs to the
            // local player. With no such hand nobody can operate.
            if (hands.type == 1)
            {
                return hands.player_id == AvatarUtility.GetPlayerID();
            }
        }
        return false;
    }

    private static bool IsOmaha()
    {
        // Any hand with a third or fourth card means Omaha. Callers must make sure s_Info is set.
        foreach (GameProtocol.InsuranceHands hands in s_Info.player_hands)
        {
            if (hands.card3 > 0 || hands.card4 > 0)
            {
                return true;
            }
        }
        return false;
    }

    private static void _RefreshShown()
    {
        UIInsurance ui = UIFormManager.GetForm<UIInsurance>();
        if (ui != null && ui.IsShowed())
        {
            ui._Refresh();
        }
    }

    private void _BuildList()
    {
        // Rows from an earlier show are destroyed first, so reopening does not duplicate them.
        foreach (GameObject go in m_lstGo)
        {
            Destroy(go);
        }
        m_lstGo.Clear();
        m_lstOutItem.Clear();
        // The templates stay hidden, so only the clones show.
        goMemberItem.SetActive(false);
        goOutItem.SetActive(false);
        if (s_Info == null)
        {
            return;
        }

        bool bOmaha = IsOmaha();
        foreach (GameProtocol.InsuranceHands hands in s_Info.player_hands)
        {
            GameObject go = NGUITools.AddChild(grMember.gameObject, goMemberItem);
            go.SetActive(true);
            go.GetComponent<UIInsurance_Member>().SetInfo(hands, s_Atlas, bOmaha);
            m_lstGo.Add(go);
        }
        grMember.Reposition();

        bool bCanOper = IsBuyer();
        bool bMustAll = s_lstAllOuts.Count <= 1;
        // Outs are split into rows of 8 with GetRange. For example, 11 outs give row "00" with 8
        // cards and row "01" with Min(8, 3) = 3 cards.
        for (int i = 0; i < s_lstAllOuts.Count; i += OUTS_PER_ROW)
        {
            int iNum = Mathf.Min(OUTS_PER_ROW, s_lstAllOuts.Count - i);
            GameObject go = NGUITools.AddChild(grOuts.gameObject, goOutItem);
            go.name = string.Format("{0:D2}", i / OUTS_PER_ROW);
            go.SetActive(true);
            UIInsurance_OutItem row = go.GetComponent<UIInsurance_OutItem>();
            foreach (UIInsurance_Member_Outs item in row.arOuts)
            {
                // Each card cell is wired back to this window, so its clicks reach OnChooseOut and
                // OnCancelOut.
                item.uiinsurance = this;
            }
            List<GameObject> lstOutGo = new List<GameObject>();
            row.SetInfoAndAddOutsItem(ref lstOutGo, s_lstAllOuts.GetRange(i, iNum).ToArray(), bCanOper, bMustAll, s_Atlas);
            foreach (GameObject goOut in lstOutGo)
            {
                m_lstOutItem.Add(goOut.GetComponent<UIInsurance_Member_Outs>());
            }
            m_lstGo.Add(go);
        }
        grOuts.Reposition();
    }

    // 投保额上限：赔付不超过底池
    private int _GetMaxBuy(float fOdds)
    {
        // Odds of 0 or less give a maximum of 0, which avoids dividing by them.
        if (fOdds <= 0f)
        {
            return 0;
        }
        int iPot = 0;
        GameProtocol.PotInfo pot = Singleton<RoomMgr>.Instance.GetCurrentPotInfo();
        if (pot != null)
        {
            foreach (int iNum in pot.pot)
            {
                iPot += iNum;
            }
        }
        // All pots from RoomMgr are summed; no pot info counts as 0. For example, a pot of 1000 at
        // odds 3 allows 333, paying 999, which stays within the pot.
        return Mathf.FloorToInt(iPot / fOdds);
    }

    private void _Refresh()
    {
        if (s_Info == null)
        {
            return;
        }
        // Checkmarks follow the chosen list, matched by card value.
        foreach (UIInsurance_Member_Outs item in m_lstOutItem)
        {
            if (s_lstChooseOuts.Contains(item.GetPokerValue()))
            {
                item.SetChoose();
            }
            else
            {
                item.CancelChoose();
            }
        }

        float fOdds = Singleton<ConfOdds>.Instance.GetOddsByNum(s_lstChooseOuts.Count, IsOmaha());
        int iMaxBuy = _GetMaxBuy(fOdds);
        // The stored amount is clamped into 0 to max, so when a new outs count lowers the max, for
        // example 500 against a max of 333, the amount becomes 333.
        s_iBuyNum = Mathf.Max(0, Mathf.Min(s_iBuyNum, iMaxBuy));
        lbOuts.text = s_lstChooseOuts.Count.ToString();
        lbOdds.text = fOdds.ToString("0.##");
        lbBuy.text = StringUtility.ToCurrency(s_iBuyNum);
        lbPay.text = StringUtility.ToCurrency(Mathf.FloorToInt(s_iBuyNum * fOdds));
        lbDelayCost.text = s_Info.delay_cost.ToString();

        m_bRefreshing = true;
        // The flag makes OnBuySliderChange ignore this programmatic value change instead of
        // sending it back as a drag.
        sdBuy.value = iMaxBuy > 0 ? (float)s_iBuyNum / iMaxBuy : 0f;
        m_bRefreshing = false;

        // The buyer sees the operation area; everyone else gets the close button instead.
        goOperate.SetActive(IsBuyer());
        btnClose.SetActive(!IsBuyer());
        // The rub button hides once rubbing has been chosen.
        btnRub.SetActive(s_bCanRub && !s_bChooseRub);
    }

    private void OnBuySliderChange()
    {
        if (m_bRefreshing || s_Info == null || !IsBuyer())
        {
            return;
        }
        float fOdds = Singleton<ConfOdds>.Instance.GetOddsByNum(s_lstChooseOuts.Count, IsOmaha());
        // The slider fraction times the max is rounded; for example, 0.4 of 333 is 133.2, giving
        // 133.
        int iNum = Mathf.RoundToInt(sdBuy.value * _GetMaxBuy(fOdds));
        // An unchanged amount is not resent, which keeps repeated onChange events off the network.
        if (iNum == s_iBuyNum)
        {
            return;
        }
        s_iBuyNum = iNum;
        lbBuy.text = StringUtility.ToCurrency(s_iBuyNum);
        lbPay.text = StringUtility.ToCurrency(Mathf.FloorToInt(s_iBuyNum * fOdds));

        GameProtocol.InsuranceChangeNum_Req req = new GameProtocol.InsuranceChangeNum_Req();
        req.buy_num = s_iBuyNum;
        NetUtility.Send<GameProtocol.InsuranceChangeNum_Req>(req, Singleton<RoomMgr>.Instance.CurrentRoomid, -1, "InsuranceChangeNum_Req");
    }

    private void _SendOuts()
    {
        GameProtocol.InsuranceChangeOuts_Req req = new GameProtocol.InsuranceChangeOuts_Req();
        // The whole chosen list is sent, then redrawn locally without waiting for the server.
        req.lst_outs.AddRange(s_lstChooseOuts);
        NetUtility.Send<GameProtocol.InsuranceChangeOuts_Req>(req, Singleton<RoomMgr>.Instance.CurrentRoomid, -1, "InsuranceChangeOuts_Req");
        _Refresh();
    }

    private void _SendConfirm(int iCode)
    {
        GameProtocol.InsuranceConfirm_Req req = new GameProtocol.InsuranceConfirm_Req();
        req.code = iCode;
        // Giving up always sends an amount of 0, whatever the slider shows.
        req.buy_num = iCode == CONFIRM_BUY ? s_iBuyNum : 0;
        NetUtility.Send<GameProtocol.InsuranceConfirm_Req>(req, Singleton<RoomMgr>.Instance.CurrentRoomid, -1, "InsuranceConfirm_Req");
    }

    private void OnClickBuy(GameObject go)
    {
        _SendConfirm(CONFIRM_BUY);
    }

    private void OnClickGiveUp(GameObject go)
    {
        _SendConfirm(CONFIRM_GIVE_UP);
    }

    private void OnClickDelay(GameObject go)
    {
        UIWaitBlock.ShowUI(StringUtility.Localize(20000037, "同步操作中..."), 8.0f, true, false, true);
        NetUtility.Send<GameProtocol.InsuranceApplyDelay_Req>(new GameProtocol.InsuranceApplyDelay_Req(), Singleton<RoomMgr>.Instance.CurrentRoomid, -1, "InsuranceApplyDelay_Req");
    }

    private void OnClickRub(GameObject go)
    {
        // The flag is set before sending, so the _Refresh below hides the rub button at once, and
        // the table is told to enter rubbing.
        s_bChooseRub = true;
        UIGame game = UIFormManager.GetForm<UIGame>();
        if (game != null)
        {
            game.SetRubPolerStatus(true);
        }
        UIWaitBlock.ShowUI(StringUtility.Localize(20000037, "同步操作中..."), 8.0f, true, false, true);
        NetUtility.Send<GameProtocol.RubApply_Req>(new GameProtocol.RubApply_Req(), Singleton<RoomMgr>.Instance.CurrentRoomid, -1, "RubApply_Req");
        _Refresh();
    }

    private void OnClickClose(GameObject go)
    {
        CloseUi();
    }
}
