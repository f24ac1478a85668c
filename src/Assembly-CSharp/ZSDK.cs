using System;
using System.Collections.Generic;
using MiniJSON;
using UnityEngine;
public class ZSDK : MonoBehaviour
{
    public static ZSDK Instance;
    AndroidJavaClass jc;
    /// <summary>
    /// Set only by sInitCall and never cleared.
    /// </summary>
    public bool bInited { get; private set; }
    //----------------------------------------------------
    private Dictionary<string, Handle> CallbackSet = new Dictionary<string, Handle>();
    private delegate void Handle(Dictionary<string, object> Data);

    private string ZSDKPlatformRequest(string strJson) 
    {
        // On other platforms the request goes to ZKUnityLibary as a parsed dictionary instead of
        // the raw JSON string.
        if (Application.platform != RuntimePlatform.Android)
        {
            return ZKUnityLibary.Obj().ZSDKPlatformRequest(GetJsonObject(strJson));
        }
        // The UnityPlayer class handle is created once and cached. The current activity is fetched
        // again on every call.
        if (jc == null)
        {
            jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        }
        //调用java函数   
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        // The Java side must expose a method with this exact name that takes and returns a string.
        return jo.Call<string>("ZSDKPlatformRequest", strJson);
    }

    /// <summary>
    /// Returns an empty string for a null or empty dictionary, and also when serialization throws;
    /// the exception is only logged.
    /// </summary>
    private string GetJsonString(Dictionary<string, object> param)
    { 
        try
        {
            if (param!=null&&param.Count>0)
            {                       
                return MiniJSON.Json.Serialize(param);         
            }
        }
        catch (Exception ex) { Debug.LogException(ex); }
        
        return string.Empty;
    }

    /// <summary>
    /// Returns null for null or blank input, for JSON whose top level is not an object (the "as"
    /// cast fails), and for a parse exception.
    /// </summary>
    private Dictionary<string, object> GetJsonObject(string jsonStr)
    {
        try
        {
            if (jsonStr != null && jsonStr.Trim().Length > 0)
            {
                return MiniJSON.Json.Deserialize(jsonStr) as Dictionary<string, object>;
            }
        }
        catch (Exception ex) { Debug.LogException(ex); }

        return null;
    }

    private string GetBaseParamString(string uri, Dictionary<string, object> param)
    {
        // Writes into the caller's dictionary and overwrites any "uri" it already had, so
        // ZSDKStartPay's own "uri" entry is replaced. Because uri and isLimit are always added,
        // the dictionary is never empty here. A null param throws.
        param["uri"] = uri;
        param["isLimit"] = TagDef.isLimit;

        return GetJsonString(param);
    }

    /// <summary>
    /// The native call is always made. Its reply is parsed only when needResult is set; otherwise
    /// the outcome arrives later through ZSDKPlatformCallBack.
    /// </summary>
    private Dictionary<string, object> Request(string param,bool needResult = false)
    {
        string str = this.ZSDKPlatformRequest(param);
        if (needResult)
        {
            return GetJsonObject(str);
        }
        else
        {
            return null;
        }
    }
    //----------------------------------------------------

    private void Awake()
    {
        // The last ZSDK to wake becomes Instance.
        Instance = this;
        // Dictionary.Add throws on a duplicate key, so each callback name can be registered only
        // once. A second Awake on this same component would throw on its first Add.
        CallbackSet.Add("sInitCall", new Handle(this.sInitCall));
        CallbackSet.Add("sLoginCall", new Handle(this.sLoginCall));
        CallbackSet.Add("sPayCall", new Handle(this.sPayCall));
        CallbackSet.Add("sGetVaildNumCall", new Handle(this.sGetVaildNumCall));
        CallbackSet.Add("sRregisterByMobileNumsCall", new Handle(this.sRregisterByMobileNumsCall));
        CallbackSet.Add("sUpdateMimaCall", new Handle(this.sUpdateMimaCall));
        CallbackSet.Add("sLogoutCall", new Handle(this.sLogoutCall));
        CallbackSet.Add("sVaildNumCall", new Handle(this.sVaildNumCall));
        CallbackSet.Add("sVisAccountCall", new Handle(this.sVisAccountCall));
        CallbackSet.Add("sShowNotMessage", new Handle(this.sShowNotMessage));
        CallbackSet.Add("sGetNewTokenCall", new Handle(this.sGetNewTokenCall));

        CallbackSet.Add("sNonetwork", new Handle(this.sNonetwork));
        CallbackSet.Add("sGetExitClubVaildNumCall", new Handle(this.sGetExitClubVaildNumCall));
        CallbackSet.Add("sExitClubVaildNumsCall", new Handle(this.sExitClubVaildNumsCall));
    }

