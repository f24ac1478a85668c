using System;
using System.Collections.Generic;
using UnityEngine;
using GameProtocol;
using CfgDef;


/// <summary>
/// One row of a hand review. It shows the player's hole cards, the board, the result and any
/// insurance or 2/7 bonus, and it dims cards that are not part of the final hand.
/// </summary>
public class ReViewItem : MonoBehaviour
{
    public UISprite spHead;

    public UISprite spPokerHand1;

    public UISprite spPokerHand2;

    public UISprite spOmhaPoker1;

    public UISprite spOmhaPoker2;

    public UISprite spOmhaPoker3;

    public UISprite spOmhaPoker4;

    public UISprite spWinPoker1;

    public UISprite spWinPoker2;

    public UISprite spWinPoker3;

    public UISprite spWinPoker4;

    public UISprite spWinPoker5;

    public UILabel lbPlayerName;

    public UILabel lbCardType;

    public UILabel lbWinBet;

    public GameObject goInstuance;

    public UILabel lbIsTips;

    public UISprite spBG;

    public UILabel lbDeuceSeven;

    public UISprite spDeuceSeven;

    public UIPortraitComponent Portrait;

    private Color disColor = new Color(0.45490196f, 0.45490196f, 0.45490196f);

    /// <summary>
    /// This requires m_lstCard to hold at least 4 entries when isOmha is true and 2 otherwise,
    /// because those indices are read without checks. lstCards holds the board cards, and the
    /// atlas, when given, replaces the atlas of every card sprite.
    /// </summary>
    public void SetReviewInfo(CFG_ReRoleInfo mrole, bool isOmha, List<int> lstCards, UIAtlas atls = null)
    {
        if (atls != null)
        {
            spPokerHand1.atlas = atls;
            spPokerHand2.atlas = atls;
            spOmhaPoker1.atlas = atls;
            spOmhaPoker2.atlas = atls;
            spOmhaPoker3.atlas = atls;
            spOmhaPoker4.atlas = atls;
            spWinPoker1.atlas = atls;
            spWinPoker2.atlas = atls;
            spWinPoker3.atlas = atls;
            spWinPoker4.atlas = atls;
            spWinPoker5.atlas = atls;
        }
        if (lbPlayerName)
        {
            lbPlayerName.text = mrole.m_RoleName;
            // A friend remark name, when one exists, replaces the role name.
            string text = Singleton<FriendMgr>.Instance.GetRemarkNameByPlayerID(mrole.m_RoleId);
            if (text != null)
            {
                lbPlayerName.text = text;
            }
        }
        // A value of 1 and a value of 2 append different localized suffixes and grey the name. Any
        // other value appends nothing.
        if (mrole.m_isFold == 1)
        {
            if (lbPlayerName)
            {
                lbPlayerName.text += "(" + StringUtility.Localize(20000052, "弃牌") + ")";
                lbPlayerName.color = Color.grey;
            }
        }
        else if (mrole.m_isFold == 2 && lbPlayerName)
        {
            lbPlayerName.text += "(" + StringUtility.Localize(20000328, "埋牌") + ")";
            lbPlayerName.color = Color.grey;
        }
        // The show-cards suffix is added only for other players' rows.
        if (mrole.m_isShowPoker == 1 && mrole.m_RoleId != AvatarUtility.GetPlayerID() && lbPlayerName)
        {
            lbPlayerName.text += "(" + StringUtility.Localize(20000213, "秀牌") + ")";
        }
        // This runs after the fold and muck marking, so the local player's name is blue even when
        // folded. It also overrides the grey tint of the win label.
        if (mrole.m_RoleId == AvatarUtility.GetPlayerID())
        {
            Color color = new Color(0.41960785f, 0.7137255f, 1f);
            if (lbPlayerName)
            {
                lbPlayerName.color = color;
            }
            lbWinBet.color = color;
            lbCardType.color = color;
        }
        if (spHead)
        {
            spHead.spriteName = "ui_head";
        }
        int num = mrole.m_WinNum;
        // A zero result is grey, a win is red and a loss is green. Only the nonzero case prefixes
        // a sign.
        if (num == 0)
        {
            lbWinBet.text = "0";
            lbWinBet.color = Color.grey;
        }
        else
        {
            string str = StringUtility.ToCurrency(Math.Abs(num));
            if (lbWinBet)
            {
                lbWinBet.text = ((num > 0) ? ("+" + str) : ("-" + str));
            }
            if (num > 0)
            {
                lbWinBet.color = new Color(1f, 0.37254903f, 0.37254903f);
            }
            else if (num < 0)
            {
                lbWinBet.color = new Color(0.34509805f, 0.8392157f, 0.5529412f);
            }
        }
        if (mrole.m_iDeuceSevenNum != 0)
        {
            lbDeuceSeven.gameObject.SetActive(true);
            spDeuceSeven.gameObject.SetActive(true);
            lbDeuceSeven.text = StringUtility.Localize(20000314, "2/7奖励：") + StringUtility.ToCurrency(mrole.m_iDeuceSevenNum);
            // The background is sized to the label's width plus 26.
            spDeuceSeven.width = lbDeuceSeven.width + 26;
        }
        else
        {
            lbDeuceSeven.gameObject.SetActive(false);
            spDeuceSeven.gameObject.SetActive(false);
        }
        // The insurance badge is shown when either the premium or the payout is nonzero.
        if (mrole.m_iBuyInsurance == 0 && mrole.m_iPayNum == 0)
        {
            goInstuance.gameObject.SetActive(false);
        }
        else
        {
            goInstuance.gameObject.SetActive(true);
            string text2 = string.Empty;
            if (mrole.m_iBuyInsurance != 0)
            {
                text2 += string.Format(StringUtility.Localize(20000269, "[53bfe2]投保:{0}[-]"), StringUtility.ToCurrency(mrole.m_iBuyInsurance));
            }
            if (mrole.m_iPayNum != 0)
            {
                // When no premium is set, the text starts with a single space before the payout
                // part.
                text2 = text2 + " " + string.Format(StringUtility.Localize(20000270, "[fdd768]赔付:{0}[-]"), StringUtility.ToCurrency(mrole.m_iPayNum));
            }
            lbIsTips.text = text2;
            // The background is sized to the label's width plus 10.
            spBG.width = lbIsTips.width + 10;
        }
        // All hole-card sprites are hidden first, so the set not used by this game type stays
        // hidden. The matching set is then re-enabled below.
        if (spPokerHand1)
        {
            spPokerHand1.gameObject.SetActive(false);
        }
        if (spPokerHand2)
        {
            spPokerHand2.gameObject.SetActive(false);
        }
        if (spOmhaPoker1)
        {
            spOmhaPoker1.gameObject.SetActive(false);
        }
        if (spOmhaPoker2)
        {
            spOmhaPoker2.gameObject.SetActive(false);
        }
        if (spOmhaPoker3)
        {
            spOmhaPoker3.gameObject.SetActive(false);
        }
        if (spOmhaPoker4)
        {
            spOmhaPoker4.gameObject.SetActive(false);
        }
        if (isOmha)
        {
            if (spOmhaPoker1)
            {
                spOmhaPoker1.gameObject.SetActive(true);
                spOmhaPoker1.spriteName = CardUtility.GetImageById(mrole.m_lstCard[0]);
            }
            if (spOmhaPoker2)
            {
                spOmhaPoker2.gameObject.SetActive(true);
                spOmhaPoker2.spriteName = CardUtility.GetImageById(mrole.m_lstCard[1]);
            }
            if (spOmhaPoker3)
            {
                spOmhaPoker3.gameObject.SetActive(true);
                spOmhaPoker3.spriteName = CardUtility.GetImageById(mrole.m_lstCard[2]);
            }
            if (spOmhaPoker4)
            {
                spOmhaPoker4.gameObject.SetActive(true);
                spOmhaPoker4.spriteName = CardUtility.GetImageById(mrole.m_lstCard[3]);
            }
        }
        else
        {
            if (spPokerHand1)
            {
                spPokerHand1.gameObject.SetActive(true);
                spPokerHand1.spriteName = CardUtility.GetImageById(mrole.m_lstCard[0]);
            }
            if (spPokerHand2)
            {
                spPokerHand2.gameObject.SetActive(true);
                spPokerHand2.spriteName = CardUtility.GetImageById(mrole.m_lstCard[1]);
            }
        }
        if (lbCardType)
        {
            lbCardType.text = mrole.m_CardType;
        }
        // This is the number of hole cards: 2, or 4 for Omaha.
        int num2 = 2;
        if (isOmha)
        {
            num2 = 4;
        }
        // Board cards appear only when the role's list holds more than its hole cards and the
        // board has at least three cards. Otherwise every board slot is hidden below.
        if (mrole.m_lstCard.Count > num2 && lstCards.Count >= 3)
        {
            if (spWinPoker1)
            {
                if (lstCards[0] > 0)
                {
                    spWinPoker1.gameObject.SetActive(true);
                    spWinPoker1.spriteName = CardUtility.GetImageById(lstCards[0]);
                }
                else
                {
                    spWinPoker1.gameObject.SetActive(false);
                }
            }
            if (spWinPoker2)
            {
                if (lstCards[1] > 0)
                {
                    spWinPoker2.gameObject.SetActive(true);
                    spWinPoker2.spriteName = CardUtility.GetImageById(lstCards[1]);
                }
                else
                {
                    spWinPoker2.gameObject.SetActive(false);
                }
            }
            if (spWinPoker3)
            {
                if (lstCards[2] > 0)
                {
                    spWinPoker3.gameObject.SetActive(true);
                    spWinPoker3.spriteName = CardUtility.GetImageById(lstCards[2]);
                }
                else
                {
                    spWinPoker3.gameObject.SetActive(false);
                }
            }
            if (spWinPoker4)
            {
                // Slots 4 and 5 are hidden while the board holds only three or four cards.
                if (lstCards.Count >= 4 && lstCards[3] > 0)
                {
                    spWinPoker4.gameObject.SetActive(true);
                    spWinPoker4.spriteName = CardUtility.GetImageById(lstCards[3]);
                }
                else
                {
                    spWinPoker4.gameObject.SetActive(false);
                }
            }
            if (spWinPoker5)
            {
                if (lstCards.Count >= 5 && lstCards[4] > 0)
                {
                    spWinPoker5.gameObject.SetActive(true);
                    spWinPoker5.spriteName = CardUtility.GetImageById(lstCards[4]);
                }
                else
                {
                    spWinPoker5.gameObject.SetActive(false);
                }
            }
            // This collects the entries of m_lstCard after the hole cards, and these are the cards
            // that make the hand. In Omaha, a 9-entry list gives indices 4 to 8, which is five
            // cards. Any hole or board card not in this list is tinted with disColor.
            List<int> list = new List<int>();
            list.Clear();
            for (int i = num2; i < mrole.m_lstCard.Count; i++)
            {
                list.Add(mrole.m_lstCard[i]);
            }
            if (isOmha)
            {
                // Card ids of 0 or below count as no card, and the sprite's tint is then left as
                // it was.
                if (mrole.m_lstCard[0] > 0)
                {
                    if (IsInList(mrole.m_lstCard[0], list))
                    {
                        spOmhaPoker1.color = Color.white;
                    }
                    else
                    {
                        spOmhaPoker1.color = disColor;
                    }
                }
                if (mrole.m_lstCard[1] > 0)
                {
                    if (IsInList(mrole.m_lstCard[1], list))
                    {
                        spOmhaPoker2.color = Color.white;
                    }
                    else
                    {
                        spOmhaPoker2.color = disColor;
                    }
                }
                if (mrole.m_lstCard[2] > 0)
                {
                    if (IsInList(mrole.m_lstCard[2], list))
                    {
                        spOmhaPoker3.color = Color.white;
                    }
                    else
                    {
                        spOmhaPoker3.color = disColor;
                    }
                }
                if (mrole.m_lstCard[3] > 0)
                {
                    if (IsInList(mrole.m_lstCard[3], list))
                    {
                        spOmhaPoker4.color = Color.white;
                    }
                    else
                    {
                        spOmhaPoker4.color = disColor;
                    }
                }
            }
            else
            {
                if (mrole.m_lstCard[0] > 0)
                {
                    if (IsInList(mrole.m_lstCard[0], list))
                    {
                        spPokerHand1.color = Color.white;
                    }
                    else
                    {
                        spPokerHand1.color = disColor;
                    }
                }
                if (mrole.m_lstCard[1] > 0)
                {
                    if (IsInList(mrole.m_lstCard[1], list))
                    {
                        spPokerHand2.color = Color.white;
                    }
                    else
                    {
                        spPokerHand2.color = disColor;
                    }
                }
            }
            if (lstCards[0] > 0)
            {
                if (IsInList(lstCards[0], list))
                {
                    spWinPoker1.color = Color.white;
                }
                else
                {
                    spWinPoker1.color = disColor;
                }
            }
            if (lstCards[1] > 0)
            {
                if (IsInList(lstCards[1], list))
                {
                    spWinPoker2.color = Color.white;
                }
                else
                {
                    spWinPoker2.color = disColor;
                }
            }
            if (lstCards[2] > 0)
            {
                if (IsInList(lstCards[2], list))
                {
                    spWinPoker3.color = Color.white;
                }
                else
                {
                    spWinPoker3.color = disColor;
                }
            }
            if (lstCards.Count >= 4 && lstCards[3] > 0)
            {
                if (IsInList(lstCards[3], list))
                {
                    spWinPoker4.color = Color.white;
                }
                else
                {
                    spWinPoker4.color = disColor;
                }
            }
            if (lstCards.Count >= 5 && lstCards[4] > 0)
            {
                if (IsInList(lstCards[4], list))
                {
                    spWinPoker5.color = Color.white;
                }
                else
                {
                    spWinPoker5.color = disColor;
                }
            }
        }
        else
        {
            if (spWinPoker1)
            {
                spWinPoker1.gameObject.SetActive(false);
            }
            if (spWinPoker2)
            {
                spWinPoker2.gameObject.SetActive(false);
            }
            if (spWinPoker3)
            {
                spWinPoker3.gameObject.SetActive(false);
            }
            if (spWinPoker4)
            {
                spWinPoker4.gameObject.SetActive(false);
            }
            if (spWinPoker5)
            {
                spWinPoker5.gameObject.SetActive(false);
            }
        }
        if (Portrait)
        {
            Portrait.SetPortrait(mrole.m_Head, true);
        }
    }

