using GameProtocol;
using UnityEngine;


#region 登录管理

/// <summary>
/// Listens to network events to drive login, the login queue and reconnect handling. The static
/// flags are shared by every instance.
/// </summary>
public class LoginMgr : NetworkManager.Listener
{
    public string suid = string.Empty;
    public string stoken = string.Empty;
    public string strSid = string.Empty;

    public static int iLoginType = 0;
    public static int iTempInvitationCode = -1;
    public static float fVailNumGetTime = 0;
    public static float fDismissClubVailNumGetTime = 0;
    public static int LanguageID = 1;   // 1 = CN, 2 = EN
    public static string LanguageNameCode = string.Empty;

    public string strAreaCode = string.Empty;
    public static bool isReLogin = false;                   // 是否是重新登陆
    public bool isUseOldToken = false;

    public static bool bAutoLogin = false;
    public LoginMgr()
    {
        // If the NetworkManager singleton does not exist yet, this instance is never registered
        // and receives no events.
        if(Singleton<NetworkManager>.Instance != null)
            Singleton<NetworkManager>.Instance.AddEventListener(this);
    }


    // The listener interface
    public void OnEvent(NetworkEvent nEvent)
    {
        // 首次连接成功，登录至游戏服务器
        if (NetworkEvent.connected == nEvent)
        {
            LoginToGS();
        }
        else if (NetworkEvent.disconnected == nEvent)
        {
            string GFName = "GameFramework";
            GameObject goGF = GameObject.Find(GFName);
            if (goGF != null)
            {
			    EngineFramework ef = goGF.GetComponent<EngineFramework>();
                if (ef != null)
                {
                    ef.StopHeartBeat();
                }
            }
        }
        else if (nEvent == NetworkEvent.connectFail)
        {
            string GFName = "GameFramework";
            GameObject goGF = GameObject.Find(GFName);
            if (goGF != null)
            {
                EngineFramework ef = goGF.GetComponent<EngineFramework>();
                if (ef != null)
                {
                    ef.StopHeartBeat();
                }
            }

            // A pending invitation code or a re-login shows the disconnect confirm instead of the
            // error toast. Each flag is cleared so the next failure takes the normal path.
            UIWaitBlock.HideUI();
            if (iTempInvitationCode != -1)
            {
                Singleton<GameSystem>.Instance.mClient.ShowDisconnectConfirm();
                iTempInvitationCode = -1;
                return;
            }
            if (isReLogin)
            {
                Singleton<GameSystem>.Instance.mClient.ShowDisconnectConfirm();
                isReLogin = false;
                return;
            }
            HUDInfo.ShowErrorMsg(StringUtility.Localize(20000099, "无法连接，请检查网络状况"));
            UILogin login = UIFormManager.GetForm<UILogin>();
            if (login)
                login.ShowLoginBtn();
        }
    }

    #region 登录游戏

    public void LoginToGS()
    {
        bAutoLogin = false;
        // The blocking "logging in" overlay is only shown for a plain login, not for invitation
        // entry or re-login.
        if (iTempInvitationCode == -1 && !isReLogin)
        {
            UIWaitBlock.ShowUI(StringUtility.Localize(20000012, "登陆中..."), 8.0f, true, false, true);
        }        

		Login_Req loginParam = new Login_Req();
		loginParam.userID = suid;
        if (TagDef.isLimit)
        {
            loginParam.userID = "GM" + loginParam.userID;
        }
        loginParam.token = stoken;
        // int.Parse throws if BundleVersionCode is not an integer string, and then no request is
        // sent.
        loginParam.versions = int.Parse(TagDef.BundleVersionCode);

        // 发送登陆请求
        NetUtility.Send<Login_Req>(loginParam);
    }

    public void OnLoginOK()
    {
        // Priority is invitation code, then re-login, then normal entry. The invitation code is
        // not cleared here.
        if (iTempInvitationCode != -1)
        {
            EnterRoom_Req param = new EnterRoom_Req();
            param.invitation_code = iTempInvitationCode;
            NetUtility.Send<EnterRoom_Req>(param);
        }
        else if (isReLogin)
        {
            isReLogin = false;
        }
        else
        {
            Singleton<RoomMgr>.Instance.ReadRoomInfoFile();
            RoleBaseInfo playerInfo = AvatarUtility.GetPlayBaseInfo();
            // A city of 0 sends the player to the profile info page; any other value opens the
            // lobby.
            if (playerInfo.city == 0)
            {
                UIFormManager.OpenForm<UIMe>(UILayerType.LATER_UP, UIForm.ShowHideDirection.none, UIForm.ShowHideDirection.none, UIAnchorType.CENTER, true, null);
                UIMe ui = UIFormManager.OpenForm<UIMe>(UILayerType.LATER_UP, UIForm.ShowHideDirection.none, UIForm.ShowHideDirection.none, UIAnchorType.CENTER, true, null);
                if (ui)
                {
                    ui._ReShowMeUI(UIMeTypeEnum.Info);
                    ui.uiInfo.GetComponent<UIMe_Info>().InitMeInfo(true);
                }
            }
            else
            {
                UIFormManager.OpenForm<UILobby>(UILayerType.LATER_UP, UIForm.ShowHideDirection.none, UIForm.ShowHideDirection.none, UIAnchorType.CENTER, true, null);
            }
        }
    }

