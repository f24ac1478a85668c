using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using GameProtocol;

/// <summary>
/// In-room shop that holds a store page and a recharge page in one form. It listens to PlayerMain
/// for money changes only while enabled.
/// </summary>
public class UIShopInGame : UIForm, PlayerMain.Listener
{

	public GameObject goShop;
	public GameObject goCharge;
	/// <summary>
	/// True while the recharge page is showing. Back then returns to the store page instead of
	/// closing the form.
	/// </summary>
	bool bChargeUI;

	//商店
	public GameObject uiShopItemList;   //父物体
	public UIGrid uiGrid;
	public GameObject uiShopItem;       //子物体
	public GameObject NoneInfo;
	public UILabel lb_Money;
	public UILabel lb_Jewel;
	public UILabel lb_VIPTag;
	public UISprite ls_VIPIcon;

	//充值
	public GameObject goChangeItem;
	public UIGrid uiGridCharge;
	public GameObject NoneInfoCharge;

	public void Update()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				OnClickBackGround();
			}
		}
	}

	/// <summary>
	/// 输出的时候判断
	/// </summary>
	public void OnClickBackGround()
	{
        // With the recharge page open, Back goes to the store page; with the store page open, it
        // closes the form.
        if (bChargeUI)
            OnClickBackToShop();
        else
            OnClose();
	}

	public void Start()
	{
		// 设置UI
		int i = 0;
		// The template stays inactive so only its clones appear in the list.
		uiShopItem.SetActive(false);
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
			if (kvp.Value.m_status != 50)
			{
				GameObject uiChild = GameObject.Instantiate(uiShopItem) as GameObject;
				uiChild.name = string.Format("{0:D4}", i) + uiChild.name;
				uiChild.transform.parent = uiShopItemList.transform;
				uiChild.transform.localPosition = Vector3.zero;
				uiChild.transform.localRotation = Quaternion.identity;
				uiChild.transform.localScale = Vector3.one;
				uiChild.SetActive(true);

				// 设置道具
				UIShop_Member m = uiChild.GetComponent<UIShop_Member>();
				m.m_ID = kvp.Value.m_ID;
				// true makes each row apply the in-game label layout in init.
				m.init(true);
				i++;
			}

		}

		////获取UIAnim脚本
		GameObject obj = GameObject.Find("GameFramework");
		UIAnim uia = obj.GetComponent<UIAnim>();
		////更新空项消息
		uia.UpdateNoneObj(i, uiGrid, NoneInfo, 0);
		uiGrid.Reposition();


		// 充值
		i = 0;
		goChangeItem.SetActive(false);
		foreach (KeyValuePair<int, CfgDef.CFG_Charge> kvp in ConfCharge.Instance.GetChargeConf())
		{
			GameObject uiChild = GameObject.Instantiate(goChangeItem) as GameObject;
			uiChild.name = string.Format("{0:D4}", i) + uiChild.name;
			uiChild.transform.parent = uiGridCharge.transform;
			uiChild.transform.localPosition = Vector3.zero;
			uiChild.transform.localRotation = Quaternion.identity;
			uiChild.transform.localScale = Vector3.one;
			uiChild.SetActive(true);

			// 设置道具
			UICharge_Member m = uiChild.GetComponent<UICharge_Member>();
			// A clone without UICharge_Member is still parented and shown, just not initialized.
			if (m != null)
			{
				m.m_ID = kvp.Value.m_ID;
				m.init();
                // 内购标记
                m.bInGameShop = true;
			}
			i++;
		}

		////更新空项消息
        uia.UpdateNoneObj(ConfCharge.Instance.GetChargeConf().Count, uiGridCharge, NoneInfoCharge, 0);
        uiGridCharge.Reposition();

		//切换
		bChargeUI = false;
		goShop.SetActive(true);
		goCharge.SetActive(false);
	}

	public void OnEnable()
	{
		// Registration here is paired with removal in OnDisable. OnMoneyChange then fires only
		// while the form is enabled.
		PlayerMain.Instance.AddListener(this);
		lb_Money.text = AvatarUtility.GetPlayerGold().ToString();
		lb_Jewel.text = AvatarUtility.GetPlayerJewel().ToString();

        bool bShow = ClientSwitchUtility.GetSwitch(GameProtocol.ClientSwitchType.vip);
        if (bShow)
        {
            DateTime timeDate = ServerTime.Instance.GetDateTimeByTime32(AvatarUtility.GetPlayerVip_Data());
            // The date here has a full-width space and no localized prefix, unlike the main-menu
            // shop.
            string timeStr = string.Format("　{0:yyyy/MM/dd}", timeDate);
            lb_VIPTag.text = ConfStore.Instance.GetShopItem(AvatarUtility.GetPlayerVip()).m_Name + (AvatarUtility.PlayerVipChange() > 1 ? timeStr : string.Empty);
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

	public void OnDisable()
	{
		PlayerMain.Instance.RemoveListener(this);
	}

    public override void OnClose()
    {
        base.OnClose();
    }

    /// <summary>
    /// 购买提示
    /// </summary>
    public void ConfirmSave(StoreBuyGoods_Res res, int type)
    {
        switch (res.code)
        {
            case 0:
                RoleTreasure mRoleTreasure = PlayerMain.Instance.MainRole.roletreasure;
                lb_Money.text = AvatarUtility.GetPlayerGold().ToString();
                lb_Jewel.text = AvatarUtility.GetPlayerJewel().ToString();
                if (type == 2)
                {
                    mRoleTreasure.vip = res.vip;
                    mRoleTreasure.vip_date = res.vip_date;
                    DateTime timeDate = ServerTime.Instance.GetDateTimeByTime32(AvatarUtility.GetPlayerVip_Data());
                    string timeStr = string.Format("　{0:yyyy/MM/dd}", timeDate);
                    lb_VIPTag.text = ConfStore.Instance.GetShopItem(mRoleTreasure.vip).m_Name + (AvatarUtility.PlayerVipChange() > 1 ? timeStr : string.Empty);
                    ls_VIPIcon.spriteName = ConfVipCardPic.Instance.GetVipCardPic(mRoleTreasure.vip);
                }
                // Success shows a HUD message rather than a modal box, then refreshes the game
                // form's gold display if that form exists.
                HUDInfo.ShowErrorMsg(StringUtility.Localize(30000006, "购买成功！"));

                UIGame uiForm = UIFormManager.GetForm<UIGame>();
                if (uiForm)
                {
                    uiForm.OnUpdateSelfGoldChange();
                }
                break;
            // In a room the shortfall message only informs. It offers no jump to recharge, unlike
            // the main-menu shop.
            case 402000:
                UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"), StringUtility.Localize(30000010, "钻石不足\n您可以退出牌局前往商城购买钻石。"));
                break;
            case 402001:
                UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"), StringUtility.Localize(30000004, "购买失败，没有找到指定商品。"));
                break;
            case 402002:
                UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"), StringUtility.Localize(30000005, "购买失败，目前会员等级高于欲购买的会员等级，无法购买。"));
                break;
            default:
                UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"), StringUtility.Localize(30000001, "购买失败"));
                break;
        }

    }

    /// <summary>
    /// 点击切换到充值界面
    /// </summary>
    public void OnClickChange()
    {
        bChargeUI = true;
        goShop.SetActive(false);
        goCharge.SetActive(true);
    }

    /// <summary>
    /// 点击切换到商店界面
    /// </summary>
    public void OnClickBackToShop()
    {
        bChargeUI = false;
        goShop.SetActive(true);
        goCharge.SetActive(false);
    }

    /// <summary>
    /// PlayerMain 接口
    /// </summary>
    /// <param name="iSmallBuy"></param>
    public void OnGetRoomOption(int iSmallBuy)
    {
    }

    /// <summary>
    /// PlayerMain 接口
    /// </summary>
    public void OnTaskChange()
    {
    }

    /// <summary>
    /// PlayerMain 接口
    /// </summary>
    public void OnMoneyChange()
    {
        lb_Money.text = AvatarUtility.GetPlayerGold().ToString();
        lb_Jewel.text = AvatarUtility.GetPlayerJewel().ToString();
    }
}
