using System.Collections.Generic;
using UnityEngine;
using GameProtocol;

public class UIMe_News : MonoBehaviour
{
    public GameObject NewsPanel;
    public GameObject NewsInfo;
    public GameObject NoneInfo;
    public UIGrid NewsGrid;
    List<GameObject> NewsObjList = new List<GameObject>();
    bool isShow = true;
    public void _Show()
    {
        if (NewsInfo)
        {
            NewsInfo.SetActive(false);
        }

        if (!isShow)
        {
            return;
        }
        isShow = false;
        foreach (GameObject g in NewsObjList)
        {
            g.SetActive(false);
            Destroy(g.gameObject);
        }
        NewsObjList.Clear();
        Invoke("OnUpdateGrid", 0.05f);
    }

    void Update()
    {
#if UNITY_ANDROID
        if( Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape) )
        {
            btnBack();
        }
#endif
        UISystem uiSystem = GameObject.FindObjectOfType<UISystem>();
        if (uiSystem && uiSystem.isGesture)
        {
            uiSystem.isGesture = false;
            btnBack();
        }
    }

    public void OnUpdateGrid()
    {
        NewsGrid.Reposition();
        int i = 0;
        foreach (var msg in MeManager.Instance.GetMineMsgLists())
        {
            AddMsgItemObject(msg, i);
            i++;
        }
        NewsGrid.Reposition();
        isShow = true;

        // 重置俱乐部动态数量
        MeManager.Instance.GetMineNews().Admin_num = 0;
    }


    public void AddMsgItemObject(GameProtocol.ClubNoticeMsg msg, int i)
    {
        bool NewsNot = i < (MeManager.Instance.GetMineMsgLists().Count - MeManager.Instance.GetMineNews().Admin_num) ? false : true; // 前面的为假
        GameObject Club = (GameObject)GameObject.Instantiate(NewsInfo);
        Club.name = (99999 - i) + Club.name;
        Club.transform.parent = NewsPanel.transform;
        Club.transform.localPosition = Vector3.zero;
        Club.transform.localRotation = Quaternion.identity;
        Club.transform.localScale = Vector3.one;
        Club.SetActive(true);
        UIMe_NewsItem ClubItem = Club.GetComponent<UIMe_NewsItem>();
        ClubItem.init(msg, NewsNot);
        NewsObjList.Add(Club);
        GameObject uigameobject = GameObject.Find("GameFramework");
        UIAnim uianim = uigameobject.GetComponent<UIAnim>();
        uianim.UpdateNoneObj(NewsObjList.Count, NewsGrid, NoneInfo, 0);
        NewsGrid.Reposition();
    }

    public void RemoveClubItemObject(int club_id)
    {
        GameObject getClub = null;
       
        if (getClub)
        {
            Destroy(getClub.gameObject);
            NewsObjList.Remove(getClub);
        }
        NewsGrid.Reposition();
    }

    public void btnBack()
    {
        if (UIFormManager.IsActive<UIMessageBox>() || UIWaitBlock.IsShowed())
        {
            return;
        }
        //返回主界面
        UIFormManager.OpenForm<UILobby>(UILayerType.LATER_DOWN, UIForm.ShowHideDirection.none, UIForm.ShowHideDirection.right_out, UIAnchorType.CENTER, true);
    }
}
