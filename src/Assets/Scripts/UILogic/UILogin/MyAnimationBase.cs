using UnityEngine;

public class MyAnimationBase : MonoBehaviour
{
    protected CfgDef.PlayChipCallBack funCallBack;
    protected bool isShowAnimtion;
    
    /// <summary>
    /// Ends the animation and runs the callback on every call. Pass false when the caller is
    /// iterating the manager's list, so the entry is not removed mid-loop.
    /// </summary>
    public virtual void Stop(bool isRemove = true)
    {
        this.isShowAnimtion = false;
        if (this.funCallBack != null)
        {
            this.funCallBack();
        }
        if (isRemove)
        {
            Singleton<MyAnimationMgr>.Instance.RemoveAni(this);
        }
    }

    /// <summary>
    /// Animates a clone of OverturnSp and leaves the original sprite as it is. The clone goes under
    /// the same parent at scale one and is destroyed when the flip stops.
    /// </summary>
    public static void ShowMyOverturnAni(UISprite OverturnSp, int iValue, float Movetime, bool isAphla = false, CfgDef.PlayChipCallBack Callback = null, float fWaitTimes = 0f)
    {
        UISprite spInstance = UnityEngine.Object.Instantiate<UISprite>(OverturnSp);
        spInstance.gameObject.transform.parent = OverturnSp.gameObject.transform.parent.transform;
        spInstance.gameObject.transform.localPosition = OverturnSp.gameObject.transform.localPosition;
        spInstance.gameObject.transform.localRotation = Quaternion.identity;
        spInstance.gameObject.transform.localScale = Vector3.one;
        spInstance.gameObject.SetActive(true);
        // Reuses a component the clone already carries from the source.
        OverturnAnimtion o = spInstance.gameObject.GetComponent<OverturnAnimtion>();
        if (o == null)
        {
            o = spInstance.gameObject.AddComponent<OverturnAnimtion>();
        }
        o.enabled = true;
        o.ShowAnimtion(spInstance, iValue, Movetime, isAphla, Callback, fWaitTimes);
        Singleton<MyAnimationMgr>.Instance.AddAni(o);
    }

    /// <summary>
    /// Builds three clones of FlopSp1 at its position. Only the third is forced active; the first
    /// two keep the active state copied from FlopSp1.
    /// </summary>
    public static void ShowMyFlopAni(UISprite FlopSp1, int iValue1, int iValue2, int iValue3, float fTime, Vector3 Vsp2, Vector3 Vsp3, CfgDef.PlayChipCallBack Callback = null, bool isAplha = false, float fWaitTimes = 0f)
    {
        UISprite spInstance1 = UnityEngine.Object.Instantiate<UISprite>(FlopSp1);
        spInstance1.gameObject.transform.parent = FlopSp1.gameObject.transform.parent.transform;
        spInstance1.gameObject.transform.localPosition = FlopSp1.gameObject.transform.localPosition;
        spInstance1.gameObject.transform.localRotation = Quaternion.identity;
        spInstance1.gameObject.transform.localScale = Vector3.one;
        UISprite spInstance2 = UnityEngine.Object.Instantiate<UISprite>(FlopSp1);
        spInstance2.gameObject.transform.parent = FlopSp1.gameObject.transform.parent.transform;
        spInstance2.gameObject.transform.localPosition = FlopSp1.gameObject.transform.localPosition;
        spInstance2.gameObject.transform.localRotation = Quaternion.identity;
        spInstance2.gameObject.transform.localScale = Vector3.one;
        UISprite spInstance3 = UnityEngine.Object.Instantiate<UISprite>(FlopSp1);
        spInstance3.gameObject.transform.parent = FlopSp1.gameObject.transform.parent.transform;
        spInstance3.gameObject.transform.localPosition = FlopSp1.gameObject.transform.localPosition;
        spInstance3.gameObject.transform.localRotation = Quaternion.identity;
        spInstance3.gameObject.transform.localScale = Vector3.one;
        spInstance3.gameObject.SetActive(true);
        spInstance1.color = Color.white;
        spInstance2.color = Color.white;
        spInstance3.color = Color.white;
        if (isAplha)
        {
            spInstance1.alpha = TagDef.fCheckApha;
            spInstance2.alpha = TagDef.fCheckApha;
            spInstance3.alpha = TagDef.fCheckApha;
        }
        // The FlopAnimation lives on its own new root object, not on any of the clones.
        GameObject gameObject = new GameObject
        {
            name = "ani_flop"
        };
        gameObject.SetActive(true);
        FlopAnimation o = gameObject.gameObject.GetComponent<FlopAnimation>();
        if (o == null)
        {
            o = gameObject.gameObject.AddComponent<FlopAnimation>();
        }
        o.enabled = true;
        o.ShowAnimtion(spInstance1, spInstance2, spInstance3, Vsp2, Vsp3, fTime, iValue1, iValue2, iValue3, Callback, fWaitTimes);
        Singleton<MyAnimationMgr>.Instance.AddAni(o);
    }
}
