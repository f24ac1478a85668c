using UnityEngine;

// 保险界面每张牌的
public class UIInsurance_Member : MonoBehaviour
{
    public UILabel lbName;    // 昵称
    public UISprite sp1;      // 牌图片1
    public UISprite sp2;      // 牌图片2
    public UISprite spOmha1;  // 牌图片1
    public UISprite spOmha2;  // 牌图片2
    public UISprite spOmha3;  // 牌图片3
    public UISprite spOmha4;  // 牌图片4
    public UILabel lbStatus;  // 购买状态
    /// <summary>
    /// Shows one player's cards, four when bOmha and two otherwise, plus the name and insurance
    /// status.
    /// </summary>
    public void SetInfo(GameProtocol.InsuranceHands info, UIAtlas atls, bool bOmha)
    {
        // "poker_none" stays in use for the black style and for any style other than green.
        string strCardBack = "poker_none";
     if (CfgDef.eumTableStyle.blackStyle == Singleton<TableStyleMgr>.Instance.eumCurTableStyle)
        {
            strCardBack = "poker_none";
        }
            
        else if (CfgDef.eumTableStyle.greenStyle == Singleton<TableStyleMgr>.Instance.eumCurTableStyle)
        {
            strCardBack = "poker_none_Color";
        }

        if (bOmha)
        {
            spOmha1.gameObject.SetActive(true);
            spOmha2.gameObject.SetActive(true);
            spOmha3.gameObject.SetActive(true);
            spOmha4.gameObject.SetActive(true);

            sp1.gameObject.SetActive(false);
            sp2.gameObject.SetActive(false);

            spOmha1.atlas = atls;
            spOmha2.atlas = atls;
            spOmha3.atlas = atls;
            spOmha4.atlas = atls;
            // A card id of 0 or below is shown as the table style's card back.
            if (info.card1 > 0)
            {
                spOmha1.spriteName = CardUtility.GetImageById(info.card1);
            }
            else
            {
                spOmha1.spriteName = strCardBack;
            }
            if (info.card2 > 0)
            {
                spOmha2.spriteName = CardUtility.GetImageById(info.card2);
            }
            else
            {
                spOmha2.spriteName = strCardBack;
            }
            if (info.card3 > 0)
            {
                spOmha3.spriteName = CardUtility.GetImageById(info.card3);
            }
            else
            {
                spOmha3.spriteName = strCardBack;
            }
            if (info.card4 > 0)
            {
                spOmha4.spriteName = CardUtility.GetImageById(info.card4);
            }
            else
            {
                spOmha4.spriteName = strCardBack;
            }
        }
        else
        {
            spOmha1.gameObject.SetActive(false);
            spOmha2.gameObject.SetActive(false);
            spOmha3.gameObject.SetActive(false);
            spOmha4.gameObject.SetActive(false);
            sp1.gameObject.SetActive(true);
            sp2.gameObject.SetActive(true);
            sp1.atlas = atls;
            sp2.atlas = atls;
            if (info.card1 > 0)
            {
                sp1.spriteName = CardUtility.GetImageById(info.card1);
            }
            else
            {
                sp1.spriteName = strCardBack;
            }
            if (info.card2 > 0)
            {
                sp2.spriteName = CardUtility.GetImageById(info.card2);
            }
            else
            {
                sp2.spriteName = strCardBack;
            }
        }

        string roleName = Singleton<RoomMgr>.Instance.GetRoleInfoByRoleID(info.player_id).name;
        // Names are clipped to 12 bytes. A non-null friend remark name replaces the role name and
        // is clipped the same way.
        string playerName = StringUtility.SubStringByByte(roleName, 12, true);
        string friendName = Singleton<FriendMgr>.Instance.GetRemarkNameByPlayerID(info.player_id);
        if (friendName != null)
        {
            playerName = friendName;
            playerName = StringUtility.SubStringByByte(friendName, 12, true);
        }
        lbName.text = playerName;

        // Type 1 means the player is still buying insurance. Otherwise the status shows the out
        // count, and zero outs shows "Drawing Dead".
        if (info.type == 1)
        {
            lbStatus.text = StringUtility.Localize(20000249, "购买保险中");
            lbStatus.color = new Color(83f / 255f, 191f / 255f, 226f / 255f);
        }
        else
        {
            // outs数量
            if (info.outs.Count == 0)
            {
                lbStatus.text = "Drawing Dead";
                lbStatus.color = new Color(107f / 255f, 139f / 255f, 178f / 255f);
            }
            else
            {
                lbStatus.text = info.outs.Count.ToString() + StringUtility.Localize(20000248, "个OUTS");
                lbStatus.color = new Color(255f / 255, 220f / 255, 103f / 255);
            }
        }
        
    }
}
