/*
 * Virtualises a vertical list by keeping a few row objects cloned from a template. As the scroll
 * distance changes, it works out which data index the top row shows, repositions the rows below
 * the template and asks the subclass to fill them. Setting DataListCount or calling BaseUpdate
 * runs the same refresh. That refresh first resizes the row pool, then skips refilling when the
 * top index has not changed.
 */
using System.Collections.Generic;
using UnityEngine;

// 虚拟滚动列表的基类：只建可见区能放下的几行（m_cellList），滚动时复用它们，
// 由子类的 ResetItemData(行, 数据下标) 填内容。子类：
//   列表刷新前 BaseOnEnable()（m_cellList 为 null 时），行随数据条数建，设 DataListCount = 数据条数，Update 里调 BaseUpdate()。
// 预制上的序列化字段：m_ScrollView (UICustomScrollView，带 UIPanel) 滚动区，
//   m_goCell (GameObject，未激活) 行模板，它的位置就是第 0 行的位置，m_fCellHeight 行高。
public abstract class NGUIDynamicScrollBase : MonoBehaviour
{
    public UICustomScrollView m_ScrollView;
    public GameObject m_goCell;
    public float m_fCellHeight = 100f;

    // 复用的行对象
    protected GameObject[] m_cellList = null;
    // 可见区能放下的行数
    protected int m_maxLine = 0;
    // 列表下方“空”提示的高度（UIAnim.UpdateNoneObj 的返回值），算进内容总高度
    protected int ListNoneNoneHeight = 0;

    private int m_iDataCount = 0;
    private int m_iFirstIndex = -1;

    protected int DataListCount
    {
        get { return m_iDataCount; }
        set
        {
            m_iDataCount = value;
            // Resetting the cached top index forces every row to be refilled, even when the scroll
            // position is unchanged.
            m_iFirstIndex = -1;
            _Refresh();
        }
    }

    protected abstract void ResetItemData(GameObject go, int index);

    protected void BaseOnEnable()
    {
        m_maxLine = 1;
        if (m_ScrollView != null && m_fCellHeight > 0f)
        {
            // Example: a view 550 high with 100-unit rows gives 6 lines, so up to 7 rows are kept.
            m_maxLine = Mathf.Max(1, Mathf.CeilToInt(m_ScrollView.ViewHeight / m_fCellHeight));
        }
        m_cellList = new GameObject[0];
        if (m_goCell != null)
        {
            m_goCell.SetActive(false);
        }
        m_iFirstIndex = -1;
    }

    // 行对象随数据条数建：最多可见行数 + 1（多建一行，滚动时上下都不露空），每一行都有数据
    private void FitCells()
    {
        int iCount = Mathf.Min(m_maxLine + 1, m_iDataCount);
        if (m_cellList.Length == iCount)
        {
            return;
        }
        GameObject[] cells = new GameObject[iCount];
        for (int i = 0; i < Mathf.Max(iCount, m_cellList.Length); i++)
        {
            if (i >= iCount)
            {
                Object.Destroy(m_cellList[i]);
            }
            else
            {
                // New rows are cloned next to the template under its parent; surplus rows are
                // destroyed.
                cells[i] = i < m_cellList.Length ? m_cellList[i] : NGUITools.AddChild(m_goCell.transform.parent.gameObject, m_goCell);
            }
        }
        m_cellList = cells;
        m_iFirstIndex = -1;
    }

    protected void BaseUpdate()
    {
        _Refresh();
    }

    private void _Refresh()
    {
        if (m_cellList == null || m_goCell == null)
        {
            // Before BaseOnEnable the pool is null, so a count set earlier is stored and applied
            // on the next refresh.
            return;
        }
        FitCells();
        int iFirst = 0;
        if (m_ScrollView != null && m_fCellHeight > 0f)
        {
            float fContent = m_iDataCount * m_fCellHeight + ListNoneNoneHeight;
            float fMaxScroll = Mathf.Max(0f, fContent - m_ScrollView.ViewHeight);
            float fScroll = Mathf.Min(m_ScrollView.ScrolledDistance, fMaxScroll);
            iFirst = Mathf.FloorToInt(fScroll / m_fCellHeight);
        }
        // Example: 20 items, 7 rows, a view 550 high and a scroll of 1450 give content 2000, max
        // scroll 1450 and first row 14, clamped to 20-7 = 13, so the rows show items 13 to 19.
        iFirst = Mathf.Max(0, Mathf.Min(iFirst, m_iDataCount - m_cellList.Length));
        if (iFirst == m_iFirstIndex)
        {
            return;
        }
        m_iFirstIndex = iFirst;

        Vector3 vStart = m_goCell.transform.localPosition;
        for (int i = 0; i < m_cellList.Length; i++)
        {
            GameObject go = m_cellList[i];
            int index = iFirst + i;
            if (index < m_iDataCount)
            {
                go.SetActive(true);
                // Each row is placed at its item's content position, one row height further down
                // per index.
                go.transform.localPosition = new Vector3(vStart.x, vStart.y - index * m_fCellHeight, vStart.z);
                ResetItemData(go, index);
            }
            else
            {
                go.SetActive(false);
            }
        }
    }
}
