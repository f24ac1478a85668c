using UnityEngine;
using System.Collections.Generic;

public class UIRank : UIForm
{
    public UILabel lbTitle;
    public UILabel lbArea;
    public UILabel lbLevel;

    public GameObject goRankItem;
    public UITable tbRank;

    public GameObject goPeople;
    public GameObject goClub;

    public UIToggle tgShark;
    public UIToggle tgBigFish;
    public UIToggle tgTyrant;
    public UIToggle tgWorker;

    public UIToggle tgHands;
    public UIToggle tgTakeIn;
    public UIToggle tgActiver;

    public UIToggle tgMonth;
    public UIToggle tgWeek;

    public enum RankType
    {
        SHARK=0,
        BIGFISH,
        TYRANT,
        WORKER,

        HANDS,
        TAKEIN,
        ACTIVES,
    }
    //当前的排行榜类型
    private RankType eumCurrRankType;

    public List<GameObject> lstGo = new List<GameObject>();

    private string strAllCity = string.Empty;
    private List<string> lstAllCityName = new List<string>();

    private List<string> lstAllLevel = new List<string>();
    private string strAllLevel = string.Empty;

    private string strCurrChooseCity = string.Empty;
    private string strCurrChooseLevel = string.Empty;

    public static int iRank = 1;
    private int iRankType = 1;
    private bool isMonthRank = true;

    /// <summary>
    /// Each show resets both filters to the "all" entries and reads the board kind from the static
    /// iRank. Set UIRank.iRank to 1 for personal or 2 for club before showing.
    /// </summary>
    protected override void _OnShow()
    {
        strAllCity = StringUtility.Localize(10000117, "所有城市");
        strAllLevel = StringUtility.Localize(10000118, "所有等级");
        lbArea.text = strAllCity;
        lbLevel.text = strAllLevel;

        strCurrChooseCity = strAllCity;
        strCurrChooseLevel = strAllLevel;

        iRankType = iRank;
        isMonthRank = true;

        // Must run after strAllCity and strAllLevel are localized, since both become the first
        // list entries.
        SetTwoListInfo();

        // Only the title is refreshed here; the people and club panels and their toggles are set
        // only by OnClickbtnSwitch.
        RushTitle();

        base._OnShow();
    }

    private void SetTwoListInfo()
    {
        lstAllCityName.Clear();
        Dictionary<int, CfgDef.CFG_City> pDic = Singleton<ConfCity>.Instance.GetSecoudSubList(100); //only for CN

        // A missing or empty city table returns before the level list is rebuilt, so lstAllLevel
        // keeps its previous contents.
        if (pDic == null || pDic.Count == 0)
        {
            return;
        }
        // Index 0 of each list is the localized "all" entry, followed by the config entries in
        // dictionary order.
        lstAllCityName.Add(strAllCity);
        foreach (KeyValuePair<int, CfgDef.CFG_City> kvp in pDic)
        {
            lstAllCityName.Add(kvp.Value.m_Name);
        }

        lstAllLevel.Clear();
        lstAllLevel.Add(strAllLevel);
        List<CfgDef.CFG_BetSet> BlindconfigList = Singleton<ConfBlindSet>.Instance.GetConfigs();
        if(BlindconfigList != null)
        {
            foreach (CfgDef.CFG_BetSet itm in BlindconfigList)
            {
                // For example, a small blind of 5 and a big blind of 10 give "5/10".
                string strInfo = itm.m_SmallBlind + "/" + itm.m_BigBlind;
                lstAllLevel.Add(strInfo);
            }
        }

    }

    //OnBack
    public void OnClickbtnBack()
    {
        OnClose();
    }

    /// <summary>
    /// Toggles between 1 (personal) and 2 (club). Any other value is logged and left unchanged.
    /// </summary>
    public void OnClickbtnSwitch()
    {
        if (iRankType == 1)
        {
            iRankType = 2;
        }
        else if (iRankType == 2)
        {
            iRankType = 1;
        }
        else
        {
            Debug.Log("iRankType error");
        }

        RushTitle();
        RushRankTypeGo();
    }

