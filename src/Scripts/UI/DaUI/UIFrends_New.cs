using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// New-friends form; closes on the Android back key or a UISystem gesture, like the other friend
/// forms.
/// </summary>
public class UIFrends_New : UIForm
{
    public GameObject goNewFrendList;
    public GameObject goNewFrend;

    public GameObject NoneInfo;

    List<GameObject> NewFrendObjList = new List<GameObject>();




    // Use this for initialization
    void Start()
    {
        // goNewFrend is a template kept inactive. Clones are activated in AddFrendObject.
        goNewFrend.SetActive(false);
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
        GameObject selparam = GameObject.Instantiate(goNewFrend) as GameObject;
        selparam.transform.parent = goNewFrendList.transform;
        selparam.transform.localPosition = Vector3.zero;
        selparam.transform.localRotation = Quaternion.identity;
        selparam.transform.localScale = Vector3.one;

        NewFrendObjList.Add(selparam);

        selparam.SetActive(true);

        GameObject tmpparent = GameObject.Find("GameFramework");
        UIAnim uz = tmpparent.GetComponent<UIAnim>();
        UIGrid NewUItem = goNewFrendList.GetComponent<UIGrid>();

        // The row count after adding drives the empty-list placeholder. Like UIFrends, this needs
        // "GameFramework" with UIAnim in the scene.
        uz.UpdateNoneObj(NewFrendObjList.Count, NewUItem, NoneInfo, 0);
        NewUItem.Reposition();
    }






}
