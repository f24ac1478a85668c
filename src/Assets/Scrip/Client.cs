using UnityEngine;
using System;
using System.Collections.Generic;
using Assets.Code.AutoUpdateRes;

public interface ClientListener
{
    void OnPlatformLogin(String[] parameters);
    void OnPlatformGuestLogin(String[] parameters);
    void OnPlatformLogout(String[] parameters);

    void OnPlatformSwitchAccount(String[] parameters);
    void OnPlatformExit(String[] parameters);
    void OnScan(string str);
}

public interface ChangeModeOrSceneListner
{
    void OnSceneBuildSuc();
}


/// <summary>
/// Owns the client state and the current game mode, and reacts to network disconnects by choosing
/// to rejoin, reconnect or show a dialog.
/// </summary>
public class Client : NetworkManager.Listener
{
    public enum State
    {
        none,
        updateAssets,
        login,
        gaming,
        logout,
        exit
    }

    //构造函数
    public Client()
    {
        //初始化
        mCurClientState = State.none;
        mMsgHandler = new ClientMsgHandler(this);
        if (mMsgHandler == null)
        {
            Application.Quit();
            return;
        }

        // The managers are initiated before this client registers as a network listener, so no
        // network event reaches it before they exist.
        Singleton<PlayerMain>.Instance.Initiate();
        Singleton<RoomMgr>.Instance.Initiate();
        ClubManager.CreateClubManager();
        MeManager.CreateMeManager();
        Singleton<FriendMgr>.Instance.Initiate();
        Singleton<NearMgr>.Instance.Initiate();
        Singleton<MyAnimationMgr>.Instance.Initiate();

        Singleton<NetworkManager>.Instance.AddEventListener(this);

        mLoginMgr = new LoginMgr();
    }

    //Client的当前状态
    public State curClientState
    {
        get
        {
            return mCurClientState;
        }
        set
        {
            // Every assignment goes through _OnClientStateChange, which logs the old and new
            // state.
            _OnClientStateChange(value);
        }
    }
    //当前游戏的模式
    public GameMode curGameMode
    {
        get
        {
            return mCurGameMode;
        }
        set
        {
            _OnGameModeChange(value);
        }
    }
    //当前选中的物体
    public GameObject mSelectedObject { get; private set; }

    /// <summary>
    /// Assigning to this property has no effect. Listeners are added to the returned list instead.
    /// </summary>
    public List<ChangeModeOrSceneListner> ChangeModeSceneListner
    {
        get
        {
            return mChangeModeOrSceLis;
        }

        set
        {

        }
    }

    public LoginMgr mLoginMgr { get; private set; }

    public void Update()
    {
        // The game mode is null after a return to login, and the per-frame hooks do nothing until
        // a new mode is set.
        if (mCurGameMode == null)
            return;
        mCurGameMode.OnUpdate();
    }

    public void LateUpdate()
    {
        if (mCurGameMode == null)
            return;
        mCurGameMode.OnLateUpdate();
    }

    //----------------- 
    //NetworkManager.Listener接口
    public void OnEvent(NetworkEvent nEvent)
    {
        //client only模式不处理消息
        if (Singleton<GameSystem>.Instance.mClientOnly)
            return;

        if (nEvent == NetworkEvent.disconnected)
        {
            UIWaitBlock.HideUI();
            //断线
            if(LoginMgr.iTempInvitationCode != -1 && Singleton<NetworkManager>.Instance.CurrentAction == NetworkAction.loginout)
            {
                ShowDisconnectConfirm();
                LoginMgr.iTempInvitationCode = -1;
                return;
            }

            //断线重连
            if (LoginMgr.isReLogin && Singleton<NetworkManager>.Instance.CurrentAction == NetworkAction.loginout)
            {
                LoginMgr.isReLogin = false;
            }

            //房间显示中
            if (Singleton<RoomMgr>.Instance.CurrentShowRoomId != -1)
            {
                // A visible game form with a shown room means the player was in a room, so the
                // client tries to rejoin that room after a resource check.
                UIGame uiGame = UIFormManager.GetForm<UIGame>();
                if (uiGame != null && uiGame.IsShowed() && Singleton<NetworkManager>.Instance.CurrentAction == NetworkAction.loginout)
                {
                    TryBackToGame(Singleton<RoomMgr>.Instance.CurrentShowRoomId);
                    return;
                }
            }

            //登陆界面断线
            UILogin uiLogin = UIFormManager.GetForm<UILogin>();
            // Acts only when the login form exists but is hidden, meaning the player had already
            // left the login screen. Actions other than loginout show nothing.
            if (uiLogin != null && !uiLogin.IsShowed())
            {
                if (Singleton<RoomMgr>.Instance.CurrentShowRoomId == -1
                    && Singleton<NetworkManager>.Instance.CurrentAction == NetworkAction.loginout)
                {
                    TryBackToOther();
                    return;
                }
                else if (Singleton<NetworkManager>.Instance.CurrentAction == NetworkAction.loginout)
                {
                    ShowDisconnectConfirm();
                }
            }
        }
    }

