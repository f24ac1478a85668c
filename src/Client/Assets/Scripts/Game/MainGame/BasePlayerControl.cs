using System;
using UnityEngine;

/// <summary>
/// 玩家下注控制界面
/// </summary>
public class BasePlayerControl : MonoBehaviour
{
    public GameObject goFold;
    public GameObject goCheckOrCall;
    public GameObject goRaise;
    // 看牌/跟注
    public UILabel lbCheckOrCall;
    public UILabel lbAllInOrAddRaise;

    public GameObject goBeforehandOpertion;
    public GameObject goAduoLook;
    public GameObject goAduoCheckSome;
    public GameObject goAduoCheckAny;

    public UIToggle tgAduoLook;
    public UIToggle tgAduoCheckSome;
    public UIToggle tgAduoCheckAny;

    public UILabel lbAduoLookOrFold;
    public UILabel lbAduoCheckSome;
    public UILabel lbAduoCheckAnu;

    /// <summary>
    /// 选择加注金额界面
    /// </summary>
    public GameObject goAddGold;
    public UISlider sdSelectRaiseNum;
    public UILabel lbAddRaiseNum;
    public GameObject goFast1;
    public GameObject goFast2;
    public GameObject goFast3;
    public UILabel lbFast1;
    public UILabel lbFast2;
    public UILabel lbFast3;
    public UILabel lbBtnAdd1;
    public UILabel lbBtnAdd2;
    public UILabel lbBtnAdd3;
    public UIButton btn1;
    public UIButton btn2;
    public UIButton btn3;
    public UILabel lbAddTo;
    public UISprite spAddTo;
    public bool isSomeOneAddRaise = false;

    protected CfgDef.AduoOper Oper1 = CfgDef.AduoOper.NONE;
    protected CfgDef.AduoOper Oper2 = CfgDef.AduoOper.CALL_SOME;
    protected CfgDef.AduoOper Oper3 = CfgDef.AduoOper.CALL_ANY;

    protected double tempstep = 0;

    protected bool isCheck = false;
    protected bool isAllIn = false;
    protected bool isBtnAddIsAllIn = false;

    protected int mAddRaiseNum;	///< 最终加注金额
    protected int mCallNum;	// 跟注金额
    protected int mMinAddRaiseNum;	// 本局最小加注数量
    protected int mMaxAddRaiseNum;	// 本局最大加注
    protected int mTotalAddRaiseNum;	// 滑动条最大值
    protected int mHalfPot;
    protected int m3fenzhi2pot;
    protected int myibeiPot;
    protected int CurrentCheckNum = 0;
    protected bool isLimitRaise;
    private static int[] SCALE_TIMES = new int[] { 1, 2, 5, 10, 20, 50, 100 };
    private static int[] SCALE_START_NUM = new int[] { 0, 10, 30, 80, 180, 380, 880 };
    public long s_nLastPlaySound = 0;

