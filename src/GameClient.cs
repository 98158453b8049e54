/*
 * Keeps one TCP connection to the game gateway and turns its byte stream into framed messages for
 * registered handlers. Connect starts one background thread per socket; that thread reads
 * length-prefixed frames into a shared queue. On the main thread, Update drains the queue,
 * dispatches each frame by channel and code, and reacts to a socket marked broken. In game mode it
 * also sends heartbeats or retries the connection on a timer. Every field touched by both threads
 * is guarded by locking mRecvQueue. A socket that has been replaced neither enqueues frames nor
 * marks itself broken.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;

/// <summary>
/// 游戏服连接。帧:int32 长度(其后的字节数) + byte 通道 + int16 协议号 + 包体,整数为小端。
/// 后台线程收整帧入队,主线程 Update 按通道和协议号分发给注册的处理函数(每个协议号一个,null 为移除)。
/// </summary>
public class GameClient : MonoBehaviour
{
    /// <summary>
    /// Channel byte values on the wire; broadcast frames are handled inline and have no handler
    /// table.
    /// </summary>
    private const byte ChannelSym = 0;
    private const byte ChannelSnap = 1;
    private const byte ChannelBroadcast = 2;
    private const byte ChannelNet = 3;
    private const float PingInterval = 10f;         //心跳间隔(秒)
    private const float ReconnectInterval = 3f;     //重连间隔(秒)

    private static GameClient mInstance;
    public static GameClient Instance { get { return mInstance; } }

    public static AppModeType AppMode { get; set; }
    /// <summary>
    /// 为 true 时 SnapshotTime 校准本地时间
    /// </summary>
    public static bool UseServerTime = true;

    /// <summary>
    /// One handler per code in each channel; registering the same code again replaces the earlier
    /// handler.
    /// </summary>
    private Dictionary<SymmetricEnum, ServPacketHander> mSymHandlers = new Dictionary<SymmetricEnum, ServPacketHander>();
    private Dictionary<SnapshotEnum, ServPacketHander> mSnapHandlers = new Dictionary<SnapshotEnum, ServPacketHander>();
    private Dictionary<NetCode_S, ServPacketHander> mNetHandlers = new Dictionary<NetCode_S, ServPacketHander>();

    //以下三项由 mRecvQueue 加锁:读线程只为当前连接入队
    private Queue<byte[]> mRecvQueue = new Queue<byte[]>();
    private Socket mSocket;
    /// <summary>
    /// Set by the reader thread or a failed send. Update takes it and acts only if it still equals
    /// mSocket, so a failure from an already replaced connection is ignored.
    /// </summary>
    private Socket mBrokenSocket;

    private ConnectServerType mConnectType = ConnectServerType.None;
    private float mNextPingTime;
    private float mNextReconnectTime;

    private void Awake()
    {
        // The last instance to wake becomes Instance; the ping reply handler is registered here so
        // heartbeat replies always have a target.
        mInstance = this;
        RegisterNetCodeHandlerSym(SymmetricEnum.Ping, S2C_Ping);
    }

    private void Update()
    {
        Socket broken;
        // The broken mark is taken before the queue is drained, so frames that arrived before the
        // failure are still dispatched first.
        lock (mRecvQueue)
        {
            broken = mBrokenSocket;
            mBrokenSocket = null;
        }
        while (true)
        {
            byte[] frame = null;
            lock (mRecvQueue)
            {
                if (mRecvQueue.Count > 0)
                {
                    frame = mRecvQueue.Dequeue();
                }
            }
            if (frame == null)
            {
                break;
            }
            Dispatch(frame);
        }
        // If Close or a reconnect has already swapped sockets, the old failure is dropped here.
        if (broken != null && broken == mSocket)
        {
            OnDisconnect();
        }
        // Heartbeat and reconnect run only in game mode; ConnectPassport and a failed SwitchServer
        // set None, which stops retries.
        if (mConnectType != ConnectServerType.Game)
        {
            return;
        }
        if (mSocket == null)
        {
            if (Time.realtimeSinceStartup >= mNextReconnectTime)
            {
                // After OnDisconnect, mNextReconnectTime is 0, so the first retry runs on the next
                // Update; later ones wait ReconnectInterval.
                Reconnect();
            }
        }
        else if (Time.realtimeSinceStartup >= mNextPingTime)
        {
            //心跳包
            mNextPingTime = Time.realtimeSinceStartup + PingInterval;
            // If sending on a dead socket fails, SendMessage marks it broken, and the next Update
            // turns that into OnDisconnect.
            SendMessage(MessageBridge.Instance.C2S_Ping());
        }
    }

    #region 注册处理函数
    public void RegisterNetCodeHandlerSym(SymmetricEnum code, ServPacketHander handler)
    {
        SetHandler(mSymHandlers, code, handler);
    }

    public void RegisterNetCodeHandlerSnap(SnapshotEnum code, ServPacketHander handler)
    {
        SetHandler(mSnapHandlers, code, handler);
    }

    public void RegisterNetCodeHandler(NetCode_S code, ServPacketHander handler)
    {
        SetHandler(mNetHandlers, code, handler);
    }

    /// <summary>
    /// A null handler removes the code; removing a code that is not registered does nothing.
    /// </summary>
    private void SetHandler<T>(Dictionary<T, ServPacketHander> table, T code, ServPacketHander handler)
    {
        if (handler == null)
        {
            table.Remove(code);
        }
        else
        {
            table[code] = handler;
        }
    }
    #endregion

    #region 连接
    /// <summary>
    /// 连接登录返回的网关(ServerAreaInfo),连上后发送 firstPacket
    /// </summary>
    public void SwitchServer(IPacket firstPacket)
    {
        // Closing first drops the old socket and its queued frames, so nothing from the previous
        // server is dispatched after the switch.
        Close();
        mConnectType = ConnectServerType.Game;
        if (Connect())
        {
            SendMessage(firstPacket);
        }
        else
        {
            // Resetting the mode to None keeps Update from retrying a connection the player was
            // just told failed.
            mConnectType = ConnectServerType.None;
            UIRootMgr.Instance.IsLoading = false;
            UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk("连接服务器失败");
        }
    }

    /// <summary>
    /// 回到通行证:断开游戏服,不重新开始
    /// </summary>
    public void ConnectPassport()
    {
        Close();
        mConnectType = ConnectServerType.None;
    }

    /// <summary>
    /// 退出登录:断开,清空包池,重建玩家数据,回到登录界面
    /// </summary>
    public void LoginOutGame()
    {
        // The socket is closed and the queue cleared before the pool and player data are rebuilt,
        // so no old frame reaches the new instances.
        ConnectPassport();
        MessageBridge.Instance.ClearPool();
        PlayerPrefsBridge.CreateInstance();
        UIRootMgr.Instance.IsLoading = false;
        UIRootMgr.Instance.IsReconnecting = false;
        GameSDKBridge.Instance.OpenLoginWindow();
    }

    /// <summary>
    /// 应用 AppMode(登录前调用);这里只记入日志
    /// </summary>
    public void SetAppMode(bool reload)
    {
        TDebug.LogFormat("AppMode:{0} reload:{1}", AppMode, reload);
    }

    private bool Connect()
    {
        string host = ServerAreaInfo.GetGateServHost();
        int port = ServerAreaInfo.GetGateServPort();
        // A new socket on each attempt; Connect blocks the main thread until it succeeds or
        // throws.
        Socket socket = new Socket(SocketType.Stream, ProtocolType.Tcp);
        try
        {
            socket.NoDelay = true;
            socket.Connect(host, port);
        }
        catch (Exception e)
        {
            socket.Close();
            TDebug.LogWarningFormat("连接{0}:{1}失败:{2}", host, port, e.Message);
            return false;
        }
        lock (mRecvQueue)
        {
            // Published under the lock so the reader thread's identity check sees the new socket.
            mSocket = socket;
        }
        // The first heartbeat comes one PingInterval after connecting, not on the next Update.
        mNextPingTime = Time.realtimeSinceStartup + PingInterval;
        // The thread keeps its own socket and compares it with mSocket to tell when it has gone
        // stale; being a background thread, it does not hold the process open.
        Thread thread = new Thread(() => ReadLoop(socket));
        thread.IsBackground = true;
        thread.Start();
        return true;
    }

    /// <summary>
    /// The socket is closed outside the lock. The blocked read then throws, finds its socket is no
    /// longer mSocket and ends without marking anything.
    /// </summary>
    private void Close()
    {
        Socket socket;
        lock (mRecvQueue)
        {
            socket = mSocket;
            mSocket = null;
            mBrokenSocket = null;
            mRecvQueue.Clear();
        }
        if (socket != null)
        {
            socket.Close();
        }
    }

    /// <summary>
    /// 断线:显示"连接已断开"(PlayerPrefsBridge 在 Token 校验成功后关闭它),然后重连
    /// </summary>
    private void OnDisconnect()
    {
        Close();
        TDebug.LogWarning("连接已断开");
        // A value of 0 makes Update try to reconnect on its next run.
        mNextReconnectTime = 0;
        UIRootMgr.Instance.IsLoading = false;
        UIRootMgr.Instance.IsReconnecting = true;
        UIRootMgr.Instance.MessageBox.ShowInfo_NoOk("连接已断开");
    }

    private void Reconnect()
    {
        // The timer is set before the attempt, so a failing Connect waits ReconnectInterval before
        // trying again.
        mNextReconnectTime = Time.realtimeSinceStartup + ReconnectInterval;
        if (Connect())
        {
            // After a reconnect the session is restored by token verification, not by resending
            // SwitchServer's first packet.
            PlayerPrefsBridge.Instance.C2S_VerifyToken();
        }
    }

    /// <summary>
    /// 读线程:收整帧入队,出错或断开时标记该连接
    /// </summary>
    private void ReadLoop(Socket socket)
    {
        try
        {
            BinaryReader reader = new BinaryReader(new NetworkStream(socket));
            while (true)
            {
                // The length counts channel, code and body: a 10-byte body gives 13. BinaryReader
                // reads it little-endian.
                int length = reader.ReadInt32();
                byte[] frame = reader.ReadBytes(length);
                // ReadBytes returns fewer bytes only at end of stream, which is treated like any
                // other read failure.
                if (frame.Length < length)
                {
                    throw new EndOfStreamException();
                }
                lock (mRecvQueue)
                {
                    // Checked under the same lock Close uses, so once this socket is replaced none
                    // of its frames enters the queue and the thread ends.
                    if (socket != mSocket)
                    {
                        return;
                    }
                    mRecvQueue.Enqueue(frame);
                }
            }
        }
        catch (Exception)
        {
            lock (mRecvQueue)
            {
                // Only the current socket is reported; errors from a socket closed on purpose are
                // swallowed.
                if (socket == mSocket)
                {
                    mBrokenSocket = socket;
                }
            }
        }
    }
    #endregion

    #region 收发
    /// <summary>
    /// 发送一个包:SymmetricPacket 走通道 0,NetPacket 走通道 3;isShowLoad 时显示加载遮罩,由回复的处理函数关闭
    /// </summary>
    public void SendMessage(IPacket packet, bool isShowLoad = false)
    {
        if (mSocket == null)
        {
            TDebug.LogWarningFormat("未连接,{0}未发送", packet.GetType().Name);
            return;
        }
        if (isShowLoad)
        {
            UIRootMgr.Instance.IsLoading = true;
        }
        MemoryStream stream = new MemoryStream();
        BinaryWriter writer = new BinaryWriter(stream);
        // Placeholder for the length prefix, overwritten once the whole frame is written.
        writer.Write(0);
        // The channel depends on where the packet class is declared: nested in NetPacket gives 3,
        // anything else gives 0.
        writer.Write(packet.GetType().DeclaringType == typeof(NetPacket) ? ChannelNet : ChannelSym);
        writer.Write(packet.NetCode);
        packet.WriteTo(writer);
        writer.Seek(0, SeekOrigin.Begin);
        // The prefix counts every byte after itself: a 17-byte stream writes 13.
        writer.Write((int)stream.Length - 4);
        try
        {
            // GetBuffer can be longer than the data written, so only stream.Length bytes are sent.
            mSocket.Send(stream.GetBuffer(), 0, (int)stream.Length, SocketFlags.None);
        }
        catch (Exception e)
        {
            TDebug.LogWarningFormat("发送{0}失败:{1}", packet.GetType().Name, e.Message);
            lock (mRecvQueue)
            {
                // A failed send is handled like a read failure: Update finds the mark on its next
                // run and calls OnDisconnect.
                mBrokenSocket = mSocket;
            }
        }
    }

    private void Dispatch(byte[] frame)
    {
        // Byte 0 is the channel, then a little-endian code: bytes 0x05, 0x01 give 261. The body
        // reader starts after these three bytes, and a frame shorter than 3 bytes throws.
        byte channel = frame[0];
        short code = (short)(frame[1] | frame[2] << 8);
        BinaryReader ios = new BinaryReader(new MemoryStream(frame, 3, frame.Length - 3));
        ServPacketHander handler = null;
        switch (channel)
        {
            case ChannelSym:
                mSymHandlers.TryGetValue((SymmetricEnum)code, out handler);
                break;
            case ChannelSnap:
                mSnapHandlers.TryGetValue((SnapshotEnum)code, out handler);
                break;
            case ChannelNet:
                mNetHandlers.TryGetValue((NetCode_S)code, out handler);
                break;
            case ChannelBroadcast:
                OnBroadcast((BroadcastEnum)code, ios);
                return;
        }
        // An unknown channel or an unregistered code both end here with a warning and no handler
        // call.
        if (handler == null)
        {
            TDebug.LogWarningFormat("没有处理函数:通道{0} 协议{1}", channel, code);
            return;
        }
        // Runs on the main thread; if it throws, the exception leaves Update, and the remaining
        // queued frames wait for the next Update.
        handler(ios);
    }

    private void S2C_Ping(BinaryReader ios)
    {
        // The reply is only parsed; the heartbeat timer does not depend on it.
        MessageBridge.Instance.GetPacket_S2C<SymmetricPacket.S2C_Ping>(SymmetricEnum.Ping, ios);
    }

    /// <summary>
    /// 服务器广播:警告显示状态码,错误显示后退出登录,公告显示内容
    /// </summary>
    private void OnBroadcast(BroadcastEnum code, BinaryReader ios)
    {
        // Any broadcast clears the loading mask first, whatever its kind.
        UIRootMgr.Instance.IsLoading = false;
        switch (code)
        {
            case BroadcastEnum.Warn:
                BroadcastPacket.BroadcastWarn warn = MessageBridge.Instance.GetPacket_Broadcast<BroadcastPacket.BroadcastWarn>(code, ios);
                UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk(warn.StatusCode);
                break;
            case BroadcastEnum.Error:
                BroadcastPacket.BroadcastError error = MessageBridge.Instance.GetPacket_Broadcast<BroadcastPacket.BroadcastError>(code, ios);
                UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk(LoginOutGame, error.StatusCode);
                break;
            case BroadcastEnum.Notices:
                BroadcastPacket.BroadcastNotices notices = MessageBridge.Instance.GetPacket_Broadcast<BroadcastPacket.BroadcastNotices>(code, ios);
                UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk(notices.Context);
                break;
            default:
                TDebug.LogWarningFormat("未知广播:{0}", code);
                break;
        }
    }
    #endregion
}