    /// <summary>
    /// Closes the notice view and the poker record form before the dialog so that neither is left
    /// open under it. No dialog appears during auto login or without a UIRoot.
    /// </summary>
    public void ShowDisconnectConfirm()
    {
        //斗地主 等功能界面未关闭
        //全部支持界面重开
        UILobby lobby = UIFormManager.GetForm<UILobby>();
        if (lobby != null)
        {
            if (lobby.GetCurrentLobbyChoose() == UILobby.ChooseType.NOTICE)
            {
                UIFind _temp = lobby.goFind.GetComponent<UIFind>();
                if (_temp != null && _temp.isShowNote)
                {
                    lobby._ReShowLobbyUI(UILobby.ChooseType.FAST);
                }
            }
        }

        //斗地主战绩界面未关闭
        UIPokerRecord form_record = UIFormManager.GetForm<UIPokerRecord>();
        if (form_record && form_record.IsShowed())
        {
            form_record.OnClose();
        }

        UIRoot ui_root = GameObject.FindObjectOfType<UIRoot>();
        if (ui_root != null && !LoginMgr.bAutoLogin)
        {
            string title = StringUtility.Localize(20000020, "提示");
            string msg = StringUtility.Localize(20000021, "网络连接已经断开，请检查网络后重新登录");
            Singleton<UIFormManager>.Instance.CloseAllModalForm();
            UIWaitBlock.HideUI();
            UIMessageBox.ShowMessageOk(title, msg, ui_root.gameObject, "OnConfirmDisconnect", null, null);
        }
    }

    /// <summary>
    /// Guest logins store login type 2 and the guest id. Account logins store type 1 and the
    /// entered credentials. "SYisAduoLogin" records which one was used.
    /// </summary>
    public void OnPlatformLogin(String id, Dictionary<string, object> Data, bool isVisLogin = false)
    {
        mLoginMgr.suid = id;

        if (isVisLogin)
        {
            LoginMgr.iLoginType = 2;
            PlayerPrefs.SetString("SYGAMEUserID", id);
        }
        else
        {
            LoginMgr.iLoginType = 1;
            PlayerPrefs.SetString("SYUserID", UILogin.UserID);
            PlayerPrefs.SetString("SYUserPassword", UILogin.UserPassWord);
        }
        PlayerPrefs.SetInt("SYisAduoLogin", isVisLogin ? 2 : 1);
        PlayerPrefs.Save();

       
        String token = string.Empty;
        String sid = string.Empty;
        string serIP = string.Empty;
        string serPort = string.Empty;


        if (Data.ContainsKey("token"))
        {
            token = Data["token"].ToString();
        }
        mLoginMgr.stoken = token;

        if (Data.ContainsKey("sid"))
        {
            sid = Data["sid"].ToString();
        }
        mLoginMgr.strSid = sid;

        if (Data.ContainsKey("ip"))
        {
            serIP = Data["ip"].ToString();
        }

        if (Data.ContainsKey("port"))
        {
            serPort = Data["port"].ToString();
        }
        // Data must contain "port". Without it serPort stays empty and int.Parse throws, even when
        // TagDef.isLimit would replace the value below.
        int port = int.Parse(serPort);
        // With TagDef.isLimit set, the server address from Data is replaced by the TagDef values.
        if (TagDef.isLimit)
        {
            serIP = TagDef.review_sip;
            port = int.Parse(TagDef.review_sport);
        }
        // A reconnect logs in over the existing connection instead of opening a new one. The flag
        // is reset so the next login connects again.
        if (UILogin.isReConnect)
        {
            Singleton<GameSystem>.Instance.mClient.mLoginMgr.LoginToGS();
            UILogin.isReConnect = false;
        }
        else
        {
            UIWaitBlock.ShowUI(StringUtility.Localize(20000011, "连接服务器..."), 60, false, false, true);
            DoConnectGS(serIP, port);
        }   
    }