    public void ShowCtrlGroup(out bool isShowFastBtn, bool isLimitRaise, bool bH)
    {
        this.isLimitRaise = isLimitRaise;
        if (goBeforehandOpertion)
            goBeforehandOpertion.SetActive(false);

        goFold.SetActive(true);
        goCheckOrCall.SetActive(true);
        goRaise.SetActive(true);
        goAddGold.SetActive(false);
        isShowFastBtn = true;

        // needPay is the highest bet minus what the player has committed this round. Zero or less
        // means the player can check.
        int needPay = Singleton<RoomMgr>.Instance.m_HeightBlind - AvatarUtility.GetCurrentAddRaiseNum(Singleton<RoomMgr>.Instance.CurrentRoomid); //主角扣除下注数量，剩余需要支付的筹码
        if (needPay <= 0)
        {
            lbCheckOrCall.text = StringUtility.Localize(20000026, "看牌");
            mCallNum = 0;
            isCheck = true;
            isAllIn = false;
            // If the required raise would use all remaining chips, the raise button becomes all-in
            // and the preset buttons are dropped.
            int roleall = AvatarUtility.GetPlayerRemainingChips(Singleton<RoomMgr>.Instance.CurrentRoomid) - AvatarUtility.GetPlayerMustRaiseNum();
            if (roleall > 0)
            {
                lbAllInOrAddRaise.text = StringUtility.Localize(20000017, "加注");
                isBtnAddIsAllIn = false;
            }
            else
            {
                lbAllInOrAddRaise.text = StringUtility.Localize(20000028, "All In");
                isBtnAddIsAllIn = true;
                isShowFastBtn = false;
            }
        }
        else
        {
            // These are the chips left after calling. Zero or less means calling takes everything,
            // so call becomes all-in for all remaining chips and raising is hidden.
            int remaining = AvatarUtility.GetPlayerRemainingChips(Singleton<RoomMgr>.Instance.CurrentRoomid) - Singleton<RoomMgr>.Instance.m_HeightBlind + AvatarUtility.GetCurrentAddRaiseNum(Singleton<RoomMgr>.Instance.CurrentRoomid);
            if (remaining > 0)
            {
                lbCheckOrCall.text = StringUtility.Localize(20000027, "跟注\n") + StringUtility.ToCurrency(needPay);
                isCheck = false;
                isAllIn = false;
                mCallNum = needPay;

                int roleall = AvatarUtility.GetPlayerRemainingChips(Singleton<RoomMgr>.Instance.CurrentRoomid) - AvatarUtility.GetPlayerMustRaiseNum();
                if (roleall > 0)
                {
                    lbAllInOrAddRaise.text = StringUtility.Localize(20000017, "加注");
                    isBtnAddIsAllIn = false;
                }
                else
                {
                    lbAllInOrAddRaise.text = StringUtility.Localize(20000028, "All In");
                    isBtnAddIsAllIn = true;
                    isShowFastBtn = false;
                }
            }
            else
            {
                lbCheckOrCall.text = StringUtility.Localize(20000028, "All In");
                isCheck = false;
                isAllIn = true;
                mCallNum = AvatarUtility.GetPlayerRemainingChips(Singleton<RoomMgr>.Instance.CurrentRoomid);
                goRaise.SetActive(false);
                isShowFastBtn = false;
            }
        }

        // 没有其他玩家能够跟上当前注额时，主角不能加注

        int playerIsAllIn = 0;          //能够跟上注额的其他玩家数量
        // Raising is offered only if another player is still in, not all-in, not folded, and has
        // chips plus current bet at least the highest bet. Once one is found, every later inner
        // scan stops at once.
        GameProtocol.RoomInfo RoomData = Singleton<RoomMgr>.Instance.GetRoomInfoByRoomID(-1);
        if (RoomData != null)
        {
            foreach (var player in RoomData.roleinfo)
            {
                if (player.position == -1)
                    continue;

                if (player.id == AvatarUtility.GetPlayerID())
                    continue;

                int playerJetton = player.jetton;
                foreach (var poinfo in RoomData.pos)
                {
                    //已找到则退出
                    if (playerIsAllIn > 0)
                        break;

                    if (poinfo.roleid_cur == 0)
                        continue;

                    //当前筹码全下跳过
                    if (poinfo.isallin)
                        continue;
                    //当前座位已弃牌跳过
                    if (poinfo.status == GameProtocol.PosStatus.POS_QP)
                        continue;

                    //该玩家剩余筹码加已下注数量不少于当前注额
                    if (poinfo.roleStatus == GameProtocol.RoleStatus.ROLE_STATUS_IN && player.id == poinfo.roleid_cur && playerJetton + poinfo.num >= Singleton<RoomMgr>.Instance.m_HeightBlind)
                    {
                        playerIsAllIn++;
                        break;
                    }
                    else
                        continue;
                }
            }
            if (playerIsAllIn == 0)
            {
                goRaise.SetActive(false);
                isShowFastBtn = false;
            }
        }
        // Presets are filled before the last-turn check below. That check only clears the out
        // flag, so callers must hide the preset buttons based on it.
        if (isShowFastBtn)
        {
            InitFastBtnsInfo(bH);
        }
        if (goRaise.activeInHierarchy)
        {
            if (Singleton<RoomMgr>.Instance.GetMainRoleIsLastTrunRaiseNum)
            {
                goRaise.SetActive(false);
                isShowFastBtn = false;
            }
        }
    }

