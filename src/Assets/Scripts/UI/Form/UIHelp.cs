using UnityEngine;
using System.Collections.Generic;
using GameProtocol;

public class UIHelp: UIForm
{
    public GameObject goCardType;
    public GameObject goInsurance;
    public GameObject goOmaha;

    public UISprite spTips1;
    public UILabel lbTips1;
    public UISprite spTips2;
    public UILabel lbTips2;
    public UISprite spTips3;
    public UILabel lbTips3;

    public UIGrid grOuts;
    public GameObject goOutsItem;

    /// <summary>
    /// Tab colours are given in 0-255 and scaled to 0-1.
    /// </summary>
    private Color mNotChoose = new Color(107.0f/255, 139.0f/255, 178.0f/255);
    private Color mChoose = new Color(75.0f/255, 185.0f/255, 204.0f/255);
    
    public void OnClickMask()
    {
        OnClose();
    }

    public void OnClickCardType()
    {
        goCardType.SetActive(true);
        goInsurance.SetActive(false);
        goOmaha.SetActive(false);

        // The tab sprites do not follow the panel order: spTips1 is Insurance, spTips2 is card
        // types, and spTips3 is Omaha. An unselected tab's sprite goes to alpha 1/255, not 0.
        spTips1.alpha = 1.0f/255;
        lbTips1.color = mNotChoose;

        spTips3.alpha = 1.0f / 255;
        lbTips3.color = mNotChoose;

        spTips2.alpha = 1.0f;
        lbTips2.color = mChoose;
    }
    public void OnClickInsurance()
    {
        goCardType.SetActive(false);
        goInsurance.SetActive(true);
        goOmaha.SetActive(false);

        spTips1.alpha = 1.0f;
        lbTips1.color = mChoose;

        spTips2.alpha = 1.0f / 255;
        lbTips2.color = mNotChoose;

        spTips3.alpha = 1.0f / 255;
        lbTips3.color = mNotChoose;
    }

    protected override void _OnShow()
    {
        // The form always opens on the Insurance tab.
        OnClickInsurance();

        SetOuts();
    }
    
    public void OnClickOmha()
    {
        goCardType.SetActive(false);
        goInsurance.SetActive(false);
        goOmaha.SetActive(true);

        spTips1.alpha = 1.0f/255;
        lbTips1.color = mNotChoose;

        spTips2.alpha = 1.0f / 255;
        lbTips2.color = mNotChoose;

        spTips3.alpha = 1.0f;
        lbTips3.color = mChoose;
    }
    private List<GameObject> lstGo = new List<GameObject>();
    
    private void SetOuts()
    {
        if (grOuts == null || goOutsItem == null) return;
        foreach (GameObject it in lstGo)
        {
            // The null check skips items that have already been destroyed elsewhere.
            if (it != null)
            {
                it.SetActive(false);
                GameObject.Destroy(it);
            }
        }
        lstGo.Clear();

        List<CfgDef.CFG_Odds> lstData = Singleton<ConfOdds>.Instance.GetAllOuts();
        for (int i = 0; i < lstData.Count; ++i)
        {
            GameObject goItem = GameObject.Instantiate(goOutsItem) as GameObject;
            goItem.transform.parent = grOuts.transform;
            goItem.transform.localPosition = Vector3.zero;
            goItem.transform.localRotation = Quaternion.identity;
            goItem.transform.localScale = Vector3.one;
            goItem.SetActive(true);
            // Names are odds_01, odds_02 … in data order. Only the last entry is flagged, e.g.
            // index 19 of 20.
            goItem.name = string.Format("odds_{0:D2}", i + 1);

            OddsItem item = goItem.GetComponent<OddsItem>();

            if (item != null)
            {
                item.SetOutsOdds(lstData[i], i == lstData.Count - 1);
            }
            lstGo.Add(goItem);
        }

        grOuts.Reposition();
    }
   
    void Update()
    {
        if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
        {
            OnClose();
        }
    }
}
