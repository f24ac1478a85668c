using System;
using System.Collections;
using System.Collections.Generic;
using CfgDef;
using GameProtocol;
using UnityEngine;

/// <summary>
/// Stats panel for one player. It registers with FriendMgr while shown, so OnShowOtherRoleInfo
/// receives role info replies.
/// </summary>
public class UIAnalysis : UIForm, FriendMgr.Listener
{
    public UIPortraitComponent Portrait;

    //background
    public UILabel lbCreater;
    public UILabel lbID;

    //4 grids
    public UILabel lbTG;
    public UILabel lbTH;
    public UILabel lbVPIP;
    public UILabel lbWR;
    public UISprite spWR;

    public GameObject goHandsPerDay;
    public UILabel lbHpD;

    //4 grids for vip
    public UILabel lbWG;
    public UILabel lbR100;
    public UILabel lbTB;
    public UILabel lbAB;
    public UILabel lbTR;
    public UILabel lbAR;
    public UILabel lbPFR;
    public UILabel lbAF;

    //career
    public GameObject uiCareerItem;
    public GameObject NoneInfo;
    public UIGrid tbItem;
    public GameObject goDetail;
    public GameObject goCareer;
    public UILabel lbCareer;
    public UISprite spCareer;
    public UILabel lbCheck;
    private bool isInit;
    private bool isShowCarrer;

    private float AnimTime = 1;

    public GameObject goShowSreenShot;
    public UISprite spBg;

    private string m_name;
    private int m_id;
    private int m_icon;
    private RoleExploits m_roleinfo;
    // 请求查看的玩家ID（只显示这位玩家的 GetOtherInfo_Res）
    public int iTempRoleID = 0;

    public GameObject goBackBtn;

    public void ChanagePlayerRemark(int iPlayerID, string strRemark, RemarkTagType reTag = RemarkTagType.NONE)
    {
    }

    private Color cDoing = new Color(129.0f / 255.0f, 131.0f / 255.0f, 137.0f / 255.0f);
    private Color cComplete = new Color(83.0f / 255.0f, 191.0f / 255.0f, 227.0f / 255.0f);

    private List<GameObject> lstGo = new List<GameObject>();

    private int iCity;

    private bool isMan;
    private string strCarrerName;

    public UIPortraitComponent PortraitTwo;
    public UILabel lbCarrerTips;
    public UISprite spCarrerTips;
    public UILabel lbRoleName;
    public UISprite spSex;
    public UILabel lbRoleID;
    public UILabel lbCity;

    protected override void _OnShow()
    {
        // Registered on show and removed on hide. OnBack also removes it, but only if it is still
        // registered.
        Singleton<FriendMgr>.Instance.AddListener(this);

        base._OnShow();
    }

    protected override void _OnHide()
    {
        Singleton<FriendMgr>.Instance.RemoveListener(this);

        base._OnHide();
    }

    public void OnShowOtherRoleInfo(RoleInfo mrole)
    {
        // Replies for any other role are ignored, so only the player requested through iTempRoleID
        // fills the panel.
        if (mrole.roleid == iTempRoleID)
        {
            SetAnalysisData(mrole);
        }
    }

    public void ClearData()
    {
        if (goDetail)
        {
            goDetail.SetActive(true);
        }
        if (goCareer)
        {
            goCareer.SetActive(false);
        }
        if (lbCheck)
        {
            lbCheck.gameObject.SetActive(false);
        }
        if (lbCareer)
        {
            lbCareer.text = string.Empty;
        }
        if (spCareer)
        {
            spCareer.gameObject.SetActive(false);
        }

        lbCreater.text = string.Empty;
        lbID.text = string.Empty;

        lbTG.text = "-";
        lbTH.text = "-";
        lbVPIP.text = "-";
        lbWR.text = "-";
        if (goHandsPerDay) goHandsPerDay.SetActive(false);
        lbHpD.text = string.Empty;

        lbWG.text = "-";
        lbR100.text = "-";
        lbTB.text = "-";
        lbAB.text = "-";
        lbAR.text = "-";
        lbTR.text = "-";
        lbPFR.text = "-";
        lbAF.text = "-";

        // After this, SetAnalysisData no longer calls ClearData, so later calls overwrite labels
        // without resetting them first.
        isInit = true;
        isShowCarrer = false;
    }

