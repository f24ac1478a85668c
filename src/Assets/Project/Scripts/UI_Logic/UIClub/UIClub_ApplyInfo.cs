using UnityEngine;
using GameProtocol;

/// <summary>
/// One applicant row. It keeps the list that created it so accept and refuse can go back through
/// that list.
/// </summary>
public class UIClub_ApplyInfo : MonoBehaviour
{
    public GameObject goApply;
    public UILabel UserInfo;
    public UILabel ApplyInfo;

    public ApplyerInfo m_ApplyInfo;

    private UIClub_Apply mUi_apply;
    public UIPortraitComponent Portrait;

    public GameObject goRefuse;
    public UIInput extInfo;

    public void init(UIClub_Apply ui_apply, ApplyerInfo applyInfo, UIGrid grid)
    {
        if (goRefuse)
        {
            goRefuse.SetActive(false);
        }
        mUi_apply = ui_apply;
        m_ApplyInfo = applyInfo;
        if (Portrait != null)
        {
            Portrait.SetPortrait(applyInfo.applyer_icon, true);
        }
        UserInfo.text = string.Format(StringUtility.Localize(30030077, "\"{0}\"申请加入俱乐部"), applyInfo.applyer_name);
        ApplyInfo.text = string.Format(StringUtility.Localize(30030078, "验证消息：{0}"), applyInfo.verify_msg);
    }

    public void btnJoin()
    {
        // When the club is full, nothing is sent and the row stays.
        if (ClubManager.Instance.isClubMemNumFull(m_ApplyInfo.club_id))
        {
            string s = StringUtility.Localize(30030109, "俱乐部成员数量已达到上限");
            UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"), s, null);
        }
        else
        {
            mUi_apply.ApplerReturn(0, m_ApplyInfo);
            Singleton<PlayerMain>.Instance.RemoveClubTask(m_ApplyInfo.club_id, m_ApplyInfo.applyer_id, 1);
        }
    }

    public void OpenRefuse()
    {
        if (goApply)
        {
            // Delivered by method name to goApply; UIClub_Apply.OpenRefuse(ApplyerInfo) takes this
            // argument.
            goApply.SendMessage("OpenRefuse", m_ApplyInfo);
        }
    }

    /// <summary>
    /// 点击申请列表头像
    /// </summary>
    public void btnIcon()
    {
        UIMember_info tUI = UIFormManager.OpenForm<UIMember_info>(UILayerType.LATER_UP, UIForm.ShowHideDirection.right_in);
        if (tUI)
        {
            tUI._Show(2);
            tUI.iTempRoleID = m_ApplyInfo.applyer_id;
        }

        //发送请求
        UIWaitBlock.ShowUI(StringUtility.Localize(20000125, "获取信息中..."), 8, true, false);
        GetOtherInfo_Req req = new GetOtherInfo_Req();

        req.roleid = m_ApplyInfo.applyer_id;

        NetUtility.Send<GetOtherInfo_Req>(req, -1, 2, string.Empty);
    }
}
