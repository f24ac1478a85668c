using UnityEngine;
using GameProtocol;

/// <summary>
/// Gift dialog. The amount typed is counted in units of 10000 gold, plus a service fee of 500 per
/// unit (5%).
/// </summary>
public class UIPresent : UIForm
{
    public UIPortraitComponent Portrait;
    public UILabel lbCreater;
    public UILabel lbID;
    public UILabel lbRemark;
    public UILabel lbMyMoney;
    public UILabel lbCost;
    public UIInput inputNum;
    public UIButton btnConfirm;

    public int m_iRoleID = 0;
    public int m_iClubID = 0;

    public static void OpenPresentWnd(string name, int id, int icon, string remark, int mymoney, int club_id, string strParentName)
    {
        // If the form fails to open, nothing is set and no target is stored.
        UIPresent uip = UIFormManager.OpenForm<UIPresent>(UILayerType.LATER_UP, UIForm.ShowHideDirection.none, UIForm.ShowHideDirection.none, UIAnchorType.CENTER, true, "UIPresent", false, strParentName);
        if (uip != null)
        {
            uip.SetPresentData(name, id, icon, remark, mymoney);
            // OnSubmit sends these ids, so they must be set before the player can confirm.
            uip.m_iRoleID = id;
            uip.m_iClubID = club_id;
        }        
    }
    public void SetPresentData(string name, int id, int icon, string remark, int mymoney)
    {
        if (Portrait)
        {
            Portrait.SetPortrait(icon);
        }
        lbCreater.text = StringUtility.Localize(50010007, "名字：") + name;
        lbID.text = "ID：" + id;
        // A null remark shows the localized "none" text instead of an empty remark.
        if (remark != null)
        {
            lbRemark.text = string.Format(StringUtility.Localize(30030099, "备注：{0}"), remark);            
        }
        else
        {
            lbRemark.text = StringUtility.Localize(50010006, "备注：无");
        }
        lbMyMoney.text = StringUtility.Localize(30030112, "您的财富为：") + mymoney.ToString();
        lbCost.text = StringUtility.Localize(20000006, "服务费：") + "0";
    }
    /// <summary>
    /// Runs every frame from Update. Text that does not parse leaves num at 0, so the fee shows 0.
    /// </summary>
    public void OnUpdate()
    {
        int num = 0;
        int.TryParse(inputNum.value, out num);
        int service_fee = num * 500;
        lbCost.text = StringUtility.Localize(20000006, "服务费：") + service_fee.ToString();

        int mymoney = Singleton<PlayerMain>.Instance.MainRole.roletreasure.gold;
        int need = num * 10000;
        // Example: 3 units need 30000 + 1500 = 31500 gold. Below that, both labels turn red.
        if (mymoney < (need + service_fee))
        {
            lbMyMoney.color = new Color(230.0f / 255.0f, 81.0f / 255.0f, 81.0f / 255.0f);
            lbCost.color = new Color(230.0f / 255.0f, 81.0f / 255.0f, 81.0f / 255.0f);
        }
        else
        {
            lbMyMoney.color = new Color(107.0f / 255.0f, 139.0f / 255.0f, 178.0f / 255.0f);
            lbCost.color = new Color(107.0f / 255.0f, 139.0f / 255.0f, 178.0f / 255.0f);
        }
    }

    public void OnSubmit()
    {
        int num = 0;
        int.TryParse(inputNum.value, out num);
        // Only 1 to 999 units are accepted; failed parsing gives 0 and is rejected here.
        if (num <= 0 || num >= 1000)
        {
            UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"), StringUtility.Localize(50010008, "赠送金额错误！"));
            return;
        }
        int service_fee = num * 500;
        int mymoney = Singleton<PlayerMain>.Instance.MainRole.roletreasure.gold;
        int need = num * 10000;
        if (mymoney < (need + service_fee))
        {
            UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"), StringUtility.Localize(50010009, "您的财富不足！"));
            return;
        }
        UIWaitBlock.ShowUI(StringUtility.Localize(50010010, "赠送中..."), 8, true);
        // gold carries the unit count, not the gold amount.
        NetUtility.Send<Present_Req>(new Present_Req() { role_id = m_iRoleID, gold = num, club_id = m_iClubID });
        // The form closes at once, so the reply is handled by the static OnPresentRes.
        OnBack();
    }

