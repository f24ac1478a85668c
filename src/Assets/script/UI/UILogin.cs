using System;
using System.Collections;
using System.Collections.Generic;
using Assets.Code.AutoUpdateRes;
using GameProtocol;
using UnityEngine;

/// <summary>
/// Login form: restores the saved account and area, runs the version, limit and broadcast fetches,
/// starts SDK login and shows load progress.
/// </summary>
public class UILogin : UIForm
{
	public GameObject goLogin = null;

	public GameObject goLoading = null;

	public UIInput edUserName = null;

	public UIInput edPassword = null;

	public UIButton btnRegister = null;

	public UIPopupList ltServer = null;

	public UILabel lbCurChoose = null;

	public UILabel lbVersion = null;

	public UIButton btGuest = null;

	public UISprite spLoading = null;

	public UILabel lbLoading = null;

	public UILabel lbArea = null;

	public UILabel lbForGetPassWorld = null;

	public GameObject goTipsForGet = null;

	private List<CfgDef.CFG_Countrycode> lstAllCityName = new List<CfgDef.CFG_Countrycode>();

	private List<CfgDef.CFG_Language> lstAllLanguageName = new List<CfgDef.CFG_Language>();

	private int iCurChooseCountry = 0;

	private int iCurChooseLanguage = 0;

	/// <summary>
	/// Set by OnClickLogin as soon as the account field is non-empty, even when the password check
	/// then fails.
	/// </summary>
	public static string UserID;

	public static string UserPassWord;

	public GameObject goLanguage = null;

	public UILabel ul_language = null;

	public UILabel ul_Local = null;

	public UILabel ul_Number = null;

	public UILabel ul_Password = null;

	public UILabel ul_Foegetpassword = null;

	public UILabel ul_Guest = null;

	public UILabel ul_Login = null;

	private string sIP = "192.168.1.128";

	private int sPort = 60005;

	public static bool isReConnect = false;

	private bool bNotDownloadNewClient = false;

	public bool isHaveGMLimt = false;

	private bool bAlreadyShowedBroadCast = false;

	public static bool bCloseedShowBroadCast = false;

	private string chineseTxt = null;

	public UIFont baseFont;

	/// <summary>
	/// Captions double as keys: OnSelectionChange matches the popup value against them, so each
	/// caption must be unique.
	/// </summary>
	private List<UILogin.SAddress> ltSData = new List<UILogin.SAddress>();

