using UnityEngine;
using GameProtocol;

public class UIClubHistoryOldMonth : MonoBehaviour 
{
    public UILabel ul_Month;
    public UILabel ul_Year;
    public UISprite us_Line;
    public UIGrid grid;
    public GameObject goProfitLoss;

    /// <summary>
    /// Builds one month row. It adds a Texas line when holdem games &gt; 0 and a single Omaha line
    /// when PLO + NLO games &gt; 0.
    /// </summary>
    public void initPor(ClubRecordGeneral hg)
    {
        goProfitLoss.SetActive(false);
        ul_Month.text = hg.month.ToString();
        // Two-digit months get tighter letter spacing.
        if (hg.month > 9)
        {
            ul_Month.spacingX = -5;
        }
        ul_Year.text = hg.year.ToString();

        int num = 0;
        if (hg.games_holdem > 0)
        {
            GameObject goItem = GameObject.Instantiate(goProfitLoss) as GameObject;

            goItem.transform.parent = grid.transform;
            goItem.transform.localPosition = Vector3.zero;
            goItem.transform.localRotation = Quaternion.identity;
            goItem.transform.localScale = Vector3.one;

            UIClubHistoryProfitLoss item = goItem.GetComponent<UIClubHistoryProfitLoss>();
            item.initPor(hg, 0);

            goItem.SetActive(true);

            num++;
        }
        if (hg.games_plo + hg.games_nlo > 0)
        {
            GameObject goItem = GameObject.Instantiate(goProfitLoss) as GameObject;

            goItem.transform.parent = grid.transform;
            goItem.transform.localPosition = Vector3.zero;
            goItem.transform.localRotation = Quaternion.identity;
            goItem.transform.localScale = Vector3.one;

            UIClubHistoryProfitLoss item = goItem.GetComponent<UIClubHistoryProfitLoss>();
            item.initPor(hg, 1);

            goItem.SetActive(true);

            num++;
        }

        // With both lines shown, the line sprite grows by 60 and the collider by 70. The collider
        // center moves down 35, half of 70, so its top edge stays fixed.
        if (num >= 2)
        {
            us_Line.height += 60;
            BoxCollider box = gameObject.GetComponent<BoxCollider>();
            if (box != null)
            {
                box.center = new Vector3(box.center.x, box.center.y - 35, box.center.z);
                box.size = new Vector3(box.size.x, box.size.y + 70, box.size.z);
            }
        }

        grid.Reposition();
    }
}