    // 绑定
    public string ZSDKBindUserAttrs(string[] attrs)
    {
        // A null array skips the native call and returns null. For {"a","b"} the request carries
        // attrs "a,b".
        if (attrs == null)
        {
            return null;
        }
        Dictionary<string, object> param = new Dictionary<string, object>
        {  
            { "attrs", string.Join(",",attrs)},
        };       
        var ret = Request(GetBaseParamString("sBindUserAttrs",param), true);
        // Returns the z_rs value as text, or null when the reply is missing or has no z_rs.
        if (ret != null && ret.ContainsKey(SDKConstValue.z_rs))
        {
            return ret[SDKConstValue.z_rs].ToString();
        }
        return null;
    }

    public void ZSDKInitialize()
    {
        Dictionary<string, object> param = new Dictionary<string, object>();
        Request(GetBaseParamString("sInit",param));
    }

    public void GetNewToken(string oldToken)
    {
        Dictionary<string, object> param = new Dictionary<string, object>();
        param["oldtoken"] = oldToken;
        Request(GetBaseParamString("getNewToken", param));
    }  
  
    public void ZSDKStartLogin(string code)
    {
        Dictionary<string, object> param = new Dictionary<string, object>
        {  
            { "mobileNum", UILogin.UserID},
            { "code","+"+ code},
            { "type", "2"},
        };
        {
            // Only the lower-case MD5 hex of the password is sent, never the raw text.
            param.Add("mima", Utilities.MD5Str(UILogin.UserPassWord).ToLower());
        }
        Request(GetBaseParamString("sLogin", param));
        return; 
    }

    public void ZSDKStartVisLogin(string strNum)
    { 
        Dictionary<string, object> param = new Dictionary<string, object>
        {
            { "mobileNum", strNum}, 
        };
        Request(GetBaseParamString("visitorLogin",param));
        return; 
    }

    public void ZSDKGetVailNum(VailNumType type, string code, string strPhoneNum)
    {
        Dictionary<string, object> param = new Dictionary<string, object>();

        switch (type)
        {
            case VailNumType.REGISTER:
                param.Add("itype", "register");
                break;
            case VailNumType.CHANGEPASS:
                param.Add("itype", "updatemima");
                break;
            case VailNumType.ACCOUNTBINDING:
                param.Add("itype", "bindmobile");
                break;
            // An unknown type sends nothing.
            default:
                return;
        }
        param.Add("mobileNum", strPhoneNum);
        param.Add("code", "+" + code);
        Request(GetBaseParamString("sGetVaildNum", param));
        return; 
    }

    public void ZSDKGetExitClubVaildNum(string code, string strPhoneNum, int club_id)
    {
        Dictionary<string, object> param = new Dictionary<string, object>();
        param.Add("code", "+" + code);
        param.Add("mobileNum", strPhoneNum);
        param.Add("itype", "exitclub");
        // Club ids are sent as decimal strings.
        param.Add("clubid", club_id.ToString());
        Request(GetBaseParamString("sGetExitClubVaildNum", param));
        return; 
    }

    public void ZSDKExitClubVaildNums(string code, string strPhoneNum, string vnum, int club_id)
    { 
        Dictionary<string, object> param = new Dictionary<string, object>();
        param.Add("code", "+" + code);
        param.Add("mobileNum", strPhoneNum);
        param.Add("vnum", vnum);
        param.Add("itype", "exitclub");
        param.Add("clubid", club_id.ToString());
        Request(GetBaseParamString("sExitClubVaildNums", param));      
    }

    public void ZSDKStartPay(int id)
    { 
        Dictionary<string, object> param = new Dictionary<string, object>
        {
           { "uri", "sPay"},
           { "id", id.ToString() },
           { "roleid", AvatarUtility.GetPlayerID().ToString() },            
        };
        {
            // The sid field is present only when TagDef.isLimit is set.
            if (TagDef.isLimit)
            {
                param.Add("sid", TagDef.review_sid);
            }
        }
        Request(GetBaseParamString("sPay", param));
    }

    public void ZSDKStartRegister(string password, string email, string code)
    {
        Dictionary<string, object> param = new Dictionary<string, object>
        {           
            { "mobileNum", UIRegister.strPhoneNum},
            { "vnum", UIRegister.strVailNum},
            { "password",Utilities.MD5Str(password).ToLower()},
            { "email", email},
            { "code", "+"+code}
        };          
        Request(GetBaseParamString("sRregisterByMobileNums", param));      
    }

