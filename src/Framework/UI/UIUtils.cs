/*
 * Provides a static helper that moves a clipped NGUI panel up so that a child's y position, less a
 * margin, falls inside the visible area.
 */
using UnityEngine;

// 界面小工具。
public class UIUtils
{
    // 滚动带裁剪的面板（goPanel 上的 UIPanel），让 goChild 的下沿露出来并留 fOffset 的空白（聊天列表滚到最新一条）。
    // 做法同 NGUI 拖动：面板上移多少，clipOffset 就反向改多少。
    public static void DraggablePanelShowChild(GameObject goPanel, GameObject goChild, float fOffset)
    {
        if (goPanel == null || goChild == null)
        {
            return;
        }
        UIPanel panel = goPanel.GetComponent<UIPanel>();
        if (panel == null)
        {
            return;
        }
        // goChild 在面板坐标里的 y（只累加位置，NGUI 列表下没有缩放旋转）
        float fChildY = 0f;
        Transform tr = goChild.transform;
        while (tr != null && tr != goPanel.transform)
        {
            fChildY += tr.localPosition.y;
            tr = tr.parent;
        }
        Vector4 clip = panel.baseClipRegion;
        Vector2 offset = panel.clipOffset;
        // The bottom edge of the visible area in panel space is the clip centre y plus the offset
        // minus half the height; centre 0, offset 0 and height 400 give −200.
        float fBottom = clip.y + offset.y - clip.w * 0.5f;
        // Positive when the target (child y minus fOffset) lies below that edge; a child at −250
        // with margin 10 gives −200−(−260) = 60.
        float fMove = fBottom - (fChildY - fOffset);
        // The target is already visible, so the panel is left alone; it never moves down.
        if (fMove <= 0f)
        {
            return;
        }
        Vector3 pos = goPanel.transform.localPosition;
        goPanel.transform.localPosition = new Vector3(pos.x, pos.y + fMove, pos.z);
        panel.clipOffset = new Vector2(offset.x, offset.y - fMove);
    }
}