    /// <summary>
    /// This shows the pre-selection toggles used while it is not the player's turn. While
    /// RoomMgr.isShowAudo is false, the toggles and the choice stored in RoomMgr are cleared. Later
    /// calls restore the stored choice, since isShowAudo is set true at the end.
    /// </summary>
    public virtual void ShowCheckGroup()
    {
        goFold.SetActive(false);
        goCheckOrCall.SetActive(false);
        goRaise.SetActive(false);
        goAddGold.SetActive(false);
        if (goBeforehandOpertion)
            goBeforehandOpertion.SetActive(true);
        goAduoLook.SetActive(true);
        goAduoCheckSome.SetActive(true);
        goAduoCheckAny.SetActive(false);

        if (Singleton<RoomMgr>.Instance.isShowAudo == false)
        {
            tgAduoLook.value = false;
            tgAduoCheckAny.value = false;
            tgAduoCheckSome.value = false;

            Singleton<RoomMgr>.Instance.m_OperIdx = 0;
            Singleton<RoomMgr>.Instance.m_OperType = CfgDef.AduoOper.NONE;
            Singleton<RoomMgr>.Instance.m_AudoAddNum = 0;

            CurrentCheckNum = 0;
            int needPay = Singleton<RoomMgr>.Instance.m_HeightBlind - Singleton<RoomMgr>.Instance.GetPosInfoByPosID(Singleton<RoomMgr>.Instance.mMainRoleInfoInRoom.position, -1).num; //监测主角扣除下注数量，剩余需要支付的筹码
            if (needPay > 0)
            {
                lbAduoLookOrFold.text = StringUtility.Localize(20000052, "弃牌");
                Oper1 = CfgDef.AduoOper.FLOD;
                // Chips exactly equal to the amount to call count as all-in, not a call.
                if (AvatarUtility.GetPlayerRemainingChips(Singleton<RoomMgr>.Instance.CurrentRoomid) > needPay)
                {
                    lbAduoCheckSome.text = StringUtility.Localize(20000051, "跟") + StringUtility.ToCurrency(needPay);
                    CurrentCheckNum = needPay;
                    Oper2 = CfgDef.AduoOper.CALL_SOME;
                }
                else
                {
                    lbAduoCheckSome.text = StringUtility.Localize(20000028, "All-in");
                    CurrentCheckNum = AvatarUtility.GetPlayerRemainingChips(Singleton<RoomMgr>.Instance.CurrentRoomid);
                    Oper2 = CfgDef.AduoOper.All_In;
                }
            }
            else
            {
                lbAduoLookOrFold.text = StringUtility.Localize(10000056, "看或弃");
                Oper1 = CfgDef.AduoOper.CHECK_OR_FOLD;
                lbAduoCheckSome.text = StringUtility.Localize(20000026, "看牌");
                Oper2 = CfgDef.AduoOper.Check;
            }
        }
        else
        {
            CurrentCheckNum = 0;
            int needPay = Singleton<RoomMgr>.Instance.m_HeightBlind - Singleton<RoomMgr>.Instance.GetPosInfoByPosID(Singleton<RoomMgr>.Instance.mMainRoleInfoInRoom.position, -1).num; //监测主角扣除下注数量，剩余需要支付的筹码
            if (needPay > 0)
            {
                lbAduoLookOrFold.text = StringUtility.Localize(20000052, "弃牌");
                Oper1 = CfgDef.AduoOper.FLOD;
                if (AvatarUtility.GetPlayerRemainingChips(Singleton<RoomMgr>.Instance.CurrentRoomid) > needPay)
                {
                    lbAduoCheckSome.text = StringUtility.Localize(20000051, "跟") + StringUtility.ToCurrency(needPay);
                    CurrentCheckNum = needPay;
                    Oper2 = CfgDef.AduoOper.CALL_SOME;
                }
                else
                {
                    lbAduoCheckSome.text = StringUtility.Localize(20000028, "All-in");
                    CurrentCheckNum = AvatarUtility.GetPlayerRemainingChips(Singleton<RoomMgr>.Instance.CurrentRoomid);
                    Oper2 = CfgDef.AduoOper.All_In;
                }
            }
            else
            {
                lbAduoLookOrFold.text = StringUtility.Localize(10000056, "看或弃");
                Oper1 = CfgDef.AduoOper.CHECK_OR_FOLD;
                lbAduoCheckSome.text = StringUtility.Localize(20000026, "看牌");
                Oper2 = CfgDef.AduoOper.Check;
            }

            // Labels, Oper2 and CurrentCheckNum are recomputed first so the stored choice is
            // compared against current values.
            if (Singleton<RoomMgr>.Instance.m_OperIdx != 0)
            {
                switch (Singleton<RoomMgr>.Instance.m_OperIdx)
                {
                    case 1:
                        tgAduoLook.value = true;
                        OnCheckBtn();
                        break;
                    case 2:
                        // A stored "call this amount" choice survives only if its type and amount
                        // still match. A changed bet clears it, so a different sum is never
                        // auto-called. OnCheckBtn then writes the new state back to RoomMgr.
                        if (Singleton<RoomMgr>.Instance.m_OperType != Oper2 || Singleton<RoomMgr>.Instance.m_AudoAddNum != CurrentCheckNum)
                        {
                            tgAduoCheckSome.value = false;
                            OnCheckBtn();
                        }
                        else
                        {
                            tgAduoCheckSome.value = true;
                            OnCheckBtn();
                        }
                        break;
                    case 3:
                        tgAduoCheckAny.value = true;
                        OnCheckBtn();
                        break;
                    default:
                        break;
                }
            }
        }
        Singleton<RoomMgr>.Instance.isShowAudo = true;
    }

