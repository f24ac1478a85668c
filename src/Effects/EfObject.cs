using UnityEngine;


[AddComponentMenu("GameEffects/EfObject")]

public class EfObject : MonoBehaviour
{
    public float fLifeSpan = 1.0f;
    public bool bInteruptByHit = true;
    public bool bDeactivateMeshByAlpha = true;

    private float fTimeEllaps = 0;
    public PlayerEffectMgr mEffMgr;
    public EfRibbonDyn  mRibbon;
    public EfRibbonPreGen[] arRibbonPG;
    public Animation[] arChildAnimation;

	/// <summary>
	/// 锁定转动
	/// </summary>
    public bool bLockRotation = false;
    
	/// <summary>
	/// 位置
	/// </summary>
    public bool bLockPosition = false;
    
	/// <summary>
	/// 锁定高度
	/// </summary>
    public bool bLockHeight = false;

    public bool bKeepDirTran= false;
    

	/// <summary>
	/// 特效跟随相应的变换
	/// </summary>
    public Transform trFollow;
    
	/// <summary>
	/// 特效tag
	/// </summary>
    public string sEffTag;

    private Vector3 vOriLocalPos;
    private Vector3 vStartGlobalPos;
    
	/// <summary>
	/// 粒子系统
	/// </summary>
    private ParticleSystem[] arPS;

	void Awake()
    {
        mRibbon = GetComponent<EfRibbonDyn>();
        arRibbonPG = GetComponentsInChildren<EfRibbonPreGen>();
        arChildAnimation = GetComponentsInChildren<Animation>();
        arPS = GetComponentsInChildren<ParticleSystem>();
    }

    void Start()
    {
        vOriLocalPos = transform.localPosition;
        // Ensures the alpha-driven visibility component is present. The local variable is not used
        // afterwards.
        if( bDeactivateMeshByAlpha )
        {
            EfAutoEnableFromAlpha mComp = GetComponent<EfAutoEnableFromAlpha>();
            if(mComp == null)
            {
                mComp = gameObject.AddComponent <EfAutoEnableFromAlpha>();
            }
        }
        EffectStart();
    }

    /// <summary>
    /// 在激活的时候
    /// </summary>
    void OnEnable()
    {   
        if (bLockPosition && trFollow != null && bKeepDirTran)
        {
            // OnEnable runs before Start, and Start overwrites this on the first enable. It only
            // matters on later re-enables, where EffectStart passes it to TransformPoint.
            vOriLocalPos = trFollow.parent.position;
        }
    }

    public void EffectStart()
    {
        //Parent被Camera拉回后，特效Mesh才真正生成，此时去采样Parent的位置初始化
        Transform trParent = transform.parent;
        if (trParent)
        {
            // Converts the parent-relative start into a world position for bLockPosition and
            // bLockHeight. With no parent, the previous value, initially zero, is kept.
            vStartGlobalPos = trParent.TransformPoint(vOriLocalPos);
        }

        fTimeEllaps = 0;
        if (mRibbon)
        {
            mRibbon.RestartRibbon(mEffMgr);
        }
        if (arRibbonPG != null)
        {
            foreach (EfRibbonPreGen ribbon in arRibbonPG)
            {
                ribbon.RestartRibbon(mEffMgr);
            }
        }
        if (arPS != null)
        {
            foreach (ParticleSystem ps in arPS)
            {
                // Children are not cascaded because arPS already holds every particle system in
                // the hierarchy.
                ps.Play(false);
            }
        }
        foreach (Animation anim in arChildAnimation)
        {
            // Animations are rewound and frozen at speed 0. From here on, EffectUpdate advances
            // them by hand through state.time.
            anim.Rewind();
            foreach (AnimationState state in anim)
            {
                if (state.enabled)
                {
                    state.speed = 0.0f;
                }
            }
        }
    }

    public void EffectUpdate(float fDeltaTime)
    {
        fTimeEllaps += fDeltaTime;
        foreach (Animation anim in arChildAnimation)
        {
            foreach (AnimationState state in anim)
            {
                if (state.enabled)
                {
                    state.time += fDeltaTime;
                }
            }
        }
        // Particle speed follows the effect clock relative to real frame time. For example, 0.008
        // / 0.016 gives 0.5. The floor of 0.01 keeps the systems from stopping completely.
        float fPSSpeed = fDeltaTime / Time.deltaTime;
        fPSSpeed = Mathf.Max(fPSSpeed, 0.01f);
        if (arPS != null)
        {
            foreach (ParticleSystem ps in arPS)
            {
                ps.playbackSpeed = fPSSpeed;
            }
        }
    }

    void LateUpdate()
    {
        _LateUpdate();
    }

    void _LateUpdate()
    {
        float fDeltaFrame = Time.deltaTime;
        if (mEffMgr != null)
        {
            // With a manager, the large value makes the ribbon threshold below always pass, and
            // pre-generated ribbons receive 9999 as their delta.
            fDeltaFrame = 9999.0f;
        }
        //Ribbon对Update精度比较敏感，当偷帧严重的时候，会导致移动拖拽
        //Ribbon Update掉帧
        if (mRibbon != null && fDeltaFrame > 0.5f / Application.targetFrameRate)
        {
            // Skipped when the frame delta is under half a target frame, for example 0.0167 s at
            // 30 fps. A target of -1 makes the threshold negative, so the check always passes.
            mRibbon.UpdateRibbon();
        }
        if (arRibbonPG != null)
        {
            foreach (EfRibbonPreGen ribbon in arRibbonPG)
            {
                ribbon.UpdateRibbon(fDeltaFrame);
            }
        }

        //Rotation
        if (bLockRotation)
        {
            transform.rotation = Quaternion.identity;
        }
        else
        {
            if (trFollow && !bKeepDirTran)
            {
                transform.rotation = trFollow.rotation;
            }
        }

        //Position
        if (bLockPosition)
        {
            // Pinned to the world position sampled in EffectStart.
            transform.position = vStartGlobalPos;
        }
        else
        {
            if (trFollow)
            {
                if (bLockHeight)
                {
                    Vector3 posWanted = trFollow.position;
                    // Follows horizontally but keeps the start height.
                    posWanted.y = vStartGlobalPos.y;
                    transform.position = posWanted;
                }
                else
                {
                    transform.position = trFollow.position;
                }
            }
        }
    }

    public bool IsEnded()
    {
        // The comparison is strict, so a lifespan of 0 ends after the first positive update.
        return (fTimeEllaps > fLifeSpan);
    }
}
