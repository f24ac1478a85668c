using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Singleton platform client. Each request posts to PlatformURL + "plat" with an "fnName" field and
/// reports back by sending a JSON dictionary, tagged with a "...Call" uri, to ZSDK's
/// ZSDKPlatformCallBack.
/// </summary>
public class ZKUnityLibary
{


    string url { get { return TagDef.PlatformURL; } }

    private static readonly ZKUnityLibary instance = new ZKUnityLibary();

    // 当前登录的 token（绑定游客账号时带上）
    private object m_Token;

    private ZKUnityLibary()
    {
    }

    public static ZKUnityLibary Obj()
    {
        return instance;
    }

    /// <summary>
    /// Always returns an empty string; results arrive only through the callback. An unknown uri
    /// sends nothing and gets no callback.
    /// </summary>
    public string ZSDKPlatformRequest(Dictionary<string, object> data)
    {
        //根据 uri 调用不同的接口

        string uri = data["uri"] as string;
        Debug.Log("uri:" + uri);

        if (uri == "sInit")
        {
            SInit(data);
        }
        else if (uri == "sLogin")
        {
            SLogin(data);
        }
        else if (uri == "visitorLogin")
        {
            // Forces the visitor branch in SLogin, whatever type the caller passed.
            data["type"] = "1";
            SLogin(data);
        }
        else if (uri == "getNewToken")
        {
            GetNewToken(data);
        }
        else if (uri == "sLogout")
        {
            SLogout(data);
        }
        else if (uri == "sGetVaildNum")
        {
            SGetVaildNum(data);
        }
        else if (uri == "sVaildNum")
        {
            SVaildNum(data);
        }
        else if (uri == "sUpdateMima")
        {
            SUpdateMima(data);
        }
        else if (uri == "sRregisterByMobileNums")
        {
            SRregisterByMobileNums(data);
        }
        else if (uri == "sVisAccount")
        {
            SVisAccount(data);
        }
        else if (uri == "sGetExitClubVaildNum")
        {
            SExitClubVaildNum(data, "sendExitClubVaildNum", "sGetExitClubVaildNumCall");
        }
        else if (uri == "sExitClubVaildNums")
        {
            SExitClubVaildNum(data, "exitClubVaildNums", "sExitClubVaildNumsCall");
        }
        else if (uri == "sPay")
        {
            SPay(data);
        }
        else if (uri == "sendWXText" || uri == "sendWXImage" || uri == "sendWXWebpage" || uri == "sendBitmapAndWordsToFriends" || uri == "sendBitmapAndWordsToQzone")
        {
            SShare(data);
        }
        return string.Empty;
    }

    //充值下单（商品 id、角色 id），平台的结果 rs 由 sPayCall 回给 ZSDK
    private void SPay(Dictionary<string, object> data)
    {
        Dictionary<string, object> test = new Dictionary<string, object>();
        test["fnName"] = "pay";
        test["id"] = data["id"];
        test["roleid"] = data["roleid"];
        if (data.ContainsKey("sid"))
        {
            test["sid"] = data["sid"];
        }

        // A null reply from Post, from a network or decode failure, becomes rs -3, so the caller
        // always gets a callback.
        Dictionary<string, object> answer = new ZSDKHttp().Post(url + "plat", test) ?? new Dictionary<string, object> { { "rs", -3 } };
        answer["uri"] = "sPayCall";
        InvokeCall(answer);
    }

    //分享到微信好友、朋友圈、QQ好友、QQ空间：把分享的内容交给平台，没有回调
    private void SShare(Dictionary<string, object> data)
    {
        // The whole request, uri included, is posted with fnName set to the uri; the reply is
        // dropped and no callback is sent.
        data["fnName"] = data["uri"];
        new ZSDKHttp().Post(url + "plat", data);
    }

