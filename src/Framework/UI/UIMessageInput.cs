using System.Collections.Generic;
using UnityEngine;
using CfgDef;

// 备注输入框（模态）：输入备注名、选择颜色标签，确定后 goEvent.SendMessage(func, GameProtocol.Remarks{remarks, tag_id})。
// 标签管理面板里每个标签是一个 UIColorTag_Item（type 0），选中时回调本界面的 LoadTag / CloseTagManager。
// 预制 "Prefab/UIMessageInput"（UIMessageInput 组件在根上）的序列化字段：
//   inRemark (UIInput) 备注输入，spTagColor (UISprite) 当前标签颜色，lbTagName (UILabel) 当前标签名，
//   btnOk、btnCancel、btnTag (GameObject，带 BoxCollider) 确定、取消、打开标签管理，
//   goTagManager (GameObject) 标签管理面板，grTag (UIGrid) 标签列表，
//   goTagItem (GameObject，未激活，带 UIColorTag_Item) 标签行模板。
public class UIMessageInput : UIForm
{
    public UIInput inRemark;
    public UISprite spTagColor;
    public UILabel lbTagName;
    public GameObject btnOk;
    public GameObject btnCancel;
    public GameObject btnTag;
    public GameObject goTagManager;
    public UIGrid grTag;
    public GameObject goTagItem;

    private GameObject m_goEvent;
    private string m_strFunc;
    private RemarkTagType m_Tag = RemarkTagType.NONE;
    private string m_strRemark = string.Empty;
    private List<UIColorTag_Item> m_lstTagItem = new List<UIColorTag_Item>();

    public static void ShowInput(GameObject goEvent, string func, RemarkTagType tag, string remark)
    {
        // Loaded without showing, so the fields below are set before ShowUIFormModal shows it and
        // _OnShow reads them.
        UIMessageInput ui = UIFormManager.OpenForm<UIMessageInput>(UILayerType.LATER_UP, ShowHideDirection.none,
            ShowHideDirection.none, UIAnchorType.CENTER_UP, false, null, false, null);
        if (ui == null)
        {
            return;
        }
        ui.m_goEvent = goEvent;
        ui.m_strFunc = func;
        ui.m_Tag = tag;
        // A null remark becomes an empty string.
        ui.m_strRemark = remark == null ? string.Empty : remark;
        Singleton<UIFormManager>.Instance.ShowUIFormModal(ui, ShowHideDirection.none);
    }

    protected override void _OnShow()
    {
        // Assigned with "=", so showing again replaces the handlers rather than adding more.
        UIEventListener.Get(btnOk).onClick = OnClickOk;
        UIEventListener.Get(btnCancel).onClick = OnClickCancel;
        UIEventListener.Get(btnTag).onClick = OnClickTag;
        inRemark.value = m_strRemark;
        // The tag panel starts closed on every show.
        CloseTagManager();
        LoadTag(m_Tag);
        base._OnShow();
    }

    // 选中标签（UIColorTag_Item.SelectTag 发来）
    public void LoadTag(RemarkTagType tag)
    {
        m_Tag = tag;
        CFG_RemarkTag cfg = Singleton<ConfTagColor>.Instance.GetRemarkTag(tag);
        if (cfg == null)
        {
            lbTagName.text = StringUtility.Localize(20000290, "无");
            spTagColor.gameObject.SetActive(false);
            return;
        }
        lbTagName.text = cfg.m_TagName;
        // Config colours are 0–255, e.g. 255,128,0 gives 1, 0.502, 0.
        spTagColor.color = new Color(cfg.m_R / 255.0f, cfg.m_G / 255.0f, cfg.m_B / 255.0f);
        // NONE hides the swatch even when it has a config entry.
        spTagColor.gameObject.SetActive(tag != RemarkTagType.NONE);
    }

    public void CloseTagManager()
    {
        goTagManager.SetActive(false);
    }

    // 标签改名成功（SetRemarksTag_Res）后刷新
    public void UpdateObj(int id)
    {
        foreach (UIColorTag_Item item in m_lstTagItem)
        {
            if (item != null)
            {
                item.OnRevise(id);
            }
        }
        // The current tag is reloaded when its name was the one changed.
        if ((int)m_Tag == id)
        {
            LoadTag(m_Tag);
        }
    }

    private void OnClickTag(GameObject go)
    {
        foreach (UIColorTag_Item item in m_lstTagItem)
        {
            if (item != null)
            {
                // Unparented before the deferred Destroy, so Reposition below does not count the
                // old rows.
                item.transform.parent = null;
                Destroy(item.gameObject);
            }
        }
        m_lstTagItem.Clear();

        goTagItem.SetActive(false);
        foreach (KeyValuePair<RemarkTagType, CFG_RemarkTag> kv in Singleton<ConfTagColor>.Instance.GetLstTagColor())
        {
            GameObject goItem = NGUITools.AddChild(grTag.gameObject, goTagItem);
            // Zero-padded so names sort in tag order, e.g. 3 gives "0003" before 12's "0012".
            goItem.name = string.Format("{0:D4}", (int)kv.Key);
            goItem.SetActive(true);
            UIColorTag_Item item = goItem.GetComponent<UIColorTag_Item>();
            if (item != null)
            {
                item.goEvent = gameObject;
                item.Init(kv.Value, 0);
                m_lstTagItem.Add(item);
            }
        }
        goTagManager.SetActive(true);
        grTag.Reposition();
    }

    private void OnClickOk(GameObject go)
    {
        string strRemark = inRemark.value;
        // Filtered text keeps the dialog open.
        if (Singleton<WordFilterMgr>.Instance.IsFilted(strRemark))
        {
            HUDInfo.ShowErrorMsg(StringUtility.Localize(20000322, "有非法字符,请检查后重新输入"));
            return;
        }
        // The dialog closes before the receiver gets the remark.
        OnClose();

        GameProtocol.Remarks remark = new GameProtocol.Remarks();
        remark.remarks = strRemark;
        remark.tag_id = (int)m_Tag;
        if (m_goEvent != null && !string.IsNullOrEmpty(m_strFunc))
        {
            m_goEvent.SendMessage(m_strFunc, remark);
        }
    }

    private void OnClickCancel(GameObject go)
    {
        OnClose();
    }
}
