using UnityEngine;

[AddComponentMenu("GameEffects/RibbonDyn")]
[RequireComponent(typeof(EfObject))]
public class EfRibbonDyn : MonoBehaviour
{
    GameObject goMesh;
    MeshFilter meshf;

    SplineDyn mSplineA;
    SplineDyn mSplineB;

    Transform PullerA;
    Transform PullerB;
    public string PullerATag;
    public string PullerBTag;

    public int MaxSegmentCount = 4;
    public int QuadPerSegment = 3;
    public float LifeSpan = 0.5f;
    public Material RibbonMtrl;
    public AnimationCurve cvLengthByTime = new AnimationCurve(
        new Keyframe(0, 1),
        new Keyframe(1, 0));

    bool bValidRibbon = false;
    float fTimeFromStart = 0;

    Vector3[] arVtxPos;
    Vector2[] arUV;
    Color[] arVtxColor;
    int[] arIdx;

	// Use this for initialization
	void Awake ()
    {
        _CreateMeshObj();
    }

    public void RestartRibbon(PlayerEffectMgr owner)
    {
        
    }

    public void UpdateRibbon()
    {
        if (!bValidRibbon)
        {
            return;
        }

        fTimeFromStart += Time.deltaTime;

        _RefreshDualSpline();

        RefreshMesh();
    }

    void OnDestroy()
    {
        _DestroyMeshObj();
    }


    void _CreateMeshObj()
    {
        goMesh = new GameObject("RibbonMesh");
        goMesh.AddComponent<MeshFilter>();
        goMesh.AddComponent<MeshRenderer>();
        Transform ts = goMesh.transform;
        // A root object at the world origin with identity rotation and unit scale. Puller world
        // positions can therefore be used directly as vertex positions.
        ts.position = Vector3.zero;
        ts.rotation = Quaternion.identity;
        ts.localScale = Vector3.one;

        meshf = ts.GetComponent<MeshFilter>();
        Mesh mesh = new Mesh();
        // DontSave keeps this runtime mesh out of scene saving.
        mesh.hideFlags = HideFlags.DontSave;
        mesh.MarkDynamic();
        meshf.mesh = mesh;

        MeshRenderer rend = meshf.GetComponent<MeshRenderer>();
        if (rend)
        {
            rend.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
            rend.receiveShadows = false;
            rend.material = RibbonMtrl;
        }
    }

    void _DestroyMeshObj()
    {
        if (goMesh != null)
        {
            // The mesh object is not parented to this one, so it has to be destroyed explicitly
            // here.
            GameObject.Destroy(goMesh);
        }
        goMesh = null;
    }

    void _ClampAnimCurve()
    {
        AnimationCurve curve = cvLengthByTime;

        if (curve == null)
        {
            return;
        }
    }

    void _CreateDualSpline()
    {
        if (mSplineA == null)
        {
            mSplineA = new SplineDyn();
        }
        if (mSplineB == null)
        {
            mSplineB = new SplineDyn();
        }

        // N segments need N+1 points. For example, 4 segments give 5 points.
        mSplineA.SetPointNumMax(MaxSegmentCount + 1);
        mSplineB.SetPointNumMax(MaxSegmentCount + 1);
    }

    void _RefreshDualSpline()
    {
        // The newest puller positions go to the front, so index 0 is the head of the trail.
        mSplineA.PushFront(PullerA.position);
        mSplineB.PushFront(PullerB.position);
    }

    public void RefreshMesh()
    {
        if (!bValidRibbon)
        {
            return;
        }

        Mesh mesh = meshf.mesh;
        mesh.Clear();

        // Once the lifespan is over, the mesh stays cleared and nothing is drawn.
        if (fTimeFromStart > LifeSpan)
        {
            return;
        }
        // The curve maps normalised age to the visible fraction of the trail. Capping it at 0.99
        // keeps it below the full length.
        float fPercent = cvLengthByTime.Evaluate(fTimeFromStart / LifeSpan);
        fPercent = Mathf.Min(0.99f, fPercent);

        int nQuadTotal = QuadPerSegment * (mSplineA.PointNum - 1);
        // With PointNum 5 and 3 quads per segment there are 12 quads. At fPercent 0.5, 6 of them
        // are drawn.
        nQuadTotal = Mathf.CeilToInt(fPercent * nQuadTotal);
        for (int iQuad = 0; iQuad <= nQuadTotal; iQuad++)
        {
            float percent = ((float)iQuad / QuadPerSegment);
            int iVtx = iQuad * 2;
            arVtxPos[iVtx + 0] = mSplineA.GetPoint(percent);
            arVtxPos[iVtx + 1] = mSplineB.GetPoint(percent);

            // V runs from 0 to 1 over the visible part only, so the texture stretches as the trail
            // shortens.
            float fPercentByV = (float)iQuad / nQuadTotal;
            arUV[iVtx] = new Vector2(fPercentByV, 0);
            arUV[iVtx + 1] = new Vector2(fPercentByV, 1);

            Color colorLerp = new Color(1, 1, 1, 1);
            arVtxColor[iVtx] = colorLerp;
            arVtxColor[iVtx + 1] = colorLerp;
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
        // Unused tail indices are zeroed into degenerate triangles, so the index array keeps its
        // full length.
        for (int i = nQuadTotal * 6; i < arIdx.Length; ++i)
        {
            arIdx[i] = 0;
        }

        mesh.vertices = arVtxPos;
        mesh.uv = arUV;
        mesh.triangles = arIdx;
        mesh.colors = arVtxColor;
    }

    public bool IsEnded()
    {
        // Uses the same strict comparison as RefreshMesh, so both agree on when the ribbon is
        // finished.
        return (fTimeFromStart > LifeSpan);
    }
}