    public void ZSDKCheckVailNum(VailNumType type, string code)
    {
        Dictionary<string, object> param = new Dictionary<string, object>();
        param.Add("mobileNum", UIRegister.strPhoneNum);
        param.Add("vnum", UIRegister.strVailNum);
        param.Add("code","+"+code);
        // This request sends the purpose under the key "type", whereas ZSDKGetVailNum uses
        // "itype". An unknown type returns before any request, even though the other fields have
        // already been added.
        switch (type)
        {
            case VailNumType.REGISTER:
                    param.Add("type", "register");
                    break;
            case VailNumType.CHANGEPASS:
                    param.Add("type", "updatemima");
                    break;
            case VailNumType.ACCOUNTBINDING:
                    param.Add("type", "bindmobile");
                    break;
            default:
                return;
        }
        
        Request(GetBaseParamString("sVaildNum", param));       
    }

    public void ZSDKStartChangePassWord(string password,string code)
    {
        Dictionary<string, object> param = new Dictionary<string, object>
        {
            { "mobileNum", UIRegister.strPhoneNum},
            { "vnum", UIRegister.strVailNum},
            { "password",Utilities.MD5Str(password).ToLower()},
            { "code","+"+ code}
        };
        Request(GetBaseParamString("sUpdateMima", param));        
    }

    public void ZSDKLogout()
    {
        Dictionary<string, object> param = new Dictionary<string, object>();
        Request(GetBaseParamString("sLogout", param));         
    }

    public void ZSDKStartAccountbinding(string password, string code)
    {
        Dictionary<string, object> param = new Dictionary<string, object>
        {
            { "code", "+" + code},
            { "mobileNum", UIRegister.strPhoneNum},
            { "vnum", UIRegister.strVailNum},
            { "password",Utilities.MD5Str(password).ToLower()}
        };
        // The credentials are stored before the request because sVisAccountCall reads
        // UILogin.UserID and UserPassWord on success and saves them to PlayerPrefs.
        UILogin.UserID = UIRegister.strPhoneNum;
        UILogin.UserPassWord = password;
        Request(GetBaseParamString("sVisAccount", param));     
    }

    public void SendWXText(string txt, int isTimelineCb)
    {
        Dictionary<string, object> param = new Dictionary<string, object>()
        {
            {"txt", txt},
            {"isTimelineCb", isTimelineCb.ToString()},
        };
        Request(GetBaseParamString("sendWXText", param));
    }

    public void SendWXImage(byte[] bytedata, int isTimelineCb)
    {
        Dictionary<string, object> param = new Dictionary<string, object>()
        {
            {"isTimelineCb", isTimelineCb.ToString()},
            { "bmp", System.Convert.ToBase64String(bytedata, 0, bytedata.Length) },
        };
        Request(GetBaseParamString("sendWXImage", param));
    }

    public void SendWXWebpage(string title, string desc, string url, byte[] bytedata, int isTimelineCb)
    {
        Dictionary<string, object> param = new Dictionary<string, object>()
        {
            {"title", title},
            {"desc", desc},
            {"url", url},
            {"isTimelineCb", isTimelineCb.ToString()},
            { "bmp", System.Convert.ToBase64String(bytedata, 0, bytedata.Length) },
        };
        Request(GetBaseParamString("sendWXWebpage", param));
    }

    // 分享
    public void SendBitmapAndWordsToFriends(string title,string summary,string targetUrl,bool isText,byte[] bytedata,bool bPokerRecordShare=false)
    {
        Dictionary<string, object> param = new Dictionary<string, object>()
        {
            {"title", title},
            {"summary", summary},
            {"targetUrl", targetUrl},
            {"isText", isText?"1":"0"},
            {"isPokerRecord", bPokerRecordShare?"1":"0"},
            { "bmp", System.Convert.ToBase64String(bytedata, 0, bytedata.Length) },
        };
        Request(GetBaseParamString("sendBitmapAndWordsToFriends", param));
    }
    public void SendBitmapAndWordsToQzone(string title, string summary, string targetUrl, bool isText, byte[] bytedata)
    {
        Dictionary<string, object> param = new Dictionary<string, object>()
        {
            {"title", title},
            {"summary", summary},
            {"targetUrl", targetUrl},
            {"isText", isText?"1":"0"},
            { "bmp", System.Convert.ToBase64String(bytedata, 0, bytedata.Length) },
        };
        Request(GetBaseParamString("sendBitmapAndWordsToQzone", param));
    }

