using UnityEngine;
using CfgDef;
using GameProtocol;

public class UIClub_StarMember : MonoBehaviour {

    int m_ID;

    public UISprite us_ICON;
    public UILabel ul_Name;
    public UILabel ul_Talk;
    public GameObject goMoney;
    public UILabel ul_Num;
    public GameObject goKeep;
    public GameObject goNo_Open;

    public int Keep;

    /// <summary>
    /// A status of 99 shows the keep and not-open markers and hides the price. Any other status
    /// shows the price. If the config is missing, the labels keep their prefab text.
    /// </summary>
    public void init(int _id, int isKeep)
    {
        m_ID = _id;

        Keep = isKeep;
        

        CFG_Shop ItemLvl = Singleton<ConfStore>.Instance.GetClubLevelItem(m_ID);

        if (ItemLvl != null)
        {
            ul_Name.text = ItemLvl.m_Name;
            ul_Talk.text = ItemLvl.m_Brief;
            ul_Num.text = ItemLvl.m_Cost.ToString();
            us_ICON.spriteName = ItemLvl.m_Icon;
        }

        goKeep.SetActive(isKeep == 99 ? true : false);
        goNo_Open.SetActive(isKeep == 99 ? true : false);
        goMoney.SetActive(isKeep == 99 ? false : true);
        ul_Num.gameObject.SetActive(isKeep == 99 ? false : true);

    }
    public void btnStarItem()
    {
        // Items with status 99 cannot be bought.
        if (Keep == 99)
        {
            return;
        }
        ClubBaseInfo curClub = ClubManager.Instance.GetCurClubInfo(ClubUtility.SelectClubID);

        if (curClub != null)
        {
            CFG_Shop selectClub = Singleton<ConfStore>.Instance.GetClubLevelItem(m_ID);

            CFG_Shop curtClub = Singleton<ConfStore>.Instance.GetClubLevelItem(curClub.club_lvl);

            if (selectClub != null && curtClub != null)
            {
                // When ClubLvlChange returns 1, the item is offered at its own duration with no
                // days carried over.
                if (ClubManager.Instance.ClubLvlChange(curClub.club_lvl) == 1)
                {
                    UIMessageBox.ShowMessage(StringUtility.Localize(20000020, "提示"), string.Format(StringUtility.Localize(30030093, "您正在购买 {0}\n有效期{1}天"), selectClub.m_Name, selectClub.m_Time), gameObject, "OnBuy");
                }
                else if(m_ID < curClub.club_lvl)
                {
                    string tMsgText = string.Format(StringUtility.Localize(30030111, "您已购买{0}\n无法降级购买"), curtClub.m_Name);
                    UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"), tMsgText);
                }
                else
                {
                    float BuyLvl = curtClub.m_Cost;//之前会员的价格

                    float BuyTimeLong = curtClub.m_Time;//之前购买了多久

                    System.DateTime curClubtime = ServerTime.Instance.GetDateTimeByTime32(curClub.expire_date);

                    System.DateTime curtime = ServerTime.Instance.GetDateTimeByTime32(ServerTime.Instance.CurServerTime);

                    System.TimeSpan timespan = curClubtime.Subtract(curtime);


                    // Days truncate toward zero, so a part day that is left counts as nothing.
                    float TimeLong = timespan.Days;//还剩余的时间

                    float MoneyShould = selectClub.m_Cost;//想购买的价格

                    float CanBuy = selectClub.m_Time;//想购买多久

                    // The value of the remaining days at the old daily price, turned into days at
                    // the new daily price, plus one. For example, 300 for 30 days is 10 a day, and
                    // 12 days left is worth 120. At 600 for 30 days (20 a day) that is 6 days,
                    // plus 1 makes 7.
                    float BuyTime = BuyLvl / BuyTimeLong * TimeLong / (MoneyShould / CanBuy) + 1;


                    int ii = (int)BuyTime;


                    // With a 30-day item and 7 carried days the total is 37 and is allowed. A
                    // total of 60 or more is refused.
                    if (selectClub.m_Time + ii >= 60)
                    {
                        string msg = string.Format("俱乐部星级有效期超过60天，请勿过多购买");
                        UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"), msg);
                        return;
                    }

                    UIMessageBox.ShowMessage(StringUtility.Localize(20000020, "提示"), string.Format(StringUtility.Localize(30030080, "您正在购买 {0}\n有效期{1}天\n(之前等级剩余天数折算为{2}天)"), selectClub.m_Name, selectClub.m_Time + ii, ii), gameObject, "OnBuy");
                }

            }

        }
        

    }

    public void OnBuy(UIMessageBox.Message msg)
    {
        if (msg.result == UIMessageBox.eResult.ok)
        {
            // Jewels are checked against the item's cost again when confirming, and the request is
            // only sent if there are enough.
            if (AvatarUtility.GetPlayerJewel() >= Singleton<ConfStore>.Instance.GetClubLevelItem(m_ID).m_Cost)
            {
                StoreBuyGoods_Req reqTmp = new StoreBuyGoods_Req
                {
                    goods_id = (int)m_ID,
                    club_id = (int)ClubUtility.SelectClubID
                };
                NetUtility.Send(reqTmp, NetUtility.EShowWaitBlockType.Default, NetUtility.EIgnoreWaitBlockErrCodeType.NoIgnoreError, string.Empty);
            }
            else
            {
                UIMessageBox.ShowMessage(StringUtility.Localize(20000020, "提示"), StringUtility.Localize(30000003, "购买失败\n钻石不够，是否前往购买钻石？"), this.gameObject, "OnBuyJewel");
            }
        }
    }



    public void OnBuyJewel(UIMessageBox.Message msg)
    {
        if (msg.result == UIMessageBox.eResult.ok)
        {
            btnRecharge();
        }
    }
    //充值按钮
    public void btnRecharge()
    {
        bool isSwitchOK = ClientSwitchUtility.GetSwitch(ClientSwitchType.ClientSwitch_Charge);
        if (!isSwitchOK)
        {
            UIMessageBox.ShowMessageOk(string.Empty, StringUtility.Localize(20000279, "充值正在维护中，请稍后..."));
            return;
        }
        UIFormManager.OpenForm<UICharge>(UILayerType.LATER_UP, UIForm.ShowHideDirection.right_in, UIForm.ShowHideDirection.none, UIAnchorType.CENTER, true);
    }
}
