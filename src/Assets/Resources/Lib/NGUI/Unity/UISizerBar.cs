using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 水平或水直线布局
/// </summary>
[ExecuteInEditMode]
[AddComponentMenu("NGUI/Interaction/UISizer")]
public class UISizer : MonoBehaviour 
{
	/// <summary>
	/// Layout component that places active children one after another along an axis, using their
	/// widget bounds. It then records the outer edges of the result.
	/// </summary>
	public enum eDirection
	{
		left,//正序->中对齐
		right,//反序->中对齐
		up,//正序->居上
		bottom,//逆序->居下
	}
	public eDirection dir = eDirection.up;
	public delegate void OnReposition ();

    public float fVerticalUp
    {
        get;
        private set;
    }
    public float fVerticalDown
    {
        get;
        private set;
    }
    public float fHorizLeft
    {
        get;
        private set;
    }
    public float fHorizRight
    {
        get;
        private set;
    }

    public float  padding = 0f;
	public bool  sorted  = false;
	public bool  repositionNow  = false;
	
	public List<Transform>  mChildrenAssign =new List<Transform>(); //手动指定子物体
	protected List<Transform> mChildren = new List<Transform>();

	public UISizer.OnReposition  onReposition = null;

	private bool  mStarted  = false;
	/// <summary>
	/// 按名字排序
	/// </summary>
	static public int SortByName(Transform a, Transform b) { return string.Compare(a.name, b.name);	}
	/// <summary>
	/// Cached list, rebuilt only when empty. A non-empty mChildrenAssign replaces the real
	/// children, keeping only active entries. Name sorting applies only to real children.
	/// </summary>
	public List<Transform> children{
		get{
			if (mChildren.Count == 0)
			{
                if (mChildrenAssign.Count > 0)
                {
                    mChildren.AddRange(mChildrenAssign.FindAll(tr => tr.gameObject.activeInHierarchy));
                }
                else
                {
                    Transform t = transform;
                    mChildren.Clear();

                    for (int i = 0; i < t.childCount; ++i)
                    {
                        Transform child = t.GetChild(i);
                        if (child && child.gameObject && child.gameObject.activeInHierarchy)
                            mChildren.Add(child);
                    }
                    if (sorted) mChildren.Sort(SortByName);
                }
			}
			return mChildren;
		}
	}
	
	void RepositionVariableSize (List<Transform> children)
	{
		if (this.dir == UISizer.eDirection.up)
        {
			// 子物体居上
			float y = 0f;

			for (int i = 0, imax = children.Count; i < imax; ++i)
			{
				Transform t = children[i];

				// Bounds are relative to this sizer. The shift moves the child's top edge to y.
				// Example: y=0, max.y=20, height 40, padding 5 gives a shift of -20, and the next
				// y is -45.
				Bounds b = NGUIMath.CalculateRelativeWidgetBounds(transform, t);
				
				float dy = y - b.max.y;
	
				Vector3 pos = t.localPosition;
                pos.y += dy;
				t.localPosition = pos;

                y -= b.size.y;
                y -= padding;
			}
		}
		else if (this.dir == UISizer.eDirection.bottom)
		{
			// 子物体居下
			float y = 0f;

			for (int i = 0, imax = children.Count; i < imax; ++i)
			{
				Transform t = children[i];

				Bounds b = NGUIMath.CalculateRelativeWidgetBounds(transform, t);
				
				// Mirror of "up": each bottom edge is placed at y, stacking upward.
				float dy = y - b.min.y;

				Vector3 pos = t.localPosition;
                pos.y += dy;
				t.localPosition = pos;

                y += b.size.y;
                y += padding;
			}
		}
		else if (this.dir == UISizer.eDirection.left)
		{
			// 子物体居左
			float x = 0f;

			for (int i = 0, imax = children.Count; i < imax; ++i)
			{
				Transform t = children[i];

				Bounds b = NGUIMath.CalculateRelativeWidgetBounds(transform, t);

                // Each left edge is placed at x, stacking rightward.
                float dx = x - b.min.x;

                Vector3 pos = t.localPosition;
                pos.x += dx;
                t.localPosition = pos;

                x += b.size.x;
                x += padding;
			}
		}
		else if (this.dir == UISizer.eDirection.right)
		{
			// 子物体居右
			float x = 0f;

			for (int i = 0, imax = children.Count; i < imax; ++i)
			{
				Transform t = children[i];

				Bounds b = NGUIMath.CalculateRelativeWidgetBounds(transform, t);

                // Each right edge is placed at x, stacking leftward.
                float dx = x - b.max.x;

                Vector3 pos = t.localPosition;
                pos.x += dx;
                t.localPosition = pos;

                x -= b.size.x;
                x -= padding;
			}
		}

        if (children.Count == 0)
        {
            float fw = 0f;
            fVerticalDown = fw;
            fVerticalUp = fw;
            fHorizRight = fw;
            fHorizLeft = fw;
        }
        else
        {
            // Bounds are measured after moving. The first and last children give the outer edges.
            Bounds begin = NGUIMath.CalculateRelativeWidgetBounds(transform, children[0]);
            Bounds end = NGUIMath.CalculateRelativeWidgetBounds(transform, children[children.Count - 1]);
            if (dir == eDirection.left)
            {
                fHorizLeft = begin.min.x;
                fHorizRight = end.max.x;
            }
            else if (dir == eDirection.right)
            {
                fHorizLeft = end.min.x;
                fHorizRight = begin.max.x;
            }
            else if (dir == eDirection.up)
            {
                fVerticalUp = begin.max.y;
                fVerticalDown = end.min.y;
            }
            else if (dir == eDirection.bottom)
            {
                fVerticalUp = end.max.y;
                fVerticalDown = begin.min.y;
            }

        }
	}	
	
	/// <summary>
	/// 重新布局
	/// </summary>
	public void  Reposition ()
	{
		// Before Awake the request is deferred through repositionNow to LateUpdate.
		if (mStarted)
		{
			// Clearing forces the child list to be re-collected each time.
			mChildren.Clear();
			List<Transform> alistChildren = this.children;
			// With no children RepositionVariableSize is skipped, so the edge properties keep
			// their previous values.
			if (alistChildren.Count > 0)
			{
				RepositionVariableSize(alistChildren);
			}
			if (onReposition != null)
				onReposition();
		}
		else repositionNow = true;
	}

	void Awake () { mStarted = true; }

	void Start () {
		Reposition();
	}

	void LateUpdate() {
		if (repositionNow) {
			repositionNow = false;
			Reposition();
		}
	}
}