    /// <summary>
    /// 根据盈利值确定字颜色
    /// </summary>
    /// <param name="n">盈利正为绿 亏损为红</param>
    /// <returns></returns>
    public static Color GetScoreNumDisplayColor(int n)
    {
        // Positive n gives the (230,81,81) colour, negative n gives (88,214,141), and zero gives
        // grey.
        if (n > 0)
        {
            return new Color(230.0f / 255.0f, 81.0f / 255.0f, 81.0f / 255.0f);
        }
        if (n < 0)
        {
            return new Color(88.0f / 255.0f, 214.0f / 255.0f, 141.0f / 255.0f);
        }
        return Color.grey;
    }

    public void SetAnalysisData(RoleInfo mrole)
    {
        if (!isInit)
        {
            ClearData();
        }

        string name = mrole.rolebaseinfo.name;

        // A friend remark replaces the server name only for other players, and only when FriendMgr
        // returns a non-null remark.
        if (mrole.roleid != AvatarUtility.GetPlayerID())
        {
            string remarkName = Singleton<FriendMgr>.Instance.GetRemarkNameByPlayerID(mrole.roleid);
            if (remarkName != null)
            {
                name = remarkName;
            }
        }

        // Name, id, icon and exploits are cached for ShowBaseInfo, OnShowCareer and
        // OnClickAnalysisStyle.
        int id = mrole.roleid;
        int icon = mrole.rolebaseinfo.icon;

        RoleExploits re = mrole.roleexploits;

        m_name = name;
        m_id = id;
        m_icon = icon;
        m_roleinfo = re;

        iCity = mrole.rolebaseinfo.city;
        isMan = mrole.rolebaseinfo.sex;

        lbCreater.text = name;
        lbID.text = "ID:" + id;

        if (Portrait)
        {
            Portrait.SetPortrait(icon);
        }

        // With no exploits, only name, ID and portrait are filled and the stat labels keep "-".
        // m_roleinfo is then null for the career view.
        if (re == null) return;

        //4 grids
        lbTG.text = re.tg.ToString();
        lbTH.text = re.th.ToString();
        // The chained assignment keeps the career name for the tips label in ShowBaseInfo.
        lbCareer.text = strCarrerName = Singleton<ConfCareer>.Instance.GetCarreName(re.th);

        // The sprite is kept 8 units wider than the career text so it stays behind the text as a
        // padded background.
        spCareer.width = lbCareer.width + 8;

        if (!lbCareer.gameObject.activeInHierarchy)
            lbCareer.gameObject.SetActive(true);
        if (!spCareer.gameObject.activeInHierarchy)
            spCareer.gameObject.SetActive(true);

        // lbCheck is placed just right of the career sprite, offset by half its own width.
        lbCheck.transform.localPosition = new Vector3(spCareer.transform.localPosition.x + spCareer.width + lbCheck.width / 2,
            lbCheck.transform.localPosition.y, lbCheck.transform.localPosition.z);
        if (!lbCheck.gameObject.activeInHierarchy)
            lbCheck.gameObject.SetActive(true);

        // The th > 0 guard avoids dividing by zero. The result is a truncated integer percentage,
        // e.g. vph 37, th 120 gives 3700 / 120 = 30.
        if (re.th > 0)
        {
            int vpip = re.vph * 100 / re.th;

            StartCoroutine("lbVPLogic", vpip);
        }

        if (re.vph > 0)
        {
            // Win rate as a fraction of voluntarily played hands, e.g. wh 12, vph 40 gives 0.3.
            // With vph 0 the ring is filled and lbWR keeps "-".
            float ftemp = ((float)re.wh) / ((float)re.vph);

            StartCoroutine("spWRRotationLogic", ftemp);
        }
        else
        {
            spWR.fillAmount = 1;
        }

        // 每日手数 (军衔积分/已登录天数) 自己可见
        if (id == Singleton<PlayerMain>.Instance.MainRole.roleid && re.th > 0)
        {
            DateTime createTime = Singleton<ServerTime>.Instance.GetDateTimeByTime32(AvatarUtility.GetPlayerCreateTime());
            DateTime curTime = Singleton<ServerTime>.Instance.GetDateTimeByTime32(
                Singleton<ServerTime>.Instance.CurServerTime);

            TimeSpan ts = curTime - createTime;
            // Days are truncated and then 1 is added, so the creation day counts as day one. E.g.
            // 2.5 days gives 3, and th 300 shows 100.
            int playingDays = (int)ts.TotalDays + 1;
            // A creation time later than the current time could make this zero or negative, so the
            // label stays hidden then.
            if (playingDays > 0)
            {
                lbHpD.text = (re.th / playingDays).ToString();
                if (goHandsPerDay) goHandsPerDay.SetActive(true);
            }
        }

        //4 grids for vip
        if (AvatarUtility.GetPlayerVip() > 201)
        {
            lbWG.text = re.wg.ToString();// wg
            // The result per 100 hands needs at least 100 hands. E.g. tr 500, th 250 gives 200.
            // Integer division truncates toward zero.
            if (re.th >= 100)
            {
                lbR100.text = (re.tr > 0 ? "+" : string.Empty) + (re.tr * 100 / re.th);
                lbR100.color = GetScoreNumDisplayColor(re.tr);
            }

            lbTB.text = re.tb.ToString(); // tb

            if (re.tg > 0)
                lbAB.text = (re.tb / re.tg).ToString();// ab = tb/tg

            lbTR.text = (re.tr > 0 ? "+" : string.Empty) + re.tr;
            lbTR.color = GetScoreNumDisplayColor(re.tr);

            if (re.tg > 0)
            {
                // tr / tg is integer division truncated toward zero. E.g. tr -5, tg 10 gives 0,
                // shown without a sign and coloured grey.
                lbAR.text = (re.tr / re.tg > 0 ? "+" : string.Empty) + (re.tr / re.tg);// ar = tr/tg
                lbAR.color = GetScoreNumDisplayColor(re.tr / re.tg);
            }
            if (re.th > 0)
            {
                int nVPIP = re.vph * 100 / re.th;
                // nPFR and nVPIP are passed in that order to UIAnalysisStyle.AnalysisPFR, and its
                // result indexes ePFRColor.
                int nPFR = re.pbh * 100 / re.th;
                lbPFR.text = string.Format("{0}%", nPFR);// pfr = pbh/th
                lbPFR.color = UIAnalysisStyle.ePFRColor[(int)UIAnalysisStyle.AnalysisPFR(nPFR, nVPIP)];
            }

            if (re.cn > 0)
            {
                // Aggression factor, e.g. bn 6, rn 3, cn 5 gives 1.8, shown with one decimal.
                float fAF = (float)(re.bn + re.rn) / (float)re.cn;
                lbAF.text = string.Format("{0:f1}", fAF);
                lbAF.color = UIAnalysisStyle.eAFColor[(int)UIAnalysisStyle.AnalysisAF(fAF)];
            }
        }
    }