    protected void InitFastBtnsInfo(bool bH)
    {
        // For game statuses up to 3, pot presets are used only once the bet is above the room big
        // blind. Later statuses always use them.
        if ((int)Singleton<RoomMgr>.Instance.GetCurrentGameStatus() <= 3)
        {
            if (Singleton<RoomMgr>.Instance.m_HeightBlind > Singleton<RoomMgr>.Instance.GetRoomBigBlind()) //处理下注为大盲时，加注到1.5倍底池的异常
                isSomeOneAddRaise = true;
            else
                isSomeOneAddRaise = false;
        }
        else 
            isSomeOneAddRaise = true;

        // Limit games always use pot presets, because CountRasieNum caps raises at myibeiPot.
        if (isLimitRaise)
            isSomeOneAddRaise = true;

        mHalfPot = 0;
        m3fenzhi2pot = 0;
        myibeiPot = 0;

        goFast1.SetActive(true);
        goFast2.SetActive(true);
        goFast3.SetActive(true);

        btn1.isEnabled = true;
        btn2.isEnabled = true;
        btn3.isEnabled = true;

        lbBtnAdd1.color = Color.white;
        lbBtnAdd2.color = Color.white;
        lbBtnAdd3.color = Color.white;
        Color color = new Color(1f, 1f, 1f, 0.5f);

        int r = Singleton<RoomMgr>.Instance.CurrentRoomid;
        int currentAdd = AvatarUtility.GetCurrentAddRaiseNum(r);

        if (isSomeOneAddRaise)
        {
            if (bH)
            {
                lbBtnAdd1.text = "1/2" + StringUtility.Localize(20000040, "底池");
                lbBtnAdd2.text = "2/3" + StringUtility.Localize(20000040, "底池");
                lbBtnAdd3.text = StringUtility.Localize(20000332, "一倍") + StringUtility.Localize(20000040, "底池");
            }
            else
            {
                lbBtnAdd1.text = "1/2\n" + StringUtility.Localize(20000040, "底池");
                lbBtnAdd2.text = "2/3\n" + StringUtility.Localize(20000040, "底池");
                lbBtnAdd3.text = StringUtility.Localize(20000041, "一倍\n") + StringUtility.Localize(20000040, "底池");
            }

            int smallBlind = Singleton<RoomMgr>.Instance.GetSmallBlind();    //小盲
            int potNum = AvatarUtility.GetCurrentAllPotNum();      //计算当前底池
            int minRaise = AvatarUtility.GetPlayerMinRaiseNum(r);
            int maxRaise = AvatarUtility.GetPlayerRemainingChips(r);

            int mMainPlayerALLIn = AvatarUtility.GetMainRoleCheckNum(r);

            // Each preset is the amount from GetMainRoleCheckNum plus a fraction of the pot with
            // that amount added, rounded down to a small-blind multiple. With 100, pot 300 and
            // small blind 10: 100 + 400/2 = 300.
            mHalfPot = mMainPlayerALLIn + (mMainPlayerALLIn + potNum) / 2 / smallBlind * smallBlind;
            // Rounds half up by adding one small blind when the remainder is at least half of it.
            // The smallBlind > 1 test stops a blind of 1, where smallBlind / 2 is 0, from always
            // adding one.
            if (smallBlind > 1 && (mMainPlayerALLIn + (mMainPlayerALLIn + potNum) / 2) % smallBlind >= smallBlind / 2)
                mHalfPot += smallBlind;

            // Same example: 400×2/3 = 266 rounds down to 260, giving 360. The remainder 6 is at
            // least 5, so this becomes 370.
            m3fenzhi2pot = mMainPlayerALLIn + (mMainPlayerALLIn + potNum) * 2 / 3 / smallBlind * smallBlind;
            if ((mMainPlayerALLIn + (mMainPlayerALLIn + potNum) * 2 / 3) % smallBlind >= smallBlind / 2)
                m3fenzhi2pot += smallBlind;

            // One pot, rounded down only: 100 + 400 = 500.
            myibeiPot = (mMainPlayerALLIn + (mMainPlayerALLIn + potNum)) / smallBlind * smallBlind;

            // In limit games the presets become totals that include chips already committed this
            // round.
            if (isLimitRaise)
            {
                mHalfPot += currentAdd;
                m3fenzhi2pot += currentAdd;
                myibeiPot += currentAdd;
            }

            // A preset below the minimum raise, or above all the player can commit (remaining plus
            // committed), is hidden and disabled.
            if (mHalfPot < minRaise || mHalfPot > maxRaise + currentAdd)
            {
                goFast1.SetActive(false);
                btn1.isEnabled = false;
                lbBtnAdd1.color = color;
            }
            if (m3fenzhi2pot < minRaise || m3fenzhi2pot > maxRaise + currentAdd)
            {
                goFast2.SetActive(false);
                btn2.isEnabled = false;
                lbBtnAdd2.color = color;
            }
            if (myibeiPot < minRaise || myibeiPot > maxRaise + currentAdd)
            {
                goFast3.SetActive(false);
                btn3.isEnabled = false;
                lbBtnAdd3.color = color;
            }

            if (lbFast1)
                lbFast1.text = mHalfPot.ToString();
            if (lbFast2)
                lbFast2.text = m3fenzhi2pot.ToString();
            if (lbFast3)
                lbFast3.text = myibeiPot.ToString();
        }
        else
        {
            string strBeishu = StringUtility.Localize(20000042, "倍\n大盲");
            if (bH)
            {
                strBeishu = StringUtility.Localize(20000333, "倍大盲");
            }
            lbBtnAdd1.text = "2" + strBeishu;
            lbBtnAdd2.text = "3" + strBeishu;
            lbBtnAdd3.text = "4" + strBeishu;

            // Blind presets are raise-to totals of 2, 3 and 4 big blinds. With a big blind of 50
            // and 120 available, only 2× (100) stays enabled.
            int roomBigBlind = Singleton<RoomMgr>.Instance.GetRoomBigBlind();		// 大盲
            int maxRaise = AvatarUtility.GetPlayerRemainingChips(r);
            if (roomBigBlind * 2 > maxRaise + currentAdd)
            {
                goFast1.SetActive(false);
                btn1.isEnabled = false;
                lbBtnAdd1.color = color;
            }
            if (roomBigBlind * 3 > maxRaise + currentAdd)
            {
                goFast2.SetActive(false);
                btn2.isEnabled = false;
                lbBtnAdd2.color = color;
            }
            if (roomBigBlind * 4 > maxRaise + currentAdd)
            {
                goFast3.SetActive(false);
                btn3.isEnabled = false;
                lbBtnAdd3.color = color;
            }
            if (lbFast1)
                lbFast1.text = (roomBigBlind * 2).ToString();
            if (lbFast2)
                lbFast2.text = (roomBigBlind * 3).ToString();
            if (lbFast3)
                lbFast3.text = (roomBigBlind * 4).ToString();
        }
    }

