using UnityEngine;
using GameProtocol;

/// <summary>
/// One row of UIClubList. mClubList must be assigned, because btnClubItem and OnShare read its mode
/// and role.
/// </summary>
public class UIClubList_Item : MonoBehaviour 
{
    public UIClubList mClubList;

    public UILabel ul_Name;
    public UILabel ul_MeNum;
    public GameObject go_Star;
    public UILabel ul_City;

    //当前对象所表示的俱乐部
    private ClubBaseInfo ClubInfo;
    public UIPortraitComponent Portrait;

    public void init(ClubBaseInfo _club_info)
    {
        if(Portrait)
        {
            Portrait.SetPortrait(_club_info.club_icon, true);
        }
        
        this.ClubInfo = _club_info;
        if (ClubInfo != null)
        {
            this.ul_Name.text = _club_info.club_name;
            // Shows members over the m_C1_A value of the config item for the club's level.
            this.ul_MeNum.text = string.Format("{0}/{1}", _club_info.num, Singleton<ConfStore>.Instance.GetClubLevelItem(_club_info.club_lvl).m_C1_A);
            this.ul_City.text = Singleton<ConfCity>.Instance.GetCityName(_club_info.club_city);
        }


        GameObject pGF = GameObject.Find("GameFramework");
        UIAnim pAnim = pGF.GetComponent<UIAnim>();
        // Stars are cloned from go_Star under its parent. The count comes from
        // ClubManager.ClubLvlChange for the club level.
        pAnim.CreateMoreObj(go_Star, go_Star.transform.parent.gameObject, ClubManager.Instance.ClubLvlChange(_club_info.club_lvl), true, 5, -1);
    }

    public void btnClubItem()
    {
        //搜索俱乐部进入
        if (mClubList.mInType == 0)
        {
            if (this.ClubInfo != null)
            {
                // The selected club is stored before UIClub opens and switches to search mode.
                ClubUtility.SelectSearchClub = this.ClubInfo;
            }

            UIClub pClub = UIFormManager.OpenForm<UIClub>(UILayerType.LATER_UP,
                    UIForm.ShowHideDirection.none,
                    UIForm.ShowHideDirection.none,
                    UIAnchorType.CENTER, true);
            if (pClub)
            {
                pClub._ReShowClubUI(UITypeEnum.Club_Search);
            }
            UIClub_SearchInfo pUISearchInfo = GameObject.FindObjectOfType<UIClub_SearchInfo>();
            if (pUISearchInfo)
            {
                pUISearchInfo.init(3);
            }
        }
        else
        {
            // Share mode: if the viewed role is already a member, show a notice. Otherwise ask for
            // confirmation, and OnShare handles the answer.
            RoleInfoInClub pInclubInfo = ClubManager.Instance.GetClubMember(ClubInfo.club_id, mClubList.mCurSeeRoleID);
            if (pInclubInfo != null)
            {
                UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"), StringUtility.Localize(30030160, "玩家已在该俱乐部中！"));
            }
            else
            {
                UIMessageBox.ShowMessage(StringUtility.Localize(20000020, "提示"), string.Format(StringUtility.Localize(30030139, "是否向{0}分享俱乐部“{1}”"), mClubList.mCurSeeRoleName, this.ClubInfo.club_name), base.gameObject, "OnShare");
            }
        }
    }

    public void OnShare(UIMessageBox.Message msg)
    {
        // The share request is sent only when the user confirms with ok.
        if (msg.result == UIMessageBox.eResult.ok)
        {
            ShareClub_Req req = new ShareClub_Req();
            req.role_id = mClubList.mCurSeeRoleID;
            req.club_id = ClubInfo.club_id;
            NetUtility.Send<ShareClub_Req>(req, -1, 10, string.Empty);
        }
    }




}
