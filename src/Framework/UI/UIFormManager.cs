using System.Collections.Generic;
using UnityEngine;

// 界面管理：载入、缓存、显示/收起、层级深度、模态框。
// 界面 T 从 Resources "Prefab/" + 名字（默认 typeof(T).Name）载入，挂在 UI Root 的锚点下，对象名同界面名。
public class UIFormManager : Singleton<UIFormManager>
{
    // 每个界面占用的面板深度段
    private const int PANEL_DEPTH_SPAN = 20;
    /// <summary>
    /// Modal forms sit above LATER_UP, which sits above LATER_DOWN.
    /// </summary>
    private const int DEPTH_LATER_DOWN = 0;
    private const int DEPTH_LATER_UP = 1000;
    private const int DEPTH_MODAL = 5000;

    private List<UIForm> m_lstForms = new List<UIForm>();
    // 显示顺序，后显示的在上面
    private List<UIForm> m_lstShowOrder = new List<UIForm>();

    public override bool Initiate()
    {
        m_lstForms.Clear();
        m_lstShowOrder.Clear();
        Ready = true;
        return true;
    }

    // 有界面在显示
    public bool IsUIActived()
    {
        return Ready && m_lstShowOrder.Count > 0;
    }

    public void OnUpdate(float fDeltaTime)
    {
        // Forms whose objects were destroyed compare equal to null and are dropped here.
        m_lstForms.RemoveAll(f => f == null);
        m_lstShowOrder.RemoveAll(f => f == null);
        // A copy is walked so DoUpdate may open or close forms.
        foreach (UIForm form in m_lstShowOrder.ToArray())
        {
            if (form != null && form.IsShowed())
            {
                form.DoUpdate(fDeltaTime);
            }
        }
    }

    /// <summary>
    /// Any anchor other than CENTER_UP, CENTER included, goes under "Anchor_Center".
    /// </summary>
    private static string GetAnchorName(UIAnchorType anchor)
    {
        switch (anchor)
        {
            case UIAnchorType.CENTER_UP:
                return "Anchor_Center_Up";
            default:
                return "Anchor_Center";
        }
    }

    // 打开界面：没载入就载入，已载入就重新显示。
    // bShow=false 只载入不显示（之后由 ShowUIFormModal 显示）；
    // bHideOther=true 收起当前显示的普通界面，本界面关闭时再显示回来；
    // strParentName 是弹出本界面的界面，父界面收起时本界面一起收起。
    // showDir / hideDir 是本界面滑入、其他界面滑出的方向；这里没有画面，不播动画，hideDir 记在被收起界面的 mDirection 上。
    public static T OpenForm<T>(UILayerType layer = UILayerType.LATER_UP,
        UIForm.ShowHideDirection showDir = UIForm.ShowHideDirection.none,
        UIForm.ShowHideDirection hideDir = UIForm.ShowHideDirection.none,
        UIAnchorType anchor = UIAnchorType.CENTER, bool bShow = true, string strName = null,
        bool bHideOther = true, string strParentName = null) where T : UIForm
    {
        return Instance._OpenForm<T>(layer, hideDir, anchor, bShow, strName, bHideOther, strParentName);
    }

    public static void CloseForm<T>() where T : UIForm
    {
        T form = GetForm<T>();
        // Does nothing for a form that is hidden or not loaded.
        if (form != null && form.IsShowed())
        {
            form.OnClose();
        }
    }

    // 已载入的界面（显示或收起），没载入返回 null
    public static T GetForm<T>() where T : UIForm
    {
        foreach (UIForm form in Instance.m_lstForms)
        {
            // Exact type match: one instance per form type, whatever strName it was opened with.
            if (form != null && form.GetType() == typeof(T))
            {
                return (T)form;
            }
        }
        return null;
    }

    public static bool IsActive<T>() where T : UIForm
    {
        T form = GetForm<T>();
        return form != null && form.IsShowed();
    }

    // 以模态框显示：在所有界面之上，不收起其他界面
    public void ShowUIFormModal(UIForm form, UIForm.ShowHideDirection showDir)
    {
        if (form == null)
        {
            return;
        }
        Register(form);
        form.m_bModal = true;
        ShowForm(form);
    }

    public void HideUIForm(UIForm form, UIForm.ShowHideDirection hideDir, bool bDestroy)
    {
        if (form == null)
        {
            return;
        }
        form.mDirection = hideDir;
        // 关掉的界面不再随别的界面关闭而显示回来
        foreach (UIForm other in m_lstForms)
        {
            other.m_lstHideByMe.Remove(form);
        }
        // Read before HideForm, which would make it false.
        bool bWasShow = form.IsShowed();
        HideForm(form, bDestroy);
        if (bWasShow)
        {
            // 重新显示被它收起的界面
            foreach (UIForm other in form.m_lstHideByMe)
            {
                if (other != null && m_lstForms.Contains(other) && !other.IsShowed())
                {
                    ShowForm(other);
                }
            }
        }
        form.m_lstHideByMe.Clear();
    }

