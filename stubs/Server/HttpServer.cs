// Stand-in for the game server: the HTTP side (login server /va_cent/request, game server /va, file server /files/, the
// payment service's notices /pay/notify, resource update /update/).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security;
using System.Text;
using System.Threading;

namespace GameServer
{
	public class HttpServer
	{
		readonly Handlers handlers;
		readonly Store store;
		readonly Settings settings;
		readonly HttpListener listener = new HttpListener();
		Thread thread;

		public HttpServer(Handlers handlers, Store store, Settings settings)
		{
			this.handlers = handlers;
			this.store = store;
			this.settings = settings;
			listener.Prefixes.Add("http://" + settings.Host + ":" + settings.HttpPort + "/");
		}

		public void Start()
		{
			listener.Start();
			thread = new Thread(Loop) { IsBackground = true, Name = "http" };
			thread.Start();
		}

		public void Stop()
		{
			try { listener.Stop(); listener.Close(); } catch (ObjectDisposedException) { }
		}

		void Loop()
		{
			while (listener.IsListening)
			{
				HttpListenerContext ctx;
				try { ctx = listener.GetContext(); }
				catch (Exception) { return; }
				ThreadPool.QueueUserWorkItem(_ => Serve(ctx));
			}
		}

		void Serve(HttpListenerContext ctx)
		{
			int status = 200;
			byte[] reply;
			string path = ctx.Request.Url.AbsolutePath;
			try
			{
				if (path == "/va_cent/request" || path == "/va")
				{
					reply = Call(ReadAll(ctx.Request.InputStream), path == "/va");
				}
				else if (path == "/pay/notify")
				{
					reply = Encoding.UTF8.GetBytes(handlers.PaymentNotice(Encoding.UTF8.GetString(ReadAll(ctx.Request.InputStream))));
				}
				else if (path.StartsWith("/files/"))
				{
					reply = File(path.Substring("/files/".Length));
					if (reply == null) status = 404;
				}
				else if (path.StartsWith("/update/"))
				{
					reply = Updates.File(settings.Updates, path.Substring("/update/".Length));
					if (reply == null) status = 404;
				}
				else
				{
					reply = null;
					status = 404;
				}
			}
			catch (Exception e)
			{
				Log.Write("HTTP " + path + " failed: " + e.Message);
				reply = null;
				status = 400;
			}
			if (status != 200) Log.Write("HTTP " + ctx.Request.HttpMethod + " " + path + " -> " + status);
			try
			{
				ctx.Response.StatusCode = status;
				ctx.Response.ContentType = "application/octet-stream";
				reply = reply ?? Encoding.UTF8.GetBytes("not found");
				ctx.Response.ContentLength64 = reply.Length;
				ctx.Response.OutputStream.Write(reply, 0, reply.Length);
				ctx.Response.Close();
			}
			catch (Exception e)
			{
				Log.Write("HTTP reply failed: " + e.Message);
			}
		}

		static byte[] ReadAll(Stream s)
		{
			var ms = new MemoryStream();
			s.CopyTo(ms);
			return ms.ToArray();
		}

		byte[] Call(byte[] body, bool gameServer)
		{
			string json = Wire.ReadRequest(body);
			var dict = MiniJSON.Json.Deserialize(json) as Dictionary<string, object>;
			if (dict == null || !dict.ContainsKey("cmd")) throw new InvalidDataException("body is not a JSON object with cmd");
			string cmd = dict["cmd"].ToString();
			Log.Write((gameServer ? "va " : "login ") + cmd + " <- " + Shorten(json));
			string answer = MiniJSON.Json.Serialize(handlers.Handle(cmd, dict, gameServer));
			Log.Write((gameServer ? "va " : "login ") + cmd + " -> " + Shorten(answer));
			return Wire.WriteReply(answer);
		}

		static string Shorten(string s) { return s.Length > 300 ? s.Substring(0, 300) + "..." : s; }

		// fileUrl + version{cfg}.txt, notice{cfg}.txt, type_level{cfg}.txt, config{cfg}.bytes (FirstInitData).
		byte[] File(string name)
		{
			string cfg = settings.ConfigVersion;
			Tables t = store.Tables;
			if (name == "version" + cfg + ".txt") return Encoding.UTF8.GetBytes(t.Version);
			if (name == "notice" + cfg + ".txt") return Encoding.UTF8.GetBytes(Notice());
			if (name == "config" + cfg + ".bytes") return t.ConfigBytes;
			string text;
			if (name == "type_level" + cfg + ".txt" && t.Files.TryGetValue("type_level.txt", out text)) return Encoding.UTF8.GetBytes(text);
			return null;
		}

		// The XML LoginControl.SetNotice reads: child elements with titleName, date and autoOpen attributes.
		string Notice()
		{
			var sb = new StringBuilder("<notices>");
			foreach (ServerEntry s in settings.Servers)
			{
				DateTime start = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddMilliseconds(settings.StartTime).ToLocalTime();
				string content = s.Name + " is open since " + start.ToString("yyyy-MM-dd HH:mm") + ". Config version " +
					store.Tables.Version + ", " + store.Tables.Files.Count + " tables.";
				sb.Append("<notice titleName=\"").Append(SecurityElement.Escape(s.Name)).Append("\" date=\"").Append(start.ToString("yyyy-MM-dd"))
					.Append("\" autoOpen=\"1\">").Append(SecurityElement.Escape(content)).Append("</notice>");
			}
			return sb.Append("</notices>").ToString();
		}
	}
}