    // SDK 回调
    public void ZSDKPlatformCallBack(string strJson)
    {
        // Unparsable JSON, a JSON array, a missing "uri", an empty "uri" or an unregistered one
        // are all ignored. The handler receives the whole object, "uri" included.
        Dictionary<string, object> jobject = GetJsonObject(strJson);
        if (jobject != null && jobject.ContainsKey("uri"))
        {
            // The "uri" echoed back by the platform picks the handler. It must match a key
            // registered in Awake exactly, or the callback is dropped without a trace.
            string key = jobject["uri"].ToString();
            if (key.Length > 0 && CallbackSet.ContainsKey(key))
            {
                CallbackSet[key](jobject);
            }
        }
    }
    // ---------------------------------------
    // 回调操作 
    private void sNonetwork(Dictionary<string, object> data)
    { 
        UIWaitBlock.HideUI();
        // Requires "oUri" in the payload; without it the indexer throws KeyNotFoundException.
        string oUri = data["oUri"].ToString();
        if (oUri == "visitorLogin" || oUri == "sLogin")
        {           
            // A pending invitation code is checked before isReLogin, so when both are set only the
            // invitation state is reset. sGetNewTokenCall and the failure path of sLoginCall keep
            // the same order.
            if (LoginMgr.iTempInvitationCode != -1)
            {  
                Singleton<GameSystem>.Instance.mClient.ShowDisconnectConfirm();
                LoginMgr.iTempInvitationCode = -1;
            }
            else if (LoginMgr.isReLogin)
            {
                Singleton<GameSystem>.Instance.mClient.ShowDisconnectConfirm();
                LoginMgr.isReLogin = false;
            }
            else
            {
                string notice = StringUtility.Localize(20000231, "操作失败，请检查网络设置");
                UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"), notice);

                UILogin mlogin2 = UIFormManager.GetForm<UILogin>();
                if (mlogin2)
                {
                    mlogin2.ShowLoginBtn();
                }
            }
        }
        else if (oUri == "sGetVaildNum" || oUri == "sVaildNum" || oUri == "sRregisterByMobileNums" || oUri == "sUpdateMima" || oUri == "sVisAccount")
        {
            string notice = StringUtility.Localize(20000231, "操作失败，请检查网络设置");
            UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"), notice);
        }
        else
        {
            Debug.Log(" sNonetwork wrong type ");
        }
       


    }

    private void sInitCall(Dictionary<string, object> data)
    {
        bInited = true;
    }

    public void sGetNewTokenCall(Dictionary<string, object> data)
    {
        // Unlike most handlers here, this one reads z_rs without checking for it first, so a reply
        // without z_rs throws. A failure with neither flag set does nothing.
        string strResult = data[SDKConstValue.z_rs].ToString();
        if (strResult == SDKConstValue.z_succ)
        {
            string token = string.Empty;
            token = data["token"].ToString();
            Singleton<GameSystem>.Instance.mClient.ReLogin(token);
        }
        else if (LoginMgr.iTempInvitationCode != -1)
        {
            Singleton<GameSystem>.Instance.mClient.ShowDisconnectConfirm();
            LoginMgr.iTempInvitationCode = -1;
        }
        else if (LoginMgr.isReLogin)
        {
            Singleton<GameSystem>.Instance.mClient.ShowDisconnectConfirm();
            LoginMgr.isReLogin = false;
        }
    }
     
