using UnityEngine;
using System.Collections.Generic;
using GameProtocol;
using CfgDef;

/// <summary>
/// Info panel for a player in the room; ShowOtherInfo fills it and the buttons act on whichever
/// player mroleinfoinroom holds.
/// </summary>
public class OtherRoleInfo : MonoBehaviour
{
    void Update()
    {
        // The Android back key closes the panel and resets the portrait, even if the panel is
        // already hidden.
        if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
        {
            if (gameObject.activeInHierarchy)
            {
                gameObject.SetActive(false);
            }
            Portrait.setDefault();
        }
    }
    public UISprite spHead;
    public UISprite spSex;
    public UILabel lbPlayerName1;
    public UILabel lbPlayerID;
    public UILabel lbPlayerName2;
    public UILabel lbCity;
    public UILabel lbDesc;
    public UIButton btnKickOut;
    public UIButton btnChangeMaxBuy;
    public UIButton btnLimitSitDown;
    public UIButton btnLimitChat;
    public UILabel lbKickOut;
    public UILabel lbChangeMaxBuy;
    public UILabel lbLimitSitDown;
    public UILabel lbLimitChat;
    public int mPlayerPostionID = -1;
    public UIButton btnPlayLastVoices;
    public UISpriteAnimation spAni;
    public UISprite spVoice;
    public UISprite spBListen;
    public UISprite spTag;

    bool bMask;

    private string mstrRemark;
    private CfgDef.RemarkTagType mtag;

