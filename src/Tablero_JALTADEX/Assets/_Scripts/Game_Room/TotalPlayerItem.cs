using UnityEngine;
using System;

public class TotalPlayerItem : MonoBehaviour {

	public UILabel lbName;
	public UILabel lbTotal;
	public UILabel lbWin;
    public GameObject goMy;
    public GameObject goBG;

	public void SetInfo(GameProtocol.RoleInfoInRoom role,GameProtocol.GameStatus gs,bool isShowBg)
	{
        if (role == null)
        {
            return;
        }
        GameProtocol.PosInfo posinfo=null;
        // The item is reused, so the highlight is cleared first and set again only for the local
        // player.
        goBG.SetActive(false);
        // An unseated player (position -1) is looked up through GetPosInfoWherePre.
        if (role.position == -1)
        {           
               posinfo=RoomMgr.Instance.GetPosInfoWherePre(role.id);
        }
        else
        {
               posinfo=RoomMgr.Instance.GetPosInfoByRoleIDNoRoomInfo(role.id);
        }
        int betnum=0;
        if (posinfo != null)
        {
            betnum = posinfo.bet;
        }
		lbName.text = role.name;
        string strRemarkName = FriendMgr.Instance.GetRemarkNameByPlayerID(role.id);
        if (strRemarkName != null)
        {
            lbName.text = strRemarkName;
        }
		lbTotal.text = StringUtility.ToCurrency(role.total);
		// Chips already bet this hand still count for the player: total 1000, jetton 900 and bet
		// 200 give +100.
		int intWin = role.jetton + betnum - role.total;
		// While waiting or ready, the bet is left out.
		if (gs == GameProtocol.GameStatus.Wait || gs == GameProtocol.GameStatus.Ready)
		{
			intWin = role.jetton- role.total;
		}
       
		if (intWin == 0)
		{
			lbWin.text = "0";
		}
		else
		{
			// The sign is added by hand around the absolute value. Zero shows "0" with no sign.
			string temp=StringUtility.ToCurrency(Math.Abs(intWin));
			lbWin.text = intWin > 0 ? "+" + temp : "-" + temp;
		}
		if (role.id == AvatarUtility.GetPlayerID())
		{
			lbName.color = RecordView.colorMe;
			lbTotal.color = RecordView.colorMe;
			lbWin.color = RecordView.colorMe;	
            goMy.SetActive(true);
            goBG.SetActive(true);
		}
		else
		{
            // Other players show grey when offline or unseated.
            if (role.role_where == GameProtocol.RoleWhere.Offline || role.position == -1)
			{
				lbName.color = Color.gray;
				lbTotal.color = Color.gray;
				lbWin.color = Color.gray;
			}
			else
			{
				lbName.color = RecordView.colorMe;
				lbTotal.color = RecordView.colorMe;
				lbWin.color = RecordView.colorMe;
			}
            goMy.SetActive(false);
		}
	}

    public void SetInsuranceInfo(int iInsurance)
    {
        lbName.text = StringUtility.Localize(20000266, "保险池");
        // Unity colours take floats from 0 to 1, hence the division by 255f.
        Color mColorOrange = new Color( 191/ 255f, 163 / 255f, 84 / 255f);
        lbName.color = mColorOrange;
        lbTotal.text = string.Empty;
        // Only non-negative values get a "+"; negative ones are formatted as given.
        if (iInsurance >= 0)
        {
            lbWin.text = "+"+StringUtility.ToCurrency(iInsurance);
        }
        else
        {
			lbWin.text = StringUtility.ToCurrency(iInsurance);
        }
        lbWin.color = mColorOrange;
        goMy.SetActive(false);
        goBG.SetActive(false);
    }

    public void SetJackPotInfo(int iJackPot)
    {
        lbName.text = StringUtility.Localize(20000313, "JackPot");
        Color mColorBlue = new Color(56 / 255f, 169 / 255f, 117 / 255f);
        lbName.color = mColorBlue;
        lbTotal.text = string.Empty;
        lbWin.text = StringUtility.ToCurrency(iJackPot);
        lbWin.color = mColorBlue;
        goMy.SetActive(false);
        goBG.SetActive(false);
    }
}
