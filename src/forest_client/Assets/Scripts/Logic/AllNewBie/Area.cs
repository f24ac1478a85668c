using UnityEngine;

public class Area : MonoBehaviour
{
    public UILabel mName;
    public CfgDef.CFG_City m_City = null;

    /// <summary>
    /// At CurLevel 1 this entry is the final pick: it becomes CityMgr.SelectCity and the panel
    /// closes. At any other level it is stored as the mother selection, and the panel is rebuilt at
    /// level 1.
    /// </summary>
    public void btnArea()
    {
        GameObject obj = GameObject.Find("UICity");
        UICity Panel = obj.GetComponent<UICity>();

        // The click is ignored when the object has no UICity component.
        if (!Panel)
        {
            return;
        }

        if (Singleton<ConfCity>.Instance.CurLevel == 1)
        {
            CityMgr.SelectCity = m_City;
            Panel.OnClose();
            CityMgr.Instance().OnUpdateCity(m_City);
        }
        else
        {
            Singleton<ConfCity>.Instance.SelectMotherID = m_City.m_ID;
            Singleton<ConfCity>.Instance.SelectMotherName = m_City.m_Name;
            Singleton<ConfCity>.Instance.CurLevel = 1;

            Panel.Init();
            if (Panel.goCityPanel)
            {
                Animation an = Panel.goCityPanel.GetComponent<Animation>();
                if (an)
                {
                    an.Play("Anim_ClubJoin");
                }
            }
        }
    }
}
