//-----------------------------------------------------------------  
// File:        GPSManager.cs
// Description: Class of manager to manager GPS status.  
// Create Time: 2014-04-26 
//-----------------------------------------------------------------

using UnityEngine;
using System.Collections.Generic;
using System;

//GPS状态转换
enum GPSEvent
{
    eGE_Start,
    eGE_Pause,
    eGE_Run,
    eGE_Stop,
    Timeout
}
//GPS管理器
class GPSManager : Singleton<GPSManager>
{
    /// <summary>  
    /// 状态变化监听器
    /// </summary> 
    public interface Listener
    {
        void OnChangeGPSStatus(GPSEvent Event);
    }

    /// <summary>  
    /// 变量定义
    /// </summary> 
    private LocationServiceStatus currentStatus;
    /// <summary>
    /// Starts at zero, so the first CheckGPSStatus call polls immediately.
    /// </summary>
    private float CheckStatusTimer = 0f;
    private bool bCheckTimeout = false;
    private bool bTimingUpdate = false;
    private System.DateTime dtTimingDate;
    private float fdesiredAccuracy = 10;
    private float fupdateDistance = 10.0f;
    private float iTimeoutMax = 20.0f;
    private System.DateTime dtCheckEnd = System.DateTime.Now;
    /// <summary>
    /// Five minutes in seconds. dtTimingDate starts at DateTime.MinValue, so the first timed start
    /// fires immediately.
    /// </summary>
    private int iTimingInterval = 5 * 60;
    private List<Listener> ltListeners = new List<Listener>();

    /// <summary>  
    /// 属性定义
    /// </summary> 
    public bool TimingUpdate
    {
        set { bTimingUpdate = value; }
    }

    /// <summary>  
    /// 管理器初始化
    /// </summary> 
    public override bool Initiate()
    {
        if (Ready)
        {
            return true;
        }
        // Listeners added before Initiate are dropped here.
        ltListeners.Clear();
        currentStatus = Input.location.status;
        Ready = true;
        return true;
    }

    /// <summary>  
    /// 管理器退出
    /// </summary> 
    public override bool Shutdown()
    {
        if (!Ready)
        {
            return true;
        }
        ltListeners.Clear();
        Stop();
        Ready = false;
        return true;
    }

    /// <summary>  
    /// GPS定位功能是否可用
    /// </summary> 
    public bool IsEnabled()
    {
        return Input.location.isEnabledByUser;
    }

    /// <summary>  
    /// 获取GPS状态
    /// </summary> 
    public LocationServiceStatus Status
    {
        get { return Input.location.status; }
    }

    /// <summary>  
    /// 开始GPS定位
    /// </summary> 
    public void Start()
    {
        if (this.Status == LocationServiceStatus.Initializing)
        {
            // A start already in progress is stopped before the Stopped/Failed check below.
            Input.location.Stop();
        }
        if (this.Status == LocationServiceStatus.Stopped ||
            this.Status == LocationServiceStatus.Failed)
        {
            // Recorded before Start, so the move to Initializing shows up as a change in
            // CheckGPSStatus.
            currentStatus = Input.location.status;
            Input.location.Start(fdesiredAccuracy, fupdateDistance);
        }
        if (this.Status != LocationServiceStatus.Running)
        {
            bCheckTimeout = true;
            // A 20 s deadline, armed only when the service is not already running.
            dtCheckEnd = DateTime.Now.AddSeconds(iTimeoutMax);
        }
    }

    /// <summary>  
    /// 暂停GPS定位
    /// </summary> 
    public void Stop()
    {
        if (Status == LocationServiceStatus.Running ||
            Status == LocationServiceStatus.Initializing)
        {
            Input.location.Stop();
            // The timeout is cleared only when a running or initializing service is actually
            // stopped.
            bCheckTimeout = false;
        }
    }

    /// <summary>  
    /// 获取GPS数据
    /// </summary> 
    public LocationInfo GetData()
    {
        return Input.location.lastData;
    }

    /// <summary>  
    /// 获取超时时间
    /// </summary> 
    public float GetTimeOut()
    {
        return iTimeoutMax;
    }

    /// <summary>  
    /// 添加监听器
    /// </summary> 
    public void AddListener(Listener lsn)
    {
        if (!ltListeners.Contains(lsn))
        {
            ltListeners.Add(lsn);
        }
    }

    /// <summary>  
    /// 移除监听器
    /// </summary> 
    public void RemoveListener(Listener lsn)
    {
        if (ltListeners.Contains(lsn))
        {
            ltListeners.Remove(lsn);
        }
    }

    /// <summary>  
    /// 帧回调
    /// </summary> 
    private void CheckGPSStatus()
    {
        CheckStatusTimer -= Time.deltaTime;
        if (CheckStatusTimer > 0)
        {
            return;
        }
        // Polls every 0.5 s, independent of frame rate.
        CheckStatusTimer = 0.5f;
        //如果开始进入了激活状态，但超时了
        if (bCheckTimeout && dtCheckEnd < System.DateTime.Now)
        {
            bCheckTimeout = false;
            // The deadline fires once. Timeout is reported only if the service is still not
            // running by then.
            if (Status != LocationServiceStatus.Running)
            {
                NotifyAllListener(GPSEvent.Timeout);
            }
        }
        //如果状态变了，就更新
        if (Input.location.status != currentStatus)
        {
            currentStatus = Input.location.status;
            NotifyAllListener(ToGPSEvent(currentStatus));
            //如果定时更新，经纬度已经出来了，就暂停
            if (bTimingUpdate && currentStatus == LocationServiceStatus.Running)
            {
                // In timing mode the service stops as soon as a fix arrives, and the block below
                // restarts it later.
                Stop();
            }
        }
        //如果定时更新GPS数据
        if (bTimingUpdate && dtTimingDate < System.DateTime.Now)
        {
            // The next restart is scheduled iTimingInterval seconds, 300 by default, from now.
            dtTimingDate = System.DateTime.Now.AddSeconds(iTimingInterval);
            Start();
        }
    }

    private static GPSEvent ToGPSEvent(LocationServiceStatus status)
    {
        switch (status)
        {
            case LocationServiceStatus.Initializing: return GPSEvent.eGE_Start;
            case LocationServiceStatus.Running: return GPSEvent.eGE_Run;
            case LocationServiceStatus.Stopped: return GPSEvent.eGE_Pause;
            // Failed and any other status map to eGE_Stop.
            default: return GPSEvent.eGE_Stop;
        }
    }

    private void NotifyAllListener(GPSEvent Event)
    {
        // Listeners must not add or remove listeners inside the callback, because changing the
        // list during foreach throws InvalidOperationException.
        foreach (Listener lsn in ltListeners)
        {
            lsn.OnChangeGPSStatus(Event);
        }
    }

    /// <summary>
    /// Timeouts, status events and timed restarts happen only while this is called every frame.
    /// </summary>
    public void Update()
    {
        CheckGPSStatus();
    }
}
