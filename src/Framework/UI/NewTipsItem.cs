/*
 * Fills one news row in one of two ways: InitInfo shows a pending request, and SetNotMessage shows
 * a finished notice. Only the request path keeps m_Task, and every button handler and callback
 * returns early while it is null. Agree, refuse and modify each send a room or club reply and then
 * call _Done. _Done clears m_Task, hides the buttons and passes the result to
 * PlayerMain.UpateTask, so a row answers at most once. Club refusal and modify detour through
 * UIPokerNews (OpenRefuse, SetTempRoomid) and come back through ClubRefuse or OnGetRoomInfo. The
 * slider then calls OnModifyMax by name on this row's GameObject.
 */
using System;
using UnityEngine;
using CfgDef;

// UIPokerNews 的一行：待处理的申请（CreaterTask）或已处理的通知（RoomNoteMessage）。
// 申请类型 m_iTaskType：1 提升总带入，2 进入房间，3 加入俱乐部。
//   同意/拒绝回复服务器后 PlayerMain.UpateTask 记录结果；1 还可“修改”带入上限（UIMessageSlider），
//   3 的拒绝先在 UIPokerNews 里填写理由，再回到 ClubRefuse。
// 预制行（UIPokerNews.goPrefab）的序列化字段：
//   lbInfo (UILabel) 内容，lbResult (UILabel) 处理结果，lbTime (UILabel) 时间，
//   goButtons (GameObject) 按钮组，btnAgree、btnRefuse、btnModify (GameObject，带 BoxCollider) 同意、拒绝、修改。
public class NewTipsItem : MonoBehaviour
{
    private const int REFUSE_CODE = 1;          // 房主拒绝
    private const int CLUB_REFUSE_CODE = 301004; // 拒绝加入俱乐部（同 UIClub_Apply）

    public UILabel lbInfo;
    public UILabel lbResult;
    public UILabel lbTime;
    public GameObject goButtons;
    public GameObject btnAgree;
    public GameObject btnRefuse;
    public GameObject btnModify;

    private CreaterTask m_Task;
    /// <summary>
    /// Row index handed to UIPokerNews.SetTempRoomid when room data must be fetched before
    /// modifying; it stays -1 until InitInfo runs.
    /// </summary>
    private int m_iIdx = -1;

    public void InitInfo(CreaterTask task, int idx, bool bCanOper)
    {
        m_Task = task;
        m_iIdx = idx;
        string strRoleName = task.m_strRoleName;
        // When a friend remark name is found for the applicant, it replaces the role name sent by
        // the server.
        string strRemarkName = Singleton<FriendMgr>.Instance.GetRemarkNameByPlayerID(task.m_iRoleID);
        if (strRemarkName != null)
        {
            strRoleName = strRemarkName;
        }
        switch (task.m_iTaskType)
        {
            case 1:
                // The first figure is the extra buy-in, m_iApplyMax minus m_iCurBuy. For example,
                // an apply max of 2000 with 500 already bought shows 1500 extra and a total of
                // 2000.
                lbInfo.text = string.Format(StringUtility.Localize(20000092, "房间:[00ccff]{0}[-]\n 玩家:[00ccff]{1}[-]\n申请再次带入[00ccff]{2}[-]记分牌，总带入提升为:[00ccff]{3}[-]"),
                    task.m_strRoomName, strRoleName, StringUtility.ToCurrency(task.m_iApplyMax - task.m_iCurBuy), StringUtility.ToCurrency(task.m_iApplyMax));
                break;
            case 2:
                lbInfo.text = string.Format(StringUtility.Localize(20000193, "[6b8bb2]房间：[-][4bb9cc]{0}[-]\n[6b8bb2]玩家：[-][4bb9cc]{1}[-]\n[6b8bb2]请求进入房间。[-]"),
                    task.m_strRoomName, strRoleName);
                break;
            // Type 3 and any other unknown type land here, and m_strRoomName is shown as the club
            // name.
            default:
                lbInfo.text = string.Format(StringUtility.Localize(20000233, "[6b8bb2]俱乐部：[-][4bb9cc]{0}[-]\n[6b8bb2]玩家：[-][4bb9cc]{1}[-][6b8bb2]请求加入\n附加消息{2}[-]"),
                    task.m_strRoomName, strRoleName, task.m_strApplyMsg);
                break;
        }
        // A pending request has no result yet, so the result label is blanked.
        lbResult.text = string.Empty;
        lbTime.text = _FormatTime(task.m_iMsgTime);
        // bCanOper hides the whole button group. Modify is shown only for buy-in raises (type 1).
        goButtons.SetActive(bCanOper);
        btnModify.SetActive(task.m_iTaskType == 1);
        // The handlers are assigned with =, so calling InitInfo again replaces them instead of
        // stacking them.
        UIEventListener.Get(btnAgree).onClick = OnClickAgree;
        UIEventListener.Get(btnRefuse).onClick = OnClickRefuse;
        UIEventListener.Get(btnModify).onClick = OnClickModify;
    }

