/*
 * Writes one odds-table row from a CFG_Odds entry. The last row gets a "+" after its outs count
 * and hides its divider line.
 */
using UnityEngine;
using CfgDef;

// UIHelp 保险页赔率表的一行：补牌数、德州赔率、奥马哈赔率。最后一行表示“不少于该补牌数”。
// 行模板（UIHelp.goOutsItem）的序列化字段：lbOuts、lbOdds、lbOmhaOdds (UILabel)，goLine (GameObject) 分割线。
public class OddsItem : MonoBehaviour
{
    public UILabel lbOuts;
    public UILabel lbOdds;
    public UILabel lbOmhaOdds;
    public GameObject goLine;

    public void SetOutsOdds(CFG_Odds odds, bool bLast)
    {
        lbOuts.text = bLast ? odds.m_iNum.ToString() + "+" : odds.m_iNum.ToString();
        // "0.##" prints at most two decimals and drops trailing zeros, so 1.50 shows "1.5" and 3
        // shows "3".
        lbOdds.text = odds.m_fPay.ToString("0.##");
        lbOmhaOdds.text = odds.m_fOmhaPay.ToString("0.##");
        if (goLine != null)
        {
            goLine.SetActive(!bLast);
        }
    }
}