    /// <summary>
    /// 点击看牌
    /// </summary>
    public void OnClickBtnCheckOrCheck()
    {
        // Check takes priority over all-in. Both flags are set by ShowCtrlGroup.
        GameProtocol.OperType mOper = GameProtocol.OperType.CALL;
        if (isCheck == true)
        {
            mOper = GameProtocol.OperType.CALL_ZERO;
        }
        else if (isAllIn == true)
        {
            mOper = GameProtocol.OperType.ALL_IN;
        }
        SendMessage(mOper, mCallNum);
    }

    public void OnClickFold()
    {
        if (mCallNum == 0)
        {
            // Confirmation is asked only when checking is free. The box calls OnFold by name on
            // this object, so that method must keep its name and parameter.
            UIMessageBox.ShowMessage(string.Empty, StringUtility.Localize(20000211, "当前可以看牌，您确定要弃牌？"), this.gameObject, "OnFold", null);
        }
        else
        {
            SendMessage(GameProtocol.OperType.DROP_CARD, 0);
        }
    }

    public void OnFold(UIMessageBox.Message msg)
    {
        if (msg.result == UIMessageBox.eResult.ok)
        {
            SendMessage(GameProtocol.OperType.DROP_CARD, 0);
        }
    }

    public virtual void OnClickBtnRaise()
    {
        if (isBtnAddIsAllIn == true)
        {
            SendMessage(GameProtocol.OperType.ALL_IN, AvatarUtility.GetPlayerRemainingChips(Singleton<RoomMgr>.Instance.CurrentRoomid));
        }
        else
        {
            goAddGold.SetActive(true);
            UpdateSliderCount();
            CountRasieNum(sdSelectRaiseNum.value);
            UpdateRaiseNumLabel();
        }
    }