    private void sLoginCall(Dictionary<string, object> data)
    {
        // The register form is closed whatever the result.
        UIFormManager.CloseForm<UIRegister>();

        string strResult = data[SDKConstValue.z_rs].ToString();
        if (strResult == SDKConstValue.z_succ)
        {
            // The wait block is hidden here only outside the invitation-code and re-login flows.
            if (LoginMgr.iTempInvitationCode == -1 && !LoginMgr.isReLogin)
            { 
                UIWaitBlock.HideUI();          
            }

            string strLoginType = data["type"].ToString();
            // Only "vlogin" marks a visitor login; any other type is passed on as a non-visitor
            // login.
            if (strLoginType == "vlogin")
            {
                Singleton<GameSystem>.Instance.mClient.OnPlatformLogin(data["uid"].ToString(),data,true);              
            }
            else
            {
                Singleton<GameSystem>.Instance.mClient.OnPlatformLogin(data["uid"].ToString(),data,false);                       
            }
        }
        else
        {
            if (LoginMgr.iTempInvitationCode != -1)
            {
                Singleton<GameSystem>.Instance.mClient.ShowDisconnectConfirm();
                LoginMgr.iTempInvitationCode = -1;
            }
            else if (LoginMgr.isReLogin)
            {
                Singleton<GameSystem>.Instance.mClient.ShowDisconnectConfirm();
                LoginMgr.isReLogin = false;
            }
            else
            {
                UIWaitBlock.HideUI();

                // A failed login turns auto-login off. The player is sent back to the login screen
                // if the login form is not showing; otherwise its button is shown again.
                PlayerPrefs.SetInt("SYisAduoLogin", 0);
                UILogin mlogin = UIFormManager.GetForm<UILogin>();
                {
                    if (mlogin == null || !mlogin.IsShowed())
                    {
                        Singleton<GameSystem>.Instance.mClient.ReturnToLogin();
                    }
                    else
                    {
                        if (mlogin.IsShowed())
                        {
                            mlogin.ShowLoginBtn();
                        }
                    }
                }
                {
                    // Result codes not listed here produce no message. A visitor already bound to
                    // a number gets a message only on a "vlogin"; for other types it gets none.
                    if (strResult == SDKConstValue.z_conferred_login)
                    { 
                        this.TipsBeLimisLogin(data);
                    }
                    else if (strResult == SDKConstValue.z_register_over_count) //  今天的数量已经达到
                    {
                        string notice = StringUtility.Localize(20000277, "该手机今天注册的次数已经达到上限");
                        UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"), notice);
                    }
                    else if (strResult == SDKConstValue.z_login_with_no_persion)
                    {
                        string strLoginType = data["type"].ToString();
                        if (strLoginType == "vlogin")
                        {
                            // The saved visitor id is cleared so the unknown visitor is not reused
                            // on the next launch.
                            PlayerPrefs.SetString("SYGAMEUserID", string.Empty);
                        }
                        else
                        {
                            string notice = StringUtility.Localize(20000184, "该手机号还未注册");
                            UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"), notice);                           
                        }
                    }
                    else if (strResult == SDKConstValue.z_login_with_error_pwd)
                    {
                        string notice = StringUtility.Localize(20000293, "密码错误");
                        UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"), notice);
                    }
                    else if (strResult == SDKConstValue.z_login_info_faild)
                    {
                        string notice = StringUtility.Localize(20000311, "登陆失败");
                        UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"), notice);
                    }
                    else if (strResult == SDKConstValue.z_message_close)
                    {
                        string notice = StringUtility.Localize(20000294, "该地区未开放");
                        UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"), notice);
                    }
                    else if (strResult == SDKConstValue.z_visitor_create_faild)
                    {
                        string notice = StringUtility.Localize(20000308, "游客创建失败");
                        UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"), notice);
                    }
                    else if (strResult == SDKConstValue.z_visitor_login_faild)
                    {
                        string notice = StringUtility.Localize(20000309, "游客登录失败");
                        UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"), notice);
                    }
                    else if (strResult == SDKConstValue.z_visitor_bind_by_other)
                    {
                        string strLoginType = data["type"].ToString();
                        if (strLoginType == "vlogin")
                        {
                            PlayerPrefs.SetString("SYGAMEUserID", string.Empty);                           
                            string notice = StringUtility.Localize(20000310, "该游客已绑定手机号，请使用手机号登录");
                            UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"), notice);
                        }
                        
                    }                 
                }

            }

        }
    }

    public void sGetVaildNumCall(Dictionary<string, object> data)
    {
        UIWaitBlock.HideUI();

        string strResult = string.Empty;
        // A reply without z_rs is treated as an empty result and ends in the generic failure
        // message.
        if (data.ContainsKey(SDKConstValue.z_rs))
        {
            strResult = data[SDKConstValue.z_rs].ToString();
        }

        if (strResult == SDKConstValue.z_succ)
        {
            UIRegister mRegister = UIFormManager.GetForm<UIRegister>();
            if (mRegister != null)
            {
                mRegister.OnGetVailCode();
            }
        }
        else if (strResult == SDKConstValue.z_mobile_use_error)//z_mobile_use_error
        {
            string itype = string.Empty;
            if (data.ContainsKey("itype"))
            {
                itype = data["itype"].ToString();
            }

            string msg = string.Empty;
            // The echoed itype picks the text. Any itype other than register or updatemima,
            // including a missing one, shows the "already bound" message.
            if (itype == "register")
            {
                msg = StringUtility.Localize(20000171, "该手机号已经注册");
            }
            else if (itype == "updatemima")
            {
                msg = StringUtility.Localize(20000184, "该手机号还未注册");
            }
            else
            {
                msg = StringUtility.Localize(20000230, "该手机号已绑定");
            }
            UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"), msg);
        }
        else if (strResult == SDKConstValue.z_message_close)
        {
            string notice = StringUtility.Localize(20000294, "该地区未开放");
            UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"), notice);
        }
        else if (strResult == SDKConstValue.z_conferred_login)
        {
            this.TipsBeLimisLogin(data);
        }
        else if (strResult == SDKConstValue.z_register_over_count) //  今天的数量已经达到
        {
            string notice = StringUtility.Localize(20000277, "该手机今天注册的次数已经达到上限");
            UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"), notice);
        }
        else if (strResult == SDKConstValue.z_send_valid_just_go)
        {
            string notice = StringUtility.Localize(20000295, "请勿频繁获取验证码");
            UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"), notice);
        }
        else
        {
            string notice = StringUtility.Localize(20000172, "获取验证码失败");
            UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"), notice);
        }       
    }