	/// <summary>
	/// Creates UISystem and UITopNotice under Anchor_Center only when they do not already exist,
	/// then fills the server picker.
	/// </summary>
	private void Start()
	{
		GameObject gameObject = GameObject.Find("Anchor_Center");
		if (gameObject != null)
		{
			Transform transform = gameObject.transform.Find("UISystem");
			if (transform == null)
			{
				string path = "Prefab/UISystem";
				GameObject original = (Resources.Load(path) as GameObject);
				GameObject gameObject2 = UnityEngine.Object.Instantiate<GameObject>(original);
				if (gameObject2 != null)
				{
					// Local pose is read before reparenting because setting transform.parent keeps
					// the world pose, which would change these values.
					Vector3 localScale = gameObject2.transform.localScale;
					Vector3 localPosition = gameObject2.transform.localPosition;
					gameObject2.name = "UISystem";
					gameObject2.transform.parent = gameObject.transform;
					gameObject2.transform.localPosition = localPosition;
					gameObject2.transform.localScale = localScale;
				}
				// UISystem starts hidden; _OnShow later shows it only when the debug UI switch is
				// on.
				gameObject2.SetActive(false);
			}
			GameObject gameObject3 = GameObject.Find("UITopNotice");
			if (gameObject3 == null)
			{
				string path2 = "Prefab/UITopNotice";
				GameObject original2 = (Resources.Load(path2) as GameObject);
				GameObject gameObject4 = UnityEngine.Object.Instantiate<GameObject>(original2);
				if (gameObject4 != null)
				{
					Vector3 localScale2 = gameObject4.transform.localScale;
					Vector3 localPosition2 = gameObject4.transform.localPosition;
					gameObject4.name = "UITopNotice";
					gameObject4.transform.parent = gameObject.transform;
					gameObject4.transform.localPosition = localPosition2;
					gameObject4.transform.localScale = localScale2;
					gameObject4.gameObject.SetActive(true);
				}
			}
		}
		// The picker is hidden, but its items are still filled so a selection change can still
		// resolve an endpoint.
		this.CloseChooseInfo();
		this.ltSData.Clear();
		this.ltSData.Add(new UILogin.SAddress("王明服务器(6000)", "192.168.1.28", 6000));
		this.ltSData.Add(new UILogin.SAddress("陈刚服务器(6003)", "192.168.1.28", 6003));
		this.ltSData.Add(new UILogin.SAddress("陈刚gate2(60032)", "192.168.1.28", 60032));
		this.ltSData.Add(new UILogin.SAddress("刘洋服务器(7001)", "192.168.1.108", 7001));
		this.ltSData.Add(new UILogin.SAddress("测试服务器(6005)", "192.168.1.28", 6005));
		this.ltSData.Add(new UILogin.SAddress("外网（113.29）", "203.0.113.29", 6010));
		this.ltSData.Add(new UILogin.SAddress("gate1（1.54）", "192.168.1.54", 6001));
		this.ltSData.Add(new UILogin.SAddress("gate2（1.54）", "192.168.1.54", 6002));
		this.ltSData.Add(new UILogin.SAddress("gate3（1.54）", "192.168.1.54", 6003));
		this.ltSData.Add(new UILogin.SAddress("gate5（1.128）", "192.168.1.128", 30002));
		this.ltSData.Add(new UILogin.SAddress("AppStore专服（6008）", "203.0.113.29", 6008));
		this.ltServer.items.Clear();
		foreach (UILogin.SAddress current in this.ltSData)
		{
			this.ltServer.items.Add(current.Caption);
		}
		// Must equal a caption exactly, full-width brackets included, or no entry matches it.
		this.ltServer.value = "AppStore专服（6008）";
	}

	protected override void _OnShow()
	{
		if (this.goLogin)
		{
			this.goLogin.SetActive(false);
		}
		if (this.goLoading)
		{
			this.goLoading.SetActive(false);
		}
		this.edUserName.value = PlayerPrefs.GetString("SYUserID", string.Empty);
		this.edPassword.value = PlayerPrefs.GetString("SYUserPassword", string.Empty);
		// Defaults to index 1 when nothing is saved. -1 means no area, and an index missing from
		// config is reset to -1; either way OnClickLogin, DoingLogin and AutoLogin refuse to log
		// in.
		this.iCurChooseCountry = PlayerPrefs.GetInt("SY_LastChooseCCode", 1);
		if (this.iCurChooseCountry == -1)
		{
			this.lbArea.text = StringUtility.Localize(20000292, "请选择地区");
		}
		else
		{
			CfgDef.CFG_Countrycode cfgItemByIDX = Singleton<ConfCountrycode>.Instance.GetCfgItemByIDX(this.iCurChooseCountry);
			if (cfgItemByIDX == null)
			{
				this.lbArea.text = StringUtility.Localize(20000292, "请选择地区");
				this.iCurChooseCountry = -1;
			}
			else
			{
				this.lbArea.text = cfgItemByIDX.m_strName + " +" + cfgItemByIDX.m_strCode;
				// This area code is what every ZSDKStartLogin call in this form sends.
				Singleton<GameSystem>.Instance.mClient.mLoginMgr.strAreaCode = cfgItemByIDX.m_strCode;
			}
		}
		if (this.btGuest)
		{
			this.btGuest.gameObject.SetActive(false);
		}
		GameObject gameObject = GameObject.Find("Anchor_Center");
		if (gameObject != null)
		{
			Transform transform = gameObject.transform.Find("UISystem");
			if (transform != null)
			{
				GameObject gameObject2 = transform.gameObject;
				if (gameObject2)
				{
					bool @switch = ClientSwitchUtility.GetSwitch(ClientSwitchType.CST_DEBUG_UI_OBJ);
					gameObject2.SetActive(@switch);
				}
			}
		}
		if (Singleton<NetworkManager>.Instance.CurrentAction == NetworkAction.relogin)
		{
			// Invoke finds the method by name, so renaming AutoLogin breaks this silently.
			base.Invoke("AutoLogin", 0.5f);
		}
		else if (Singleton<GameSystem>.Instance.isGameIng)
		{
			this.ShowLoginBtn();
		}
		LoginMgr.iLoginType = 0;
		this.lbVersion.text = string.Concat(new string[]
		{
			"ver ",
			TagDef.BundleVersion,
			"(",
			TagDef.BundleVersionCode,
			")"
		});
		this.lbForGetPassWorld.text = StringUtility.Localize(10000090, "忘记密码");
		// Puts the tip icon left of the label with a 20-unit gap, e.g. label x 100 and width 80
		// give x 0.
		float x = this.lbForGetPassWorld.transform.localPosition.x - this.lbForGetPassWorld.width - 20f;
		this.goTipsForGet.transform.localPosition = new Vector3(x, this.goTipsForGet.transform.localPosition.y, this.goTipsForGet.transform.localPosition.z);
	}

