using UnityEngine;

/// <summary>
/// Reacts only to colliders named "bg" and only when rbItem is set: leaving the trigger calls
/// OpenPoker(true), entering calls OpenPoker(false).
/// </summary>
public class CheckTrigger : MonoBehaviour
{
    public RubPokerItem rbItem;

    //碰撞结束
    private void OnTriggerExit(Collider other)
    {
        if (other.name.Equals("bg") && rbItem)
        {
            rbItem.OpenPoker(true);
        }
    }

    //碰撞开始
    private void OnTriggerEnter(Collider other)
    {
        if (other.name.Equals("bg") && rbItem)
        {
            rbItem.OpenPoker(false);
        }

    }
}
/// <summary>
/// Flop animation on three card sprites: card 3 turns over in place, then cards 1 and 2 appear and
/// cards 2 and 3 slide to their targets. It owns the sprites and destroys them, and itself, in
/// Stop.
/// </summary>
public class FlopAnimation : MyAnimationBase
{
    UISprite  spPoker1;
    UISprite  spPoker2;
    UISprite  spPoker3;
    int iPokerValue1;
    int iPokerValue2;
    int iPokerValue3;
    float fTime;
    float fMustEndTime;
    float fOvertunSpeed;
    float fMoveSpeed;
    float fWaitTime;
    int iIdx;
    
    Vector3 end2= new Vector3();
    Vector3 end3 = new Vector3();

    /// <summary>
    /// 构建
    /// sp1 第一张牌
    /// sp2 第二张牌
    /// sp3 第三张牌 翻牌翻出来的牌
    /// Vsp2 第二张牌目标点
    /// Vsp3 第三张牌目标点
    /// fTotalTime 总时常（以秒为单位）
    /// iValue1 第一张牌值
    /// iValue2 第二张牌值
    /// iValue3 第三张牌值
    /// fWaitTimes 动画执行前等待的时间
    /// Callback 回调函数
    /// </summary>
	public void ShowAnimtion(UISprite  sp1, UISprite  sp2, UISprite  sp3,Vector3 Vsp2,Vector3 Vsp3,float  fTotalTime, int iValue1,int iValue2,int iValue3, CfgDef.PlayChipCallBack Callback, float fWaitTimes)
    {
        if (sp1 == null || sp2 == null || sp3 == null)
            return;

        spPoker1 = sp1;
        spPoker2 = sp2;
        spPoker3 = sp3;
        end2 = Vsp2;
        end3 = Vsp3;
        iPokerValue1 = iValue1;
        iPokerValue2 = iValue2;
        iPokerValue3 = iValue3;
        fWaitTime = fWaitTimes;
        // Hard deadline counted from the call, including the wait, plus one second of slack, so
        // Stop runs even if a phase never completes. Example: total 1 s, wait 0.5 s gives 2.5 s.
        fMustEndTime = fTotalTime + fWaitTimes + 1.0f;
        fTime =  0;

        float flopTime = fTotalTime / 2.0f;
        // Frames in half the total time at the target frame rate, truncated. Example: total 1 s at
        // 60 fps gives 30 frames, so the flip turns 6 degrees per frame. Speeds are per frame, so
        // real duration follows the achieved frame rate.
        float perFrameUseTime = (int)(flopTime * Application.targetFrameRate);
        fOvertunSpeed = 180.0f / perFrameUseTime;
        // Move speed covers the distance from card 1 to card 3's target in the same number of
        // frames.
        fMoveSpeed = Vector3.Distance(sp1.gameObject.transform.localPosition,Vsp3) / perFrameUseTime;
        funCallBack = Callback;

        iIdx =0;

        // Card 3 starts turned to show its back and is rotated down toward 0 in Update.
        spPoker3.transform.localEulerAngles = new Vector3(0, 179, 0);
        string  m_sPokerBack = "poker_none"; //牌背   0 是黑牌 1 是绿牌
        if (Singleton<TableStyleMgr>.Instance.eumCurTableStyle == CfgDef.eumTableStyle.blackStyle)
        {
            m_sPokerBack = "poker_none";
        }
        else if (Singleton<TableStyleMgr>.Instance.eumCurTableStyle == CfgDef.eumTableStyle.greenStyle)
        {
            m_sPokerBack = "poker_none_Color";
        }
        spPoker3.spriteName = m_sPokerBack;

        // Cards 2 and 3 draw above card 1.
        spPoker2.depth = spPoker1.depth+1;
        spPoker3.depth = spPoker1.depth + 2;

        // Only card 3 is visible during the flip; cards 1 and 2 are shown once it ends.
        spPoker3.gameObject.SetActive(true);
        spPoker1.gameObject.SetActive(false);
        spPoker2.gameObject.SetActive(false);

		isShowAnimtion = true;
    }