    public void sGetExitClubVaildNumCall(Dictionary<string, object> data)
    {
        UIWaitBlock.HideUI();

        string strResult = string.Empty;
        if (data.ContainsKey(SDKConstValue.z_rs))
        {
            strResult = data[SDKConstValue.z_rs].ToString();
        }

        if (strResult == SDKConstValue.z_succ)
        {
            UIDismissClub mDismiss = UIFormManager.GetForm<UIDismissClub>();
            if (mDismiss != null)
            {
                mDismiss.RushBtn();
            }
        }
        else if (strResult == SDKConstValue.z_message_close)
        {
            string notice = StringUtility.Localize(20000294, "该地区未开放");
            UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"), notice);
        }
        else if (strResult == SDKConstValue.z_send_valid_just_go)
        {
            string notice = StringUtility.Localize(20000295, "请勿频繁获取验证码");
            UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"), notice);
        }
        else if (strResult == SDKConstValue.z_create_vaildnum_faild)
        {
            string notice = StringUtility.Localize(20000330, "创建验证码失败");
            UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"), notice);
        }
        else if (strResult == SDKConstValue.z_number_prohibit_use)
        {
            string notice = StringUtility.Localize(20000331, "号段被禁止使用");
            UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"), notice);
        }
        else
        {
            string notice = StringUtility.Localize(20000172, "获取验证码失败");
            UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"), notice);
        }
    }

    public void sExitClubVaildNumsCall(Dictionary<string, object> data)
    {
        UIWaitBlock.HideUI();

        string strResult = string.Empty;
        int exitCode = 0;
        if (data.ContainsKey(SDKConstValue.z_rs))
        {
            strResult = data[SDKConstValue.z_rs].ToString();
        }

        if (strResult == SDKConstValue.z_succ)
        {
            // exit_code defaults to 0 when absent. int.Parse throws if it is present but not an
            // integer.
            if (data.ContainsKey("exit_code"))
            {
                exitCode = int.Parse(data["exit_code"].ToString());
            }
            UIDismissClub mDismiss = UIFormManager.GetForm<UIDismissClub>();
            if (mDismiss != null)
            {
                mDismiss.ExitClubVaildNumCall(exitCode);
            }
        }
        else if (strResult == SDKConstValue.z_message_close)
        {
            string notice = StringUtility.Localize(20000294, "该地区未开放");
            UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"), notice);
        }
        else if (strResult == SDKConstValue.z_error_vaildnum)
        {
            string notice = StringUtility.Localize(20000182, "短信验证码错误");
            UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"), notice);
        }
        else if (strResult == SDKConstValue.z_mobile_use_error)
        {
            string notice = StringUtility.Localize(20000184, "该手机号还未注册");
            UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"), notice);
        }
        else if (strResult == SDKConstValue.z_vaildnum_over_time)
        {
            string notice = StringUtility.Localize(20000341, "验证码已失效，请重新申请");
            UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"), notice);
        }
        else
        {
            string notice = StringUtility.Localize(20000182, "短信验证码错误");
            UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"), notice);
        }
    }

    public void sRregisterByMobileNumsCall(Dictionary<string, object> data)
    {
        UIWaitBlock.HideUI();

        string strResult = string.Empty;
        if (data.ContainsKey(SDKConstValue.z_rs))
        {
            strResult = data[SDKConstValue.z_rs].ToString();
        }

        string msg = string.Empty;
        if (strResult == SDKConstValue.z_mobile_use_error)
        {
            msg = StringUtility.Localize(20000171, "该手机号已经注册");
        }
        else if (strResult == SDKConstValue.z_message_close)
        {
            msg = StringUtility.Localize(20000294, "该地区未开放");
        }
        else if (strResult == SDKConstValue.z_error_vaildnum)
        {
            msg = StringUtility.Localize(20000182, "短信验证码错误");
        }
        else if (strResult == SDKConstValue.z_login_info_faild)
        {
            msg = StringUtility.Localize(20000296, "注册成功");

            UILogin mLogin = UIFormManager.GetForm<UILogin>();
            if (mLogin == null || !mLogin.IsShowed())
            {
                Singleton<GameSystem>.Instance.mClient.ReturnToLogin();
            }
        }
        else
        {
            msg = StringUtility.Localize(20000181, "注册失败");
        }
        // A message box is shown for every outcome of this request.
        UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"), msg);
    }

