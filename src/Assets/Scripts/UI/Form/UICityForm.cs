using UnityEngine;
using System.Collections.Generic;
using GameProtocol;

/// <summary>
/// Two-level area picker. The "0" objects list the top-level areas, and the others list the entries
/// under the selected area. ConfCity.CurLevel records the level: btnBack drops from 1 to 0, and at
/// any other level it closes the form.
/// </summary>
public class UICity : UIForm
{
    public GameObject goDragPanel0;
    public GameObject goDragPanel;
    public GameObject AreaObjectList;
    public GameObject AreaTitle;
    public GameObject AreaInfo;
    public GameObject CityInfo;
    public GameObject NoneInfo;
    public UIGrid AreaGrid;

    public GameObject AreaObjectList0;
    public GameObject AreaTitle0;
    public GameObject AreaInfo0;
    public GameObject NoneInfo0;
    public UIGrid AreaGrid0;

    public GameObject goCityPanel;

    public List<GameObject> listObj = new List<GameObject>();
    public List<GameObject> listObj0 = new List<GameObject>();
    protected override void _OnShow()
    {
        if (goDragPanel0) goDragPanel0.SetActive(false);
        if (goDragPanel) goDragPanel.SetActive(false);

        if (AreaTitle0) AreaTitle0.SetActive(false);
        if (AreaInfo0) AreaInfo0.SetActive(false);
        if (AreaTitle) AreaTitle.SetActive(false);
        if (AreaInfo) AreaInfo.SetActive(false);
        if (CityInfo) CityInfo.SetActive(false);

        // Every show starts at the top level, whatever level was left open last time.
        Singleton<ConfCity>.Instance.CurLevel = 0;
        Init0();

        base._OnShow();
    }

    public void Init0() 
    {
        Reset0();
        // it numbers every row drawn, titles included. It becomes the name prefix and the count
        // passed to UpdateNoneObj, so it stays 0 when nothing is drawn.
        int it = 0;
        bool first = true;
        bool second = true;
        if (goDragPanel0)  goDragPanel0.SetActive(true);
        if (goDragPanel) goDragPanel.SetActive(true);
        
        Dictionary<int, CfgDef.CFG_City> cityList = Singleton<ConfCity>.Instance.GetFirstList();
        // On a null list the old rows are already gone and UpdateNoneObj and Reposition are
        // skipped.
        if (cityList == null)
        {
            return;
        }
        
        foreach (KeyValuePair<int, CfgDef.CFG_City> kvp in cityList)
        {
            // Each header is drawn once, just before the first entry of its type. Entries of any
            // other type never get a header.
            if (first && kvp.Value.m_Type == 1)
            {
                first = false;
                DrawHotTitle0(StringUtility.Localize(30000011, "热门区域"), it);
                it++;
            }
            else if (second && kvp.Value.m_Type == 2)
            {
                second = false;
                DrawHotTitle0(StringUtility.Localize(30000012, "其他区域"), it);
                it++;
            }
           
            DrawAreaInfo0(it, kvp.Value);
            it++;
        }

        GameObject game;
        UIAnim anim;
        // Needs a "GameFramework" object carrying a UIAnim, looked up again on every rebuild.
        game = GameObject.Find("GameFramework");
        anim = game.GetComponent<UIAnim>();
        anim.UpdateNoneObj(it, AreaGrid0, NoneInfo0, 0);

        AreaGrid0.Reposition();
    }

    public void Init()
    {
        Reset();
        int it = 0;
        bool first = true;
        bool second = true;
        bool third = true;
        // judge counts the free cells left in the current row, so each row holds three cities.
        // With five cities and no header: 1 opens row A (judge 2), 2 and 3 fill it (1, 0), 4 opens
        // row B, and 5 joins it. A new header always starts a fresh row, even if the current one
        // is not full.
        int judge = 0;

        if (goDragPanel0)  goDragPanel0.SetActive(true);
        if (goDragPanel) goDragPanel.SetActive(true);

        UIScrollView drag = goDragPanel.GetComponent<UIScrollView>();
        // Each rebuild scrolls the sub-list back to the top.
        if (drag) drag.verticalScrollBar.value = 0;
        
        GameObject objAreaInfo = null;
        Dictionary<int, CfgDef.CFG_City> cityList = Singleton<ConfCity>.Instance.GetSecoudSubList(Singleton<ConfCity>.Instance.SelectMotherID);
        if (cityList == null)
        {
            return;
        }
        foreach (KeyValuePair<int, CfgDef.CFG_City> kvp in cityList)
        {
            if (first && kvp.Value.m_Type == 0)
            {
                first = false;
				DrawHotTitle(Singleton<ConfCity>.Instance.SelectMotherName, it);
                it++;
                objAreaInfo = DrawAreaInfo(it);             
                it++;
				judge = 2;
            }
            else if (second && kvp.Value.m_Type == 1)
            {
                second = false;
                DrawHotTitle(StringUtility.Localize(30000008, "热门城市"), it);
                it++;
                objAreaInfo = DrawAreaInfo(it);
                ++it;
				judge = 2;

            }
            else if (third && kvp.Value.m_Type == 2)
            {
                third = false;
				DrawHotTitle(StringUtility.Localize(30000009, "热门省份"), it);
                it++;
                objAreaInfo = DrawAreaInfo(it);

                it++;
				judge = 2;
            }
			else if (judge == 0)
			{
				judge = 2;
				objAreaInfo = DrawAreaInfo(it);
				it++;
			}
			else
            {
                judge--;
            }
            // judge starts at 0, so the first city always opens a row and objAreaInfo is set
            // before this point. City cells are not kept in listObj; they are destroyed along with
            // their parent row.
            GameObject item0 = GameObject.Instantiate(CityInfo)as GameObject;         
            item0.transform.parent = objAreaInfo.transform;
            item0.transform.localPosition = Vector3.zero;
            item0.transform.localRotation = Quaternion.identity;
            item0.transform.localScale = Vector3.one;
            item0.SetActive(true);

            Area area = item0.GetComponent<Area>();
            area.mName.text = kvp.Value.m_Name;
            area.m_City = kvp.Value;
        }

        GameObject game;
        UIAnim anim;
        game = GameObject.Find("GameFramework");
        anim = game.GetComponent<UIAnim>();
        anim.UpdateNoneObj(it, AreaGrid, NoneInfo, 0);

        AreaGrid.Reposition();
    }

