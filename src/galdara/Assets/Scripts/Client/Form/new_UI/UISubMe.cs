using UnityEngine;
using GameProtocol;
using System;

/// <summary>
/// Summary panel of the player's own profile. Labels are refilled on every enable rather than once.
/// </summary>
public class UISubMe : MonoBehaviour
{
    public GameObject Target;
    #region 变量定义
    public GameObject NewsObj;

    public UISprite sp_Head;

    public UILabel NewsNum;

    public UILabel lb_Nick;

    public UILabel lb_ID;

    public UILabel lb_Area;

    public UILabel lb_Signature;

    public UISprite sp_Sex;

    public UILabel lb_Money;

    public UILabel lb_Jewel;

    public UILabel lb_VIPTag;
    public UISprite sp_VIPIcon;

    public GameObject goActivity;
    public GameObject goSetup;

    public UIPortraitComponent Portrait;    // 头像
    #endregion

    #region Unity 方法
    void Start()
    {
        // Read once in Start: with activities switched off, the setup entry takes the activity
        // entry's position and the activity entry is hidden.
        bool switch_ = ClientSwitchUtility.GetSwitch(ClientSwitchType.activity);
        if (!switch_)
        {
            goSetup.transform.localPosition = goActivity.transform.localPosition;
            goActivity.SetActive(false);
        }
    }
    void OnEnable()
    {
        // Name, ID, area, signature and sex are only filled when base info exists; money, jewels
        // and VIP are always refreshed.
        RoleBaseInfo info = AvatarUtility.GetPlayBaseInfo();
        if (info != null)
        {
            lb_Nick.text = info.name;

            lb_ID.text = "ID:" + AvatarUtility.GetPlayerID().ToString();

            lb_Area.text = Singleton<ConfCity>.Instance.GetCityName(info.city);

            lb_Signature.text = info.desc;

            // Signatures longer than 10 characters are cut to 10 and get "......" appended.
            // Example: a 14-character text shows its first 10 plus the dots.
            if (info.desc.Length > 10)
            {
                lb_Signature.text = lb_Signature.text.Substring(0, 10);

                lb_Signature.text = lb_Signature.text + "......";

            }

            // When TagDef.isLimit is set, the sex icon is hidden and keeps its old position.
            if (TagDef.isLimit)
            {
                sp_Sex.gameObject.SetActive(false);
            }
            else
            {
                sp_Sex.gameObject.SetActive(true);
                bool sex = info.sex;
                if (sex == true)
                {
                    sp_Sex.spriteName = "male";
                }
                else
                {
                    sp_Sex.spriteName = "female";
                }

                // Sex icon placed right of the nickname. Example: nickname at x 0, width 120, icon
                // width 20 gives x = 0 + 60 + 20 = 80.
                float fWType = lb_Nick.width;
                sp_Sex.transform.localPosition = new Vector3(lb_Nick.transform.localPosition.x + fWType / 2 + sp_Sex.width, sp_Sex.transform.localPosition.y, sp_Sex.transform.localPosition.z);
            }
        }

        lb_Money.text = AvatarUtility.GetPlayerGold().ToString();

        lb_Jewel.text = AvatarUtility.GetPlayerJewel().ToString();

        DateTime vipTime = Singleton<ServerTime>.Instance.GetDateTimeByTime32(AvatarUtility.GetPlayerVip_Data());
        // Leading space separates the date from the VIP name when both are shown.
        string vipTimeStr = string.Format(" {0:yyyy/MM/dd}", vipTime);

        bool vipSwitch = ClientSwitchUtility.GetSwitch(ClientSwitchType.showVip);
        if (vipSwitch)
        {
            string nameStr = string.Empty;
            // With no shop item for the VIP level the name stays empty, so the tag can show only
            // the date or nothing.
            if(Singleton<ConfStore>.Instance.GetShopItem(AvatarUtility.GetPlayerVip())!=null)
                nameStr = Singleton<ConfStore>.Instance.GetShopItem(AvatarUtility.GetPlayerVip()).m_Name;
            // The expiry date is appended only when PlayerVipChange() is above 1.
            lb_VIPTag.text = nameStr + (AvatarUtility.PlayerVipChange() > 1 ? vipTimeStr : string.Empty);
            sp_VIPIcon.spriteName = Singleton<ConfVipCardPic>.Instance.GetVipCardPic(AvatarUtility.GetPlayerVip());
            lb_VIPTag.gameObject.SetActive(true);
            sp_VIPIcon.gameObject.SetActive(true);
        }
        else
        {
            lb_VIPTag.gameObject.SetActive(false);
            sp_VIPIcon.gameObject.SetActive(false);
        }


        RoleBaseInfo info_ = AvatarUtility.GetPlayBaseInfo();
        // Portrait is set only when both base info and the component exist; OnDisable returns it
        // to the default.
        if (info_ != null && Portrait != null)
        {
            Portrait.SetPortrait(info_.icon, true);
        }
        UpdateAdminNewsNum();
    }

