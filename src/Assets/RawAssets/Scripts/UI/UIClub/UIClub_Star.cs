using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using CfgDef;
using GameProtocol;

public class UIClub_Star : MonoBehaviour {

    public GameObject Target;
    public UILabel ul_CurClubLvl;
    public UILabel ul_Expire_date;
    public UILabel ul_MoneyNum;


    List<GameObject> StarObjList = new List<GameObject>();

    public GameObject uiStarItemList;
    public GameObject uiStarItem;
    public GameObject NoneInfo;



    /// <summary>
    /// Builds the level list once. Config entries with status 50 are left out.
    /// </summary>
    void Start () {
        UIGrid Grid = uiStarItemList.GetComponent<UIGrid>();
        foreach (var tLvl in Singleton<ConfStore>.Instance.GetClubLevelConf())
        {

            if (tLvl.Value.m_status != 50)
            {
                GameObject tStarItem = GameObject.Instantiate(uiStarItem) as GameObject;

                // Each item's name gets its level ID appended, so items can be told apart.
                tStarItem.name = "" + tStarItem.name + tLvl.Value.m_ID.ToString();

                // Assigning the parent keeps the world position, so the local position, rotation
                // and scale are reset afterwards to sit the item in the grid.
                tStarItem.transform.parent = uiStarItemList.transform;
                tStarItem.transform.localPosition = Vector3.zero;
                tStarItem.transform.localRotation = Quaternion.identity;
                tStarItem.transform.localScale = Vector3.one;

                tStarItem.SetActive(true);

                UIClub_StarMember tStarItemMgr = tStarItem.GetComponent<UIClub_StarMember>();

                tStarItemMgr.init(tLvl.Value.m_ID, (int)tLvl.Value.m_status);

                StarObjList.Add(tStarItem);
            }
            
        }

        GameObject tclubAnim = GameObject.Find("GameFramework");
        UIAnim tmClubAnim = tclubAnim.GetComponent<UIAnim>();

        // The count passed here is 0 when the config is empty or every entry has status 50.
        tmClubAnim.UpdateNoneObj(StarObjList.Count, Grid, NoneInfo);
        
    }
	
	void Update () {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                btnBack();
            }
        }

        UISystem tSys = GameObject.FindObjectOfType<UISystem>();
        if (tSys && tSys.isGesture)
        {
            tSys.isGesture = false;

            btnBack();
        }
    }
    public void _Show()
    {
        OnUpdateClubStar();
    }


    public void OnUpdateClubStar()
    {
        // Assumes the selected club and its level config exist, because none of these lookups are
        // checked for null.
        ul_CurClubLvl.text = Singleton<ConfStore>.Instance.GetClubLevelItem(ClubManager.Instance.GetCurClubInfo(ClubUtility.SelectClubID).club_lvl).m_Name;

        System.DateTime t = ServerTime.Instance.GetDateTimeByTime32(ClubManager.Instance.GetCurClubInfo(ClubUtility.SelectClubID).expire_date);

        // An expire_date of -1 leaves the label empty. The date is converted either way but only
        // shown otherwise.
        if (ClubManager.Instance.GetCurClubInfo(ClubUtility.SelectClubID).expire_date != -1)
        {
            string inited = string.Format(StringUtility.Localize(30030072, "有效期至：{0:yyyy/MM/dd}"), t);

            ul_Expire_date.text = inited;
        }
        else
        {
            ul_Expire_date.text = string.Empty;
        }
        
        ul_MoneyNum.text = AvatarUtility.GetPlayerJewel().ToString();
    }
    /// <summary>
    /// 新购买结果通知
    /// </summary>
    /// <param name="res"></param>
    public void ConfirmSave(StoreBuyGoods_Res res)
    {
        // A code of 0 means success. 402000 offers a recharge through OnBuyJewel, 402001 and
        // 402002 have their own messages, and any other code shows a generic failure.
        int buyCode = res.code;
        int code = buyCode;
        if (code != 0)
        {
            if (402000 == code)
            {
                UIMessageBox.ShowMessage(StringUtility.Localize(20000020, "提示"), StringUtility.Localize(30000003, "购买失败，钻石不够，请购买钻石。"), this.gameObject, "OnBuyJewel");
            }
            else if (402001 == code)
            {
                UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"), StringUtility.Localize(30000004, "购买失败，没有找到指定商品。"));
            }
            else if (402002 == code)
            {
                UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"), StringUtility.Localize(30000005, "购买失败，目前会员等级高于欲购买的会员等级，无法购买。"));
            }
            else
            {
                UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"), StringUtility.Localize(30000001, "购买失败"));
            }
        }
        else
        {
            UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"), StringUtility.Localize(30000006, "购买成功！"));
        }

    }
    public void OnBuyJewel(UIMessageBox.Message msg)
    {
        if (msg.result == UIMessageBox.eResult.ok)
        {
            btnRecharge();
        }
    }
    /// <summary>
    /// 充值按钮
    /// </summary>
    public void btnRecharge()
    {
        // While the charge switch is off, only a maintenance notice is shown and the charge form
        // is not opened.
        bool isSwitchOK = ClientSwitchUtility.GetSwitch(ClientSwitchType.ClientSwitch_Charge);
        if (!isSwitchOK)
        {
            UIMessageBox.ShowMessageOk(string.Empty, StringUtility.Localize(20000279, "充值正在维护中，请稍后..."));
            return;
        }
        UIFormManager.OpenForm<UICharge>(UILayerType.LATER_UP, UIForm.ShowHideDirection.right_in, UIForm.ShowHideDirection.none, UIAnchorType.CENTER, true);
    }

    public void btnBack()
    {
        if (UIFormManager.IsActive<UIMessageBox>() || UIWaitBlock.IsShowed() || UICaptureScreenshot.IsShowed())
        {
            return;
        }
        // The screenshot is shown first, and the view switch is deferred to the end of the frame
        // by LogicBack.
        UICaptureScreenshot.ShowUI();
        StartCoroutine(LogicBack());
    }
    IEnumerator LogicBack()
    {
        yield return new WaitForEndOfFrame();

        UIClub mClub = Target.GetComponent<UIClub>();
        mClub._ReShowClubUI(UITypeEnum.Club_Admin);
    }


}
