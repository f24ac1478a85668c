/*
 * Shows a short text note that closes on a click or SHOW_TIME seconds after each show. ShowNote
 * opens the form, stores the text and shows it. _OnShow writes the label and schedules OnClose,
 * and _OnHide cancels the scheduled close.
 */
using UnityEngine;

// 新申请到达时的小提示条：显示几秒后自动关闭，点一下也关闭。不遮挡、不收起其他界面。
// 预制 "Prefab/UIMessagrNote"（UIMessagrNote 组件在根上，带 BoxCollider）的序列化字段：lbNote (UILabel)。
public class UIMessagrNote : UIForm
{
    private const float SHOW_TIME = 3.0f;

    public UILabel lbNote;

    private string m_strNote = string.Empty;

    public static void ShowNote(string strNote)
    {
        UIMessagrNote ui = UIFormManager.OpenForm<UIMessagrNote>(UILayerType.LATER_UP, ShowHideDirection.none,
            ShowHideDirection.none, UIAnchorType.CENTER_UP, false, null, false, null);
        if (ui == null)
        {
            return;
        }
        ui.m_strNote = strNote;
        Singleton<UIFormManager>.Instance.ShowUIFormModal(ui, ShowHideDirection.none);
    }

    protected override void _OnShow()
    {
        lbNote.text = m_strNote;
        // Cancels any earlier scheduled close, so a repeated show gets the full three seconds
        // again.
        CancelInvoke("OnClose");
        Invoke("OnClose", SHOW_TIME);
        base._OnShow();
    }

    protected override void _OnHide()
    {
        CancelInvoke("OnClose");
        base._OnHide();
    }

    void OnClick()
    {
        OnClose();
    }
}
