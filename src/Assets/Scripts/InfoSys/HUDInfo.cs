using UnityEngine;

/// <summary>
/// Lazily creates the shared info UI and forwards messages to components on it. Those components
/// call OnUIDestroy when destroyed, so the cached object is dropped.
/// </summary>
public class HUDInfo : Singleton<HUDInfo>
{
	public class InfoMsg
	{
		public string sMsg; 
		public Color color;

		public InfoMsg(string m)
		{
			sMsg = m;
			color = Color.white;
		}

		public InfoMsg(string m, Color c)
		{
			sMsg = m;
			color = c;
		}
	};
	public bool bShowGainMsg { get; private set; }
	void _ShowMsgOnUI(InfoMsg msg)
	{
		if (goUIInfo)
		{
			// On UIInfo.
			UIHUDMsg comInfo = goUIInfo.GetComponent<UIHUDMsg>();
			if (comInfo)
			{
				comInfo.ShowMsg(msg);
			}
		}
	}

	void _ShowBEGain(int oldBE, int newBE)
	{
		if (goUIInfo)
		{
			// On UIInfo.
			UIBEGain comInfo = goUIInfo.GetComponent<UIBEGain>();
			if (comInfo)
			{
				comInfo.ShowGain(oldBE, newBE);
			}
		}
	}

	public void OnUIRefresh()
	{
	}

	public void OnUIDestroy()
	{
		goUIInfo = null;
	}

	// ---------------------------------------------------------- //
	GameObject goUIInfo;

	// Make sure UI exist.
	void _MakeSureUIExist()
	{
		if(goUIInfo == null)
        {
            // This runs again whenever the cache is null, including after OnUIDestroy. Each
            // re-creation also turns bShowGainMsg back on.
            goUIInfo = UIFormRes.GetUIForm("UIInfoMsg", "Prefab/UIInfoMsg", "Anchor_Center_Up");
			bShowGainMsg = true;
		}
	}

	bool _NeedShowGainTip()
	{
		return true;
	}

	// Show msg.(游戏中间临时提示信息，主要用来显示拾取物品的信息提示)
	public void ShowGainMsg(string msg, Color color)
	{
		ShowNotifyMsg(msg, color);
	}
	public void ShowGainMsg(string msg, Color color, Vector3 vPos)
	{
		ShowNotifyMsg(msg, color);
	}

	// 系统提示消息
	public void ShowNotifyMsg(string msg, Color color)
	{
		_MakeSureUIExist();
		// GetUIForm may give null. The message is then dropped silently.
		if (goUIInfo == null)
			return;
		UIHUDNotifyText comGainIcon = goUIInfo.GetComponent<UIHUDNotifyText>();
		if (comGainIcon)
		{
			comGainIcon.ShowMsg(msg, color);
		}
	}

    // 系统提示消息红色描边提示字
    public void ShowNotifyMsgTipsRed(string msg, Color color)
    {
        _MakeSureUIExist();
        if (goUIInfo == null)
            return;
        UIHUDNotifyText comGainIcon = goUIInfo.GetComponent<UIHUDNotifyText>();
        if (comGainIcon)
        {
            comGainIcon.ShowMsgRedTips(msg, color);
        }
    }

    /// <summary>
    /// Static shortcut that defaults to red.
    /// </summary>
    public static void ShowErrorMsg(string sMsg)
    {
		Singleton<HUDInfo>.Instance.ShowNotifyMsg(sMsg, Color.red);
    }
    public static void ShowErrorMsg(string sMsg,Color cl)
    {
        Singleton<HUDInfo>.Instance.ShowNotifyMsg(sMsg, cl);
    }

    public void SetShowGainMsg(bool b)
	{
		bShowGainMsg = b;
	}
	
	public void SetVisible(bool Visible)
	{
		if(goUIInfo)
		{
			goUIInfo.SetActive(Visible);
		}
	}
}
