/*
 * Shows modal prompts with a title and content. The static entry points pack their arguments into
 * a Request and pass it to _Show. If a box is already active, the Request waits in the static
 * s_Pending queue; otherwise a form is opened, given the Request and shown modally, and _OnShow
 * fills the labels. A button press goes to _Finish, which closes the box, delivers a Message by
 * SendMessage or by delegate, then shows the next queued Request. Closing the box any other way
 * empties the whole queue.
 */
using System.Collections.Generic;
using UnityEngine;

// 提示框（模态）。ShowMessage 有“确定/取消”，ShowMessageOk 只有“确定”。
// 按钮按下后关闭提示框，再把 Message 回调给调用者：
// goEvent.SendMessage(func, msg)，或 Callback(msg)。提示框显示时新的提示排队依次显示。
// 预制 "Prefab/UIMessageBox"（UIMessageBox 组件在根上）的序列化字段：
//   lbTitle (UILabel) 标题，lbContent (UILabel) 内容，
//   btnOk (GameObject，带 BoxCollider) 确定，btnCancel (GameObject，带 BoxCollider) 取消。
public class UIMessageBox : UIForm
{
    public enum eResult
    {
        ok,
        cancel,
    }

    public class Message
    {
        public eResult result;
        public object data;     // 调用者传入的参数，原样带回
    }

    public delegate void Callback(Message msg);
    // 提示框显示期间每帧调用（可用来刷新倒计时内容）
    public delegate void TimerCallback(UIMessageBox box, float fDeltaTime);

    private class Request
    {
        public string strTitle;
        public string strContent;
        public bool bOkOnly;
        public GameObject goEvent;
        public string strFunc;
        public Callback callback;
        public object data;
        public TimerCallback timer;
    }

    public UILabel lbTitle;
    public UILabel lbContent;
    public GameObject btnOk;
    public GameObject btnCancel;

    /// <summary>
    /// Static, so it is shared by every instance; prompts raised while any box is active are shown
    /// later in arrival order.
    /// </summary>
    private static Queue<Request> s_Pending = new Queue<Request>();
    private Request m_Request;
    /// <summary>
    /// Tells _OnHide whether a button caused the close; only a close that did not come from a
    /// button discards the pending queue.
    /// </summary>
    private bool m_bByButton = false;

    public static void ShowMessage(string title, string content, GameObject goEvent, string func, object data = null)
    {
        _Show(new Request { strTitle = title, strContent = content, goEvent = goEvent, strFunc = func, data = data });
    }

    public static void ShowMessageOk(string title, string content, GameObject goEvent = null, string func = null,
        object data = null, TimerCallback timer = null)
    {
        _Show(new Request { strTitle = title, strContent = content, bOkOnly = true, goEvent = goEvent, strFunc = func, data = data, timer = timer });
    }

    public static void ShowMessageOk(string title, string content, Callback callback, object data)
    {
        _Show(new Request { strTitle = title, strContent = content, bOkOnly = true, callback = callback, data = data });
    }

    private static void _Show(Request req)
    {
        // A second prompt never stacks on an open one; it is queued and shown from the current
        // box's _Finish.
        if (UIFormManager.IsActive<UIMessageBox>())
        {
            s_Pending.Enqueue(req);
            return;
        }
        UIMessageBox box = UIFormManager.OpenForm<UIMessageBox>(UILayerType.LATER_UP, ShowHideDirection.none,
            ShowHideDirection.none, UIAnchorType.CENTER_UP, false, null, false, null);
        if (box == null)
        {
            return;
        }
        // _OnShow reads m_Request without a null check, so it must be assigned before the modal
        // show.
        box.m_Request = req;
        Singleton<UIFormManager>.Instance.ShowUIFormModal(box, ShowHideDirection.none);
    }

    protected override void _OnShow()
    {
        UIEventListener.Get(btnOk).onClick = OnClickOk;
        UIEventListener.Get(btnCancel).onClick = OnClickCancel;
        m_bByButton = false;
        lbTitle.text = m_Request.strTitle;
        lbContent.text = m_Request.strContent;
        // Set on every show, so the visibility of Cancel always follows the current request.
        btnCancel.SetActive(!m_Request.bOkOnly);
        base._OnShow();
    }

    protected override void _OnHide()
    {
        // 被 CloseAllModalForm / CloseForm 关掉时，排队的提示也不再显示
        if (!m_bByButton)
        {
            s_Pending.Clear();
        }
        base._OnHide();
    }

    protected override void _OnUpdate(float fDeltaTime)
    {
        // Once _Finish clears m_Request the timer is no longer called, even if updates continue.
        if (m_Request != null && m_Request.timer != null)
        {
            m_Request.timer(this, fDeltaTime);
        }
    }

    private void OnClickOk(GameObject go)
    {
        _Finish(eResult.ok);
    }

    private void OnClickCancel(GameObject go)
    {
        _Finish(eResult.cancel);
    }

    private void _Finish(eResult result)
    {
        // Kept in a local because m_Request is cleared before the reply is delivered.
        Request req = m_Request;
        // Must come before OnClose so that _OnHide keeps the queued prompts.
        m_bByButton = true;
        OnClose();
        m_Request = null;

        Message msg = new Message();
        msg.result = result;
        msg.data = req.data;
        // The SendMessage route wins when goEvent and func are both set; a request with no target
        // and no callback just closes.
        if (req.goEvent != null && !string.IsNullOrEmpty(req.strFunc))
        {
            req.goEvent.SendMessage(req.strFunc, msg);
        }
        else if (req.callback != null)
        {
            req.callback(msg);
        }

        // If the reply handler already opened another box, the next queued request keeps waiting
        // for that box's _Finish.
        if (s_Pending.Count > 0 && !UIFormManager.IsActive<UIMessageBox>())
        {
            _Show(s_Pending.Dequeue());
        }
    }
}