    //解散俱乐部的短信验证码：获取（sendExitClubVaildNum）与验证（exitClubVaildNums，成功时带 exit_code）
    private void SExitClubVaildNum(Dictionary<string, object> data, string fnName, string callUri)
    {
        Dictionary<string, object> test = new Dictionary<string, object>();
        test["fnName"] = fnName;
        test["mobileNum"] = data["mobileNum"];
        test["clubid"] = data["clubid"];
        // vnum is forwarded only when given, so one method serves both the send and the verify
        // step.
        if (data.ContainsKey("vnum"))
        {
            test["vnum"] = data["vnum"];
        }

        Dictionary<string, object> answer = new ZSDKHttp().Post(url + "plat", test) ?? new Dictionary<string, object> { { "rs", -3 } };
        answer["uri"] = callUri;
        InvokeCall(answer);
    }

    private void SRregisterByMobileNums(Dictionary<string, object> data)
    {
        Dictionary<string, object> test = new Dictionary<string, object>();
        test["fnName"] = "registerByMobileNums";
        test["mobileNum"] = data["mobileNum"];
        test["vnum"] = data["vnum"];
        test["password"] = data["password"];
        test["email"] = data["email"];

        ZSDKHttp postV = new ZSDKHttp();
        data = postV.Post(url + "plat", test);

        test["uri"] = "sRregisterByMobileNumsCall";

        if (data != null)
        {
            // A reply without rs is reported as -3.
            test["rs"] = data.ContainsKey("rs") ? data["rs"] : -3;
            // A successful registration is reported as a login (sLoginCall, type "register") so
            // the caller handles both the same way.
            if (data.ContainsKey("rs") && (data["rs"].ToString() == "20001"))
            {
                test.Clear();
                test["uri"] = "sLoginCall";
                test["rs"] = "20001";
                test["uid"] = data["uid"];
                test["token"] = data["token"];
                test["msg"] = "succ";
                test["sid"] = data["sid"];
                test["ip"] = data["ip"];
                test["port"] = data["port"];
                test["type"] = "register";
            }
        }
        else
        {
            test["rs"] = -3;
        }


        InvokeCall(test);
    }

    private void SUpdateMima(Dictionary<string, object> data)
    {
        Dictionary<string, object> test = new Dictionary<string, object>();
        test["fnName"] = "sUpdateMima";
        test["mobileNum"] = data["mobileNum"];
        test["vnum"] = data["vnum"];
        test["password"] = data["password"];

        ZSDKHttp postV = new ZSDKHttp();
        data = postV.Post(url + "plat", test);

        if (data == null)
        {
            data = new Dictionary<string, object>();
            data["rs"] = -3;
        }

        data["uri"] = "sUpdateMimaCall";

        InvokeCall(data);
    }

    private void SVaildNum(Dictionary<string, object> data)
    {
        Dictionary<string, object> test = new Dictionary<string, object>();
        test["fnName"] = "vaildNums";
        test["mobileNum"] = data["mobileNum"];
        test["vnum"] = data["vnum"];

        ZSDKHttp postV = new ZSDKHttp();
        data = postV.Post(url + "plat", test);

        if (data == null)
        {
            data = new Dictionary<string, object>();
            data["rs"] = -3;

        }

        data["uri"] = "sVaildNumCall";

        InvokeCall(data);
    }

    private void SGetVaildNum(Dictionary<string, object> data)
    {

        Dictionary<string, object> test = new Dictionary<string, object>();
        test["fnName"] = "sendVaildNum";
        test["mobileNum"] = data["mobileNum"];
        test["itype"] = data["itype"];
        test["time"] = System.DateTime.Now.Ticks;

        ZSDKHttp postV = new ZSDKHttp();
        data = postV.Post(url + "plat", test);

        if (data == null)
        {
            data = new Dictionary<string, object>();
            data["rs"] = -3;
        }

        data["uri"] = "sGetVaildNumCall";

        InvokeCall(data);
    }

    private void SLogout(Dictionary<string, object> data)
    {
        // No request is made: the reply is built locally and always reports z_succ.
        data.Clear();
        data["uri"] = "sLogoutCall";
        data["rs"] = SDKConstValue.z_succ;
        InvokeCall(data);
    }

    private void SInit(Dictionary<string, object> data)
    {
        data.Clear();
        data["uri"] = "sInitCall";
        // The init reply carries its status under "r", not "rs".
        data["r"] = "200";
        data["msg"] = "pc_init";
        InvokeCall(data);
    }

