using System;
using System.IO;
using GameProtocol;
using System.Collections.Generic;
using UnityEngine;

public class UIStatistics : UIForm
{
    public UILabel lbTime; //1
    public UILabel lbCreater; //2
    public UILabel lbRoomName; //3
    public UILabel lbSBBlind; //4
    public UILabel lbTotalTimes; //5
    public UILabel lbMaxPOT; //6
    public UILabel lbTotalBuy; //7
    public UILabel lbClub; //俱乐部代表文字，
    public UILabel lbClubName; //8
    public UILabel lbType;
    public UILabel lbPlayers;

    public GameObject goPreab;      //克隆复制的预制体
    public GameObject NoneInfo;

    public UITable grPreab;         //表格预制体

    private RoomRecord mInfo;

    public List<GameObject> lstGo = new List<GameObject>();

    private string m_LocalFoldName = "TorsaBex";

    private string FileName = string.Empty;

    public GameObject goBtnDetail;

    public UILabel lbShark; //10 
    public UILabel lbBigFish; //11 
    public UILabel lbTyrant;  //12
    public UILabel lbWorks; // 13

    public UIPortraitComponent sPortrait;
    public UIPortraitComponent bPortrait;
    public UIPortraitComponent tPortrait;
    public UIPortraitComponent wPortrait;

    public GameObject goTitle;
    public UIButton BtnDetail;

    public UIStatistics()
    {

    }

    protected override void _OnShow()
    {
        base._OnShow();
        if (goTitle)
        {
            goTitle.SetActive(false);       
        }
    }

    protected override void _OnHide()
    {
        base._OnHide();
    }

    /// <summary>
    /// Sorts the caller's roleinfo list in place, highest result first. The row ranks (i + 1) and
    /// the index-based picks in GetShark and GetBigFish depend on this order, so it must run before
    /// SetRoleInfo and SetVipInfo.
    /// </summary>
    public void SetInfo(RoomRecord mRecord)
    {
        mInfo = mRecord;

        mInfo.roleinfo.Sort((t1, t2) =>
        {
            return t2.result.CompareTo(t1.result);
        });

        SetBaseInfo(mRecord.roomname);
        SetRoleInfo();

        SetVipInfo();

        // Reset so a record with no file never opens the previous record's file.
        FileName = string.Empty;
        int iStartTime = 0;
        string strFileName;
        bool  isFind=false;
        // Tries start times from starttime-2 to starttime+2 in that order, and the first existing
        // file wins. For example, starttime 1000 checks names ending in 998 through 1002.
        for (int i = -2; i <= 2; i++) //限制范围，前后2秒更换也可找到
        {
            iStartTime = mInfo.starttime + i;
            // The name is built from player ID, start time and room ID, with no extension.
            strFileName = AvatarUtility.GetPlayerID() + "_" + iStartTime + "_" + mInfo.roomid;

            string strLocalPath = UnityPlatformUtils.GetPersistPath() + m_LocalFoldName + "/" + strFileName;
            if (File.Exists(strLocalPath))
            {
                isFind = true;
                FileName = strLocalPath;
                break;                
            }
        }


        goBtnDetail.SetActive(true);

        // The detail button stays visible but only works when a matching file was found, so
        // OnClickHandDetail never gets an empty FileName from a click.
        if (!isFind)
        {
            BtnDetail.isEnabled = false;
        }
        else
        {
            BtnDetail.isEnabled = true;
        }

        

    }