    public void OnAddRaiseValueChange()
    {
        float val = sdSelectRaiseNum.value;
        CountRasieNum(val);
        UpdateRaiseNumLabel();
        if (mAddRaiseNum >= AvatarUtility.GetPlayerRemainingChips(Singleton<RoomMgr>.Instance.CurrentRoomid))
        {
            // DateTime ticks are 100 ns, so 3000000 is 0.3 s. The slider sound plays at most that
            // often, while reaching all-in always plays and restarts the wait.
            s_nLastPlaySound = System.DateTime.Now.Ticks;
            PubAudioPlayer.SoundPlay("r_allin", PubAudioPlayer.ePubAudioType.pub);
        }
        else if (System.DateTime.Now.Ticks > s_nLastPlaySound + 3000000)
        {
            s_nLastPlaySound = System.DateTime.Now.Ticks;
            PubAudioPlayer.SoundPlay("r_set", PubAudioPlayer.ePubAudioType.pub);
        }
    }

    public void OnClickSureAddRaise()
    {
        // mAddRaiseNum is a raise-to total, but the request carries only the chips added now. With
        // 40 already in and a raise to 200, it sends 160. Reaching remaining plus committed is
        // sent as ALL_IN.
        int AddNum = AvatarUtility.GetCurrentAddRaiseNum(Singleton<RoomMgr>.Instance.CurrentRoomid);
        if (mAddRaiseNum >= AvatarUtility.GetPlayerRemainingChips(Singleton<RoomMgr>.Instance.CurrentRoomid) + AddNum)
        {
            SendMessage(GameProtocol.OperType.ALL_IN, mAddRaiseNum - AddNum);
        }
        else
        {
            SendMessage(GameProtocol.OperType.ADD_NOTE, mAddRaiseNum - AddNum);
        }
    }

    public void OnClickBtn1()
    {
        if (isSomeOneAddRaise == false)
            mAddRaiseNum = 2 * Singleton<RoomMgr>.Instance.GetRoomBigBlind();
        else
            mAddRaiseNum = mHalfPot;

        lbAddRaiseNum.text = StringUtility.ToCurrency(mAddRaiseNum);
        OnClickSureAddRaise();
    }

    public void OnClickBtn2()
    {
        if (isSomeOneAddRaise == false)
            mAddRaiseNum = 3 * Singleton<RoomMgr>.Instance.GetRoomBigBlind();
        else
            mAddRaiseNum = m3fenzhi2pot;

        lbAddRaiseNum.text = StringUtility.ToCurrency(mAddRaiseNum);
        OnClickSureAddRaise();
    }

    public void OnClickBtn3()
    {
        if (isSomeOneAddRaise == false)
            mAddRaiseNum = 4 * Singleton<RoomMgr>.Instance.GetRoomBigBlind();
        else
            mAddRaiseNum = myibeiPot;

        lbAddRaiseNum.text = StringUtility.ToCurrency(mAddRaiseNum);
        OnClickSureAddRaise();
    }

    public void OnCloseAddGold()
    {
        goAddGold.SetActive(false);
    }

    public void OnCheckBtn()
    {
        // The first toggle that is set wins. The stored index 1–3 is what ShowCheckGroup restores
        // from.
        if (tgAduoLook.value == true)
        {
            Singleton<RoomMgr>.Instance.m_OperIdx = 1;
            Singleton<RoomMgr>.Instance.m_OperType = Oper1;
            Singleton<RoomMgr>.Instance.m_AudoAddNum = 0;
        }
        else if (tgAduoCheckSome.value == true)
        {
            Singleton<RoomMgr>.Instance.m_OperIdx = 2;
            Singleton<RoomMgr>.Instance.m_OperType = Oper2;
            Singleton<RoomMgr>.Instance.m_AudoAddNum = CurrentCheckNum;
        }
        else if (tgAduoCheckAny.value == true)
        {
            Singleton<RoomMgr>.Instance.m_OperIdx = 3;
            Singleton<RoomMgr>.Instance.m_OperType = Oper3;
            Singleton<RoomMgr>.Instance.m_AudoAddNum = CurrentCheckNum;
        }
        else
        {
            Singleton<RoomMgr>.Instance.m_OperIdx = 0;
            Singleton<RoomMgr>.Instance.m_OperType = CfgDef.AduoOper.NONE;
            Singleton<RoomMgr>.Instance.m_AudoAddNum = 0;
        }
    }

