// Stand-in for the game server: the login server's requests (/va_cent/request): server list, SDK login, own accounts, version.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace GameServer
{
	public partial class Handlers
	{
		// The same rules as Tools.IsVerificationUserName / IsVerificationPassword on the client.
		static bool ValidName(string s) { return Regex.IsMatch(s, @"^[A-Za-z0-9_.@\-]{6,20}$"); }
		static bool ValidPassword(string s) { return Regex.IsMatch(s, @"^[A-Za-z0-9]{6,20}$"); }
		static bool ValidPhone(string s) { return Regex.IsMatch(s, @"^1[3-8]\d{9}$"); }

		// 20000 {isDevelop, puid, channelid} -> HttpCallBack.GetServiceList
		[Cmd("20000")]
		object ServerList(Request r)
		{
			var list = new List<object>();
			var hot = new List<object>();
			foreach (ServerEntry s in settings.Servers)
			{
				list.Add(Obj("id", s.Id, "name", s.Name, "httpUrl", settings.HttpUrl, "fileUrl", settings.FileUrl,
					"socketHost", settings.Host, "socketPort", settings.SocketPort, "state", s.State, "hot", s.Hot ? "1" : "0",
					"configVersion", settings.ConfigVersion));
				if (s.Hot) hot.Add(s.Id);
			}
			var roles = new List<object>();
			foreach (string id in store.ServersOf(r.Str("puid"))) roles.Add(id);
			return Ok(Obj("roleServer", roles, "hotServer", hot, "serverList", list));
		}

		// 20001 -> HttpCallBack.OnLogin: the platform account signed in by the SDK stand-in, sent flat {id, verifyData,
		// deviceName} (LoginSDK_Vellatro) or nested under "android"/"ios" {openId|uin, ticket|sess, deviceName, channelId}
		// (VellatroCallback, LoginSDK_iOS); loginData is the JSON text the client later sends with 1001.
		[Cmd("20001")]
		object SdkLogin(Request r)
		{
			var nested = (r.Body.ContainsKey("android") ? r.Body["android"] : r.Body.ContainsKey("ios") ? r.Body["ios"] : null) as Dictionary<string, object>;
			var s = nested == null ? r : new Request { Body = nested };
			string id = nested == null ? r.Str("id") : s.Str("openId").Length > 0 ? s.Str("openId") : s.Str("uin");
			if (id.Length == 0) return Info("login_failure");
			Account a;
			if (!store.Accounts.TryGetValue(id, out a)) a = store.AddAccount(id, string.Empty, true);
			if (!a.Sdk) return Info("login_failure");
			a.Device = s.Str("deviceName");
			var payload = store.LoginPayload(a);
			payload.Remove("account");
			payload.Remove("password");
			if (s.Str("channelId").Length > 0) payload["channelId"] = s.Str("channelId");
			return Ok(Obj("loginData", MiniJSON.Json.Serialize(payload)));
		}

		// 998 {account, password, device, channelId} -> HttpCallBack.sysLogin
		[Cmd("998")]
		object AccountLogin(Request r)
		{
			Account a;
			if (!store.Accounts.TryGetValue(r.Str("account"), out a) || a.Sdk) return Info("account_not_exist");
			if (a.Password != r.Str("password")) return Info("password_error");
			a.Device = r.Str("device");
			return Ok(store.LoginPayload(a));
		}

		// 997 {account?, password?, device, channelId, type, code?} -> HttpCallBack.sysRegister.
		// type 1 = tourist (the server makes the account), 2 = phone account (SMS code), 3 = named account.
		[Cmd("997")]
		object Register(Request r)
		{
			string type = r.Str("type"), account = r.Str("account"), password = r.Str("password");
			if (type == "1")
			{
				do account = "guest" + store.RandomDigits(8); while (store.Accounts.ContainsKey(account));
				password = store.RandomLetters(8);
			}
			else
			{
				if (type == "2" && !ValidPhone(account)) return Info("phone_error");
				if (type != "2" && !ValidName(account)) return Info("account_format_error");
				if (!ValidPassword(password)) return Info("password_format_error");
				if (store.Accounts.ContainsKey(account)) return Info("account_exist");
				if (type == "2")
				{
					if (store.FindByPhone(account) != null) return Info("phone_bound");
					if (!TakeCode(account, r.Str("code"))) return Info("code_error");
				}
			}
			Account a = store.AddAccount(account, password, false);
			if (type == "2") a.Phone = account;
			a.Device = r.Str("device");
			return Ok(store.LoginPayload(a));
		}

		// 996 {account, phone, code} -> HttpCallBack.sysBindTelephoneAnUser
		[Cmd("996")]
		object BindPhone(Request r)
		{
			Account a;
			string phone = r.Str("phone");
			if (!store.Accounts.TryGetValue(r.Str("account"), out a) || a.Sdk) return Info("account_not_exist");
			if (!ValidPhone(phone)) return Info("phone_error");
			Account owner = store.FindByPhone(phone);
			if (owner != null && owner != a) return Info("phone_bound");
			if (!TakeCode(phone, r.Str("code"))) return Info("code_error");
			a.Phone = phone;
			return Ok(store.LoginPayload(a));
		}

		// 995 {newPassword, phone, code} -> HttpCallBack.sysCorrectPassword
		[Cmd("995")]
		object ResetPassword(Request r)
		{
			Account a = store.FindByPhone(r.Str("phone"));
			if (a == null) return Info("phone_not_bound");
			if (!ValidPassword(r.Str("newPassword"))) return Info("password_format_error");
			if (!TakeCode(a.Phone, r.Str("code"))) return Info("code_error");
			a.Password = r.Str("newPassword");
			return Ok(store.LoginPayload(a));
		}

		// 994 {phone, isFindPW} -> HttpCallBack.sysSendTelephoneMessage: result "1" when a code was sent.
		// There is no SMS gateway: the code is written to the server log.
		[Cmd("994")]
		object SendSmsCode(Request r)
		{
			string phone = r.Str("phone");
			bool bound = store.FindByPhone(phone) != null;
			bool findPassword = r.Str("isFindPW") == "1";
			if (!ValidPhone(phone) || bound != findPassword) return Ok(Obj("result", "0"));
			string code = store.RandomDigits(6);
			store.SmsCodes[phone] = code;
			Log.Write("SMS code for " + phone + ": " + code);
			return Ok(Obj("result", "1"));
		}

		bool TakeCode(string phone, string code)
		{
			string sent;
			if (code.Length == 0 || !store.SmsCodes.TryGetValue(phone, out sent) || sent != code) return false;
			store.SmsCodes.Remove(phone);
			return true;
		}

		// 10002 {fpdlmVersion, fpdlmName, channelId} -> HttpCallBack.ManageVersionData:
		// isDown 0 = current, 2 = older than the server's --min-client (forced update).
		[Cmd("10002")]
		object Version(Request r)
		{
			int isDown = CompareVersions(r.Str("fpdlmVersion"), settings.MinClientVersion) < 0 ? 2 : 0;
			return Ok(Obj("isDown", isDown, "downAddress", settings.FileUrl + "download"));
		}

		static int CompareVersions(string a, string b)
		{
			string[] x = a.Split('.'), y = b.Split('.');
			for (int i = 0; i < Math.Max(x.Length, y.Length); i++)
			{
				int m, n;
				int.TryParse(i < x.Length ? x[i] : "0", out m);
				int.TryParse(i < y.Length ? y[i] : "0", out n);
				if (m != n) return m.CompareTo(n);
			}
			return 0;
		}
	}
}
