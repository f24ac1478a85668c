/*
 * UIFormManager drives DoShow, DoHide and DoUpdate, and subclasses hook _OnShow, _OnHide and
 * _OnUpdate. m_bShow pairs the callbacks: each _OnShow is followed by exactly one _OnHide before
 * the next show or hide. Every panel's depth is its prefab depth plus the offset passed to DoShow.
 */
using System.Collections.Generic;
using UnityEngine;

// 所有界面的基类。由 UIFormManager 从 Resources "Prefab/" + 类名 载入，挂在 UI Root 的锚点下。
// 子类重写 _OnShow/_OnHide（注册/注销监听、刷新内容），OnClose/OnBack（关闭、返回）。
public class UIForm : MonoBehaviour
{
    public enum ShowHideDirection
    {
        none,
        right_in,
        right_out,
    }

    // 关闭时的退出方向（子类在 OnClose 前设置）
    public ShowHideDirection mDirection = ShowHideDirection.none;
    // 关闭时销毁（下次打开重新载入），否则缓存起来，再打开就是重新显示
    public bool isDestroy = false;

    // 由 UIFormManager 设置
    internal UILayerType m_Layer = UILayerType.LATER_UP;
    internal bool m_bModal = false;
    internal string m_strParentName = null;
    // 本界面打开时收起的界面，本界面关闭时重新显示
    internal List<UIForm> m_lstHideByMe = new List<UIForm>();

    private bool m_bShow = false;
    private int m_iDepthAdd = 0;
    private Dictionary<UIPanel, int> m_mapPanelDepth = null;

    // 本界面所有面板加上的深度
    public int InsPanelDepthAdd
    {
        get { return m_iDepthAdd; }
    }

    // 本界面主面板（根节点上的 UIPanel）的深度
    public int InsGetMainPanelDepth
    {
        get
        {
            // A form without a root UIPanel reports its depth offset instead.
            UIPanel panel = GetComponent<UIPanel>();
            if (panel != null)
            {
                return panel.depth;
            }
            return m_iDepthAdd;
        }
    }

    public bool IsShowed()
    {
        // Both the flag and the object's own active state must be set, so a form deactivated by
        // other means counts as not shown.
        return m_bShow && gameObject.activeSelf;
    }

    // 关闭：按 mDirection 收起，isDestroy 时销毁
    public virtual void OnClose()
    {
        Singleton<UIFormManager>.Instance.HideUIForm(this, mDirection, isDestroy);
    }

    // 返回键 / 返回按钮
    public virtual void OnBack()
    {
        _OnBack();
        OnClose();
    }

    // 因“返回”离开本界面时调用（返回主界面、按返回键）
    public virtual void _OnBack()
    {
        mDirection = ShowHideDirection.right_out;
    }

    protected virtual void _OnShow()
    {
    }

    protected virtual void _OnHide()
    {
    }

    // 显示期间每帧由 UIFormManager.OnUpdate 调用
    protected virtual void _OnUpdate(float fDeltaTime)
    {
    }

    internal void DoShow(int iDepthAdd)
    {
        // Showing an already visible form first runs _OnHide, so the subclass can unregister
        // before _OnShow registers again.
        if (m_bShow)
        {
            _OnHide();
        }
        SetDepthAdd(iDepthAdd);
        gameObject.SetActive(true);
        m_bShow = true;
        _OnShow();
    }

    internal void DoHide()
    {
        // Repeated hides are ignored, so _OnHide never runs twice in a row.
        if (!m_bShow)
        {
            return;
        }
        m_bShow = false;
        // _OnHide runs while the object is still active; the deactivation follows.
        _OnHide();
        gameObject.SetActive(false);
    }

    internal void DoUpdate(float fDeltaTime)
    {
        _OnUpdate(fDeltaTime);
    }

    // 各面板保留预制里的相对深度，整体抬高 iDepthAdd
    private void SetDepthAdd(int iDepthAdd)
    {
        if (m_mapPanelDepth == null)
        {
            // Original depths are recorded once, including inactive panels, so offsets never
            // accumulate. A prefab depth of 2 shown with 100 and then 200 becomes 102 and then
            // 202, not 302.
            m_mapPanelDepth = new Dictionary<UIPanel, int>();
            foreach (UIPanel panel in GetComponentsInChildren<UIPanel>(true))
            {
                m_mapPanelDepth[panel] = panel.depth;
            }
        }
        m_iDepthAdd = iDepthAdd;
        foreach (KeyValuePair<UIPanel, int> kv in m_mapPanelDepth)
        {
            // Panels destroyed since they were recorded are skipped.
            if (kv.Key != null)
            {
                kv.Key.depth = kv.Value + iDepthAdd;
            }
        }
    }
}
