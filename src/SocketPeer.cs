/*
 * Provides a process-wide TCP client, held as one static instance, that writes and reads the same
 * length-prefixed, newline-terminated frames as SocketRequestControl. Connect blocks the calling
 * thread on the connect wait handle for up to connectTimeout milliseconds, then either closes and
 * reports failure or allocates the 4096-byte receive buffer. Service polls the socket for
 * available bytes and feeds them to Decode, which keeps partial frames in buffer across calls;
 * ReceiveSorket repeats Service while flag is set. The Send overloads frame a payload and block
 * for up to five seconds on the send.
 */
using UnityEngine;
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Collections.Generic;
using MiniJSON;
using System.Linq;

public class SocketPeer  {

    /// <summary>
    /// Byte count of the frame length prefix. A frame's length counts the bytes after the prefix,
    /// including the closing newline.
    /// </summary>
    const int HEAD       =       4;

    const byte newLineByte = 10;//\n

	Socket socket;
	
	ByteBuffer buffer;

	Thread thread;
	bool flag = false;
	int count = 0;
	
	/// <summary>
	/// Created eagerly; the private constructor forces callers through GetInstance.
	/// </summary>
	static SocketPeer instance = new SocketPeer();
	
	private SocketPeer() {
	}
	
	public static SocketPeer GetInstance() {
		return instance;
	}

    public void Connect (string ip, int port,int connectTimeout)
    {
        socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
        IPAddress ipAddress = IPAddress.Parse(ip);
        IPEndPoint ipEndpoint=new IPEndPoint(ipAddress,port);
        IAsyncResult connResult = socket.BeginConnect(ipEndpoint,new AsyncCallback(ConnectCallback),socket);
        // Blocks until the connect completes or connectTimeout milliseconds pass; ConnectCallback
        // reports success or failure on its own.
        bool success = connResult.AsyncWaitHandle.WaitOne(connectTimeout,true);

        if (!success)
        {
            Close();
            Debuger.Log("connect Time Out");
            ConnectFaild();
        }
        else
        {
            buffer = ByteBuffer.Allocate(4096);
            shutdownThread();
        }

    }
    void shutdownThread()
    {
        // Clearing flag ends the ReceiveSorket loop at its next check; exceptions from Abort or
        // Interrupt are only logged.
        flag = false;
        if (thread != null)
        {
            try
            {
                thread.Abort();
                thread.Interrupt();
            }
            catch (Exception e)
            {
                Debuger.Log(e.GetBaseException());
            }

        }
    }
	public void Connect (string ip, int port) {
        Connect(ip, port, 5000);		
	}

    void ConnectSuccess()
    {
    }

    void ConnectFaild()
    {
    }

   private void ConnectCallback(IAsyncResult asyncConnect)
   {

       Socket connectSocket = asyncConnect.AsyncState as Socket;
       if (connectSocket != null && connectSocket.Connected)
       {
           ConnectSuccess();
       }
       else
       {
           ConnectFaild();
       }

   }
	
	public bool IsConnected() {
        if (socket == null)
            return false;
		return socket.Connected;
	}

	/// <summary>
	/// Returns false after closing the socket when the connection is gone or a read fails. It
	/// returns true both when bytes were decoded and when nothing was waiting.
	/// </summary>
	public bool Service () {
	 
		if (!socket.Connected) {
			socket.Close();
            ConnectFaild();
			return false;
		}

		try {
            if (socket.Available == 0)
            {
                return true;
            }

            // Reads exactly what is already buffered, so one call may hold several frames or only
            // part of one; Decode handles either case.
            Byte[] bytes = new Byte[socket.Available];
            int r = socket.Receive(bytes);
            if (r <= 0)  
            {
                socket.Close();  
                return false;
            }
                    
            Decode(bytes, r);
		}
		catch (Exception e) {
            Debuger.Log(e.ToString());
			socket.Close();
            ConnectFaild();
			return false;
		}
		return true;
	}

    void ReceiveSorket()
    {

        while (flag)
        {

            if (socket.Connected)
            {
               
                if (!Service())
                {
                    break;
                }
            }

        }
   
    }


