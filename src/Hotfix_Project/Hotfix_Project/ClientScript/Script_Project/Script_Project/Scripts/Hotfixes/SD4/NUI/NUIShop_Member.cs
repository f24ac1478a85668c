using UnityEngine;
using GameProtocol;

/// <summary>
/// One row in either shop list. m_ID must be set before init, because every field is read from the
/// shop config by that id.
/// </summary>
public class UIShop_Member : MonoBehaviour
{

	// 商品ID
	public int m_ID;
	public UILabel ul_Name;
	public UILabel ul_Talk;
	public UILabel ul_Num;
    public UISprite us_ICON;
    public void init(bool bInGame = false)
    {
		ul_Name.text = ConfStore.Instance.GetShopItem(m_ID).m_Name;
		ul_Talk.text = ConfStore.Instance.GetShopItem(m_ID).m_Brief;
		ul_Num.text = ConfStore.Instance.GetShopItem(m_ID).m_Cost.ToString();
        us_ICON.spriteName = ConfStore.Instance.GetShopItem(m_ID).m_Icon;


        if (!bInGame)
            return;

        // 需要内购设置界面
        // 判断是否需要调整位置
        float fMaxHeight = ul_Name.height + ul_Talk.height;
        // Text block height is the two printed heights plus a 2-pixel gap, capped at the labels'
        // combined height. Example: printed 20 and 30 give 52, so the name sits at 26 and the
        // brief at 26-20-2=4.
        float fNowHeight = ul_Talk.printedSize.y + ul_Name.printedSize.y + 2;
        if (fNowHeight > fMaxHeight)
            fNowHeight = fMaxHeight;

        ul_Name.transform.localPosition = new Vector3(ul_Name.transform.localPosition.x, fNowHeight / 2, ul_Name.transform.localPosition.z);
        ul_Talk.transform.localPosition = new Vector3(ul_Talk.transform.localPosition.x, fNowHeight / 2 - ul_Name.printedSize.y - 2, ul_Talk.transform.localPosition.z);

    }


    /// <summary>
    /// 购买
    /// </summary>
    public void btnShopItem()
	{

		// Type 1 entries get a plain confirm. Every other type shows a duration.
		if (ConfStore.Instance.GetShopItem(m_ID).m_Type == 1)
		{
			UIMessageBox.ShowMessage(StringUtility.Localize(20000020, "提示"), string.Format(StringUtility.Localize(30030102, "您即将购买 {0}"), ConfStore.Instance.GetShopItem(m_ID).m_Name),
				this.gameObject, "OnBuy", null);
		}
		else
		{
			// When PlayerVipChange() is 1, only the card's own days are shown. Otherwise the
			// remaining days are added.
			if(AvatarUtility.PlayerVipChange() == 1)
			UIMessageBox.ShowMessage(StringUtility.Localize(20000020, "提示"), string.Format(StringUtility.Localize(30030093, "您即将购买 {0}\n有效期{1}天"), 
                ConfStore.Instance.GetShopItem(m_ID).m_Name, ConfStore.Instance.GetShopItem(m_ID).m_Time),
					this.gameObject, "OnBuy", null);
			else
			{
				System.DateTime mVipEndTime = ServerTime.Instance.GetDateTimeByTime32(AvatarUtility.GetPlayerVip_Data());
				System.DateTime mNow = ServerTime.Instance.GetDateTimeByTime32(ServerTime.Instance.CurServerTime);
				System.TimeSpan mSpanr = mVipEndTime.Subtract(mNow);
				// Days truncates partial days, and the +1 counts the current one. Example: 2.5
				// days left shows 3, and a 30-day card then shows 33.
				int nDays = mSpanr.Days;
				UIMessageBox.ShowMessage(StringUtility.Localize(20000020, "提示"), string.Format(StringUtility.Localize(40010009, "您即将购买 {0}\n有效期共计{1}天\n（当前会员等级剩余天数{2}天）"),
					ConfStore.Instance.GetShopItem(m_ID).m_Name, ConfStore.Instance.GetShopItem(m_ID).m_Time + nDays + 1, nDays + 1),
						this.gameObject, "OnBuy", null);
			}
		}
	}


    public void OnBuy(UIMessageBox.Message msg)
    {
		if (msg.result == UIMessageBox.eResult.ok)
		{
			// The jewel check only decides which prompt to show. The server still answers with a
			// result code.
			if (AvatarUtility.GetPlayerJewel() >= ConfStore.Instance.GetShopItem(m_ID).m_Cost)
			{
				StoreBuyGoods_Req req = new StoreBuyGoods_Req();
				req.goods_id = m_ID;
				NetUtility.Send<StoreBuyGoods_Req>(req, -1, 2);
				// The wait block lasts up to 15 seconds. The main-menu shop ignores Back while it
				// shows.
				UIWaitBlock.ShowUI(StringUtility.Localize(20000205, "购买中..."), 15.0f, false, false, true);
            }
            else
            {
                // Inside a room, OK switches the in-game shop to its recharge page. Outside a
                // room, it opens the recharge form.
                if (RoomMgr.Instance.CurrentRoomid != -1)
                {
                    UIMessageBox.ShowMessage(StringUtility.Localize(20000020, "提示"), StringUtility.Localize(30000003, "购买失败\n钻石不够，是否前往购买钻石？"),
                        this.gameObject, "OnBuyJewelInGame", null);
                }
                else
                {
                    UIMessageBox.ShowMessage(StringUtility.Localize(20000020, "提示"), StringUtility.Localize(30000003, "购买失败\n钻石不够，是否前往购买钻石？"),
                        this.gameObject, "OnBuyJewel", null);
                }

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

    public void OnBuyJewelInGame(UIMessageBox.Message msg)
    {
        if (msg.result == UIMessageBox.eResult.ok)
        {
            // 切换到充值界面
            UIShopInGame uiForm = UIFormManager.GetForm<UIShopInGame>();
            if (uiForm)
            {
                uiForm.OnClickChange();
            }
        }
    }

    public void btnRecharge()
    {
        bool bOpen = ClientSwitchUtility.GetSwitch(GameProtocol.ClientSwitchType.recharge);
        if(!bOpen)
        {
            UIMessageBox.ShowMessageOk(string.Empty, StringUtility.Localize(20000279, "充值正在维护中，请稍后..."));
            return;
        }

        UIFormManager.OpenForm<UICharge>(UILayerType.LATER_UP, UIForm.ShowHideDirection.right_in, UIForm.ShowHideDirection.none);
    }
}
