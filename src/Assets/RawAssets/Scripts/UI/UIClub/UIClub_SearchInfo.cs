using UnityEngine;
using System.Collections;
using GameProtocol;

public class UIClub_SearchInfo : MonoBehaviour {

    public GameObject Target;
    public UILabel ul_ClubName;
    public GameObject go_ClubStar;
    public UISprite us_ClubHead;
    public UILabel ul_ClubID;
    public UILabel ul_MemberNum;
    public UILabel ul_ClubCity;
    public UILabel ul_ClubAbout;
    public UILabel ul_CreateTime;
    public UILabel ul_FounderName;
    public GameObject goJoin;

    GameObject[] StarGameObj;

    public UIPortraitComponent Portrait;
    public UIPortraitComponent Portrait1;

    /// <summary>
    /// Keeps its last value if the level config is missing, so the first show can read "n/0".
    /// </summary>
    int t_C1_A = 0;

    /// <summary>
    /// Sets where Back goes: 1 returns to search, 2 opens the news page, 3 opens the club list. It
    /// starts at 1 until init is called.
    /// </summary>
    int type = 1;

    /// <summary>
    /// Resets both portraits when the panel is hidden, so the next club does not briefly show the
    /// old images.
    /// </summary>
    public void OnDisable()
    {
        if (Portrait)
        {
            Portrait.setDefault();
        }
        if (Portrait1)
        {
            Portrait1.setDefault();
        }
    }

    public void init(int mType)
    {
        type = mType;
    }
    public void _Show()
    {
        // Nothing is filled in when no club is selected.
        if (ClubUtility.SelectSearchClub == null)
        {
            return;
        }

        if (Portrait)
        {
            Portrait.SetPortrait(ClubUtility.SelectSearchClub.club_icon, true);
        }

        GameObject tclubAnim = GameObject.Find("GameFramework");
        UIAnim tmClubAnim = tclubAnim.GetComponent<UIAnim>();

        // Star objects from an earlier show are destroyed first, so showing again does not stack
        // extra stars.
        if (StarGameObj != null)
        {
            for (int i = 0; i < StarGameObj.Length; i++)
            {
                Destroy(StarGameObj[i]);
            }
            StarGameObj = null;
        }


        StarGameObj = tmClubAnim.CreateMoreObj(go_ClubStar, go_ClubStar.transform.parent.gameObject, ClubManager.Instance.ClubLvlChange(ClubUtility.SelectSearchClub.club_lvl));

        ul_ClubName.text = ClubUtility.SelectSearchClub.club_name;
        ul_ClubID.text = string.Format("ID：{0}", ClubUtility.SelectSearchClub.club_id);
        if (Singleton<ConfStore>.Instance.GetClubLevelItem(ClubUtility.SelectSearchClub.club_lvl) != null)
        {
            t_C1_A = Singleton<ConfStore>.Instance.GetClubLevelItem(ClubUtility.SelectSearchClub.club_lvl).m_C1_A;
        }
        ul_MemberNum.text = string.Format("{0}/{1}", ClubUtility.SelectSearchClub.num , t_C1_A);
        ul_ClubCity.text = Singleton<ConfCity>.Instance.GetCityName(ClubUtility.SelectSearchClub.club_city);
        ul_ClubAbout.text = ClubUtility.SelectSearchClub.intro;


        System.DateTime t = ServerTime.Instance.GetDateTimeByTime32(ClubUtility.SelectSearchClub.create_time);

        string inited = string.Format(StringUtility.Localize(30030039, "创建于{0:yyyy年MM月dd日}"), t);

        ul_CreateTime.text = inited;

        ul_FounderName.text = ClubUtility.SelectSearchClub.founder_name;

        // The join button is hidden when the club is already one of the player's clubs.
        if (ClubManager.Instance.GetCurClubInfo(ClubUtility.SelectSearchClub.club_id) != null)
        {
            goJoin.SetActive(false);
        }
        else
        {
            goJoin.SetActive(true);
        }


        if (Portrait1)
        {
            Portrait1.SetPortrait(ClubUtility.SelectSearchClub.founder_icon, true);
        }
    }


    void Update () {

        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                btnBack();
            }
        }

        // The gesture flag is cleared before going back, so one gesture triggers only one back.
        UISystem tSys = GameObject.FindObjectOfType<UISystem>();
        if (tSys && tSys.isGesture)
        {
            tSys.isGesture = false;

            btnBack();
        }
    }
    //申请加入按钮
    public void btnApplyJoin()
    {
        UIClub tClub = Target.GetComponent<UIClub>();
        tClub._ReShowClubUI(UITypeEnum.Club_Add);

        UIClub_Add tAdd = GameObject.FindObjectOfType<UIClub_Add>();
        if (tAdd)
        {
            // The origin type is passed on to the apply form.
            tAdd.init(type);
        }
    }

    public void btnBack()
    {

        // Back is ignored while a message box, wait block or screenshot is showing. This also
        // stops a second back while one is still in progress.
        if (UIFormManager.IsActive<UIMessageBox>() || UIWaitBlock.IsShowed() || UICaptureScreenshot.IsShowed())
        {
            return;
        }

        if (Portrait)
        {
            Portrait.setDefault();
        }
        if (Portrait1)
        {
            Portrait1.setDefault();
        }
        if (type == 1)
        {
            UICaptureScreenshot.ShowUI();
            StartCoroutine(LogicBack());
        }
        else if (type == 2)
        {

            MeManager.Instance.CurMeType = UIMeTypeEnum.News;
            UIFormManager.OpenForm<UIMe>(UILayerType.LATER_UP, UIForm.ShowHideDirection.none, UIForm.ShowHideDirection.none, UIAnchorType.CENTER, true);
        }
        else if (type == 3)
        {
            UIClubList tList = UIFormManager.OpenForm<UIClubList>(UILayerType.LATER_UP, UIForm.ShowHideDirection.none, UIForm.ShowHideDirection.none, UIAnchorType.CENTER, true);

            UIClub tClub = Target.GetComponent<UIClub>();
            tClub.OnClose();
        }
    }
    /// <summary>
    /// The switch back to search waits for the end of the frame, after UICaptureScreenshot.ShowUI
    /// was called in the same frame.
    /// </summary>
    IEnumerator LogicBack()
    {
        yield return new WaitForEndOfFrame();

        UIClub mClub = Target.GetComponent<UIClub>();
        mClub._ReShowClubUI(UITypeEnum.Search);
    }
}
