using UnityEngine;

[AddComponentMenu("GameUI/InfoSys/UIWaitBlock")]
public class UIWaitBlock : MonoBehaviour , GameSystem.FocusChangeListener
{
	public UILabel txtMsg;
	public UISprite spBackGround;
	public float fRot1Speed;
	public float fRot2Speed;
	public GameObject goEffect;
	public GameObject goAnimation;
	public int nRenderQueue = 3200;

    public bool bTimeOutDisconnect;

	/// <summary>
	/// Set by _MakeSureUIExist and cleared in OnDestroy, so IsShowed reports false and ShowUI
	/// re-creates the form after destruction.
	/// </summary>
	private static UIWaitBlock Instance = null;
	
	void Start()
	{
		if(goEffect)
		{
			Renderer[] allRenderer = GetComponentsInChildren<Renderer>();
			foreach(Renderer renderer in allRenderer)
			{
				// Gives every child renderer the same queue, nRenderQueue (3200 by default).
				// Reading .material creates a per-renderer material copy.
				renderer.material.renderQueue = nRenderQueue;
			}
		}

		Singleton<GameSystem>.Instance.AddListener(this);
	}
	
	void OnDestroy()
	{
		Instance = null;
		Singleton<GameSystem>.Instance.RemoveListener(this);
	}
	
	public void _HideUI()
	{
        gameObject.SetActive(false);
    }
	
	public void ShowEffect()
	{
		// 80/255 is about 0.31 alpha.
		spBackGround.alpha = (float)80 / 255;
		goAnimation.SetActive(true);
		txtMsg.gameObject.SetActive(true);
	}

	public void HideEffect()
	{
		spBackGround.alpha = 0.0f;
		goAnimation.SetActive(false);
		txtMsg.gameObject.SetActive(false);
	}
	
	public void ShowBlackGroundOnly()
	{
		spBackGround.alpha = (float)80 / 255;
		goAnimation.SetActive(false);
		txtMsg.gameObject.SetActive(false);
	}

	public static bool IsShowed()
	{
		bool bRet = false;
		if(Instance != null)
		{
			bRet = Instance.gameObject.activeInHierarchy;
		}
		
		return bRet;
	}
		
	public void OnApplicationFocus(bool isFocus)
    {
        if (Instance && isFocus) {
        }
    }

	public static void ShowUI(string msg, float TimeOut= 8f, bool TimeOutDisconnect = true, bool isShowAction = false,bool isShowEffect = true)
    {
        _MakeSureUIExist();

        if (Instance == null)
        {
            return;
        }


        Instance.bTimeOutDisconnect = TimeOutDisconnect;
		Instance.gameObject.SetActive(true);
		// Drops any pending OnTimeOut or ShowEffect from an earlier call, so only the latest
		// timeout applies.
		Instance.CancelInvoke ();
        // -1 means no timeout. The block stays until HideUI.
        if (TimeOut != -1) 
        {
            Instance.Invoke("OnTimeOut", TimeOut);
        }
		
		if(Instance.txtMsg)
		{
			Instance.txtMsg.text = msg;
		}
        if (isShowEffect)
        {
            if (!isShowAction)
            {
                Instance.HideEffect();
                // The background and spinner stay hidden for the first 0.8 s. HideUI's
                // CancelInvoke stops this reveal if it comes earlier.
                Instance.Invoke("ShowEffect", 0.8f);
            }
            else
            {
                Instance.ShowEffect();
            }
        }
        else
        {
            Instance.ShowBlackGroundOnly();
        }

    }

    public void OnTimeOut()
    {
        _HideUI();

        // Disconnects only when requested and the player id is above zero.
        if (bTimeOutDisconnect && AvatarUtility.GetPlayerID() > 0)
        {
            Singleton<NetworkManager>.Instance.CurrentAction = NetworkAction.loginout;
            Singleton<NetworkManager>.Instance.Disconnect(false);
            Singleton<GameSystem>.Instance.mClient.ShowDisconnectConfirm();
        }
    }
	public static void HideUI()
	{
		if(Instance)
		{
			Instance._HideUI();
			Instance.CancelInvoke ();
		}
	}

	static void _MakeSureUIExist()
	{
	    if(Instance == null)
	    {
			GameObject obj = UIFormRes.GetUIForm("UIWaitBlock", "Prefab/UIWaitBlock", "Anchor_Center_Up");

            if (obj!=null) {
	            Instance = obj.GetComponent<UIWaitBlock>();
            }
	    }
	}
}
