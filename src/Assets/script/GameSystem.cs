using System.Text;
using UnityEngine;
using System.Collections.Generic;
using System.Security.Cryptography;

/// <summary>
/// Base for game modes. Every hook is a no-op, so a mode overrides only the ones it needs.
/// </summary>
public class GameMode
{
	public virtual void Init() {}
	public virtual void OnUpdate(){}
	public virtual void OnLateUpdate() {}
    	public virtual void OnModeExit(GameMode newMode) {}
    	public virtual string GetMusic() { return string.Empty; }
    	public virtual void OnDisconnect() { }
}

public class GameSystem : Singleton<GameSystem>
{
    public interface FocusChangeListener
    {
        void OnApplicationFocus(bool isFocus);
    }

    private List<FocusChangeListener> lstListeners = new List<FocusChangeListener>();

    public VDebugStatus mVDebug { get; private set; }
    public Client mClient { get; private set; }

    public bool mClientOnly = false;
    public GameObject mEngineFramework;
    public bool isGameIng;

    /// <summary>
    /// Duplicate registrations are ignored, so each listener is notified at most once per focus
    /// change.
    /// </summary>
    public void AddListener(FocusChangeListener lsn)
    {
        if (!lstListeners.Contains(lsn))
        {
            lstListeners.Add(lsn);
        }
    }

    public void RemoveListener(FocusChangeListener lsn)
    {
        lstListeners.Remove(lsn);
    }

    public void NotifyApplicationFocus(bool isFocus)
    {
        if (lstListeners.Count <= 0)
        {
            return;
        }

        // Listeners must not add or remove listeners from inside OnApplicationFocus, because
        // changing a List during foreach throws.
        foreach (FocusChangeListener lsn in lstListeners)
        {
            lsn.OnApplicationFocus(isFocus);
        }
    }

    public void Start()
    {
        // The language is resolved before any manager starts. The login form is opened last, only
        // after UIFormManager has been initiated.
        UseLanguage();
    	SetHighFrameRate(false);
        Application.runInBackground = true;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        isGameIng = false;
        this.mVDebug = new VDebugStatus();

        this.mClient = new Client();

        Singleton<GameAudio>.Instance.Initiate();
        Singleton<TableStyleMgr>.Instance.Initiate();
        Singleton<NetworkManager>.Instance.Initiate();
        Singleton<GPSManager>.Instance.Initiate();
		Singleton<PortraitManager>.Instance.Initiate();
        Singleton<RemindManager>.Instance.Initiate();
        Singleton<NoticeManager>.Instance.Initiate();

        //UI
        Singleton<UIFormManager>.Instance.Initiate();

        // open from the login form
        UIFormManager.OpenForm<UILogin>(UILayerType.LATER_UP, UIForm.ShowHideDirection.none, UIForm.ShowHideDirection.none, UIAnchorType.CENTER);

    }

    public void InitClient()
    {
        Singleton<GameAudio>.Instance.OnSceneLoad();
    }

    public void Update()
    {
        if (Singleton<UIFormManager>.Instance.IsUIActived())
        {
            _HandleInput();
        }

        // mClient stays null until Start has run.
        if (this.mClient != null)
        {
            this.mClient.Update();
        }

        RemindManager.Instance.Update();
        GPSManager.Instance.Update();
        NetworkManager.Instance.Update();

        UIFormManager.Instance.OnUpdate(Time.deltaTime);
    }

    public void UseLanguage()
    {
        // If the native language lookup fails, the exception is swallowed and the saved choice
        // below still applies.
        try
        {
            LoginMgr.LanguageNameCode = NativeTools.GetTools().GetLanguageEnv();
            LoginMgr.GetSystemLanguage(LoginMgr.LanguageNameCode);
        }
        catch(System.Exception ex)
        {
            string str = ex.ToString();
        }

        // -1 means no choice was saved. A saved choice overrides the system language.
        int langInt = PlayerPrefs.GetInt("SY_LastChooseLanguage", -1);
        if(-1 != langInt)
        {
            LoginMgr.LanguageID = langInt;
        }
    }

    public void SetHighFrameRate(bool Enable)
    {
        // Enable is not used, so the target is 45 fps either way.
        Application.targetFrameRate = 45;
    }

    public void LateUpdate()
    {
        if (this.mClient != null)
        {
            this.mClient.LateUpdate();
        }
    }

    public void DebugDraw()
    {

    }

    public void Exit()
    {
        if (this.mClient != null)
        {
            this.mClient.Exit();
        }

        Singleton<NetworkManager>.Instance.Disconnect(false);

        if (this.mEngineFramework != null)
        {
            GameObject.DestroyObject(this.mEngineFramework);

        }
        // Clears the stored singleton reference after the client, network and framework are shut
        // down.
        _instance = null;
    }

    void _HandleInput()
    {
    }

    /// <summary>
    /// Each byte becomes two uppercase hex digits and the whole string is then lowercased, giving
    /// 32 characters. For example, byte 0x0A becomes "A", is padded to "0A" and ends as "0a".
    /// </summary>
    public static string GetMD5(string sDataIn)
    {
        MD5CryptoServiceProvider md5Hasher = new MD5CryptoServiceProvider();
        byte[] arrbytHashValue = md5Hasher.ComputeHash(System.Text.Encoding.UTF8.GetBytes(sDataIn));
        md5Hasher.Clear();
        string sHashValue = string.Empty;
        for (int i = 0; i < arrbytHashValue.Length; i++)
        {
            sHashValue += arrbytHashValue[i].ToString("X").PadLeft(2, '0');
        }
        return sHashValue.ToLower();
    }
}