    /// <summary>
    /// This is a linear search that returns true on the first equal value and false for an empty
    /// list.
    /// </summary>
    private bool IsInList(int iNum, List<int> lstInfo)
    {
        bool result = false;
        foreach (int item in lstInfo)
        {
            if (item == iNum)
            {
                result = true;
                break;
            }
        }
        return result;
    }
}

/// <summary>
/// Room record panel. Each UpdateRecordViewInfo call rebuilds the list of players with totals, the
/// spectator button and the spectator rows inside grInfo.
/// </summary>
public class RecordView : MonoBehaviour
{
    public UILabel lbTime;

    public GameObject goHaveTotalItem;

    public GameObject goLookerItem;

    public UITable grInfo;
    public UIPanel plInfo;
    public UITexture spBg;

    public GameObject goBtnLooker;

    public bool isOpen;

    public List<GameObject> lstGo = new List<GameObject>();

    private int iGameStartTime;

    private int iTotalTime;

    public GameObject go_Title;
    public GameObject NoneInfo;
    public GameObject play;

    public UILabel lbNumTips;
    public static Color colorMe = Color.white;

    public static Color colorOther = new Color(0.41960785f, 0.54509807f, 0.69803923f);

    public void Update()
    {
        // The Android back key acts as a click on the play object.
        if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
        {
            if (play)
            {
                play.SendMessage("OnClick");
            }
        }
    }
    public void UpdateRecordViewInfo()
    {
        if (goHaveTotalItem)
        {
            goHaveTotalItem.SetActive(false);
        }
        if (goLookerItem)
        {
            goLookerItem.SetActive(false);
        }
        if (goBtnLooker)
        {
            goBtnLooker.SetActive(false);
        }
        isOpen = true;
        // Destroy takes effect only after the current frame. Rows are deactivated first so that
        // the stale rows are already hidden when grInfo.Reposition runs later in this call.
        foreach (GameObject item in lstGo)
        {
            if (!(item == null))
            {
                item.SetActive(false);
                UnityEngine.Object.Destroy(item);
            }
        }
        lstGo.Clear();
        // A room that is created but not started has no countdown, so the timer is stopped.
        if (Singleton<RoomMgr>.Instance.GetCurrentRoomStatus() == RoomStatus.RoomStatus_Create)
        {
            if (lbTime)
            {
                lbTime.text = StringUtility.Localize(20000078, "暂未开局:");
            }
            iGameStartTime = 0;
            CancelInvoke("SetremainingTime");
        }
        else if (lbTime)
        {
            RoomInfo roomInfoByRoomID = Singleton<RoomMgr>.Instance.GetRoomInfoByRoomID(-1);
            // Returning here skips the whole list rebuild, so the rows destroyed above are not
            // recreated.
            if (roomInfoByRoomID == null)
            {
                return;
            }
            iGameStartTime = roomInfoByRoomID.baseinfo.starttime;
            // option.time is in minutes. For example, 90 becomes 5400 seconds.
            iTotalTime = roomInfoByRoomID.option.time * 60;
            // The timer is cancelled before being restarted so repeated calls never leave two
            // timers running. The direct call fills the label at once instead of after the first
            // one-second delay.
            CancelInvoke("SetremainingTime");
            InvokeRepeating("SetremainingTime", 1f, 1f);
            SetremainingTime();
        }
        int iLookNum = 0;
        List<RoleInfoInRoom> allPlayerWhoHaveTotal = Singleton<RoomMgr>.Instance.GetAllPlayerWhoHaveTotal();
        List<RoleInfoInRoom> allPlayerWhoNotTotal = Singleton<RoomMgr>.Instance.GetAllPlayerWhoNotTotal(out iLookNum);
        string format = StringUtility.Localize(10000155, "围观群众({0}/{1})");
        // The text shows iLookNum against the number of players without a total.
        lbNumTips.text = string.Format(format, iLookNum, allPlayerWhoNotTotal.Count);
        AddTotalInfo(allPlayerWhoHaveTotal);
        // The goBtnLooker template is kept inactive above, and only this clone is shown.
        GameObject gameObject = UnityEngine.Object.Instantiate(goBtnLooker);
        gameObject.transform.parent = grInfo.transform;
        gameObject.transform.localPosition = new Vector3(goBtnLooker.transform.localPosition.x, goBtnLooker.transform.localPosition.y, goBtnLooker.transform.localPosition.z);
        gameObject.transform.localRotation = Quaternion.identity;
        gameObject.transform.localScale = Vector3.one;
        gameObject.SetActive(true);
        gameObject.name = "2BtnLooker";
        lstGo.Add(gameObject);
        AddLookerInfo(allPlayerWhoNotTotal);
        // The height is the sum of every row's BoxCollider plus the title's. Each row and the
        // title must carry a BoxCollider, or GetComponent returns null here.
        float num = 0f;
        foreach (GameObject item2 in lstGo)
        {
            BoxCollider component = item2.GetComponent<BoxCollider>();
            num += component.size.y;
        }
        BoxCollider component2 = go_Title.GetComponent<BoxCollider>();
        num += component2.size.y;
        // This looks the object up by name on every call. The scene must contain an object named
        // "GameFramework" with a UIAnim component.
        GameObject gameObject2 = GameObject.Find("GameFramework");
        UIAnim component3 = gameObject2.GetComponent<UIAnim>();
        component3.UpdateNoneObj1(num, grInfo.gameObject.GetComponent<UIPanel>().baseClipRegion, NoneInfo, 0);
        grInfo.Reposition();
    }

