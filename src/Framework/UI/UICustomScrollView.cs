/*
 * Reports the panel's visible height and how far its content has scrolled, giving 0 for both when
 * no UIPanel is present.
 */
using UnityEngine;

// 虚拟列表（NGUIDynamicScrollBase）用的滚动区：在 UIScrollView 之上给出内容已经向下滚过的距离。
// NGUI 拖动时移动面板并反向改 clipOffset，所以滚过的距离 = 起始 clipOffset.y - 当前 clipOffset.y。
public class UICustomScrollView : UIScrollView
{
    private bool m_bStartSaved = false;
    private float m_fStartClipY = 0f;

    // 可见区高度
    public float ViewHeight
    {
        get
        {
            UIPanel panel = GetComponent<UIPanel>();
            return panel != null ? panel.baseClipRegion.w : 0f;
        }
    }

    // 内容向下滚过的距离（>= 0）
    public float ScrolledDistance
    {
        get
        {
            UIPanel panel = GetComponent<UIPanel>();
            if (panel == null)
            {
                return 0f;
            }
            // The start offset is captured on the first read of ScrolledDistance, so that read
            // must happen before any scrolling. For example, a start of 0 and a current value of
            // -120 gives 120; pulling past the top is clamped to 0.
            if (!m_bStartSaved)
            {
                m_bStartSaved = true;
                m_fStartClipY = panel.clipOffset.y;
            }
            return Mathf.Max(0f, m_fStartClipY - panel.clipOffset.y);
        }
    }
}
