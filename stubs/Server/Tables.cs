// Stand-in for the game server: the config tables (stubs/Server/config), read as DataSingleton.LoadTxtData reads them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace GameServer
{
	public class Table
	{
		public string Name;
		public List<string> Columns = new List<string>();
		public List<string> Ids = new List<string>();
		public Dictionary<string, Dictionary<string, string>> Rows = new Dictionary<string, Dictionary<string, string>>();

		// Row 0 is a comment, row 1 the column names, data rows are keyed by column 0 (first wins).
		public static Table Parse(string name, string text)
		{
			var t = new Table { Name = name };
			string[] lines = text.Replace("\r", string.Empty).Split('\n');
			if (lines.Length < 2) return t;
			t.Columns.AddRange(lines[1].Split('\t'));
			for (int i = 2; i < lines.Length; i++)
			{
				if (lines[i].Length == 0) continue;
				string[] cells = lines[i].Split('\t');
				if (cells[0].Length == 0 || t.Rows.ContainsKey(cells[0])) continue;
				var row = new Dictionary<string, string>();
				for (int c = 0; c < t.Columns.Count; c++) row[t.Columns[c]] = c < cells.Length ? cells[c] : string.Empty;
				t.Rows.Add(cells[0], row);
				t.Ids.Add(cells[0]);
			}
			return t;
		}

		public string Get(string id, string column, string fallback = "")
		{
			Dictionary<string, string> row;
			string v;
			if (id != null && Rows.TryGetValue(id, out row) && row.TryGetValue(column, out v) && v.Length > 0) return v;
			return fallback;
		}
	}

	public class Tables
	{
		// File name as the client asks for it ("type_hero.txt") -> text.
		public readonly Dictionary<string, string> Files = new Dictionary<string, string>();
		readonly Dictionary<string, Table> parsed = new Dictionary<string, Table>();
		public byte[] ConfigBytes;
		public string Version;

		public static Tables Load(string dir)
		{
			var t = new Tables();
			if (Directory.Exists(dir))
			{
				var names = new List<string>(Directory.GetFiles(dir));
				names.Sort(StringComparer.Ordinal);
				foreach (string path in names)
				{
					string ext = Path.GetExtension(path);
					if (ext != ".tsv" && ext != ".txt") continue;
					t.Files[Path.GetFileNameWithoutExtension(path) + ".txt"] = File.ReadAllText(path, Encoding.UTF8);
				}
			}
			else
			{
				Log.Write("config folder not found: " + dir);
			}
			string json = MiniJSON.Json.Serialize(t.Files);
			t.ConfigBytes = Wire.Lzma(Encoding.UTF8.GetBytes(json));
			using (var md5 = MD5.Create())
			{
				t.Version = BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(json))).Replace("-", string.Empty).Substring(0, 12).ToLowerInvariant();
			}
			Log.Write("config: " + t.Files.Count + " files from " + dir + ", version " + t.Version);
			return t;
		}

		// Table by short name: "hero" -> type_hero.txt, or a full file name.
		public Table this[string name]
		{
			get
			{
				string file = name.EndsWith(".txt") ? name : "type_" + name + ".txt";
				Table table;
				if (!parsed.TryGetValue(file, out table))
				{
					string text;
					table = Files.TryGetValue(file, out text) ? Table.Parse(file, text) : new Table { Name = file };
					parsed[file] = table;
				}
				return table;
			}
		}

		// A server constant: the "values" column of type_constant, else the fallback.
		public string Constant(string id, string fallback)
		{
			return this["constant"].Get(id, "values", fallback);
		}

		public int ConstantInt(string id, int fallback)
		{
			int v;
			return int.TryParse(Constant(id, fallback.ToString()), out v) ? v : fallback;
		}
	}
}