    private void SetBaseInfo(string strRoomName)
    {
        if (lbTime)
        {
            DateTime mStart = Singleton<ServerTime>.Instance.GetDateTimeByTime32(mInfo.starttime);
            DateTime mEnd = Singleton<ServerTime>.Instance.GetDateTimeByTime32(mInfo.end_time);
            // With integer times, dividing by 60 first truncates to whole minutes, then the float
            // division gives hours. For example, 5430 s becomes 90 min, which is 1.5 h.
            var deltatime = mInfo.end_time - mInfo.starttime;
            lbTime.text = string.Format(StringUtility.Localize(40020010, "{0:D2}月{1:D2}日 {2:D2}:{3:D2} - {4:D2}月{5:D2}日 {6:D2}:{7:D2} (总时长：[-][23C9FF]{8}[-] h)"), mStart.Month, mStart.Day , mStart.Hour, mStart.Minute, mEnd.Month, mEnd.Day, mEnd.Hour, mEnd.Minute, deltatime / 60 / 60f);
        }
        if (lbCreater)
        {
            lbCreater.text = StringUtility.Localize(20000058, "房主:") + " " + mInfo.honame;
        }
        if (lbRoomName)
        {
            lbRoomName.text = StringUtility.Localize(40020011, "房间：")+ strRoomName;
        }
        // The ante is scaled by the big blind over 10000. For example, ante 500 with bb 200 gives
        // 10. If the product truncates to 0, the ante part is left off entirely.
        string anteinfo = (mInfo.ante > 0 && mInfo.ante * mInfo.bb / 10000 > 0) ? string.Format("[-][E2D153]({0})[-]", mInfo.ante * mInfo.bb / 10000) : string.Empty;
        // With straddle on, a third blind of twice the big blind is appended. For example, 100/200
        // becomes 100/200/400.
        string straddle = mInfo.straddle ? "/" + StringUtility.ToCurrency(mInfo.bb * 2) : string.Empty;
        if (lbSBBlind)
        {
            lbSBBlind.text = StringUtility.ToCurrency(mInfo.sb) + "/" + StringUtility.ToCurrency(mInfo.bb) + straddle + anteinfo;
        }
        if (lbTotalTimes)
        {
            lbTotalTimes.text = StringUtility.ToCurrency(mInfo.totalhand);
        }
        if (lbMaxPOT)
        {
            lbMaxPOT.text = StringUtility.ToCurrency(mInfo.max_pot);
        }
        if (lbTotalBuy)
        {
            lbTotalBuy.text = StringUtility.ToCurrency(mInfo.totalbuy);
        }
        if(lbClubName)
        {
            // A club ID of 0 marks a quick game. lbClub is written whenever lbClubName exists, so
            // both must be assigned together.
            if(mInfo.clubid == 0)
            {
                lbClub.text = StringUtility.Localize(40020012, "来自");
                lbClubName.text = StringUtility.Localize(40020013, "快速局");
            }
            else
            {
                lbClub.text = StringUtility.Localize(50030004, "俱乐部");
                lbClubName.text = mInfo.club_name;
            }
        }
        
        if (lbType)
        {
            // Any game type other than TEXAS is labelled as Omaha.
            if (mInfo.game_type == GameType.TEXAS)
            {
                lbType.text = StringUtility.Localize(10000137, "德州扑克");
                lbType.color = new Color(25.0f/255,82.0f/255,153.0f/255);
            }
            else
            {
                lbType.text = StringUtility.Localize(10000138, "奥马哈");
                lbType.color = new Color(146.0f/255, 52.0f/255, 70.0f/255);
            }
        }
        
        if (lbPlayers)
        {
            lbPlayers.text = mInfo.pos_num.ToString();
        }
    }

