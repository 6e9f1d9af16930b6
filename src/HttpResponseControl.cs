/*
 * Maps server command strings to HttpCallBack method names read from the HttpProtocol JSON
 * resource, and calls the matching method by reflection. Awake builds the map and the single
 * callback instance, so InvokeMethod works only after Awake has run.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class HttpResponseControl : MonoSingleton<HttpResponseControl>
{
	private HttpCallBack callBack;

	private Dictionary<string, string> protocol2Method = new Dictionary<string, string>();

	private void Awake()
	{
		InitProtocol();
		callBack = new HttpCallBack();
	}

	private void InitProtocol()
	{
		TextAsset textAsset = Resources.Load("JsonTxt/HttpProtocol") as TextAsset;
		string text = textAsset.text;
		Dictionary<string, object> dictionary = MiniJSON.Json.Deserialize(text) as Dictionary<string, object>;
		foreach (KeyValuePair<string, object> item in dictionary)
		{
			protocol2Method.Add(item.Key, item.Value.ToString());
		}
	}

	/// <summary>
	/// An unmapped cmd or an empty method name does nothing. Otherwise the name must match exactly
	/// one public method of HttpCallBack that takes the values dictionary as its only argument.
	/// </summary>
	public void InvokeMethod(string cmd, Dictionary<string, object> values)
	{
		string empty = string.Empty;
		if (protocol2Method.ContainsKey(cmd))
		{
			empty = protocol2Method[cmd];
		}
		if (!string.IsNullOrEmpty(empty))
		{
			MethodInfo method = typeof(HttpCallBack).GetMethod(empty);
			method.Invoke(callBack, new object[1]
			{
				values
			});
		}
	}

	protected override void OnRelease()
	{
	}
}
