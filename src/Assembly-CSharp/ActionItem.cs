using UnityEngine;

public class ActionItem : MonoBehaviour
{
    public UISprite spIcon;
    public GameObject goEvent;
    public UISprite spCost;
    public UILabel lbPrice;
    public UIButton btnEnable;

    private CfgDef.CFG_Action mConf = new CfgDef.CFG_Action();
    public string msthod = "OnChooseAction";

	private bool inEnables = true;
	public void SetInfo(CfgDef.CFG_Action conf,bool isEnable)
    {
        mConf = conf;
        spIcon.color = Color.white;
        lbPrice.color = Color.white;
        spCost.color = Color.white;
        // m_Cost picks which balance m_Num is checked against. Any other value leaves spCost, the
        // price text and btnEnable as a previous call set them.
        if (conf.m_Cost == 100001)
        {
            spCost.spriteName = "gold";
            lbPrice.text = conf.m_Num.ToString();
            if (conf.m_Num > AvatarUtility.GetPlayerGold())
            {
                btnEnable.isEnabled = false;
                lbPrice.color = Color.red;
            }
            else
            {
                btnEnable.isEnabled = true;
                lbPrice.color = Color.white;
            }
        }
        else if (conf.m_Cost == 100002)
        {
            spCost.spriteName = "diamond";
            lbPrice.text = conf.m_Num.ToString();
            if (conf.m_Num > AvatarUtility.GetPlayerJewel())
            {
                btnEnable.isEnabled = false;
                lbPrice.color = Color.red;
            }
            else
            {
                btnEnable.isEnabled = true;
                lbPrice.color = Color.white;
            } 
        }
        spIcon.spriteName = conf.m_Action;

		// This runs after the cost check, so gray overrides the red "cannot afford" price colour.
		if(!isEnable)
		{
			spIcon.color=Color.gray;
			lbPrice.color=Color.gray;
			spCost.color=Color.gray;
		}

		inEnables=isEnable;
    }

    //---------------
    public void OnClickAction()
    {
		// A disabled item ignores clicks even when btnEnable is on, because btnEnable only tracks
		// whether the player can afford it.
		if(!inEnables)
			return;
        if (goEvent&&mConf!=null)
        {
            goEvent.SendMessage(msthod, mConf);
        }
    }
}
