using UnityEngine;
using GameProtocol;

public class UIClubHistoryMember : MonoBehaviour 
{
    public UILabel lbWeekday;
    public UILabel lbDate;
	public UILabel lbTime;
	public UILabel lbRoomName;
	public UILabel lbDesc;
	public UILabel lbTimes;
	public UILabel lbHandsNum;
    public long iGameID;
    public UIPortraitComponent Portrait;
    public UISprite spGameType;

    void Start()
    {
    }

    public void initPor(HistoryRecord_InClub hr)
    {
        if (Portrait)
        {
            Portrait.SetPortrait(hr.icon,true);
        }
    }

    void Update()
    {
    }

	/// <summary>
	/// Shows the wait block, then requests the detail for iGameID, which was set when the row was
	/// built.
	/// </summary>
	public void OnBtnReqDetail()
	{
        GetGameRecord_Req request = new GetGameRecord_Req();
        request.game_id = iGameID;
        UIWaitBlock.ShowUI(StringUtility.Localize(20000141, "获取战绩详情..."), 8f, true, false, true);
        NetUtility.Send<GetGameRecord_Req>(request, -1, 2, string.Empty);
	}
}