    void Update()
    {
		if(isShowAnimtion == false)
			return;

        if (spPoker1 == null || spPoker2 == null || spPoker3 == null)
            return;

        if (fTime >= fMustEndTime)
        {
            Stop();
            return;
        }

        fTime += Time.deltaTime;

        // fTime counts from the call, so the wait is part of the deadline at fMustEndTime.
        if (fWaitTime != 0 && fTime < fWaitTime)
        {
            return;
        }
        
        // Phase 0: turn from the back to edge-on at 90 degrees, then swap to the face sprite while
        // the card is edge-on.
        if (iIdx == 0)
        {

            float calTime = spPoker3.transform.localEulerAngles.y - fOvertunSpeed;

            if (calTime <= 90.0f)
            {
                calTime = 90.0f;

                spPoker3.spriteName = CardUtility.GetImageById(iPokerValue3);

                iIdx += 1;

            }

            spPoker3.transform.localEulerAngles = new Vector3(0, calTime, 0);
            
        }else if (iIdx == 1)
        {
            // Phase 1: turn the face from 90 to 0, then reveal cards 1 and 2 with their face
            // sprites.
            float calTime = spPoker3.transform.localEulerAngles.y - fOvertunSpeed;

            if (calTime <= 0)
            {

                calTime = 0;

                spPoker3.transform.localEulerAngles = new Vector3(0, calTime, 0);
                

                spPoker1.spriteName = CardUtility.GetImageById(iPokerValue1);
                spPoker2.spriteName = CardUtility.GetImageById(iPokerValue2);
                
                spPoker1.gameObject.SetActive(true);
                spPoker2.gameObject.SetActive(true);

                iIdx += 1;
                return;
            }

            spPoker3.transform.localEulerAngles = new Vector3(0, calTime, 0);
        }
		else if (iIdx == 2)
		{
			// Phase 2: card 2 moves at half speed. Stop depends only on card 3 reaching end3.
			if(spPoker2.gameObject.transform.localPosition != end2)
            {
				spPoker2.gameObject.transform.localPosition = Vector3.MoveTowards(spPoker2.gameObject.transform.localPosition,end2,fMoveSpeed/2);
            }
			
			if(spPoker3.gameObject.transform.localPosition != end3)
			{

				spPoker3.gameObject.transform.localPosition = Vector3.MoveTowards(spPoker3.gameObject.transform.localPosition,end3,fMoveSpeed);
			}
			else
				Stop();
		}

    }

	// 动画停止,是否释放...
	public override void Stop(bool isRemove=true)
	{
		// Destroys all three sprites passed to ShowAnimtion and this object, so callers must not
		// reuse them.
		base.Stop(isRemove);

        if (spPoker1)
        {
            spPoker1.gameObject.SetActive(false);
            Destroy(spPoker1.gameObject);
        }

        if (spPoker2)
        {
            spPoker2.gameObject.SetActive(false);
            Destroy(spPoker2.gameObject);
        }

        if (spPoker3)
        {
            spPoker3.gameObject.SetActive(false);
            Destroy(spPoker3.gameObject);
        }

        if (gameObject)
        {

            GameObject.Destroy(gameObject);

        }
	}
}
