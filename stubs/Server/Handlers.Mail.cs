// Stand-in for the game server: the mail box (5000-5004), seeded with the welcome mail of type_constant.
using System;
using System.Collections.Generic;

namespace GameServer
{
	public partial class Handlers
	{
		// uid -> the player's mails (MailKey fields; annex as JSON text, as MailMgr keeps it).
		readonly Dictionary<string, List<Dictionary<string, object>>> mails = new Dictionary<string, List<Dictionary<string, object>>>();
		int nextMail = 1;

		// The box, made with the welcome mail (type_constant welcome_mail_*) the first time it is asked for.
		List<Dictionary<string, object>> Mails(Player p)
		{
			List<Dictionary<string, object>> box;
			if (mails.TryGetValue(p.Uid, out box)) return box;
			box = mails[p.Uid] = new List<Dictionary<string, object>>();
			string title = T.Constant("welcome_mail_title", string.Empty);
			if (title.Length > 0)
				box.Add(NewMail(p, title, T.Constant("welcome_mail_content", string.Empty), T.Constant("welcome_mail_annex", string.Empty), p.RegTime));
			return box;
		}

		// annex "id&num|id&num" (data ids: type_resources, type_item) -> [{type, num}]
		Dictionary<string, object> NewMail(Player p, string title, string content, string annex, long time)
		{
			var list = new List<object>();
			foreach (string pair in annex.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
			{
				string[] kv = pair.Split('&');
				if (kv.Length == 2) list.Add(Obj("type", kv[0], "num", int.Parse(kv[1])));
			}
			DateTime sent = new DateTime(1970, 1, 1).AddMilliseconds(time).ToLocalTime();
			return Obj("id", (nextMail++).ToString(), "sender", "0", "senderName", "", "addressee", p.Uid, "addresseeName", p.Str("nickname"),
				"title", title, "content", content, "annex", MiniJSON.Json.Serialize(list), "state", "0",
				"sendTime", sent.ToString("yyyy-MM-dd HH:mm"), "validEndTime", sent.AddDays(T.ConstantInt("mail_keep_days", 30)).ToString("yyyy-MM-dd HH:mm"),
				"readTime", "0", "receiveTime", "0", "sendTimeStamp", time.ToString());
		}

		Dictionary<string, object> FindMail(Player p, string id)
		{
			foreach (var m in Mails(p)) if (m["id"].ToString() == id) return m;
			return null;
		}

		int Unread(Player p)
		{
			int n = 0;
			foreach (var m in Mails(p)) if (m["state"].ToString() == "0") n++;
			return n;
		}

		// 5000 / 5003 -> HttpCallBack.GetEmailData: the list.
		[Cmd("5000")]
		[Cmd("5003")]
		object MailList(Request r)
		{
			var list = new List<object>();
			foreach (var m in Mails(r.Player)) list.Add(new Dictionary<string, object>(m));
			var reply = Ok(list);
			reply["unreadEmailNum"] = Unread(r.Player);
			return reply;
		}

		// 5001 {id} -> ReadEmailContent: the mail, now read.
		[Cmd("5001")]
		object ReadMail(Request r)
		{
			var m = FindMail(r.Player, r.Str("id"));
			if (m == null) return Info("mail_not_exist");
			if (m["state"].ToString() == "0")
			{
				m["state"] = "1";
				m["readTime"] = Store.Now().ToString();
				CountDone(r.Player, "mail");
			}
			var reply = Ok(new Dictionary<string, object>(m));
			reply["unreadEmailNum"] = Unread(r.Player);
			reply["task"] = TaskUpdate(r.Player, "mail");
			return reply;
		}

		// 5002 {ids, type} -> GetAllEmailReceive: each listed mail's annex goes to the player's record, the mail is removed;
		// data = the new totals of what changed (as UserMgr.UpdateAndShowRewards reads them) + delIds.
		[Cmd("5002")]
		object ReceiveMail(Request r)
		{
			Player p = r.Player;
			var ids = r.Body.ContainsKey("ids") ? r.Body["ids"] as List<object> : null;
			var data = new Dictionary<string, object>();
			var del = new List<object>();
			foreach (object id in ids ?? new List<object>())
			{
				var m = FindMail(p, id.ToString());
				if (m == null) continue;
				foreach (object o in (List<object>)MiniJSON.Json.Deserialize(m["annex"].ToString()))
				{
					var a = (Dictionary<string, object>)o;
					GiveItem(p, a["type"].ToString(), Convert.ToInt32(a["num"]), data);
				}
				Mails(p).Remove(m);
				del.Add(m["id"]);
			}
			if (del.Count == 0) return Info("mail_not_exist");
			data["delIds"] = del;
			var reply = Ok(data);
			reply["unreadEmailNum"] = Unread(p);
			return reply;
		}

		// 5004 {delId} -> DelUserEmail
		[Cmd("5004")]
		object DeleteMail(Request r)
		{
			var m = FindMail(r.Player, r.Str("delId"));
			if (m == null) return Info("mail_not_exist");
			Mails(r.Player).Remove(m);
			return Ok(Obj("delId", m["id"], "unreadEmailNum", Unread(r.Player)));
		}
	}
}
