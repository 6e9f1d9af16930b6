/*
 * Provides an immediate-mode GUI test chat over TCP. The connect button opens the socket, sends
 * the user name and starts reading; the send button writes the typed text, and received bytes are
 * appended to the message area.
 */
using System;
using System.Net.Sockets;
using UnityEngine;

public class SocketClient : MonoBehaviour
{
	private const int Port = 8888;

	private TcpClient client;

	private byte[] data;

	public string UserName = string.Empty;

	public string message = string.Empty;

	public string sendMsg = string.Empty;

	private void OnGUI()
	{
		UserName = GUI.TextField(new Rect(10f, 10f, 100f, 20f), UserName);
		message = GUI.TextArea(new Rect(10f, 40f, 300f, 200f), message);
		sendMsg = GUI.TextField(new Rect(10f, 250f, 210f, 20f), sendMsg);
		if (GUI.Button(new Rect(120f, 10f, 80f, 20f), DataSingleton<LocalizationMgr>.instance.GetValue("连接服务器")))
		{
			client = new TcpClient();
			client.Connect("192.168.1.122", 8888);
			// The read buffer matches the socket's receive buffer size, and the first write after
			// connecting is the user name.
			data = new byte[client.ReceiveBufferSize];
			SendSocket(UserName);
			client.GetStream().BeginRead(data, 0, Convert.ToInt32(client.ReceiveBufferSize), ReceiveMessage, null);
		}
		if (GUI.Button(new Rect(230f, 250f, 80f, 20f), DataSingleton<LocalizationMgr>.instance.GetValue("发送")))
		{
			SendSocket(sendMsg);
			sendMsg = string.Empty;
		}
	}

	/// <summary>
	/// Writes raw UTF-8 bytes with no length prefix or delimiter, so the receiver must split
	/// messages itself. Any failure, including sending before connecting, is only logged.
	/// </summary>
	public void SendSocket(string message)
	{
		try
		{
			NetworkStream stream = client.GetStream();
			byte[] bytes = System.Text.Encoding.UTF8.GetBytes(message);
			stream.Write(bytes, 0, bytes.Length);
			stream.Flush();
		}
		catch (Exception ex)
		{
			Debuger.Log(ex);
		}
	}

	/// <summary>
	/// Each completed read appends its bytes and starts the next read. A zero-byte read, which
	/// means the peer closed the connection, ends the loop, and exceptions are swallowed.
	/// </summary>
	public void ReceiveMessage(IAsyncResult ar)
	{
		try
		{
			int num = client.GetStream().EndRead(ar);
			if (num >= 1)
			{
				message = message + System.Text.Encoding.ASCII.GetString(data, 0, num);
				client.GetStream().BeginRead(data, 0, Convert.ToInt32(client.ReceiveBufferSize), ReceiveMessage, null);
			}
		}
		catch (Exception)
		{
		}
	}
}