    public void HideAllForms()
    {
        foreach (UIForm form in m_lstShowOrder.ToArray())
        {
            form.m_lstHideByMe.Clear();
            HideForm(form, form.isDestroy);
        }
    }

    public void CloseAllModalForm()
    {
        foreach (UIForm form in m_lstShowOrder.ToArray())
        {
            if (form != null && form.m_bModal)
            {
                HideUIForm(form, UIForm.ShowHideDirection.none, form.isDestroy);
            }
        }
    }

    private T _OpenForm<T>(UILayerType layer, UIForm.ShowHideDirection hideDir, UIAnchorType anchor,
        bool bShow, string strName, bool bHideOther, string strParentName) where T : UIForm
    {
        if (string.IsNullOrEmpty(strName))
        {
            strName = typeof(T).Name;
        }
        T form = GetForm<T>();
        if (form == null)
        {
            GameObject go = UIFormRes.GetUIForm(strName, "Prefab/" + strName, GetAnchorName(anchor));
            if (go == null)
            {
                Debug.LogError("UIFormManager: no prefab Prefab/" + strName);
                return null;
            }
            go.SetActive(false);
            form = go.GetComponent<T>();
            if (form == null)
            {
                form = go.AddComponent<T>();
            }
            Register(form);
        }
        // Reset on every open, so a form once shown as modal opens as a normal form here.
        form.m_Layer = layer;
        form.m_bModal = false;
        form.m_strParentName = strParentName;
        if (!bShow)
        {
            return form;
        }

        // Other normal forms get _OnBack and are closed, destroyed when isDestroy is set; modal
        // ones stay.
        if (layer == UILayerType.LATER_DOWN)
        {
            // 回到底层主界面：其他普通界面都按“返回”收起
            foreach (UIForm other in m_lstShowOrder.ToArray())
            {
                if (other != form && !other.m_bModal)
                {
                    other.m_lstHideByMe.Clear();
                    other._OnBack();
                    HideUIForm(other, hideDir, other.isDestroy);
                }
            }
        }
        else if (bHideOther)
        {
            foreach (UIForm other in m_lstShowOrder.ToArray())
            {
                // Hidden without destroying and recorded, so closing this form shows them again.
                if (other != form && !other.m_bModal && other.IsShowed())
                {
                    other.mDirection = hideDir;
                    HideForm(other, false);
                    if (!form.m_lstHideByMe.Contains(other))
                    {
                        form.m_lstHideByMe.Add(other);
                    }
                }
            }
        }
        ShowForm(form);
        return form;
    }

    private void Register(UIForm form)
    {
        if (!m_lstForms.Contains(form))
        {
            m_lstForms.Add(form);
        }
    }

    private void ShowForm(UIForm form)
    {
        // Removed first, so a form shown again goes to the top and its old depth is not counted.
        m_lstShowOrder.Remove(form);
        int iDepth = form.m_bModal ? DEPTH_MODAL : (form.m_Layer == UILayerType.LATER_DOWN ? DEPTH_LATER_DOWN : DEPTH_LATER_UP);
        foreach (UIForm other in m_lstShowOrder)
        {
            // The form goes 20 above the highest InsPanelDepthAdd among shown forms of its layer
            // and modality, or at the base if higher; with 1000 and 1020 present, a LATER_UP form
            // gets 1040.
            if (other.m_bModal == form.m_bModal && other.m_Layer == form.m_Layer
                && other.InsPanelDepthAdd + PANEL_DEPTH_SPAN > iDepth)
            {
                iDepth = other.InsPanelDepthAdd + PANEL_DEPTH_SPAN;
            }
        }
        m_lstShowOrder.Add(form);
        form.DoShow(iDepth);
    }

    private void HideForm(UIForm form, bool bDestroy)
    {
        m_lstShowOrder.Remove(form);
        form.DoHide();
        // 弹在它上面的子界面一起收起
        foreach (UIForm child in m_lstShowOrder.ToArray())
        {
            // Children are matched by object name, which equals the form's name; the call recurses
            // to grandchildren.
            if (child.m_strParentName == form.name)
            {
                HideForm(child, child.isDestroy);
            }
        }
        if (bDestroy)
        {
            // Dropped from the list so the next open loads the prefab again.
            m_lstForms.Remove(form);
            Object.Destroy(form.gameObject);
        }
    }
}