    /// <summary>
    /// 更新滑动条
    /// </summary>
    public void UpdateSliderCount()
    {
        // count is the span of raise-to totals, from the minimum raise up to all of the player's
        // chips.
        mMinAddRaiseNum = AvatarUtility.GetPlayerMinRaiseNum(Singleton<RoomMgr>.Instance.CurrentRoomid);
        int smallBlind = Singleton<RoomMgr>.Instance.GetSmallBlind();
        int count = Singleton<RoomMgr>.Instance.mMainRoleInfoInRoom.jetton - mMinAddRaiseNum + AvatarUtility.GetCurrentAddRaiseNum(Singleton<RoomMgr>.Instance.CurrentRoomid);

        mTotalAddRaiseNum = Singleton<RoomMgr>.Instance.mMainRoleInfoInRoom.jetton;

        // Positions cover each small-blind value from 0 to count: count 100 with small blind 20
        // gives 6. A partial last unit rounds up. The result is kept between 2 and 401.
        int step = count % smallBlind;
        if (step == 0)
        {
            step = count / smallBlind + 1;
        }
        else
        {
            double f = (double)count / (double)smallBlind;
            step = (int)Math.Ceiling(f);
        }
        if (step == 1)
        {
            step++;
        }

        if (step > 401)
        {
            step = 401;
            tempstep = count * 1f / 400f;
        }
        else
        {
            tempstep = 0;
        }

        sdSelectRaiseNum.numberOfSteps = step;
        sdSelectRaiseNum.value = 0;
    }