    public void Logout()
    {
        GameProtocol.Logout_Req req = new GameProtocol.Logout_Req();
        // 发包
        NetUtility.Send<GameProtocol.Logout_Req>(req, -1);
    }

    public void Exit()
    {
        // The state change goes through the property so that it is logged. Forms are hidden only
        // when the form manager exists.
        curClientState = State.exit;

        if(Singleton<UIFormManager>.Instance != null)
        {
            Singleton<UIFormManager>.Instance.HideAllForms();
        }

        
    }

    //用于清除现有角色缓存数据
    public void ClearCurrentRoleData()
    {
        Singleton<PlayerMain>.Instance.ClearData();
        Singleton<RoomMgr>.Instance.ClearData();
        Singleton<RemindManager>.Instance.Reset();
        Singleton<FriendMgr>.Instance.ClearData();
        Singleton<NearMgr>.Instance.ClearData();
        Singleton<MyAnimationMgr>.Instance.ClearData();
        MeManager.Instance.Clear();
    }

    public void OnLevelWasLoaded(int level)
    {
        for (int i = 0; i < mChangeModeOrSceLis.Count; ++i)
        {
            mChangeModeOrSceLis[i].OnSceneBuildSuc();
        }
        Singleton<GameAudio>.Instance.OnSceneLoad();
    }

    //------------------ 
    //Client 内部方法

    //Client State处理
    void _OnClientStateChange(State newState)
    {
        // The message is built before the assignment so that it still names the old state.
        string strInfo = string.Format("Change state: {0} to {1}", mCurClientState, newState);

        mCurClientState = newState;

        LogMgr.Log(1, strInfo);
    }

    void _OnGameModeChange(GameMode newMode)
    {
        mCurGameMode = newMode;
    }

    public void TouchOrClick()
    {
    }

    /// <summary>
    /// A logout request is sent only while connected. CurrentAction is set before Disconnect so
    /// that OnEvent reads a resulting disconnect as loginout.
    /// </summary>
    public void ReturnToLogin()
    {
        //断开网络链接
        if (Singleton<NetworkManager>.Instance.IsConnected())
        {
            Singleton<GameSystem>.Instance.mClient.Logout();
        }
            
        Singleton<NetworkManager>.Instance.CurrentAction = NetworkAction.loginout;
        Singleton<NetworkManager>.Instance.Disconnect(true);
        //隐藏所有UI

        Singleton<UIFormManager>.Instance.HideAllForms();

        //清楚角色新数据
        Singleton<GameSystem>.Instance.mClient.ClearCurrentRoleData();

        Singleton<GameSystem>.Instance.mClient.curGameMode = null;
        UILogin uiLogin = UIFormManager.OpenForm<UILogin>(UILayerType.LATER_UP,UIForm.ShowHideDirection.none,UIForm.ShowHideDirection.none,UIAnchorType.CENTER,true);
        if (uiLogin)
            uiLogin.ShowLoginBtn();

    }

    /// <summary>
    /// Same as ReturnToLogin, except that no logout request is sent.
    /// </summary>
    public void HasBeTick()
    {
        Singleton<NetworkManager>.Instance.CurrentAction = NetworkAction.loginout;
        Singleton<NetworkManager>.Instance.Disconnect(false);
        //隐藏所有UI

        Singleton<UIFormManager>.Instance.HideAllForms();

        //清楚角色新数据
        Singleton<GameSystem>.Instance.mClient.ClearCurrentRoleData();

        Singleton<GameSystem>.Instance.mClient.curGameMode = null;
        UILogin uiLogin = UIFormManager.OpenForm<UILogin>(UILayerType.LATER_UP, UIForm.ShowHideDirection.none, UIForm.ShowHideDirection.none, UIAnchorType.CENTER, true);
        if (uiLogin)
            uiLogin.ShowLoginBtn();
    }