    private void SetRoleInfo()
    {
        if (goPreab == null || grPreab == null || lstGo == null)
        {
            return;
        }
        // The template is kept inactive, so each clone has to be activated explicitly below.
        goPreab.SetActive(false);
        //里面是否有预制体
        for (int i = 0; i < lstGo.Count; ++i)
        {
            if (lstGo[i] != null)
            {
                // Destroy only takes effect later in the frame, so the old row is hidden at once
                // to keep it out of this frame's layout.
                lstGo[i].SetActive(false);
                GameObject.Destroy(lstGo[i]);
            }
        }
        lstGo.Clear();

        // Sum of the BoxCollider heights of every row plus the header. Every row clone and the
        // header parent must carry a BoxCollider, because the result is used without a null check.
        float lenth = 0;
        int lastid = 0;
        // The row order is insurance, then jackpot, then players. lastid keeps numbering
        // continuous across all three.
        if (mInfo.insurance_score != 0)
        {
            var insurance = GameObject.Instantiate(goPreab) as GameObject;
            insurance.transform.parent = grPreab.transform;
            insurance.transform.localPosition = Vector3.zero;
            insurance.transform.localRotation = Quaternion.identity;
            insurance.transform.localScale = Vector3.one;
            insurance.SetActive(true);
            // {0:D2} keeps names the same length up to 99 rows, so ordering by name matches
            // creation order.
            insurance.name = string.Format("4RoleItem{0:D2}", lastid);

            var script = insurance.GetComponent<ResultRoleItem>();
            if (script == null)
            {
                script = insurance.AddComponent<ResultRoleItem>();
            }
            script.SetInsuranceInfo(mInfo.insurance_score);

            var mCollider = insurance.GetComponent<BoxCollider>();
            lenth = lenth + mCollider.size.y;
            lstGo.Add(script.gameObject);
            lastid++;
        }

        //3 jackpot
        if (mInfo.jack_pot != 0)
        {
            var jackpot = GameObject.Instantiate(goPreab) as GameObject;
            jackpot.transform.parent = grPreab.transform;
            jackpot.transform.localPosition = Vector3.zero;
            jackpot.transform.localRotation = Quaternion.identity;
            jackpot.transform.localScale = Vector3.one;
            jackpot.SetActive(true);
            jackpot.name = string.Format("4RoleItem{0:D2}", lastid);

            var script = jackpot.GetComponent<ResultRoleItem>();
            if (script == null)
            {
                script = jackpot.AddComponent<ResultRoleItem>();
            }
            script.SetJackPotInfo(mInfo.jack_pot);

            var mCollider = jackpot.GetComponent<BoxCollider>();
            lenth = lenth + mCollider.size.y;
            lstGo.Add(script.gameObject);
            lastid++;
        }
        //4 role
        for (int i = 0; i < mInfo.roleinfo.Count; ++i)
        {
            GameObject roleobj = GameObject.Instantiate(goPreab) as GameObject;
            roleobj.transform.parent = grPreab.transform;
            roleobj.transform.localPosition = Vector3.zero;
            roleobj.transform.localRotation = Quaternion.identity;
            roleobj.transform.localScale = Vector3.one;
            roleobj.SetActive(true);
            roleobj.name = string.Format("4RoleItem{0:D2}", lastid);

            var script = roleobj.GetComponent<ResultRoleItem>();
            if (script == null)
            {
                script = roleobj.AddComponent<ResultRoleItem>();
            }
            script.SetInfo(mInfo.roleinfo[i], i + 1);

            var mCollider = roleobj.GetComponent<BoxCollider>();
            lenth = lenth + mCollider.size.y;
            lstGo.Add(roleobj);
            lastid++;
        }
        BoxCollider mBaseInfo = lbTime.gameObject.transform.parent.GetComponent<BoxCollider>();
        //得到标题粉色头部长度
        lenth = lenth + mBaseInfo.size.y;

        GameObject target = GameObject.Find("GameFramework");
        UIAnim anim = target.GetComponent<UIAnim>();
        //判断无打的扑克图标
        anim.UpdateNoneObj1(lenth, grPreab.gameObject.transform.parent.GetComponent<UIPanel>().baseClipRegion, NoneInfo, 1);

        grPreab.Reposition();
    }

    public void OnClickHandDetail()
    {
        //打开回看
        var form = UIFormManager.OpenForm<UIReviewDetail>(UILayerType.LATER_UP, UIForm.ShowHideDirection.none, UIForm.ShowHideDirection.none, UIAnchorType.CENTER, true, null, true, null);
        if (form != null)
        {
            form.InitUI(FileName);   
         }
    }

