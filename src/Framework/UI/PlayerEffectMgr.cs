/*
 * Each frame, drives every EfObject under this node with that frame's delta time, marks itself as
 * their manager, and destroys the GameObject of any effect reporting it has ended.
 */
using UnityEngine;

// 挂在角色/界面节点上的特效管理：子节点里的 EfObject 由它统一推进时间（EfObject.EffectUpdate），
// 并把自己设为它们的 mEffMgr（EfObject 据此不再按帧偷跑 ribbon）；播完（IsEnded）的特效销毁。
public class PlayerEffectMgr : MonoBehaviour
{
    void Update()
    {
        float fDeltaTime = Time.deltaTime;
        foreach (EfObject eff in GetComponentsInChildren<EfObject>())
        {
            eff.mEffMgr = this;
            eff.EffectUpdate(fDeltaTime);
            if (eff.IsEnded())
            {
                Destroy(eff.gameObject);
            }
        }
    }
}