	/// <summary>
	/// The action is re-checked because it may change during the 0.5 s delay. It is cleared on both
	/// paths so the auto-login runs at most once.
	/// </summary>
	private void AutoLogin()
	{
		if (Singleton<NetworkManager>.Instance.CurrentAction == NetworkAction.relogin)
		{
			if (this.iCurChooseCountry == -1)
			{
				Singleton<NetworkManager>.Instance.CurrentAction = NetworkAction.none;
				return;
			}
			ZSDK.Instance.ZSDKStartLogin(Singleton<GameSystem>.Instance.mClient.mLoginMgr.strAreaCode);
			Singleton<NetworkManager>.Instance.CurrentAction = NetworkAction.none;
			LoginMgr.bAutoLogin = true;
		}
	}

	/// <summary>
	/// Disables registration, hides the picker and pins the endpoint to a fixed address.
	/// </summary>
	private void SetClosedBetaVersion()
	{
		if (this.btnRegister != null)
		{
			this.btnRegister.enabled = false;
		}
		this.CloseChooseInfo();
		this.sIP = "203.0.113.29";
		this.sPort = 6010;
	}

	private void CloseChooseInfo()
	{
		if (this.ltServer != null)
		{
			this.ltServer.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// True once the online major version is equal to or below the local one.
	/// </summary>
	public bool BNotDownloadNewClient
	{
		get
		{
			return this.bNotDownloadNewClient;
		}
		set
		{
			this.bNotDownloadNewClient = value;
		}
	}

	public void CheckApkVersion()
	{
		base.StartCoroutine(this.crDownApkVerJson());
	}

	public void CheckApkLimit()
	{
		this.isHaveGMLimt = false;
		base.StartCoroutine(this.crDownApkLimitJson());
	}

	/// <summary>
	/// Reads the first object of a JSON array. An empty response or an empty array quits the
	/// application. Review keys that are missing stay empty strings.
	/// </summary>
	private IEnumerator crDownApkLimitJson()
	{
		if (!FunctionUtility.IsBreakWWW())
		{
			yield break;
		}
		string url = TagDef.GetUrlCheckLimit();
		UIWaitBlock.ShowUI(StringUtility.Localize(20000237, "Loading..."), 20f, false, true, true);
		WWW www = new WWW(url);
		yield return www;
		if (string.IsNullOrEmpty(www.text))
		{
			LogMgr.Log(128u, "apk Limit is not exist in gmtools");
			Application.Quit();
			yield break;
		}
		List<object> objList = MiniJSON.Json.Deserialize(www.text) as List<object>;
		if (objList == null || objList.Count == 0)
		{
			LogMgr.Log(128u, "apk Limit is not empty in gmtools");
			Application.Quit();
			yield break;
		}
		string isLimit = string.Empty;
		string sid = string.Empty;
		string sip = string.Empty;
		string sport = string.Empty;
		Dictionary<string, object> mapVersion = objList[0] as Dictionary<string, object>;
		if (mapVersion.ContainsKey("review"))
		{
			isLimit = mapVersion["review"].ToString();
		}
		int iResult = int.Parse(isLimit);
		// Only a "review" value of exactly 1 enables the limit and copies the review server
		// fields.
		TagDef.isLimit = (iResult == 1);
		if (TagDef.isLimit)
		{
			if (mapVersion.ContainsKey("review_sid"))
			{
				sid = mapVersion["review_sid"].ToString();
			}
			if (mapVersion.ContainsKey("review_sip"))
			{
				sip = mapVersion["review_sip"].ToString();
			}
			if (mapVersion.ContainsKey("review_sport"))
			{
				sport = mapVersion["review_sport"].ToString();
			}
			TagDef.review_sid = sid;
			TagDef.review_sip = sip;
			TagDef.review_sport = sport;
		}
		// A missing "multilang" key enables languages. An empty value disables them, and any other
		// value enables them only when it equals 1.
		string isOpenLanguage = string.Empty;
		if (mapVersion.ContainsKey("multilang"))
		{
			isOpenLanguage = mapVersion["multilang"].ToString();
			if (!string.IsNullOrEmpty(isOpenLanguage))
			{
				TagDef.isOpenLanguage = (int.Parse(isOpenLanguage) == 1);
			}
			else
			{
				TagDef.isOpenLanguage = false;
			}
		}
		else
		{
			TagDef.isOpenLanguage = true;
		}
		// Set only after a full parse, so it stays false on every early exit.
		this.isHaveGMLimt = true;
		yield break;
	}

	/// <summary>
	/// Compares "major" with BundleVersionCode as integers, e.g. online 12 and local 11 force an
	/// update, while 11 and 11 do not.
	/// </summary>
	private IEnumerator crDownApkVerJson()
	{
		if (!FunctionUtility.IsBreakWWW())
		{
			yield break;
		}
		string url = TagDef.GetUrlCheckVersion();
		UIWaitBlock.ShowUI(StringUtility.Localize(20000000, "检查版本..."), 20f, false, true, true);
		WWW www = new WWW(url);
		yield return www;
		if (string.IsNullOrEmpty(www.text))
		{
			LogMgr.Log(128u, "apk vision is not exist in gmtools");
			Application.Quit();
			yield break;
		}
		List<object> objList = MiniJSON.Json.Deserialize(www.text) as List<object>;
		if (objList == null || objList.Count == 0)
		{
			LogMgr.Log(128u, "apk vision is not empty in gmtools");
			Application.Quit();
			yield break;
		}
		string mainVer = string.Empty;
		string apkUrl = string.Empty;
		Dictionary<string, object> mapVersion = objList[0] as Dictionary<string, object>;
		if (mapVersion.ContainsKey("major"))
		{
			mainVer = mapVersion["major"].ToString();
		}
		if (mapVersion.ContainsKey("download"))
		{
			apkUrl = mapVersion["download"].ToString();
		}
		int iOnlineMainVer = int.Parse(mainVer);
		int iLocalMainVer = int.Parse(TagDef.BundleVersionCode);
		if (iOnlineMainVer <= iLocalMainVer)
		{
			this.BNotDownloadNewClient = true;
		}
		else
		{
			UIWaitBlock.HideUI();
			this.BNotDownloadNewClient = false;
			// The download URL travels as the message data and is read back in OnConfirmDownObb.
			UIMessageBox.ShowMessageOk(StringUtility.Localize(20000001, "提示"), StringUtility.Localize(20000002, "游戏客户端必须更新才能继续游戏!"), base.gameObject, "OnConfirmDownObb", apkUrl, null);
		}
		yield break;
	}

	/// <summary>
	/// Opens the download URL and quits so the outdated client cannot continue.
	/// </summary>
	public void OnConfirmDownObb(UIMessageBox.Message msg)
	{
		string url = msg.data.ToString();
		Application.OpenURL(url);
		Application.Quit();
	}

	public void InitSDKCore()
	{
		base.StartCoroutine(this.crPlatformInitialize());
	}

	/// <summary>
	/// Initializes the SDK only once and polls every 0.2 s. The loop ends only when bInited turns
	/// true.
	/// </summary>
	private IEnumerator crPlatformInitialize()
	{
		UIWaitBlock.ShowUI(StringUtility.Localize(20000003, "初始化内嵌平台..."), 8f, true, false, true);
		if (!ZSDK.Instance.bInited)
		{
			ZSDK.Instance.ZSDKInitialize();
		}
		while (!ZSDK.Instance.bInited)
		{
			yield return new WaitForSeconds(0.2f);
		}
		UIWaitBlock.HideUI();
		yield break;
	}

	public void DownBroadcast()
	{
		base.StartCoroutine(this.crShowUIBroadcast());
	}

	private IEnumerator crShowUIBroadcast()
	{
		if (this.bAlreadyShowedBroadCast)
		{
			yield break;
		}
		// The flag is set before the request, so a second call made while the fetch is pending
		// returns at once.
		this.bAlreadyShowedBroadCast = true;
		WWW wwwBroadCast = new WWW(TagDef.GetUrlGMNotice());
		yield return wwwBroadCast;
		UIWaitBlock.HideUI();
		if (string.IsNullOrEmpty(wwwBroadCast.text))
		{
			// Every path that shows no broadcast sets this flag; when the form is shown, the flag
			// is left to it.
			UILogin.bCloseedShowBroadCast = true;
			yield break;
		}
		GameObject goForm = UIFormRes.GetUIForm("UIBroadCast", "Prefab/UIBroadCast", "Anchor_Center_Up");
		if (!goForm)
		{
			UILogin.bCloseedShowBroadCast = true;
			yield break;
		}
		UIBroadcast frBC = goForm.GetComponent<UIBroadcast>();
		if (!frBC)
		{
			UILogin.bCloseedShowBroadCast = true;
			yield break;
		}
		Singleton<UIFormManager>.Instance.ShowUIFormModal(frBC, UIForm.ShowHideDirection.none);
		frBC.ParseAndShowJson(wwwBroadCast.text);
		yield break;
	}

	/// <summary>
	/// Marks the game as running, preloads glyphs and restores the area. A saved mode of 1 logs in
	/// with the stored account if both fields are non-empty, and 2 starts a guest login. Anything
	/// else falls through to the login button.
	/// </summary>
	public void BeginGame()
	{
		this.lstAllCityName = Singleton<ConfCountrycode>.Instance.GetAllAreaName();
		// Ticks are 100 ns units of local time.
		AssetUpdate.lLastResCheckTime = DateTime.Now.Ticks;
		Singleton<GameSystem>.Instance.isGameIng = true;
		this.FixBrokenWord();
		this.iCurChooseCountry = PlayerPrefs.GetInt("SY_LastChooseCCode", 1);
		if (this.iCurChooseCountry == -1)
		{
			this.lbArea.text = StringUtility.Localize(20000292, "请选择地区");
			this.ShowLoginBtn();
		}
		else
		{
			CfgDef.CFG_Countrycode cfgItemByIDX = Singleton<ConfCountrycode>.Instance.GetCfgItemByIDX(this.iCurChooseCountry);
			if (cfgItemByIDX == null)
			{
				this.lbArea.text = StringUtility.Localize(20000292, "请选择地区");
				this.iCurChooseCountry = -1;
				this.ShowLoginBtn();
			}
			else
			{
				this.lbArea.text = cfgItemByIDX.m_strName + " +" + cfgItemByIDX.m_strCode;
				Singleton<GameSystem>.Instance.mClient.mLoginMgr.strAreaCode = cfgItemByIDX.m_strCode;
				int @int = PlayerPrefs.GetInt("SYisAduoLogin", 0);
				if (@int == 1)
				{
					string @string = PlayerPrefs.GetString("SYUserID");
					string string2 = PlayerPrefs.GetString("SYUserPassword");
					if (@string != null && string2 != null && @string.Length > 0 && string2.Length > 0)
					{
						this.DoingLogin(@string, string2);
						return;
					}
				}
				else if (@int == 2)
				{
					UIWaitBlock.ShowUI(StringUtility.Localize(20000011, "连接服务器..."), 60f, false, false, true);
					string string3 = PlayerPrefs.GetString("SYGAMEUserID", string.Empty);
					ZSDK.Instance.ZSDKStartVisLogin(string3);
					return;
				}
				this.ShowLoginBtn();
			}
		}
	}

	/// <summary>
	/// The glyph text is loaded once and cached. Requesting its characters puts them in the dynamic
	/// font texture before any text needs them.
	/// </summary>
	public void FixBrokenWord()
	{
		if (this.chineseTxt == null)
		{
			this.chineseTxt = (Resources.Load("SetupRes/Config/FixBrokenWord") as TextAsset).ToString();
		}
		this.baseFont.dynamicFont.RequestCharactersInTexture(this.chineseTxt);
	}

	public void ShowLoginBtn()
	{
		this.ReSetCanLogin();
		if (this.goLogin)
		{
			this.goLogin.SetActive(true);
		}
		if (this.goLoading)
		{
			this.goLoading.SetActive(false);
		}
		if (this.btGuest)
		{
			// The guest button is shown only under the review limit.
			if (TagDef.isLimit)
			{
				this.btGuest.gameObject.SetActive(true);
			}
			else
			{
				this.btGuest.gameObject.SetActive(false);
			}
		}
		if (this.ul_language)
		{
			int languageID = LoginMgr.LanguageID;
			// The label names the other language: entry 1 unless ID 1 is current, in which case
			// entry 2.
			if (languageID != 1)
			{
				CfgDef.CFG_Language cfgItemByIDX = Singleton<ConfLanguage>.Instance.GetCfgItemByIDX(1);
				if (cfgItemByIDX != null)
				{
					this.ul_language.text = cfgItemByIDX.m_strName;
				}
			}
			else
			{
				CfgDef.CFG_Language cfgItemByIDX2 = Singleton<ConfLanguage>.Instance.GetCfgItemByIDX(2);
				if (cfgItemByIDX2 != null)
				{
					this.ul_language.text = cfgItemByIDX2.m_strName;
				}
			}
		}
		if (this.goLanguage)
		{
			this.goLanguage.SetActive((!TagDef.isOpenLanguage) ? false : true);
		}
		if (this.ul_Local)
		{
			this.ul_Local.text = StringUtility.Localize(40010060, "国家/地区");
		}
		if (this.ul_Number)
		{
			this.ul_Number.text = ((!(this.edUserName.value == string.Empty)) ? this.edUserName.value : StringUtility.Localize(10000146, "手机号码"));
		}
		if (this.ul_Password && this.edPassword.value == string.Empty)
		{
			// The placeholder is written only while no password is entered, so a restored password
			// is not overwritten.
			this.ul_Password.text = StringUtility.Localize(10000092, "输入密码");
		}
		if (this.lbForGetPassWorld)
		{
			this.lbForGetPassWorld.text = StringUtility.Localize(10000090, "忘记密码?");
			float x = this.lbForGetPassWorld.transform.localPosition.x - this.lbForGetPassWorld.width - 20f;
			this.goTipsForGet.transform.localPosition = new Vector3(x, this.goTipsForGet.transform.localPosition.y, this.goTipsForGet.transform.localPosition.z);
		}
		if (this.ul_Guest)
		{
			this.ul_Guest.text = StringUtility.Localize(10000095, "游客登录");
		}
		if (this.ul_Login)
		{
			this.ul_Login.text = StringUtility.Localize(50070006, "登          录");
		}
	}

	/// <summary>
	/// Guards against repeat submits. It is cleared 0.5 s after a submit, or by ShowLoginBtn.
	/// </summary>
	private bool bLogin = false;

	/// <summary>
	/// Checks area, account and password in that order. A failure shows a message and leaves bLogin
	/// false. On success the resource check runs first, and login continues in
	/// OnCheckUpdateCallBack.
	/// </summary>
	public void OnClickLogin()
	{
		if (this.bLogin)
		{
			return;
		}
		if (this.iCurChooseCountry == -1)
		{
			string message = StringUtility.Localize(20000292, "请选择地区");
			UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"), message, (UIMessageBox.Callback)null, null);
		}
		else
		{
			string value = this.edUserName.value;
			if (value == string.Empty || value.Length == 0)
			{
				string message2 = StringUtility.Localize(20000163, "请输入账号！");
				UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"), message2, (UIMessageBox.Callback)null, null);
			}
			else
			{
				UILogin.UserID = value;
				string value2 = this.edPassword.value;
				if (value2 == string.Empty || value2.Length == 0)
				{
					string message3 = StringUtility.Localize(20000164, "请输入密码！");
					UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"), message3, (UIMessageBox.Callback)null, null);
				}
				else
				{
					UILogin.UserPassWord = value2;
					UIWaitBlock.ShowUI(StringUtility.Localize(20000011, "连接服务器..."), 60f, false, false, true);
					this.bLogin = true;
					AssetUpdate.CheckResUpdate(new CfgDef.ResCheckCallBack(this.OnCheckUpdateCallBack));
					base.Invoke("ReSetCanLogin", 0.5f);
				}
			}
		}
	}

	public void ReSetCanLogin()
	{
		this.bLogin = false;
	}

	public void OnClickRegister()
	{
		UIRegister uIRegister = UIFormManager.OpenForm<UIRegister>(UILayerType.LATER_UP, UIForm.ShowHideDirection.none, UIForm.ShowHideDirection.none, UIAnchorType.CENTER, true, null, true, null);
		if (uIRegister != null)
		{
			uIRegister.InitUi(false);
		}
	}

	/// <summary>
	/// The first matching caption wins; with no match the endpoint and label stay unchanged.
	/// </summary>
	public void OnSelectionChange()
	{
		foreach (UILogin.SAddress current in this.ltSData)
		{
			if (current.Caption == this.ltServer.value)
			{
				this.lbCurChoose.text = this.ltServer.value;
				this.sIP = current.IP;
				this.sPort = current.Port;
				break;
			}
		}
	}

	/// <summary>
	/// Does nothing without an area. Otherwise it stores the credentials in the statics before
	/// starting the SDK login.
	/// </summary>
	private void DoingLogin(string username, string userpass)
	{
		if (this.iCurChooseCountry == -1)
		{
			return;
		}
		UILogin.UserID = username;
		UILogin.UserPassWord = userpass;
		UIWaitBlock.ShowUI(StringUtility.Localize(20000011, "连接服务器..."), 60f, false, false, true);
		ZSDK.Instance.ZSDKStartLogin(Singleton<GameSystem>.Instance.mClient.mLoginMgr.strAreaCode);
	}

	public void OnClickForgetPass()
	{
		UIRegister uIRegister = UIFormManager.OpenForm<UIRegister>(UILayerType.LATER_UP, UIForm.ShowHideDirection.none, UIForm.ShowHideDirection.none, UIAnchorType.CENTER, true, null, true, null);
		if (uIRegister != null)
		{
			uIRegister.InitUi(true);
		}
	}

	public void OnClickGuest()
	{
		UIWaitBlock.ShowUI(StringUtility.Localize(20000011, "连接服务器..."), 60f, false, false, true);
		string @string = PlayerPrefs.GetString("SYGAMEUserID", string.Empty);
		ZSDK.Instance.ZSDKStartVisLogin(@string);
	}

	public void SetProgress(float fVal)
	{
		if (this.spLoading)
		{
			this.spLoading.fillAmount = fVal;
		}
		if (this.lbLoading)
		{
			// The cast truncates, e.g. 0.999 shows "99%".
			this.lbLoading.text = (int)(fVal * 100f) + "%";
		}
	}

	public void ShowLoading()
	{
		if (this.goLoading)
		{
			this.goLoading.SetActive(true);
		}
		if (this.lbLoading)
		{
			this.lbLoading.text = "0%";
		}
		if (this.spLoading)
		{
			this.spLoading.fillAmount = 0f;
		}
	}

	public void SetShowTitle(string strMsg)
	{
		if (this.lbLoading)
		{
			this.lbLoading.text = strMsg;
		}
	}

	public void OnClickChooseArea()
	{
		// The list is re-read on every open so names follow the current language.
		this.lstAllCityName = Singleton<ConfCountrycode>.Instance.GetAllAreaName();
		UIPopupListUnity.ShowUI(this.lstAllCityName, this.iCurChooseCountry, base.gameObject, "OnChooseAreaBack", StringUtility.Localize(10000174, "请选择国家或地区"));
	}

	/// <summary>
	/// The new index is kept even when the lookup fails, but it is saved only when the lookup
	/// succeeds. The lookup is by area name, not by index as in _OnShow.
	/// </summary>
	public void OnChooseAreaBack(int iChoose)
	{
		if (this.iCurChooseCountry != iChoose)
		{
			this.iCurChooseCountry = iChoose;
			CfgDef.CFG_Countrycode cfgItemByAreaName = Singleton<ConfCountrycode>.Instance.GetCfgItemByAreaName(this.iCurChooseCountry);
			if (cfgItemByAreaName != null)
			{
				this.lbArea.text = cfgItemByAreaName.m_strName + " +" + cfgItemByAreaName.m_strCode;
				Singleton<GameSystem>.Instance.mClient.mLoginMgr.strAreaCode = cfgItemByAreaName.m_strCode;
				PlayerPrefs.SetInt("SY_LastChooseCCode", this.iCurChooseCountry);
			}
		}
	}

	public void OnClickChooseLanguage()
	{
		// The language list is fetched once and then cached, unlike the area list.
		if (this.lstAllLanguageName == null || this.lstAllLanguageName.Count == 0)
		{
			this.lstAllLanguageName = Singleton<ConfLanguage>.Instance.GetAllLanguageName();
		}
		this.iCurChooseLanguage = LoginMgr.LanguageID;
		UILanguageList.ShowUI(this.lstAllLanguageName, this.iCurChooseLanguage, base.gameObject, "OnChooseLanguageBack", StringUtility.Localize(10000175, "请选择语言"));
	}

	/// <summary>
	/// On a real change it saves the choice, reloads language-dependent configs, hides all forms
	/// and reopens UILogin so its text is localized again. The reloads run after LanguageID is set.
	/// </summary>
	public void OnChooseLanguageBack(int iChoose)
	{
		if (this.iCurChooseLanguage != iChoose)
		{
			this.iCurChooseLanguage = iChoose;
			CfgDef.CFG_Language cfgItemByIDX = Singleton<ConfLanguage>.Instance.GetCfgItemByIDX(this.iCurChooseLanguage);
			if (cfgItemByIDX != null && LoginMgr.LanguageID != cfgItemByIDX.m_idx)
			{
				LoginMgr.LanguageID = cfgItemByIDX.m_idx;
				PlayerPrefs.SetInt("SY_LastChooseLanguage", cfgItemByIDX.m_idx);
				ConfigMgr.UpdateLanguage();
				Singleton<BaseDataMgr>.Instance.LanguageChange();
				Singleton<ConfStore>.Instance.LanguageChange();
				Singleton<ConfCharge>.Instance.LanguageChange();
				Singleton<ConfCity>.Instance.LanguageChange();
				Singleton<ConfResCode>.Instance.LanguageChange();
				Singleton<ConfCareer>.Instance.LanguageChange();
				Singleton<ConfCountrycode>.Instance.LanguageChange();
				Singleton<UIFormManager>.Instance.HideAllForms();
				UIFormManager.OpenForm<UILogin>(UILayerType.LATER_UP, UIForm.ShowHideDirection.none, UIForm.ShowHideDirection.none, UIAnchorType.CENTER, true, null, true, null);
			}
		}
	}

	/// <summary>
	/// False continues straight to SDK login. True asks for a restart, with the OnConfirmExit
	/// callback sent to the UIRoot object.
	/// </summary>
	public void OnCheckUpdateCallBack(bool bUpdate)
	{
		if (!bUpdate)
		{
			ZSDK.Instance.ZSDKStartLogin(Singleton<GameSystem>.Instance.mClient.mLoginMgr.strAreaCode);
		}
		else
		{
			UIWaitBlock.HideUI();
			UIRoot uIRoot = UnityEngine.Object.FindObjectOfType<UIRoot>();
			if (uIRoot != null)
			{
				UIMessageBox.ShowMessageOk(StringUtility.Localize(20000001, "提示"), StringUtility.Localize(20000321, "游戏有更新，请完全结束进程后重新启动。谢谢！"), uIRoot.gameObject, "OnConfirmExit", null, null);
			}
		}
	}

	/// <summary>
	/// Server picker entry; Caption is its lookup key.
	/// </summary>
	private struct SAddress
	{
		public string Caption;

		public string IP;

		public int Port;

		public SAddress(string caption, string ip, int port)
		{
			this.Caption = caption;
			this.IP = ip;
			this.Port = port;
		}
	}
}
