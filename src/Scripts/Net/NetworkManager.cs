using System;
using System.Net;
using System.Net.Sockets;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;


/// <summary>
/// Owns one TCP connection. A background thread connects, reads and writes; Update, on the caller's
/// thread, reports status changes to listeners and hands received packs to PackHandler.
/// </summary>
public class NetworkManager : Singleton<NetworkManager> {


	#region Listener

	public interface Listener {
		void OnEvent( NetworkEvent nEvent );
	}

	#endregion

	bool bIpv6;
    private string mIP = "192.168.1.128";
    private int mPort = 6000;
    
    private object mLockTcpClient = new object();
    private TcpClient mTcpClient = null;

    private NetworkStatus mCurrentStatus = NetworkStatus.none;

    /// <summary>
    /// Written by the worker thread and read by Update, hence the synchronized wrapper.
    /// </summary>
    private Queue mCheckStatus = Queue.Synchronized(new Queue());

    private object mLockPackQueue = new object();
    private Queue mPackQueue = new Queue();


    private object mLockSendList = new object();
    private List<byte> mSendList = new List<byte>();

    /// <summary>
    /// One Receive takes at most 1024 bytes; the rest waits in the socket for the next 10 ms pass.
    /// </summary>
    private byte[] mRecvBuffer = new byte[1024];
    /// <summary>
    /// Touched only from the worker thread, so it has no lock.
    /// </summary>
    private List<byte> mRecvList = new List<byte>();


    private Thread mTcpClientThread = null;
    private SocketError mErrorCodeMsg;


    private bool bPauseHandlePack = false;

    public MsgHandler PackHandler
    {
        get; private set;
    }

    private NetworkAction mCurrentAction = NetworkAction.none;

    public NetworkAction CurrentAction 
    { get { return mCurrentAction; } set { mCurrentAction = value; } }

    private NetworkAction mCheckAction = NetworkAction.none;

    private List<Listener> mListeners = new List<Listener>();

    /// <summary>
    /// The mapping is built before the worker starts. The worker idles until Connect or Disconnect
    /// sets mCheckAction.
    /// </summary>
    public NetworkManager() {

        MsgMapping.BuildMsgMapping();
        this.PackHandler = new MsgHandler();

        this.mTcpClientThread = new Thread( new ParameterizedThreadStart( this.OnThreadProcess ) );
        this.mTcpClientThread.IsBackground = true;
        this.mTcpClientThread.Start();

        this.mCurrentStatus = NetworkStatus.none;

        this.mCurrentAction = NetworkAction.none;
        this.mCheckAction = NetworkAction.none;

    }


	public bool IsConnected() {
        bool iscon = false;

        lock (mLockTcpClient) {
            // A readable socket with nothing available means the peer has closed the connection.
            iscon = mTcpClient != null 
                     && !(mTcpClient.Client.Poll(0, SelectMode.SelectRead) && mTcpClient.Client.Available == 0 || !mTcpClient.Client.Connected);
        }

		return iscon;
	}

	public void AddEventListener( Listener lsn ) {
		if (!this.mListeners.Contains(lsn)) {
			mListeners.Add(lsn);
		}
	}

	public void RemoveEventListener( Listener lsn ) {
		if (this.mListeners.Contains(lsn)) {
			this.mListeners.Remove(lsn);
		}
	}

	public void NotifyAllListener( NetworkEvent nEvent ) {
		foreach( Listener lsn in this.mListeners ) {
			lsn.OnEvent( nEvent );
		}
	}


	public void SetPauseHandlePack(bool Enable) {
		this.bPauseHandlePack = Enable;
	}

	/// <summary>
	/// Address and port are replaced only when both are given; otherwise the last ones are reused.
	/// The worker connects later, and the outcome reaches listeners through Update.
	/// </summary>
	public void Connect( string IP = "", int Port = 0 ) {
		if (IP != null && IP.Length > 0 && Port > 0) {
            this.mIP = IP;
            this.mPort = Port;
		}

        this.mCheckAction = NetworkAction.login;
    }


	/// <summary>
	/// With bSend, pending bytes get one send attempt before the socket closes.
	/// </summary>
	public void Disconnect(bool bSend = false)
	{
		if (bSend) {
			this.mCheckAction = NetworkAction.loginoutmsg;
		} else {
			this.mCheckAction = NetworkAction.loginout;
		}
	}