    private void SetremainingTime()
    {
        // All three values are in seconds. At exactly 0 the label shows 00:00:00 and keeps
        // ticking, and only a negative value clears it and stops the timer.
        int num = iGameStartTime + iTotalTime - Singleton<ServerTime>.Instance.CurServerTime;
        if (num < 0)
        {
            lbTime.text = string.Empty;
            CancelInvoke("SetremainingTime");
            return;
        }
        // Days are folded into the hour field, so hours can exceed 24. For example, 93784 seconds
        // gives 1 day, 2 h, 3 min and 4 s, shown as "26:03:04". The D2 format only pads and never
        // truncates, so 120 or more hours print in full.
        long num2 = num / 86400;
        long num3 = (num % 86400) / 3600;
        long num4 = (num % 3600) / 60;
        long num5 = num % 60;
        if (num2 * 24 < 100)
        {
            lbTime.text = StringUtility.Localize(20000079, "剩余时间:") + $"{num2 * 24 + num3:D2}:{num4:D2}:{num5:D2}";
        }
        else
        {
            lbTime.text = StringUtility.Localize(20000079, "剩余时间:") + $"{num2 * 24 + num3}:{num4:D2}:{num5:D2}";
        }
    }

    private void AddTotalInfo(List<RoleInfoInRoom> mlstInGame)
    {
        RoomInfo roomInfoByRoomID = Singleton<RoomMgr>.Instance.GetRoomInfoByRoomID(-1);
        if (roomInfoByRoomID == null)
        {
            return;
        }
        int num = 0;
        if (roomInfoByRoomID.baseinfo.insurance_score != 0)
        {
            // Names are built so that alphabetical order gives the total rows ("1..."), then the
            // looker button ("2..."), then the looker rows ("3..."). The D4 padding keeps 0010
            // after 0009.
            string name = $"1TotalItem{num:D4}";
            TotalPlayerItem totalPlayerItem = CreateGameObject<TotalPlayerItem>(goHaveTotalItem, name, true);
            totalPlayerItem.SetInsuranceInfo(roomInfoByRoomID.baseinfo.insurance_score);
            lstGo.Add(totalPlayerItem.gameObject);
            num++;
        }
        if (roomInfoByRoomID.baseinfo.jack_pot != 0)
        {
            string name2 = $"1TotalItem{num:D4}";
            TotalPlayerItem totalPlayerItem2 = CreateGameObject<TotalPlayerItem>(goHaveTotalItem, name2, true);
            totalPlayerItem2.SetJackPotInfo(roomInfoByRoomID.baseinfo.jack_pot);
            lstGo.Add(totalPlayerItem2.gameObject);
            num++;
        }
        GameStatus currentGameStatus = Singleton<RoomMgr>.Instance.GetCurrentGameStatus();
        for (int i = 0; i < mlstInGame.Count; i++)
        {
            string name3 = $"1TotalItem{num:D4}";
            TotalPlayerItem totalPlayerItem3 = CreateGameObject<TotalPlayerItem>(goHaveTotalItem, name3, true);
            // The stripe flag uses the shared counter, so pool rows shift the pattern. With both
            // the insurance and jackpot rows present, the first player gets index 2 and the flag
            // is false.
            totalPlayerItem3.SetInfo(mlstInGame[i], currentGameStatus, num % 2 != 0);
            lstGo.Add(totalPlayerItem3.gameObject);
            num++;
        }
    }

