using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Card ids pack number and suit as number * 10 + suit, with suit 0 to 3.
/// </summary>
class CardUtility
{
    public static string GetImageById(int id)
    {
        // Zero or negative ids mean no card. Any table style other than the two named falls back
        // to the blue image.
        if (id <= 0)
        {
            //空牌
            if(TableStyleMgr.Instance.eumCurTableStyle == CfgDef.eumTableStyle.blueStyle)
            {
                return "poker_none";
            }
            else if (TableStyleMgr.Instance.eumCurTableStyle == CfgDef.eumTableStyle.greenStyle)
            {
                return "poker_none_Color";
            }
            return "poker_none";
        }

        string strImage = string.Empty;

        int imgTag = id % 10;//用于获取牌的花色
        int imgNum = id / 10;//用于获取牌的数

        // A suit digit outside 0 to 3 leaves the prefix empty, so the name is only the padded
        // number.
        switch (imgTag)
        {
            case 0://方块
                strImage = "ui_poker_a_";
                break;
            case 1://梅花
                strImage = "ui_poker_b_";
                break;
            case 2://红桃
                strImage = "ui_poker_c_";
                break;
            case 3://黑桃
                strImage = "ui_poker_d_";
                break;
            default:
                break;
        }
        // Number 14 is drawn with the image for 1. For example, id 143 gives suit 3 and number 14,
        // so "ui_poker_d_001"; id 52 gives "ui_poker_c_005".
        if (imgNum == 14)
        {
            imgNum = 1;
        }
        strImage += string.Format("{0:D3}", imgNum);

        return strImage;
    }

