using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Form for adding friends. The Android back key or a UISystem back gesture closes it.
/// </summary>
public class UIFrends_Add : UIForm
{
    public GameObject goRecomFrendList;
    public GameObject goRecomFrend;

    public GameObject NoneInfo;

    List<GameObject> RecomFrendObjList = new List<GameObject>();




    // Use this for initialization
    void Start()
    {

    }
    protected override void _OnShow()
    {
        base._OnShow();
    }

    protected override void _OnHide()
    {
        base._OnHide();
    }

    public override void OnClose()
    {
        // Closing slides the form out to the right and destroys it.
        mDirection = ShowHideDirection.right_out;
        isDestroy = true;
        base.OnClose();
    }



    // Update is called once per frame
    void Update()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                OnClose();
            }
        }
        // 处理Unity控件的回退事件
        UISystem uiSystem = GameObject.FindObjectOfType<UISystem>();
        if (uiSystem)
        {
            if (uiSystem.isGesture)
            {
                uiSystem.isGesture = false;
                OnClose();
            }
        }
    }

    /// <summary>
    /// 添加一个搭子的项
    /// </summary>
    public void AddFrendObject()
    {
        // Same row setup as UIFrends: clone, reparent, reset local transform, activate, then
        // update the placeholder and reposition.
        GameObject selparam = GameObject.Instantiate(goRecomFrend) as GameObject;
        selparam.transform.parent = goRecomFrendList.transform;
        selparam.transform.localPosition = Vector3.zero;
        selparam.transform.localRotation = Quaternion.identity;
        selparam.transform.localScale = Vector3.one;

        RecomFrendObjList.Add(selparam);

        selparam.SetActive(true);

        GameObject tmpparent = GameObject.Find("GameFramework");
        UIAnim uz = tmpparent.GetComponent<UIAnim>();
        UIGrid NewUItem = goRecomFrendList.GetComponent<UIGrid>();

        uz.UpdateNoneObj(RecomFrendObjList.Count, NewUItem, NoneInfo, 0);
        NewUItem.Reposition();
    }

    /// <summary>
    /// 搜索搭子
    /// </summary>
    public void btnFrendSeach()
    {
        // 打开搜索搭子界面
        UIFormManager.OpenForm<UIFrends_Seach>(UILayerType.LATER_UP,
            UIForm.ShowHideDirection.right_in,
            UIForm.ShowHideDirection.none,
            UIAnchorType.CENTER);
    }

    /// <summary>
    /// 通讯录的回调
    /// </summary>
    public void btnMailList()
    {
        // 打开通讯录界面
        UIFormManager.OpenForm<UIMailList>(UILayerType.LATER_UP,
            UIForm.ShowHideDirection.right_in,
            UIForm.ShowHideDirection.none,
            UIAnchorType.CENTER);
    }
    /// <summary>
    /// 附近的搭子
    /// </summary>
    public void btnFrendNearby()
    {
        // 打开搜索搭子界面
        UIFormManager.OpenForm<UIFrends_Seach>(UILayerType.LATER_UP,
            UIForm.ShowHideDirection.right_in,
            UIForm.ShowHideDirection.none,
            UIAnchorType.CENTER);
    }
}