    public void ShowOtherInfo(RoleBaseInfo mRole, RoleExploits re, bool isSitDown, PosInfo mpos)
    {
        if (mRole == null)
        {
            return;
        }

        // mroleinfoinroom must be set before this call; every button handler below reads its id
        // and ban.
        if (mroleinfoinroom == null)
        {
            return;
        }

        bool bSefl = false;
        if (mRole.roleid == AvatarUtility.GetPlayerID())
        {
            bSefl = true;
        }

        // Looking at yourself hides the host buttons, the mask and the listen toggle, and shows
        // your shop info instead of actions.
        if (bSefl)
        {
            goBtns.SetActive(false);
            goMask.SetActive(false);
            goLbMask.SetActive(false);
            spBListen.gameObject.SetActive(false);
        }
        else
        {
            // Only the room creator sees the management buttons for other players.
            if (AvatarUtility.MainRoleIsCreater())
            {
                goBtns.SetActive(true);
            }
            else
            {
                goBtns.SetActive(false);
            }

            goMask.SetActive(true);
            goLbMask.SetActive(true);
            spBListen.gameObject.SetActive(true);
            bool bMaskMy = Singleton<FriendMgr>.Instance.GetCanListenPlayerSound(Singleton<RoomMgr>.Instance.CurrentRoomid, mRole.roleid);
            SetListenStatus(bMaskMy);
        }

        if (Portrait)
        {
            Portrait.SetPortrait(mRole.icon, true);
        }
        
        mstrRemark = Singleton<FriendMgr>.Instance.GetRemarkNameByPlayerID(mRole.roleid);
        if (mstrRemark != null)
        {
            lbPlayerName1.text = mRole.name;
            lbPlayerName2.text = string.Format(StringUtility.Localize(30030099, "备注：{0}"), mstrRemark);
        }
        else
        {
            lbPlayerName1.text = mRole.name;
            lbPlayerName2.text = StringUtility.Localize(50010006, "备注：无");
        }

        SetTagShowStatus(mRole.roleid);

        if (spSex)
        {
            if (TagDef.isLimit)
            {
                spSex.gameObject.SetActive(false);
            }
            else
            {
                spSex.gameObject.SetActive(true);
                spSex.spriteName = mRole.sex ? "male" : "female";

                // Uses the printed width of the name set just above, so the text must be assigned
                // first: name at x 0, width 80, puts the icon at 100.
                float SizeW = lbPlayerName1.printedSize.x;
                spSex.transform.localPosition = new Vector3(lbPlayerName1.transform.localPosition.x + SizeW + 20.0f, spSex.transform.localPosition.y, spSex.transform.localPosition.z);
            }
        }

        if (mRole.roleid == AvatarUtility.GetPlayerID())
        {
            btnPlayLastVoices.gameObject.SetActive(false);
        }
        else
        {
            btnPlayLastVoices.gameObject.SetActive(true);
            if (Singleton<RoomMgr>.Instance.GetPeopleLastVoicse(mRole.roleid) != null)
            {
                btnPlayLastVoices.isEnabled = true;
            }
            else
            {
                btnPlayLastVoices.isEnabled = false;
            }
        }

        if (spAni)
        {
            spAni.enabled = false;
        }
        
        if (spVoice)
        {
            spVoice.spriteName = "game_talk_vol3";
        }

        lbPlayerID.text = "ID:" + mRole.roleid.ToString();
        if (Singleton<ConfCity>.Instance.GetCityItem(mRole.city) != null)
        {
            lbCity.text = StringUtility.Localize(40010027, "地区") + "：" + Singleton<ConfCity>.Instance.GetCityName(mRole.city);
        }
        else
        {
            lbCity.text = StringUtility.Localize(40010027, "地区") + "：" + StringUtility.Localize(20000289, "未知");
        }
        if (mRole.desc.Length > 0)
        {
            lbDesc.text = mRole.desc;
        }
        else
        {
            lbDesc.text = StringUtility.Localize(20000290, "无");
        }

        if (re != null)
        {
            lbTG.text = re.tg.ToString();
            lbTH.text = re.th.ToString();

            if (re.th == 0)
            {
                lbVPIP.text = "-";
            }
            else
            {
                // Integer percentage, truncated: vph 23 of th 70 gives 32.
                int val = re.vph * 100 / re.th;
                lbVPIP.text = string.Format("{0}%", val);
                lbVPIP.color = UIAnalysisStyle.eVPIPColor[(int)UIAnalysisStyle.AnalysisVPIP(val)];
            }

            if (re.vph == 0)
            {
                lbWR.text = "-";
            }
            else
            {
                // Float ratio rounded to a whole percent; vph 0 would divide by zero, so it shows
                // a dash instead.
                lbWR.text = string.Format("{0:f0}%", (float)re.wh / (float)re.vph * 100.0f);
            }

            int Vip = AvatarUtility.GetPlayerVip();
            // A viewer whose Vip value is 201 or lower sees dashes for all the detailed stats.
            if (Vip <= 201)
            {
                lbWG.text = "-";
                lbR100.text = "-";
                lbTB.text = "-";
                lbAB.text = "-";
                lbTR.text = "-";
                lbAR.text = "-";
                lbPFR.text = "-";
                lbAF.text = "-";
            }
            else
            {
                lbWG.text = re.wg.ToString();
                // Per-100 result is only shown once th reaches 100: tr -250 over th 400 gives -62,
                // since integer division truncates toward zero.
                if (re.th < 100)
                {
                    lbR100.text = "-";
                }
                else
                {
                    lbR100.text = (re.tr > 0 ? "+" : string.Empty) + ((re.tr * 100) / re.th).ToString();
                    lbR100.color = UIAnalysis.GetScoreNumDisplayColor(re.tr);
                }
                lbTB.text = re.tb.ToString();
                if (re.tg == 0)
                {
                    lbAB.text = "-";
                }
                else
                {
                    lbAB.text = (re.tb / re.tg).ToString();
                }
                lbTR.text = (re.tr > 0 ? "+" : string.Empty) + re.tr.ToString();
                lbTR.color = UIAnalysis.GetScoreNumDisplayColor(re.tr);
                if (re.tg == 0)
                {
                    lbAR.text = "-";
                }
                else
                {
                    // The plus sign follows the truncated quotient, so tr 5 over tg 10 shows "0"
                    // with no sign.
                    lbAR.text = (re.tr / re.tg > 0 ? "+" : string.Empty) + (re.tr / re.tg).ToString();
                    lbAR.color = UIAnalysis.GetScoreNumDisplayColor(re.tr / re.tg);
                }
                if (re.th == 0)
                {
                    lbPFR.text = "-";
                }
                else
                {
                    int val = re.vph * 100 / re.th;
                    int val2 = re.pbh * 100 / re.th;
                    lbPFR.text = string.Format("{0}%", val2);
                    // PFR colour depends on both PFR and VPIP.
                    lbPFR.color = UIAnalysisStyle.ePFRColor[(int)UIAnalysisStyle.AnalysisPFR(val2, val)];
                }
                if (re.cn == 0)
                {
                    lbAF.text = "-";
                }
                else
                {
                    // Aggression factor to one decimal: bn 6, rn 3, cn 6 gives 1.5.
                    float val = (float)(re.bn + re.rn) / (float)re.cn;
                    lbAF.text = string.Format("{0:f1}", val);
                    lbAF.color = UIAnalysisStyle.eAFColor[(int)UIAnalysisStyle.AnalysisAF(val)];
                }
            }
        }
        else
        {
            lbTG.text = "-";
            lbTH.text = "-";
            lbVPIP.text = "-";
            lbWR.text = "-";
            lbWG.text = "-";
            lbR100.text = "-";
            lbTB.text = "-";
            lbAB.text = "-";
            lbTR.text = "-";
            lbAR.text = "-";
            lbPFR.text = "-";
            lbAF.text = "-";
        }
        
        RushBtnsStatus(mpos);

        if (!bSefl)
        {
            goAction.SetActive(true);
            goShopInfo.SetActive(false);
            ShowAction(isSitDown);
        }
        else
        {
            goAction.SetActive(false);
            goShopInfo.SetActive(true);
            ShowShopInfo();
        }
    }