    void Update()
    {
        OnUpdate();

        //判断是否是Android系统<根据Unity官方的解释Android和IPhone的Back键分别就是ESC键>
        if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
        {
            //界面返回处理
            OnBack();
        }
        UISystem uisys = GameObject.FindObjectOfType<UISystem>();
        if (uisys && uisys.isGesture)
        {
            // The flag is cleared first, so one gesture closes the form only once.
            uisys.isGesture = false;
            //界面返回处理
            OnBack();
        }
    }

    public override void OnBack()
    {
        OnClose();
    }

    /// <summary>
    /// res.gold is in units. Example: 2 units credit the target 20000 and debit the sender 21000,
    /// which includes the 5% fee.
    /// </summary>
    public static void OnPresentRes(GameProtocol.Present_Res res)
    {
        if(ClubUtility.SelectClubRoleInfo != null && res.role_id == ClubUtility.SelectClubRoleInfo.role_id)
        {
            ClubUtility.SelectClubRoleInfo.gold += res.gold * 10000;
            UIMember_info uim = GameObject.FindObjectOfType<UIMember_info>();
            if(uim)
            {
                uim._Show(uim.m_type);
            }
        }

        RoleInfoInClub roleClubData = ClubManager.Instance.GetClubMember(ClubUtility.SelectClubID, Singleton<PlayerMain>.Instance.MainRole.roleid);
        if (roleClubData != null)
        {
            roleClubData.gold -= (int)(res.gold * 10000 * 1.05);
            ClubManager.Instance.UpdateMemberDataInClub(ClubUtility.SelectClubID, roleClubData);
        }

        string str = string.Format(StringUtility.Localize(50010011, "成功赠送给：{0}({1})，{2}金币！"), res.role_name, res.role_id, res.gold * 10000);
        UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"), str);
    }

    public static void OnPresentNotice(GameProtocol.Present_Notice res)
    {
        // Here res.gold is shown and applied as-is, without the 10000 scaling used in
        // OnPresentRes.
        string str = string.Format(StringUtility.Localize(50010012, "{0}({1})赠送给您{2}金币！"), res.sender_name, res.sender_id, res.gold);
        HUDInfo.ShowErrorMsg(str);

        //添加到自己消息记录
        ClubNoticeMsg notice = new ClubNoticeMsg();
        notice.type = ClubNoticeType.PRESENT;
        notice.club_name = res.club_name;
        notice.result = res.gold;
        notice.extinfo = res.sender_name;
        notice.time = res.time;
        MeManager.Instance.AddMineMsg(notice);
        UISubMe uism = GameObject.FindObjectOfType<UISubMe>();
        if (uism != null)
        {
            uism.UpdateMoney();
        }

        UIShop shop = GameObject.FindObjectOfType<UIShop>();
        if (shop != null)
        {
            shop.UpdateMoney();
        }

        UIFastPoker s = GameObject.FindObjectOfType<UIFastPoker>();
        if (s != null)
        {
            s.UpdateMoney();
        }

        // Cached club member gold is adjusted only while the club UI is open with a club selected.
        if (UIFormManager.IsActive<UIClub>() && ClubUtility.SelectClubID > 0)
        {           
            RoleInfoInClub roleClubData2 = ClubManager.Instance.GetClubMember(ClubUtility.SelectClubID, Singleton<PlayerMain>.Instance.MainRole.roleid);
            if(roleClubData2!=null)
            {
                roleClubData2.gold += res.gold;
            }
            RoleInfoInClub roleClubData = ClubManager.Instance.GetClubMember(ClubUtility.SelectClubID, res.sender_id);
            if (roleClubData != null)
            {
                // The sender is debited the gift plus the 5% fee.
                roleClubData.gold -= (int)(res.gold * 1.05);
            }
            if (ClubUtility.SelectClubRoleInfo != null && (AvatarUtility.IsSelf(ClubUtility.SelectClubRoleInfo.role_id) || ClubUtility.SelectClubRoleInfo.role_id == res.sender_id))
            {
                UIMember_info uim = GameObject.FindObjectOfType<UIMember_info>();
                if (uim)
                {
                    uim._Show(uim.m_type);
                }
            }
        }
    }
}
