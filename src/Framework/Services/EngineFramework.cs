using System;
using UnityEngine;

// 客户端启动阶段
public enum ECLIENTSTATE
{
    ECLIENT_STATE_CHECKVERSION,     // 检测版本更新
    ECLIENT_STATE_CONTRACT,         // 用户协议
    ECLIENT_STATE_INITSDKCORE,      // 启动SDK Core
    ECLIENT_STATE_DOWNSEVERZONE,    // 下载游戏服务器列表（审核开关）
    ECLIENT_STATE_DOWNBROADCAST,    // 公告
    ECLIENT_STATE_DOWNLOAD,         // 资源下载
    ECLIENT_STATE_INIT,             // 初始化
    ECLIENT_STATE_LOADDATA,         // 数据加载
    ECLIENT_STATE_GAMEING,          // 逻辑阶段
}

// 引擎入口：挂在场景的 "GameFramework" 物体上，驱动客户端状态机和 GameSystem
public class EngineFramework : MonoBehaviour
{
    // 心跳间隔（秒）
    private const float HEART_BEAT_TIME = 5.0f;

    private FSM<EngineFramework> m_FSM;

    void Awake()
    {
        // Keeps the engine entry alive across scene loads.
        DontDestroyOnLoad(gameObject);
        TagDef.LoadSettings();
        m_FSM = new FSM<EngineFramework>(this);
        // Set in Awake so GameSystem has the object before any Start runs.
        Singleton<GameSystem>.Instance.mEngineFramework = gameObject;
    }

    void Start()
    {
        // GameSystem 打开登录界面，状态机从下一帧的版本检测开始
        Singleton<GameSystem>.Instance.Start();
        m_FSM.AutoChangeState(Singleton<ClientCheckVersion>.Instance);
    }

    void Update()
    {
        m_FSM.Update();
        Singleton<GameSystem>.Instance.Update();
    }

    void LateUpdate()
    {
        Singleton<GameSystem>.Instance.LateUpdate();
    }

    void OnApplicationFocus(bool isFocus)
    {
        Singleton<GameSystem>.Instance.NotifyApplicationFocus(isFocus);
    }

    void OnApplicationQuit()
    {
        // Heartbeat stops first so no ping is sent while the state machine and GameSystem shut
        // down.
        StopHeartBeat();
        m_FSM.Dispose();
        Singleton<GameSystem>.Instance.Exit();
    }

    public void ChangeState(ECLIENTSTATE state)
    {
        // A value outside the enum changes nothing.
        switch (state)
        {
            case ECLIENTSTATE.ECLIENT_STATE_CHECKVERSION:
                m_FSM.ChangeState(Singleton<ClientCheckVersion>.Instance);
                break;
            case ECLIENTSTATE.ECLIENT_STATE_CONTRACT:
                m_FSM.ChangeState(Singleton<ClientContract>.Instance);
                break;
            case ECLIENTSTATE.ECLIENT_STATE_INITSDKCORE:
                m_FSM.ChangeState(Singleton<ClientInitSDKCore>.Instance);
                break;
            case ECLIENTSTATE.ECLIENT_STATE_DOWNSEVERZONE:
                m_FSM.ChangeState(Singleton<ClientDownGameZone>.Instance);
                break;
            case ECLIENTSTATE.ECLIENT_STATE_DOWNBROADCAST:
                m_FSM.ChangeState(Singleton<ClientBroadcast>.Instance);
                break;
            case ECLIENTSTATE.ECLIENT_STATE_DOWNLOAD:
                m_FSM.ChangeState(Singleton<ClientResDownLoad>.Instance);
                break;
            case ECLIENTSTATE.ECLIENT_STATE_INIT:
                m_FSM.ChangeState(Singleton<ClientInit>.Instance);
                break;
            case ECLIENTSTATE.ECLIENT_STATE_LOADDATA:
                m_FSM.ChangeState(Singleton<ClientLoadData>.Instance);
                break;
            case ECLIENTSTATE.ECLIENT_STATE_GAMEING:
                m_FSM.ChangeState(Singleton<ClientGameing>.Instance);
                break;
        }
    }

    #region 心跳

    // 登录游戏服务器后开始定时发送 CPing_Req，CPing_Res 由 ClientMsgHandler 刷新信号图标
    public void StartHeartBeat()
    {
        // Cancelled first so calling this twice does not run two timers.
        CancelInvoke("SendHeartBeat");
        // The first ping goes 5 seconds after the start, then one every 5 seconds.
        InvokeRepeating("SendHeartBeat", HEART_BEAT_TIME, HEART_BEAT_TIME);
    }

    public void StopHeartBeat()
    {
        CancelInvoke("SendHeartBeat");
    }

    private void SendHeartBeat()
    {
        // While disconnected the ping is skipped but the timer keeps running.
        if (!Singleton<NetworkManager>.Instance.IsConnected())
        {
            return;
        }
        // DateTime ticks, in 100 ns units, taken just before the send.
        UISystem.fMsgTime = DateTime.Now.Ticks;
        NetUtility.Send<GameProtocol.CPing_Req>(new GameProtocol.CPing_Req(), -1, 20, string.Empty);
    }

    #endregion
}