    private void AddLookerInfo(List<RoleInfoInRoom> mlstLooker)
    {
        // The caller's list is sorted in place by role_where.
        mlstLooker.Sort((RoleInfoInRoom t1, RoleInfoInRoom t2) => t1.role_where.CompareTo(t2.role_where));
        for (int i = 0; i < mlstLooker.Count; i += 3)
        {
            // i steps by 3, so the rows are named 0000, 0003, 0006 and so on. For example, 7
            // lookers give rows of 3, 3 and 1. Null entries are skipped, so a row may hold fewer
            // than three.
            string name = $"3LookerItem{i:D4}";
            LookerItem lookerItem = CreateGameObject<LookerItem>(goLookerItem, name, true);
            List<RoleInfoInRoom> list = new List<RoleInfoInRoom>();
            if (i < mlstLooker.Count && mlstLooker[i] != null)
            {
                list.Add(mlstLooker[i]);
            }
            if (i + 1 < mlstLooker.Count && mlstLooker[i + 1] != null)
            {
                list.Add(mlstLooker[i + 1]);
            }
            if (i + 2 < mlstLooker.Count && mlstLooker[i + 2] != null)
            {
                list.Add(mlstLooker[i + 2]);
            }
            lookerItem.SetInfo(list);
            lstGo.Add(lookerItem.gameObject);
        }
    }