    public void ReturnToReLogin()
    {
        //断开网络链接
        if (Singleton<NetworkManager>.Instance.IsConnected())
        {
            Singleton<GameSystem>.Instance.mClient.Logout();
        }
        
        //handle whether back to login or reconnection
        UILogin uiLogin = UIFormManager.GetForm<UILogin>();
        // A login form that exists but is hidden means the player was past login, so the client
        // reconnects. Otherwise it goes back to login.
        if (uiLogin != null && !uiLogin.IsShowed())
        {
            Singleton<NetworkManager>.Instance.CurrentAction = NetworkAction.relogin;    //需要重连
        }
        else
        {
            Singleton<NetworkManager>.Instance.CurrentAction = NetworkAction.loginout;  //退出到登录
        }
        Singleton<NetworkManager>.Instance.Disconnect(false);
        //隐藏所有UI

        Singleton<UIFormManager>.Instance.HideAllForms();

        //清楚角色新数据
        Singleton<GameSystem>.Instance.mClient.ClearCurrentRoleData();

        Singleton<GameSystem>.Instance.mClient.curGameMode = null;
        // An already shown login form is reused instead of being opened a second time.
        if (uiLogin == null || !uiLogin.IsShowed())
            uiLogin = UIFormManager.OpenForm<UILogin>(UILayerType.LATER_UP, UIForm.ShowHideDirection.none, UIForm.ShowHideDirection.none, UIAnchorType.CENTER, true);

        if (uiLogin)
            uiLogin.ShowLoginBtn();
    }

    public void DoConnectGS(string sIP, int sPort)
    {
        Singleton<NetworkManager>.Instance.CurrentAction = NetworkAction.login;
        Singleton<NetworkManager>.Instance.Connect(sIP, sPort);
    }

    public void OnKeyBack()
    {

    }

    public void SDKLogOut()
    {
        Application.Quit();
    }

    void TryBackToGame(int invitation)
    {
        // The room id is stored as the invitation code. A further logout disconnect while it is
        // set takes the first branch of OnEvent and shows the dialog.
        LoginMgr.iTempInvitationCode = invitation;
        UIWaitBlock.ShowUI(string.Empty, 60, true, true, true);
        CheckRes();
    }

    void TryBackToOther()
    {
        LoginMgr.isReLogin = true;
        UIWaitBlock.ShowUI(string.Empty, 60, true, true, true);
        CheckRes();
    }

    void CheckRes()
    {
        AssetUpdate.CheckResUpdate(new CfgDef.ResCheckCallBack(OnCheckUpdateCallBack));
    }

    /// <summary>
    /// isUseOldToken is set before connecting so that the login reuses the token already held.
    /// </summary>
    void ReConnect()
    {
        mLoginMgr.isUseOldToken = true;
        Singleton<NetworkManager>.Instance.Connect("", 0);
    }

    /// <summary>
    /// Stores the new token, then logs in over the current connection if there is one, or connects
    /// first.
    /// </summary>
    public void ReLogin(string newToken)
    {
        mLoginMgr.stoken = newToken;

        if(Singleton<NetworkManager>.Instance.IsConnected())
        {
            mLoginMgr.LoginToGS();
        }
        else
        {
            Singleton<NetworkManager>.Instance.Connect("", 0);
        }
    }

    public void OnCheckUpdateCallBack(bool bUpdate)
    {
        // With no update, the connection is dropped as loginout and reopened with the old token.
        // With an update, the player is asked to restart.
        if(!bUpdate)
        {
            Singleton<NetworkManager>.Instance.CurrentAction = NetworkAction.loginout;
            Singleton<NetworkManager>.Instance.Disconnect(false);
            ReConnect();
        }
        else
        {
            UIWaitBlock.HideUI();
            UIRoot ui_root = GameObject.FindObjectOfType<UIRoot>();
            if (ui_root != null)
            {
                UIWaitBlock.HideUI();
                string title = StringUtility.Localize(20000001, "提示");
                string msg = StringUtility.Localize(20000321, "游戏有更新，请完全结束进程后重新启动。谢谢！");
                UIMessageBox.ShowMessageOk(title, msg, ui_root.gameObject, "OnConfirmExit", null, null);
            }
        }
    }

    //------------------ 
    //数据或状态类成员 
    State mCurClientState;              //当前client state

    GameMode mCurGameMode;              //当前运行的game mode

    ClientMsgHandler mMsgHandler;

    List<ChangeModeOrSceneListner> mChangeModeOrSceLis = new List<ChangeModeOrSceneListner>();
}