    public void sUpdateMimaCall(Dictionary<string, object> data)
    {
        UIWaitBlock.HideUI();

        string strResult = string.Empty;
        if (data.ContainsKey(SDKConstValue.z_rs))
        {
            strResult = data[SDKConstValue.z_rs].ToString();
        }
        if (strResult == SDKConstValue.z_succ)
        {
            // A successful change blanks the stored password, because the saved one no longer
            // matches.
            PlayerPrefs.SetString("SYUserPassword", string.Empty);

            UIRegister mRegister = UIFormManager.GetForm<UIRegister>();
            if (mRegister)
            {
                mRegister.OnChangePassOK();
            }
        }
        else if (strResult == SDKConstValue.z_mobile_use_error)
        {
            string notice = StringUtility.Localize(20000184, "该手机号还未注册");
            UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"), notice);
        }
        else if (strResult == SDKConstValue.z_message_close)
        {
            string notice = StringUtility.Localize(20000294, "该地区未开放");
            UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"), notice);
        }
        else if (strResult == SDKConstValue.z_error_vaildnum)
        {
            string notice = StringUtility.Localize(20000182, "短信验证码错误");
            UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"), notice);
        }
        else
        {
            string notice = StringUtility.Localize(20000185, "修改密码失败");
            UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"), notice);
        }
    }

    public void sLogoutCall(Dictionary<string, object> data)
    {
        string strResult = string.Empty;
        if (data.ContainsKey(SDKConstValue.z_rs))
        {
            strResult = data[SDKConstValue.z_rs].ToString();
        }
        if (strResult == SDKConstValue.z_succ)
        {
            // A successful logout blanks the stored password and turns auto-login off. The login
            // screen is opened only if it is not already showing.
            PlayerPrefs.SetString("SYUserPassword", string.Empty);

            PlayerPrefs.SetInt("SYisAduoLogin", 0);
            UILogin mlogin = UIFormManager.GetForm<UILogin>();
            {
                if (mlogin == null || !mlogin.IsShowed())
                {
                    Singleton<GameSystem>.Instance.mClient.ReturnToLogin();
                }
            }
        }
        else
        {
            string notice = StringUtility.Localize(20000186, "注销失败");
            UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"), notice);
        }
    }

    public void sVaildNumCall(Dictionary<string, object> data)
    {
        UIWaitBlock.HideUI();

        string strResult = string.Empty;
        if (data.ContainsKey(SDKConstValue.z_rs))
        {
            strResult = data[SDKConstValue.z_rs].ToString();
        }

        if (strResult == SDKConstValue.z_succ)
        {
            UIRegister mRegister = UIFormManager.GetForm<UIRegister>();
            if (mRegister != null)
            {
                mRegister.OnCheckVailOk();
            }
        }
        else if (strResult == SDKConstValue.z_mobile_use_error)
        {
            string itype = string.Empty;
            if (data.ContainsKey("itype"))
            {
                itype = data["itype"].ToString();
            }
            // Here a missing itype returns with no message, whereas sGetVaildNumCall shows the
            // "already bound" text in that case.
            if (itype == string.Empty)
            {
                return;
            }
            string msg = string.Empty;
            if (itype == "register")
            {
                msg = StringUtility.Localize(20000171, "该手机号已经注册");
            }
            else if (itype == "updatemima")
            {
                msg = StringUtility.Localize(20000184, "该手机号还未注册");
            }
            else
            {
                msg = StringUtility.Localize(20000230, "该手机号已绑定");
            }
            UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"), msg);
        }
        else if (strResult == SDKConstValue.z_message_close)
        {
            string notice = StringUtility.Localize(20000294, "该地区未开放");
            UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"), notice);
        }
        else if (strResult == SDKConstValue.z_error_vaildnum)
        {
            string notice = StringUtility.Localize(20000182, "短信验证码错误");
            UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"), notice);
        }
        else if (strResult == SDKConstValue.z_vaildnum_over_time)
        {
            string notice = StringUtility.Localize(20000341, "验证码已失效，请重新申请");
            UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"), notice);
        }
        else
        {
            string notice = StringUtility.Localize(20000182, "短信验证码错误");
            UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"), notice);
        }
    }

