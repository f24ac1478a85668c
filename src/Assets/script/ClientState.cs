using UnityEngine;
using Assets.Code.AutoUpdateRes;
using AutoUpdateRes;

/// <summary>
/// Startup state that fetches the notice text. It shows a wait block, asks the login UI to download
/// the notice, and waits until the notice is closed.
/// </summary>
public class ClientBroadcast : Singleton<ClientBroadcast>, IFSMState<EngineFramework> {

    private UILogin loginUI;

    public void Enter(EngineFramework ent) {

        // When the limit flag is set, the notice step is skipped entirely. The return keeps the
        // wait block from being shown.
        if (TagDef.isLimit)
        {
            Singleton<GameSystem>.Instance.mEngineFramework.GetComponent<EngineFramework>().ChangeState(ECLIENTSTATE.ECLIENT_STATE_DOWNLOAD);
            return;
        }

        //显示遮蔽UI
        string content = StringUtility.Localize(20000004, "获取公告信息...");
        UIWaitBlock.ShowUI(content, 8, true, false);

        // A GameObject named UILogin must exist, or GetComponent is called on null. The check
        // below covers only a missing component.
        loginUI = GameObject.Find("UILogin").GetComponent<UILogin>();
        if (loginUI != null)
        {
            loginUI.DownBroadcast();
        }
    }

    public void Execute(EngineFramework ent) {

        // This is polled every frame, so the state holds until the login UI reports the notice was
        // closed.
        if (UILogin.bCloseedShowBroadCast)
        {
            Singleton<GameSystem>.Instance.mEngineFramework.GetComponent<EngineFramework>().ChangeState(ECLIENTSTATE.ECLIENT_STATE_DOWNLOAD);
        }

    }

    public void Exit(EngineFramework ent) {
        loginUI = null;
    }

}

//客户端下载阶段
public class ClientResDownLoad : Singleton<ClientResDownLoad>, IFSMState<EngineFramework>
{
    /// <summary>
    /// Set in Enter. Execute reads it without a check, so the GameFramework object must carry an
    /// AssetUpdate.
    /// </summary>
    AssetUpdate m_AsUpdate = null;

    public void Enter(EngineFramework ent)
    {
        //显示遮蔽UI
        GameObject frameObject = GameObject.Find("GameFramework");
        m_AsUpdate = frameObject.GetComponent<AssetUpdate>() as AssetUpdate;

        string content = StringUtility.Localize(20000150, "获取配置信息...");
        UIWaitBlock.ShowUI(content, 8, true, false);
    }

    public void Execute(EngineFramework ent)
    {
        if (m_AsUpdate.NeedOpenUpdateDlg)
        {
            UIWaitBlock.HideUI();

            m_AsUpdate.ShowUpdateDlg();
            // The flag is cleared after opening so the dialog opens once per request, not every
            // frame.
            m_AsUpdate.NeedOpenUpdateDlg = false;
        }
        if (m_AsUpdate.ResUpdateDone)
        {
            UIWaitBlock.HideUI();

            ent.ChangeState(ECLIENTSTATE.ECLIENT_STATE_INIT);
        }
    }

    public void Exit(EngineFramework ent)
    {
    }

} 

//客户端初始化阶段
public class ClientInit : Singleton<ClientInit>, IFSMState<EngineFramework>
{
    public void Enter(EngineFramework ent)
    {
        // This state does no work of its own and passes straight on to data loading.
        Singleton<GameSystem>.Instance.mEngineFramework.GetComponent<EngineFramework>().ChangeState(ECLIENTSTATE.ECLIENT_STATE_LOADDATA);
    }

    public void Execute(EngineFramework ent)
    {

    }

    public void Exit(EngineFramework ent)
    {

    }

} 

//客户端数据加载阶段
public class ClientLoadData : Singleton<ClientLoadData>, IFSMState<EngineFramework>
{
    public void Enter(EngineFramework ent)
    {
        ResLoaderMgr.Instance.LoadAllConfig();
    }

    public void Execute(EngineFramework ent)
    {
        // 底层资源快速加载
        ResLoaderMgr.Instance.TickUpdate();
        // TickUpdate must run every frame for loading to advance. The state only leaves once all
        // config reports done.
        if (ResLoaderMgr.Instance.LoadConfigDone())
        {
            GameObject loginholder = GameObject.Find("UILogin");
            if (loginholder != null)
            {
                UILogin loginUI = loginholder.GetComponent<UILogin>() as UILogin;
                if (loginUI != null)
                {
                    // The bar is filled to full before switching, because the login UI is left
                    // behind next.
                    loginUI.SetProgress(1.0f);
                }
            }

            Singleton<GameSystem>.Instance.mEngineFramework.GetComponent<EngineFramework>().ChangeState(ECLIENTSTATE.ECLIENT_STATE_GAMEING);
        }
    }

    public void Exit(EngineFramework ent)
    {

    }

} 

// 启动SDK Core
public class ClientInitSDKCore : Singleton<ClientInitSDKCore>, IFSMState<EngineFramework>
{
    public void Enter(EngineFramework ent)
    {
        UILogin loginUI = GameObject.Find("UILogin").GetComponent<UILogin>() as UILogin;
        if (loginUI != null)
        {
            loginUI.InitSDKCore();
        }
    }

    public void Execute(EngineFramework ent)
    {
        if (ZSDK.Instance.bInited)
        {            
            // Client init runs only after the SDK reports it is initialized, and before moving on
            // to the server zone step.
            Singleton<GameSystem>.Instance.InitClient();
            Singleton<GameSystem>.Instance.mEngineFramework.GetComponent<EngineFramework>().ChangeState(ECLIENTSTATE.ECLIENT_STATE_DOWNSEVERZONE);
        }
    }

    public void Exit(EngineFramework ent)
    {

    }

} 

//客户端逻辑阶段
public class ClientGameing : Singleton<ClientGameing>, IFSMState<EngineFramework>
{
    public void Enter(EngineFramework ent)
    {
        //隐藏登录界面
        GameObject loginholder = GameObject.Find("UILogin");
        if (loginholder != null)
        {
            UILogin loginUI = loginholder.GetComponent<UILogin>() as UILogin;
            if (loginUI != null)
            {
                loginUI.BeginGame(); 
            }
        }

    }

    public void Execute(EngineFramework ent)
    {

    }

    public void Exit(EngineFramework ent)
    {

    }

} 
