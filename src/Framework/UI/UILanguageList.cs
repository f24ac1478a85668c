/*
 * ShowUI closes any open list, opens a new form, stores the languages, current choice, callback
 * target and title, and only then shows it modally. This order matters because _OnShow builds the
 * rows from those fields. Choosing a row closes the form and then calls SendMessage with that
 * language's m_idx; clicking the background closes it without any callback.
 */
using System.Collections.Generic;
using UnityEngine;
using CfgDef;

// 选择语言（模态）：每种语言一行，点中后关闭并 goEvent.SendMessage(func, 语言 m_idx)；点背景关闭不选。
// 预制 "Prefab/UILanguageList"（UILanguageList 组件在根上）的序列化字段：
//   lbTitle (UILabel) 标题，grList (UIGrid) 列表，goItem (GameObject，未激活，带 BoxCollider，子节点里一个 UILabel) 行模板，
//   goBackGround (GameObject，带 BoxCollider) 背景。当前语言那一行的文字前加 "√ "。
public class UILanguageList : UIForm
{
    public UILabel lbTitle;
    public UIGrid grList;
    public GameObject goItem;
    public GameObject goBackGround;

    private List<CFG_Language> m_lstLanguage;
    private int m_iCurChoose;
    private GameObject m_goEvent;
    private string m_strFunc;
    private string m_strTitle;
    private List<GameObject> m_lstGo = new List<GameObject>();

    public static void ShowUI(List<CFG_Language> lstLanguage, int iCurChoose, GameObject goEvent, string func, string strTitle)
    {
        // An already open list is closed first, so the new arguments take effect on a fresh show.
        if (UIFormManager.IsActive<UILanguageList>())
        {
            UIFormManager.CloseForm<UILanguageList>();
        }
        UILanguageList ui = UIFormManager.OpenForm<UILanguageList>(UILayerType.LATER_UP, ShowHideDirection.none,
            ShowHideDirection.none, UIAnchorType.CENTER_UP, false, null, false, null);
        if (ui == null)
        {
            return;
        }
        ui.m_lstLanguage = lstLanguage;
        ui.m_iCurChoose = iCurChoose;
        ui.m_goEvent = goEvent;
        ui.m_strFunc = func;
        ui.m_strTitle = strTitle;
        Singleton<UIFormManager>.Instance.ShowUIFormModal(ui, ShowHideDirection.none);
    }

    protected override void _OnShow()
    {
        UIEventListener.Get(goBackGround).onClick = OnClickBackGround;
        lbTitle.text = m_strTitle;
        // Rows from an earlier show are destroyed, so repeated shows do not add duplicates.
        foreach (GameObject go in m_lstGo)
        {
            Destroy(go);
        }
        m_lstGo.Clear();

        goItem.SetActive(false);
        for (int i = 0; i < m_lstLanguage.Count; i++)
        {
            CFG_Language lang = m_lstLanguage[i];
            GameObject go = NGUITools.AddChild(grList.gameObject, goItem);
            // Rows are named by their position in the list ("00", "01"), not by m_idx.
            go.name = string.Format("{0:D2}", i);
            go.SetActive(true);
            UILabel lb = go.GetComponentInChildren<UILabel>();
            if (lb != null)
            {
                lb.text = (lang.m_idx == m_iCurChoose ? "√ " : string.Empty) + lang.m_strName;
            }
            // Each closure captures this row's own m_idx, so every row reports its own language.
            int idx = lang.m_idx;
            UIEventListener.Get(go).onClick = delegate (GameObject goClick) { OnChoose(idx); };
            m_lstGo.Add(go);
        }
        grList.Reposition();
        base._OnShow();
    }

    private void OnChoose(int idx)
    {
        // The form closes before the callback runs. Unity's default SendMessage option requires a
        // receiver, so a method name that matches nothing logs an error.
        OnClose();
        if (m_goEvent != null && !string.IsNullOrEmpty(m_strFunc))
        {
            m_goEvent.SendMessage(m_strFunc, idx);
        }
    }

    private void OnClickBackGround(GameObject go)
    {
        OnClose();
    }
}