    //协议传过来的是数组， 数组是从小到大排列  数值代表到poker  
    public static CfgDef.CardTypeTips GetPokerType(List<int> lstPokers, bool isOmahaGame)
    {
        // An empty list returns this default object unchanged, before the type names are built.
        CfgDef.CardTypeTips info = new CfgDef.CardTypeTips();
        if (lstPokers.Count == 0)
        {
            return info;
        }
        // The name table is rebuilt on every call. It is indexed by the CardTypeEnum value, so its
        // 11 slots and their order must match that enum; slot 0 is unused.
        CardType.Instance.CardTypeName = null;
        CardType.Instance.CardTypeName = new string[11];
        CardType.Instance.CardTypeName[0] = "null";
        CardType.Instance.CardTypeName[1] = StringUtility.Localize(20000068, "高牌");
        CardType.Instance.CardTypeName[2] = StringUtility.Localize(20000069, "对子");
        CardType.Instance.CardTypeName[3] = StringUtility.Localize(20000070, "两对");
        CardType.Instance.CardTypeName[4] = StringUtility.Localize(20000071, "三条");
        CardType.Instance.CardTypeName[5] = StringUtility.Localize(20000072, "顺子");
        CardType.Instance.CardTypeName[6] = StringUtility.Localize(20000073, "同花");
        CardType.Instance.CardTypeName[7] = StringUtility.Localize(20000074, "葫芦");
        CardType.Instance.CardTypeName[8] = StringUtility.Localize(20000075, "四条");
        CardType.Instance.CardTypeName[9] = StringUtility.Localize(20000076, "同花顺");
        CardType.Instance.CardTypeName[10] = StringUtility.Localize(20000077, "皇家同花顺");


        List<Poker> LP = new List<Poker>();
        LP.Clear();
        for (int i = 0; i < lstPokers.Count;i++)
        {
            int id = lstPokers[i];
            int tag = id % 10;//用于获取牌的花色
            int num = id / 10;//用于获取牌的数
            Poker pk = new Poker(tag.ToString(),num);
            pk.idx = i+1; //idx == 0 表明无牌
            LP.Add(pk);
        }
        // For Omaha, the first four entries are the hole cards and the rest are board cards. Fewer
        // than four cards returns the default result.
        if (isOmahaGame)
        {
            if (LP.Count < 4)
            {
                return info;//没有牌直接返回结果
            }          

            List<Poker> tmplist = new List<Poker>();
            tmplist.Clear();
            CardTypeEnum Type = CardTypeEnum.ctHighCard;
            List<Poker> CType = null;
            long MaxValue = 0;
            // Tries every pair of hole cards, six pairs in all, and skips any pair where a card
            // has number 0.
            for (int i = 0; i < 3; i++)
            {
                for (int j = i + 1; j < 4; j++)
                {
                    if (LP[i].getNum() == 0 || LP[j].getNum() == 0) //没有牌
                    {
                        continue;
                    }                
                    // With at least three board cards, each pair is joined with every set of three
                    // board cards. For example, 9 cards means 6 pairs times 10 board triples, or
                    // 60 ratings.
                    if (LP.Count >= 7)
                    {
                        for (int k = 4; k < LP.Count - 2; k++)
                        {
                            for (int l = k + 1; l < LP.Count - 1; l++)
                            {
                                for (int s = l + 1; s < LP.Count; s++)
                                {
                                    tmplist.Clear();
                                    tmplist.Add(LP[i]);
                                    tmplist.Add(LP[j]);
                                    tmplist.Add(LP[k]);
                                    tmplist.Add(LP[l]);
                                    tmplist.Add(LP[s]);
                                    List<Poker> ChooseCard = new List<Poker>();
                                    ChooseCard.Clear();
                                    long iValue = 0;
                                    CardTypeEnum cardtype = CardTypeEnum.ctHighCard;
                                    cardtype = CardType.Instance.PokerFilter(tmplist, out ChooseCard, out iValue, true);
                                    // Using >= lets a later hand of equal value replace an earlier
                                    // one. It also lets a hand rated 0 still be taken, since
                                    // MaxValue starts at 0.
                                    if (iValue >= MaxValue)
                                    {
                                        MaxValue = iValue;
                                        CType = ChooseCard;
                                        Type = cardtype;
                                    }
                                }
                            }
                        }
                    }
                    else
                   {
                        // With fewer than three board cards, only the two hole cards are rated.
                        tmplist.Clear();
                        tmplist.Add(LP[i]);
                        tmplist.Add(LP[j]);
                        List<Poker> ChooseCard = new List<Poker>();
                        ChooseCard.Clear();
                        long iValue = 0;
                        CardTypeEnum cardtype = CardTypeEnum.ctHighCard;
                        cardtype = CardType.Instance.PokerFilter(tmplist,out ChooseCard,out iValue , true);                   
                        if (iValue >= MaxValue)
                        {
                            MaxValue = iValue;
                            CType = ChooseCard;
                            Type = cardtype;
                        }
                    }
                }
            }
            // This is null only when every hole pair was skipped for holding a number-0 card.
            if(CType == null)
            {
                return info;
            }
            info.m_strTypeName = CardType.Instance.CardTypeName[(int)Type];
            info.m_lstCardIdx.Clear();
            for (int i = 0; i < CType.Count;i++)
            {
                info.m_lstCardIdx.Add(CType[i].idx);
            }
            // The 1-based positions of the chosen cards are sorted ascending, whatever order
            // PokerFilter returned them in.
            info.m_lstCardIdx.Sort();
            info.m_iPokersValue = MaxValue;
            info.m_lstChooseCard = CType;

        }
        else
        {
            // Outside Omaha, the whole list goes to PokerFilter in one call.
            CardTypeEnum Type = CardTypeEnum.ctHighCard;
            List<Poker> CType = new List<Poker>();
            CType.Clear();
            long iValue = 0;
            Type = CardType.Instance.PokerFilter(LP, out CType, out iValue, true);    
            info.m_strTypeName = CardType.Instance.CardTypeName[(int)Type];
            info.m_lstCardIdx.Clear();
            for (int i = 0; i < CType.Count; i++)
            {
                info.m_lstCardIdx.Add(CType[i].idx);
            }
            info.m_lstCardIdx.Sort();
            info.m_iPokersValue = iValue;
            info.m_lstChooseCard = CType;
        }
        return info;
    }
    //用于显示最大牌
    public static string GetImageByPoker(Poker mpoker)
    {
        // Builds the same image names as GetImageById, but from the Poker's tag string and number.
        string strImage = string.Empty;
        switch (mpoker.getTag())
        {
            case "0":
                strImage = "ui_poker_a_";
                break;
            case "1":
                strImage = "ui_poker_b_";
                break;
            case "2":
                strImage = "ui_poker_c_";
                break;
            case "3":
                strImage = "ui_poker_d_";
                break;
            default:
                break;
        }
        int imageNum = mpoker.getNum();
        if (imageNum == 14)
        {
            imageNum = 1;
        }
        strImage += string.Format("{0:D3}", imageNum);
        return strImage;
    }
}
