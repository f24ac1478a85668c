using System;
using System.Collections.Generic;

using UnityEngine;


/// <summary>
/// 附近界面
/// </summary>
public class UINear : UIForm
{
    /// <summary>
    /// 本界面对应的玩家列表类型
    /// </summary>
    public static CfgDef.NearType RankType = CfgDef.NearType.PLAYER;

    /// <summary>
    /// Shown only for the player list. It carries the local isCanSeeInNear flag.
    /// </summary>
    public UIToggle tgisCanSeeInNear;
    public UIToggle tgPlayer;
    public UIToggle tgGame;
    public UIToggle tgClub;

    public GameObject goPrefab;
    /// <summary> 玩家列表预制Grid </summary>
    public UIGrid grPrefab;

    /// <summary>
    /// 可见性
    /// </summary>
    private bool isCanSeeInNear = false;

    /// <summary>
    /// 当前看到的附近信息类别
    /// </summary>
    private CfgDef.NearType curNearType;
    /// <summary>
    /// 创建的列表实例
    /// </summary>
    List<GameObject> lstGo = new List<GameObject>();

    protected override void _OnShow()
    {
        // The template is hidden before any clones are made. Toggle start states come from the
        // static RankType, so the tab chosen for the next show can be set before the form opens.
        goPrefab.SetActive(false);
        SetCheckInit();
        // Hidden until the player tab is chosen; RushPlayerList shows it again.
        tgisCanSeeInNear.gameObject.SetActive(false);
        base._OnShow();
    }

    /// <summary>
    /// 界面初始化时toggle控件的初始位置
    /// </summary>
    private void SetCheckInit()
    {
        // A RankType outside the three cases leaves every toggle's start state as it was.
        switch (RankType)
        {
            case CfgDef.NearType.PLAYER:
                tgPlayer.startsActive = true;
                tgGame.startsActive = false;
                tgClub.startsActive = false;
                break;
            case CfgDef.NearType.GAME:
                tgPlayer.startsActive = false;
                tgGame.startsActive = true;
                tgClub.startsActive = false;
                break;
            case CfgDef.NearType.CLUB:
                tgPlayer.startsActive = false;
                tgGame.startsActive = false;
                tgClub.startsActive = true;
                break;
            default:
                break;
        }
    }
    #region "附近的人"
    /// <summary>
    /// 赋值附近的人的内容
    /// </summary>
    private void RushNearStatus()
    {
        tgisCanSeeInNear.value = isCanSeeInNear;
    }
    /// <summary>
    /// 刷新玩家列表
    /// </summary>
    private void RushPlayerList()
    {
        tgisCanSeeInNear.gameObject.SetActive(true);
        RushNearStatus();

        ClearList();
        List<CfgDef.NearRoleDate> lstDate = NearMgr.Instance.GetFirstNearPlayerDates();
        // Creates lstDate.Count items. lstDate[i] assumes the returned list matches that count and
        // order. Null items are skipped and not tracked.
        List<GameObject> lst = FunctionUtility.CreateAnyGameObject(goPrefab, "NearRoleItem", lstDate.Count);
        for (int i = 0; i < lst.Count; i++)
        {
            GameObject goItem = lst[i];
            if (goItem != null)
            {
                NearItem item = goItem.GetComponent<NearItem>();
                if (item != null)
                {
                    item.SetPlayerInfo(lstDate[i]);
                }
                // Tracked so that ClearList destroys them on the next category switch.
                lstGo.Add(goItem);
            }
        }

        grPrefab.Reposition();
    }
    #endregion
    #region "附近的游戏"
    /// <summary>
    /// 刷新游戏列表
    /// </summary>
    private void RushGameList()
    {
        // The visibility toggle belongs to the player list only, so it is hidden for games and
        // clubs.
        tgisCanSeeInNear.gameObject.SetActive(false);

        ClearList();
        List<CfgDef.NearGameDate> lstDate = NearMgr.Instance.GetFirstNearGameDates();
        List<GameObject> lst = FunctionUtility.CreateAnyGameObject(goPrefab, "NearGameItem", lstDate.Count);

        for (int i = 0; i < lst.Count; i++)
        {
            GameObject goItem = lst[i];
            if (goItem != null)
            {
                NearItem item = goItem.GetComponent<NearItem>();
                if (item != null)
                {
                    item.SetGameInfo(lstDate[i]);
                }
                lstGo.Add(goItem);
            }
        }

        grPrefab.Reposition();
    }
    #endregion
    #region "附近的俱乐部"
    /// <summary>
    /// 刷新俱乐部列表
    /// </summary>
    private void RushClubList()
    {

        tgisCanSeeInNear.gameObject.SetActive(false); 
        
        ClearList();
        List<CfgDef.NearClubDate> lstDate = NearMgr.Instance.GetFirstNearClubDates();
        List<GameObject> lst = FunctionUtility.CreateAnyGameObject(goPrefab, "NearClubItem", lstDate.Count);

        for (int i = 0; i < lst.Count; i++)
        {
            GameObject goItem = lst[i];
            if (goItem != null)
            {
                NearItem item = goItem.GetComponent<NearItem>();
                if (item != null)
                {
                    item.SetClubInfo(lstDate[i]);
                }
                lstGo.Add(goItem);
            }
        }

        grPrefab.Reposition();
    }
    #endregion

    /// <summary>
    /// 清空实例化的对象列表
    /// </summary>
    private void ClearList()
    {
        if (lstGo == null)
        {
            return;
        }
        foreach (var v in lstGo)
        {
            if (v != null)
            {
                // Deactivated first because Destroy takes effect only at the end of the frame.
                // Grid repositioning then sees only the new items.
                v.SetActive(false);
                GameObject.Destroy(v);
            }

        }
        lstGo.Clear();
    }
    /// <summary>
    /// 关闭界面
    /// </summary>
    public override void OnClose()
    {
        base.OnClose();
    }
    /// <summary>
    /// 是否可见点击
    /// </summary>
    public void OnClickcbNear()
    {
        bool bCanSee = tgisCanSeeInNear.value;
        // Only the local flag changes here.
        isCanSeeInNear = bCanSee;

    }
    /// <summary>
    /// 显示选择的类别
    /// </summary>
    public void OnChooseNearInfo()
    {
        // If several toggles report on, player wins over game, and game wins over club. If none is
        // on, curNearType keeps its previous value and the list is not rebuilt.
        if (tgPlayer.value)
        {
            curNearType = CfgDef.NearType.PLAYER;
            RushPlayerList();
        }
        else if (tgGame.value)
        {
            curNearType = CfgDef.NearType.GAME;
            RushGameList();
        }
        else if (tgClub.value)
        {
            curNearType = CfgDef.NearType.CLUB;
            RushClubList();
        }
        Debug.Log(curNearType.ToString());
        
    }



}