    /// <summary>
    /// Clones the prefab under grInfo with the prefab's local position, no rotation and unit scale.
    /// It adds T when the prefab does not already carry it.
    /// </summary>
    private T CreateGameObject<T>(GameObject goPrefab, string Name, bool isShow = false) where T : MonoBehaviour
    {
        GameObject gameObject = UnityEngine.Object.Instantiate(goPrefab);
        gameObject.transform.parent = grInfo.transform;
        gameObject.transform.localPosition = new Vector3(goPrefab.transform.localPosition.x, goPrefab.transform.localPosition.y, goPrefab.transform.localPosition.z);
        gameObject.transform.localRotation = Quaternion.identity;
        gameObject.transform.localScale = Vector3.one;
        gameObject.SetActive(isShow);
        gameObject.name = Name;
        T val = gameObject.GetComponent<T>();
        if (val == null)
        {
            val = gameObject.AddComponent<T>();
        }
        return val;
    }

    /// <summary>
    /// Restarts only the countdown, using the same rules as UpdateRecordViewInfo, without
    /// rebuilding the rows.
    /// </summary>
    public void RushTime()
    {
        if (Singleton<RoomMgr>.Instance.GetCurrentRoomStatus() == RoomStatus.RoomStatus_Create)
        {
            if (lbTime)
            {
                lbTime.text = StringUtility.Localize(20000078, "暂未开局:");
            }
            iGameStartTime = 0;
            CancelInvoke("SetremainingTime");
        }
        else if (lbTime)
        {
            RoomInfo roomInfoByRoomID = Singleton<RoomMgr>.Instance.GetRoomInfoByRoomID(-1);
            if (roomInfoByRoomID == null)
            {
                return;
            }
            iGameStartTime = roomInfoByRoomID.baseinfo.starttime;
            iTotalTime = roomInfoByRoomID.option.time * 60;
            CancelInvoke("SetremainingTime");
            InvokeRepeating("SetremainingTime", 1f, 1f);
            SetremainingTime();
        }
    }

