using UnityEngine;
using GameProtocol;

public class UIClubHistoryProfitLoss : MonoBehaviour 
{
    //item添加内容
    public UILabel ul_TotleBug;
    public UILabel ul_Games;
    public UILabel ul_Hands;
    public UILabel ul_Type;
    public UISprite us_TypeBg;

    private Color TexasColor = new Color(25.0f/255,82.0f/255,153.0f/255);
    private Color OmahaColor = new Color(146.0f/255,52.0f/255,70.0f/255);

    private int lineMinWidth = 40;
    private int lineMxaWidth = 260;

    /// <summary>
    /// TexasOrOmh 0 shows the holdem totals. Any other value shows PLO and NLO summed; for example,
    /// jettons 100 + 50 shows 150.
    /// </summary>
    public void initPor(ClubRecordGeneral hg, int TexasOrOmh)
    {
        if (TexasOrOmh == 0)
        {
            us_TypeBg.color = TexasColor;
            ul_Type.text = "Texas";
            ul_TotleBug.text = hg.jettons_holdem.ToString();
            ul_Games.text = hg.games_holdem.ToString();
            ul_Hands.text = hg.hands_holdem.ToString();
        }
        else 
        {
            us_TypeBg.color = OmahaColor;
            ul_Type.text = "Omaha";
            ul_TotleBug.text = (hg.jettons_plo + hg.jettons_nlo).ToString();
            ul_Games.text = (hg.games_plo + hg.games_nlo).ToString();
            ul_Hands.text = (hg.hands_plo + hg.hands_nlo).ToString();
        }
    }

}
