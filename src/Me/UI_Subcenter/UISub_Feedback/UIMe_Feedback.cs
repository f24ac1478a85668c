using System;
using System.Collections;
using GameProtocol;
using UnityEngine;


public class UIMe_Feedback : MonoBehaviour
{
    public GameObject Target;

    public UIInput uIn_Email;
    public UIInput uIn_FeedbackContent;
    public UILabel lb_FeedbackContent;
    public void _Show()
    {
        if ((bool)uIn_Email)
        {
            bool hasEmailSwitch = ClientSwitchUtility.GetSwitch(ClientSwitchType.CLIENT_SWITCH_FEEDBACK_EMAIL);
            if (hasEmailSwitch)
            {
                uIn_Email.gameObject.SetActive(true);
                uIn_Email.value = AvatarUtility.GetPlayBaseInfo().email;
            }
            else
            {
                uIn_Email.gameObject.SetActive(false);
            }
        }
    }

    private void Update()
    {
        // Unlike the other sub-pages, Escape is handled on every platform, not just Android.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            btnBack();
        }
        // Gesture back is ignored while either input is pressed.
        if (!UICamera.IsPressed(uIn_Email.gameObject) && !UICamera.IsPressed(uIn_FeedbackContent.gameObject))
        {
            UISystem mSys = UnityEngine.Object.FindObjectOfType(typeof(UISystem)) as UISystem;
            if ((UnityEngine.Object)mSys && mSys.isGesture)
            {
                mSys.isGesture = false;
                btnBack();
            }
        }
    }
    public void btnBack()
    {
        if (UIFormManager.IsActive<UIMessageBox>() || UIWaitBlock.IsShowed() || UICaptureScreenshot.IsShowed())
        {
            return;
        }
        UICaptureScreenshot.ShowUI();
        StartCoroutine(LogicBack());
    }
    IEnumerator LogicBack()
    {
        yield return new WaitForEndOfFrame();
        UIMe mMe = Target.GetComponent<UIMe>() as UIMe;
        mMe._ReShowMeUI(UIMeTypeEnum.System);

    }
    public void btnSendFeedback()
    {
        // The email is validated only while its field is shown, and only as non-empty and
        // containing "@". The filter check below runs in either case.
        if (uIn_Email.gameObject.activeSelf && (uIn_Email.value == string.Empty || uIn_Email.value.Contains("@") == false))
        {
            UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"), StringUtility.Localize(40010057, "请输入正确的邮箱地址"));
            return;
        }

        if (Singleton<WordFilterMgr>.Instance.IsFilted(uIn_Email.value))
        {
            HUDInfo.ShowErrorMsg(StringUtility.Localize(20000315, "邮件有非法字符,请检查后重新输入"));
            return;
        }
        int iLength = StringUtility.LengthOfByte(uIn_FeedbackContent.value);
        // Accepted content is 20 to 200 inclusive, measured with LengthOfByte.
        if (iLength > 200)// 超过100个汉字
        {
            UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"), StringUtility.Localize(30030004, "超长"));
            return;
        }
        if (iLength < 20)// 低于10个汉字
        {
            UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"), StringUtility.Localize(30030104, "文字内容不能少于10个汉字，或20个英文字"));
            return;
        }
        // The other profile fields are resent from the cached base info so that only the email
        // changes. If kBase is null, only the id is sent and the cache is not updated.
        SetRoleInfo_Req roleInfoRequest = new SetRoleInfo_Req();
        roleInfoRequest.id = AvatarUtility.GetPlayerID();
        RoleBaseInfo kBase = AvatarUtility.GetPlayBaseInfo();
        if (kBase != null)
        {
            roleInfoRequest.name = kBase.name;
            roleInfoRequest.sex = kBase.sex;
            roleInfoRequest.email = uIn_Email.value;
            roleInfoRequest.desc = kBase.desc;
            roleInfoRequest.icon = kBase.icon;
            roleInfoRequest.city = kBase.city;
            //保存起来
            kBase.email = uIn_Email.value;
        }
        NetUtility.Send<SetRoleInfo_Req>(roleInfoRequest, -1, 2, string.Empty);
        // The feedback post starts without waiting for the role update reply.
        StartCoroutine(SubmitFeedback());
    }

    IEnumerator SubmitFeedback()
    {
        UIWaitBlock.ShowUI(StringUtility.Localize(30030105, "提交反馈中.."), 8f, true, false, true);

        WWWForm postData = new WWWForm();
        postData.AddField("UserId", AvatarUtility.GetPlayerID().ToString());
        postData.AddField("NickName", AvatarUtility.GetPlayerName());
        postData.AddField("Email", uIn_Email.value);
        postData.AddField("Content", uIn_FeedbackContent.value);
        postData.AddField("Channel", ZSDK.Instance.ZSDKGetPlatformName());
        postData.AddField("ServerId", Singleton<GameSystem>.Instance.mClient.mLoginMgr.strSid);
        WWW wwwFeedback = new WWW(TagDef.UrlFeedback, postData);
        yield return wwwFeedback;
        // The wait block is hidden whether the post succeeded or failed.
        UIWaitBlock.HideUI();

        // On success the content is cleared and the page returns to System. On failure the text is
        // kept so it can be resent.
        if (string.IsNullOrEmpty(wwwFeedback.error))
        {
            UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"), StringUtility.Localize(30030008, "感谢"));
            lb_FeedbackContent.text = string.Empty;
            uIn_FeedbackContent.value = string.Empty;
            btnBack();
        }
        else
        {
            UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"), StringUtility.Localize(30030106, "提交失败"));
        }
    }
}