    public void OnDisable()
    {
        if (Portrait != null)
        {
            Portrait.setDefault();
        }
    }

    #endregion

    public void _Show()
    {

    }

    #region 逻辑方法
    public void UpdateMoney()
    {
        lb_Money.text = AvatarUtility.GetPlayerGold().ToString();
    }

    /// <summary>
    /// Badge shows the admin news count, ".." above 99, and is hidden at zero. Example: 150 shows
    /// "..".
    /// </summary>
    public void UpdateAdminNewsNum()
    {
        int admin_news_num = 0;

        admin_news_num += MeManager.Instance.GetMineNews().Admin_num;

        if (admin_news_num > 0)
        {
            if (NewsObj) NewsObj.SetActive(true);
            if (NewsNum) NewsNum.text = (admin_news_num > 99) ? ".." : admin_news_num.ToString();
        }
        else if (NewsObj)
        {
            NewsObj.SetActive(false);
        }
    }
    #endregion

    #region 按钮方法
    // 打开通知面板
    public void btnNews()
    {
        // Several buttons open the same UIMe form; CurMeType, set before opening, is what differs
        // between them.
        MeManager.Instance.CurMeType = UIMeTypeEnum.News;

        UIFormManager.OpenForm<UIMe>(UILayerType.LATER_UP
                                     , UIForm.ShowHideDirection.right_in
                                     , UIForm.ShowHideDirection.none
                                     , UIAnchorType.CENTER
                                     , true
                                     , null
                                     , true
                                     , null);
        // After opening a form, most buttons here call the portrait's _OnDisable; btnRemarks,
        // btnMailList and OnClickMyBrandSpectrum do not.
        if (Portrait != null) Portrait._OnDisable();
    }

    // 打开详细面板
    public void btnInfo()
    {
        MeManager.Instance.CurMeType = UIMeTypeEnum.Info;

        UIMe uiMe = UIFormManager.OpenForm<UIMe>(UILayerType.LATER_UP
                                                 , UIForm.ShowHideDirection.right_in
                                                 , UIForm.ShowHideDirection.none
                                                 , UIAnchorType.CENTER
                                                 , true
                                                 , null
                                                 , true
                                                 , null);
        if (uiMe != null)
        {
            // The info view is initialised with false after the form opens; nothing is done if
            // opening returns null.
            uiMe.uiInfo.GetComponent<UIMe_Info>().InitMeInfo(false);
        }
        if (Portrait != null) Portrait._OnDisable();
    }

    // 打开市场面板
    public void btnMarket()
    {
        bool switch_ = ClientSwitchUtility.GetSwitch(ClientSwitchType.shop);
        // With the shop switched off, only a message box appears and no form opens.
        if (!switch_)
        {
            UIMessageBox.ShowMessageOk(string.Empty, "商店维护中，请稍后...", null, null, null, null);
            return;
        }
        UIFormManager.OpenForm<UIShop>(UILayerType.LATER_UP
                                       , UIForm.ShowHideDirection.right_in
                                       , UIForm.ShowHideDirection.none
                                       , UIAnchorType.CENTER
                                       , true
                                       , null
                                       , true
                                       , null);
        if (Portrait != null) Portrait._OnDisable();
    }

