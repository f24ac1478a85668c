using System;
using System.Collections.Generic;
using CfgDef;
using GameProtocol;
using UnityEngine;

/// <summary>
/// Recharge list form. It listens to PlayerMain so the diamond balance refreshes on money changes.
/// </summary>
public class UICharge : UIForm , PlayerMain.Listener
{
    public GameObject uiChargeItemList = null;  //列表
    public GameObject uiChargeItem = null;
    public GameObject NoneItem = null;
    public UIGrid ChargeGrid=null;
    public UILabel lbDiamondMine;

    void Update()
    {
        if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
        {
            btnBack();
        }
        UISystem sys = FindObjectOfType(typeof(UISystem)) as UISystem;
        if (sys)
        {
            if (sys.isGesture)
            {
                sys.isGesture = false;
                btnBack();
            }
        }
    }

    // Use this for initialization
    public void Start()
    {
        // Without both templates assigned, no items are built and the grid is not repositioned.
        if (uiChargeItem == null || uiChargeItemList == null)
        {
            return;
        }
        int iIndex = 0;

        uiChargeItem.SetActive(false);

        var temp = Singleton<ConfCharge>.Instance.GetChargeConf();

        foreach (KeyValuePair<int,CFG_Charge> cfg_chargevalue in temp)
        {
            var iTemp = (GameObject)Instantiate(uiChargeItem);
            // The index prefix makes names sort in the dictionary's enumeration order.
            iTemp.name = string.Format("{0:D4}", iIndex) + iTemp.name;
            iTemp.transform.parent = uiChargeItemList.transform;
            iTemp.transform.localPosition = Vector3.zero;
            iTemp.transform.localRotation = Quaternion.identity;
            iTemp.transform.localScale = Vector3.one;
            iTemp.SetActive(true);
            var ChargeMember = iTemp.GetComponent<UICharge_Member>();
            if (ChargeMember != null)
            {
                ChargeMember.m_ID = cfg_chargevalue.Value.m_ID;
                ChargeMember.init();
				// init() runs before bInGameShop is set, so init sees the field's earlier value.
				ChargeMember.bInGameShop = false;
            }

            ++iIndex;
        }

        GameObject ob = GameObject.Find("GameFramework");
        UIAnim ui = ob.GetComponent<UIAnim>();
        // The count covers every config entry, including clones without a UICharge_Member
        // component.
        ui.UpdateNoneObj(Singleton<ConfCharge>.Instance.GetChargeConf().Count, ChargeGrid,NoneItem);

       ChargeGrid.Reposition();

       
    }
    protected override void _OnShow()
    {
        base._OnShow();
        // Added on show and removed on hide. The balance is read again here because changes while
        // hidden are not delivered.
        Singleton<PlayerMain>.Instance.AddListener(this);
        lbDiamondMine.text = AvatarUtility.GetPlayerJewel().ToCurrency();
    }

    protected override void _OnHide()
    {  
        Singleton<PlayerMain>.Instance.RemoveListener(this);  
        base._OnHide();
    }

    public override void OnClose()
    {
        // Closing always slides out to the right and destroys the form.
        mDirection = ShowHideDirection.right_out;
        isDestroy = true;
        base.OnClose();
    }


    /// <summary>
    /// 返回按钮
    /// </summary>
    public void btnBack()
    {
        // Back is ignored while a message box or wait block is up, so those stay in front.
        if (UIFormManager.IsActive<UIMessageBox>()
			|| UIWaitBlock.IsShowed())
        {
            return;
        }
        OnClose();
    }

    public void OnGetRoomOption(int iSmallBuy)
    {
    }


    public void OnTaskChange()
    {
    }

    //充值数变化
    public void OnMoneyChange()
    {
        lbDiamondMine.text = AvatarUtility.GetPlayerJewel().ToCurrency();
    }
}
