/*
 * Runs a small TCP test server. Start binds a listener on a hard-coded IPv4 address at port 8888.
 * A background thread accepts clients, greets each one with an ASCII string and hands it to its
 * own thread, which logs the text it receives.
 */
using UnityEngine;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Text;

using System;


public class TestClientSocket : MonoBehaviour
{
    Socket serverSocket;
    // Use this for initialization
    void Start()
    {
        OnOpemServer();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnDestroy()
    {
        if (serverSocket != null)
            serverSocket.Close();
    }

    public void OnOpemServer()
    {

        //分配ip
        byte[] ipPT = new byte[1024];
        IPAddress ipAdress = IPAddress.Parse("192.168.1.145");
        ////创建Scket；
        serverSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
        ////绑定Scket
        serverSocket.Bind(new IPEndPoint(ipAdress, 8888));
        ////设置监听
        serverSocket.Listen(10);
        Debuger.Log("启动监听成功！");

        Thread th = new Thread(ListenClientConnect);
        // Marked as background so the accept thread does not keep the process alive.
        th.IsBackground = true;
        th.Start();

    }

    private void ListenClientConnect()
    {
        // The accept loop ends when the listening socket is closed as this object is destroyed.
        while (true)
        {
            Socket client;
            try
            {
                client = serverSocket.Accept();
            }
            catch (Exception)
            {
                return;
            }
            client.Send(Encoding.ASCII.GetBytes("Server say Hello"));
            //创建线程
            Thread r_thread = new Thread(ReceiveMessage);
            // Each client's thread runs until that client disconnects or errors, independent of
            // the listener socket.
            r_thread.Start(client);
        }
    }

    //定义方法
    public void ReceiveMessage(object obj)
    {
        Socket Proxsocket = (Socket)obj;

        while (true)
        {
            try
            {
                // A 1024-byte buffer per call, so longer messages arrive over several receives and
                // are logged in pieces.
                byte[] r_data = new byte[1024];
                // A receive of zero bytes means the client closed the connection.
                int length = Proxsocket.Receive(r_data);
                if (length == 0)
                {
                    Proxsocket.Close();
                    return;
                }
                string msg = Encoding.ASCII.GetString(r_data, 0, length);
                Debuger.Log("Client:" + msg);

            }
            catch (System.Exception ex)
            {
                Debuger.Log(ex.Message);
                Proxsocket.Shutdown(SocketShutdown.Both);
                Proxsocket.Close();
                return;
            }
        }
    }


    public void SendMessage()
    {

        // Blocks the calling thread until another client connects, then greets that client; it
        // competes with the accept thread for incoming connections.
        Socket ss = serverSocket.Accept();
        Debuger.Log("服务器发送数据1");
        ss.Send(Encoding.ASCII.GetBytes("Wecome to server"));

    }

}