    /// <summary>
    /// Counts the VPIP label up from 0 over about AnimTime seconds. E.g. vpip 30 at a target of 30
    /// fps adds 1 per frame.
    /// </summary>
    IEnumerator lbVPLogic(int vpip)
    {
        float fTemp = 0;

        float speed = vpip / (AnimTime * Application.targetFrameRate);
        // Covers vpip 0 and a non-positive Application.targetFrameRate, which would otherwise
        // never advance the loop.
        if (speed <= 0)
        {
            lbVPIP.text = string.Format("{0}%", vpip);
            yield break;
        }

        while (fTemp < vpip)
        {
            // The last step is clamped so the label ends exactly on vpip.
            if ((fTemp + speed) >= vpip)
            {
                fTemp = vpip;
            }
            else
            {
                fTemp += speed;
            }

            lbVPIP.text = string.Format("{0}%", (int)fTemp);

            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Animates the win-rate ring. Fill maps the rate into 0.08..0.92, e.g. 0 gives 0.08 and 1
    /// gives 0.92.
    /// </summary>
    IEnumerator spWRRotationLogic(float ftemp)
    {
        float fTemp = 0;

        float speed = ftemp / (AnimTime * Application.targetFrameRate);

        float fill = 0.0f;

        float z = 0.0f;

        // The instant path sets fill and text but leaves the ring's rotation unchanged.
        if (speed <= 0)
        {
            fill = 0.08f + ftemp * 0.84f;

            lbWR.text = string.Format("{0:f0}%", ftemp * 100);

            spWR.fillAmount = fill;
            yield break;
        }

        while (fTemp < ftemp)
        {
            if ((fTemp + speed) >= ftemp)
            {
                fTemp = ftemp;
            }
            else
            {
                fTemp += speed;
            }
            fill = 0.08f + fTemp * 0.84f;

            lbWR.text = string.Format("{0:f0}%", fTemp * 100);

            spWR.fillAmount = fill;

            //计算旋转 100 -13
            z = -(180 - ((100 - fill * 100 - (13) + 0.06f * fill * 100) * 3.6f));

            spWR.gameObject.transform.localRotation = Quaternion.Euler(
                spWR.gameObject.transform.localRotation.x,
                spWR.gameObject.transform.localRotation.y,
                z);
            yield return new WaitForEndOfFrame();
        }
    }

    //////////////////////////////////////////////////////////////////////////

    public void OnClickCheckCareer()
    {
        // The career panel is built once until ClearData resets isShowCarrer.
        if (!isShowCarrer)
        {
            OnShowCareer();
            ShowBaseInfo();
        }
    }

    /// <summary>
    /// Uses only values cached by the last SetAnalysisData call.
    /// </summary>
    private void ShowBaseInfo()
    {
        if (PortraitTwo)
        {
            PortraitTwo.SetPortrait(m_icon);
        }
        lbRoleName.text = m_name;
        lbRoleID.text = "ID:" + m_id;
        lbCarrerTips.text = strCarrerName;
        spCarrerTips.width = lbCarrerTips.width + 8;
        lbCity.text = Singleton<ConfCity>.Instance.GetCityName(iCity);
        // When TagDef.isLimit is set, the sex icon is hidden and not positioned.
        if (TagDef.isLimit) spSex.gameObject.SetActive(false);
        else
        {
            spSex.gameObject.SetActive(true);
            bool temp = isMan;
            if (temp) spSex.spriteName = "male";
            else spSex.spriteName = "female";

            float roleNameWith = lbRoleName.width;

            // The icon sits to the right of the name, half the name's width plus the icon's own
            // width past the name's x.
            spSex.transform.localPosition = new Vector3(lbRoleName.transform.localPosition.x + roleNameWith / 2 + spSex.width, spSex.transform.localPosition.y, spSex.transform.localPosition.z);
        }
    }

    /// <summary>
    /// Rebuilds the career tier list from config, destroying the items made by any earlier call.
    /// </summary>
    private void OnShowCareer()
    {
        if (goCareer)
        {
            goCareer.SetActive(true);
        }
        if (uiCareerItem)
        {
            // The template stays hidden; each clone is activated on its own.
            uiCareerItem.SetActive(false);
        }
        foreach (GameObject go in lstGo)
        {
            if (go)
            {
                Destroy(go);
            }

        }
        lstGo.Clear();
        int iPreHands = 0;
        var cfglist = Singleton<ConfCareer>.Instance.GetCareerConf();
        if (cfglist == null)
            return;

        bool bDoing = false;
        // Tiers already reached are marked done. The first unreached tier shows progress, and the
        // loop stops there.
        for (int i = 0; i < cfglist.Count; ++i)
        {
            CFG_Career career = cfglist[i];
            if (career == null)
                continue;

            var item = Instantiate(uiCareerItem) as GameObject;
            // The zero-padded index prefix, e.g. "0003", makes item names sort in config order.
            item.name = string.Format("{0:D4}", i) + item.name;
            item.transform.parent = tbItem.transform;
            item.transform.localPosition = Vector3.zero;
            item.transform.localRotation = Quaternion.identity;
            item.transform.localScale = Vector3.one;
            item.SetActive(true);

            var go = item.GetComponent<UIAnalysisCareer_Item>();

            go.lbTitle.text = career.m_title;
            go.lbHands.text = career.m_desc;
            go.lbGold.text = career.m_gold.ToString();
            go.lbDiamond.text = career.m_diamond.ToString();

            if (m_roleinfo.th >= career.m_hands)
            {
                go.goDoing.SetActive(false);
                go.lbState.gameObject.SetActive(true);
                go.lbState.text = StringUtility.Localize(40010055, "已达成!");
                go.lbState.color = cComplete;
                go.goTips.SetActive(false);
                lstGo.Add(item);
            }
            else
            {
                if (!bDoing)
                {
                    go.goDoing.SetActive(true);
                    go.lbState.gameObject.SetActive(false);
                    // Progress is measured from the previous tier's threshold (0 for the first
                    // tier). E.g. previous 100, next 500, th 300 gives 200 / 400 = 0.5, shown as
                    // "50%".
                    float ftemp = (float)(m_roleinfo.th - iPreHands) / (career.m_hands - iPreHands);

                    go.lbDoing.text = string.Format("{0:F0}", ftemp * 100) + "%";
                    go.lbDoing.color = cComplete;
                    go.spDoing.fillAmount = ftemp;
                    go.goTips.SetActive(true);
                    bDoing = true;
                    lstGo.Add(item);
                    break;
                }
                else
                {
                    go.goDoing.SetActive(false);
                    go.lbState.gameObject.SetActive(true);
                    go.lbState.text = StringUtility.Localize(40010056, "进行中!");
                    go.lbState.color = cDoing;
                    go.goTips.SetActive(false);
                    lstGo.Add(item);
                }
            }
            // Used as the base for the next tier's progress.
            iPreHands = career.m_hands;
        }

        GameObject gameFramwork = GameObject.Find("GameFramework");
        var ui = gameFramwork.GetComponent<UIAnim>();
        ui.UpdateNoneObj(lstGo.Count, tbItem, NoneInfo);

        tbItem.Reposition();
        isShowCarrer = true;
    }

    public void OnClickAnalysisStyle()
    {
        // ClearData runs before the data is set so no values from an earlier player remain.
        var ui = UIFormManager.OpenForm<UIAnalysisStyle>();
        if (ui != null)
        {
            ui.ClearData();
            ui.SetAnalysisStyleData(m_name, m_id, m_icon, m_roleinfo);
        }
    }

    private void Update()
    {
        // The Android back key is ignored while the share window is open.
        if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
        {
            if (!UIShare.IsOpened())
            {
                OnBack();
            }
        }

        // The gesture flag is reset here so one gesture triggers one back action.
        UISystem sys = FindObjectOfType(typeof(UISystem)) as UISystem;
        if (sys)
        {
            if (sys.isGesture)
            {
                sys.isGesture = false;
                OnBack();
            }
        }
    }

    public override void OnBack()
    {
        // An x below 600 is treated as the career panel being in view. Back then goes through
        // goBackBtn's OnClick instead of closing the form.
        if (goCareer.transform.localPosition.x < 600)
        {
            if (goBackBtn)
                goBackBtn.SendMessage("OnClick");

            return;
        }

        mDirection = ShowHideDirection.right_out;
        isDestroy = true;
        OnClose();

        // The guard prevents removing the listener a second time if _OnHide already did.
        if (Singleton<FriendMgr>.Instance.IsHaveListener(this))
        {
            Singleton<FriendMgr>.Instance.RemoveListener(this);
        }
    }

    public void OnClickShare()
    {
        // The captured bytes arrive asynchronously in GetBytesCallBack.
        ScreenShotUtility.ScreenShotToBytes1(goShowSreenShot, GetBytesCallBack,
            spBg.height, spBg.transform.localPosition.y, 640);
    }

    public void GetBytesCallBack(byte[] btyes)
    {
        UIShare.OpenShareWnd(SHARE_TYPE.ST_PIC, StringUtility.Localize(50070020, "德友圈-数据分析"),
            string.Empty, "http://www.share-site.example", btyes,"UIAnalysis");
    }
}
