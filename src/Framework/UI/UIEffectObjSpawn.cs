/*
 * Keeps at most one spawned effect, since PlayEffect destroys the current one before adding a new
 * child. Update accumulates the time since that spawn and removes the effect once it has ended.
 */
using UnityEngine;

// 界面上的特效出生点：PlayEffect 把特效预制实例化到本节点下播放，
// 特效上有 EfObject 时播完（IsEnded）销毁，否则 fLifeTime 秒后销毁。
// 序列化字段：goEffect (GameObject) 特效预制，fLifeTime 无 EfObject 时的存活秒数。
public class UIEffectObjSpawn : MonoBehaviour
{
    public GameObject goEffect;
    public float fLifeTime = 1.0f;

    private GameObject m_goCurrent;
    private float m_fElapsed;

    public void PlayEffect()
    {
        if (goEffect == null)
        {
            return;
        }
        if (m_goCurrent != null)
        {
            Destroy(m_goCurrent);
        }
        m_goCurrent = NGUITools.AddChild(gameObject, goEffect);
        m_goCurrent.SetActive(true);
        m_fElapsed = 0f;
    }

    void Update()
    {
        if (m_goCurrent == null)
        {
            return;
        }
        m_fElapsed += Time.deltaTime;
        // An EfObject's IsEnded decides when present, and fLifeTime is ignored then. Without one
        // and with fLifeTime 1.0, the effect is removed on the first frame where the elapsed time
        // reaches 1.0.
        EfObject eff = m_goCurrent.GetComponent<EfObject>();
        bool bEnded = eff != null ? eff.IsEnded() : m_fElapsed >= fLifeTime;
        if (bEnded)
        {
            Destroy(m_goCurrent);
            m_goCurrent = null;
        }
    }
}