    void Update()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                OnBack();
            }
        }
        // The gesture flag is cleared when it is used, so one gesture closes the form only once.
        UISystem us = FindObjectOfType<UISystem>();
        if (us && us.isGesture == true)
        {
            us.isGesture = false;
            OnBack();
        }    
    }

    public override void OnBack()
    {
        OnClose();
    }

    /// <summary>
    /// For each title, null means no players or a tie that survives every tie-break, and it shows
    /// the "no winner" text. In that case the portrait is not updated.
    /// </summary>
    private void SetVipInfo()
    {
        RoleRecordInRoom shark = GetShark();
        if (shark == null)
        { 
            lbShark.text = StringUtility.Localize(20000229, "不分胜负");
        }
        else
        {
            var name = shark.rolename;
            var writename = Singleton<FriendMgr>.Instance.GetRemarkNameByPlayerID(shark.roleid);
            if (writename != null)
            {
                name = writename;
            }
            lbShark.text = name;
            sPortrait.SetPortrait(shark.icon,true);
        }
        RoleRecordInRoom bigfish = GetBigFish();
        if (bigfish == null)
        { 
            lbBigFish.text = StringUtility.Localize(20000229, "不分胜负");
        }
        else
        {
            var name = bigfish.rolename;
            var writename = Singleton<FriendMgr>.Instance.GetRemarkNameByPlayerID(bigfish.roleid);
            if (writename != null)
            {
                name = writename;
            }
            lbBigFish.text = name;
            bPortrait.SetPortrait(bigfish.icon,true);
        }
        // A copy is passed because GetTyrant and GetWorker sort their argument in place. Sorting
        // mInfo.roleinfo itself would break the order that GetShark and GetBigFish read by index.
        List<RoleRecordInRoom> lstAllInfo = new List<RoleRecordInRoom>();
        lstAllInfo.Clear();
        foreach (var v in mInfo.roleinfo)
        {
            lstAllInfo.Add(v);
        }
        RoleRecordInRoom tyrant = GetTyrant(lstAllInfo);
        if (tyrant == null)
        { 
            lbTyrant.text = StringUtility.Localize(20000229, "不分胜负");
        }
        else
        {
            var name = tyrant.rolename;
            var writename = Singleton<FriendMgr>.Instance.GetRemarkNameByPlayerID(tyrant.roleid);
            if (writename != null)
            {
                name = writename;
            }
            lbTyrant.text = name;
            tPortrait.SetPortrait(tyrant.icon,true);
        }
        RoleRecordInRoom worker = GetWorker(lstAllInfo);
        if (worker == null)
        { 
            lbWorks.text = StringUtility.Localize(20000229, "不分胜负");
        }
        else
        {
            var name = worker.rolename;
            var writename = Singleton<FriendMgr>.Instance.GetRemarkNameByPlayerID(worker.roleid);
            if (writename != null)
            {
                name = writename;
            }
            lbWorks.text = name;
            wPortrait.SetPortrait(worker.icon,true);
        }
    }

    //土豪
    private RoleRecordInRoom GetTyrant(List<RoleRecordInRoom> lstAllInfo)
    {
        RoleRecordInRoom tyrant = null;
        if (lstAllInfo.Count == 0)
        {
            return tyrant;
        }
        else if (lstAllInfo.Count == 1)
        {
            tyrant = lstAllInfo[0];
            return tyrant;
        }
        else
        {
            // Each stage sorts by one key and keeps only the leading run equal to the first entry.
            // The stable order of equal entries does not matter, because the whole run is kept.
            lstAllInfo.Sort((t1, t2) =>
            {
                return t2.buy.CompareTo(t1.buy);
            });

            List<RoleRecordInRoom> lstBuy = new List<RoleRecordInRoom>();
            lstBuy.Clear();
            var maxbuy = lstAllInfo[0].buy;
            for (int i = 0; i < lstAllInfo.Count; ++i)
            {
                if (lstAllInfo[i].buy == maxbuy)
                {
                    lstBuy.Add(lstAllInfo[i]);
                }
                else
                {
                    break;
                }
            }

            if (lstBuy.Count == 1)
            {
                tyrant = lstBuy[0];
                return tyrant;
            }

            lstBuy.Sort((t1, t2) =>
            {
                return t1.result.CompareTo(t2.result);
            });

            List<RoleRecordInRoom> lstResult = new List<RoleRecordInRoom>();
            lstResult.Clear();
            var minresult = lstBuy[0].result;
            for (int i = 0; i < lstBuy.Count; ++i)
            {
                if (lstBuy[i].result == minresult)
                {
                    lstResult.Add(lstBuy[i]);
                }
                else
                {
                    break;
                }
            }

            if (lstResult.Count == 1)
            {
                tyrant = lstResult[0];
                return tyrant;
            }

            lstResult.Sort((t1, t2) =>
            {
                return t1.hand.CompareTo(t2.hand);
            });

            List<RoleRecordInRoom> lsthand = new List<RoleRecordInRoom>();
            lsthand.Clear();
            var minhand = lstResult[0].hand;
            for (int i = 0; i < lstResult.Count; ++i)
            {
                if (lstResult[i].hand == minhand)
                {
                    lsthand.Add(lstResult[i]);
                }
                else
                {
                    break;
                }
            }

            if (lsthand.Count == 1)
            {
                tyrant = lsthand[0];
                return tyrant;
            }

        }
        return tyrant;
    }

    //鲨鱼
    private RoleRecordInRoom GetShark()
    {
        RoleRecordInRoom shark = null;
        if (mInfo.roleinfo.Count == 0)
        {
            return shark;
        }
        else if (mInfo.roleinfo.Count == 1)
        {
            shark = mInfo.roleinfo[0];
            return shark;
        }
        else
        {
            List<RoleRecordInRoom> lstResult = new List<RoleRecordInRoom>();
            lstResult.Clear();
            // Index 0 is only the extreme result if SetInfo's sort has already run.
            var minresult = mInfo.roleinfo[0].result;
            for (int i = 0; i < mInfo.roleinfo.Count; ++i)
            {
                if (mInfo.roleinfo[i].result == minresult)
                {
                    lstResult.Add(mInfo.roleinfo[i]);
                }
                else
                {
                    break;
                }
            }
            if (lstResult.Count == 1)
            {
                shark = lstResult[0];
                return shark;
            }

            lstResult.Sort((t1, t2) =>
            {
                return t1.buy.CompareTo(t2.buy);
            });

            List<RoleRecordInRoom> lstBuy = new List<RoleRecordInRoom>();
            lstBuy.Clear();
            var minbuy = lstResult[0].buy;
            for (int i = 0; i < lstResult.Count; ++i)
            {
                if (lstResult[i].buy == minbuy)
                {
                    lstBuy.Add(lstResult[i]);
                }
                else
                {
                    break;
                }
            }

            if (lstBuy.Count == 1)
            {
                shark = lstBuy[0];
                return shark;
            }

            lstBuy.Sort((t1, t2) =>
            {
                return t1.hand.CompareTo(t2.hand);
            });

            List<RoleRecordInRoom> lstHand = new List<RoleRecordInRoom>();
            lstHand.Clear();
            var minhand = lstBuy[0].hand;
            for (int i = 0; i < lstBuy.Count; ++i)
            {
                if (lstBuy[i].hand == minhand)
                {
                    lstHand.Add(lstBuy[i]);
                }
                else
                {
                    break;
                }
            }

            if (lstHand.Count == 1)
            {
                shark = lstHand[0];
                return shark;
            }
        }
        return shark;
    }

    //大鱼
    private RoleRecordInRoom GetBigFish()
    {
        RoleRecordInRoom bigfish = null;
        if (mInfo.roleinfo.Count == 0)
        {
            return bigfish;
        }
        else if (mInfo.roleinfo.Count == 1)
        {
            bigfish = mInfo.roleinfo[0];
            return bigfish;
        }
        else
        {
            List<RoleRecordInRoom> lstResult = new List<RoleRecordInRoom>();
            lstResult.Clear();
            var maxresult = mInfo.roleinfo[mInfo.roleinfo.Count - 1].result;
            // The loop walks backwards and stops at the first different result, so it collects
            // only the trailing run of equal values.
            for (int i = mInfo.roleinfo.Count - 1; i >= 0; --i)
            {
                if (mInfo.roleinfo[i].result == maxresult)
                {
                    lstResult.Add(mInfo.roleinfo[i]);
                }
                else
                {
                    break;
                }
            }

            if (lstResult.Count == 1)
            {
                bigfish = lstResult[0];
                return bigfish;
            }

            lstResult.Sort((t1, t2) =>
            {
                return t1.hand.CompareTo(t2.hand);
            });

            List<RoleRecordInRoom> lstHand = new List<RoleRecordInRoom>();
            lstHand.Clear();
            var minhand = lstResult[0].hand;
            for (int i = 0; i < lstResult.Count; ++i)
            {
                if (lstResult[i].hand == minhand)
                {
                    lstHand.Add(lstResult[i]);
                }
                else
                {
                    break;
                }
            }

            if (lstHand.Count == 1)
            {
                bigfish = lstHand[0];
                return bigfish;
            }

            lstHand.Sort((t1, t2) =>
            {
                return  t2.buy.CompareTo(t1.buy);
            });

            List<RoleRecordInRoom> lstBuy = new List<RoleRecordInRoom>();
            lstBuy.Clear();
            var maxbuy = lstHand[0].buy;
            for (int i = 0; i < lstHand.Count; ++i)
            {
                if (lstHand[i].buy == maxbuy)
                {
                    lstBuy.Add(lstHand[i]);
                }
                else
                {
                    break;
                }
            }

            if (lstBuy.Count == 1)
            {
                bigfish = lstBuy[0];
                return bigfish;
            }
        }
        return bigfish;
    }

    //人民公仆
    private RoleRecordInRoom GetWorker(List<RoleRecordInRoom> lstAllInfo)
    {
        RoleRecordInRoom worker = null;
        if (lstAllInfo.Count == 0)
        {
            return worker;
        }
        else if (lstAllInfo.Count == 1) 
        {
            worker = lstAllInfo[0];
            return worker;
        }
        else
        {
            lstAllInfo.Sort((t1, t2) =>
            {
                return t2.hand.CompareTo(t1.hand);
            });
            List<RoleRecordInRoom> lstHand = new List<RoleRecordInRoom>();
            lstHand.Clear();
            var maxhand = lstAllInfo[0].hand;
            for (int i = 0; i < lstAllInfo.Count; ++i)
            {
                if (lstAllInfo[i].hand == maxhand)
                {
                    lstHand.Add(lstAllInfo[i]);
                }
                else
                {
                    break;
                }
            }

            if (lstHand.Count == 1)
            {
                worker = lstHand[0];
                return worker;
            }

            lstHand.Sort((t1, t2) =>
            {
                return t1.result.CompareTo(t2.result);
            });

            List<RoleRecordInRoom> lstResult = new List<RoleRecordInRoom>();
            lstResult.Clear();
            var minresult = lstHand[0].result;
            for (int i = 0; i < lstHand.Count; ++i)
            {
                if (lstHand[i].result == minresult)
                {
                    lstResult.Add(lstHand[i]);
                }
                else
                {
                    break;
                }
            }

            if (lstResult.Count == 1)
            {
                worker = lstResult[0];
                return worker;
            }

            lstResult.Sort((t1, t2) =>
            {
                return t2.buy.CompareTo(t1.buy);
            });

            List<RoleRecordInRoom> lstBuy = new List<RoleRecordInRoom>();
            lstBuy.Clear();
            var maxbuy = lstResult[0].buy;
            for (int i = 0; i < lstResult.Count; ++i)
            {
                if (lstResult[i].buy == maxbuy)
                {
                    lstBuy.Add(lstResult[i]);
                }
                else
                {
                    break;
                }
            }

            if (lstBuy.Count == 1)
            {
                worker = lstBuy[0];
                return worker;
            }
        }
        return worker;
    }

    public void OnClickShark()
    {
        RoleRecordInRoom shark = GetShark();
        // Role ID 0 has no profile to request, so the analysis form is not opened for it.
        if (shark == null || shark.roleid == 0)
        {
            return;
        }
        UIAnalysis form = UIFormManager.OpenForm<UIAnalysis>(UILayerType.LATER_UP, UIForm.ShowHideDirection.right_in, UIForm.ShowHideDirection.none, UIAnchorType.CENTER, true, null, true, null);
        if(form!=null)  
        {
            form.ClearData();
            form.iTempRoleID = shark.roleid;
            UIWaitBlock.ShowUI(StringUtility.Localize(20000125, "获取信息中..."), 8.0f, true, false, true);
            NetUtility.Send<GetOtherInfo_Req>(new GetOtherInfo_Req() { roleid = shark.roleid }, -1, 2, string.Empty);
        }
    }
    public void OnClickFish()
    {
        RoleRecordInRoom bigfish = GetBigFish();
        if (bigfish == null || bigfish.roleid == 0)
        {
            return;
        }
        UIAnalysis form = UIFormManager.OpenForm<UIAnalysis>(UILayerType.LATER_UP, UIForm.ShowHideDirection.right_in, UIForm.ShowHideDirection.none, UIAnchorType.CENTER, true, null, true, null);
        if (form != null)
        {
            form.ClearData();
            form.iTempRoleID = bigfish.roleid;
            UIWaitBlock.ShowUI(StringUtility.Localize(20000125, "获取信息中..."), 8.0f, true, false, true);
            NetUtility.Send<GetOtherInfo_Req>(new GetOtherInfo_Req() { roleid = bigfish.roleid }, -1, 2, string.Empty);
        }
    }
    public void OnClickRichman()
    {
        // A copy is used here for the same reason as in SetVipInfo: GetTyrant sorts its argument.
        List<RoleRecordInRoom> lstAllInfo = new List<RoleRecordInRoom>();
        lstAllInfo.Clear();
        foreach (var v in mInfo.roleinfo)
        {
            lstAllInfo.Add(v);
        }
        RoleRecordInRoom tyrant = GetTyrant(lstAllInfo);
        if (tyrant == null || tyrant.roleid == 0)
        {
            return;
        }
        UIAnalysis form = UIFormManager.OpenForm<UIAnalysis>(UILayerType.LATER_UP, UIForm.ShowHideDirection.right_in, UIForm.ShowHideDirection.none, UIAnchorType.CENTER, true, null, true, null);
        if (form != null)
        {
            form.ClearData();
            form.iTempRoleID = tyrant.roleid;
            UIWaitBlock.ShowUI(StringUtility.Localize(20000125, "获取信息中..."), 8.0f, true, false, true);
            NetUtility.Send<GetOtherInfo_Req>(new GetOtherInfo_Req() { roleid = tyrant.roleid }, -1, 2, string.Empty);
        }
    }
    public void OnClickWorker()
    {
        // A copy is used because GetWorker sorts its argument.
        List<RoleRecordInRoom> lstAllInfo = new List<RoleRecordInRoom>();
        lstAllInfo.Clear();
        foreach (var v in mInfo.roleinfo)
        {
            lstAllInfo.Add(v);
        }
        RoleRecordInRoom worker = GetWorker(lstAllInfo);
        if (worker == null || worker.roleid == 0)
        {
            return;
        }
        UIAnalysis form = UIFormManager.OpenForm<UIAnalysis>(UILayerType.LATER_UP, UIForm.ShowHideDirection.right_in, UIForm.ShowHideDirection.none, UIAnchorType.CENTER, true, null, true, null);
        if (form != null)
        {
            form.ClearData();
            form.iTempRoleID = worker.roleid;
            UIWaitBlock.ShowUI(StringUtility.Localize(20000125, "获取信息中..."), 8.0f, true, false, true);
            NetUtility.Send<GetOtherInfo_Req>(new GetOtherInfo_Req() { roleid = worker.roleid }, -1, 2, string.Empty);
        }
    }

    public void OnClickOpenTitle()
    {
        if (goTitle && !goTitle.activeInHierarchy)
        {
            goTitle.SetActive(true);       
        }
    }

    public void OnClickCloseTitle()
    {
        if (goTitle && goTitle.activeInHierarchy)
        {
            goTitle.SetActive(false);       
        }
    }
    public void OnClickShare()
    {
        // The title overlay is closed before the capture starts.
        OnClickCloseTitle();
        ScreenShotUtility.ScreenShotToBytes(grPreab, GetBytesCallBack,640);
    }
    public void GetBytesCallBack(byte[] btyes)
    {
        UIShare.OpenShareWnd(SHARE_TYPE.ST_PIC, StringUtility.Localize(50070021, "德友圈-战局详细"), "", "http://www.share-site.example", btyes, "UIStatistics");
    }
}
