/*
 * Opens a modal slider for choosing a new total buy-in ceiling for the player in a CreaterTask.
 * ShowSlider stores the task, target, step size and mode on the opened form before showing it.
 * _OnShow wires the handlers and preselects a step from the applied ceiling. OnSliderChange keeps
 * m_iValue in line with the slider, and OK either sends HOSetRoleMaxBuy_Req or passes m_iValue to
 * goEvent.
 */
using UnityEngine;
using CfgDef;

// 修改玩家总带入上限的滑块框（模态）。滑块从当前上限每次加 iMinBuy（最小带入），共 MAX_STEPS 档。
// bSendNow=true（房主直接设置，OtherRoleInfo）：确定后发 HOSetRoleMaxBuy_Req{role_id, new_maxbuy}；
// 否则（回复玩家的申请，NewTipsItem）：确定后 goEvent.SendMessage(func, 新上限)。
// 预制 "Prefab/UIMessageSlider"（UIMessageSlider 组件在根上）的序列化字段：
//   （标题文字直接写在预制里）lbCurMax (UILabel) 当前上限，lbValue (UILabel) 新上限，
//   sdValue (UISlider) 滑块，btnOk、btnCancel (GameObject，带 BoxCollider) 确定、取消。
public class UIMessageSlider : UIForm
{
    private const int MAX_STEPS = 20;

    public UILabel lbCurMax;
    public UILabel lbValue;
    public UISlider sdValue;
    public GameObject btnOk;
    public GameObject btnCancel;

    private CreaterTask m_Task;
    private GameObject m_goEvent;
    private string m_strFunc;
    private int m_iMinBuy;
    private bool m_bSendNow;
    private int m_iValue;

    public static void ShowSlider(CreaterTask task, GameObject goEvent, string func, int iMinBuy, bool bSendNow)
    {
        // A non-positive step would make _OnShow divide by zero, and a null task has no ceilings,
        // so in both cases nothing opens.
        if (task == null || iMinBuy <= 0)
        {
            return;
        }
        UIMessageSlider ui = UIFormManager.OpenForm<UIMessageSlider>(UILayerType.LATER_UP, ShowHideDirection.none,
            ShowHideDirection.none, UIAnchorType.CENTER_UP, false, null, false, null);
        if (ui == null)
        {
            return;
        }
        ui.m_Task = task;
        ui.m_goEvent = goEvent;
        ui.m_strFunc = func;
        ui.m_iMinBuy = iMinBuy;
        ui.m_bSendNow = bSendNow;
        Singleton<UIFormManager>.Instance.ShowUIFormModal(ui, ShowHideDirection.none);
    }

    protected override void _OnShow()
    {
        UIEventListener.Get(btnOk).onClick = OnClickOk;
        UIEventListener.Get(btnCancel).onClick = OnClickCancel;
        EventDelegate.Set(sdValue.onChange, OnSliderChange);

        lbCurMax.text = StringUtility.ToCurrency(m_Task.m_iCurMax);
        sdValue.numberOfSteps = MAX_STEPS;
        // 玩家申请的上限作为初始值
        int iStep = 0;
        if (m_Task.m_iApplyMax > m_Task.m_iCurMax)
        {
            // This inverts the mapping in OnSliderChange and clamps the result to 0..19. For
            // example, current 1000, applied 1400 and step 200 give 400/200−1 = 1, which maps to
            // 1400; any remainder is dropped, so an applied ceiling of 1500 also gives 1400.
            iStep = Mathf.Max(0, Mathf.Min((m_Task.m_iApplyMax - m_Task.m_iCurMax) / m_iMinBuy - 1, MAX_STEPS - 1));
        }
        // Converts the step index back to the slider's 0..1 value; step 19 gives 1.0.
        sdValue.value = (float)iStep / (MAX_STEPS - 1);
        // Called directly so that m_iValue and lbValue hold the initial value before any drag.
        OnSliderChange();
        base._OnShow();
    }

    private void OnSliderChange()
    {
        int iStep = Mathf.RoundToInt(sdValue.value * (MAX_STEPS - 1));
        // Step 0 is already one iMinBuy above the current ceiling, so the range runs from
        // CurMax+iMinBuy to CurMax+20*iMinBuy; with 1000 and 200 that is 1200 to 5000.
        m_iValue = m_Task.m_iCurMax + (iStep + 1) * m_iMinBuy;
        lbValue.text = StringUtility.ToCurrency(m_iValue);
    }

    private void OnClickOk(GameObject go)
    {
        // Closes first, then acts on the value already stored in m_iValue.
        OnClose();
        if (m_bSendNow)
        {
            GameProtocol.HOSetRoleMaxBuy_Req req = new GameProtocol.HOSetRoleMaxBuy_Req();
            req.role_id = m_Task.m_iRoleID;
            req.new_maxbuy = m_iValue;
            UIWaitBlock.ShowUI(StringUtility.Localize(20000037, "同步操作中..."), 8.0f, true, false, true);
            NetUtility.Send<GameProtocol.HOSetRoleMaxBuy_Req>(req, m_Task.m_iRoomID, -1, "HOSetRoleMaxBuy_Req");
        }
        else if (m_goEvent != null && !string.IsNullOrEmpty(m_strFunc))
        {
            m_goEvent.SendMessage(m_strFunc, m_iValue);
        }
    }

    private void OnClickCancel(GameObject go)
    {
        OnClose();
    }
}
