using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using GameProtocol;

/// <summary>
/// One room card in the club's running-games list.
/// </summary>
public class UIClub_GameRoom : MonoBehaviour
{

    public GameObject goRoom;
    public GameObject goNone;
    public UISprite us_Head;
    public UILabel ul_Name;
    public UILabel ul_Blind;
    public UILabel ul_SurTime;
    public UILabel ul_People;
    public UILabel ul_RoomName;
    public UILabel ul_Status;
    public UIPortraitComponent Portrait;
    public UISprite sp_GameType;
    public UILabel ul_GameType;

    public Discover_Runing DisRoom;
    void Start()
    {

    }

    public void init(Discover_Runing Runing)
    {
        DisRoom = Runing;
        goRoom.SetActive(true);
        goNone.SetActive(false);
        UpdateData();
        // Every game type other than Texas is labelled Omaha.
        if (Runing.game_type == GameType.Texas)
        {
            ul_GameType.text = "Texas";
            sp_GameType.color = new Color(25.0f/255.0f, 82.0f/255.0f, 152.0f/255.0f);
        }       
        else
        {
            ul_GameType.text = "Omaha";
            sp_GameType.color = new Color(146.0f / 255.0f, 51.0f / 255.0f, 69.0f / 255.0f);
        }

    }

    public void UpdateData()
    {
        if (Portrait)
            Portrait.SetPortrait(DisRoom.builder_icon, true);

        string strName = Singleton<FriendMgr>.Instance.GetRemarkNameByPlayerID(DisRoom.builder_id);
        if (!string.IsNullOrEmpty(strName))
        {
            ul_Name.text = strName;
        }
        else
        {
            ul_Name.text = DisRoom.builder_name;
        }

        ul_Blind.text = string.Format("{0}/{1}", DisRoom.sb, DisRoom.bb);
        ul_SurTime.text = DisRoom.end_t + "m";
        ul_People.text = string.Format("{0}/{1}", DisRoom.sitdow_num, DisRoom.pos_num);
        ul_RoomName.text = DisRoom.name;

        // begin_t of 0 means the room has not started.
        if (DisRoom.begin_t == 0)
        {
            ul_Status.text = StringUtility.Localize(20000242, "准备中");
            ul_Status.color = new Color(1, 0.8627451f, 0.40784313f);
        }          
        else
        {
            int time = Singleton<ServerTime>.Instance.CurServerTime;
            // end_t is in minutes and is turned into seconds before it is added to begin_t and
            // compared with the server time.
            if (DisRoom.begin_t + DisRoom.end_t * 60 < time)
            {
                ul_Status.text = StringUtility.Localize(20000243, "已结束");
                ul_Status.color = Color.grey;

                DateTime dt = Singleton<ServerTime>.Instance.GetDateTimeByTime32((DisRoom.begin_t + DisRoom.end_t * 60));
                ul_Status.text += "(" + dt.Hour.ToString() + ":" + dt.Minute.ToString() + ")";
            }
            else
            {
                ul_Status.text = StringUtility.Localize(50070003, "进行中");
                ul_Status.color = new Color(0.3254902f, 0.7490196f, 0.8862745f);
                //计算剩余时间
                int surMinute = DisRoom.end_t * 60 - (time - DisRoom.begin_t);
                float surH = surMinute / 60f / 60f;
                if (surH >= 1)
                {
                    ul_Status.text += "(" + StringUtility.Localize(20000244, "剩余:") + surH.ToString("F1") + "h)";
                }
                else
                {
                    float surM = surMinute / 60f;
                    ul_Status.text += "(" + StringUtility.Localize(20000244, "剩余:") + surM.ToString("F0") + "m)";
                }
                    
            }
        }
    }

    public void btnCreateGame()
    {
        RoleInfoInClub Roleinfo = ClubManager.Instance.GetClubMember(ClubUtility.SelectClubID, AvatarUtility.GetPlayerID());
        // With create_switch at 1, plain members may not open a game; creators and administrators
        // may.
        if (ClubManager.Instance.GetCurClubInfo(ClubUtility.SelectClubID).create_switch == 1
            && Roleinfo.character == MemberCharacter.Member)
        {
            string strText = StringUtility.Localize(30030086, "该俱乐部只有创建者和管理员可以开局！");

            UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"), strText, this.gameObject, null);
        }
        else
        {
            UIFormManager.OpenForm<UIFastPoker>(UILayerType.LATER_UP, UIForm.ShowHideDirection.none,
                UIForm.ShowHideDirection.none, UIAnchorType.CENTER, true, null, true, null);
            ClubManager.Instance.isClubCreateGame = true;
        }

        
    }


    public void btnGame()
    {
        string strText = StringUtility.Localize(30030087, "进入房间:") + DisRoom.name;
        // The dialog calls back OnClick on this object by name.
        UIMessageBox.ShowMessage(StringUtility.Localize(20000020, "提示"), strText, this.gameObject, "OnClick");
    }

    public void OnClick(UIMessageBox.Message msg)
    {
        if (msg.result == UIMessageBox.eResult.ok)
        {
            EnterRoom_Req req = new EnterRoom_Req();
            req.invitation_code = DisRoom.invitation;
            UIWaitBlock.ShowUI(StringUtility.Localize(20000033, "加入房间..."), 8.0f, true, false, true);
            // Joins by invitation code behind a wait block of up to 8 seconds.
            NetUtility.Send<EnterRoom_Req>(req, -1, 2, string.Empty);
        }
    }
}

public class UIClub_Games : MonoBehaviour
{

