using UnityEngine;
using GameProtocol;

/// <summary>
/// One profit bar in a month row. TexasOrOmh 0 shows Texas, and anything else shows plo + nlo
/// combined.
/// </summary>
public class UIMe_HistoryProfitLoss : MonoBehaviour
{
    public UILabel ul_Negative;
    public UISprite us_Line;
    public UILabel ul_TexasOrOmh;
    public UILabel ul_Hands;
    public UILabel ul_hundredNum;

    /// <summary>
    /// Profit is red, loss is green, and zero is grey. The sign text on both labels follows the
    /// same three cases.
    /// </summary>
    Color positiveColor = new Color(210f / 255f, 50f / 255f, 50f / 255f);
    Color negativeColor = new Color(20f / 255f, 200f / 255, 112f / 255);
    Color zeroColor = new Color(182f / 255f, 182f / 255f, 182f / 255f);

    int lineMinWidth = 40;
    int lineMxaWidth = 260;

    public void initPor(RoleRecordGeneral hg, int TexasOrOmh, int tMax)
    {
        if (TexasOrOmh == 0)
        {
            if (hg.profit_holdem > 0)
            {
                ul_Negative.color = positiveColor;
                // Only positive values get an explicit "+". Negative values carry their own minus
                // from ToString.
                ul_Negative.text = "+";
                ul_TexasOrOmh.color = positiveColor;
                us_Line.color = positiveColor;
                ul_hundredNum.color = positiveColor;
                ul_hundredNum.text = "+";
            }
            else if (hg.profit_holdem == 0)
            {
                ul_Negative.color = zeroColor;
                ul_Negative.text = string.Empty;
                ul_TexasOrOmh.color = zeroColor;
                us_Line.color = zeroColor;
                ul_hundredNum.color = zeroColor;
                ul_hundredNum.text = string.Empty;
            }
            else
            {
                ul_Negative.color = negativeColor;
                ul_Negative.text = string.Empty;
                ul_TexasOrOmh.color = negativeColor;
                us_Line.color = negativeColor;
                ul_hundredNum.color = negativeColor;
                ul_hundredNum.text = string.Empty;
            }
            ul_Negative.text += hg.profit_holdem.ToString();
            ul_TexasOrOmh.text = "Texas";
            ul_Hands.text = hg.hands_holdem.ToString() + StringUtility.Localize(40010054, "手");
            // The per-100-hands figure is shown only from 100 hands up, which also avoids dividing
            // by zero. Integer division truncates. Example: profit 1500 over 300 hands gives 500.
            if (hg.hands_holdem >= 100)
            {
                int hundredHand = hg.profit_holdem * 100 / hg.hands_holdem;
                ul_hundredNum.text += hundredHand.ToString();
            }
            else
            {
                // Below 100 hands the figure is replaced by "-" in grey.
                ul_hundredNum.text = "-";
                ul_hundredNum.color = zeroColor;
            }
            // Integer width ranges from 40 to 272, proportional to |profit| / tMax. Example:
            // profit 5000 with tMax 10000 gives 40 + 116 = 156. Multiplying before dividing keeps
            // the fraction.
            us_Line.width = 40 + 232 * Mathf.Abs(hg.profit_holdem) / tMax;
            // The label sits 5 units past the end of the bar, so it must follow the width update.
            ul_TexasOrOmh.gameObject.transform.localPosition = new Vector3(us_Line.gameObject.transform.localPosition.x + us_Line.width + 5, ul_TexasOrOmh.gameObject.transform.localPosition.y, ul_TexasOrOmh.gameObject.transform.localPosition.z);
        }
        else
        {
            if (hg.profit_plo + hg.profit_nlo > 0)
            {
                ul_Negative.color = positiveColor;
                ul_Negative.text = "+";
                ul_TexasOrOmh.color = positiveColor;
                us_Line.color = positiveColor;
                ul_hundredNum.color = positiveColor;
                ul_hundredNum.text = "+";
            }
            else if (hg.profit_plo + hg.profit_nlo == 0)
            {
                ul_Negative.color = zeroColor;
                ul_Negative.text = string.Empty;
                ul_TexasOrOmh.color = zeroColor;
                us_Line.color = zeroColor;
                ul_hundredNum.color = zeroColor;
                ul_hundredNum.text = string.Empty;
            }
            else
            {
                ul_Negative.color = negativeColor;
                ul_Negative.text = string.Empty;
                ul_TexasOrOmh.color = negativeColor;
                us_Line.color = negativeColor;
                ul_hundredNum.color = negativeColor;
                ul_hundredNum.text = string.Empty;
            }
            ul_Negative.text += (hg.profit_plo + hg.profit_nlo).ToString();
            ul_TexasOrOmh.text = "Omaha";
            ul_Hands.text = (hg.hands_plo + hg.hands_nlo).ToString() + StringUtility.Localize(40010054, "手");
            // Omaha uses the same 100-hand threshold, applied to plo and nlo hands combined.
            if (hg.hands_plo + hg.hands_nlo >= 100)
            {
                int hundredHand = (hg.profit_plo + hg.profit_nlo) * 100 / (hg.hands_plo + hg.hands_nlo);
                ul_hundredNum.text += hundredHand.ToString();
            }
            else
            {
                ul_hundredNum.text = "-";
                ul_hundredNum.color = zeroColor;
            }
            // Same scaling as Texas, applied to the combined Omaha profit.
            us_Line.width = 40 + 232 * Mathf.Abs(hg.profit_plo + hg.profit_nlo) / tMax;
            ul_TexasOrOmh.gameObject.transform.localPosition = new Vector3(us_Line.gameObject.transform.localPosition.x + us_Line.width + 5, ul_TexasOrOmh.gameObject.transform.localPosition.y, ul_TexasOrOmh.gameObject.transform.localPosition.z);
        }
    }
}
