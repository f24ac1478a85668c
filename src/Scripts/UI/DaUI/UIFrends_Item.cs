using UnityEngine;

public class UIFrends_Item : MonoBehaviour
{
    public UILabel FrendName;
    public UILabel LastTalk;
    public UILabel LastTime;



    // Use this for initialization
    void Start()
    {

    }
    /// <summary>
    /// Sets the name from FriendMgr. For an unknown id the labels keep the prefab text; LastTalk
    /// and LastTime are not set here.
    /// </summary>
    public void Init(int frend_id)
    {
        OnUpdateClubItemObject(frend_id);

    }
    /// <summary>
    /// 更新搭子信息
    /// </summary>
    /// <param name="frend_id"></param>
    public void OnUpdateClubItemObject(int frend_id)
    {
        FrendBaseInfo Frend_info = FriendMgr.Instance.GetCurFrendInfo(frend_id);
        if (Frend_info != null)
        {
            if (FrendName)
            {
                FrendName.text = Frend_info.name;
            }

        }
    }
    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// 聊天回调
    /// </summary>
    public void btnGoFrend()
    {
        UIFormManager.OpenForm<UIFrends_Chat>(UILayerType.LATER_UP,
            UIForm.ShowHideDirection.right_in,
            UIForm.ShowHideDirection.none,
            UIAnchorType.CENTER);
    }

}