    public void sVisAccountCall(Dictionary<string, object> data)
    {
        UIWaitBlock.HideUI();

        string strResult = string.Empty;
        if (data.ContainsKey(SDKConstValue.z_rs))
        {
            strResult = data[SDKConstValue.z_rs].ToString();
        }
        if (strResult == SDKConstValue.z_succ)
        {
            string notice = StringUtility.Localize(20000228, "账号绑定成功");
            UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"), notice);

            UIFormManager.CloseForm<UIRegister>();

            // Binding turns the visitor into a phone account: the credentials kept by
            // ZSDKStartAccountbinding are saved, auto-login is turned on and the visitor id is
            // cleared.
            LoginMgr.iLoginType = 1;
            PlayerPrefs.SetString("SYUserID", UILogin.UserID);
            PlayerPrefs.SetString("SYUserPassword", UILogin.UserPassWord);

            PlayerPrefs.SetInt("SYisAduoLogin", 1);
            PlayerPrefs.SetString("SYGAMEUserID", string.Empty);

            UIMe mme = UIFormManager.GetForm<UIMe>();
            if (mme)
            {
                mme.ReSetSystemUI();
            }
        }
        else if (strResult == SDKConstValue.z_bind_by_other)
        {
            string notice = StringUtility.Localize(20000230, "该手机号已绑定");
            UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"), notice);

            UIFormManager.CloseForm<UIRegister>();
        }
        else if (strResult == SDKConstValue.z_bind_faild)
        {
            string notice = StringUtility.Localize(20000227, "账号绑定失败");
            UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"), notice);
        }
    }

    public void sShowNotMessage(Dictionary<string, object> data)
    {
        string msg = string.Empty;
        // A missing msg still pushes a notice, with empty text.
        if (data.ContainsKey("msg"))
        {
            msg = data["msg"].ToString();
        }
        UITopNotice.AddNotice_PushMessage(msg);
    }

    public void sPayCall(Dictionary<string, object> data)
    {
        string strResult = string.Empty;
        if (data.ContainsKey(SDKConstValue.z_rs))
        {
            strResult = data[SDKConstValue.z_rs].ToString();
        }

        string notice = string.Empty;

        // Results "0", "1" and "-7" are silent. Anything unlisted, including a missing z_rs, shows
        // the generic order failure.
        if (strResult == "0")//充值初始化成功
        {
            return;
        }
        else if (strResult == "1")//充值成功，待确认到账
        {
            return;
        }
        else if (strResult == "-1")
        {
            notice = StringUtility.Localize(20000207, "您的账号已禁止支付！");
        }
        else if (strResult == "-2")
        {
            notice = StringUtility.Localize(20000206, "请等待上笔订单处理完成！");
        }
        else if (strResult == "-7")
        {
            return;
        }
        else if (strResult == "-6")
        {
            notice = StringUtility.Localize(20000209, "商品出错，请联系客服！");
        }
        else
        {
            notice = StringUtility.Localize(20000208, "创建订单失败！");
        }

        UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"), notice);
    }
    
    /// <summary>
    /// Returns true only when a ban message was shown. The same etime field serves both the
    /// permanent and the timed ban.
    /// </summary>
    bool TipsBeLimisLogin(Dictionary<string, object> data)
    {
        bool bLogin = false;

        // 处理绑定手机号的封停
        string strLimitTick = string.Empty;
        if (data.ContainsKey("etime"))
        {
            strLimitTick = data["etime"].ToString();
        }
        if (strLimitTick != string.Empty)
        {
            long lLimitTime = 0;
            // An unparsable etime leaves lLimitTime at 0, so no ban message is shown and the
            // method returns false, the same as a missing or empty etime.
            long.TryParse(strLimitTick, out lLimitTime);
            if (lLimitTime > 0)
            {
                DateTime tempTime = DateTime.UtcNow.AddYears(10);
                DateTime nowTime = DateTime.UtcNow;

                long nowTCickTime = Singleton<ServerTime>.Instance.GetNowTick(tempTime.Ticks);
                long g_tCickTime = Singleton<ServerTime>.Instance.GetNowTick(nowTime.Ticks);

                // The end time is compared against the server tick for ten years from now, so any
                // ban ending at or past that point counts as permanent. A ban ending two days from
                // now falls to the next branch and shows its end date; one already in the past
                // shows nothing.
                if (lLimitTime >= nowTCickTime) //  永久封号
                {
                    string notice = StringUtility.Localize(20000275, "你的账号被永久封禁");
                    UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"), notice);

                    bLogin = true;
                }
                else if (lLimitTime >= g_tCickTime)
                {
                    DateTime dateTime = Singleton<ServerTime>.Instance.ConvertIntDateTime(lLimitTime);
                    string notice = StringUtility.Localize(20000276, "你的账号被封禁至:") + string.Format("{0:yyyy/MM/dd HH:mm}", dateTime);
                    UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"), notice);

                    bLogin = true;
                }
            }
        }

        return bLogin;
    }

    public string ZSDKGetPlatformName()
    {
        return "android_pokerfishs";
    }
}
