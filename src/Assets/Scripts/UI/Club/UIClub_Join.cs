using System.Collections.Generic;

using UnityEngine;
using GameProtocol;
/// <summary>
/// Club-join screen with two levels chosen by ConfCity.CurLevel. Level 0 lists first-level areas
/// (Init0). Level 1 lists the sub-areas of SelectMotherID (Init), three cities to a row.
/// </summary>
public class UIClub_Join : MonoBehaviour {
    public GameObject Target;
    public GameObject goDragPanel0;               //滚动区域对象0
    public GameObject goDragPanel;               //滚动区域对象
    public GameObject AreaObjectList;             //热门list
    public GameObject AreaTitle;                  //Title
    public GameObject AreaInfo;                   //具体对象
    public GameObject CityInfo;                   //具体城市对象
    public UIGrid AreaGrid;
    public UIInput ui_Input;
    public GameObject NoneInfo;
    public GameObject AreaObjectList0;             //热门list0
    public GameObject AreaTitle0;                  //Title0
    public GameObject AreaInfo0;                   //具体对象0
    public GameObject NoneInfo0;
    public UIGrid AreaGrid0;

    List<GameObject> listObj = new List<GameObject>();
    public List<GameObject> listObj0 = new List<GameObject>();
    /// <summary>
    /// Static, so it applies across instances. While set, Update ignores the back key and the
    /// gesture, and btnBack at level 0 returns to UIMe instead of requesting the club list.
    /// </summary>
    static bool m_bCallFromNewPlayer = false;
    public static void SetCallFromNewPlayer(bool b)
    {
        m_bCallFromNewPlayer = b;
    }

    /// <summary>
    /// The templates are hidden before building so they never show as list entries. A CurLevel
    /// other than 0 or 1 builds nothing.
    /// </summary>
    public void _Show()
    {
        if (goDragPanel0)
        {
            goDragPanel0.SetActive(false);
        }

        if (goDragPanel)
        {
            goDragPanel.SetActive(false);
        }

        if (AreaTitle0)
        {
            AreaTitle0.SetActive(false);
        }

        if (AreaInfo0)
        {
            AreaInfo0.SetActive(false);
        }

        if (AreaTitle)
        {
            AreaTitle.SetActive(false);
        }

        if (AreaInfo)
        {
            AreaInfo.SetActive(false);
        }

        if (CityInfo)
        {
            CityInfo.SetActive(false);
        }

        if (Singleton<ConfCity>.Instance.CurLevel == 0)
        {
            Init0();
        }
        else if (Singleton<ConfCity>.Instance.CurLevel == 1)
        {
            // Passing false keeps the current scroll position instead of jumping to the top.
            Init(false);
        }
    }

    public void Init0()
    {
        Reset0();
        int i = 0;
        bool b1 = true;
        bool b2 = true;

        if (goDragPanel0)
        {
            goDragPanel0.SetActive(true);
        }

        if (goDragPanel)
        {
            goDragPanel.SetActive(true);
        }

        // On null this returns with the panels active but without calling UpdateNoneObj or
        // Reposition.
        Dictionary<int, CfgDef.CFG_City> mDicFirst = Singleton<ConfCity>.Instance.GetFirstList();
        if (mDicFirst == null) return;
        // Each section title is inserted once, before the first entry of its type: type 1 gets the
        // hot title and type 2 the other title. Entries of any other type get no title. i counts
        // titles and entries alike. Example: types [1,1,2] give title 0, entries 1-2, title 3,
        // entry 4, and i ends at 5.
        foreach (KeyValuePair<int, CfgDef.CFG_City> item in mDicFirst)
        {
            if (b1 && item.Value.m_Type == 1)
            {
                b1 = false;
                DrawHotTitle0(StringUtility.Localize(30000011, "热门区域"), i);
                i++;
            }
            else if (b2 && item.Value.m_Type == 2)
            {
                b2 = false;
                DrawHotTitle0(StringUtility.Localize(30000012, "其他区域"), i);
                i++;
            }
            DrawAreaInfo0(i, item.Value);
            i++;
        }

        GameObject gameObject = GameObject.Find("GameFramework");
        UIAnim mAnim = gameObject.GetComponent<UIAnim>();
        // The count passed here includes title rows.
        mAnim.UpdateNoneObj(i, AreaGrid0, NoneInfo0);

        AreaGrid0.Reposition();
    }

