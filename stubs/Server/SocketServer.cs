// Stand-in for the game server: the TCP socket of SocketRequestControl ([int32 len][payload]['\n'], ByteUtil format): bind, heartbeat, chat relay,
// the real-time guild PvP's relay (the host's moves 0x67 and updates 0x69 to the clients that loaded the fight, LoadSocket).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace GameServer
{
	public class SocketServer
	{
		public const short BindSocket = 1, HeartBeat = 2, LoadSocket = 3, Chat = 101, GuildPvpAction = 0x67, GuildPvpUpdate = 0x69;

		class Client
		{
			public TcpClient Tcp;
			public NetworkStream Stream;
			public string Uid;
			// LoadSocket: 0 the guild PvP's host, 1 its client, -1 not in it.
			public int PvpRole = -1;
			public DateTime LastSeen = DateTime.Now;
			public readonly object SendLock = new object();
		}

		readonly Store store;
		readonly Settings settings;
		readonly List<Client> clients = new List<Client>();
		TcpListener listener;

		public SocketServer(Store store, Settings settings)
		{
			this.store = store;
			this.settings = settings;
		}

		public void Start()
		{
			listener = new TcpListener(IPAddress.Parse(settings.Host), settings.SocketPort);
			listener.Start();
			new Thread(Accept) { IsBackground = true, Name = "socket" }.Start();
		}

		public void Stop()
		{
			listener.Stop();
			lock (clients) foreach (var c in clients) c.Tcp.Close();
		}

		void Accept()
		{
			while (true)
			{
				TcpClient tcp;
				try { tcp = listener.AcceptTcpClient(); }
				catch (Exception) { return; }
				var c = new Client { Tcp = tcp, Stream = tcp.GetStream() };
				lock (clients) clients.Add(c);
				new Thread(() => Serve(c)) { IsBackground = true }.Start();
			}
		}

		void Serve(Client c)
		{
			try
			{
				byte[] payload;
				while ((payload = ReadFrame(c.Stream)) != null)
				{
					c.LastSeen = DateTime.Now;
					if (payload.Length < 2) continue;
					var buf = ByteBuffer.Allocate(payload.Length);
					buf.WriteBytes(payload);
					short cmd = buf.ReadShort();
					Dictionary<object, object> body = buf.ReadableBytes() > 0 ? ByteUtil.Unserialize(buf) as Dictionary<object, object> : null;
					Handle(c, cmd, body ?? new Dictionary<object, object>());
				}
			}
			catch (IOException) { }
			catch (ObjectDisposedException) { }
			catch (Exception e) { Log.Write("socket client failed: " + e); }
			lock (clients) clients.Remove(c);
			if (c.Uid != null && Bound().TrueForAll(o => o.Uid != c.Uid)) lock (Presence.Bound) Presence.Bound.Remove(c.Uid);
			c.Tcp.Close();
			Log.Write("socket: uid " + (c.Uid ?? "-") + " disconnected");
		}

		void Handle(Client c, short cmd, Dictionary<object, object> body)
		{
			switch (cmd)
			{
				case HeartBeat:
					break;
				case BindSocket:
				{
					string uid = Get(body, "uid");
					bool known;
					lock (store.Lock) known = uid == "0" || store.PlayersByUid.ContainsKey(uid);
					if (!known)
					{
						// No reply: the client only acts on an echoed bindID.
						Log.Write("socket: bind refused for unknown uid '" + uid + "'");
						break;
					}
					c.Uid = uid;
					lock (Presence.Bound) Presence.Bound.Add(uid);
					Log.Write("socket: uid " + uid + " bound");
					Send(c, new Dictionary<object, object> { { "cmd", (int)BindSocket }, { "bindID", Get(body, "bindID") } });
					break;
				}
				case Chat:
				{
					if (c.Uid == null) break;
					body["cmd"] = (int)Chat;
					body["talker"] = c.Uid;
					// The talker's name, icon and exp as the receivers show them (PageChat), from the record.
					Player talker;
					lock (store.Lock)
						if (store.PlayersByUid.TryGetValue(c.Uid, out talker))
						{
							body["talkerName"] = talker.Str("nickname");
							body["talkerHead"] = talker.Str("head");
							body["exp"] = talker.Str("exp");
						}
					string target = Get(body, "target");
					bool isPrivate = Get(body, "channel") == "4";
					int n = 0;
					foreach (Client other in Bound())
					{
						if (isPrivate && other != c && other.Uid != target) continue;
						Send(other, body);
						n++;
					}
					Log.Write("socket: chat from " + c.Uid + " on channel " + Get(body, "channel") + " relayed to " + n);
					break;
				}
				case LoadSocket:
					if (c.Uid == null) break;
					c.PvpRole = Get(body, "isHost") == "0" ? 0 : 1;
					Log.Write("socket: uid " + c.Uid + " loaded the guild PvP as " + (c.PvpRole == 0 ? "host" : "client"));
					break;
				case GuildPvpAction:
				case GuildPvpUpdate:
				{
					if (c.PvpRole != 0) break;
					var message = new Dictionary<object, object> { { "cmd", (int)cmd }, { "data", body } };
					int n = 0;
					foreach (Client other in Bound()) if (other.PvpRole == 1) { Send(other, message); n++; }
					Log.Write("socket: guild PvP cmd " + cmd + " relayed to " + n);
					break;
				}
				default:
					Log.Write("socket: cmd " + cmd + " has no handler");
					break;
			}
		}

		List<Client> Bound()
		{
			var list = new List<Client>();
			lock (clients) foreach (var c in clients) if (c.Uid != null) list.Add(c);
			return list;
		}

		static string Get(Dictionary<object, object> d, string key)
		{
			object v;
			return d.TryGetValue(key, out v) && v != null ? v.ToString() : string.Empty;
		}

		// Server -> client frames carry the ByteUtil map alone (the client reads its "cmd" key).
		static void Send(Client c, Dictionary<object, object> message)
		{
			byte[] payload = ByteUtil.Serialize(message).ToArray();
			var frame = ByteBuffer.Allocate(payload.Length + 5);
			frame.WriteInt(payload.Length + 1);
			frame.WriteBytes(payload);
			frame.WriteByte(10);
			byte[] bytes = frame.ToArray();
			try
			{
				lock (c.SendLock) c.Stream.Write(bytes, 0, bytes.Length);
			}
			catch (Exception e)
			{
				Log.Write("socket: send to " + c.Uid + " failed: " + e.Message);
			}
		}

		// One frame's payload (without the trailing '\n'); a frame that does not end in '\n' is
		// skipped up to the next '\n', as the client's Decode/Drop does. Null at end of stream.
		static byte[] ReadFrame(Stream s)
		{
			while (true)
			{
				byte[] head = ReadExactly(s, 4);
				if (head == null) return null;
				int len = (head[0] << 24) | (head[1] << 16) | (head[2] << 8) | head[3];
				if (len > 0 && len <= (1 << 22))
				{
					byte[] body = ReadExactly(s, len);
					if (body == null) return null;
					if (body[len - 1] == 10)
					{
						Array.Resize(ref body, len - 1);
						return body;
					}
				}
				int b;
				while ((b = s.ReadByte()) >= 0 && b != 10) { }
				if (b < 0) return null;
			}
		}

		static byte[] ReadExactly(Stream s, int n)
		{
			var buf = new byte[n];
			int got = 0;
			while (got < n)
			{
				int r = s.Read(buf, got, n - got);
				if (r <= 0) return null;
				got += r;
			}
			return buf;
		}
	}
}
