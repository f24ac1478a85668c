using UnityEngine;

public class MeuaItem : MonoBehaviour
{
    public bool isShow = false;

    public UIGrid grAllItem;
    public GameObject goDissolve;//解散
    public GameObject goUIGame;//结果
    public GameObject goStandUp;//站起围观
    public GameObject goBuyBet;//买码上下分
    public GameObject goBWLZ;//帮围聊战
    public GameObject goBackut;//返回
	

	//--------
	/// <summary>
	/// 	Handles the event of pressing a key. 这段代码用于检测安卓返回键，关闭菜单
	/// </summary>
    public void Update()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                OnClicClsoe();
            }
        }
    }

	//------------
    public void Init()
    {
		//------------
        goStandUp.SetActive(false);
        // Together with goStandUp, every optional button starts hidden. The checks below turn on
        // only those that apply.
        goBuyBet.SetActive(false);
        goBWLZ.SetActive(false);
        goDissolve.SetActive(false);
        goBackut.SetActive(false);
        // Dissolve is offered only to the room creator, and only while the room is still in
        // ROOMSTATUS_READY.
        if (goDissolve && Singleton<RoomMgr>.Instance.GetCurrentRoomStatus() == GameProtocol.RoomStatus.ROOMSTATUS_READY
            && AvatarUtility.MainRoleIsCreater())
        {
            goDissolve.SetActive(true);
        }

        int posid = Singleton<RoomMgr>.Instance.PlayerMainIsSitDown();

        // -1 means the main player is not seated. A spectator gets only the back button.
        if (posid == -1)
        {
            goStandUp.SetActive(false);
            goBuyBet.SetActive(false);
            goBWLZ.SetActive(false);
            goBackut.SetActive(true);
        }
        else
        {
            // When leaving is not allowed, stand-up and back stay hidden.
            if (Singleton<RoomMgr>.Instance.isCanOut() == false)
            {
                goBuyBet.SetActive(true);
                goBWLZ.SetActive(true);
            }
            else
            {
                goStandUp.SetActive(true);
                goBuyBet.SetActive(true);
                goBWLZ.SetActive(true);
                goBackut.SetActive(true);
            }
            GameProtocol.PosInfo mPosInfo = Singleton<RoomMgr>.Instance.GetPosInfoByPosID(posid);
            // A missing seat returns before isShow is set and the grid is repositioned.
            if (mPosInfo== null)
                return;
            // A player who gave up loses goBWLZ, whatever the branch above set.
            if (mPosInfo.status == GameProtocol.PosStatus.POSITIONSTATUS_GIVEUP)
            {
                goBWLZ.SetActive(false);
            }
            else
            {
                goBWLZ.SetActive(true);
            }
        }
        isShow = true;
        grAllItem.Reposition();
    }

    //---------
    public void OnClicClsoe()
    {
        gameObject.SetActive(false);
        isShow = false;
    }

    //--------------------
    public void OnClickStoodUpAndLook()
    {
        // A spectator has no seat to stand up from.
        int posid = Singleton<RoomMgr>.Instance.PlayerMainIsSitDown();
        if (posid == -1)
        {
            return;
        }
        // When leaving is not allowed, the menu just closes.
        if (Singleton<RoomMgr>.Instance.isCanOut() == false)
        {
            OnClicClsoe();
            return;
        }
       
        GameProtocol.PosInfo mPosInfo = Singleton<RoomMgr>.Instance.GetPosInfoByPosID(posid);
        if (mPosInfo == null)
            return;

        GameProtocol.GameStatus currentGameStatus = Singleton<RoomMgr>.Instance.GetCurrentGameStatus();
        // Confirmation is needed only mid-hand: the role is playing, and the game is at or past
        // GAMESTATUS_FAPAI but not finished. This relies on the enum order of GameStatus.
        if (mPosInfo.roleStatus== GameProtocol.RoleStatus.ROLESTATUS_PLAYING
            && currentGameStatus != GameProtocol.GameStatus.GAMESTATUS_FINISH
            && currentGameStatus >= GameProtocol.GameStatus.GAMESTATUS_FAPAI)
        {
            string mssStr = StringUtility.Localize(20000147, "是否站起围观？");
            // The message box calls OnSureStandUp on this gameObject by name.
            UIMessageBox.ShowMessage(StringUtility.Localize(20000001, "提示"), mssStr, gameObject, "OnSureStandUp");
            return;
        }


        // Outside a hand, standing up happens at once without confirmation.
        OnClicClsoe();
        if (goUIGame)
        {
            goUIGame.SendMessage("MeuaItemOpertion", CfgDef.MeuaOper.STANDUP);
        }
    }
    /// <summary>
    /// 确定站起来围观
    /// </summary>
    /// <param name="msg"></param>
    public void OnSureStandUp(UIMessageBox.Message msg)
    {
        // On cancel, nothing is sent and the menu stays open.
        if (msg.result == UIMessageBox.eResult.ok)
        {
             OnClicClsoe();
            if (goUIGame)
            {
                goUIGame.SendMessage("MeuaItemOpertion", CfgDef.MeuaOper.STANDUP);
            }
        }
    }

    //------------
    public void OnClickBuyBet()
    {
        OnClicClsoe();
        if (goUIGame)
        {
            goUIGame.SendMessage("MeuaItemOpertion", CfgDef.MeuaOper.BUYBET);
        }
    }

    //------------
    public void OnClickBWLZ()
    {
        OnClicClsoe();
        if (goUIGame)
        {
            goUIGame.SendMessage("MeuaItemOpertion", CfgDef.MeuaOper.BWLZ);
        }
    }
    //------------
    public void OnClickExitGame()
    {
        // A spectator exits directly, with no seat checks.
        int posid = Singleton<RoomMgr>.Instance.PlayerMainIsSitDown();
        if (posid == -1)
        {
            OnClicClsoe();
            if (goUIGame)
            {
                goUIGame.SendMessage("MeuaItemOpertion", CfgDef.MeuaOper.EXITGAME);
            }
            return;
        }
        // Seated but not allowed to leave: only the menu closes.
        if (Singleton<RoomMgr>.Instance.isCanOut() == false)
        {
            OnClicClsoe();
            return;
        }
        GameProtocol.PosInfo mPosInfo = Singleton<RoomMgr>.Instance.GetPosInfoByPosID(posid);
        if (mPosInfo == null)
            return; 

        GameProtocol.GameStatus currentGameStatus = Singleton<RoomMgr>.Instance.GetCurrentGameStatus();
        // This is the same mid-hand condition as in OnClickStoodUpAndLook.
        if (mPosInfo.roleStatus == GameProtocol.RoleStatus.ROLESTATUS_PLAYING
            && currentGameStatus != GameProtocol.GameStatus.GAMESTATUS_FINISH
            && currentGameStatus >= GameProtocol.GameStatus.GAMESTATUS_FAPAI)
        {
            string mssStr = StringUtility.Localize(20000145, "是否退出当前牌局？");
            UIMessageBox.ShowMessage(StringUtility.Localize(20000001, "提示"), mssStr, gameObject, "OnSureExitGame");
            return;
        }

        OnClicClsoe();
        if (goUIGame)
        {
            goUIGame.SendMessage("MeuaItemOpertion", CfgDef.MeuaOper.EXITGAME);
        }
    }
    //确认退出约局
    public void OnSureExitGame(UIMessageBox.Message msg)
    {
        if (msg.result == UIMessageBox.eResult.ok)
        {
            OnClicClsoe();
            if (goUIGame)
            {
                goUIGame.SendMessage("MeuaItemOpertion", CfgDef.MeuaOper.EXITGAME);
            }
        }
    }
    //---------------
    public void OnClicJS()
    {
        // Dissolving always asks for confirmation first.
        string mssStr = StringUtility.Localize(20000146, "确定解散当前牌局？");
        UIMessageBox.ShowMessage(StringUtility.Localize(20000001, "提示"), mssStr, gameObject, "OnSureJS");
    }
    //确认解散
    public void OnSureJS(UIMessageBox.Message msg)
    {
        if (msg.result == UIMessageBox.eResult.ok)
        {
             OnClicClsoe();
            if (goUIGame)
            {
                goUIGame.SendMessage("MeuaItemOpertion", CfgDef.MeuaOper.JIESAN);
            }
        }
    }

    //------------
    public void OnClickHelp()
    {
        OnClicClsoe();
        UIFormManager.OpenForm<UIHelp>(UILayerType.LATER_UP, (UIForm.ShowHideDirection.none), (UIForm.ShowHideDirection.none), UIAnchorType.CENTER, true, "UIHelp", false, "UIGame");
    }

    //-----------
    public void OnClickTableSet()
    {
        OnClicClsoe();     
        if(goUIGame)
        {
            // SendMessage's default option logs an error if goUIGame has no method with this name.
            goUIGame.SendMessage("OpenmTableSetUI");
        }
    }


    //点击商城按钮
    public void OnClickGameShop()
    {
        OnClicClsoe();
        UIFormManager.OpenForm<UIShopInGame>((UILayerType.LATER_UP), (UIForm.ShowHideDirection.none), (UIForm.ShowHideDirection.none), UIAnchorType.CENTER, true, "UIShopInGame", false, "UIGame");
    }





}