    /// <summary>
    /// n counts the free slots left in the current row, so each row holds up to three cities. A new
    /// section title always starts a new row, even if the previous one is not full. Example: five
    /// type-0 entries give a title, then rows of 3 and 2. n starts at 0, so the first entry always
    /// creates a row and gmAreaInfo is set before it is used.
    /// </summary>
    public void Init(bool isisReset = true)
    {
        Reset();

        int i = 0;
        bool b1 = true;
        bool b2 = true;
        bool b3 = true;
        int n = 0;

        if (goDragPanel0)
        {
            goDragPanel0.SetActive(true);
        }

        if (goDragPanel)
        {
            goDragPanel.SetActive(true);
        }

        // Sets the vertical scrollbar to 0 to start from the top.
        if (isisReset)
        {
            UIScrollView GameTypeList = goDragPanel.GetComponent<UIScrollView>();
            if (GameTypeList)
            {
                GameTypeList.verticalScrollBar.value = 0;
            }
        }

        GameObject gmAreaInfo = null;
        Dictionary<int, CfgDef.CFG_City> mDicSub = Singleton<ConfCity>.Instance.GetSecoudSubList(Singleton<ConfCity>.Instance.SelectMotherID);
        foreach (KeyValuePair<int, CfgDef.CFG_City> item in mDicSub)
        {
            if (b1 && item.Value.m_Type == 0)
            {
                b1 = false;
                DrawHotTitle(Singleton<ConfCity>.Instance.SelectMotherName, i);
                i++;
                gmAreaInfo = DrawAreaInfo(i);
                i++;
                n = 2;
            }
            else if (b2 && item.Value.m_Type == 1)
            {
                b2 = false;
                DrawHotTitle(StringUtility.Localize(30000008, "热门城市"), i);
                i++;
                gmAreaInfo = DrawAreaInfo(i);
                i++;
                n = 2;
            }
            else if (b3 && item.Value.m_Type == 2)
            {
                b3 = false;
                DrawHotTitle(StringUtility.Localize(30000009, "热门省份"), i);
                i++;
                gmAreaInfo = DrawAreaInfo(i);
                i++;
                n = 2;
            }
            else if (n == 0)
            {
                n = 2;
                gmAreaInfo = DrawAreaInfo(i);
                i++;
            }
            else
            {
                n--;
            }

            // City cells are children of their row and are not tracked in listObj. They are
            // destroyed with the row, because destroying a GameObject also destroys its children.
            GameObject go = GameObject.Instantiate(CityInfo) as GameObject;
            go.transform.parent = gmAreaInfo.transform;
            go.transform.localPosition = new Vector3(0, 0, 0);
            go.transform.localRotation = Quaternion.identity;
            go.transform.localScale = Vector3.one;
            go.SetActive(true);
            Area_JoinClub AreaInfo = go.GetComponent<Area_JoinClub>();
            AreaInfo.mName.text = item.Value.m_Name;
            AreaInfo.m_City = item.Value;
        }

        GameObject gameObject = GameObject.Find("GameFramework");
        UIAnim mAnim = gameObject.GetComponent<UIAnim>();
        // i counts titles and rows, not cities.
        mAnim.UpdateNoneObj(i, AreaGrid, NoneInfo);

        AreaGrid.Reposition();
    }

    /// <summary>
    /// Destroy only takes effect at the end of the frame, so each object is deactivated first.
    /// Otherwise old entries would still be live when the new list is repositioned in the same
    /// frame.
    /// </summary>
    public void Reset0()
    {
        foreach (GameObject go in listObj0)
        {
            go.SetActive(false);
            GameObject.Destroy(go);
        }
        listObj0.Clear();
    }
    public void Reset()
    {
        foreach (GameObject go in listObj)
        {
            go.SetActive(false);
            GameObject.Destroy(go);
        }
        listObj.Clear();
    }

    public void DrawHotTitle0(string HotName, int i)
    {
        GameObject go = GameObject.Instantiate(AreaTitle0) as GameObject;
        // The zero-padded prefix makes name order match creation order up to index 9999, e.g. 7
        // gives "0007".
        go.name = string.Format("{0:D4}", i) + go.name;
        go.transform.parent = AreaObjectList0.transform;
        go.transform.localPosition = new Vector3(0, 0, 0);
        go.transform.localRotation = Quaternion.identity;
        go.transform.localScale = Vector3.one;
        go.SetActive(true);

        UnityEngine.Transform trans_Label = go.gameObject.transform.FindChild("Label");
        UILabel lable_Label = trans_Label.GetComponent<UILabel>();
        lable_Label.text = HotName;

        listObj0.Add(go);
    }