    public void SetNotMessage(RoomNoteMessage note)
    {
        // Clearing m_Task makes the row read-only, so any later click, ClubRefuse or OnModifyMax
        // does nothing.
        m_Task = null;
        string strInfo = note.m_strInfo;
        string strResult = note.m_strResult;
        // Types 1 and 2 rebuild the text from the room name, 3 and 5 show the new total buy-in,
        // and 4 shows a refusal. Every other type keeps the server's m_strInfo and m_strResult.
        switch (note.m_iMessageType)
        {
            case 1:
                strInfo = string.Format(StringUtility.Localize(20000201, "[6b8bb2]房间：[-][4bb9cc]{0}[-][6b8bb2]房主已允许你进入房间。[-]"), note.m_strRoomName);
                break;
            case 2:
                strInfo = string.Format(StringUtility.Localize(20000202, "[6b8bb2]房间：[-][4bb9cc]{0}[-][6b8bb2]房主已拒绝你进入房间。[-]"), note.m_strRoomName);
                break;
            case 3:
            case 5:
                strInfo = note.m_strRoomName;
                strResult = StringUtility.Localize(20000112, "当前/总带入：") + StringUtility.ToCurrency(note.m_iNewMax);
                break;
            case 4:
                strInfo = note.m_strRoomName;
                strResult = StringUtility.Localize(20000091, "已拒绝");
                break;
        }
        // Type 7 keeps the server's result text and appends the formatted m_iNewMax only when it
        // is not negative.
        if (note.m_iMessageType == 7 && note.m_iNewMax >= 0)
        {
            strResult += " " + StringUtility.ToCurrency(note.m_iNewMax);
        }
        lbInfo.text = strInfo;
        lbResult.text = strResult;
        lbTime.text = _FormatTime(note.m_iMsgTime);
        goButtons.SetActive(false);
    }

    // 房间最小带入取到后（UIPokerNews.OnGetRoomOption）打开修改框
    public void OnGetRoomInfo(int iSmallBuy)
    {
        // A cleared task or a minimum of 0 or less opens no slider.
        if (m_Task != null && iSmallBuy > 0)
        {
            UIMessageSlider.ShowSlider(m_Task, gameObject, "OnModifyMax", iSmallBuy, false);
        }
    }

    // 填写理由后拒绝加入俱乐部
    public void ClubRefuse(string strReason)
    {
        if (m_Task == null)
        {
            return;
        }
        // A refusal that carries a reason uses CLUB_REFUSE_CODE, not REFUSE_CODE, and is recorded
        // as result 2.
        ClubProtocol.SendVerifyJoinClub(CLUB_REFUSE_CODE, m_Task.m_iRoomID, m_Task.m_iRoleID, strReason);
        _Done(2);
    }

    // UIMessageSlider 确定后发来新的带入上限
    public void OnModifyMax(int iNewMax)
    {
        if (m_Task == null)
        {
            return;
        }
        // A modification goes out as an accept (code 0) carrying the chosen maximum, and is
        // recorded as result 3 with that maximum.
        _SendMaxBuyAnswer(0, iNewMax);
        _Done(3, iNewMax);
    }

