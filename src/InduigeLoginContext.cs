/*
 * Validates a real name and an ID number entered on the Induige login page, sends them as request
 * "1002" and closes the page, keeping both values in bindable string properties that the UI reads
 * and writes.
 */
using System.Collections.Generic;
using EZData;
using LitJson;
using UnityEngine;

public class InduigeLoginContext : Context
{
	private readonly Property<string> _privateRealNameProperty = new Property<string>();

	private readonly Property<string> _privateIDProperty = new Property<string>();

	public Property<string> RealNameProperty => _privateRealNameProperty;

	public string RealName
	{
		get
		{
			return RealNameProperty.GetValue();
		}
		set
		{
			RealNameProperty.SetValue(value);
		}
	}

	public Property<string> IDProperty => _privateIDProperty;

	public string ID
	{
		get
		{
			return IDProperty.GetValue();
		}
		set
		{
			IDProperty.SetValue(value);
		}
	}

	public void OnClickRegister()
	{
		// Checks run in order and stop at the first failure, each showing a localized tip: empty
		// RealName, then empty ID, then an ID that Tools.CheckIDCard rejects.
		if (string.IsNullOrEmpty(RealName))
		{
			MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("真实姓名不能为空！"));
			return;
		}
		if (string.IsNullOrEmpty(ID))
		{
			MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("身份证号不能为空！"));
			return;
		}
		if (!Tools.CheckIDCard(ID))
		{
			// Only a rejected ID is cleared, so the field empties for re-entry; an empty name or
			// ID leaves both inputs as they are.
			ID = string.Empty;
			MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("身份证输入错误，请重新输入。"));
			return;
		}
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("realName", RealName);
		dictionary.Add("idcard", ID);
		MonoSingleton<HttpRequestControl>.instance.SendRequest("1002", dictionary);
		// The page closes right after the request is sent, without waiting for a reply.
		MonoSingleton<MainPageMgr>.instance.BringPageInduigeLogin(isIn: false);
	}

	public void OnClickBack()
	{
		MonoSingleton<MainPageMgr>.instance.BringPageInduigeLogin(isIn: false);
	}
}
