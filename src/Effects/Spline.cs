/*
 * Evaluates a uniform Catmull-Rom curve over arPos; a missing neighbour at either end is replaced
 * by the end point itself.
 */
using UnityEngine;

/// <summary>
/// 经过 arPos 各点的 Catmull-Rom 样条
/// GetPoint(t): t 从 0 到 PointNum - 1，整数处正好是各点
/// </summary>
public class Spline
{
    public Vector3[] arPos;

    public int PointNum
    {
        get { return arPos == null ? 0 : arPos.Length; }
    }

    public Vector3 GetPoint(float t)
    {
        int nNum = PointNum;
        if (nNum == 0)
        {
            return Vector3.zero;
        }
        if (nNum == 1)
        {
            return arPos[0];
        }
        t = Mathf.Max(0f, Mathf.Min(t, nNum - 1));
        // Capping the segment at nNum-2 lets t = nNum-1 land exactly on the last point: with 3
        // points, t=2 gives segment 1 and u=1, which returns arPos[2].
        int iSeg = System.Math.Min(Mathf.FloorToInt(t), nNum - 2);
        float u = t - iSeg;

        // 两端之外的控制点取端点本身
        Vector3 p0 = arPos[System.Math.Max(iSeg - 1, 0)];
        Vector3 p1 = arPos[iSeg];
        Vector3 p2 = arPos[iSeg + 1];
        Vector3 p3 = arPos[System.Math.Min(iSeg + 2, nNum - 1)];

        float u2 = u * u;
        float u3 = u2 * u;
        return (p1 * 2f
            + (p2 - p0) * u
            + (p0 * 2f - p1 * 5f + p2 * 4f - p3) * u2
            + (p1 * 3f - p0 - p2 * 3f + p3) * u3) * 0.5f;
    }
}