    #endregion



    /// <summary>
    /// Only the listed Chinese names give 1. Any other name, for example "zh-TW", falls through to
    /// 2, the same as the English names.
    /// </summary>
    public static void GetSystemLanguage(string languageName)
    {
        switch (languageName)
        {
            case "zh":
            case "zh-CN":
            case "CN":
            case "zh-SG":
            case "zh-Hans-CN":
            case "zh-Hans":
                LanguageID = 1;
                break;
            case "en":
            case "en-US":
            case "UK":
            case "US":
            case "en-CN":
                LanguageID = 2;
                break;
            default:
                LanguageID = 2;
                break;
        }
    }

    public void OnOnLoginQueueRes(int iLimtA, int iLimtB, int iInTime, int iMyPos)
    {
        mCurPos = iMyPos;
        mLimitA = iLimtA;
        mLimitB = iLimtB;
        mInTime = iInTime;

        UIWaitBlock.HideUI();

        // Clears the invitation and re-login flags, returns to the login form and restarts the
        // heartbeat while queued.
        ReSetUI();

        UIWaitLogin form = UIFormManager.GetForm<UIWaitLogin>();
        if (form != null && form.IsShowed())
        {
            form.UpdateText(GetDis());
        }
        else
        {
            UIWaitLogin.ShowMessage(GetDis());
        }
    }

    public void OnLoginQueueChange(int iMove)
    {
        // iMove is subtracted from the stored position. Nothing stops it from going below zero.
        mCurPos -= iMove;

        UIWaitLogin form = UIFormManager.GetForm<UIWaitLogin>();
        if (form != null && form.IsShowed())
        {
            form.UpdateText(GetDis());
        }
    }

    string GetDis()
    {
        string strShow = StringUtility.Localize(20000326, "服务器拥挤，您正在队列中，请耐心等待....\n您前方有[6b8bb2]{0}人[-]....\n预计等待[6b8bb2]{1}[-]");

        string strTime = string.Empty;
        // Estimated wait is (position + 1) × seconds per slot. For example, mCurPos 4 and mInTime
        // 30 give 150 s, shown as "2 minutes" with the remainder dropped. Under 60 s the value is
        // shown in seconds.
        int iTime = (mCurPos + 1) * mInTime;
        
        // Results of 3600 s or more, and results of 0 or less (such as the -1 defaults before any
        // queue response), both show the "over an hour" text.
        if (iTime >= 3600)
        {
            strTime = StringUtility.Localize(20000325, "超过一小时");
        }
        else if (iTime > 0)
        {
            int iMin = iTime / 60;
            int iSec = iTime % 60;
            if (iMin > 0)
            {
                strTime = iMin + StringUtility.Localize(20000059, "分钟");
            }
            else
            {
                strTime = iSec + StringUtility.Localize(20000083, "秒");
            }
        }
        else
        {
            strTime = StringUtility.Localize(20000325, "超过一小时");
        }

        strShow = string.Format(strShow, (mCurPos + 1), strTime);
        return strShow;
    }

    /// <summary>
    /// If the login form is already showing, only its button is restored. Otherwise all forms are
    /// hidden, role data and game mode are cleared, and the login form is reopened.
    /// </summary>
    private void ReSetUI()
    {
        if (iTempInvitationCode != -1)
        {
            //错误后的情况下。重置错误
            iTempInvitationCode = -1;
        }
        if (isReLogin)
        {
            isReLogin = false;
        }

        UILogin login = UIFormManager.GetForm<UILogin>();
        if (login != null && login.IsShowed())
        {
            login.ShowLoginBtn();
        }
        else
        {
            Singleton<UIFormManager>.Instance.HideAllForms();
            Singleton<GameSystem>.Instance.mClient.ClearCurrentRoleData();
            Singleton<GameSystem>.Instance.mClient.curGameMode = null;

            login = UIFormManager.OpenForm<UILogin>(UILayerType.LATER_UP, UIForm.ShowHideDirection.none, UIForm.ShowHideDirection.none, UIAnchorType.CENTER, true, null);
            if(login)
                login.ShowLoginBtn();
        }

        string GFName = "GameFramework";
        GameObject goGF = GameObject.Find(GFName);
        if (goGF != null)
        {
            EngineFramework ef = goGF.GetComponent<EngineFramework>();
            if (ef != null)
            {
                ef.StartHeartBeat();
            }
        }
    }

    public void OnCancelQueue()
    {
        UIFormManager.CloseForm<UIWaitLogin>();
        ReSetUI();


        // The action is set before Disconnect(true), so it is already in place when the disconnect
        // is handled.
        Singleton<NetworkManager>.Instance.CurrentAction = NetworkAction.loginout;
        Singleton<NetworkManager>.Instance.Disconnect(true);
    }

    // 排队所用参数
    static int mCurPos = -1;
    static int mLimitA = -1;
    static int mLimitB = -1;
    static int mInTime = -1;
}

#endregion
