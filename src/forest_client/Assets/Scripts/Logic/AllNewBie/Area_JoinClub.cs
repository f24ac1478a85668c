using UnityEngine;



public class Area_JoinClub : MonoBehaviour
{
    public GameObject  Target; 
    public UILabel mName;
    public CfgDef.CFG_City m_City = null;
    /// <summary>
    /// At CurLevel 1 a club lookup is sent for this city with an empty name. At any other level the
    /// city becomes the mother selection, and the join panel is re-initialised at level 1.
    /// </summary>
    public void btnArea()
    {
        
        UIClub_Join uiclubjoin = FindObjectOfType<UIClub_Join>();
        // FindObjectOfType returns null when no active UIClub_Join exists, so the click does
        // nothing.
        if (!uiclubjoin)
        {
            return;
        }
        if (Singleton<ConfCity>.Instance.CurLevel == 1)
        {
            ClubProtocol.SendLookupClub(string.Empty, m_City.m_ID);
        }
        else
        {
            Singleton<ConfCity>.Instance.SelectMotherID = m_City.m_ID;
            Singleton<ConfCity>.Instance.SelectMotherName = m_City.m_Name;
            Singleton<ConfCity>.Instance.CurLevel = 1;

            uiclubjoin.Init(true);
            Animation an = uiclubjoin.gameObject.GetComponent<Animation>();
            if (an)
            {
                an.Play("Anim_ClubJoin");
            }
        }
    }
}
