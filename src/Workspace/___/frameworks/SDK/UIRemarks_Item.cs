using UnityEngine;


/// <summary>
/// One friend's remark row. It registers with FriendMgr in Start, and only RemoveLis unregisters
/// it, so the owner of the row must call RemoveLis before dropping it.
/// </summary>
public class UIRemarks_Item : MonoBehaviour, FriendMgr.Listener
{
    public UIRemarks remarksList;
    public FrendRemarks mFrend;
    public UILabel ul_Name;
    public UILabel ul_Remarks;
    public UISprite us_Tag;
    public GameObject us_DeleteBtn;
    public UIPortraitComponent Portrait;
    private bool isLoadIcon = false;
	// Use this for initialization
	void Start () {
        Singleton<FriendMgr>.Instance.AddListener(this);
	}

    public void RemoveLis()
    {
        Singleton<FriendMgr>.Instance.RemoveListener(this);
    }

    public void Init(FrendRemarks mfrend)
    {
        mFrend = mfrend;
        ul_Name.text = "ID：" + mfrend.mRole_Id.ToString();
        DrawRemark(mfrend.mRemark, mfrend.mTag);
    }

    public void LoadIcon()
    {
        // Runs at most once per item. The flag is set even when only a request was sent; the
        // portrait then arrives through OnShowOtherRoleInfo.
        if (isLoadIcon == false)
        {
            // An icon of 0 means the icon is not known yet, so the role's info is requested
            // instead of drawing a portrait.
            if (mFrend.mIcon == 0)
            {
                GameProtocol.GetOtherInfo_Req keeper = new GameProtocol.GetOtherInfo_Req();
                keeper.roleid = mFrend.mRole_Id;
                NetUtility.Send<GameProtocol.GetOtherInfo_Req>(keeper, -1, 2, string.Empty);
            }
            else
            {
                if (Portrait)
                    Portrait.SetPortrait(mFrend.mIcon, true);
            }
        }

        isLoadIcon = true;
    }

    public void DrawRemark(string tRemark, CfgDef.RemarkTagType tTag)
    {
        if (!string.IsNullOrEmpty(tRemark))
        {
            ul_Remarks.text = string.Format(StringUtility.Localize(30030099, "备注：{0}"), tRemark);
        }
        else
        {
            ul_Remarks.text = StringUtility.Localize(50010006, "备注：无");
        }

        CfgDef.CFG_RemarkTag tCfg = ConfTagColor.Instance.GetRemarkTag(tTag);
        if (tCfg != null)
        {
            // The config holds 0-255 channels and Color takes 0-1. For example, 255 becomes 1.0
            // and 128 becomes about 0.502.
            us_Tag.color = new Color(tCfg.m_R / 255.0f, tCfg.m_G / 255.0f, tCfg.m_B / 255.0f);
        }

        us_Tag.gameObject.SetActive((int)tTag == (int)CfgDef.RemarkTagType.NONE ? false : true);

        float tlenth = ul_Remarks.width;
        // Puts the tag just right of the remark label: label x + label width + two thirds of the
        // tag width. For example, x 0, width 120 and tag 30 give 140.
        us_Tag.transform.localPosition = new Vector3(ul_Remarks.transform.localPosition.x + tlenth + us_Tag.width * 2 / 3f, us_Tag.transform.localPosition.y, us_Tag.transform.localPosition.z);
    }

    public void btnSee()
    {
        UIMember_info tForm = UIFormManager.OpenForm<UIMember_info>(UILayerType.LATER_UP, UIForm.ShowHideDirection.right_in, UIForm.ShowHideDirection.none, UIAnchorType.CENTER, true, null, true, null);
        if (tForm)
        {
            tForm._Show(2);
            tForm.iTempRoleID = mFrend.mRole_Id;
        }

        UIWaitBlock.ShowUI(StringUtility.Localize(20000125, "获取信息中..."), 8,true,true,true);
        GameProtocol.GetOtherInfo_Req keeper = new GameProtocol.GetOtherInfo_Req();
        keeper.roleid = mFrend.mRole_Id;
        NetUtility.Send<GameProtocol.GetOtherInfo_Req>(keeper, -1, 10, string.Empty);
    }

    public void btnReviseRemark()
    {
        // The callback is looked up by name on this gameObject, so renaming OnRevise breaks it.
        UIMessageInput.ShowInput(gameObject, "OnRevise", mFrend.mTag, mFrend.mRemark);
    }

