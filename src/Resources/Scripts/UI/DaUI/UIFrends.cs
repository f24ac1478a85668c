using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Friend list view. Every OnEnable destroys the existing rows and builds one row per entry in
/// FriendMgr.
/// </summary>
public class UIFrends : MonoBehaviour
{

    public GameObject goFrendsList;
    public GameObject goFrend;

    public GameObject NoneInfo;
    UIGrid grid;


    List<GameObject> FrendObjList = new List<GameObject>();


    // Use this for initialization
    void Start()
    {
        goFrend.SetActive(false);
    }
    public void OnEnable()
    {
        grid = goFrendsList.GetComponent<UIGrid>();
        //test
        FrendBaseInfo info = new FrendBaseInfo();
        info.id = 123456;
        info.name = "哈哈";
        info.icon = 201;
        FriendMgr.Instance.addFrend(info);

        // Old rows are destroyed before the rebuild, so enabling the view again does not stack
        // duplicate rows.
        CleanFrend_List();
        OnUpdateGrid();
    }

    /// <summary>
    /// 清理实列化的目标
    /// </summary>
    public void CleanFrend_List()
    {
        foreach (GameObject obj in FrendObjList)
        {
            // Destroy takes effect only at the end of the frame, so the row is deactivated first
            // to hide it at once.
            obj.SetActive(false);
            GameObject.Destroy(obj);
        }
        FrendObjList.Clear();
    }

    /// <summary>
    /// 刷新界面
    /// </summary> 
    public void OnUpdateGrid()
    {
        grid.Reposition();
        var list = FriendMgr.Instance.GetFrendsList();
        foreach (var param in list)
        {
            AddFrendItemObject(param.Value.id);
        }
    }

    /// <summary>
    /// 添加一个搭子的项
    /// </summary>
    /// <param name="frend_id"></param>
    public void AddFrendItemObject(int frend_id)
    {
        // goFrend is a template kept inactive in Start. Each clone is reparented, its local
        // transform is reset so it sits at the grid origin, and it is activated after Init.
        GameObject selparam = GameObject.Instantiate(goFrend) as GameObject;
        selparam.transform.parent = goFrendsList.transform;
        selparam.transform.localPosition = Vector3.zero;
        selparam.transform.localRotation = Quaternion.identity;
        selparam.transform.localScale = Vector3.one;

        UIFrends_Item itemInfo = selparam.GetComponent<UIFrends_Item>();
        itemInfo.Init(frend_id);
        FrendObjList.Add(selparam);

        selparam.SetActive(true);

        GameObject tmpparent = GameObject.Find("GameFramework");
        UIAnim uz = tmpparent.GetComponent<UIAnim>();
        UIGrid NewUItem = goFrendsList.GetComponent<UIGrid>();

        // The row count after adding drives the empty-list placeholder. This needs a
        // "GameFramework" object carrying UIAnim in the scene, or it throws
        // NullReferenceException.
        uz.UpdateNoneObj(FrendObjList.Count, NewUItem, NoneInfo, 0);
        NewUItem.Reposition();
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// 搭子列表的回调
    /// </summary>
    public void btnFrendsList()
    {
        // 打开搭子列表界面
        UIFormManager.OpenForm<UIFrends_List>(UILayerType.LATER_UP,
            UIForm.ShowHideDirection.right_in,
            UIForm.ShowHideDirection.none,
            UIAnchorType.CENTER);
    }
}
