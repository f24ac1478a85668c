using UnityEngine;
using GameProtocol;

public class UIWaitLogin : UIForm
{
    public UILabel lbtxtMsg;
    public string strMsg = string.Empty;
    public delegate void Callback();	

    static public void ShowMessage(string str)
    {
        // Closing an open instance first makes a second call replace the message instead of
        // stacking forms.
        if (UIFormManager.IsActive<UIWaitLogin>())
        {
            UIFormManager.CloseForm<UIWaitLogin>();
        }
        UIWaitLogin UISet = UIFormManager.OpenForm<UIWaitLogin>(UILayerType.LATER_UP, UIForm.ShowHideDirection.none, UIForm.ShowHideDirection.none, UIAnchorType.CENTER_UP, false, "UIWaitLogin", true, null);
        if (UISet)
        {
            // strMsg must be set before _OnShow runs, since _OnShow copies it into the label.
            UISet.strMsg = str;
            Singleton<UIFormManager>.Instance.ShowUIFormModal(UISet, UIForm.ShowHideDirection.none);
        }
    }
    protected override void _OnShow()
    {
        if (lbtxtMsg != null)
        {
            lbtxtMsg.text = strMsg;
            lbtxtMsg.spacingY = 5;
       }
        base._OnShow();
    }

    public void UpdateText(string text)
    {
        if (lbtxtMsg != null)
        {
            lbtxtMsg.text = text;
        }
    }
    /// <summary>
    /// Cancelling shows a blocking wait and sends LoginQueue_Req. This form itself is not closed
    /// here.
    /// </summary>
    public void OnBtnCancel()
    {
        //取消排队进入服务器
        UIWaitBlock.ShowUI(StringUtility.Localize(20000327, "取消排队中"), 120, false, false, true);
        LoginQueue_Req req = new LoginQueue_Req();
        NetUtility.Send<LoginQueue_Req>(req, -1, ReqTable.eID.LoginQueue_Req, string.Empty);
    }
}