    private void OnClickAgree(GameObject go)
    {
        if (m_Task == null)
        {
            return;
        }
        switch (m_Task.m_iTaskType)
        {
            case 1:
                // Agreeing to a raise grants exactly the requested m_iApplyMax.
                _SendMaxBuyAnswer(0, m_Task.m_iApplyMax);
                break;
            case 2:
                _SendEnterRoomAnswer(0);
                break;
            default:
                ClubProtocol.SendVerifyJoinClub(0, m_Task.m_iRoomID, m_Task.m_iRoleID, string.Empty);
                break;
        }
        _Done(1);
    }

    private void OnClickRefuse(GameObject go)
    {
        if (m_Task == null)
        {
            return;
        }
        switch (m_Task.m_iTaskType)
        {
            case 1:
                // Refusing a raise answers with the current m_iCurMax, so the RoomMgr sync in
                // _SendMaxBuyAnswer leaves the player's maximum where it was.
                _SendMaxBuyAnswer(REFUSE_CODE, m_Task.m_iCurMax);
                break;
            case 2:
                _SendEnterRoomAnswer(REFUSE_CODE);
                break;
            default:
                // Club refusal skips _Done: the row stays pending until UIPokerNews returns the
                // reason through ClubRefuse. If the form is not found, the click has no effect.
                UIPokerNews news = UIFormManager.GetForm<UIPokerNews>();
                if (news != null)
                {
                    news.OpenRefuse(this);
                }
                return;
        }
        _Done(2);
    }

    private void OnClickModify(GameObject go)
    {
        if (m_Task == null)
        {
            return;
        }
        int iMinBuy = Singleton<PlayerMain>.Instance.GetRoomMinBuyByRoomid(m_Task.m_iRoomID);
        // -1 means the room's minimum buy-in is not cached yet.
        if (iMinBuy == -1)
        {
            // 已去取房间数据，返回后 UIPokerNews.OnGetRoomOption 会调 OnGetRoomInfo
            UIPokerNews news = UIFormManager.GetForm<UIPokerNews>();
            if (news != null)
            {
                news.SetTempRoomid(m_iIdx);
            }
            return;
        }
        // With a cached minimum, the slider opens at once.
        OnGetRoomInfo(iMinBuy);
    }

    private void _SendMaxBuyAnswer(int iCode, int iNewMax)
    {
        GameProtocol.ApplyMaxBuyToHouseOwner_Res res = new GameProtocol.ApplyMaxBuyToHouseOwner_Res();
        res.code = iCode;
        res.applyerid = m_Task.m_iRoleID;
        res.newMax = iNewMax;
        NetUtility.Send<GameProtocol.ApplyMaxBuyToHouseOwner_Res>(res, m_Task.m_iRoomID, -1, "ApplyMaxBuyToHouseOwner_Res");
        // 房主这边的玩家总带入同步为回复的上限
        Singleton<RoomMgr>.Instance.SetRoleBuyMax(m_Task.m_iRoomID, m_Task.m_iRoleID, iNewMax);
    }

    private void _SendEnterRoomAnswer(int iCode)
    {
        GameProtocol.ApplyEnterRoom_Res res = new GameProtocol.ApplyEnterRoom_Res();
        res.code = iCode;
        res.applyer_id = m_Task.m_iRoleID;
        res.room_id = m_Task.m_iRoomID;
        NetUtility.Send<GameProtocol.ApplyEnterRoom_Res>(res, m_Task.m_iRoomID, -1, "ApplyEnterRoom_Res");
    }

    // 1 同意，2 拒绝，3 修改
    private void _Done(int iResult, int iNewMax = 0)
    {
        // The task is captured before m_Task is cleared, so UpateTask still receives it while the
        // row already refuses further clicks.
        CreaterTask task = m_Task;
        m_Task = null;
        goButtons.SetActive(false);
        Singleton<PlayerMain>.Instance.UpateTask(task, iResult, iNewMax);
    }

    private static string _FormatTime(int iTime)
    {
        // A time of 0 or less yields an empty label instead of a date.
        if (iTime <= 0)
        {
            return string.Empty;
        }
        DateTime dt = Singleton<ServerTime>.Instance.GetDateTimeByTime32(iTime);
        // Formats as month-day hour:minute, for example "03-07 14:05".
        return dt.ToString("MM-dd HH:mm");
    }
}