    public GameObject goBtns;
    public UILabel lbTG;
    public UILabel lbTH;
    public UILabel lbVPIP;
    public UILabel lbWR;
    public UILabel lbWG;
    public UILabel lbR100;
    public UILabel lbTB;
    public UILabel lbAB;
    public UILabel lbTR;
    public UILabel lbAR;
    public UILabel lbPFR;
    public UILabel lbAF;

    public RoleInfoInRoom mroleinfoinroom;
    public PosInfo mposinfo;

    public bool isAllIn = false;
    public GameObject goAction;
    public Color cDisAble = new Color(0x49 / 255f, 0x66 / 255f, 0x89 / 255f);
    public Color cEnable = new Color(0x15 / 255f, 0x1A / 255f, 0x25 / 255f);

    /// <summary>
    /// Stores mpos before any early return so the kick and sit-down handlers can still check the
    /// target's leave state.
    /// </summary>
    public void RushBtnsStatus(PosInfo mpos)
    {
        mposinfo = mpos;

        int iRoomMinbuy = Singleton<RoomMgr>.Instance.GetSmallBlind();
        // Permissions are looked up by the room's small blind; with no matching entry the buttons
        // keep their previous state.
        CFG_Promission mPromission = Singleton<ConfPromission>.Instance.GetPromission(iRoomMinbuy);
        if (mPromission == null)
        {
            return;
        }

        if (!AvatarUtility.MainRoleIsCreater())    //不是房主
        {
            return;
        }
        if (btnKickOut)
        {
            btnKickOut.gameObject.SetActive(false);
        }
        if (btnChangeMaxBuy)
        {
            btnChangeMaxBuy.gameObject.SetActive(mPromission.m_bSetMaxBuy);

            if (mPromission.m_bSetMaxBuy == true)
            {
                lbChangeMaxBuy.color = cEnable;
            }
            else
            {
                lbChangeMaxBuy.color = cDisAble;
            }
        }

        if (btnLimitSitDown)
        {
            btnLimitSitDown.gameObject.SetActive(false);
        }
        if (btnLimitChat)
        {
            btnLimitChat.gameObject.SetActive(false);
        }

        // ban is a bit set matching the requests below: 1 kick, 2 sit-down limit, 4 chat limit. A
        // button is hidden once its bit is already set.
        if (mPromission.m_bKick == true)
        {
            if (mroleinfoinroom.ban == 0)
            {
                btnKickOut.gameObject.SetActive(true);
                lbKickOut.color = cEnable;
            }
            else if ((mroleinfoinroom.ban & 1) > 0)
            {
                btnKickOut.gameObject.SetActive(false);
                lbKickOut.color = cDisAble;
            }
            else
            {
                btnKickOut.gameObject.SetActive(true);
                lbKickOut.color = cEnable;
            }
        }
        else
        {
            // Without the permission the button stays hidden from above; only the label colour
            // changes.
            lbKickOut.color = cDisAble;
        }

        if (mPromission.m_bBanSitdown == true)
        {
            if (mroleinfoinroom.ban == 0)
            {
                btnLimitSitDown.gameObject.SetActive(true);
                lbLimitSitDown.color = cEnable;
            }
            else if ((mroleinfoinroom.ban & 2) > 0)
            {
                btnLimitSitDown.gameObject.SetActive(false);
                lbLimitSitDown.color = cDisAble;
            }
            else
            {
                btnLimitSitDown.gameObject.SetActive(true);
                lbLimitSitDown.color = cEnable;
            }
        }
        else
        {
            lbLimitSitDown.color = cDisAble;
        }

        if (mPromission.m_bBanSpeak == true)
        {
            if (mroleinfoinroom.ban == 0)
            {
                btnLimitChat.gameObject.SetActive(true);
                lbLimitChat.color = cEnable;
            }
            else if ((mroleinfoinroom.ban & 4) > 0)
            {
                btnLimitChat.gameObject.SetActive(false);
                lbLimitChat.color = cDisAble;
            }
            else
            {
                btnLimitChat.gameObject.SetActive(true);
                lbLimitChat.color = cEnable;
            }
        }
        else
        {
            lbLimitChat.color = cDisAble;
        }
    }

