using UnityEngine;

public class ExpressionTemp : MonoBehaviour
{
    public UISprite spIcon;
    public GameObject goEvent;

    /// <summary>
    /// -1 means SetInfo has not run yet, so clicks are ignored until it does.
    /// </summary>
    private int mIdx = -1;
    public string msthod = "OnChooseExp";


    public void SetInfo(CfgDef.CFG_Expression conf)
    {
        mIdx = conf.m_Idx;
        spIcon.spriteName = conf.m_Icon;
    }

    public void OnClickExpression()
    {
        if (goEvent && mIdx!=-1)
        {
            goEvent.SendMessage(msthod,mIdx);
        }
    }
}
