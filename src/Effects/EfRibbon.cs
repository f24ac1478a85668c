using UnityEngine;

[AddComponentMenu("GameEffects/Ribbon")]
[RequireComponent(typeof(MeshFilter), typeof(MeshRenderer))]
public class EfRibbon : MonoBehaviour
{
    Spline mSpline;
    Spline mSplineA;
    Spline mSplineB;
    Mesh mesh;

    public int nQuadPerSegment = 3;
    public float fSegmentPerTextureU = 1.0f;
    public float fTotalTime = 0.2f;
    public Vector3[] arPos =
        new Vector3[]
        {
            new Vector3(0,1,0),
            new Vector3(1,0,0),
            new Vector3(0,-1,0),
            new Vector3(-1,0,0)
        };

    public float[] arWidth = new float[] { 0.3f, 0.3f, 0.3f, 0.3f };
    public Color[] arColor =
        new Color[] {
            new Color(1,1,1,0),
            Color.white,
            Color.white,
            new Color(1,1,1,0)};

    /// <summary>
    /// Overwritten by fSegmentPerTextureU in Start.
    /// </summary>
    public float fCurU = 99;

	// Use this for initialization
	void Start () {
        RefreshMesh();

        fCurU = fSegmentPerTextureU;
        Vector2 uvOffset;
        uvOffset.x = fCurU;
        uvOffset.y = 0;
        GetComponent<Renderer>().material.SetTextureOffset("_MainTex", uvOffset);
    }

    // Update is called once per frame
    void Update () {

        // Scrolls nQuadPerSegment texture units per fTotalTime. With 3 and 0.2 s this is 15 units
        // per second, about 0.25 per frame at 60 fps.
        fCurU -= nQuadPerSegment * (Time.deltaTime / fTotalTime);

        Vector2 uvOffset;
        uvOffset.x = fCurU;
        uvOffset.y = 0;
        GetComponent<Renderer>().material.SetTextureOffset("_MainTex", uvOffset);

        // From a start of 1.0 with 3 quads, the object is destroyed below -4. That is 5 units,
        // about 0.33 s at 15 units per second.
        if (fCurU + 1.0f < -nQuadPerSegment)
        {
            Destroy(gameObject);
        }
    }

    void _RefreshDualSpline()
    {
        if (mSpline == null)
        {
            mSpline = new Spline();
        }
        if (mSplineA == null)
        {
            mSplineA = new Spline();
        }
        if (mSplineB == null)
        {
            mSplineB = new Spline();
        }
        // Shares the arPos array by reference, so later edits to arPos reach mSpline directly.
        mSpline.arPos = arPos;
        mSplineA.arPos = new Vector3[arPos.Length];
        mSplineB.arPos = new Vector3[arPos.Length];
        for (int i = 0; i < arPos.Length; ++i)
        {
            Vector3 dirOrigin;
            if (i == 0)
            {
                dirOrigin = mSpline.GetPoint(0.05f) - arPos[i];
            }
            else
            {
                dirOrigin = arPos[i] - mSpline.GetPoint(i - 0.05f);
            }
            dirOrigin.z = 0;
            dirOrigin.Normalize();

            Vector3 vtUp = new Vector3(0, 1, 0);

            // Both edges are offset along world up only. arWidth must have at least as many
            // entries as arPos.
            mSplineA.arPos[i] = arPos[i] + vtUp * arWidth[i];
            mSplineB.arPos[i] = arPos[i] - vtUp * arWidth[i];
        }
    }

    public void RefreshMesh()
    {
        _RefreshDualSpline();

        if (mesh == null)
        {
            GetComponent<MeshFilter>().mesh = mesh = new Mesh();
            mesh.name = gameObject.name + "_Mesh";
            mesh.MarkDynamic();
        }

        MeshRenderer rend =GetComponent<MeshRenderer>();
        if (rend)
        {
            rend.receiveShadows = false;
        }

        mesh.Clear();

        // With PointNum 4 and 3 quads per segment: 9 quads, 20 vertices and 54 indices.
        int nQuadTotal = nQuadPerSegment * (mSplineA.PointNum - 1);
        int nVtxNum = nQuadTotal * 2 + 2;
        int nIdxNum = nQuadTotal * 6;

        Vector3[] arVtxPos = new Vector3[nVtxNum];
        Vector2[] arUV = new Vector2[nVtxNum];
        Color[] arVtxColor = new Color[nVtxNum];
        int[] arIdx = new int[nIdxNum];
        // The bound is inclusive because n quads need n+1 vertex pairs.
        for (int iQuad = 0; iQuad <= nQuadTotal; iQuad++)
        {
            // Position in segment units. For example, iQuad 4 with 3 per segment gives 1.333,
            // which is segment 1 at 0.333 for the colour lerp.
            float percent = ((float)iQuad / nQuadPerSegment);
            int iVtx = iQuad * 2;
            arVtxPos[iVtx + 0] = mSplineA.GetPoint(percent);
            arVtxPos[iVtx + 1] = mSplineB.GetPoint(percent);

            float fPercentByV = (float)iQuad / nQuadPerSegment;
            fPercentByV *= fSegmentPerTextureU;
            arUV[iVtx] = new Vector2(fPercentByV, 0);
            arUV[iVtx + 1] = new Vector2(fPercentByV, 1);

            int lerpBgn = Mathf.FloorToInt(percent);
            int lerpEnd = lerpBgn + 1;
            float lerpPercent = percent - lerpBgn;
            Color colorLerp;
            // Past the last colour key, the final colour is held instead of indexing beyond the
            // array.
            if (lerpEnd >= arColor.Length)
            {
                colorLerp = arColor[arColor.Length - 1];
            }
            else
            {
                colorLerp = Color.Lerp(arColor[lerpBgn], arColor[lerpEnd], lerpPercent);
            }
            arVtxColor[iVtx] = colorLerp;
            arVtxColor[iVtx + 1] = colorLerp;
        }
        for (int iQuad = 0; iQuad < nQuadTotal; ++iQuad)
        {
            int iIdx = iQuad * 6;
            int iVtx = iQuad * 2;
            // Each quad is two triangles sharing the edge between vertex 1 and vertex 2.
            arIdx[iIdx + 0] = iVtx;
            arIdx[iIdx + 1] = iVtx + 1;
            arIdx[iIdx + 2] = iVtx + 2;
            arIdx[iIdx + 3] = iVtx + 2;
            arIdx[iIdx + 4] = iVtx + 1;
            arIdx[iIdx + 5] = iVtx + 3;
        }

        // Vertices must be assigned before triangles. After Clear the vertex count is zero, and
        // Unity rejects indices that are out of range.
        mesh.vertices = arVtxPos;
        mesh.uv = arUV;
        mesh.triangles = arIdx;
        mesh.colors = arVtxColor;
    }
}
