using UnityEngine;
using GameProtocol;

/// <summary>
/// One row in the club search results.
/// </summary>
public class Search_Club : MonoBehaviour
{
    //对应实体对象
    public GameObject Target = null;

    public UILabel ul_Name = null;
    public UILabel ul_MeNum = null;
    public GameObject go_Star = null;
    public UILabel ul_City = null;


    private ClubBaseInfo ClubInfo = null;
    public UIPortraitComponent Portrait = null;
    private bool isLoadIcon = false;

    private GameObject[] MoreObjStar = null;

    public void init(ClubBaseInfo _club_info)
    {
        //首先清空资源
        if (MoreObjStar != null)
        {
            foreach (GameObject obj in MoreObjStar)
            {
                GameObject.Destroy(obj.gameObject);
            }
        }
        ClubInfo = _club_info;
        if (ClubInfo != null)
        {
            if (Portrait)
            {
                Portrait.SetPortrait((int)_club_info.club_icon);
            }
            ul_Name.text = _club_info.club_name;                                                                                                //名字
            // Shown as members over the m_C1_A value for the club level, e.g. "12/50".
            ul_MeNum.text = System.String.Format("{0}/{1}", _club_info.num,
                  Singleton<ConfStore>.Instance.GetClubLevelItem(_club_info.club_lvl).m_C1_A);                                                 //成员数量
            ul_City.text = Singleton<ConfCity>.Instance.GetCityName((int)_club_info.club_city);                                                 //城市   
        }

        //创建俱乐部级别图标
        GameObject tmp_uiFrameWork = GameObject.Find("GameFramework");
        UIAnim tmp_uiAnim = tmp_uiFrameWork.GetComponent<UIAnim>();
        // Star count comes from ClubLvlChange of the club level; a null club leaves no stars.
        MoreObjStar = _club_info != null ? tmp_uiAnim.CreateMoreObj(go_Star, go_Star.transform.parent.gameObject, ClubManager.Instance.ClubLvlChange(_club_info.club_lvl)) : null;
    }

    //更新头像
    public void LoadIcon()
    {
        // The flag is set even when there is no info or portrait, so later calls never retry.
        if (!isLoadIcon)
        {
            if (ClubInfo != null)
            {
                if (Portrait)
                {
                    Portrait.SetPortrait((int)ClubInfo.club_icon);
                }
            }
            isLoadIcon = true;
        }
    }
    //////////////////////////////////////////////////////////////////////////
    //查看俱乐部信息界面
    public void btnSearchClubItem()
    {
        if (ClubInfo != null)
        {
            // A null ClubInfo leaves the previous selection in place.
            ClubUtility.SelectSearchClub = ClubInfo;
        }
        UIClub tmp_UIClub = Target.GetComponent<UIClub>();
        if (tmp_UIClub)
        {
            tmp_UIClub._ReShowClubUI(UITypeEnum.Club_Search);
        }

        // This lookup must follow the panel switch, since FindObjectOfType only finds the panel
        // once it is active.
        UIClub_SearchInfo tmp_UISearch = GameObject.FindObjectOfType<UIClub_SearchInfo>();
        if (tmp_UISearch)
        {
            tmp_UISearch.init(1);
        }
    }
}
