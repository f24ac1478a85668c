using System;
using UnityEngine;

/// <summary>
/// Moves a GameObject toward a local-space target, optionally spinning, fading and trailing it,
/// then destroys it and this component's own object.
/// </summary>
public class MoveAnimation : MyAnimationBase
{
    private bool bRotate;
    private bool bFade;
    private bool bGhosting;
    private bool bMove = true;
    private Vector3 vEnd;
    private GameObject goMove;
    private UISprite spMove;
    private CfgDef.EnmSoundType Esoundtype;
    private float fTime;
    private float fWaitTimes;
    private float fEndTime;
    private UISprite[] arrFadeSp = new UISprite[0];
    private UISprite[] arrSp = new UISprite[0];
    private float fMoveSpeed;
    private float fFadeSpeed;
    private float fRotateSpeed = 8f;
    private int iDoTimes;
    private int iTotalTimes;

    public void ShowAnimtion(GameObject MoveObj, Vector3 end, float Movetime, CfgDef.PlayChipCallBack Callback = null, bool isRotate = false, bool isFade = false, bool isGhosting = false, float fwaittime = 0f, CfgDef.EnmSoundType soundtype = CfgDef.EnmSoundType.NONE)
    {
        this.bRotate = isRotate;
        this.bFade = isFade;
        this.bGhosting = isGhosting;
        this.goMove = MoveObj;
        this.vEnd = end;
        // Hard stop: the run ends after Movetime plus the wait plus one extra second, even if the
        // target was not reached.
        this.fEndTime = Movetime + fwaittime + 1f;
        // Steps are counted per frame, not per elapsed second. Movetime 0.5 at a target rate of 60
        // gives 30 steps, so a distance of 300 moves 10 units each frame. On slower frames the
        // move takes longer, up to the fEndTime limit.
        this.iTotalTimes = Mathf.CeilToInt(Movetime * Application.targetFrameRate);
        this.fTime = 0f;
        this.fWaitTimes = fwaittime;
        this.Esoundtype = soundtype;
        this.funCallBack = Callback;
        float fOffset = Vector3.Distance(MoveObj.transform.localPosition, end);
        this.fMoveSpeed = fOffset / ((float)this.iTotalTimes);
        // Alpha falls by fFadeSpeed per step, at half that rate while it is above 0.5.
        this.fFadeSpeed = 1f / ((float)this.iTotalTimes);
        // A sprite on the object itself is faded alone. Only when it has none are all child
        // sprites, inactive ones included, faded together.
        this.spMove = MoveObj.GetComponent<UISprite>();
        if (this.spMove != null)
        {
            this.spMove.alpha = 1f;
        }
        else
        {
            this.arrFadeSp = MoveObj.GetComponentsInChildren<UISprite>(true);
            if ((this.arrFadeSp != null) && (this.arrFadeSp.Length > 0))
            {
                foreach (UISprite sp in this.arrFadeSp)
                {
                    if (sp)
                    {
                        sp.alpha = 1f;
                    }
                }
            }
        }
        // Trailing copies need a sprite on the moved object itself. The copies draw behind it at
        // depth -1 to -6 and start fainter, with alpha 0.9 down to 0.4.
        if (this.bGhosting && (this.spMove != null))
        {
            this.arrSp = new UISprite[6];
            for (int i = 0; i < 6; i++)
            {
                GameObject obj = UnityEngine.Object.Instantiate<GameObject>(MoveObj);
                obj.transform.parent = MoveObj.transform.parent.transform;
                obj.transform.localPosition = MoveObj.transform.localPosition;
                obj.transform.localRotation = Quaternion.identity;
                obj.transform.localScale = MoveObj.transform.localScale;
                UISprite spInstance = obj.GetComponent<UISprite>();
                // A cloned MoveAnimation must not run its own Update on the copy.
                MoveAnimation ma = obj.GetComponent<MoveAnimation>();
                if (ma != null)
                {
                    ma.enabled = false;
                }
                spInstance.depth = this.spMove.depth - i - 1;
                spInstance.alpha = 1f - (0.1f * (i + 1));
                this.arrSp[i] = spInstance;
            }
        }
        this.iDoTimes = 0;
        this.isShowAnimtion = true;
    }