    /// <summary>
    /// The first checked toggle in this order wins. If none is checked, the previous type is kept.
    /// </summary>
    public void OnClickPerCheckBoxGroup()
    {
        if (tgShark.value == true)
        {
            eumCurrRankType = RankType.SHARK;
        }
        else if (tgBigFish.value == true)
        {
            eumCurrRankType = RankType.BIGFISH;
        }
        else if (tgTyrant.value == true)
        {
            eumCurrRankType = RankType.TYRANT;
        }
        else if (tgWorker.value == true)
        {
            eumCurrRankType = RankType.WORKER;
        }
        Debug.Log(eumCurrRankType);
    }

    /// <summary>
    /// The same rule applies to the club toggles: first checked wins, and none checked keeps the
    /// old type.
    /// </summary>
    public void OnClickClubCheckBoxGroup()
    {
        if (tgHands.value == true)
        {
            eumCurrRankType = RankType.HANDS;
        }
        else if (tgTakeIn.value == true)
        {
            eumCurrRankType = RankType.TAKEIN;
        }
        else if (tgActiver.value == true)
        {
            eumCurrRankType = RankType.ACTIVES;
        }
        Debug.Log(eumCurrRankType);
    }

    public void OnClickTimes()
    {
        if (tgMonth.value == true)
        {
            isMonthRank = true;
        }
        else if(tgWeek.value == true)
        {
            isMonthRank = false;
        }
    }

    //点击地区选择btn
    public void OnClickChooseArea()
    {
    }
    //地区选择的回调
    public void SendCityChooseMsg(string strname)
    {
        strCurrChooseCity = strname;
        lbArea.text = strname;
    }

    //级别选择的回调
    public void SendLevelChooseMsg(string strname)
    {
        strCurrChooseLevel = strname;
        lbLevel.text = strname;
    }

    public void OnClickChooseLevel()
    {
    }

    public void RushTitle()
    {
        if (iRankType == 1)
        {
            lbTitle.text = StringUtility.Localize(20000238, "个人排行榜");
        }
        else
        {
            lbTitle.text = StringUtility.Localize(20000239, "俱乐部排行榜");
        }
    }

    /// <summary>
    /// Selects the first toggle of the visible group and also sets the type directly.
    /// </summary>
    public void RushRankTypeGo()
    {
        if (iRankType == 1)
        {
            goPeople.SetActive(true);
            goClub.SetActive(false);
            tgShark.value = true;
            eumCurrRankType = RankType.SHARK;
        }
        else
        {
            goPeople.SetActive(false);
            goClub.SetActive(true);
            tgHands.value = true;
            eumCurrRankType = RankType.HANDS;
        }
    }

    /// <summary>
    /// Destroys every previously created row, then clones the hidden template once per entry. Row
    /// contents are not filled here.
    /// </summary>
    public void OnServerDateGet(List<CfgDef.RankRoleDate> lstdate)
    {
        if (tbRank == null || goRankItem == null)
        {
            return;
        }
        goRankItem.SetActive(false);
        foreach (GameObject go in lstGo)
        {
            if (go != null)
            {
                go.SetActive(false);
                Destroy(go);
            }
        }
        lstGo.Clear();

        for (int i = 0; i < lstdate.Count; i++)
        {
            GameObject pCityItem = (GameObject)Instantiate(goRankItem);
            // Resets the local transform after reparenting so the clone sits at the table origin
            // at unit scale.
            pCityItem.transform.parent = tbRank.transform;
            pCityItem.transform.localPosition = Vector3.zero;
            pCityItem.transform.localRotation = Quaternion.identity;
            pCityItem.transform.localScale = Vector3.one;
            pCityItem.SetActive(true);
            // Index 3 gives "4RoleItem03".
            pCityItem.name = string.Format("4RoleItem{0:D2}", i);

            lstGo.Add(pCityItem);
        }
    }
}
