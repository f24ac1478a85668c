using UnityEngine;

/// <summary>
/// Shows up to three timed name tips in fixed slots 1 to 3. Each slot's label, background sprite
/// and icon are always shown and hidden together, and fEndTimeN holds that slot's remaining
/// seconds.
/// </summary>
public class LookActionName : MonoBehaviour
{
    public UILabel lbName1;
    public UILabel lbName2;
    public UILabel lbName3;
    public UISprite sp1;
    public UISprite sp2;
    public UISprite sp3;
    public UISprite spIcon1;
    public UISprite spIcon2;
    public UISprite spIcon3;
    private float fEndTime1;
    private float fEndTime2;
    private float fEndTime3;

    /// <summary>
    /// Picks the slot for a new tip, activates it and stores fTime as its remaining time. Slots
    /// fill in order 1, 2, 3. Any other state, such as all three busy or a gap left by an earlier
    /// slot expiring, falls to the last branch, which always returns slot 3.
    /// </summary>
    private LableAndSprite GetCurCanUseLable(float fTime)
    {
        LableAndSprite oLable = new LableAndSprite();
        oLable.lbTemp = this.lbName3;
        oLable.spTemp = this.sp3;
        oLable.spIcon = this.spIcon3;
        if (!this.lbName1.gameObject.activeInHierarchy && !this.lbName2.gameObject.activeInHierarchy && !this.lbName3.gameObject.activeInHierarchy)
        {
            this.lbName1.gameObject.SetActive(true);
            this.sp1.gameObject.SetActive(true);
            this.spIcon1.gameObject.SetActive(true);
            oLable.lbTemp = this.lbName1;
            oLable.spTemp = this.sp1;
            oLable.spIcon = this.spIcon1;
            this.fEndTime1 = fTime;
        }
        else if (!this.lbName2.gameObject.activeInHierarchy && this.lbName1.gameObject.activeInHierarchy && !this.lbName3.gameObject.activeInHierarchy)
        {
            this.lbName2.gameObject.SetActive(true);
            this.sp2.gameObject.SetActive(true);
            this.spIcon2.gameObject.SetActive(true);
            oLable.lbTemp = this.lbName2;
            oLable.spTemp = this.sp2;
            oLable.spIcon = this.spIcon2;
            this.fEndTime2 = fTime;
        }
        else if (!this.lbName3.gameObject.activeInHierarchy && this.lbName1.gameObject.activeInHierarchy && this.lbName2.gameObject.activeInHierarchy)
        {
            this.lbName3.gameObject.SetActive(true);
            this.sp3.gameObject.SetActive(true);
            this.spIcon3.gameObject.SetActive(true);
            this.fEndTime3 = fTime;
        }
        else
        {
            // All three are busy, so slot 2 shifts into 1 and slot 3 into 2, dropping the oldest
            // tip and freeing slot 3. Text, icon, background width and icon x are copied; y and z
            // stay with each slot.
            if (this.lbName2.gameObject.activeInHierarchy && this.lbName3.gameObject.activeInHierarchy)
            {
                this.lbName1.text = this.lbName2.text;
                this.spIcon1.spriteName = this.spIcon2.spriteName;
                this.sp1.width = this.sp2.width;
                this.spIcon1.transform.localPosition = new Vector3(this.spIcon2.transform.localPosition.x, this.spIcon1.transform.localPosition.y, this.spIcon1.transform.localPosition.z);
                this.fEndTime1 = this.fEndTime2;
                this.fEndTime2 = 0f;
                this.lbName1.gameObject.SetActive(true);
                this.sp1.gameObject.SetActive(true);
                this.spIcon1.gameObject.SetActive(true);
                this.lbName2.text = this.lbName3.text;
                this.spIcon2.spriteName = this.spIcon3.spriteName;
                this.sp2.width = this.sp3.width;
                this.spIcon2.transform.localPosition = new Vector3(this.spIcon3.transform.localPosition.x, this.spIcon2.transform.localPosition.y, this.spIcon2.transform.localPosition.z);
                this.fEndTime2 = this.fEndTime3;
                this.fEndTime3 = 0f;
            }
            else if (this.lbName3.gameObject.activeInHierarchy)
            {
                this.lbName2.text = this.lbName3.text;
                this.spIcon2.spriteName = this.spIcon3.spriteName;
                this.sp2.width = this.sp3.width;
                this.spIcon2.transform.localPosition = new Vector3(this.spIcon3.transform.localPosition.x, this.spIcon2.transform.localPosition.y, this.spIcon2.transform.localPosition.z);
                this.fEndTime2 = this.fEndTime3;
                this.fEndTime3 = 0f;
                this.lbName2.gameObject.SetActive(true);
                this.sp2.gameObject.SetActive(true);
                this.spIcon2.gameObject.SetActive(true);
            }
            // The returned slot 3 is reactivated here; the caller then overwrites its contents.
            this.lbName3.gameObject.SetActive(true);
            this.sp3.gameObject.SetActive(true);
            this.spIcon3.gameObject.SetActive(true);
            this.fEndTime3 = fTime;
        }
        return oLable;
    }

