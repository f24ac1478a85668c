using UnityEngine;

public class InsuranceStatus : MonoBehaviour
{
    public UILabel lbName;
    public UILabel lbStatus;
    public UILabel lbTime;
    private int EndTime = 0;
    public GameObject goWinChips;

    public void OnClickTips()
    {
        var form = UIFormManager.GetForm<UIGame>();
        if (form != null && form.IsShowed())
        {
            form.ShowInsurance();

        }
    }

    public void SetBuyInsuranceBegin(int iPlayerID, int iiEndTime)
    {
        goWinChips.SetActive(false);
        string name = Singleton<RoomMgr>.Instance.GetRoleInfoByRoleID(iPlayerID).name;
        string remarkname = Singleton<FriendMgr>.Instance.GetRemarkNameByPlayerID(iPlayerID);
        // A non-null friend remark name replaces the room name.
        if (remarkname != null)
        {
            name = remarkname;
        }
        lbName.text = name;

        EndTime = iiEndTime;
        lbStatus.text = StringUtility.Localize(20000262, "购买保险中...");
        // Cancel any running countdown first, so calling this again does not stack a second
        // repeating timer on the label.
        CancelInvoke("RushEndTime");
        // With EndTime 1000 and server time 985, this shows "15s".
        int iLeaveTime = EndTime - Singleton<ServerTime>.Instance.CurServerTime;
        if (iLeaveTime > 0)
        {
            // A zero delay refreshes at once; each tick recomputes from server time rather than
            // counting down, so missed ticks do not drift.
            InvokeRepeating("RushEndTime", 0, 1.0f);
            lbTime.text = StringUtility.Localize(20000256, "倒计时：") + iLeaveTime.ToString() + "s";
        }
        else
        {
            lbTime.text = string.Empty;
        }
    }

    public void RushEndTime()
    {
        int iLeaveTime = EndTime - Singleton<ServerTime>.Instance.CurServerTime;

        if (iLeaveTime > 0)
        {
            lbTime.text = StringUtility.Localize(20000256, "倒计时：") + iLeaveTime.ToString() + "s";
        }
        else
        {
            // The timer stops itself once the deadline passes, leaving the label empty.
            CancelInvoke("RushEndTime");
            lbTime.text = string.Empty;
        }
    }

    public void ShowRsultt(int iPlayerID, int iResult)
    {

        if (iPlayerID == AvatarUtility.GetPlayerID())
        {
            lbName.text = StringUtility.Localize(20000144, "我~~~"); ;
        }
        else
        {
            string name = Singleton<RoomMgr>.Instance.GetRoleInfoByRoleID(iPlayerID).name;
            string remarkname = Singleton<FriendMgr>.Instance.GetRemarkNameByPlayerID(iPlayerID);
            if (remarkname != null)
            {
                name = remarkname;
            }
            lbName.text = name;
        }
        // Zero means no payout; any other value is the payout amount shown.
        if (iResult == 0)
        {
            lbStatus.text = StringUtility.Localize(20000263, "未买中保险,结算时将扣除保费");
            goWinChips.SetActive(false);
        }
        else
        {
            goWinChips.SetActive(true);
            lbStatus.text = StringUtility.Localize(20000264, "买中保险，赔付记分牌：") + StringUtility.ToCurrency(iResult);
        }
        lbTime.text = string.Empty;
        // Stops the countdown so a later tick cannot overwrite the cleared time label.
        CancelInvoke("RushEndTime");
    }

    public void ShowBuyResult(int iOuts, int iBuy, int iPay, bool isMainRole)
    {
        // For other players the name label keeps whatever was set before.
        if (isMainRole)
        {
            lbName.text = StringUtility.Localize(20000144, "我~~~"); ;
        }
        goWinChips.SetActive(false);
        lbStatus.text = string.Format(StringUtility.Localize(20000265, "已购买{0}张OUTS，保费{1}，预计赔付{2}"), iOuts, StringUtility.ToCurrency(iBuy), StringUtility.ToCurrency(iPay));
        lbTime.text = string.Empty;
        CancelInvoke("RushEndTime");
    }

    public void UpdateTime(int iTime)
    {
        EndTime = iTime;
        int iLeaveTime = EndTime - Singleton<ServerTime>.Instance.CurServerTime;
        CancelInvoke("RushEndTime");
        if (iLeaveTime > 0)
        {
            InvokeRepeating("RushEndTime", 0, 1.0f);
            lbTime.text = StringUtility.Localize(20000256, "倒计时：") + iLeaveTime.ToString() + "s";
        }
        else
        {
            lbTime.text = string.Empty;
        }
    }
}