    public GameObject Target;
    public GameObject Panel;
    public GameObject Room;
    public GameObject NoneInfo;
    public GameObject YNone;
    public UIGrid grid;
    public List<GameObject> RoomObjList = new List<GameObject>();
    /// <summary>
    /// DateTime ticks are 100 ns, so 200,000,000 ticks is 20 seconds between list refreshes.
    /// </summary>
    private static long s_nRefeashTimeIntrval = 2 * 1000 * 100 * 1000;
    long s_nLastRefeash = 0;
    void Start()
    {
    }


    public void _Show()
    {
        ShowClubGame();
    }
    // Update is called once per frame
    void Update()
    {
        if (UnityEngine.Application.platform == RuntimePlatform.Android)
        {
            if (UnityEngine.Input.GetKeyDown(KeyCode.Escape))
            {
                btnBack();
            }
        }

        if (gameObject.activeInHierarchy)
        {
            // Polls only while visible; RequestUpdate resets the timer.
            if (DateTime.Now.Ticks > s_nLastRefeash + s_nRefeashTimeIntrval)
            {
                RequestUpdate();
            }
        }

        //安卓左右滑触发后退按钮
        UISystem uiSystem = FindObjectOfType<UISystem>();
        if (uiSystem && uiSystem.isGesture)
        {
            // The gesture flag is cleared so one swipe triggers one back.
            uiSystem.isGesture = false;
            btnBack();
        }
    }

    public void RequestUpdate()
    {
        ClubProtocol.SendGetGameInClubRuning(ClubUtility.SelectClubID);
        s_nLastRefeash = DateTime.Now.Ticks;
    }
    int index = 0;
    public void ShowClubGame()
    {
        // All cards are destroyed before the rebuild, and index resets so names restart at 0001.
        foreach (GameObject obj in RoomObjList)
        {
            obj.SetActive(false);
            Destroy(obj.gameObject);
        }
        RoomObjList.Clear();
        // YNone shows when the room count is even, zero included. count is (rooms+1) halved and
        // rounded up: 0 rooms gives 1, 3 gives 2, 4 gives 3.
        YNone.SetActive((RoomObjList.Count + 1) % 2 == 0 ? false : true);
        GameObject Anim = GameObject.Find("GameFramework");
        UIAnim mAnim = Anim.GetComponent<UIAnim>();
        int count = (RoomObjList.Count + 1) / 2 + (RoomObjList.Count + 1) % 2;
        mAnim.UpdateNoneObj(count, grid, NoneInfo, 0);
        OnUpdateGrid();
        index = 0;
        foreach (var run in ClubManager.Instance.GetDiscoverRunList())
        {
            AddClubGameObject(run.Value);
        }
    }

    public void UpdateClubGame(Discover_Runing run)
    {
        // Rooms from other clubs are ignored.
        if (run.club_id != ClubUtility.SelectClubID)
            return;
        AddClubGameObject(run);
    }
    public void AddClubGameObject(Discover_Runing Runing)
    {
        index++;
        GameObject obj = GameObject.Instantiate(Room) as GameObject;
        // Four-digit names keep string order equal to add order, e.g. 0009 before 0012.
        obj.name = string.Format("{0:D4}", index);
        obj.transform.parent = Panel.transform;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localRotation = Quaternion.identity;
        obj.transform.localScale = Vector3.one;
        obj.SetActive(true);

        UIClub_GameRoom mclub = obj.GetComponent<UIClub_GameRoom>();
        mclub.init(Runing);
        RoomObjList.Add(obj);
        YNone.SetActive((RoomObjList.Count + 1) % 2 == 0 ? false : true);
        GameObject Anim = GameObject.Find("GameFramework");
        UIAnim mAnim = Anim.GetComponent<UIAnim>();
        int count = (RoomObjList.Count + 1) / 2 + (RoomObjList.Count + 1) % 2;
        mAnim.UpdateNoneObj(count, grid, NoneInfo, 0);
        OnUpdateGrid();
    }

    public void RemoveClubGameObject(int room_id)
    {
        GameObject obj = null;
        foreach (GameObject go in RoomObjList)
        {
            if (go.GetComponent<UIClub_GameRoom>().DisRoom.room_id == room_id)
            {
                obj = go;
                break;
            }
        }

        if (obj == null)
            return;

        Destroy(obj.gameObject);
        RoomObjList.Remove(obj);
        YNone.SetActive((RoomObjList.Count + 1) % 2 == 0 ? false : true);
        GameObject Anim = GameObject.Find("GameFramework");
        UIAnim mAnim = Anim.GetComponent<UIAnim>();
        int count = (RoomObjList.Count + 1) / 2 + (RoomObjList.Count + 1) % 2;
        mAnim.UpdateNoneObj(count, grid, NoneInfo, 0);
        // Destroy only takes effect at frame end, so the reposition waits 0.05 s for the removed
        // card to be gone.
        Invoke("OnUpdateGrid", 0.05f);
    }

    public void OnUpdateGrid()
    {
        if (grid)
        {
            grid.Reposition();
        }
    }

    public void btnBack()
    {

        //被点击一次后再次点击对话框不弹出BUG
        if (UIFormManager.IsActive<UIMessageBox>()
            || UIWaitBlock.IsShowed() || UICaptureScreenshot.IsShowed())
        {
            return;
        }

        UICaptureScreenshot.ShowUI();
        StartCoroutine(LogicBack());
    }

    IEnumerator LogicBack()
    {
        // Waits one frame after showing the screenshot overlay before switching back to the club
        // chat view.
        yield return new WaitForEndOfFrame();
        UIClub mClub = Target.GetComponent<UIClub>();
        mClub._ReShowClubUI(UITypeEnum.Club_chat);
    }
}
