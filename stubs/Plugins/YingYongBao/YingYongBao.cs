// Stand-in for the YingYongBao (Tencent MSDK) bridge: sign-in answers with the account given; a purchase answers unpaid.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace YingYongBao
{
	public class YingYongBaoUserInfo
	{
		public int platform;
		public string openId = string.Empty;
		public string openKey = string.Empty;
		public string appId = string.Empty;
		public string pf = string.Empty;
		public string pfKey = string.Empty;
	}

	public class YingYongBaoIAPInfo
	{
		public string productName, desc, productDesc, exchangeRatio, orderId, roleId, roleName, grade, subject;
		public string serverId, serverName, goodsCount, notifyUrl, extraInfo, price;
	}

	public static class YingYongBaoCallback
	{
		// Payment answers from the store; this store never raises one (purchases stay unpaid).
		public static event Action<string> IAPEvent;
	}

	public class YingYongBaoManager : MonoBehaviour
	{
		// The account the user enters in the QQ/WeChat sign-in; empty means the sign-in is cancelled.
		public string account = string.Empty;

		YingYongBaoUserInfo user;

		// platform "QQ" or "WX"; a sign-in goes to the game as the "LoginGame" message.
		public void Login(string platform)
		{
			if (string.IsNullOrEmpty(account))
			{
				Debug.Log("YingYongBao Login " + platform + ": no account entered, sign-in cancelled");
				return;
			}
			user = new YingYongBaoUserInfo();
			user.platform = platform == "WX" ? 2 : 1;
			user.openId = account;
			user.openKey = Guid.NewGuid().ToString("N");
			user.pf = platform;
			var d = new Dictionary<string, object>();
			d["platform"] = user.platform;
			d["openId"] = user.openId;
			d["openKey"] = user.openKey;
			d["appId"] = user.appId;
			d["pf"] = user.pf;
			d["pfKey"] = user.pfKey;
			Messenger<string>.Broadcast("LoginGame", MiniJSON.Json.Serialize(d));
		}

		// The store answers unpaid: no payment event is raised.
		public void Purchase(YingYongBaoIAPInfo info)
		{
			Debug.Log("YingYongBao Purchase " + (info == null ? "" : info.orderId) + ": unpaid");
		}
	}
}
