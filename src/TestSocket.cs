/*
 * Test TCP client. Start connects to a hard-coded IPv4 address at port 8888, sends one JSON line
 * {"cmd":2,"id":2} through a StreamWriter and starts a thread that logs each received chunk as
 * UTF-8 text. OnDestroy clears IsConnectSocket, which the receive loop checks only between
 * receives.
 */
using UnityEngine;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Text;
using System.IO;
using System.Collections.Generic;
using MiniJSON;

public class TestSocket : MonoBehaviour
{
    private Socket s;
    public NetworkStream ns;
    public StreamReader sr;
    public StreamWriter sw;
    private bool IsConnectSocket = true;
    private string Mes = string.Empty;

    void Start()
    {
        SendMessage();
    }

    void Update()
    {
    
    }

    protected void OnDestroy() {
        IsConnectSocket = false;
    }

    void SendMessage()
    {


        ////创建一个客户端用于连接服务端的
        s = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
        //创建一个IPAddress的对象用于描述服务端的IP地址
        IPAddress ip = IPAddress.Parse("192.168.1.122");
        try
        {
            s.Connect(ip, 8888);
        }
        catch (System.Exception ex)
        {
            // A failed connect is only logged; the NetworkStream constructor then throws for the
            // unconnected socket, and the second catch logs that too.
            Debuger.Log(ex.Message);
        }
        try
        {


            ns = new NetworkStream(s);

            sr = new StreamReader(ns);
            sw = new StreamWriter(ns);

            // create send data
            Dictionary<string, object> PlayerData = new Dictionary<string, object>();
            PlayerData.Add("cmd", 2);
            PlayerData.Add("id", 2);

            // convert dictionary to json string body
            string SendJsonData = Json.Serialize(PlayerData);

            //send login player request

            sw.WriteLine(SendJsonData);
            // Flush pushes the buffered line onto the stream; until then StreamWriter may keep the
            // request in memory.
            sw.Flush();


            Thread th = new Thread(ReceiveMessage);
            // The receiving thread takes the socket itself rather than sr and reads raw bytes from
            // the same connection.
            th.Start(s);

        }
        catch (System.Exception ex)
        {
            Debuger.Log(ex.Message);
        }
    }
    //定义方法
    void ReceiveMessage(System.Object obj)
    {
        Socket s = (Socket)obj;
        while (IsConnectSocket)
        {
            try
            {
                byte[] b = new byte[1024 * 5];
                // Blocks until data arrives, so a false IsConnectSocket is noticed only after the
                // next chunk, a close or an error; zero bytes means the server closed.
                int typ = s.Receive(b);
                if (typ == 0)
                {
                    s.Close();
                    return;
                }
                Debuger.Log(Encoding.UTF8.GetString(b, 0, typ));
            }
            catch (System.Exception ex)
            {
                Debuger.Log(ex.Message);
                s.Shutdown(SocketShutdown.Both);
                s.Close();
                return;
            }
        }
        s.Close();
    }
}