	public void Update() {

        // Only one status is handled per call, so a burst of changes is reported over several
        // calls.
        if (this.mCheckStatus.Count > 0)
        {
            NetworkStatus s = (NetworkStatus)this.mCheckStatus.Dequeue();

            Debug.Log("CLIENT: network " + s.ToString());

            switch (s)
            {

                case NetworkStatus.connected:
                    this.NotifyAllListener(NetworkEvent.connected);
                    this.mCurrentAction = NetworkAction.none;
                    break;


                case NetworkStatus.disconnected:
                    this.NotifyAllListener(NetworkEvent.disconnected);
                    break;


                case NetworkStatus.connectFail:
                    this.NotifyAllListener(NetworkEvent.connectFail);
                    break;
            }

        }

        DispatchMessage();

        // important for IOS,because IOS can't create thread in thread
        if (this.mTcpClientThread == null) {
            this.mTcpClientThread = new Thread(new ParameterizedThreadStart(this.OnThreadProcess));
            this.mTcpClientThread.Start();
        }

    }

	/// <summary>
	/// True means the bytes were queued, not sent; the worker writes them on its next pass.
	/// </summary>
	public bool Send(byte[] Data) {

        if (Data == null) {
            Debug.LogWarning("Network: sending data is null.");
			return false;
        }

        if (!this.IsConnected()) {
            Debug.LogWarning("The connection is closed.");
			return false;
        }

        // enqueue bytes
        lock ( this.mLockSendList) {
            for (int i = 0; i < Data.Length; i++) {
                mSendList.Add(Data[i]);
            }
        }

        return true;
    }


	private void DispatchMessage() {
        // Handlers run while this lock is held, so the worker cannot enqueue until dispatch ends.
        // While paused, packs stay queued.
        lock (mLockPackQueue) {

            if (!this.bPauseHandlePack) {

                while(this.mPackQueue.Count > 0 )  {

                    Pack p = mPackQueue.Dequeue() as Pack;

                    if (p != null) {
                        this.PackHandler.HandleMsg( p );
                    }

                }
            }
        }   
        
    }


	private void OnThreadProcess(object recvState) {

		while (true) {



            // Connect and Disconnect only set this field; if several run before the worker reads
            // it, only the last request is carried out.
            if (this.mCheckAction != NetworkAction.none ) {
            
                NetworkAction act = this.mCheckAction;
                this.mCheckAction = NetworkAction.none;

                switch (act) {

                    case NetworkAction.login:
                    case NetworkAction.relogin:
                        {
                            // Closing first drops any old socket and buffered data before the new
                            // connection.
                            this.OnThreadProcess_Disconnect();
                            this.OnThreadProcess_Connect();
                        }
                        break;
                    case NetworkAction.loginout:
                        {
                            this.OnThreadProcess_Disconnect();
                        }
                        break;
                    case NetworkAction.loginoutmsg:
                        {
                            this.OnThreadProcess_Disconnect(true);
                        }
                        break;

                }
            }

            bool Connected = this.IsConnected();
            bool NetFine = true;
            if (Connected == true) {

                NetFine = NetFine && this.OnThreadProcess_Recv();
                NetFine = NetFine && this.OnThreadProcess_Send();
            }

            // Loss is detected only once connected; a failed read or write tears the connection
            // down and reports disconnected.
            if (this.mCurrentStatus == NetworkStatus.connected) {

                if (!NetFine || !Connected) {
                    this.mCurrentAction = NetworkAction.loginout;
                    this.OnThreadProcess_Disconnect();
                }
            }

            Thread.Sleep( 10 );
        }
    }


	private bool CheckTcpClientError() {
        // The socket is non-blocking, so WouldBlock only means no data or buffer space right now.
        return this.mErrorCodeMsg == SocketError.WouldBlock 
             || this.mErrorCodeMsg == SocketError.Success;
    }

	private void SetCurrentStatus(NetworkStatus Status) {
        // Repeated statuses are not queued again, and none is never reported to listeners.
        if (this.mCurrentStatus == Status) {
            return;
        }

        Debug.Log("SetCurrentStatus : " + Status.ToString());

        this.mCurrentStatus = Status;

        if (Status != NetworkStatus.none) {
            this.mCheckStatus.Enqueue(Status);
        }
    }


