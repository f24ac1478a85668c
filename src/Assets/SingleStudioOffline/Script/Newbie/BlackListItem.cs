using UnityEngine;
using GameProtocol;

public class BlackListItem : MonoBehaviour
{
    public UILabel lbName;
    public int iType;
    public int playerid;
    public int CurrBan;
    public RoomInfoItem minfo;
    public UIPortraitComponent Portrait;

    public void OnClickBtn()
    {
        if (minfo)
        {
            // Sends the type, id and ban state stored by SetInfo; before SetInfo runs they are all
            // zero.
            minfo.SendMessageToServer(iType, playerid, CurrBan);
        }
    }

    public void SetInfo(int iHead, int id, int icon, string strName, int type, int iban)
    {

        string showName = strName;
        string remarkName = Singleton<FriendMgr>.Instance.GetRemarkNameByPlayerID(id);

        // A remark name for this player, when there is one, is shown instead of strName; null
        // keeps strName.
        if (remarkName != null)
        {
            showName = remarkName;
        }


        lbName.text = showName;
        iType = type;
        playerid = id;
        CurrBan = iban;
        if (Portrait)
        {
            Portrait.SetPortrait(icon, true);
        }
    }


}