    public void CountRasieNum(float val, bool bScreenV = false)
    {
        // 统计最低最高加注金额
        int smallBlind = Singleton<RoomMgr>.Instance.GetSmallBlind();
        int currentAdd = AvatarUtility.GetCurrentAddRaiseNum(Singleton<RoomMgr>.Instance.CurrentRoomid);
        int maxRaise = AvatarUtility.GetPlayerRemainingChips(Singleton<RoomMgr>.Instance.CurrentRoomid);
        int maxraiseto = myibeiPot;                                                     //加注（到）顶部限制
        int ALLIn = maxRaise + currentAdd;          //主角下注总筹码

        // In limit games the raise-to is capped at the one-pot preset. myibeiPot is set by
        // InitFastBtnsInfo, which always takes the pot branch when isLimitRaise is set.
        if (isLimitRaise && maxraiseto <= ALLIn)
            ALLIn = maxraiseto;

        int minRaise = mMinAddRaiseNum;

        // nTotalSteps is the raise range in small blinds, rounded up. Min 100, ALLIn 1050 and
        // small blind 20 give 950 / 20 = 47.5, so 48. The small blind must be above zero, since
        // every step below divides by it.
        int nTotalSteps = (ALLIn - minRaise) / smallBlind;
        if ((ALLIn - minRaise) % smallBlind > 0) ++nTotalSteps;

        // 确定增长单位
        int nScaleIdx = 0;
        // SCALE_START_NUM[i] is where band i starts, in small blinds. Each band is ten slider
        // steps of SCALE_TIMES[i] small blinds: 0 + 10×1 = 10, 10 + 10×2 = 30, 30 + 10×5 = 80, and
        // so on. The highest band the range enters is picked, so the two arrays must stay the same
        // length and consistent with each other.
        for (int i = SCALE_START_NUM.Length - 1; i >= 0; --i)
        {
            if (nTotalSteps > SCALE_START_NUM[i])
            {
                nScaleIdx = i;
                break;
            }
        }
        // For the example, 48 falls in band 2 (starts at 30, unit 5). That gives nStartStep = (48
        // − 30) / 5 = 3 whole steps, with 3 small blinds left over.
        int nScale = SCALE_TIMES[nScaleIdx];
        // 确定最小加注金额
        int nStartStep = (nTotalSteps - SCALE_START_NUM[nScaleIdx]) / nScale;
        int nFirstScale = 0;

        // 由于最多10级步进，需保证10级步进能遍历剩余全部金额，对部分数据进行修正
        if (nStartStep > 10)
        {
            // Only the open-ended last band (from 880) can need more than ten steps. Its unit is
            // widened to ceil(rest / 10) so that ten steps still reach the top.
            nScale = (nTotalSteps - SCALE_START_NUM[nScaleIdx]) / 10;
            if ((nTotalSteps - SCALE_START_NUM[nScaleIdx]) % 10 != 0)
            {
                ++nScale;
            }

            nStartStep = (nTotalSteps - SCALE_START_NUM[nScaleIdx]) / nScale;
        }
        else
        {
            // The leftover small blinds don't fill a whole unit. They get one extra slider
            // position so the top can reach ALLIn.
            nFirstScale = (nTotalSteps - SCALE_START_NUM[nScaleIdx]) % nScale;
        }
        // There are ten positions per band below the current one, plus the steps inside it. In the
        // example that is 2×10 + 3, plus 1 for the leftover, giving 24.
        int nMaxStartStep = nScaleIdx * 10 + nStartStep;

        // The vertical control reserves position 0 for "no raise", so every position shifts up by
        // one.
        if (bScreenV) nMaxStartStep++;

        if (nFirstScale > 0) ++nMaxStartStep;

        // 确定步进
        int nStep = (int)(nMaxStartStep * val);


        // The last position maps straight to ALLIn, so all-in stays reachable whatever the band
        // rounding.
        if (nStep <= 0)
        {
            if (bScreenV)
            {
                // Zero means no raise. OnReleaseBtnRaise in PlayerAddRaiseV sends nothing for it.
                mAddRaiseNum = 0;
            }
            else
            {
                mAddRaiseNum = minRaise;
            }
            return;
        }
        else if (nStep >= nMaxStartStep)
        {
            mAddRaiseNum = ALLIn;
            return;
        }

        if (bScreenV) nStep--;

        // 加注数量对应
        int nCurStep = Math.Min(nStep / 10, SCALE_START_NUM.Length - 1);
        // Find the band of this step and the amount at its start. For nStep 12: band 1 starts at
        // 10 small blinds and adds (12 % 10) × 2, giving min + 14 small blinds.
        int nCurStart = SCALE_START_NUM[nCurStep] * smallBlind;
        int nCurAdd = (nStep % 10) * SCALE_TIMES[nCurStep] * smallBlind;
        // Past band 5 the step index can run beyond ten in the band, so the widened unit is used
        // instead of nStep % 10.
        if (nCurStep >= 6) nCurAdd = (nStep - 60) * nScale * smallBlind;
        mAddRaiseNum = minRaise + nCurStart + nCurAdd;

        // Amounts over 10000 are cut down to whole thousands, and over 1000 to whole hundreds:
        // 12345 becomes 12000, 2345 becomes 2300. Cutting down can drop below the minimum, hence
        // the clamp at the end. ALLIn returned above is never cut.
        int hightmd = mAddRaiseNum; //统计最高加注数量（实际加注到的金额）

        int temp = hightmd;

        //except 大数计算问题
        if (hightmd > 10000)
        {
            temp = (mAddRaiseNum / 10000) * 10000;
            hightmd = (mAddRaiseNum - temp) / 1000 * 1000;
            mAddRaiseNum = temp + hightmd;
        }
        else if (hightmd > 1000)
        {
            temp = (mAddRaiseNum / 1000) * 1000;
            hightmd = (mAddRaiseNum - temp) / 100 * 100;
            mAddRaiseNum = temp + hightmd;
        }

        if (mAddRaiseNum < mMinAddRaiseNum)
        {
            mAddRaiseNum = mMinAddRaiseNum;
        }
    }

    public virtual void UpdateRaiseNumLabel()
    {
        int currentAdd = AvatarUtility.GetCurrentAddRaiseNum(Singleton<RoomMgr>.Instance.CurrentRoomid);
        lbAddRaiseNum.text = StringUtility.ToCurrency(mAddRaiseNum);
        if (mAddRaiseNum >= AvatarUtility.GetPlayerRemainingChips(Singleton<RoomMgr>.Instance.CurrentRoomid) + currentAdd)
        {
            lbAddTo.text = StringUtility.Localize(20000028, "All-in"); ;
            spAddTo.spriteName = "ui_game_button_b";
        }
        else
        {
            lbAddTo.text = StringUtility.Localize(10000060, "加注到");
            spAddTo.spriteName = "ui_game_button_d";
        }
    }

    /// <summary>
    /// This shares its name with Component.SendMessage but takes an OperType first, so these calls
    /// resolve to this overload.
    /// </summary>
    protected void SendMessage(GameProtocol.OperType mOper, int Num)
    {
        GameProtocol.OperGame_Req req = new GameProtocol.OperGame_Req();
        req.type = mOper;
        req.num = Num;
        UIWaitBlock.ShowUI(StringUtility.Localize(20000037, "同步操作中..."), 8f, true, false, true);
        NetUtility.Send<GameProtocol.OperGame_Req>(req, Singleton<RoomMgr>.Instance.CurrentRoomid, 1, string.Empty);
    }
}
