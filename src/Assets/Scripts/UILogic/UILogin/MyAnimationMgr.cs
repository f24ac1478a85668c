using System.Collections.Generic;
using UnityEngine;

public class MyAnimationMgr : Singleton<MyAnimationMgr>
{
    private List<MyAnimationBase> lstAllAnimtion = new List<MyAnimationBase>();

    public override bool Initiate()
    {
        this.ClearData();
        this.Ready = true;
        return true;
    }

    public void AddAni(MyAnimationBase ani)
    {
        this.lstAllAnimtion.Add(ani);
    }

    public void RemoveAni(MyAnimationBase ani)
    {
        this.lstAllAnimtion.Remove(ani);
    }

    /// <summary>
    /// Stop(false) keeps entries from removing themselves while the loop runs, and the Unity null
    /// check skips destroyed ones.
    /// </summary>
    public void ClearData()
    {
        for (int i = 0; i < this.lstAllAnimtion.Count; i++)
        {
            MyAnimationBase ani = this.lstAllAnimtion[i];
            if (ani)
            {
                ani.Stop(false);
            }
        }
        this.lstAllAnimtion.Clear();
    }
}