    /// <summary>
    /// Stops the per-second countdown while the panel is hidden.
    /// </summary>
    public void OnHide()
    {
        CancelInvoke("SetremainingTime");
    }
}
public class ResultRoleItem : MonoBehaviour
{
    public UILabel lbName;

    public UILabel lbBuy;

    public UILabel lbHands;

    public UILabel lbGet;

    public UISprite usRankBg;

    public UILabel lbRank;

    public UIPortraitComponent Portrait;

    public UISprite usTag;

    private int m_iRoleID;

    /// <summary>
    /// The local player's row is white. Other rows use grey text and a gold rank.
    /// </summary>
    public void SetInfo(RoleRecordInRoom minfo, int rank)
    {
        m_iRoleID = minfo.roleid;
        Color color = Color.white;
        Color color2 = new Color(0.4862745f, 0.4862745f, 0.4862745f);
        Color color3 = new Color(0.6509804f, 0.6f, 0.42352942f);
        if ((bool)Portrait)
        {
            Portrait.gameObject.SetActive(true);
            Portrait.SetPortrait(minfo.icon, true);
        }
        lbRank.text = rank.ToString();
        if (minfo.roleid == AvatarUtility.GetPlayerID())
        {
            lbName.color = color;
            lbBuy.color = color;
            lbHands.color = color;
            lbGet.color = color;
            usRankBg.color = color;
            lbRank.color = color;
        }
        else
        {
            lbName.color = color2;
            lbBuy.color = color2;
            lbHands.color = color2;
            lbGet.color = color2;
            usRankBg.color = color3;
            lbRank.color = color3;
        }
        if ((bool)lbName)
        {
            string text = minfo.rolename;
            string text2 = Singleton<FriendMgr>.Instance.GetRemarkNameByPlayerID(minfo.roleid);
            if (text2 != null)
            {
                text = text2;
            }
            lbName.text = text;
        }
        // Names wider than 163 are capped and switched to shrink, so long names scale down instead
        // of pushing the tag further right.
        if (lbName.width > 163)
        {
            lbName.overflowMethod = UILabel.Overflow.ShrinkContent;
            lbName.width = 163;
        }
        if ((bool)lbBuy)
        {
            lbBuy.text = StringUtility.ToCurrency(minfo.buy);
        }
        if ((bool)lbHands)
        {
            lbHands.text = StringUtility.ToCurrency(minfo.hand);
        }
        if ((bool)lbGet)
        {
            // A zero result is shown as "+0".
            if (minfo.result >= 0)
            {
                lbGet.text = "+" + StringUtility.ToCurrency(minfo.result);
            }
            else
            {
                lbGet.text = StringUtility.ToCurrency(minfo.result);
            }
        }
        RemarkTagType remarkTagByPlayerID = Singleton<FriendMgr>.Instance.GetRemarkTagByPlayerID(minfo.roleid);
        if (remarkTagByPlayerID == RemarkTagType.RemarkTagType_Null)
        {
            usTag.gameObject.SetActive(false);
        }
        else
        {
            usTag.gameObject.SetActive(true);
            CFG_RemarkTag remarkTag = Singleton<ConfTagColor>.Instance.GetRemarkTag(remarkTagByPlayerID);
            if (remarkTag != null)
            {
                usTag.color = new Color((float)remarkTag.m_R / 255f, (float)remarkTag.m_G / 255f, (float)remarkTag.m_B / 255f);
            }
            // The tag sits to the right of the name, one third of its own width past the name's
            // end, and it uses the width after the 163 cap. For example, a name at x=10 with width
            // 163 and a tag 30 wide put the tag at x=183.
            float num = lbName.width;
            usTag.transform.localPosition = new Vector3(lbName.transform.localPosition.x + num + (float)usTag.width * 1f / 3f, usTag.transform.localPosition.y, usTag.transform.localPosition.z);
        }
    }

