using UnityEngine;
using System.Collections.Generic;


public class ExpressionItem : MonoBehaviour
{
    private bool isShowed = false;
    public GameObject goPreab;
	public UIGrid grPreab;
    public List<GameObject> lstGo;

    public void Init()
    {
        // The list is built once, so later Init calls do nothing. A null list leaves isShowed
        // false, and the next Init tries again.
        if (!isShowed)
        {
            List<CfgDef.CFG_Expression> mlst = Singleton<ConfExpression>.Instance.GetExpressionList();
            if (mlst != null)
            {
                RushUI(mlst);
                isShowed = true;
            }
        }
    }

	public void Update()
	{
		// The Android back key hides the panel.
		if (Application.platform == RuntimePlatform.Android)
		{
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				if (gameObject.activeInHierarchy == true)
				{
					gameObject.SetActive(false);
				}
			}
		}
	}

    void RushUI(List<CfgDef.CFG_Expression> mlst)
    {
        if (goPreab == null || grPreab == null)
            return;
        foreach (GameObject obj in lstGo)
        {
            if (obj != null)
            {
                obj.SetActive(false);
                Destroy(obj);
            }
        }
        lstGo.Clear();
        // The template stays hidden so only clones appear in the grid. Clones of an inactive
        // object start inactive, which is why each one is activated below.
        goPreab.gameObject.SetActive(false);
        foreach(CfgDef.CFG_Expression conf in mlst)
        {
            GameObject objT = Instantiate(goPreab);
            // Clones share the template's parent so grPreab can lay them out. Reposition at the
            // end sets their final places.
            objT.transform.parent = goPreab.transform.parent.transform;
            objT.transform.localPosition = goPreab.transform.localPosition;
            objT.transform.localRotation = Quaternion.identity;
            objT.transform.localScale = goPreab.transform.localScale;
            objT.SetActive(true);
            objT.name = "Expression_" + conf.m_Idx.ToString();
            ExpressionTemp mExpressTemp = objT.GetComponent<ExpressionTemp>();
            if (mExpressTemp == null)
                mExpressTemp = objT.AddComponent<ExpressionTemp>();
            // Clicks on each clone come back to OnChooseExp on this object.
            mExpressTemp.msthod = "OnChooseExp";
            mExpressTemp.SetInfo(conf);
            lstGo.Add(objT);
        }

		grPreab.Reposition();
    }

    //--------------------
    public void OnChooseExp(int idx)
    {
        UIGame uiGame = UIFormManager.GetForm<UIGame>();
        if (uiGame != null)
        {
            uiGame.PlayerExpression(idx);
        }
	    // The expression plays locally before the chat request goes to the current room. The panel
	    // then closes.
	    NetUtility.Send(new GameProtocol.ChatInRoom_Req
		    {
			    type = 1,
			    id = idx
		    }, Singleton<RoomMgr>.Instance.CurrentRoomid, 1);
        gameObject.SetActive(false);
    }
}
