using UnityEngine;
using GameProtocol;

/// <summary>
/// One month row of the monthly summary. It holds a Texas bar and an Omaha bar, each present only
/// when that group has games that month.
/// </summary>
public class UIMe_HistoryOldMonth : MonoBehaviour
{
    public GameObject goProfitLoss;

    public UILabel ul_Month;
    public UILabel ul_Year;

    public UISprite us_Line;
    public UIGrid grid;
    
    public void initPor(RoleRecordGeneral hg, int tMax)
    {
        goProfitLoss.SetActive(false);
        ul_Month.text = hg.month.ToString();
        // Two-digit months get tighter letter spacing.
        if (hg.month > 9)
        {
            ul_Month.spacingX = -5;
        }

        ul_Year.text = hg.year.ToString();

        int iTexasOrOmhGroup = 0;

        if (hg.games_holdem > 0)
        {
            GameObject go = UnityEngine.Object.Instantiate(goProfitLoss) as GameObject;
            go.transform.parent = grid.transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localRotation = Quaternion.identity;
            go.transform.localScale = Vector3.one;

            UIMe_HistoryProfitLoss H = go.GetComponent<UIMe_HistoryProfitLoss>();
            if (H)
            {
                H.initPor(hg, 0, tMax);
            }

            go.SetActive(true);
            iTexasOrOmhGroup++;
        }      
        
        // Omaha combines plo and nlo.
        if (hg.games_plo + hg.games_nlo> 0)
        {
            GameObject go = UnityEngine.Object.Instantiate(goProfitLoss) as GameObject;
            go.transform.parent = grid.transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localRotation = Quaternion.identity;
            go.transform.localScale = Vector3.one;

            UIMe_HistoryProfitLoss H = go.GetComponent<UIMe_HistoryProfitLoss>();
            if (H)
            {
                H.initPor(hg, 1, tMax);
            }

            go.SetActive(true);
            iTexasOrOmhGroup++;
        }
        // With both bars shown, the line and collider grow by 70. Moving the collider centre down
        // by 35 keeps its top edge in place.
        if (iTexasOrOmhGroup >= 2)
        {
            us_Line.height += 70;
            BoxCollider b = base.gameObject.GetComponent<BoxCollider>();
            if (b)
            {
                b.center = new Vector3(b.center.x, b.center.y - 35, b.center.z);
                b.size = new Vector3(b.size.x, b.size.y + 70, b.size.z);
            }
        }

        grid.Reposition();//大小改变后会错位，排列下

    }
}
