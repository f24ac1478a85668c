using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 公共牌
/// </summary>
public class CommunityPockers : MonoBehaviour
{
    /// <summary>
    /// Slots 1 to 3 hold the flop, 4 the turn and 5 the river, as used by ShowFlop and UpdateInfo.
    /// </summary>
    public UISprite spPocker1;
    public UISprite spPocker2;
    public UISprite spPocker3;
    public UISprite spPocker4;
    public UISprite spPocker5;

    /// <summary>
    /// Grays all five slots; SetAllPokersEnable sets them back to white.
    /// </summary>
    public void SetAllPokersColoer()
    {
        // this == null is true for a destroyed Unity object, so calls that arrive after
        // destruction, such as late animation callbacks, do nothing.
        if (this == null)
        {
            return;
        }
        spPocker1.color = Color.gray;
        spPocker2.color = Color.gray;
        spPocker3.color = Color.gray;
        spPocker4.color = Color.gray;
        spPocker5.color = Color.gray;
    }

    public void SetAllPokersEnable()
    {
        if (this == null)
        {
            return;
        }
        spPocker1.color = Color.white;
        spPocker2.color = Color.white;
        spPocker3.color = Color.white;
        spPocker4.color = Color.white;
        spPocker5.color = Color.white;
    }


    /// <param name="mType">Turn 、River</param>
    public void UpdateInfo(int iValue, GameProtocol.DealEnum mType, bool isShowAnimtion, bool isCheckNext)
    {
        if (this == null)
        {
            return;
        }
        // Only Turn and River are handled; any other DealEnum value leaves the board unchanged.
        // With animation, the face and tint are set first, then the card is hidden while the
        // overturn plays, and OnTrunAniOver or OnRiverAniOver shows it.
        if (isShowAnimtion)
        {
            if (mType == GameProtocol.DealEnum.Turn)
            {
                spPocker4.spriteName = CardUtility.GetImageById(iValue);
                spPocker4.color = Color.white;
                // Alpha is applied after the white tint because setting color also sets alpha.
                if (isCheckNext)
                {
                    spPocker4.alpha = TagDef.fCheckApha;
                }
                spPocker4.gameObject.SetActive(false);
                MyAnimationBase.ShowMyOverturnAni(spPocker4, iValue, TagDef.fAniMtionTime, isCheckNext, OnTrunAniOver);
            }
            else if (mType == GameProtocol.DealEnum.River)
            {
                spPocker5.spriteName = CardUtility.GetImageById(iValue);
                spPocker5.color = Color.white;
                if (isCheckNext)
                {
                    spPocker5.alpha = TagDef.fCheckApha;
                }
                spPocker5.gameObject.SetActive(false);
                MyAnimationBase.ShowMyOverturnAni(spPocker5, iValue, TagDef.fAniMtionTime, isCheckNext, OnRiverAniOver);
            }
        }
        else
        {
            if (mType == GameProtocol.DealEnum.Turn)
            {
                spPocker4.spriteName = CardUtility.GetImageById(iValue);
                spPocker4.color = Color.white;
                if (isCheckNext)
                {
                    spPocker4.alpha = TagDef.fCheckApha;
                }
                spPocker4.gameObject.SetActive(true);
            }
            else if (mType == GameProtocol.DealEnum.River)
            {
                spPocker5.spriteName = CardUtility.GetImageById(iValue);
                spPocker5.color = Color.white;
                if (isCheckNext)
                {
                    spPocker5.alpha = TagDef.fCheckApha;
                }
                spPocker5.gameObject.SetActive(true);
            }
        }
    }
    public void OnTrunAniOver()
    {
        if (this == null)
        {
            return;
        }
        if (spPocker4)
        {
            spPocker4.gameObject.SetActive(true);
        }
    }
    public void OnRiverAniOver()
    {
        if (this == null)
        {
            return;
        }
        if (spPocker5)
        {
            spPocker5.gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// Callback for ShowMyFlopAni; shows the three slots that ShowFlop hid before starting it.
    /// </summary>
    public void OnFlopAniOver()
    {
        if (this == null)
        {
            return;
        }
        if (spPocker1)
        {
            spPocker1.gameObject.SetActive(true);
        }
        if (spPocker2)
        {
            spPocker2.gameObject.SetActive(true);
        }
        if (spPocker3)
        {
            spPocker3.gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// Each slot is checked on its own, so a missing sprite reference does not stop the others from
    /// hiding.
    /// </summary>
    public void HideAllPokers()
    {
        if (this == null)
        {
            return;
        }
        if (spPocker1)
        {
            spPocker1.gameObject.SetActive(false);
        }
        if (spPocker2)
        {
            spPocker2.gameObject.SetActive(false);
        }
        if (spPocker3)
        {
            spPocker3.gameObject.SetActive(false);
        }
        if (spPocker4)
        {
            spPocker4.gameObject.SetActive(false);
        }
        if (spPocker5)
        {
            spPocker5.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Review board: empty slots show a blank card chosen by table style, and all five slots are
    /// shown. A count other than 3, 4 or 5 leaves every slot blank.
    /// </summary>
    public void InitInfoReview(List<int> mcards)
    {
        string spNameStr = "poker_none";
        // Traditional style and any style not listed use "poker_none"; only green uses
        // "poker_none_Color".
        if (Singleton<TableStyleMgr>.Instance.eumCurTableStyle == CfgDef.eumTableStyle.traditionalStyle)
        {
            spNameStr = "poker_none";
        }
        else if (Singleton<TableStyleMgr>.Instance.eumCurTableStyle == CfgDef.eumTableStyle.greenStyle)
        {
            spNameStr = "poker_none_Color";
        }
        spPocker1.spriteName = spNameStr;
        spPocker2.spriteName = spNameStr;
        spPocker3.spriteName = spNameStr;
        spPocker4.spriteName = spNameStr;
        spPocker5.spriteName = spNameStr;
        if (mcards.Count == 3)
        {
            spPocker1.spriteName = CardUtility.GetImageById(mcards[0]);
            spPocker2.spriteName = CardUtility.GetImageById(mcards[1]);
            spPocker3.spriteName = CardUtility.GetImageById(mcards[2]);
        }
        else if (mcards.Count == 4)
        {
            spPocker1.spriteName = CardUtility.GetImageById(mcards[0]);
            spPocker2.spriteName = CardUtility.GetImageById(mcards[1]);
            spPocker3.spriteName = CardUtility.GetImageById(mcards[2]);
            spPocker4.spriteName = CardUtility.GetImageById(mcards[3]);
        }
        else if (mcards.Count == 5)
        {
            spPocker1.spriteName = CardUtility.GetImageById(mcards[0]);
            spPocker2.spriteName = CardUtility.GetImageById(mcards[1]);
            spPocker3.spriteName = CardUtility.GetImageById(mcards[2]);
            spPocker4.spriteName = CardUtility.GetImageById(mcards[3]);
            spPocker5.spriteName = CardUtility.GetImageById(mcards[4]);
        }
        if (spPocker1)
        {
            spPocker1.gameObject.SetActive(true);
        }
        if (spPocker2)
        {
            spPocker2.gameObject.SetActive(true);
        }
        if (spPocker3)
        {
            spPocker3.gameObject.SetActive(true);
        }
        if (spPocker4)
        {
            spPocker4.gameObject.SetActive(true);
        }
        if (spPocker5)
        {
            spPocker5.gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// Live board: 3, 4 or 5 cards show that many slots and hide the rest; any other count leaves
    /// the slots as they were. Alpha is not reset here.
    /// </summary>
    public void InitInfo(List<int> mcards, bool bShowRubItem = false)
    {
        if (this == null)
        {
            return;
        }
        if (mcards.Count == 3)
        {
            spPocker1.color = Color.white;
            spPocker2.color = Color.white;
            spPocker3.color = Color.white;
            spPocker1.spriteName = CardUtility.GetImageById(mcards[0]);
            spPocker2.spriteName = CardUtility.GetImageById(mcards[1]);
            spPocker3.spriteName = CardUtility.GetImageById(mcards[2]);
            spPocker1.gameObject.SetActive(true);
            spPocker2.gameObject.SetActive(true);
            spPocker3.gameObject.SetActive(true);
            spPocker4.gameObject.SetActive(false);
            spPocker5.gameObject.SetActive(false);
        }
        else if (mcards.Count == 4)
        {
            spPocker1.color = Color.white;
            spPocker2.color = Color.white;
            spPocker3.color = Color.white;
            spPocker4.color = Color.white;
            spPocker1.spriteName = CardUtility.GetImageById(mcards[0]);
            spPocker2.spriteName = CardUtility.GetImageById(mcards[1]);
            spPocker3.spriteName = CardUtility.GetImageById(mcards[2]);
            spPocker4.spriteName = CardUtility.GetImageById(mcards[3]);
            spPocker1.gameObject.SetActive(true);
            spPocker2.gameObject.SetActive(true);
            spPocker3.gameObject.SetActive(true);
            spPocker5.gameObject.SetActive(false);

            // bShowRubItem keeps the newest card hidden, the turn here and the river with five
            // cards; with three cards it has no effect.
            if (!bShowRubItem)
            {
                spPocker4.gameObject.SetActive(true);
            }
            else
            {
                spPocker4.gameObject.SetActive(false);
            }

        }
        else if (mcards.Count == 5)
        {
            spPocker1.color = Color.white;
            spPocker2.color = Color.white;
            spPocker3.color = Color.white;
            spPocker4.color = Color.white;
            spPocker5.color = Color.white;
            spPocker1.spriteName = CardUtility.GetImageById(mcards[0]);
            spPocker2.spriteName = CardUtility.GetImageById(mcards[1]);
            spPocker3.spriteName = CardUtility.GetImageById(mcards[2]);
            spPocker4.spriteName = CardUtility.GetImageById(mcards[3]);
            spPocker5.spriteName = CardUtility.GetImageById(mcards[4]);

            spPocker1.gameObject.SetActive(true);
            spPocker2.gameObject.SetActive(true);
            spPocker3.gameObject.SetActive(true);
            spPocker4.gameObject.SetActive(true);

            if (!bShowRubItem)
            {
                spPocker5.gameObject.SetActive(true);
            }
            else
            {
                spPocker5.gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// 显示翻牌的三张牌
    /// </summary>
    public void ShowFlop(List<int> mcards, float fTime, bool isShowAnimtion, bool isCheckNext)
    {
        // mcards needs at least three entries. Faces, tint and alpha are set before the branch, so
        // the instant and animated paths show the same cards.
        spPocker1.spriteName = CardUtility.GetImageById(mcards[0]);
        spPocker2.spriteName = CardUtility.GetImageById(mcards[1]);
        spPocker3.spriteName = CardUtility.GetImageById(mcards[2]);
        spPocker1.color = Color.white;
        spPocker2.color = Color.white;
        spPocker3.color = Color.white;
        if (isCheckNext)
        {
            spPocker1.alpha = TagDef.fCheckApha;
            spPocker2.alpha = TagDef.fCheckApha;
            spPocker3.alpha = TagDef.fCheckApha;
        }
        if (!isShowAnimtion)
        {
            spPocker1.gameObject.SetActive(true);
            spPocker2.gameObject.SetActive(true);
            spPocker3.gameObject.SetActive(true);
            return;
        }
        // Hidden while the animation runs on spPocker1, with the positions of slots 2 and 3 passed
        // in; OnFlopAniOver shows them again.
        spPocker1.gameObject.SetActive(false);
        spPocker2.gameObject.SetActive(false);
        spPocker3.gameObject.SetActive(false);
        MyAnimationBase.ShowMyFlopAni(spPocker1, mcards[0], mcards[1], mcards[2], fTime, spPocker2.gameObject.transform.localPosition, spPocker3.gameObject.transform.localPosition, OnFlopAniOver, isCheckNext);
    }
    /// <summary>
    /// Only the atlas changes and the current sprite names are kept, so the new atlas needs sprites
    /// with the same names.
    /// </summary>
    public void ChanrePokerStyle(CfgDef.eumPokerStyle eunStyle, UIAtlas atls)
    {
        spPocker1.atlas = atls;
        spPocker2.atlas = atls;
        spPocker3.atlas = atls;
        spPocker4.atlas = atls;
        spPocker5.atlas = atls;
    }
}