    private void Update()
    {
        if (this.isShowAnimtion)
        {
            if (this.goMove == null)
            {
                return;
            }
            // MoveTowards lands exactly on the target, so exact equality works as the arrival
            // check.
            if (this.goMove.transform.localPosition == this.vEnd)
            {
                this.Stop(true);
            }
            else
            {
                if (this.fTime >= this.fEndTime)
                {
                    this.Stop(true);
                }
                else
                {
                    this.fTime += Time.deltaTime;
                    // Nothing moves until the wait has elapsed; a zero wait skips the check.
                    if ((this.fWaitTimes == 0f) || (this.fTime >= this.fWaitTimes))
                    {
                        this.iDoTimes++;
                        // The sound plays once, on the first active step, and is then cleared.
                        // Only DEAL has a clip; other types are just cleared.
                        CfgDef.EnmSoundType esoundtype = this.Esoundtype;
                        if (esoundtype != CfgDef.EnmSoundType.NONE)
                        {
                            if (esoundtype == CfgDef.EnmSoundType.DEAL)
                            {
                                PubAudioPlayer.SoundPlay("dealhand", PubAudioPlayer.ePubAudioType.pub);
                            }
                            this.Esoundtype = CfgDef.EnmSoundType.NONE;
                        }
                        if (this.bMove)
                        {
                            this.goMove.transform.localPosition = Vector3.MoveTowards(this.goMove.transform.localPosition, this.vEnd, this.fMoveSpeed);
                        }
                        if (this.bRotate)
                        {
                            this.goMove.transform.Rotate(0f, 0f, this.fRotateSpeed);
                        }
                        if (this.bFade)
                        {
                            if (this.spMove != null)
                            {
                                float a = this.fFadeSpeed;
                                if (this.spMove.alpha > 0.5f)
                                {
                                    this.spMove.alpha -= a / 2f;
                                }
                                else
                                {
                                    this.spMove.alpha -= a;
                                }
                            }
                            else if ((this.arrFadeSp != null) && (this.arrFadeSp.Length > 0))
                            {
                                float fAlpha = this.fFadeSpeed;
                                // All child sprites switch fade rate together, judged by the first
                                // sprite's alpha.
                                if ((this.arrFadeSp[0] != null) && (this.arrFadeSp[0].alpha > 0.5f))
                                {
                                    for (int j = 0; j < this.arrFadeSp.Length; j++)
                                    {
                                        if (this.arrFadeSp[j] != null)
                                        {
                                            this.arrFadeSp[j].alpha -= fAlpha / 2f;
                                        }
                                    }
                                }
                                else
                                {
                                    for (int i = 0; i < this.arrFadeSp.Length; i++)
                                    {
                                        if (this.arrFadeSp[i] != null)
                                        {
                                            this.arrFadeSp[i].alpha -= fAlpha;
                                        }
                                    }
                                }
                            }
                        }
                        // Copy i starts on step i+1, so it trails the object by i steps; copy 0
                        // moves in step with it.
                        if (this.bGhosting && ((this.arrSp != null) && (this.arrSp.Length == 6)))
                        {
                            if (this.iDoTimes >= 1)
                            {
                                this.arrSp[0].gameObject.transform.localPosition = Vector3.MoveTowards(this.arrSp[0].gameObject.transform.localPosition, this.vEnd, this.fMoveSpeed);
                            }
                            if (this.iDoTimes >= 2)
                            {
                                this.arrSp[1].gameObject.transform.localPosition = Vector3.MoveTowards(this.arrSp[1].gameObject.transform.localPosition, this.vEnd, this.fMoveSpeed);
                            }
                            if (this.iDoTimes >= 3)
                            {
                                this.arrSp[2].gameObject.transform.localPosition = Vector3.MoveTowards(this.arrSp[2].gameObject.transform.localPosition, this.vEnd, this.fMoveSpeed);
                            }
                            if (this.iDoTimes >= 4)
                            {
                                this.arrSp[3].gameObject.transform.localPosition = Vector3.MoveTowards(this.arrSp[3].gameObject.transform.localPosition, this.vEnd, this.fMoveSpeed);
                            }
                            if (this.iDoTimes >= 5)
                            {
                                this.arrSp[4].gameObject.transform.localPosition = Vector3.MoveTowards(this.arrSp[4].gameObject.transform.localPosition, this.vEnd, this.fMoveSpeed);
                            }
                            if (this.iDoTimes >= 6)
                            {
                                this.arrSp[5].gameObject.transform.localPosition = Vector3.MoveTowards(this.arrSp[5].gameObject.transform.localPosition, this.vEnd, this.fMoveSpeed);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Order matters here. The copies are removed first, then the base runs the callback and
    /// unregisters while goMove still exists, and only then are goMove and this object destroyed.
    /// </summary>
    public override void Stop(bool isRemove = true)
    {
        if (this.arrSp.Length > 0)
        {
            for (int i = 0; i < this.arrSp.Length; i++)
            {
                if ((this.arrSp[i] != null) && (this.arrSp[i].gameObject != null))
                {
                    // Destroy is deferred to the end of the frame, so deactivating first hides the
                    // object at once.
                    this.arrSp[i].gameObject.SetActive(false);
                    UnityEngine.Object.Destroy(this.arrSp[i].gameObject);
                }
            }
        }
        base.Stop(isRemove);
        if (this.goMove)
        {
            this.goMove.SetActive(false);
            UnityEngine.Object.Destroy(this.goMove);
        }
        if (base.gameObject)
        {
            UnityEngine.Object.Destroy(base.gameObject);
        }
    }
}
