// Stand-in for the game server: start-up (ports and folders from the command line), settings and the log.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace GameServer
{
	public class ServerEntry
	{
		public string Id, Name;
		public int State = 1;
		public bool Hot = true;
	}

	public class Settings
	{
		public string Host = "127.0.0.1";
		// The login URL the client builds is fixed to port 8080 (ServerSetting.loginIpPattern).
		public int HttpPort = 8080;
		public int SocketPort = 8081;
		public string ConfigDir;
		// The resource update's folder (--update DIR, else "update" beside the config folder): each file is a bundle (/update/).
		public string UpdateDir;
		public string Updates { get { return UpdateDir ?? Path.Combine(ConfigDir, "..", "update"); } }
		public string ConfigVersion = "1";
		public string MinClientVersion = "0";
		// The level new players start at (type_level userExp of the levels below it), for jobs behind a type_module level.
		public int InitLevel = 1;
		// The stages new players have won (else type_constant init_ckpot), for jobs behind a type_module missionLimit.
		public string InitCkpot;
		// The tutorial step new players start at (a type_teach id; empty: before the intro); null keeps type_constant init_step.
		public string InitStep;
		public long StartTime = Store.Now();
		// The robots each server's arena ladder starts with (Handlers.Pvp.cs), above the players who enter it.
		public int ArenaRobots = 3;
		public readonly List<ServerEntry> Servers = new List<ServerEntry>();
		// Broadcasts (--broadcast TEXT, repeatable): sent with the loading packet (1020), shown once in the lobby's ticker.
		public readonly List<string> Broadcasts = new List<string>();
		// Gift codes (PageExchangeCode, 2030): code -> reward "id&amount|..." (type_resources ids or items), each used once per player.
		public readonly Dictionary<string, string> GiftCodes = new Dictionary<string, string> { { "WELCOME2026", "2&200|1&1000" }, { "STORE2026", "4&10500|14&1000|10&1000" }, { "TALENT2026", "121999&1" }, { "FETTER2026", "122133&10" }, { "REDBAG2026", "1&50000" } };

		public string HttpUrl { get { return "http://" + Host + ":" + HttpPort + "/va"; } }
		public string FileUrl { get { return "http://" + Host + ":" + HttpPort + "/files/"; } }

		public ServerEntry Server(string id)
		{
			foreach (var s in Servers) if (s.Id == id) return s;
			return null;
		}
	}

	public static class Log
	{
		static readonly object gate = new object();
		public static void Write(string text)
		{
			lock (gate) Console.WriteLine(DateTime.Now.ToString("HH:mm:ss.fff") + " " + text);
		}
	}

	public class GameServerHost
	{
		public Settings Settings;
		public Store Store;
		public HttpServer Http;
		public SocketServer Socket;

		public static GameServerHost Start(Settings settings)
		{
			var host = new GameServerHost { Settings = settings };
			if (settings.Servers.Count == 0) settings.Servers.Add(new ServerEntry { Id = "1", Name = "Local 1" });
			host.Store = new Store(Tables.Load(settings.ConfigDir)) { InitLevel = settings.InitLevel, InitCkpot = settings.InitCkpot, InitStep = settings.InitStep };
			var handlers = new Handlers(host.Store, settings);
			host.Socket = new SocketServer(host.Store, settings);
			host.Http = new HttpServer(handlers, host.Store, settings);
			host.Socket.Start();
			host.Http.Start();
			Log.Write("HTTP on " + settings.Host + ":" + settings.HttpPort + " (/va_cent/request, /va, /files/, /update/), socket on " + settings.Host + ":" + settings.SocketPort);
			return host;
		}

		public void Stop()
		{
			Http.Stop();
			Socket.Stop();
		}
	}

	public static class Program
	{
		// --clock DAY-HH:MM: the milliseconds from now to the next such local time (never back: records' times stay in order).
		static long ClockAhead(string v)
		{
			string[] parts = v.Split('-');
			DateTime now = DateTime.Now, at = now.Date.Add(TimeSpan.Parse(parts[1]));
			while (at < now || !at.DayOfWeek.ToString().StartsWith(parts[0], StringComparison.OrdinalIgnoreCase)) at = at.AddDays(1);
			return (long)(at - now).TotalMilliseconds;
		}

		// Server.exe [--http 8080] [--socket 8081] [--config DIR] [--cfg 1] [--min-client 0] [--servers N] [--init-level 1] [--init-ckpot IDS] [--init-step STEP] [--broadcast TEXT] [--update DIR] [--clock Wed-17:40] [--clock-rate 1]
		public static int Main(string[] args)
		{
			var s = new Settings();
			s.ConfigDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config");
			int servers = 1;
			for (int i = 0; i + 1 < args.Length; i += 2)
			{
				string v = args[i + 1];
				switch (args[i])
				{
					case "--http": s.HttpPort = int.Parse(v); break;
					case "--socket": s.SocketPort = int.Parse(v); break;
					case "--config": s.ConfigDir = v; break;
					case "--cfg": s.ConfigVersion = v; break;
					case "--min-client": s.MinClientVersion = v; break;
					case "--servers": servers = int.Parse(v); break;
					case "--init-level": s.InitLevel = int.Parse(v); break;
					case "--broadcast": s.Broadcasts.Add(v); break;
					case "--init-ckpot": s.InitCkpot = v; break;
					case "--update": s.UpdateDir = v; break;
					case "--init-step": s.InitStep = v; break;
					case "--clock-rate": Store.ClockRate = double.Parse(v, System.Globalization.CultureInfo.InvariantCulture); break;
					case "--clock": Store.ClockAhead = ClockAhead(v); break;
					default: Console.Error.WriteLine("unknown option " + args[i]); return 2;
				}
			}
			if (!Directory.Exists(s.ConfigDir))
			{
				// Run from the source tree (dotnet run / bin/...): the config folder sits beside the project.
				string dir = AppDomain.CurrentDomain.BaseDirectory;
				for (int up = 0; up < 5 && dir != null; up++, dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar)))
					if (Directory.Exists(Path.Combine(dir, "config")) && File.Exists(Path.Combine(dir, "Server.csproj"))) { s.ConfigDir = Path.Combine(dir, "config"); break; }
			}
			for (int i = 1; i <= servers; i++) s.Servers.Add(new ServerEntry { Id = i.ToString(), Name = "Local " + i });
			GameServerHost.Start(s);
			if (Store.ClockAhead > 0) Log.Write("clock " + DateTime.Now.AddMilliseconds(Store.ClockAhead).ToString("ddd HH:mm:ss"));
			Thread.Sleep(Timeout.Infinite);
			return 0;
		}
	}
}