    private void SLogin(Dictionary<string, object> data)
    {
        // Type "2" logs in with mobile number and password (taken from mima); type "1" is a
        // visitor login, sending td only when mobileNum is given. logType is then rewritten to the
        // tag returned in the callback.
        string logType = data["type"] as string;

        Dictionary<string, object> test = new Dictionary<string, object>();

        if (logType == "2")
        {
            test["fnName"] = "loginByMobileNums";
            test["mobileNum"] = data["mobileNum"];
            test["password"] = data["mima"];
            logType = "login";
        }
        else if (logType == "1")
        {
            test["fnName"] = "visitorLogin";
            if (data.ContainsKey("mobileNum"))
            {
                test["td"] = data["mobileNum"];
            }
            logType = "vlogin";
        }

        ZSDKHttp loginAPi = new ZSDKHttp();
        data = loginAPi.Post(url + "plat", test);

        test.Clear();

        if (data != null)
        {
            if (data.ContainsKey("rs") && (data["rs"].ToString() == "20001"))
            {
                test["uri"] = "sLoginCall";
                test["rs"] = "20001";
                test["uid"] = data["uid"];
                test["token"] = data["token"];
                test["msg"] = "succ";
                test["sid"] = data["sid"];
                test["ip"] = data["ip"];
                test["port"] = data["port"];
                test["type"] = logType;
                // Kept for SVisAccount, which binds the visitor account identified by this token.
                m_Token = data["token"];
            }
            else
            {
                test["uri"] = "sLoginCall";
                test["rs"] = data["rs"];
                // On failure every success key is still present as an empty string, so the
                // callback has the same shape; etime is passed through when the platform sends it.
                test["etime"] = data.ContainsKey("etime") ? data["etime"] : string.Empty;
                test["uid"] = string.Empty;
                test["token"] = string.Empty;
                test["msg"] = string.Empty;
                test["sid"] = string.Empty;
                test["ip"] = string.Empty;
                test["port"] = string.Empty;
                test["type"] = logType;
            }
        }
        else
        {
            test["uri"] = "sLoginCall";
            test["rs"] = -3;
            test["uid"] = string.Empty;
            test["token"] = string.Empty;
            test["msg"] = string.Empty;
            test["sid"] = string.Empty;
            test["ip"] = string.Empty;
            test["port"] = string.Empty;
            test["type"] = logType;
        }

        InvokeCall(test);
    }

    private void GetNewToken(Dictionary<string, object> data)
    {
        Dictionary<string, object> test = new Dictionary<string, object>();
        test["fnName"] = "getNewToken";
        test["oldtoken"] = data["oldtoken"];

        ZSDKHttp postV = new ZSDKHttp();
        data = postV.Post(url + "plat", test);

        if (data == null)
        {
            data = new Dictionary<string, object>();
            data["rs"] = -3;
        }

        // Only a non-null token replaces the stored one; a failed refresh keeps the old token.
        if (data.ContainsKey("token") && data["token"] != null)
        {
            m_Token = data["token"];
        }

        data["uri"] = "sGetNewTokenCall";

        InvokeCall(data);
    }

    // 游客绑定手机号：平台按 token 找到游客账号
    private void SVisAccount(Dictionary<string, object> data)
    {
        Dictionary<string, object> test = new Dictionary<string, object>();
        test["fnName"] = "sVisAccount";
        // The token from the last successful login or refresh; before either it is null.
        test["token"] = m_Token;
        test["mobileNum"] = data["mobileNum"];
        test["vnum"] = data["vnum"];
        test["password"] = data["password"];

        ZSDKHttp postV = new ZSDKHttp();
        data = postV.Post(url + "plat", test) ?? new Dictionary<string, object> { { "rs", -3 } };
        data["uri"] = "sVisAccountCall";

        InvokeCall(data);
    }

    void InvokeCall(Dictionary<string, object> data)
    {
        // A null dictionary sends no callback.
        if (data != null)
        {
          ZSDK.Instance.SendMessage("ZSDKPlatformCallBack", MiniJSON.Json.Serialize(data));
        }
    }
}
