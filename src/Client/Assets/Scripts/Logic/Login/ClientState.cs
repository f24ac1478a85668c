using UnityEngine;
using GameProtocol;

// 内部封装驱动状态机
public class FSM<T>
{
    private T fsmEntity;

    private IFSMState<T> currentState;
    private IFSMState<T> autoChangeState;

    public FSM(T inst)
    {
        fsmEntity = inst;
    }

    public void SetCurrentState(IFSMState<T> state)
    {
        currentState = state;
    }
    public void SetPreviousState(IFSMState<T> state)
    {
    }
    public void AutoChangeState(IFSMState<T> state)
    {
        autoChangeState = state;
    }

    /// <summary>
    /// A queued AutoChangeState wins. That Update performs the change and skips Execute, so the new
    /// state first executes on the next frame.
    /// </summary>
    public void Update()
    {
        if (autoChangeState != null)
        {
            ChangeState(autoChangeState);
            autoChangeState = null;
            return;
        }

        if (currentState != null)
        {
            currentState.Execute(fsmEntity);
        }
    }

    /// <summary>
    /// 状态切换
    /// </summary>
    public void ChangeState(IFSMState<T> state)
    {
        // A null state is logged and ignored, leaving the current state running. Otherwise the old
        // state exits before the new one enters.
        if (state == null)
        {
            Utilities.DebugLogError("The State is null!!!!");
            return;
        }

        if (currentState != null)
        {
            currentState.Exit(fsmEntity);
        }

        currentState = state;
        currentState.Enter(fsmEntity);
    }

    public void Dispose()
    {
        // Clears the state without calling its Exit.
        currentState = null;
    }
}

/** 检测版本更新 **/
public class ClientCheckVersion : Singleton<ClientCheckVersion>, IFSMState<EngineFramework>
{
    private UILogin loginUI = null;

    public void Enter(EngineFramework ent)
    {
        loginUI = GameObject.Find("UILogin").GetComponent<UILogin>();
        if (loginUI != null)
        {
            loginUI.CheckApkVersion();
        }
    }

    public void Execute(EngineFramework ent)
    {
        // Polled every frame until the login form reports that no new client is to be downloaded.
        if (loginUI != null && loginUI.BNotDownloadNewClient)
        {
            Singleton<GameSystem>.Instance.mEngineFramework.GetComponent<EngineFramework>().ChangeState(ECLIENTSTATE.ECLIENT_STATE_INITSDKCORE);
        }
    }

    public void Exit(EngineFramework ent)
    {
        loginUI = null;
    }
}
/** 用户协议状态机 **/
public class ClientContract : Singleton<ClientContract>, IFSMState<EngineFramework>
{
    public bool m_Sure = false;
    public void Enter(EngineFramework ent)
    {
        // Reset on every entry so an earlier confirmation does not carry over.
        m_Sure = false;
        string tagValue = PlayerPrefs.GetString("ZKVersion");
        int iAgree = PlayerPrefs.GetInt("XyAgree");

        // The contract is skipped only when the stored ZKVersion equals the current BundleVersion
        // and XyAgree is 1. An empty or different version, or any other agree value, shows it.
        bool showFlag = false;
        if (string.IsNullOrEmpty(tagValue))
        {
            showFlag = true;
        }
        else if (tagValue != TagDef.BundleVersion)
        {
            showFlag = true;
        }
        if (iAgree != 1)
        {
            showFlag = true;
        }

        if (!showFlag)
        {
            Singleton<GameSystem>.Instance.mEngineFramework.GetComponent<EngineFramework>().ChangeState(ECLIENTSTATE.ECLIENT_STATE_DOWNSEVERZONE);
        }
    }

    public void Execute(EngineFramework ent)
    {
        // After confirmation the prefs are read again, and the state moves on only once they pass
        // the same test as in Enter.
        if (m_Sure)
        {
            string tagValue = PlayerPrefs.GetString("ZKVersion");
            int iAgree = PlayerPrefs.GetInt("XyAgree");

            bool showFlag = false;
            if (string.IsNullOrEmpty(tagValue))
            {
                showFlag = true;
            }
            else if (tagValue != TagDef.BundleVersion)
            {
                showFlag = true;
            }
            if (iAgree != 1)
            {
                showFlag = true;
            }

            if (!showFlag)
            {
                Singleton<GameSystem>.Instance.mEngineFramework.GetComponent<EngineFramework>().ChangeState(ECLIENTSTATE.ECLIENT_STATE_DOWNSEVERZONE);
            }
        }
    }

    public void Exit(EngineFramework ent)
    {

    }
}

/** 下载游戏服务器列表 **/
public class ClientDownGameZone : Singleton<ClientDownGameZone>, IFSMState<EngineFramework>
{
    private UILogin loginUI = null;
    public void Enter(EngineFramework ent)
    {
        loginUI = GameObject.Find("UILogin").GetComponent<UILogin>();
        if (loginUI != null)
        {
            loginUI.CheckApkLimit();
        }
    }
    public void Execute(EngineFramework ent)
    {
        // Polled every frame until the login form sets isHaveGMLimt.
        if (loginUI != null && loginUI.isHaveGMLimt)
        {
            Singleton<GameSystem>.Instance.mEngineFramework.GetComponent<EngineFramework>().ChangeState(ECLIENTSTATE.ECLIENT_STATE_DOWNBROADCAST);
        }
    }
    public void Exit(EngineFramework ent)
    {

    }
}