    //拆包 粘包处理
    void Decode(byte[] bytes,int length)
    {
        buffer.WriteBytes(bytes,length);
        // Reading restarts at 0 because DiscardReadBytes at the end drops consumed bytes. Example:
        // a 15-byte frame with length 11 arrives as 9 then 6 bytes. The first call reads length
        // 11, sees only 5 readable bytes, rewinds and waits. The second call finds 11 readable
        // bytes and takes the frame.
        buffer.ReaderIndex = 0;

        bool refresh = false;

        while (buffer.ReadableBytes() > HEAD)
        {  
            buffer.MarkReaderIndex();
            int len = buffer.ReadInt();
            // A non-positive length means the stream is out of step. The reader skips to just past
            // the next newline and tries again, or rewinds and waits for more data if no newline
            // has arrived.
            if (len <= 0)
            {
                bool foundLineByte = drop(buffer, buffer.ReaderIndex);
                if (!foundLineByte)
                {
                    buffer.ResetReaderIndex();
                    break;
                }
                refresh = true;

                continue;
            }

            if (len > buffer.ReadableBytes())
            {
                buffer.ResetReaderIndex();
                break;
            }

            // The frame's last byte must be the newline. Otherwise the length is not trusted and
            // the reader resynchronises at the next newline, discarding everything buffered if
            // there is none.
            byte lineByte = buffer.GetByte(buffer.ReaderIndex + len - 1);

            if (lineByte != newLineByte)
            {
                bool foundLineByte = drop(buffer, buffer.ReaderIndex);
                if (!foundLineByte)
                {
                    buffer.Clear();
                    return;
                }
                refresh = true;
                continue;
            }
            
            byte[] b = new byte[len];
            buffer.ReadBytes(b, 0, len);
            ByteBuffer bytebuffer = ByteBuffer.Allocate(len);
            bytebuffer.WriteBytes(b);

            // Reads the leading 2-byte command, the same field Send(Dictionary) writes first.
            int cmd = bytebuffer.ReadShort();

            refresh = true;
        }
        if (refresh)
        {
            buffer.DiscardReadBytes();
        }
    }

    /// <summary>
    /// Scans the readable range from startIndex for a newline and leaves the reader just past it.
    /// </summary>
    private bool drop(ByteBuffer buffer, int startIndex)
    { 
        for (int from = startIndex, to = buffer.ReaderIndex + buffer.ReadableBytes()-1; from <= to; from++)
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

    private void Send(byte[] bytes)
    {
        if (!socket.Connected)
        {
            socket.Close();
            ConnectFaild();

            return;
        }
        try
        {
          int len = bytes.Length;
            // Frame layout is a 4-byte length, the payload, then a newline, with the length
            // counting payload plus newline. A 10-byte payload goes out with length 11 as 15
            // bytes.
            ByteBuffer buffer = ByteBuffer.Allocate(len+6);
            buffer.WriteInt(len + 1);
            buffer.WriteBytes(bytes);
            buffer.WriteByte(newLineByte);
            bytes = buffer.ToArray();
            Debuger.Log("发送" + bytes.Length + "个字节");
            IAsyncResult asyncSend = socket.BeginSend(bytes, 0, bytes.Length, SocketFlags.None, new AsyncCallback(SendCallback), socket);
            bool success = asyncSend.AsyncWaitHandle.WaitOne(5000, true);
            if (!success)
            {
                socket.Close();
                Debuger.Log("Time Out !" );
                ConnectFaild();
            }
        }
        catch (Exception ex)
        {
            Debuger.Log("send message error: " + ex);
        }
    }

    public void Send(ByteBuffer data)
    {
        Send(data.ToArray());
    }
    public void Send(Dictionary<object,object> dic)
    {

        // Requires a boxed int under "cmd". The key is removed from the caller's dictionary, so
        // the command is written once as the leading short and not inside the serialized body.
        if (!dic.ContainsKey("cmd"))
        {
            throw new Exception("必须包含cmd协议号");
        }
        int cmd = (int)dic["cmd"];
        dic.Remove("cmd");

        ByteBuffer buffer = ByteBuffer.Allocate(100); 
        buffer.WriteShort((short)cmd);

        ByteUtil.Serialize(dic, buffer);
        Send(buffer);
    }

   
    void  SendCallback(IAsyncResult asyncSend)
   {
   }
	
	/// <summary>
	/// Stops the receive loop first, then shuts down and closes a connected socket. The field is
	/// cleared either way, so IsConnected then reports false.
	/// </summary>
	public void Close () {
      
        shutdownThread();
        if (socket != null && socket.Connected) {  
            socket.Shutdown(SocketShutdown.Both);  
            socket.Close();
        }
        socket = null;
	}

}