    public void OnClickKickOut()
    {
        //Send
        if (mposinfo != null && mposinfo.roleStatus == RoleStatus.ROLE_STATE_WAITLEAVE)
        {
            UIMessageBox.ShowMessage(StringUtility.Localize(20000020, "提示"), StringUtility.Localize(20000219, "玩家将在本局结束后离开房间，是否确定？"), gameObject, "OnSureKickOut");
            return;
        }

        InsertBlackList_Req req = new InsertBlackList_Req();
        req.roleid = mroleinfoinroom.id;
        // ORs onto the current bits so existing restrictions are kept in the same request.
        req.ban = mroleinfoinroom.ban | 1;
        // Blocks input for up to 8 seconds while waiting for the server reply.
        UIWaitBlock.ShowUI(StringUtility.Localize(20000037, "同步操作中..."), 8.0f, true, false, true);
        NetUtility.Send(req, Singleton<RoomMgr>.Instance.CurrentRoomid);
    }

    public void OnSureKickOut(UIMessageBox.Message result)
    {
        if (result.result == UIMessageBox.eResult.ok)
        {
            InsertBlackList_Req req = new InsertBlackList_Req();
            req.roleid = mroleinfoinroom.id;
            req.ban = mroleinfoinroom.ban | 1;
            UIWaitBlock.ShowUI(StringUtility.Localize(20000037, "同步操作中..."), 8.0f, true, false, true);
            NetUtility.Send(req, Singleton<RoomMgr>.Instance.CurrentRoomid);
        }
    }

    public void OnClickSetMaxBuy()
    {
        //Show Form
        CreaterTask mCreaterTask = new CreaterTask();
        mCreaterTask.m_iRoomID = Singleton<RoomMgr>.Instance.CurrentRoomid;
        mCreaterTask.m_iTaskType = 1;
        mCreaterTask.m_iRoleID = mroleinfoinroom.id;
        mCreaterTask.m_strRoleName = string.Empty;
        mCreaterTask.m_iApplyMax = -1;
        mCreaterTask.m_iCurMax = mroleinfoinroom.maxbuy;
        mCreaterTask.m_iCurBuy = mroleinfoinroom.total;
        mCreaterTask.m_iResult = 0;

        int iMinBuy = Singleton<PlayerMain>.Instance.GetRoomMinBuyByRoomid(mCreaterTask.m_iRoomID);
        UIMessageSlider.ShowSlider(mCreaterTask, null, null, iMinBuy, true);
    }

