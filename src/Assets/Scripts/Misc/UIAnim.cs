using CfgDef;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Defines the <see cref="UIAnim" />
/// </summary>
public class UIAnim : MonoBehaviour
{
    /// <summary>
    /// Defines the _instance
    /// </summary>
    private static UIAnim _instance = null;

    /// <summary>
    /// The Awake
    /// </summary>

    // Use this for initialization
    void Awake()
    {
        // The last instance to wake becomes the shared one and survives scene loads.
        _instance = this;
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// The OnDestroy
    /// </summary>
    private void OnDestroy()
    {
        // Clear the shared reference only if it still points here, so destroying a duplicate
        // leaves the live one in place.
        if (this == _instance)
        {
            _instance = null;
        }
    }

    /// <summary>
    /// Defines the isMoveing
    /// </summary>
    public bool isMoveing = false;

    /// <summary>
    /// The PlayChipMove
    /// </summary>
    /// <param name="MoveObj">The MoveObj<see cref="GameObject"/></param>
    /// <param name="baseObj">The baseObj<see cref="GameObject"/></param>
    /// <param name="end">The end<see cref="Vector3"/></param>
    /// <param name="Callback">The Callback<see cref="PlayChipCallBack"/></param>
    /// <param name="time">The time<see cref="float"/></param>
    /// <param name="isRotate">The isRotate<see cref="bool"/></param>
    /// <param name="isFade">The isFade<see cref="bool"/></param>
    /// <param name="isghosting">The isghosting<see cref="bool"/></param>
    /// <param name="fwaittime">The fwaittime<see cref="float"/></param>
    /// <param name="isMoveBack">The isMoveBack<see cref="bool"/></param>
    /// <param name="soundtype">The soundtype<see cref="EnmSoundType"/></param>
    public static void PlayChipMove(GameObject MoveObj, GameObject baseObj, Vector3 end, PlayChipCallBack Callback, float time = 0.5f, bool isRotate = false, bool isFade = false, bool isghosting = false, float fwaittime = 0f, bool isMoveBack = false, EnmSoundType soundtype = EnmSoundType.NONE)
    {
        // The MoveAnimation component is reused if present and re-enabled, because it may have
        // been disabled after an earlier move.
        MoveAnimation cm = MoveObj.GetComponent<MoveAnimation>();
        if (cm == null)
            cm = MoveObj.AddComponent<MoveAnimation>();
        cm.enabled = true;
        cm.ShowAnimtion(MoveObj, end, time, Callback, isRotate, isFade, isghosting, fwaittime, soundtype);

        MyAnimationMgr.Instance.AddAni(cm);
    }
    /// <summary>
    /// The ChipMove
    /// </summary>
    /// <param name="MoveObj">The MoveObj<see cref="GameObject"/></param>
    /// <param name="baseObj">The baseObj<see cref="GameObject"/></param>
    /// <param name="end">The end<see cref="Vector3"/></param>
    /// <param name="Callback">The Callback<see cref="PlayChipCallBack"/></param>
    /// <param name="time">The time<see cref="float"/></param>
    /// <param name="isRotate">The isRotate<see cref="bool"/></param>
    /// <param name="isFade">The isFade<see cref="bool"/></param>
    /// <param name="isghosting">The isghosting<see cref="bool"/></param>
    /// <param name="fwaittime">The fwaittime<see cref="float"/></param>
    /// <param name="isMoveBack">The isMoveBack<see cref="bool"/></param>
    /// <param name="soundtype">The soundtype<see cref="EnmSoundType"/></param>
    private void ChipMove(GameObject MoveObj, GameObject baseObj, Vector3 end, PlayChipCallBack Callback, float time = 0.5f, bool isRotate = false, bool isFade = false, bool isghosting = false, float fwaittime = 0f, bool isMoveBack = false, EnmSoundType soundtype = EnmSoundType.NONE)
    {
        // One flag is shared by every ObjMove running on this instance. StopAnim clears it and
        // ends all of their loops at once.
        isMoveing = true;
        //处理意外
        float fAniEndTime = Time.realtimeSinceStartup + time + fwaittime + 0.5f;
        StartCoroutine(ObjMove(fAniEndTime, MoveObj, baseObj, end, Callback, time, isRotate, isFade, isghosting, fwaittime, isMoveBack, soundtype));
    }
    /// <summary>
    /// The StopAnim
    /// </summary>
    public static void StopAnim()
    {
        if (_instance == null)
        {
            return;
        }
        _instance.isMoveing = false;
    }
    /// <summary>
    /// The isMovePlayEd
    /// </summary>
    /// <returns>The <see cref="bool"/></returns>
    public static bool isMovePlayEd()
    {
        if (_instance == null)
        {
            return false;
        }
        return _instance.isMoveing;
    }

    /// <summary>
    /// The ObjMove
    /// </summary>
    /// <param name="fAniEndTime">The fAniEndTime<see cref="float"/></param>
    /// <param name="MoveObj">The MoveObj<see cref="GameObject"/></param>
    /// <param name="baseObj">The baseObj<see cref="GameObject"/></param>
    /// <param name="end">The end<see cref="Vector3"/></param>
    /// <param name="Callback">The Callback<see cref="PlayChipCallBack"/></param>
    /// <param name="time">The time<see cref="float"/></param>
    /// <param name="isRotate">The isRotate<see cref="bool"/></param>
    /// <param name="isFade">The isFade<see cref="bool"/></param>
    /// <param name="isghosting">The isghosting<see cref="bool"/></param>
    /// <param name="fwaittime">The fwaittime<see cref="float"/></param>
    /// <param name="isMoveBack">The isMoveBack<see cref="bool"/></param>
    /// <param name="soundtype">The soundtype<see cref="EnmSoundType"/></param>
    /// <returns>The <see cref="IEnumerator"/></returns>
    IEnumerator ObjMove(float fAniEndTime, GameObject MoveObj, GameObject baseObj, Vector3 end, PlayChipCallBack Callback, float time, bool isRotate, bool isFade, bool isghosting, float fwaittime, bool isMoveBack, EnmSoundType soundtype)
    {
        // The delay applies only while animations are being shown; otherwise the move starts at
        // once.
        if (fwaittime != 0 && RoomMgr.Instance.isShowAnition)
        {
            yield return new WaitForSeconds(fwaittime);
        }
        switch (soundtype)
        {
            case EnmSoundType.NONE:
                break;
            case EnmSoundType.DEAL:
                PubAudioPlayer.SoundPlay("dealhand", PubAudioPlayer.ePubAudioType.pub);
                break;
            default:
                break;
        }

        // MoveObj may have been destroyed during the wait; Unity's null test also catches
        // destroyed objects. The sound above has already played by this point.
        if (MoveObj == null){
            yield break;
        }

        // Empty arrays rather than null, so later Length checks need no null test.
        UISprite[] arrsp = new UISprite[0];
        UISprite sptemp = MoveObj.GetComponent<UISprite>();
        UISprite[] arrSpChild = new UISprite[0];

        if (sptemp != null)
        {
            sptemp.alpha = 1.0f;
        }
        else
        {
            // Without a sprite on the root, all child sprites (inactive ones too) are gathered so
            // the fade can act on them.
            arrSpChild = MoveObj.GetComponentsInChildren<UISprite>(true);
        }

        // Ghost images are only made when MoveObj itself has a UISprite. Otherwise arrsp stays
        // empty and the Length check below skips all ghost updates.
        if (isghosting && sptemp != null)
        {
            //残留图片6张
            arrsp = new UISprite[6];
            // Clones sit under baseObj's parent, one depth step lower each, so they draw behind
            // the original. Their alpha goes 0.9, 0.8 … 0.4.
            for (int scount = 0; scount < 6; scount++)
            {
                GameObject MoveObjClone = Instantiate(MoveObj);
                MoveObjClone.transform.parent = baseObj.transform.parent.transform;
                MoveObjClone.transform.localPosition = MoveObj.transform.localPosition;
                MoveObjClone.transform.localRotation = Quaternion.identity;
                MoveObjClone.transform.localScale = MoveObj.transform.localScale;
                UISprite spMoveClone = MoveObjClone.GetComponent<UISprite>();
                spMoveClone.depth = sptemp.depth - scount - 1;

                //透明度递减
                spMoveClone.alpha = 1f - (0.1f) * (scount + 1);
                arrsp[scount] = spMoveClone;
            }
        }

        float tDistance = Vector3.Distance(MoveObj.transform.localPosition, end);
        // Distance per step, assuming a positive Application.targetFrameRate. For 300 units, time
        // 0.5 and 30 fps this is 300 / 0.5 / 30 = 20 units, so about 15 steps.
        float MoveSpeed = tDistance / time / Application.targetFrameRate;
        float FadeSpeed = 1 / time / Application.targetFrameRate;

        float MoveSpeed1 = 0;
        float MoveSpeed2 = 0;
        float MoveSpeed3 = 0;
        float MoveSpeed4 = 0;
        float MoveSpeed5 = 0;
        float MoveSpeed6 = 0;

        float fDtime = (1.0f / Application.targetFrameRate);

        if (isghosting)
        {
            // Clone k only starts moving k steps after the original (see the i >= k gates), so it
            // gets time minus k frame intervals to cover the same distance. At 30 fps and time
            // 0.5, clone 1 covers the distance in about 0.467 s. time must exceed six frame
            // intervals (0.2 s at 30 fps), or these divisors reach zero or go negative.
            MoveSpeed1 = tDistance / (time - fDtime) / Application.targetFrameRate;
            MoveSpeed2 = tDistance / (time - 2 * fDtime) / Application.targetFrameRate;
            MoveSpeed3 = tDistance / (time - 3 * fDtime) / Application.targetFrameRate;
            MoveSpeed4 = tDistance / (time - 4 * fDtime) / Application.targetFrameRate;
            MoveSpeed5 = tDistance / (time - 5 * fDtime) / Application.targetFrameRate;
            MoveSpeed6 = tDistance / (time - 6 * fDtime) / Application.targetFrameRate;
        }
        int i = 0;
        while (isMoveing && fAniEndTime - Time.realtimeSinceStartup > 0 && MoveObj != null)
        {
            //离开房间时结束立即动画
            if (!RoomMgr.Instance.isShowAnition) break;
            
            MoveObj.transform.localPosition = Vector3.MoveTowards(MoveObj.transform.localPosition, end, MoveSpeed);
            if (isRotate)
            {
                // Rotation reuses the step distance as degrees per step, so the spin grows with
                // travel distance.
                MoveObj.transform.Rotate(0, 0, MoveSpeed);
            }

            if (isghosting && arrsp.Length == 6)
            {
                if (i >= 1)
                {
                    arrsp[0].gameObject.transform.localPosition = Vector3.MoveTowards(arrsp[0].gameObject.transform.localPosition, end, MoveSpeed1);
                }
                if (i >= 2)
                {
                    arrsp[1].gameObject.transform.localPosition = Vector3.MoveTowards(arrsp[1].gameObject.transform.localPosition, end, MoveSpeed2);
                }
                if (i >= 3)
                {
                    arrsp[2].gameObject.transform.localPosition = Vector3.MoveTowards(arrsp[2].gameObject.transform.localPosition, end, MoveSpeed3);
                }
                if (i >= 4)
                {
                    arrsp[3].gameObject.transform.localPosition = Vector3.MoveTowards(arrsp[3].gameObject.transform.localPosition, end, MoveSpeed4);
                }
                if (i >= 5)
                {
                    arrsp[4].gameObject.transform.localPosition = Vector3.MoveTowards(arrsp[4].gameObject.transform.localPosition, end, MoveSpeed5);
                }
                if (i >= 6)
                {
                    arrsp[5].gameObject.transform.localPosition = Vector3.MoveTowards(arrsp[5].gameObject.transform.localPosition, end, MoveSpeed6);
                }
            }
            if (isFade)
            {
                if (sptemp != null)
                {
                    float fspeed = FadeSpeed;

                    // Above half alpha the fade runs at half rate, so the first half of the fade
                    // takes twice as many steps as the second.
                    if (sptemp.alpha > 0.5)
                    {
                        sptemp.alpha -= fspeed / 2;
                    }
                    else
                    {
                        sptemp.alpha -= fspeed;
                    }
                }
                else if(arrSpChild.Length > 0)
                {
                    float fspeed = FadeSpeed;
                    
                    // The first child's alpha picks the rate for all children.
                    if(arrSpChild[0] != null && arrSpChild[0].alpha > 0.5f )
                    { 
                        for (int j = 0; j < arrSpChild.Length; j++)
                        {
                            if (arrSpChild[j] != null)
                            {
                                arrSpChild[j].alpha -= fspeed / 2;
                            }
                        }
                    }
                    else
                    {
                        for (int j = 0; j < arrSpChild.Length; j++)
                        {
                            if (arrSpChild[j] != null)
                            {
                                arrSpChild[j].alpha -= fspeed;
                            }
                        }
                    }
                    
                }
             }
            // MoveTowards lands exactly on the target, so exact equality is enough to detect
            // arrival.
            if (MoveObj.transform.localPosition == end)
            {
                break;
            }
            i++;
            yield return new WaitForSeconds(1.0f / Application.targetFrameRate);
        }

        // The moved object and its ghosts are always destroyed here, whether the move arrived,
        // timed out or was stopped.
        if (MoveObj)
        {
            MoveObj.SetActive(false);
            Destroy(MoveObj);
        }
        if (arrsp.Length > 0)
        {
            for (int ic = 0; ic < arrsp.Length; ic++)
            {
                if (arrsp[ic] != null && arrsp[ic].gameObject != null)
                {
                    arrsp[ic].gameObject.SetActive(false);
                    Destroy(arrsp[ic].gameObject);
                }
            }

        }
        // The callback also runs when the loop was cut short by StopAnim, the deadline or leaving
        // the room. It does not run if MoveObj was already gone after the initial wait.
        if (Callback != null )
        {
            Callback();
        }
    }
    /// <summary>
    /// The PlayChipScale
    /// </summary>
    /// <param name="ScaleObj">The ScaleObj<see cref="GameObject"/></param>
    /// <param name="Callback">The Callback<see cref="PlayChipCallBack"/></param>
    public void PlayChipScale(GameObject ScaleObj, PlayChipCallBack Callback)
    {
        if (!ScaleObj)
        {
            return;
        }
        StartCoroutine(ObjScale(ScaleObj, Callback, 2f, 1f, true));
    }
    /// <summary>
    /// Defines the isScale
    /// </summary>
    public bool isScale = true;
    /// <summary>
    /// The ObjScale
    /// </summary>
    /// <param name="ScaleObj">The ScaleObj<see cref="GameObject"/></param>
    /// <param name="Callback">The Callback<see cref="PlayChipCallBack"/></param>
    /// <param name="ScaleN">The ScaleN<see cref="float"/></param>
    /// <param name="time">The time<see cref="float"/></param>
    /// <param name="isFade">The isFade<see cref="bool"/></param>
    /// <returns>The <see cref="IEnumerator"/></returns>
    IEnumerator ObjScale(GameObject ScaleObj, PlayChipCallBack Callback, float ScaleN, float time = 1f, bool isFade = true)
    {
        // The object jumps to ScaleN times its size, then shrinks back to the original. It needs a
        // UISprite on ScaleObj.
        ScaleObj.transform.localScale *= ScaleN;
        Vector3 tempScaleStart = ScaleObj.transform.localScale;
        Vector3 tempScaleEnd = ScaleObj.transform.localScale / ScaleN;

        UISprite usScaleO = ScaleObj.GetComponent<UISprite>();
        if (isFade)
        {
            usScaleO.alpha = 0;
        }
        float xDistance = tempScaleStart.x - tempScaleEnd.x;
        float yDistance = tempScaleStart.y - tempScaleEnd.y;
        // Fixed 30 steps per second, matching the 0.03 s wait below. Shrinking 2 → 1 over time 1
        // takes about 1/30 per step.
        float xMoveSpeed = xDistance / time / 30;
        float yMoveSpeed = yDistance / time / 30;
        float FadeSpeed = 1 / time / 30;

        while (isScale)
        {
            ScaleObj.transform.localScale -= new Vector3(xMoveSpeed, yMoveSpeed, 0);
            if (usScaleO.alpha < 1 && isFade)
            {
                usScaleO.alpha += FadeSpeed;
            }
            // Only the x axis decides when to stop.
            if (ScaleObj.transform.localScale.x <= tempScaleEnd.x)
            {
                break;
            }
            yield return new WaitForSeconds(0.03f);
        }
        Callback();
        // The flag is restored so that stopping one run does not block the next call.
        isScale = true;
        yield return null;
    }

    /// <summary>
    /// Defines the isScaleEnlarge
    /// </summary>
    public bool isScaleEnlarge = true;

    /// <summary>
    /// The PlayChipScaleEnlarge
    /// </summary>
    /// <param name="ScaleEnlargeObj">The ScaleEnlargeObj<see cref="GameObject"/></param>
    /// <param name="Callback">The Callback<see cref="PlayChipCallBack"/></param>
    public void PlayChipScaleEnlarge(GameObject ScaleEnlargeObj, PlayChipCallBack Callback)
    {
        if (!ScaleEnlargeObj)
        {
            return;
        }
        StartCoroutine(ObjScaleEnlarge(ScaleEnlargeObj, Callback, 2f, 0.5f, true));
    }
    /// <summary>
    /// The ObjScaleEnlarge
    /// </summary>
    /// <param name="ScaleObj">The ScaleObj<see cref="GameObject"/></param>
    /// <param name="Callback">The Callback<see cref="PlayChipCallBack"/></param>
    /// <param name="ScaleN">The ScaleN<see cref="float"/></param>
    /// <param name="time">The time<see cref="float"/></param>
    /// <param name="isFade">The isFade<see cref="bool"/></param>
    /// <returns>The <see cref="IEnumerator"/></returns>
    IEnumerator ObjScaleEnlarge(GameObject ScaleObj, PlayChipCallBack Callback, float ScaleN, float time = 0.5f, bool isFade = true)
    {
        // Reset first, so a stop request from an earlier run does not cancel this one.
        isScaleEnlarge = true;
        Vector3 tempScaleStart = ScaleObj.transform.localScale;
        Vector3 tempScaleEnd = ScaleObj.transform.localScale * ScaleN;

        UISprite usScaleO = ScaleObj.GetComponent<UISprite>();
        
        // The x growth is applied to both x and y, so uneven starting scales keep their difference
        // rather than their ratio.
        float tDistance = tempScaleEnd.x - tempScaleStart.x;
        float MoveSpeed = tDistance / time / 30;
        float FadeSpeed = 1 / time / 30;

        while (isScaleEnlarge)
        {
            ScaleObj.transform.localScale += new Vector3(MoveSpeed, MoveSpeed, 0);
            if (usScaleO.alpha > 0 && isFade)
            {
                usScaleO.alpha -= FadeSpeed;
            }
            if (ScaleObj.transform.localScale.x >= tempScaleEnd.x)
            {
                break;
            }
            yield return new WaitForSeconds(0.03f);
        }
        Callback();
        yield return null;
    }
    /// <summary>
    /// Defines the isShake
    /// </summary>
    public bool isShake = true;
    /// <summary>
    /// The PlayChipShake
    /// </summary>
    /// <param name="ShakeObj">The ShakeObj<see cref="GameObject"/></param>
    /// <param name="Callback">The Callback<see cref="PlayChipCallBack"/></param>
    public void PlayChipShake(GameObject ShakeObj, PlayChipCallBack Callback)
    {
        if (!ShakeObj)
        {
            return;
        }
        StartCoroutine(ObjShake(ShakeObj, Callback, 0.5f, 8f, true));
    }
    /// <summary>
    /// The ObjShake
    /// </summary>
    /// <param name="ShakeObj">The ShakeObj<see cref="GameObject"/></param>
    /// <param name="Callback">The Callback<see cref="PlayChipCallBack"/></param>
    /// <param name="time">The time<see cref="float"/></param>
    /// <param name="extent">The extent<see cref="float"/></param>
    /// <param name="isFade">The isFade<see cref="bool"/></param>
    /// <returns>The <see cref="IEnumerator"/></returns>
    IEnumerator ObjShake(GameObject ShakeObj, PlayChipCallBack Callback, float time = 0.5f, float extent=8f, bool isFade = true)
    {
        isShake = true;

        Vector3 startPosition = ShakeObj.transform.localPosition;

        while (isShake)
        {
            // StopShake fires `time` seconds after the loop starts and ends it.
            Invoke("StopShake", time);

            // The shake restarts from the rest position each step, so offsets never pile up.
            ShakeObj.transform.localPosition = startPosition;

            // The integer Range excludes its max, so each axis gets -1, 0 or 1 times extent: ±8
            // units by default.
            ShakeObj.transform.localPosition += new Vector3(UnityEngine.Random.Range(-1, 2), UnityEngine.Random.Range(-1, 2), 0) * extent;

            yield return new WaitForSeconds(0.03f);
        }

        // The object is put back at rest before the callback runs.
        ShakeObj.transform.localPosition = startPosition;

        Callback();

        yield return null;

    }
    /// <summary>
    /// The StopShake
    /// </summary>
    public void StopShake()
    {
        isShake = false;
    }
    /// <summary>
    /// The CreateMoreObj
    /// </summary>
    /// <param name="selfObj">The selfObj<see cref="GameObject"/></param>
    /// <param name="selfBaseObj">The selfBaseObj<see cref="GameObject"/></param>
    /// <param name="CreNum">The CreNum<see cref="int"/></param>
    /// <param name="isChangePos">The isChangePos<see cref="bool"/></param>
    /// <param name="space">The space<see cref="int"/></param>
    /// <param name="pivot">The pivot<see cref="int"/></param>
    /// <returns>The <see cref="GameObject[]"/></returns>
    public GameObject[] CreateMoreObj(GameObject selfObj, GameObject selfBaseObj, int CreNum, bool isChangePos = false, int space = 5, int pivot = 0)
    {
        UISprite spSelf = selfObj.GetComponent<UISprite>();
        float posXTemp = 0f;
        if (pivot == -1)
        {
            posXTemp = selfObj.transform.localPosition.x;
        }
        else if (pivot == 0)
        {
            // Centers the row on the original. With width 100, space 5 and CreNum 3, the row spans
            // 310 and clones land at x-105, x and x+105. Integer division rounds odd widths down.
            posXTemp = selfObj.transform.localPosition.x + spSelf.width / 2 - ((spSelf.width + space) * CreNum - space) / 2;
        }
        else
        {
            // Any other pivot ends the row so that the last clone sits at the original's x.
            posXTemp = selfObj.transform.localPosition.x + spSelf.width - ((spSelf.width + space) * CreNum - space);
        }
        // The template is hidden first, so clones start inactive and are switched on one by one
        // while the template stays hidden.
        selfObj.SetActive(false);
        GameObject[] arrObjs = new GameObject[CreNum];
        for (int i = 0; i < CreNum; i++)
        {

            GameObject oTempClone = Instantiate(selfObj);
            oTempClone.transform.parent = selfBaseObj.transform;
            oTempClone.transform.localPosition = new Vector3(posXTemp, selfObj.transform.localPosition.y, selfObj.transform.localPosition.z);
            oTempClone.transform.localRotation = Quaternion.identity;
            oTempClone.transform.localScale = selfObj.transform.localScale;
            oTempClone.SetActive(true);

            posXTemp += (spSelf.width + space);
            arrObjs[i] = oTempClone;
        }
        return arrObjs;

    }
 
    /// <summary>
    /// Defines the uiGrid
    /// </summary>
    UIGrid uiGrid = null;
    /// <summary>
    /// The UpdateNoneObj
    /// </summary>
    /// <param name="CurListNum">The CurListNum<see cref="int"/></param>
    /// <param name="grid">The grid<see cref="UIGrid"/></param>
    /// <param name="NoneInfo">The NoneInfo<see cref="GameObject"/></param>
    /// <param name="box_z">The box_z<see cref="int"/></param>
    /// <returns>The <see cref="int"/></returns>
    public int UpdateNoneObj(int CurListNum, UIGrid grid, GameObject NoneInfo, int box_z = 0)
    {
        UIPanel uiPanelD = grid.gameObject.transform.parent.GetComponent<UIPanel>();
        Vector4 VRegion = uiPanelD.finalClipRegion;
        int retHeight = 0;
        float temHeigth = CurListNum * grid.cellHeight;
        // The filler shows only when the rows don't fill the panel's clip height. With 5 rows of
        // 80 in a 600 clip, BG height is 600 − 400 − 5 = 195. The return value is 0 when the
        // filler is hidden.
        if (temHeigth < VRegion.w)
        {
            NoneInfo.SetActive(true);
            Transform tBg = NoneInfo.transform.FindChild("BG");
            UISprite spTemp = tBg.GetComponent<UISprite>();
            spTemp.height = (int)(VRegion.w - temHeigth - 5);
            retHeight = spTemp.height;
            BoxCollider BoxSize = NoneInfo.GetComponent<BoxCollider>();
            Vector3 temSize = BoxSize.size;
            temSize.x = 640;
            temSize.y = VRegion.w - temHeigth - 5;
            BoxSize.size = temSize;

            Vector3 vc = BoxSize.center;
            // The collider is centered half its height below the BG's y, so it covers the BG
            // downward.
            vc.y = tBg.localPosition.y - (VRegion.w - temHeigth - 5) / 2;
            vc.z = box_z;
            BoxSize.center = vc;
        }
        else
        {
            NoneInfo.SetActive(false);
        }
        uiGrid = grid;
        // The grid is repositioned 0.05 s later. Only the last grid passed is kept, so overlapping
        // calls reposition just that one.
        Invoke("OnUpdateGrid", 0.05f);
        return retHeight;
    }
    /// <summary>
    /// The OnUpdateGrid
    /// </summary>
    public void OnUpdateGrid()
    {
        if (uiGrid)
        {
            uiGrid.Reposition();
        }
    }
    /// <summary>
    /// The UpdateNoneObj1
    /// </summary>
    /// <param name="CurListH">The CurListH<see cref="float"/></param>
    /// <param name="uip">The uip<see cref="Vector4"/></param>
    /// <param name="NoneInfo">The NoneInfo<see cref="GameObject"/></param>
    /// <param name="box_z">The box_z<see cref="int"/></param>
    public void UpdateNoneObj1(float CurListH, Vector4 uip, GameObject NoneInfo, int box_z = 1)
    {
        Vector4 VRegion = uip;
        float temHeigth = CurListH;
        if (temHeigth < VRegion.w)
        {
            NoneInfo.SetActive(true);
            Transform tBg = NoneInfo.transform.FindChild("BG");
            UISprite spTemp = tBg.GetComponent<UISprite>();

            int height = spTemp.height;
            // Unlike UpdateNoneObj, no 5 px margin is taken off here.
            height = (int)(VRegion.w - temHeigth);
            spTemp.height = height;

            BoxCollider BoxSize = NoneInfo.GetComponent<BoxCollider>();
            Vector3 temSize = BoxSize.size;

            bool bUpDown = false;
            float Yoffset = 0f;
            // The center moves by half the size change, which keeps the collider's top edge fixed.
            // Going from 100 to 160 moves the center down by 30.
            if (BoxSize.size.y <= height)
            {
                bUpDown = true;
                Yoffset = height - BoxSize.size.y;
            }
            else
            {
                Yoffset = BoxSize.size.y - height;
            }

            temSize.y = height;
            BoxSize.size = temSize;

            //调节collider和背景的位置
            float offset = Yoffset / 2;
            if (bUpDown)
                offset = -offset;

            BoxSize.center = new Vector3(BoxSize.center.x, BoxSize.center.y + offset, BoxSize.center.z);

        }
        else
        {
            NoneInfo.SetActive(false);
        }
    }

    /// <summary>
    /// The PlayerPosMove
    /// </summary>
    /// <param name="goMove1">The goMove1<see cref="GameObject"/></param>
    /// <param name="end2">The end2<see cref="Vector3"/></param>
    /// <param name="end3">The end3<see cref="Vector3"/></param>
    /// <param name="ftime">The ftime<see cref="float"/></param>
    public static void PlayerPosMove(GameObject goMove1, Vector3 end2, Vector3 end3, float ftime = 0.5f)
    {
        if (_instance == null)
        {
            return;
        }
        _instance.StartMovePos(goMove1, end2, end3, ftime);
    }
    /// <summary>
    /// The StartMovePos
    /// </summary>
    /// <param name="goMove1">The goMove1<see cref="GameObject"/></param>
    /// <param name="end2">The end2<see cref="Vector3"/></param>
    /// <param name="end3">The end3<see cref="Vector3"/></param>
    /// <param name="ftime">The ftime<see cref="float"/></param>
    private void StartMovePos(GameObject goMove1, Vector3 end2, Vector3 end3, float ftime)
    {
        // Setting the flag here also re-enables any earlier MovePos run still waiting on it.
        isMovePos = true;
        StartCoroutine(MovePos(goMove1, end2, end3, ftime));
    }
    /// <summary>
    /// Defines the isMovePos
    /// </summary>
    private bool isMovePos = false;
    /// <summary>
    /// The MovePos
    /// </summary>
    /// <param name="goMove1">The goMove1<see cref="GameObject"/></param>
    /// <param name="end2">The end2<see cref="Vector3"/></param>
    /// <param name="end3">The end3<see cref="Vector3"/></param>
    /// <param name="ftime">The ftime<see cref="float"/></param>
    /// <returns>The <see cref="IEnumerator"/></returns>
    IEnumerator MovePos(GameObject goMove1, Vector3 end2, Vector3 end3, float ftime)
    {
        float tDistance1 = Vector3.Distance(goMove1.transform.localPosition, end2);
        float tDistance2 = Vector3.Distance(end2, end3);
        // Each leg gets half of ftime. With 200 units, ftime 0.5 and 30 fps, that is 200 / 0.25 /
        // 30 ≈ 26.7 units per step.
        float MoveSpeed1 = tDistance1 / (ftime/2) / Application.targetFrameRate;
        float MoveSpeed2 = tDistance2 / (ftime/2) / Application.targetFrameRate;

        // Clearing the shared flag (MovePosEnd) skips any remaining leg and goes straight to
        // destroying the object.
        while (isMovePos)
        {
            if (goMove1.transform.localPosition == end2)
            {
                break;
            }
            goMove1.transform.localPosition = Vector3.MoveTowards(goMove1.transform.localPosition, end2, MoveSpeed1);
            yield return new WaitForSeconds(1.0f / Application.targetFrameRate);
        }

        while (isMovePos)
        {
            if (goMove1.transform.localPosition == end3)
            {
                break;
            }
            goMove1.transform.localPosition = Vector3.MoveTowards(goMove1.transform.localPosition, end3, MoveSpeed2);
            yield return new WaitForSeconds(1.0f / Application.targetFrameRate);
        }

        if (goMove1 != null)
        {
            goMove1.SetActive(false);
            Destroy(goMove1);
        }

        isMovePos = false;
    }
    /// <summary>
    /// The MovePosEnd
    /// </summary>
    public static void MovePosEnd()
    {
        if (_instance == null)
        {
            return;
        }
        _instance.isMovePos = false;
    }
}
