using UnityEngine;
/// <summary>
/// 俱乐部开始界面
/// </summary>
public class UIClub_None : MonoBehaviour {


	void Start () {
	}
	

	void Update () {
	
	}

    public void _Show()
    {

    }
    /// <summary>
    /// 创建俱乐部按钮
    /// </summary>
    public void btnCreateClub()
    {
        // Clears the selected city so the create flow starts without one.
        CityMgr.SelectCity = null;

        ClubManager.Instance.CurClubType = UITypeEnum.Create_Have;

        UIFormManager.OpenForm<UIClub>(UILayerType.LATER_UP, UIForm.ShowHideDirection.right_in, UIForm.ShowHideDirection.none, UIAnchorType.CENTER, true);
    }
    /// <summary>
    /// 加入俱乐部按钮
    /// </summary>
    public void btnJoinClub()
    {


        ClubManager.Instance.CurClubType = UITypeEnum.Club_Join;


        // Resets the city level to 0 before the join flow opens.
        Singleton<ConfCity>.Instance.CurLevel = 0;

        UIFormManager.OpenForm<UIClub>(UILayerType.LATER_UP, UIForm.ShowHideDirection.right_in, UIForm.ShowHideDirection.none, UIAnchorType.CENTER, true);
    }
}