    public void OnClickLimitSitDown()
    {
        // Same confirm-first rule as kicking; OnSureLimitSitDown is also found by name.
        if (mposinfo != null && mposinfo.roleStatus == RoleStatus.ROLE_STATE_WAITLEAVE)
        {
            UIMessageBox.ShowMessage(StringUtility.Localize(20000020, "提示"), StringUtility.Localize(20000220, "玩家将在本局结束后离开座位，是否确定？"), gameObject, "OnSureLimitSitDown");
            return;
        }

        //Send
        InsertBlackList_Req req = new InsertBlackList_Req();
        req.roleid = mroleinfoinroom.id;
        req.ban = mroleinfoinroom.ban | 2;
        UIWaitBlock.ShowUI(StringUtility.Localize(20000037, "同步操作中..."), 8.0f, true, false, true);
        NetUtility.Send(req, Singleton<RoomMgr>.Instance.CurrentRoomid);
    }

    public void OnSureLimitSitDown(UIMessageBox.Message result)
    {
        if (result.result == UIMessageBox.eResult.ok)
        {
            InsertBlackList_Req req = new InsertBlackList_Req();
            req.roleid = mroleinfoinroom.id;
            req.ban = mroleinfoinroom.ban | 2;
            UIWaitBlock.ShowUI(StringUtility.Localize(20000037, "同步操作中..."), 8.0f, true, false, true);
            NetUtility.Send(req, Singleton<RoomMgr>.Instance.CurrentRoomid);
        }
    }

    /// <summary>
    /// Unlike kick and sit-down, limiting chat has no leave-state confirmation.
    /// </summary>
    public void OnClickLimitChat()
    {
        //Send
        InsertBlackList_Req req = new InsertBlackList_Req();
        req.roleid = mroleinfoinroom.id;
        req.ban = mroleinfoinroom.ban | 4;
        UIWaitBlock.ShowUI(StringUtility.Localize(20000037, "同步操作中..."), 8.0f, true, false, true);
        NetUtility.Send(req, Singleton<RoomMgr>.Instance.CurrentRoomid);
    }

    public void OnClickChangeName()
    {
        //Open Dlg
        UIMessageInput.ShowInput(gameObject, "SendRemarkMsg", this.mtag, this.mstrRemark);
    }

    public void SendRemarkMsg(Remarks tRemark)
    {
        //Send
        UIWaitBlock.ShowUI(StringUtility.Localize(20000129, "修改备注名..."), 8.0f, true, false, true);
        Remarks remark = new Remarks();
        remark.role_id = this.mroleinfoinroom.id;
        remark.remarks = tRemark.remarks;
        remark.tag_id = tRemark.tag_id;

        // The local list is updated before the request is sent, so the new remark shows without
        // waiting for the server.
        Singleton<FriendMgr>.Instance.AddLocalList(remark);
        SetRemarks_Req req = new SetRemarks_Req();
        req.role_id = this.mroleinfoinroom.id;
        req.remarks = tRemark.remarks;
        req.tag_id = tRemark.tag_id;
        NetUtility.Send(req, -1, 2);
    }

    public GameObject goPreab;
    public UIGrid grPreab;
    public List<GameObject> lstGo;

