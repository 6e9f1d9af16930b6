// Stand-in for the game server: the resource update (/update/) that AssetBundleLoadMgr.LoadAllAssetBundles downloads.
using System;
using System.IO;
using System.Security;
using System.Security.Cryptography;
using System.Text;

namespace GameServer
{
	public static class Updates
	{
		// VersionNum.xml lists each bundle file of the folder with the MD5 of its bytes (ToolsMD5's format); {name}.zip is the file GZip'd.
		public static byte[] File(string dir, string name)
		{
			if (name == "VersionNum.xml")
			{
				var sb = new StringBuilder("<VersionNum>");
				if (Directory.Exists(dir))
					foreach (string f in Directory.GetFiles(dir))
						sb.Append("<File FileName=\"").Append(SecurityElement.Escape(Path.GetFileName(f))).Append("\" Num=\"").Append(BitConverter.ToString(MD5.Create().ComputeHash(System.IO.File.ReadAllBytes(f))).Replace("-", string.Empty)).Append("\" />");
				return Encoding.UTF8.GetBytes(sb.Append("</VersionNum>").ToString());
			}
			string bundle = Path.Combine(dir, Path.GetFileName(name.EndsWith(".zip") ? name.Substring(0, name.Length - 4) : ""));
			if (!name.EndsWith(".zip") || !System.IO.File.Exists(bundle)) return null;
			Log.Write("update " + name);
			return Wire.GZip(System.IO.File.ReadAllBytes(bundle));
		}
	}
}
