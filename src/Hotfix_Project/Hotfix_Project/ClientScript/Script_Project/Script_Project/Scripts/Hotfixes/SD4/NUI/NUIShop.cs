using UnityEngine;
using System;
using System.Collections.Generic;
using GameProtocol;

/// <summary>
/// Main-menu shop form. It builds one row per visible store config entry and reports the server's
/// purchase result.
/// </summary>
public class UIShop : UIForm
{

    //商店
    public GameObject uiShopItemList;   //父物体
    public UIGrid uiGrid;
    public GameObject uiShopItem;       //子物体
    public GameObject NoneInfo;

    public UILabel lb_Money;
    public UILabel lb_Jewel;
    public UILabel lb_VIPTag;
    public UISprite ls_VIPIcon;

    private void Update()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
               btnBack();
            }
        }

        // 手势物理返回
        UISystem mSystem = GameObject.FindObjectOfType<UISystem>();
        // isGesture is a one-shot flag. It is cleared before closing, so one gesture triggers
        // btnBack only once.
        if (mSystem && mSystem.isGesture)
        {
            mSystem.isGesture = false;
            btnBack();
        }
    }

    public void Start()
	{
        // 设置UI
        if(uiShopItem == null)
        {
            return;
        }

		int i = 0;
		uiShopItem.SetActive(false);
		// Type 2 entries are skipped while the vip switch is off. Entries with status 50 are never
		// listed. i counts only the rows actually created.
		foreach (KeyValuePair<int, CfgDef.CFG_Shop> kvp in ConfStore.Instance.GetShopConf())
		{
			// 判断是否开关控制条件
			if (kvp.Value.m_Type == 2)
			{
				bool bShow = ClientSwitchUtility.GetSwitch(GameProtocol.ClientSwitchType.vip);
				if (bShow == false)
				{
					// 关闭继续
					continue;
				}
			}

			//隐藏状态为50时
			if(kvp.Value.m_status != 50)
			{
                GameObject uiChild = GameObject.Instantiate(uiShopItem) as GameObject;
                // The zero-padded index, e.g. "0003", gives each clone a name that sorts in
                // creation order as text, up to 9999 rows.
                uiChild.name = string.Format("{0:D4}", i) + uiChild.name;
                uiChild.transform.parent = uiShopItemList.transform;
                uiChild.transform.localPosition = Vector3.zero;
                uiChild.transform.localRotation = Quaternion.identity;
                uiChild.transform.localScale = Vector3.one;
                uiChild.SetActive(true);

                // 设置道具
                UIShop_Member m = uiChild.GetComponent<UIShop_Member>();
                m.m_ID = kvp.Value.m_ID;
                m.init(false);
                i++;
			}

		}


        ////获取UIAnim脚本
        GameObject obj = GameObject.Find("GameFramework");
        UIAnim uia = obj.GetComponent<UIAnim>();
        ////更新空项消息
        uia.UpdateNoneObj(i, uiGrid, NoneInfo, 0);
        // Runs after every child is parented, so the grid lays out the full set once.
        uiGrid.Reposition();

    }

	/// <summary>
	/// 显示之前设置UI信息
	/// </summary>
	protected override void _OnShow()
	{
		base._OnShow();
		lb_Money.text = AvatarUtility.GetPlayerGold().ToString();
		lb_Jewel.text = AvatarUtility.GetPlayerJewel().ToString();

        bool bShow = ClientSwitchUtility.GetSwitch(GameProtocol.ClientSwitchType.vip);
        if (bShow)
        {
            DateTime timeDate = ServerTime.Instance.GetDateTimeByTime32(AvatarUtility.GetPlayerVip_Data());
            // The date line is localized. The VIP label appends it only when PlayerVipChange() is
            // greater than 1.
            string timeStr = " " + string.Format(StringUtility.Localize(20000278, "有效期至：{0:yyyy/MM/dd}"), timeDate);
            string lvStr = string.Empty;
            CfgDef.CFG_Shop cfgShop = ConfStore.Instance.GetShopItem(AvatarUtility.GetPlayerVip());
            // If no shop entry matches the current VIP level, the label keeps an empty level name.
            if (cfgShop != null) lvStr = cfgShop.m_Name;
            lb_VIPTag.text = lvStr + (AvatarUtility.PlayerVipChange() > 1 ? timeStr : string.Empty);
            ls_VIPIcon.spriteName = ConfVipCardPic.Instance.GetVipCardPic(AvatarUtility.GetPlayerVip());
            lb_VIPTag.gameObject.SetActive(true);
            ls_VIPIcon.gameObject.SetActive(true);
        }
        else
        {
            lb_VIPTag.gameObject.SetActive(false);
            ls_VIPIcon.gameObject.SetActive(false);
        }
    }

	protected override void _OnHide()
	{
		base._OnHide();
	}

	public override void OnClose()
	{
		// Both fields are set before base.OnClose, so the close uses them: it slides out to the
		// right and destroys the form.
		mDirection = UIForm.ShowHideDirection.right_out;
		isDestroy = true;

		base.OnClose();
	}

    public void btnRecharge()
    {
        bool bOpen = ClientSwitchUtility.GetSwitch(GameProtocol.ClientSwitchType.recharge);
        if (!bOpen)
        {
            UIMessageBox.ShowMessageOk(string.Empty, StringUtility.Localize(20000279, "充值正在维护中，请稍后..."));
            return;
        }

        UIFormManager.OpenForm<UICharge>(UILayerType.LATER_UP, UIForm.ShowHideDirection.right_in, UIForm.ShowHideDirection.none);
    }

    public void btnBack()
    {
        // Back is ignored while a message box or the purchase wait block is showing, so the shop
        // cannot close under a pending dialog.
        if (UIFormManager.IsActive<UIMessageBox>() || UIWaitBlock.IsShowed())
        {
            return;
        }

        OnClose();
    }

    public void UpdateMoney()
    {
        lb_Money.text = AvatarUtility.GetPlayerGold().ToString();
    }

    /// <summary>
    /// 购买提示
    /// </summary>
    public void ConfirmSave(StoreBuyGoods_Res res, int type)
    {
        // Code 0 is success, 402000 to 402002 have their own messages, and any other code gets the
        // generic failure text.
        switch (res.code)
        {
            case 0:
                RoleTreasure mRoleTreasure = PlayerMain.Instance.MainRole.roletreasure;
                lb_Money.text = AvatarUtility.GetPlayerGold().ToString();
                lb_Jewel.text = AvatarUtility.GetPlayerJewel().ToString();

                // Only type 2 purchases change VIP state. The response's vip and vip_date are
                // stored first so the label and icon show the new level.
                if (type == 2)
                {
                    mRoleTreasure.vip = res.vip;
                    mRoleTreasure.vip_date = res.vip_date;
                    DateTime timeDate = ServerTime.Instance.GetDateTimeByTime32(AvatarUtility.GetPlayerVip_Data());
                    string timeStr = " " + string.Format(StringUtility.Localize(20000278, "有效期至：{0:yyyy/MM/dd}"), timeDate);
                    string lvStr = string.Empty;
                    CfgDef.CFG_Shop cfgShop = ConfStore.Instance.GetShopItem(mRoleTreasure.vip);
                    if (cfgShop != null)
                        lvStr = cfgShop.m_Name;
                    lb_VIPTag.text = lvStr + (AvatarUtility.PlayerVipChange() > 1 ? timeStr : string.Empty);
                    ls_VIPIcon.spriteName = ConfVipCardPic.Instance.GetVipCardPic(mRoleTreasure.vip);
                }

                string szType = string.Empty;
                CfgDef.CFG_Shop cfgShopChange = ConfStore.Instance.GetShopItem(res.goods_id);
                if (cfgShopChange != null)
                    szType = cfgShopChange.m_Name;

                UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"), szType + StringUtility.Localize(30000006, "购买成功！"));
                break;
            case 402000:// 钻石不够
                UIMessageBox.ShowMessage(StringUtility.Localize(20000020, "提示"), StringUtility.Localize(30000003, "购买失败\n钻石不够，是否前往购买钻石？"),
                    this.gameObject, "OnBuyJewel", null);
                break;
            case 402001:// 没有找到商品
                UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"), StringUtility.Localize(30000004, "购买失败\n没有找到指定商品。"));
                break;
            case 402002:// 会员等级高于
                UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"), StringUtility.Localize(30000005, "购买失败\n目前会员等级高于欲购买的会员等级，无法购买。"));
                break;
            default:
                UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"), StringUtility.Localize(30000001, "购买失败"));
                break;
        }

    }

    public void OnBuyJewel(UIMessageBox.Message msg)
    {
		// Only OK opens recharge; any other result just dismisses the box.
		if (msg.result == UIMessageBox.eResult.ok)
		{
            btnRecharge();
		}
    }
}
