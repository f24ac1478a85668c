using UnityEngine;

/// <summary>
/// Friend list form with a letter index. It uses the same back-key and gesture closing as the other
/// friend forms.
/// </summary>
public class UIFrends_List : UIForm
{
    public GameObject Drag;
    private float DragY;
    private float DragPanelY;

    public GameObject ObjectList;
    public GameObject Info;
    public GameObject LetterInfo;
    public UITable Table;

    public GameObject SeachList;
    public GameObject SeachInfo;

    // Use this for initialization
    void Start()
    {
        // The templates are hidden first. One SeachInfo clone is then made per FriendMgr.A_Z
        // entry, in that order.
        Info.SetActive(false);
        LetterInfo.SetActive(false);
        SeachInfo.SetActive(false);

        for (int i = 0; i < FriendMgr.A_Z.Length; i++)
        {
            AddSeachItem(FriendMgr.A_Z[i]);
        }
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
    /// 添加一个字母的帅选
    /// </summary>
    /// <param name="name"></param>
    public void AddSeachItem(string name)
    {
        GameObject selparam = GameObject.Instantiate(SeachInfo) as GameObject;
        // Each clone is named after its index entry, so it can be told apart by name.
        selparam.name = name;
        selparam.transform.parent = SeachList.transform;
        selparam.transform.localPosition = Vector3.zero;
        selparam.transform.localRotation = Quaternion.identity;
        selparam.transform.localScale = Vector3.one;
        selparam.SetActive(true);

        // If the "Letter" child is missing, the clone's label text is left unset.
        Transform letter = selparam.transform.FindChild("Letter");
        if (letter != null)
        {
            letter.GetComponent<UILabel>().text = name;
        }

    }


    /// <summary>
    /// 添加好友按钮的回调
    /// </summary>
    public void btnFrendAdd()
    {
        // 打开添加搭子界面
        UIFormManager.OpenForm<UIFrends_Add>(UILayerType.LATER_UP,
            UIForm.ShowHideDirection.right_in,
            UIForm.ShowHideDirection.none,
            UIAnchorType.CENTER);
    }

    /// <summary>
    /// 新朋友的回调
    /// </summary>
    public void btnNewFrend()
    {
        // 打开新朋友界面
        UIFormManager.OpenForm<UIFrends_New>(UILayerType.LATER_UP,
            UIForm.ShowHideDirection.right_in,
            UIForm.ShowHideDirection.none,
            UIAnchorType.CENTER);
    }

    /// <summary>
    /// 返回按钮的回调
    /// </summary>
    public void btnBack()
    {
        // 返回大厅
        UIFormManager.OpenForm<UILobby>(UILayerType.LATER_DOWN,
            UIForm.ShowHideDirection.none,
            UIForm.ShowHideDirection.right_out,
            UIAnchorType.CENTER);
    }
}