    public void Reset0()
    {
        foreach (GameObject item in listObj0)
        {
            // Destroy only takes effect at the end of the frame, so each row is deactivated to
            // hide it at once.
            item.SetActive(false);
            Destroy(item);
        }
        listObj0.Clear();
    }

    public void Reset()
    {
        foreach (GameObject item in listObj)
        {
            item.SetActive(false);
            Destroy(item);
        }
        listObj.Clear();
    }

    public void DrawHotTitle0(string HotName, int i)
    {
        GameObject item = GameObject.Instantiate(AreaTitle0) as GameObject;
        // The zero-padded index keeps name order equal to draw order, e.g. 7 gives "0007", which
        // sorts before "0010".
        item.name = string.Format("{0:D4}", i) + item.name;
        item.transform.parent = AreaObjectList0.transform;
        item.transform.localPosition = Vector3.zero;
        item.transform.localRotation = Quaternion.identity;
        item.transform.localScale = Vector3.one;
        item.SetActive(true);

        // The title prefab must have a child named "Label".
        Transform tran = item.gameObject.transform.FindChild("Label");
        UILabel label = tran.GetComponent<UILabel>();
        label.text = HotName;

        listObj0.Add(item);
    }

    public void DrawHotTitle(string HotName,int i)
    {
        GameObject item = GameObject.Instantiate(AreaTitle)as GameObject;
        item.name = string.Format("{0:D4}", i) + item.name;
        item.transform.parent = AreaObjectList.transform;
        item.transform.localPosition = Vector3.zero;
        item.transform.localRotation = Quaternion.identity;
        item.transform.localScale = Vector3.one;
        item.SetActive(true);

        Transform tran = item.gameObject.transform.FindChild("Label");
        UILabel label = tran.GetComponent<UILabel>();
        label.text = HotName;

        listObj.Add(item);
    }

    public GameObject DrawAreaInfo0(int i, CfgDef.CFG_City cCity)
    {
        GameObject item = GameObject.Instantiate(AreaInfo0) as GameObject;
        item.name = string.Format("{0:D4}", i) + item.name;
        item.transform.parent = AreaObjectList0.transform;
        item.transform.localPosition = Vector3.zero;
        item.transform.localRotation = Quaternion.identity;
        item.transform.localScale = Vector3.one;

        Area area = item.GetComponent<Area>();
        // The Area component is optional on this prefab; without it the row shows the prefab's own
        // text.
        if (area)
        {
            area.mName.text = cCity.m_Name;        
            area.m_City = cCity;
        }
             
        item.SetActive(true);

        listObj0.Add(item);
        return item;
    }

    public GameObject DrawAreaInfo(int i)
    {
        GameObject item = GameObject.Instantiate(AreaInfo)as GameObject;
        item.name = string.Format("{0:D4}", i) + item.name;
        item.transform.parent = AreaObjectList.transform;
        item.transform.localPosition = Vector3.zero;
        item.transform.localRotation = Quaternion.identity;
        item.transform.localScale = Vector3.one;
        item.SetActive(true);

        listObj.Add(item);
        return item;
    }
    
    protected override void _OnHide()
    {
        base._OnHide();
    }

    public override void OnClose()
    {
        base.OnClose();
    }
    public void btnBack()
    {
        // Back is ignored while a message box or wait block is up.
        if (UIFormManager.IsActive<UIMessageBox>() || UIWaitBlock.IsShowed())
            return;

        if (Singleton<ConfCity>.Instance.CurLevel == 1)
        {
            Singleton<ConfCity>.Instance.CurLevel = 0;
            
			if(goCityPanel)
			{         
				Animation ani = goCityPanel.GetComponent<Animation>();
            	if (ani)
                	ani.Play("Anim_ClubJoin1");
			}
            Init0();
        }
        else
        {
            OnClose();
        }
    }

    void Update()
    { 
  	    if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
        {
            btnBack();
        }
		// The gesture flag is cleared as soon as it is read, so one gesture triggers only one back
		// step.
		UISystem mgr =  FindObjectOfType(typeof(UISystem)) as UISystem;
		if(mgr)
		{
			if(mgr.isGesture)
			{
				mgr.isGesture = false;
				btnBack();
			}
		}
    }
}