    public void DrawHotTitle(string HotName,int i)
    {
        GameObject go = GameObject.Instantiate(AreaTitle) as GameObject;
        go.name = string.Format("{0:D4}",i) + go.name;
        go.transform.parent = AreaObjectList.transform;
        go.transform.localPosition = new Vector3(0,0,0);
        go.transform.localRotation = Quaternion.identity;
        go.transform.localScale = Vector3.one;
        go.SetActive(true);

        UnityEngine.Transform trans_Label = go.gameObject.transform.FindChild("Label");
        UILabel lable_Label = trans_Label.GetComponent<UILabel>();
        lable_Label.text = HotName;

        listObj.Add(go);
    }

    public GameObject DrawAreaInfo0(int i, CfgDef.CFG_City cCity)
    {
        GameObject go = GameObject.Instantiate(AreaInfo0) as GameObject;
        go.name = string.Format("{0:D4}", i) + go.name;
        go.transform.parent = AreaObjectList0.transform;
        go.transform.localPosition = new Vector3(0, 0, 0);
        go.transform.localRotation = Quaternion.identity;
        go.transform.localScale = Vector3.one;

        Area_JoinClub AreaInfo = go.GetComponent<Area_JoinClub>();
        if (AreaInfo)
        {
            AreaInfo.mName.text = cCity.m_Name;
            AreaInfo.m_City = cCity;
        }
        go.SetActive(true);
        listObj0.Add(go);

        return go;
    }

    public GameObject DrawAreaInfo(int i)
    {
        GameObject go = GameObject.Instantiate(AreaInfo) as GameObject;
        go.name = string.Format("{0:D4}", i) + go.name;
        go.transform.parent = AreaObjectList.transform;
        go.transform.localPosition = new Vector3(0, 0, 0);
        go.transform.localRotation = Quaternion.identity;
        go.transform.localScale = Vector3.one;
        go.SetActive(true);
        listObj.Add(go);

        return go;
    }

    /// <summary>
    /// The gesture flag is cleared when read, so one gesture triggers one back action. It is
    /// ignored while the search input is pressed.
    /// </summary>
    private void Update()
    {
        if (m_bCallFromNewPlayer)
        {
            return;
        }

        if (Application.platform == RuntimePlatform.Android)
        {
           if (Input.GetKeyDown(KeyCode.Escape))
            {
                btnBack();
            }
        }
        if (UICamera.IsPressed(ui_Input.gameObject))
        { }
        else
        {
            UISystem ui = UISystem.FindObjectOfType<UISystem>();
            if (ui != null && ui.isGesture)
            {
                ui.isGesture = false;
                btnBack();
            }
        }
    }


    public void btnGoSearch()
    {
        // Text containing filtered words is rejected with a message and no request is sent.
        if (Singleton<WordFilterMgr>.Instance.IsFilted(ui_Input.value))
        {
            HUDInfo.ShowErrorMsg(StringUtility.Localize(20000322, "有非法字符,请检查后重新输入"));
        }
        else
        {
            ClubProtocol.SendLookupClub(ui_Input.value, 0);//搜索查看
        }
    }

    public void btnMailList()
    {
        UIFormManager.OpenForm<UIMailList>();
    }


    public void btnBack()
    {
        // Back is ignored while a message box or wait block is showing.
        if (UIFormManager.IsActive<UIMessageBox>() || UIWaitBlock.IsShowed())
        {
            return;
        }

        // Level 1 steps back to level 0 on this same screen and rebuilds the area list. Only at
        // level 0 does back leave the screen.
        if (Singleton<ConfCity>.Instance.CurLevel == 1)
        {
            Singleton<ConfCity>.Instance.CurLevel = 0;

            Animation ani = base.gameObject.GetComponent<Animation>();
            if (ani)
            {
                ani.Play("Anim_ClubJoin1");
			}
            Init0();
        }
        else
        {
            // The flag is cleared before UIMe is reopened at FindClub, so later back actions take
            // the normal club-list path.
            if (m_bCallFromNewPlayer)
            {
                m_bCallFromNewPlayer = false;
                UIMe me = UIFormManager.OpenForm<UIMe>();
                if (me)
                {
                    me._ReShowMeUI(UIMeTypeEnum.FindClub);
                }
            }
            else
            {
                // The switch flag is set before the request is sent, so it is already in place
                // when the response is handled.
                ClubManager.Instance.isSwitchUI_GetClubList = true;
                ClubProtocol.SendGetClubList();
            }
        }
    }
}