    public void ShowAction(bool isEnable = true)
    {
        List<CFG_Action> lstAction = Singleton<ConfAction>.Instance.GetExpressionList();
        if (lstAction == null)
        {
            return;
        }

        if (goPreab == null || grPreab == null)
        {
            return;
        }

        // Destroy only takes effect at the end of the frame, so old cells are deactivated first to
        // keep them out of this frame's layout.
        foreach (GameObject go in lstGo)
        {
            if (go != null)
            {
                go.SetActive(false);
                Destroy(go);
            }
        }

        lstGo.Clear();
        // The template stays hidden; only clones are shown.
        goPreab.gameObject.SetActive(false);

        foreach (CFG_Action act in lstAction)
        {
            GameObject cell = GameObject.Instantiate(goPreab) as GameObject;
            cell.transform.parent = goPreab.transform.parent.transform;
            cell.transform.localPosition = goPreab.transform.localPosition;
            cell.transform.localRotation = Quaternion.identity;
            cell.transform.localScale = goPreab.transform.localScale;
            cell.SetActive(true);

            cell.name = "Action_" + act.m_idx;

            ActionItem item = cell.GetComponent<ActionItem>();
            if (item == null)
            {
                item = cell.AddComponent<ActionItem>();
            }

            // Each cell calls back OnChooseAction by this method name.
            item.msthod = "OnChooseAction";
            item.SetInfo(act,isEnable);
            lstGo.Add(cell);
        }

        grPreab.Reposition();
    }

    public void OnChooseAction(CFG_Action conf)
    {
        if (mroleinfoinroom != null)
        {
            bool yes = true;
            string strcost = string.Empty;
            // A cost of 100002 is checked against jewels and 100001 against gold; any other cost
            // is sent without a balance check.
            if (conf.m_Cost == 100002)
            {
                if (conf.m_Num > AvatarUtility.GetPlayerJewel())
                {
                    yes = false;
                    strcost = StringUtility.Localize(20000119, "钻石");
                }
            }
            else if (conf.m_Cost == 100001)
            {
                if (conf.m_Num > AvatarUtility.GetPlayerGold())
                {
                    yes = false;
                    strcost = StringUtility.Localize(20000118, "金币");
                }
            }

            if (yes == false)
            {
                string strErr = strcost + StringUtility.Localize(20000120, "不足");
                HUDInfo.ShowErrorMsg(strErr);
                return;
            }
            ChatInRoom_Req chatmsg = new ChatInRoom_Req();
            chatmsg.type = 3;
            chatmsg.id = conf.m_idx;
            chatmsg.topos = mroleinfoinroom.position;
            NetUtility.Send(chatmsg, Singleton<RoomMgr>.Instance.CurrentRoomid);
            // The panel closes as soon as the action is sent.
            this.gameObject.SetActive(false);
            UIGame form = UIFormManager.GetForm<UIGame>();

            if (form != null)
            {
                form.OnSendAction(chatmsg.id, chatmsg.topos);
            }
        }
    }

    public void UpdateName(int iPlayerID, string strRemark)
    {
        // Ignores remark updates for any player other than the one shown.
        if (iPlayerID != mroleinfoinroom.id)
        {
            return;
        }

        lbPlayerName1.text = mroleinfoinroom.name;
        lbPlayerName2.text = "备注：" + strRemark;
        this.mstrRemark = strRemark;

        // The remark label width has changed, so the tag must be repositioned after the text is
        // set.
        SetTagShowStatus(iPlayerID);
    }

    public void OnClickOtherRoleSound()
    {
        UIGame form = UIFormManager.GetForm<UIGame>();
        if (form != null)
        {
            byte[] pBytees = Singleton<RoomMgr>.Instance.GetPeopleLastVoicse(mroleinfoinroom.id);
            if (pBytees != null)
            {
                int iSeconds = form.PlayRecordSound(pBytees);
                // No animation when the clip length is zero or less; otherwise it is stopped after
                // that many seconds.
                if (iSeconds > 0 && spAni)
                {
                    spAni.enabled = true;
                    // Invoked by name, so renaming CloceVoiceAni breaks the timer.
                    this.Invoke("CloceVoiceAni", (float)iSeconds);
                }
            }
        }
    }

    public void CloceVoiceAni()
    {
        if (spAni)
        {
            spAni.enabled = false;
        }

        if (spVoice)
        {
            // Back to the same idle sprite ShowOtherInfo sets.
            spVoice.spriteName = "game_talk_vol3";
        }
    }

    private void SetListenStatus(bool bCheck)
    {
        this.bMask = bCheck;

        // true means the player is muted for this viewer.
        if (bCheck)
        {
            spBListen.spriteName = "dotlisten";
        }
        else
        {
            spBListen.spriteName = "listen";
        }
    }

