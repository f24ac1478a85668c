using UnityEngine;
/// <summary>
/// Variant where raising is a press-and-drag on the raise button instead of the slider panel.
/// </summary>
public class PlayerAddRaiseV : BasePlayerControl
{
    public UILabel lbRaiseNum;
    public UISprite spRaiseNum;
    public UILabel lbFast1Num;
    public UILabel lbFast2Num;
    public UILabel lbFast3Num;

    private bool m_bPressed = false;
    private float m_fStartPosY = 0.0f;
    private float m_fSize = 0.0f;
    private float m_fSliderHeight = 1;

    public void ShowFastBtn(bool b)
    {
        goFast1.SetActive(b);
        goFast2.SetActive(b);
        goFast3.SetActive(b);
    }

    /// <summary>
    /// Runs the base setup, then replaces the call label with the newline variants. It also mirrors
    /// preset amounts and enabled state into the extra labels and resets the drag state.
    /// </summary>
    public void ShowCtrlGroup(bool isLimitRaise)
    {
        bool fastBtn = true;
        ShowCtrlGroup(out fastBtn, isLimitRaise, false);
        int needPay = Singleton<RoomMgr>.Instance.m_HeightBlind - AvatarUtility.GetCurrentAddRaiseNum(Singleton<RoomMgr>.Instance.CurrentRoomid); //主角扣除下注数量，剩余需要支付的筹码
        if (needPay <= 0)
        {
            lbCheckOrCall.text = StringUtility.Localize(21000026, "看牌\n");
        }
        else
        {
            int remaining = AvatarUtility.GetPlayerRemainingChips(Singleton<RoomMgr>.Instance.CurrentRoomid) - Singleton<RoomMgr>.Instance.m_HeightBlind + AvatarUtility.GetCurrentAddRaiseNum(Singleton<RoomMgr>.Instance.CurrentRoomid);
            if (remaining > 0)
                lbCheckOrCall.text = StringUtility.Localize(21000027, "跟注\n") + StringUtility.ToCurrency(needPay);
            else
                lbCheckOrCall.text = StringUtility.Localize(21000028, "All In\n");
        }

        ShowFastBtn(fastBtn);
        if (isSomeOneAddRaise)             //调整加注逻辑，同行玩家加注界面金额
        {
            lbFast1Num.text = mHalfPot.ToString();
            lbFast2Num.text = m3fenzhi2pot.ToString();
            lbFast3Num.text = myibeiPot.ToString();
        }
        else
        {
            int roomBigBlind = Singleton<RoomMgr>.Instance.GetRoomBigBlind();		// 大盲
            int pot = roomBigBlind * 2;
            lbFast1Num.text = pot.ToString();
            pot = roomBigBlind * 3;
            lbFast2Num.text = pot.ToString();
            pot = roomBigBlind * 4;
            lbFast3Num.text = pot.ToString();
        }

        Color c = new Color(1f, 1f, 1f, 0.5f);
        if (btn1.isEnabled)
            lbFast1Num.color = Color.white;
        else
            lbFast1Num.color = c;
        if (btn2.isEnabled)
            lbFast2Num.color = Color.white;
        else
            lbFast2Num.color = c;
        if (btn3.isEnabled)
            lbFast3Num.color = Color.white;
        else
            lbFast3Num.color = c;

        this.m_bPressed = false;
        this.m_fSize = 0;
    }

    public override void ShowCheckGroup()
    {
        base.ShowCheckGroup();
        ShowFastBtn(false);
        goAduoCheckAny.gameObject.SetActive(false);
    }

    void Update()
    {
        if (goAddGold.activeInHierarchy)
        {
            if (m_bPressed)
            {
                // Dragging up by a quarter of the screen height from the press point maps to 0..1.
                // Downward movement is clamped to 0, and Screen.height / 4 is integer division.
                m_fSliderHeight = Screen.height / 4;
                m_fSize = Input.mousePosition.y - m_fStartPosY;

                if (m_fSize < 0)
                {
                    m_fSize = 0;
                }

                float f = m_fSize / m_fSliderHeight;
                if (f > 1) f = 1;
                sdSelectRaiseNum.value = f;
                // Passing true reserves 0 for no raise, so a press without an upward drag sends
                // nothing.
                CountRasieNum(f, true);
                UpdateRaiseNumLabel();
                lbRaiseNum.text = StringUtility.ToCurrency(mAddRaiseNum);
                lbRaiseNum.transform.localPosition = new Vector3(spRaiseNum.transform.localPosition.x, spRaiseNum.transform.localPosition.y, lbRaiseNum.transform.localPosition.z);

                if (f >= 1)
                {
                    lbAddRaiseNum.text = string.Empty;
                    int currentAdd = AvatarUtility.GetCurrentAddRaiseNum(Singleton<RoomMgr>.Instance.CurrentRoomid);
                    if (mAddRaiseNum >= AvatarUtility.GetPlayerRemainingChips(Singleton<RoomMgr>.Instance.CurrentRoomid) + currentAdd)
                    {
                        lbRaiseNum.text = StringUtility.Localize(20000028, "All-in");
                    }
                }
            }
        }

    }

    /// <summary>
    /// Only all-in acts on click. Raises go through press and release.
    /// </summary>
    public override void OnClickBtnRaise()
    {
        if (isBtnAddIsAllIn == true)
        {
            SendMessage(GameProtocol.OperType.ALL_IN, AvatarUtility.GetPlayerRemainingChips(Singleton<RoomMgr>.Instance.CurrentRoomid));
            return;
        }
    }

    public void OnPressBtnRaise()
    {
        if (isBtnAddIsAllIn == true)
        {
            return;
        }
        m_bPressed = true;
        ShowFastBtn(false);
        goAddGold.SetActive(true);
        UpdateSliderCount();
        this.m_fStartPosY = Input.mousePosition.y;
    }

    public void OnReleaseBtnRaise()
    {
        if (isBtnAddIsAllIn == true)
        {
            return;
        }
        m_bPressed = false;
        ShowFastBtn(true);
        goAddGold.SetActive(false);
        // Nothing is sent unless the finger moved up and a non-zero amount was chosen.
        if (m_fSize > 0 && mAddRaiseNum > 0)
            OnClickSureAddRaise();
    }

    public override void UpdateRaiseNumLabel()
    {
        int currentAdd = AvatarUtility.GetCurrentAddRaiseNum(Singleton<RoomMgr>.Instance.CurrentRoomid);
        lbAddRaiseNum.text = StringUtility.ToCurrency(mAddRaiseNum);
        if (mAddRaiseNum >= AvatarUtility.GetPlayerRemainingChips(Singleton<RoomMgr>.Instance.CurrentRoomid) + currentAdd)
        {
            lbAddTo.text = StringUtility.Localize(20000028, "All-in");
            // For all-in the amount label is cleared and lbAddTo shows All-in instead.
            lbAddRaiseNum.text = string.Empty;
        }
        else
        {
            lbAddTo.text = StringUtility.Localize(10000060, "加注到");
        }
    }
}
