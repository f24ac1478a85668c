using UnityEngine;
using System;
using System.Collections.Generic;
//序列帧播放脚本
public class UISpritePlay : MonoBehaviour
{
	public bool AutoPlay = false;
	public int Times = 1;
    public bool isDestory = false;
	public int Framerate = 10;
	public String NamePrefix = string.Empty;//Sprite名称前缀
	public List<GameObject> lstDestoty = new List<GameObject>();
	private bool isPriex = true;
	private int iAniIndex = 1;//当前播到第N张Sprite
	private int iAniAmount = 1;//一共有的Sprite数量
	private UISprite spTexture;//动画贴图
	private bool bPlaying = false;
	private int iCrrentTimes = 1;//执行次数
	private float fInterval = 0.1f;//动画时间间隔

	GameObject mgoMove = null;
	Vector3 mendpos;
	float fMoveTime;
	Vector3 mFScale;

	public void Start()
	{
		if (AutoPlay)
		{
			Play();
		}
	}
	public void OnEnable()
	{
		if(AutoPlay)
			Play();
	}
	/// <summary>
	/// If disabled with a move target, Stop cannot start the coroutine. It destroys the target at
	/// once.
	/// </summary>
	public void OnDisable()
	{
		Stop();
	}
	/// <summary>
	/// 开始播放
	/// </summary>
	public void Play(bool isPriex = true)
	{
		spTexture = base.gameObject.GetComponent<UISprite>();
		if (spTexture != null && spTexture.atlas != null)
		{
			iAniIndex = 1;
			iCrrentTimes = 1;
			// Framerate is clamped to at least 1. For example, 10 gives a 0.1 s interval.
			fInterval = 1.0f / Mathf.Max(1, Framerate);
			// Every sprite in the atlas counts as one frame.
			iAniAmount = spTexture.atlas.spriteList.Count;
			bPlaying = iAniAmount > 0;
			this.isPriex = isPriex;
			if (!bPlaying)
			{
				spTexture = null;
			}
			else
			{
				// Cancelled first so that replaying does not stack repeated calls.
				base.CancelInvoke("ChangeFrame");
				base.InvokeRepeating("ChangeFrame", fInterval, fInterval);//定时调用
			}
		}
	}

	/// <summary>
	/// 停止播放
	/// </summary>
	public void Stop()
	{
		if (!bPlaying)
		{
			return;
		}
		base.CancelInvoke("ChangeFrame");
		// With an active move target, cleanup is deferred. The coroutine clears mgoMove and then
		// calls Stop again.
		if(mgoMove!=null && base.gameObject.activeInHierarchy)
		{
		    StartCoroutine(MoveGameobject());
			return;
		}
		bPlaying = false;
		if(lstDestoty!=null)
		{
			foreach( GameObject go in lstDestoty)
			{
				if(go!=null)
				{
					go.SetActive(false);
					Destroy(go);
				}
			}
		}
		if(mgoMove!=null)
		{
			Destroy(mgoMove);
			mgoMove = null;
		}
		spTexture = null;
		// Always hides its own object. isDestory additionally destroys it.
		base.gameObject.SetActive(false);
        if (isDestory == true)
        {
            if (this.gameObject != null)
            {
                this.gameObject.SetActive(false);
                Destroy(this.gameObject);
            }
        }
	}

	public bool IsPlaying()
	{
		return bPlaying;
	}

	/// <summary>
	/// 更换帧
	/// </summary>
	void ChangeFrame()
	{
		if (!bPlaying || spTexture == null)
		{
			return;
		}
		if (iAniIndex < iAniAmount)
			iAniIndex++;
		else
		{
			// Times of 0 or less loops forever. Times 3 plays three full cycles.
			if (Times <= 0 || iCrrentTimes < Times)
			{
				iAniIndex = 1;
				iCrrentTimes++;
			}
			else//播放完毕
			{
				Stop();
			}
		}
		// While the move coroutine runs, Stop leaves bPlaying true, so frames keep being applied.
		if (bPlaying)
		{
			spTexture.spriteName = NamePrefix + iAniIndex.ToString();
			if(isPriex==true)
				spTexture.MakePixelPerfect();
		}
	}

	void OnTimeOut()
	{
		Stop();
	}

	public void PlayAndMove(GameObject goMove,Vector3 endpos,float ftime,Vector3 fScale)
	{
		mgoMove = goMove;
		mendpos = endpos;
		fMoveTime = ftime;
		mFScale = fScale;
		Play(false);
	}

	System.Collections.IEnumerator MoveGameobject()
	{
		// The move lasts at most twice fMoveTime in real seconds, or less if the target arrives
		// first.
		float AniEndTime = 2*fMoveTime+Time.realtimeSinceStartup; //动画时长
		float tDistance1 = Vector3.Distance(mgoMove.transform.localPosition, mendpos);
		// Per-step distance. Example: 300 units over 1 s at 60 fps is 5 units per step.
		float MoveSpeed1 = tDistance1 / fMoveTime / Application.targetFrameRate;
		Vector3 oldScale = mgoMove.transform.localScale;
		float xChangeScale = 0f;
		float yChangeScale = 0f;
		if (mFScale != oldScale)
		{
			float fDiffX = mFScale.x - oldScale.x;
			float fDiffY = mFScale.y - oldScale.y;
			xChangeScale = fDiffX / fMoveTime / Application.targetFrameRate;
			yChangeScale = fDiffY / fMoveTime / Application.targetFrameRate;
		}
		while (AniEndTime - Time.realtimeSinceStartup > 0)
		{
			if (mgoMove.transform.localPosition != mendpos)
			{
				mgoMove.transform.localPosition = Vector3.MoveTowards(mgoMove.transform.localPosition, mendpos, MoveSpeed1);
				mgoMove.transform.localScale = new Vector3(mgoMove.transform.localScale.x + xChangeScale, mgoMove.transform.localScale.y + yChangeScale, mgoMove.transform.localScale.z);
			}
			else
			{
				break;
			}
			yield return new WaitForSeconds(1.0f / Application.targetFrameRate);
		}
		// Short pause before the moved object is destroyed.
		yield return new WaitForSeconds(0.1f);
		if(mgoMove!=null)
		{
			Destroy(mgoMove);
			mgoMove = null;
		}
		Stop();
	}
}