    public void OnClickAnalysis()
    {
        // 0 means no player is bound. Rows set up through SetInsuranceInfo or SetJackPotInfo never
        // assign m_iRoleID.
        if (m_iRoleID != 0)
        {
            UIAnalysis uIAnalysis = UIFormManager.OpenForm<UIAnalysis>(UILayerType.LATER_UP, UIForm.ShowHideDirection.right_in, UIForm.ShowHideDirection.none, UIAnchorType.CENTER, true, null, true);
            if (uIAnalysis != null)
            {
                uIAnalysis.ClearData();
                uIAnalysis.iTempRoleID = m_iRoleID;
                UIWaitBlock.ShowUI(StringUtility.Localize(20000125, "获取信息中..."), 8f, true, false, true);
                GetOtherInfo_Req getOtherInfo_Req = new GetOtherInfo_Req();
                getOtherInfo_Req.roleid = m_iRoleID;
                NetUtility.Send(getOtherInfo_Req);
            }
        }
    }

    /// <summary>
    /// Turns the row into the insurance pool entry by hiding the player-only widgets. lbGet is also
    /// used outside its null check.
    /// </summary>
    public void SetInsuranceInfo(int iSize)
    {
        Portrait.gameObject.SetActive(false);
        usRankBg.gameObject.SetActive(false);
        lbRank.gameObject.SetActive(false);
        usTag.gameObject.SetActive(false);
        Color color = new Color(0.7490196f, 0.6392157f, 0.32941177f);
        lbName.text = StringUtility.Localize(20000266, "保险池");
        lbName.color = color;
        lbBuy.text = string.Empty;
        lbHands.text = string.Empty;
        if ((bool)lbGet)
        {
            if (iSize >= 0)
            {
                lbGet.text = "+" + StringUtility.ToCurrency(iSize);
            }
            else
            {
                lbGet.text = StringUtility.ToCurrency(iSize);
            }
        }
        lbGet.color = color;
    }

    /// <summary>
    /// Turns the row into the jackpot entry in the same way as SetInsuranceInfo.
    /// </summary>
    public void SetJackPotInfo(int iJackPot)
    {
        Portrait.gameObject.SetActive(false);
        usRankBg.gameObject.SetActive(false);
        lbRank.gameObject.SetActive(false);
        usTag.gameObject.SetActive(false);
        Color color = new Color(0.21960784f, 0.6627451f, 0.45882353f);
        lbName.text = StringUtility.Localize(20000313, "JackPot");
        lbName.color = color;
        lbBuy.text = string.Empty;
        lbHands.text = string.Empty;
        if ((bool)lbGet)
        {
            if (iJackPot >= 0)
            {
                lbGet.text = "+" + StringUtility.ToCurrency(iJackPot);
            }
            else
            {
                lbGet.text = StringUtility.ToCurrency(iJackPot);
            }
        }
        lbGet.color = color;
    }
}
