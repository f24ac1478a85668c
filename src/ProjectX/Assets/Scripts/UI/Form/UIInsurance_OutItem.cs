using System.Collections.Generic;
using UnityEngine;

// 保险的组牌展示
public class UIInsurance_OutItem : MonoBehaviour
{
    public UnityEngine.GameObject goTips;   // 提示
    public UnityEngine.GameObject goLine;   // 分割线
    public UILabel lbTips;

    /// <summary>
    /// Fixed eight slots. Values in arDate beyond the eighth are ignored.
    /// </summary>
    public UIInsurance_Member_Outs[] arOuts = new UIInsurance_Member_Outs[8];

    // 设置单条牌组牌
    public void SetInfoAndAddOutsItem(ref List<GameObject> lstGO,int[] arDate, bool isCanOper, bool isMustAllChoose,UIAtlas atls)
    {
        // Only the filled slots are appended to lstGO. The list is never cleared here.
        for (int i = 0; i < arOuts.Length; i++)
        {
            if (i < arDate.Length)
            {
                arOuts[i].gameObject.SetActive(true);
                arOuts[i].SetInfo(arDate[i], isCanOper, isMustAllChoose,atls);
                lstGO.Add(arOuts[i].gameObject);
            }
            else
            {
                arOuts[i].gameObject.SetActive(false);
            }
        }
    }
}
