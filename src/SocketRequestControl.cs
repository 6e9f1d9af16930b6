/*
 * Runs the game's main TCP connection as a Unity singleton, driving connect, send and receive
 * through coroutines that poll asynchronous socket results each frame instead of blocking. A
 * connection moves through connectState and, once connected, must be bound: BindSocket sends a
 * fresh bindingID, and only the matching OnBindSocket message marks success, which SendRequest
 * requires for every other command. Received bytes are split into length-prefixed,
 * newline-terminated frames, deserialized, and dispatched by their cmd value through
 * SocketResponseControl. Send failures route through HandleDisconnect into a reconnect, and the
 * three-second heartbeat started by BeginConnect also drives reconnects while the socket is down.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Net;
using System.Net.Sockets;
using System.Collections.Generic;
using MiniJSON;
using System.Linq;

public class SocketRequestControl : MonoSingleton<SocketRequestControl> {

    private const byte newLineByte = 10;//\n

    private const int HEAD = 4;

    Socket socket;
    ByteBuffer buffer;

    /// <summary>
    /// Connect_Ienum ignores new attempts while this is connecting.
    /// </summary>
    SocketState connectState = SocketState.offline;
    /// <summary>
    /// Reset to none on every new connection, close or disconnect, so requests other than
    /// BindSocket are refused until the server confirms the current bindingID.
    /// </summary>
    SocketBindingState bindingState = SocketBindingState.none;
    bool isReconnecting = false;
    string bindingID = string.Empty;
    /// <summary>
    /// Seconds allowed for a connect or for a single send before giving up.
    /// </summary>
    float timeout = 8;

    public SocketRequestControl()
    {
       
    }

    void Awake()
    {
        Messenger<string>.AddListener("OnBindSocket", OnBindSocket);
    }

    protected override void OnRelease()
    {
        base.OnRelease();
        Messenger<string>.RemoveListener("OnBindSocket", OnBindSocket);
        CloseSocket();
    }

    /// <summary>
    /// ReceiveCircle is started one frame after Start and runs for the life of this object.
    /// </summary>
    IEnumerator Start()
    {
        yield return null;

        //周期接收
        StartCoroutine("ReceiveCircle");
    }

    #region 连接socket
    public void Connect()
    {
        Connect(MonoSingleton<ServiceManager>.instance.GetSocketHost(), MonoSingleton<ServiceManager>.instance.GetSocketPort());
    }

    public void BeginConnect()
    {
        // Sends a heartbeat at once and then every 3 seconds. Because a missing or closed socket
        // makes Send_Ienum call HandleDisconnect, the heartbeat also keeps retrying the
        // connection.
        InvokeRepeating("SendHeartBeat", 0, 3f);
    }

    void Connect(string ip,int port)
    {
        // No connection is attempted without a user and uid; BindSocket reads the uid from the
        // same store.
        if (!DataSingleton<UserMgr>.IsExist())
        {
            return;
        }

        string uid = DataSingleton<UserMgr>.instance.GetValue(UserKey.uid.ToString());
        if (string.IsNullOrEmpty(uid))
        {
            return;
        }

        Debuger.Log("-------socket ip:" + ip + " port:" + port);

        StartCoroutine(Connect_Ienum(ip, port));
    }

    IEnumerator Connect_Ienum(string ip, int port)
    {
        // Only one attempt runs at a time. An open connection is closed before a new one starts,
        // which also resets the binding.
        if (connectState == SocketState.connecting)
        {//正在尝试建立连接
            yield break;
        }
        //关闭已有的连接
        if (socket != null && socket.Connected)
        {
            CloseSocket();
        }

        connectState = SocketState.connecting;
        bindingState = SocketBindingState.none;
        // Resolves host names as well as literal addresses; only the first result is tried, and a
        // failed or empty lookup ends the attempt offline.
        IPAddress[] IPs = null;
        try
        {
            IPs = Dns.GetHostAddresses(ip);
        }
        catch (Exception ex)
        {
            Debuger.Log("connect error:" + ex.Message);
        }
        if (IPs == null || IPs.Length == 0)
        {
            connectState = SocketState.offline;
            yield break;
        }
        IPAddress ipAddress = IPs[0];
        socket = new Socket(ipAddress.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
        // These timeouts govern only blocking calls; the coroutine below enforces its own limit on
        // the asynchronous connect.
        socket.ReceiveTimeout = 8000;
        socket.SendTimeout = 8000;
        IPEndPoint ipEndpoint = new IPEndPoint(ipAddress, port);

        IAsyncResult connResult = null;
        try
        {
            connResult = socket.BeginConnect(ipEndpoint, null, socket);
        }
        catch (Exception ex)
        {
            connectState = SocketState.offline;
            Debuger.Log("connect error:" + ex.Message);
            yield break;
        }

        float beginTime = Time.realtimeSinceStartup;
        // Polled once per frame. After timeout seconds (8), CloseSocket closes the socket and
        // returns the state to offline.
        while (!connResult.IsCompleted)
        {
            if (Time.realtimeSinceStartup - beginTime > timeout)
            {
                CloseSocket();
                Debuger.Log("Connect failed");
                yield break;
            }
            yield return null;
        }
        ConnectCallback(connResult);

    }

   private void ConnectCallback(IAsyncResult asyncConnect)
   {
       try
       {
           // The receive buffer is replaced on each connect, so bytes left from a previous
           // connection are dropped.
           buffer = ByteBuffer.Allocate(4096); 
           // EndConnect throws if the connect failed, which leaves the state offline and skips
           // binding.
           socket.EndConnect(asyncConnect);
           connectState = SocketState.connected;
           BindSocket();
           Debuger.Log("Connect success");
       }
       catch (Exception e)
       {
           connectState = SocketState.offline;
           Debuger.Log("ConnectCallback:" + e.Message);
       }
   }

   IEnumerator YieldReConnect()
   {
       if (!DataSingleton<UserMgr>.IsExist())
       {
           yield break;
       }

       string uid = DataSingleton<UserMgr>.instance.GetValue(UserKey.uid.ToString());
       if (string.IsNullOrEmpty(uid))
       {
           yield break;
       }
       if (isReconnecting)
       {
           yield break;
       }
       isReconnecting = false;
       Connect();
       StopCoroutine("YieldReConnect");
   }
   #endregion

   #region 绑定socket
   void BindSocket()
   {
       bindingState = SocketBindingState.waiting;
       Dictionary<object, object> param = new Dictionary<object, object>();
       // A new GUID for each bind lets OnBindSocket tell this connection's confirmation from one
       // meant for an earlier bind.
       bindingID = System.Guid.NewGuid().ToString();
       // The guild PvP server side binds as uid "0", matching LoginGuildPvpSocket in GameCenter.
       string uid = (GameCenter.instance != null && GameCenter.instance.needSendAction) ? "0" : DataSingleton<UserMgr>.instance.GetValue(UserKey.uid + string.Empty);
       param.Add("uid", uid);
       param.Add("bindID", bindingID);
       MonoSingleton<SocketRequestControl>.instance.SendRequest((int)SocketProtocol.BindSocket, param);
   }
   #endregion

   #region 发送信息
   public void SendRequest(int cmd, Dictionary<object, object> dic)
   {
       // Until binding succeeds, only BindSocket itself may be sent. Other requests show a
       // localized tip and are dropped, not queued.
       if (cmd != (int)SocketProtocol.BindSocket && bindingState != SocketBindingState.success)
       {
           MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("当前网络不稳定，请重试"));
           return;
       }
       ByteBuffer buffer = ByteBuffer.Allocate(100);
       buffer.WriteShort((short)cmd);

       // The command goes out both as the leading short and as a "cmd" entry in the serialized
       // dictionary. Add throws if the caller's dictionary already has "cmd", and the caller's
       // dictionary keeps the entry afterwards.
       dic.Add("cmd", cmd);
       ByteUtil.Serialize(dic, buffer);
       StartCoroutine("Send_Ienum", buffer.ToArray());
   }

   IEnumerator Send_Ienum(byte[] bytes)
   {
       // A missing or closed socket starts a reconnect instead of a send.
       if (socket == null || !socket.Connected)
       {
           HandleDisconnect();
           yield break;
       }

       int len = bytes.Length;
       ByteBuffer buffer = ByteBuffer.Allocate(len + 6);
       // Uses the same framing as SocketPeer.Send, with the length counting payload plus newline.
       // A 2-byte heartbeat therefore goes out as 7 bytes with length 3.
       buffer.WriteInt(len + 1);
       buffer.WriteBytes(bytes);
       buffer.WriteByte(newLineByte);
       bytes = buffer.ToArray();
       IAsyncResult sendResult = null;

       try
       {
           sendResult = socket.BeginSend(bytes, 0, bytes.Length, SocketFlags.None, null, socket);
       }
       catch (Exception ex)
       {
           Debuger.Log("send message error: " + ex);
           HandleDisconnect();
           yield break;
       }

       float beginTime = Time.realtimeSinceStartup;
       // A send still pending after timeout seconds is treated as a lost connection.
       while (!sendResult.IsCompleted)
       {
           if (Time.realtimeSinceStartup - beginTime > timeout)
           {
               Debuger.Log("send timeout");
               HandleDisconnect();
               yield break;
           }
           yield return null;
       }
       SendCallback(sendResult);
   }

   private void SendCallback(IAsyncResult result)
   {
       try
       {
           socket.EndSend(result);
       }
       catch(Exception e)
       {
           HandleDisconnect();
           Debuger.Log(e.Message);
       }
   }
   #endregion

   #region 接收信息
   public IEnumerator ReceiveCircle()
   {
       while (true)
       {
           // Nothing is read before login; the loop yields a frame and checks again.
           if (!MonoSingleton<FirstInitData>.instance.isLogin)
           {
               yield return null;
               continue;
           }
           yield return StartCoroutine("Receive");
       }
   }

    public IEnumerator Receive()
   {
       if (socket == null || !socket.Connected)
       {
           yield break;
       }
       // Returns at once when nothing is waiting, so each pass reads only what has already
       // arrived.
       if (socket.Available == 0)
       {
           yield break;
       }
       Byte[] bytes = new Byte[socket.Available];
       IAsyncResult result = null;
       try
       {
           StateObject state = new StateObject();
           // The receive array is sized to the bytes available at this moment, replacing
           // StateObject's default array.
           state.bytes = new byte[socket.Available];
           state.workSocket = socket;
           result = socket.BeginReceive(state.bytes, 0, state.bytes.Length, SocketFlags.None, null, state);
       }
       catch (Exception e)
       {
           Debuger.LogError(e.Message);
       }
       if (result == null)
       {
           yield break;
       }

       float beginTime = Time.realtimeSinceStartup;
       // There is no time limit here; the coroutine waits until the receive completes.
       while (!result.IsCompleted)
       {
           yield return null;
       }
       try
       {
           ReceiveCallBack(result);
       }
       catch (Exception e)
       {
           Debuger.LogError("ReceiveCallBack error:" + e.ToString());
       }
   }

   private void ReceiveCallBack(IAsyncResult result)
   {
       //接收完指定数据及结束;返回接收的字节数，
       try
       {
           socket.EndReceive(result);
       }
       catch (System.Exception ex)
       {
           Debuger.LogError(ex.ToString());
           return;
       }
       //解包数据重新封包成协议消息
       StateObject clientStateObject = result.AsyncState as StateObject;
       Decode(clientStateObject.bytes, clientStateObject.bytes.Length);
   }

   //拆包 粘包处理
   void Decode(byte[] bytes, int length)
   {
       buffer.WriteBytes(bytes, length);
       // Reading restarts at 0 because DiscardReadBytes at the end of each call removes consumed
       // bytes, leaving only an unfinished frame at the front.
       buffer.ReaderIndex = 0;
       bool refresh = false;
       while (buffer.ReadableBytes() > HEAD)
       {
           buffer.MarkReaderIndex();
           int len = buffer.ReadInt();
           // A non-positive length means the stream is out of step. The reader skips past the next
           // newline and continues, or rewinds and waits if no newline has arrived yet.
           if (len <= 0)
           {
               bool foundLineByte = Drop(buffer, buffer.ReaderIndex);
               if (!foundLineByte)
               {//异常数据,需要丢弃
                   Debuger.LogError("丢弃包");
                   buffer.ResetReaderIndex();
                   break;
               }
               refresh = true;
               continue;
           }

           // The length prefix is rewound and the bytes are kept until more arrive. Example: a
           // 15-byte frame arriving as 9 then 6 bytes waits after the first read and is decoded
           // after the second.
           if (len > buffer.ReadableBytes())
           {//半包
               buffer.ResetReaderIndex();
               break;
           }

           byte lineByte = buffer.GetByte(buffer.ReaderIndex + len - 1);
           // A frame whose last byte is not a newline is treated as corrupt. The reader skips to
           // the next newline, or the buffer is cleared when there is none, and decoding continues
           // with whatever is left.
           if (lineByte != newLineByte)
           {
               bool foundLineByte = Drop(buffer, buffer.ReaderIndex);
               if (!foundLineByte)
               {
                   buffer.Clear();
               }
               refresh = true;
               continue;
           }

           byte[] b = new byte[len];
           buffer.ReadBytes(b, 0, len);
           ByteBuffer bytebuffer = ByteBuffer.Allocate(len);
           bytebuffer.WriteBytes(b);
           refresh = true;

           try
           {
               // Each frame must deserialize to a dictionary with a "cmd" entry. A bad frame is
               // logged and skipped without stopping later frames in the same buffer.
               Dictionary<object, object> dic = ByteUtil.Unserialize(bytebuffer) as Dictionary<object, object>;
               string cmd = dic["cmd"].ToString();
               MonoSingleton<SocketResponseControl>.instance.InvokeMethod(cmd, dic);
           }
           catch (Exception e)
           {
               Debuger.LogError("Decode error:" + e.ToString());
           }
       }
       if (refresh)
       {
           buffer.DiscardReadBytes();
       }
   }
   /// <summary>
   /// Searches the readable range from startIndex for a newline, moving the reader just past it
   /// when found.
   /// </summary>
   private bool Drop(ByteBuffer buffer, int startIndex)
   {
       for (int from = startIndex, to = buffer.ReaderIndex + buffer.ReadableBytes() - 1; from <= to; from++)
       {
           byte b = buffer.GetByte(from);
           if (b == newLineByte)
           {
               buffer.ReaderIndex = from + 1;
               return true;
           }
       }
       return false;
   }
   #endregion

   #region 关闭连接

   public void CloseSocket()
   {
       if (socket != null)
       {
           if (socket.Connected)
           {
               socket.Shutdown(SocketShutdown.Both);
           }
           socket.Close();
       }

       // Resets both states, so the next Connect_Ienum is not blocked and requests stay refused
       // until a new bind succeeds.
       connectState = SocketState.offline;
       bindingState = SocketBindingState.none;
   }

   void HandleDisconnect()
   {
       // Refuses further requests at once; YieldReConnect then reconnects only if a uid is
       // present.
       bindingState = SocketBindingState.none;
       StartCoroutine("YieldReConnect");
   }
   #endregion

   #region 系统响应

    void OnBindSocket(string bId)
   {
       // An empty or stale id is ignored, leaving the state waiting.
       if (!string.IsNullOrEmpty(bId) && bId == bindingID)
       {
           Debuger.Log("绑定成功");
           bindingState = SocketBindingState.success;
       }
   }

    void SendHeartBeat()
    {
        ByteBuffer buffer = ByteBuffer.Allocate(100);
        // The heartbeat is the command short alone, with no dictionary, and it bypasses the
        // binding check in SendRequest.
        buffer.WriteShort((short)SocketProtocol.HeartBeat);
        StartCoroutine("Send_Ienum", buffer.ToArray());
    }
   #endregion
}