    public void OnRevise(GameProtocol.Remarks tRemark)
    {
        // The model and labels change at once, without waiting for the server's reply.
        mFrend.mRemark = tRemark.remarks;
        mFrend.mTag = (CfgDef.RemarkTagType)tRemark.tag_id;

        UIWaitBlock.ShowUI(StringUtility.Localize(20000129, "修改备注名..."), 8, true, false, true);
        GameProtocol.Remarks keeper = new GameProtocol.Remarks();
        keeper.role_id = mFrend.mRole_Id;
        keeper.remarks = tRemark.remarks;
        keeper.tag_id = tRemark.tag_id;
        // The local list gets the same role, remark and tag as the request below, so the two stay
        // in step.
        Singleton<FriendMgr>.Instance.AddLocalList(keeper);

        GameProtocol.SetRemarks_Req tKeeper = new GameProtocol.SetRemarks_Req();
        tKeeper.role_id = mFrend.mRole_Id;
        tKeeper.remarks = tRemark.remarks;
        tKeeper.tag_id = tRemark.tag_id;
        NetUtility.Send<GameProtocol.SetRemarks_Req>(tKeeper, -1, 2, string.Empty);

        if(!string.IsNullOrEmpty(tRemark.remarks))
        {
            ul_Remarks.text = string.Format(StringUtility.Localize(30030099, "备注：{0}"), tRemark.remarks);
        }
        else
        {
            ul_Remarks.text = StringUtility.Localize(50010006, "备注：无");
        }

        // Only shown here when there is something to delete. OnDelete is what hides it.
        if (!string.IsNullOrEmpty(tRemark.remarks) || tRemark.tag_id != 0)
        {          
            us_DeleteBtn.SetActive(true);          
        }
     
        CfgDef.CFG_RemarkTag tCfg = ConfTagColor.Instance.GetRemarkTag((CfgDef.RemarkTagType)tRemark.tag_id);
        if (tCfg != null)
        {
            us_Tag.color = new Color(tCfg.m_R / 255.0f, tCfg.m_G / 255.0f, tCfg.m_B / 255.0f);
        }

        // Tag id 0 is treated as no tag, matching OnDelete, which pairs 0 with NONE.
        us_Tag.gameObject.SetActive(tRemark.tag_id == 0 ? false : true);

        float tlenth = ul_Remarks.width;
        us_Tag.transform.localPosition = new Vector3(ul_Remarks.transform.localPosition.x + tlenth + us_Tag.width * 2 / 3f, us_Tag.transform.localPosition.y, us_Tag.transform.localPosition.z);
    }

    public void OnShowOtherRoleInfo(GameProtocol.RoleInfo mrole)
    {
        // Every listener receives every role info reply, so replies for other roles are ignored.
        if (mrole != null && mrole.roleid == mFrend.mRole_Id)
        {
            mFrend.mName = mrole.rolebaseinfo.name;
            mFrend.mIcon = mrole.rolebaseinfo.icon;        

            if (Portrait)
                Portrait.SetPortrait(mrole.rolebaseinfo.icon, true);
        }
    }

    /// <summary>
    /// These empty members exist only to satisfy FriendMgr.Listener.
    /// </summary>
    public void ChanagePlayerRemark(int iPlayerID, string strRemark, CfgDef.RemarkTagType reTag = CfgDef.RemarkTagType.NONE){}
    public void OnUpdateTag() { }

    public void btnDeletRemark()
    {
        // OnDelete is called back by name with the user's choice.
        UIMessageBox.ShowMessage(StringUtility.Localize(20000020, "提示"), StringUtility.Localize(50090001, "是否删除备注？"), this.gameObject, "OnDelete");
    }

    public void OnDelete(UIMessageBox.Message msg)
    {
        // Nothing is cleared unless the user confirms.
        if (msg.result == UIMessageBox.eResult.ok)
        {
            GameProtocol.Remarks keeper = new GameProtocol.Remarks();
            keeper.role_id = mFrend.mRole_Id;
            keeper.remarks = string.Empty;
            keeper.tag_id = 0;
            Singleton<FriendMgr>.Instance.AddLocalList(keeper);

            GameProtocol.SetRemarks_Req tKeeper = new GameProtocol.SetRemarks_Req();
            tKeeper.role_id = mFrend.mRole_Id;
            tKeeper.remarks = string.Empty;
            tKeeper.tag_id = 0;
            NetUtility.Send<GameProtocol.SetRemarks_Req>(tKeeper, -1, 2, string.Empty);
            mFrend.mRemark = string.Empty;
            mFrend.mTag = CfgDef.RemarkTagType.NONE;

            us_DeleteBtn.SetActive(false);
            ul_Remarks.text = StringUtility.Localize(50010006, "备注：无");

            // mTag was just set to NONE, so this always hides the tag.
            us_Tag.gameObject.SetActive((int)mFrend.mTag == (int)CfgDef.RemarkTagType.NONE ? false : true);
        }
    }
}