    public void OnClickSoundListen()
    {
        // Flips the icon first, then stores the new state per room and player.
        SetListenStatus(!this.bMask);
        if (this.bMask)
        {
            Singleton<FriendMgr>.Instance.AddRoomListenStatus(Singleton<RoomMgr>.Instance.CurrentRoomid, mroleinfoinroom.id);
        }
        else
        {
            Singleton<FriendMgr>.Instance.RemoveRoomListenStatus(Singleton<RoomMgr>.Instance.CurrentRoomid, mroleinfoinroom.id);
        }
    }

    private void SetTagShowStatus(int iPlayerID)
    {
        if ((spTag != null) && (lbPlayerName2 != null))
        {
            // Cached so the remark dialog opens with the current tag.
            mtag = Singleton<FriendMgr>.Instance.GetRemarkTagByPlayerID(iPlayerID);
            if (mtag == CfgDef.RemarkTagType.NONE)
            {
                spTag.gameObject.SetActive(false);
                return;
            }

            CFG_RemarkTag tRemarkTag = Singleton<ConfTagColor>.Instance.GetRemarkTag(mtag);
            // With no colour entry the tag keeps its previous colour.
            if (tRemarkTag != null)
            {
                spTag.color = new Color((float)tRemarkTag.m_R / 255f, (float)tRemarkTag.m_G / 255f, (float)tRemarkTag.m_B / 255f);
            }
            // Tag sits after the remark text plus two thirds of its own width: width 30 adds 20.
            float fSpPos = spTag.width * 2 / 3.0f;
            float SizeW = lbPlayerName2.printedSize.x;
            spTag.transform.localPosition = new Vector3(lbPlayerName2.transform.localPosition.x + fSpPos + SizeW, spTag.transform.localPosition.y, spTag.transform.localPosition.z);
            spTag.gameObject.SetActive(true);
        }
    }

    //显示商城头像信息
    public UILabel lb_Money;
    public UILabel lb_Jewel;
    public UILabel lb_VIPTag;
    public UISprite ls_VIPIcon;

    public GameObject goMask;
    public GameObject goLbMask;
    public GameObject goShopInfo;
    private void ShowShopInfo()
    {
        lb_Money.text = AvatarUtility.GetPlayerGold().ToString();
        lb_Jewel.text = AvatarUtility.GetPlayerJewel().ToString();

        //是否开启会员
        bool VIP = ClientSwitchUtility.GetSwitch(ClientSwitchType.SWITCH_VIP);
        if (VIP)
        {
            int VIPPlayerData = AvatarUtility.GetPlayerVip_Data();
            System.DateTime tTime = Singleton< ServerTime>.Instance.GetDateTimeByTime32(VIPPlayerData);
            
            string day1 = string.Format("　{0:yyyy/MM/dd}", tTime);
            // The expiry date is appended only when PlayerVipChange() is above 1.
            lb_VIPTag.text = Singleton<ConfStore>.Instance.GetShopItem(AvatarUtility.GetPlayerVip()).m_Name + (AvatarUtility.PlayerVipChange() > 1 ? day1 : string.Empty);
            ls_VIPIcon.spriteName = Singleton<ConfVipCardPic>.Instance.GetVipCardPic(AvatarUtility.GetPlayerVip());
            
            lb_VIPTag.gameObject.SetActive(true);
            ls_VIPIcon.gameObject.SetActive(true);
        }
        else
        {
            lb_VIPTag.gameObject.SetActive(false);
            ls_VIPIcon.gameObject.SetActive(false);
        }
    }

    public void OnClickGameShop()
    {
        // Hides this panel before opening the shop form over the game.
        this.gameObject.SetActive(false);
        UIFormManager.OpenForm<UIShopInGame>(UILayerType.LATER_UP, UIForm.ShowHideDirection.none, UIForm.ShowHideDirection.none, UIAnchorType.CENTER, true, "UIShopInGame", false, "UIGame");
    }

    public UIPortraitComponent Portrait;
}
