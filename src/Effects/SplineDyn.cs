/*
 * Wraps a Spline whose point array is rebuilt on every push, newest point first, and is never
 * longer than nPointNumMax, which is at least 1.
 */
using UnityEngine;

/// <summary>
/// 动态样条：新点从头部压入，超过上限的尾部点丢弃（拖尾用）
/// GetPoint(0) 是最新压入的点
/// </summary>
public class SplineDyn
{
    Spline mSpline = new Spline();
    int nPointNumMax = 2;

    public int PointNum
    {
        get { return mSpline.PointNum; }
    }

    public void SetPointNumMax(int nMax)
    {
        // Shrinking the limit keeps the newest points at the front.
        nPointNumMax = System.Math.Max(nMax, 1);
        if (PointNum > nPointNumMax)
        {
            Vector3[] arKeep = new Vector3[nPointNumMax];
            System.Array.Copy(mSpline.arPos, arKeep, nPointNumMax);
            mSpline.arPos = arKeep;
        }
    }

    public void PushFront(Vector3 pos)
    {
        // Example: with a limit of 3 and points [c,b,a], pushing d gives [d,c,b], so the oldest
        // point drops off.
        int nNum = System.Math.Min(PointNum + 1, nPointNumMax);
        Vector3[] arNew = new Vector3[nNum];
        arNew[0] = pos;
        if (nNum > 1)
        {
            System.Array.Copy(mSpline.arPos, 0, arNew, 1, nNum - 1);
        }
        mSpline.arPos = arNew;
    }

    public Vector3 GetPoint(float t)
    {
        return mSpline.GetPoint(t);
    }
}
