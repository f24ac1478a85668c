using System;
using UnityEngine;

/// <summary>
/// Flips a card sprite about Y from its back to its face, swapping the sprite when the card is
/// edge-on, then destroys it.
/// </summary>
public class OverturnAnimtion : MyAnimationBase
{
    private int iPokerValue;
    private int iTotalTimes;
    private float fTime;
    private float fMustEndTime;
    private float fOvertunSpeed;
    private UISprite spOverturn;
    private bool isSecndProcess;
    private float fWaitTime;

    private void Update()
    {
        if (this.isShowAnimtion)
        {
            if (this.spOverturn == null)
            {
                return;
            }
            if (this.fTime >= this.fMustEndTime)
            {
                this.Stop(true);
            }
            else
            {
                this.fTime += Time.deltaTime;
                if ((this.fWaitTime == 0f) || (this.fTime >= this.fWaitTime))
                {
                    if (!this.isSecndProcess)
                    {
                        // First half: turns down to 90 degrees, clamping so the face sprite is
                        // swapped exactly when the card is edge-on.
                        float num = this.spOverturn.transform.localEulerAngles.y - this.fOvertunSpeed;
                        if (num <= 90f)
                        {
                            num = 90f;
                            this.spOverturn.spriteName = CardUtility.GetImageById(this.iPokerValue);
                            this.isSecndProcess = true;
                        }
                        this.spOverturn.transform.localEulerAngles = new Vector3(0f, num, 0f);
                    }
                    else
                    {
                        // Second half: turns on to 0 degrees, clamps there, then stops.
                        float num2 = this.spOverturn.transform.localEulerAngles.y - this.fOvertunSpeed;
                        if (num2 <= 0f)
                        {
                            num2 = 0f;
                            this.spOverturn.transform.localEulerAngles = new Vector3(0f, num2, 0f);
                            this.Stop(true);
                        }
                        else
                        {
                            this.spOverturn.transform.localEulerAngles = new Vector3(0f, num2, 0f);
                        }
                    }
                }
            }
        }
    }

    public void ShowAnimtion(UISprite OverturnSp, int iValue, float Movetime, bool isAphla, CfgDef.PlayChipCallBack Callback, float fWaitTimes)
    {
        // Hard stop one second after the wait plus Movetime.
        this.fMustEndTime = (Movetime + fWaitTimes) + 1f;
        // The truncated step count sets degrees per frame: Movetime 0.5 at a target rate of 60
        // gives 30 steps of 6 degrees each.
        this.iTotalTimes = (int)(Movetime * Application.targetFrameRate);
        this.fOvertunSpeed = 180f / ((float)this.iTotalTimes);
        this.fTime = 0f;
        this.spOverturn = OverturnSp;
        this.iPokerValue = iValue;
        // Starts on the back side with a back sprite chosen by table style; basic and any unlisted
        // style use poker_none.
        this.spOverturn.transform.localEulerAngles = new Vector3(0f, 179f, 0f);
        string picStr = "poker_none";
        if (Singleton<TableStyleMgr>.Instance.eumCurTableStyle == CfgDef.eumTableStyle.basicStyle)
        {
            picStr = "poker_none";
        }
        else if (Singleton<TableStyleMgr>.Instance.eumCurTableStyle == CfgDef.eumTableStyle.greenStyle)
        {
            picStr = "poker_none_Color";
        }
        this.spOverturn.spriteName = picStr;
        if (!this.spOverturn.gameObject.activeInHierarchy)
        {
            this.spOverturn.gameObject.SetActive(true);
        }
        if (OverturnSp)
        {
            if (isAphla)
            {
                OverturnSp.alpha = TagDef.fCheckApha;
            }
            else
            {
                OverturnSp.alpha = 1f;
            }
        }
        this.funCallBack = Callback;
        this.isSecndProcess = false;
        this.fWaitTime = fWaitTimes;
        this.isShowAnimtion = true;
    }

    /// <summary>
    /// Destroys the flipped sprite's object and this object after the callback has run.
    /// </summary>
    public override void Stop(bool isRemove = true)
    {
        base.Stop(isRemove);
        if (this.spOverturn)
        {
            this.spOverturn.gameObject.SetActive(false);
            UnityEngine.Object.Destroy(this.spOverturn.gameObject);
        }
        if (base.gameObject)
        {
            UnityEngine.Object.Destroy(base.gameObject);
        }
    }
}