    /// <summary>
    /// Fills the chosen slot and returns the icon's local position. The background is the label
    /// width plus 10, and the icon centre goes at background x minus background width minus half
    /// the icon width. For example, x 200, label 80 and icon 30 give 200 - 90 - 15 = 95.
    /// </summary>
    public Vector3 GetAniPosAndSetName(string strName, string strIcon, float fTime)
    {
        Vector3 returnPos = Vector3.zero;
        LableAndSprite oLable = GetCurCanUseLable(fTime);
        // The name goes through SubStringByByte with a limit of 12 before it is shown.
        string strShowName = StringUtility.SubStringByByte(strName, 12, true);
        oLable.lbTemp.text = strShowName;
        oLable.spTemp.width = oLable.lbTemp.width + 10;
        oLable.spIcon.spriteName = strIcon;
        float posX = oLable.spTemp.transform.localPosition.x - oLable.spTemp.width - (oLable.spIcon.width / 2);
        oLable.spIcon.transform.localPosition = new Vector3(posX, oLable.spIcon.transform.localPosition.y, oLable.spIcon.transform.localPosition.z);
        returnPos = oLable.spIcon.transform.localPosition;
        return returnPos;
    }

    public void HideAllTips()
    {
        this.HideTips1();
        this.HideTips2();
        this.HideTips3();
    }

    public void HideTips1()
    {
        this.lbName1.gameObject.SetActive(false);
        this.sp1.gameObject.SetActive(false);
        this.spIcon1.gameObject.SetActive(false);
        this.fEndTime1 = 0f;
    }

    public void HideTips2()
    {
        this.lbName2.gameObject.SetActive(false);
        this.sp2.gameObject.SetActive(false);
        this.spIcon2.gameObject.SetActive(false);
        this.fEndTime2 = 0f;
    }

    public void HideTips3()
    {
        this.lbName3.gameObject.SetActive(false);
        this.sp3.gameObject.SetActive(false);
        this.spIcon3.gameObject.SetActive(false);
        this.fEndTime3 = 0f;
    }

    /// <summary>
    /// Counts each visible slot down by frame time and hides it once it reaches zero or below. A
    /// slot given an fTime of zero or less is hidden on the next frame.
    /// </summary>
    private void Update()
    {
        if (this.lbName1.gameObject.activeInHierarchy)
        {
            if (this.fEndTime1 > 0f)
            {
                this.fEndTime1 -= Time.deltaTime;
            }
            else
            {
                this.HideTips1();
            }
        }
        if (this.lbName2.gameObject.activeInHierarchy)
        {
            if (this.fEndTime2 > 0f)
            {
                this.fEndTime2 -= Time.deltaTime;
            }
            else
            {
                this.HideTips2();
            }
        }
        if (this.lbName3.gameObject.activeInHierarchy)
        {
            if (this.fEndTime3 > 0f)
            {
                this.fEndTime3 -= Time.deltaTime;
            }
            else
            {
                this.HideTips3();
            }
        }
    }

    public class LableAndSprite
    {
        public UILabel lbTemp;
        public UISprite spTemp;
        public UISprite spIcon;
    }
}
