using UnityEngine;
using GameProtocol;

/// <summary>
/// One row of the recent history list. It keeps the game id so the detail request can be sent
/// later.
/// </summary>
public class UIMe_HistoryMember : MonoBehaviour
{
    public UILabel lbWeekday;
    public UILabel lbDate;
    public UILabel lbTime;
    public UILabel lbRoomName;
    public UILabel lbDesc;
    public UILabel lbTimes;
    public UILabel lbHandsNum;
    public UILabel lbResult;
    //因为是打开只读页面，所以存下战局GameID
    public long iGameID;
    public UIPortraitComponent Portrait;

	public UISprite spGameType;
    
    // Use this for initialization
    private void Start()
    {
    }

    /// <summary>
    /// The portrait is optional. Without one, the icon is ignored.
    /// </summary>
    public void initPor(HistoryRecord hr)
    {
		if(Portrait)
        	Portrait.SetPortrait(hr.icon, true);
    }

    // Update is called once per frame
    private void Update()
    {
    }

    /// <summary>
    /// Shows a wait block while the detail for iGameID is requested.
    /// </summary>
    public void OnBtnReqDetail()
    {
        GetGameRecord_Req req = new GetGameRecord_Req();
        req.game_id = this.iGameID;
        UIWaitBlock.ShowUI(StringUtility.Localize(20000141, "获取战绩详情..."), 8, true, false, true);
        NetUtility.Send<GetGameRecord_Req>(req);
    }
}
