/*
 * Builds a flat strip mesh along a Catmull-Rom curve through arPos and grows it over time.
 * RestartRibbon zeroes the clock and rebuilds. Each UpdateRibbon adds the elapsed time and turns
 * it into a 0 to 1 fraction of fGrowTime. RefreshMesh then regenerates the whole mesh for that
 * fraction, splitting each spline segment into nQuadPerSegment quads.
 */
using UnityEngine;

/// <summary>
/// 预生成拖尾：沿 arPos 的样条生成带状网格，RestartRibbon 后在 fGrowTime 内从头到尾展开
/// 由 EfObject 驱动（RestartRibbon / UpdateRibbon）
/// </summary>
[AddComponentMenu("GameEffects/RibbonPreGen")]
[RequireComponent(typeof(MeshFilter), typeof(MeshRenderer))]
public class EfRibbonPreGen : MonoBehaviour
{
    public Vector3[] arPos =
        new Vector3[]
        {
            new Vector3(-1,0,0),
            new Vector3(0,0.5f,0),
            new Vector3(1,0,0)
        };
    public float fWidth = 0.3f;
    public int nQuadPerSegment = 3;
    public float fGrowTime = 0.2f;

    Spline mSpline;
    Mesh mesh;
    float fTimeFromStart = 0;

    public void RestartRibbon(PlayerEffectMgr owner)
    {
        fTimeFromStart = 0;
        UpdateRibbon(0);
    }

    public void UpdateRibbon(float fDeltaTime)
    {
        fTimeFromStart += fDeltaTime;
        // A non-positive fGrowTime shows the full ribbon at once; otherwise the fraction stops at
        // 1 once fGrowTime has passed.
        float fPercent = fGrowTime > 0 ? Mathf.Min(1f, fTimeFromStart / fGrowTime) : 1f;
        RefreshMesh(fPercent);
    }

    void RefreshMesh(float fPercent)
    {
        if (mSpline == null)
        {
            mSpline = new Spline();
        }
        // Reassigned on every refresh so that edits to arPos take effect.
        mSpline.arPos = arPos;
        if (mesh == null)
        {
            MeshFilter mf = GetComponent<MeshFilter>();
            if (mf == null)
            {
                return;
            }
            mf.mesh = mesh = new Mesh();
            mesh.name = gameObject.name + "_Mesh";
            mesh.MarkDynamic();
        }
        // Cleared before the new arrays go in, so old triangles never index past the new vertex
        // count; with fewer than two points the mesh stays empty.
        mesh.Clear();
        if (mSpline.PointNum < 2)
        {
            return;
        }

        // Example: 3 points, 3 quads per segment and fraction 0.5 give ceil(0.5*3*2) = 3 quads, 8
        // vertices and 18 indices, covering spline t from 0 to 1.
        int nQuadTotal = Mathf.CeilToInt(fPercent * nQuadPerSegment * (mSpline.PointNum - 1));
        Vector3[] arVtxPos = new Vector3[nQuadTotal * 2 + 2];
        Vector2[] arUV = new Vector2[arVtxPos.Length];
        int[] arIdx = new int[nQuadTotal * 6];
        Vector3 vtUp = new Vector3(0, fWidth, 0);
        for (int iQuad = 0; iQuad <= nQuadTotal; iQuad++)
        {
            float percent = (float)iQuad / nQuadPerSegment;
            int iVtx = iQuad * 2;
            Vector3 pos = mSpline.GetPoint(percent);
            arVtxPos[iVtx + 0] = pos + vtUp;
            arVtxPos[iVtx + 1] = pos - vtUp;
            float u = nQuadTotal > 0 ? (float)iQuad / nQuadTotal : 0;
            arUV[iVtx + 0] = new Vector2(u, 0);
            arUV[iVtx + 1] = new Vector2(u, 1);
        }
        for (int iQuad = 0; iQuad < nQuadTotal; ++iQuad)
        {
            int iIdx = iQuad * 6;
            int iVtx = iQuad * 2;
            arIdx[iIdx + 0] = iVtx;
            arIdx[iIdx + 1] = iVtx + 1;
            arIdx[iIdx + 2] = iVtx + 2;
            arIdx[iIdx + 3] = iVtx + 2;
            arIdx[iIdx + 4] = iVtx + 1;
            arIdx[iIdx + 5] = iVtx + 3;
        }
        mesh.vertices = arVtxPos;
        mesh.uv = arUV;
        mesh.triangles = arIdx;
    }
}
