/*
 * Shows world-fight log lines as a list: each entry of a log message becomes a visible item
 * holding that entry's string form, copied into the context's Logs in one step.
 */
using UnityEngine;
using System.Collections.Generic;
using EZData;

public class WorldFightFieldLog : Context {
	/// <summary>
	/// Bindable log rows; the refresh action re-sends the log request.
	/// </summary>
	private readonly Collection<GodPvpFightLogItem> _privateLogs  = new Collection<GodPvpFightLogItem> (false);  
	public Collection<GodPvpFightLogItem> Logs {
		get {
			return _privateLogs;
		}
	}

	public void OnClickRefresh()
	{
		MonoSingleton<HttpRequestControl>.instance.SendRequest ("7323", null, true);
	}
}

public class PageWorldFightLog : TweenPage {

	private WorldFightFieldLog context;

	protected override void Awake(){
		base.Awake();
		MonoSingleton<MainPageMgr>.instance.Context.pageWorldFightLog = this;
		context = MonoSingleton<MainPageMgr>.instance.Context.pageWorldFightLogCtx;
		Messenger<List<object>>.AddListener ("WorldFightLog", WorldFightLog);
	}

	void OnDestroy(){
		Messenger<List<object>>.RemoveListener ("WorldFightLog", WorldFightLog);
	}

	private void WorldFightLog(List<object>logList)
	{
		List<GodPvpFightLogItem>tmpList = new List<GodPvpFightLogItem> ();
		for (int i = 0; i < logList.Count; ++i) {
			GodPvpFightLogItem item = new GodPvpFightLogItem();
			item.IsShow = true;
			// Each entry is shown by its ToString text.
			item.LContent = logList[i].ToString();
			tmpList.Add(item);
		}
		Tools.CopyContextList<GodPvpFightLogItem> (tmpList, context.Logs);
	}
}
