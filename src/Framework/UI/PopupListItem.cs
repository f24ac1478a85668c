/*
 * Sets a country row's object name and label text from its config entry. On NGUI's OnClick message
 * it passes that entry's m_idx to the open UIPopupListUnity; before SetInfo runs, a click does
 * nothing.
 */
using UnityEngine;
using CfgDef;

// UIPopupListUnity 的一行（国家/地区）：显示“名字 +区号”，点击后把 m_idx 交回 UIPopupListUnity.OnChoose。
// 行对象以 m_idx 命名（两位数字）。
// 行模板（UIPopupListUnity.goPrefab）需带 BoxCollider，子节点里有一个 UILabel 显示文字。
public class PopupListItem : MonoBehaviour
{
    private CFG_Countrycode m_Info;

    public void SetInfo(CFG_Countrycode info)
    {
        m_Info = info;
        // D2 pads to two digits, so m_idx 5 names the row "05".
        name = string.Format("{0:D2}", info.m_idx);
        UILabel lb = GetComponentInChildren<UILabel>();
        if (lb != null)
        {
            lb.text = info.m_strName + " +" + info.m_strCode;
        }
    }

    void OnClick()
    {
        if (m_Info == null)
        {
            return;
        }
        UIPopupListUnity list = UIFormManager.GetForm<UIPopupListUnity>();
        if (list != null)
        {
            list.OnChoose(m_Info.m_idx);
        }
    }
}