    // 打开历史记录
    public void btnHistory()
    {
        // Set before the form opens so the history view is forced to refresh.
        UIMe_History.m_bForceRefeash = true;

        MeManager.Instance.CurMeType = UIMeTypeEnum.History;

        UIFormManager.OpenForm<UIMe>(UILayerType.LATER_UP
                                     , UIForm.ShowHideDirection.right_in
                                     , UIForm.ShowHideDirection.none
                                     , UIAnchorType.CENTER
                                     , true
                                     , null
                                     , true
                                     , null);
        if (Portrait != null) Portrait._OnDisable();
    }

    //打开备注界面
    public void btnRemarks()
    {
        UIFormManager.OpenForm<UIRemarks>(UILayerType.LATER_UP
                                          , UIForm.ShowHideDirection.right_in
                                          , UIForm.ShowHideDirection.none
                                          , UIAnchorType.CENTER
                                          , true
                                          , null
                                          , true
                                          , null);
    }

    // 打开系统设置
    public void btnSystem()
    {
        MeManager.Instance.CurMeType = UIMeTypeEnum.System;

        UIFormManager.OpenForm<UIMe>(UILayerType.LATER_UP
                                     , UIForm.ShowHideDirection.right_in
                                     , UIForm.ShowHideDirection.none
                                     , UIAnchorType.CENTER
                                     , true
                                     , null
                                     , true
                                     , null);
        if (Portrait != null) Portrait._OnDisable();
    }
    //打开新福利界面
    public void btnActivity()
    {
        MeManager.Instance.CurMeType = UIMeTypeEnum.Activity;

        UIFormManager.OpenForm<UIMe>(UILayerType.LATER_UP
                                     , UIForm.ShowHideDirection.right_in
                                     , UIForm.ShowHideDirection.none
                                     , UIAnchorType.CENTER
                                     , true
                                     , null
                                     , true
                                     , null);
        if (Portrait != null) Portrait._OnDisable();
    }
    // 打开统计分析
    public void btnAnalysis()
    {
        UIAnalysis uiAnalysis = UIFormManager.OpenForm<UIAnalysis>(UILayerType.LATER_UP
                                                                   , UIForm.ShowHideDirection.right_in
                                                                   , UIForm.ShowHideDirection.none
                                                                   , UIAnchorType.CENTER
                                                                   , true
                                                                   , null
                                                                   , true
                                                                   , null);
        // Clears old data and targets the player's own ID, then shows a wait block and requests
        // the info from the server; the panel fills in when the reply is handled elsewhere.
        if (uiAnalysis != null)
        {
            uiAnalysis.ClearData();
            uiAnalysis.iTempRoleID = AvatarUtility.GetPlayerID();
            UIWaitBlock.ShowUI(StringUtility.Localize(20000125, "获取信息中..."), 8, true, false, true);

            GetOtherInfo_Req msg = new GetOtherInfo_Req();
            msg.roleid = AvatarUtility.GetPlayerID();
            NetUtility.Send<GetOtherInfo_Req>(msg, -1, 2, string.Empty);

        }
        if (Portrait != null) Portrait._OnDisable();
    }

    //打开邮箱
    public void btnMailList()
    {
        UIMailList tmpForm = UIFormManager.OpenForm<UIMailList>(UILayerType.LATER_UP
                                                                , UIForm.ShowHideDirection.right_in
                                                                , UIForm.ShowHideDirection.none
                                                                , UIAnchorType.CENTER
                                                                , true
                                                                , null
                                                                , true
                                                                , null);
        if (tmpForm)
        {
            tmpForm.initData(0, null);
        }
    }



    public void OnClickMyBrandSpectrum()
    {
        // The only form here opened with no slide-in direction.
        UIFormManager.OpenForm<UIPokerRecord>(UILayerType.LATER_UP
                                              , UIForm.ShowHideDirection.none
                                              , UIForm.ShowHideDirection.none
                                              , UIAnchorType.CENTER
                                              , true
                                              , null
                                              , true
                                              , null);
    }
    #endregion
}
