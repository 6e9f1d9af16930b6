// Stand-in for the game server: the request table (cmd -> handler method found by its [Cmd] attribute) and the reply helpers.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace GameServer
{
	[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
	public class CmdAttribute : Attribute
	{
		public readonly string Cmd;
		public CmdAttribute(string cmd) { Cmd = cmd; }
	}

	public class Request
	{
		public string Cmd;
		public Dictionary<string, object> Body;
		public Player Player;

		public string Str(string key)
		{
			object v;
			return Body.TryGetValue(key, out v) && v != null ? v.ToString() : string.Empty;
		}
	}

	// Handlers live in partial files of this class (Handlers.Login.cs, Handlers.Game.cs, ...); a later
	// request kind is one more method with [Cmd("nnnn")]. Each returns the reply object the client's
	// HttpCallBack method reads.
	public partial class Handlers
	{
		readonly Store store;
		readonly Settings settings;
		readonly Dictionary<string, MethodInfo> table = new Dictionary<string, MethodInfo>();

		public Handlers(Store store, Settings settings)
		{
			this.store = store;
			this.settings = settings;
			foreach (MethodInfo m in typeof(Handlers).GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				foreach (CmdAttribute a in m.GetCustomAttributes(typeof(CmdAttribute), false))
					table[a.Cmd] = m;
			foreach (ServerEntry s in settings.Servers) Ladder(s.Id);
		}

		Tables T { get { return store.Tables; } }

		// /va_cent/request (login server) needs no player; /va (game server) needs uid + token, except 1001.
		public object Handle(string cmd, Dictionary<string, object> body, bool gameServer)
		{
			lock (store.Lock)
			{
				var req = new Request { Cmd = cmd, Body = body };
				object reply;
				if (gameServer && cmd != "1001")
				{
					Player p;
					string uid = req.Str("uid");
					if (!store.PlayersByUid.TryGetValue(uid, out p) || p.Token.Length == 0 || p.Token != req.Str("token"))
					{
						Log.Write("cmd " + cmd + ": bad uid/token for uid '" + uid + "'");
						return Stamp(cmd, Info("token_failure"));
					}
					req.Player = p;
				}
				MethodInfo m;
				if (!table.TryGetValue(cmd, out m))
				{
					Log.Write("cmd " + cmd + ": no handler, empty success");
					reply = new Dictionary<string, object>();
				}
				else
				{
					try
					{
						reply = m.Invoke(this, new object[] { req });
					}
					catch (TargetInvocationException e)
					{
						Log.Write("cmd " + cmd + " failed: " + e.InnerException);
						reply = Info("server_error");
					}
				}
				return Stamp(cmd, reply);
			}
		}

		static object Stamp(string cmd, object reply)
		{
			var d = reply as Dictionary<string, object>;
			if (d != null)
			{
				d["cmd"] = cmd;
				d["systime"] = Store.Now();
			}
			return reply;
		}

		static Dictionary<string, object> Ok(object data) { return Obj("data", data); }

		// A refusal the client shows as a tip (HandleResponseData "infocode").
		static Dictionary<string, object> Info(string code) { return Obj("infocode", code); }

		// A refusal the client answers with an alert and a logout (HandleResponseData "errcode").
		static Dictionary<string, object> Err(string code) { return Obj("errcode", code); }

		static Dictionary<string, object> Obj(params object[] kv)
		{
			var d = new Dictionary<string, object>();
			for (int i = 0; i + 1 < kv.Length; i += 2) d[(string)kv[i]] = kv[i + 1];
			return d;
		}
	}
}