	private void OnThreadProcess_Connect() {

		Debug.Log ("CLIENT : begin to connect to server:" + this.mIP + ":" + this.mPort);

		lock ( this.mLockTcpClient) {

			if (NativeTools.GetTools ().IsIpv6 ()) {
				mTcpClient = new TcpClient (System.Net.Sockets.AddressFamily.InterNetworkV6);
				bIpv6 = true;
			}
			else {
				mTcpClient = new TcpClient (System.Net.Sockets.AddressFamily.InterNetwork);
				bIpv6 = false;

			}


			this.mTcpClient.ReceiveTimeout = 250;

		}

        try	{
            Debug.Log("CLIENT : calling connect");
				SetCurrentStatus( NetworkStatus.connecting );
				string IPAddr = this.mIP;
				// Host names are resolved and the first address is used; if resolution returns
				// nothing, the original string goes to Connect.
				IPAddress[] ips = Dns.GetHostAddresses(IPAddr);
				if (ips.Length >= 1)
				{
					IPAddr = ips[0].ToString();
				}

				if (bIpv6) {
					mTcpClient.Connect (NativeTools.GetTools ().GetIPV6 (IPAddr), this.mPort);
				} else {
					mTcpClient.Connect( IPAddr, this.mPort );
				}

            lock ( this.mLockTcpClient)
            {
                this.mTcpClient.ReceiveTimeout = 5;
                this.mTcpClient.SendTimeout = 5;
                this.mTcpClient.NoDelay = true;
                // Non-blocking from here on, so Receive and Send in the worker loop return at once
                // instead of stalling it.
                this.mTcpClient.Client.Blocking = false;
                this.mTcpClient.Client.ReceiveTimeout = 2;
                this.mTcpClient.Client.SendTimeout = 2;
                this.mTcpClient.Client.NoDelay = true;

                this.SetCurrentStatus( NetworkStatus.connected );
            }

            Debug.Log("CLIENT : calling connect done");

        } catch (Exception e) {

            Debug.LogError( e.Message );
            // The failed client is left in place until the next connect or disconnect replaces it.
            this.SetCurrentStatus( NetworkStatus.connectFail );

		}
	}


	private void OnThreadProcess_Disconnect(bool bSend = false) {
        
		// Only one send attempt is made; bytes it does not accept are dropped by the clear below.
		if( bSend && mSendList.Count != 0 )
		{
			OnThreadProcess_Send();
		}

        lock ( this.mLockTcpClient) {

			if (this.mTcpClient != null) {

				try {

                    if (this.mTcpClient.Connected)
                    {
                        this.mTcpClient.Client.Shutdown(SocketShutdown.Both);
                        this.mTcpClient.Client.Close();
                    }
					this.mTcpClient.Close();
                    this.mTcpClient = null;
                   
                } catch (Exception e) {
                    this.mTcpClient = null;
                    Debug.Log(e.Message);
                }
			}
		}


        // Packs from the closed connection are dropped so they are never dispatched after a
        // reconnect.
        lock ( this.mLockPackQueue) {
            this.mPackQueue.Clear();
        }

        lock ( this.mLockSendList ) {
            this.mSendList.Clear();
        }

        this.mRecvList.Clear();

        //reset status
        if (this.mCurrentStatus == NetworkStatus.connected) {
            this.SetCurrentStatus(NetworkStatus.disconnected);
        } else {
            this.SetCurrentStatus(NetworkStatus.none);
        }

        Debug.Log("CLIENT: Network Client Released");

    }


    //return true recv ok
    //return false recv error Disconnected
    private bool OnThreadProcess_Recv() {

		if (!IsConnected ()) {
			return false;
		}

        int realSize = 0; // recv reads all size avilable

        try {
            lock ( this.mLockTcpClient ) {
                realSize = this.mTcpClient.Client.Receive( this.mRecvBuffer, 0, this.mRecvBuffer.Length, SocketFlags.None, out this.mErrorCodeMsg);
            }
        } catch ( Exception ex ) {
            Debug.LogError(ex.Message);
            return false;
        }


		// A zero-byte read with WouldBlock is normal here and keeps the connection.
		if (!CheckTcpClientError ()) {
			return false;
		}

		if (realSize > 0)
		{
			for (int i = 0; i < realSize; i++)
			{
				mRecvList.Add (mRecvBuffer [i]);
			}
		}

        while(true)
        {
            Pack packTemp = NetUtility.GetPackFromBytes(ref mRecvList, true);
            if (packTemp == null)
            {
                break;
            }

            lock (mLockPackQueue) {
                mPackQueue.Enqueue(packTemp);
            }

        }

		return true;

    }

	//return true send ok
	//return false disconnected
	public bool OnThreadProcess_Send() {

		if (!IsConnected ()) {
			return false;
		}

        lock ( this.mLockSendList ) {

			if (mSendList.Count > 0) {
                try {
                    int ssize = 0;
                    byte[] bytes = mSendList.ToArray();

                    lock (mLockTcpClient) {
                        // Send may accept only part of the buffer; only the accepted bytes are
                        // removed, so the rest keeps its order and goes on the next pass.
                        ssize = mTcpClient.Client.Send(bytes, 0, bytes.Length, SocketFlags.None, out mErrorCodeMsg);
                    }

                    if (ssize > 0) {
                        mSendList.RemoveRange(0, ssize);
                    }
                } catch (Exception e) {
                    Debug.LogError(e.Message);
					return false;
                }

				if (!CheckTcpClientError ()) {
					return false;
				}

			}
		}

		return  true;
    }


}
