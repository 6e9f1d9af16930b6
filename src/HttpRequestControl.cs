/*
 * Queues commands as JSON requests and sends them to the server strictly one at a time, in queue
 * order. SendRequestByUrl stamps each payload with command, user id, token, release version,
 * server time and a rising request id, then appends a RequestPack to requestList. The
 * HandleRequestList coroutine only ever works on the head of that list. _SendRequest encrypts and
 * posts the pack, WaitForResponse decrypts and unzips the reply, and HandleResponseData routes it
 * to dialogs or to HttpResponseControl. A failed pack stays at the head with time paused and is
 * resent once the connection alert is dismissed, while HeartBeatCircle queues command 999 on a
 * timer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HttpRequestControl : MonoSingleton<HttpRequestControl>
{
	/// <summary>
	/// Loaded in Awake. SendRequestByUrl reads its releaseVersion for every request, so the asset
	/// must exist at that resource path before the first send.
	/// </summary>
	public ServerSetting serverSetting;

	/// <summary>
	/// Rises by one for every request built, including ones later dropped, and is sent as
	/// requestId.
	/// </summary>
	private long requestId;

	/// <summary>
	/// While true, HandleRequestList sends nothing. ConnectErrorHandle sets it; OnConnectFail
	/// clears it when the alert is confirmed, and Reset also clears it.
	/// </summary>
	private bool waitForErrorPackResend;

	/// <summary>
	/// Time.time of the last red-point heartbeat sent by DelayRedPoint, used with
	/// redPointIntervalTime to space those requests apart.
	/// </summary>
	private float lastRedPointTime;

	/// <summary>
	/// FIFO of pending packs. Only index 0 is ever sent, and it leaves the list only once its state
	/// reaches done.
	/// </summary>
	private List<RequestPack> requestList = new List<RequestPack>();

	/// <summary>
	/// cmd plus JSON of the last accepted request; an identical next request is logged as an error
	/// and not queued.
	/// </summary>
	private string lastRequestJson = string.Empty;

	private float lastTimeScale = 1f;

	private bool isConnected = true;

	private float redPointIntervalTime = 0.5f;

	/// <summary>
	/// Counts every queued pack, including the one being sent and any heartbeat.
	/// </summary>
	public int GetRequestListCount()
	{
		return requestList.Count;
	}

	private void Awake()
	{
		serverSetting = Resources.Load("ScriptObjects/ServerSetting", typeof(ScriptableObject)) as ServerSetting;
	}

	/// <summary>
	/// Starts the queue pump and the heartbeat timer, both of which loop for the life of this
	/// object.
	/// </summary>
	private void Start()
	{
		StartCoroutine("HandleRequestList");
		StartCoroutine("HeartBeatCircle");
	}

	/// <summary>
	/// Posts to the HTTP URL that ServiceManager supplies. waitingPage asks for the blocking
	/// waiting page while the pack is queued.
	/// </summary>
	public void SendRequest(string cmd, Dictionary<string, object> values = null, bool waitingPage = true)
	{
		SendRequestByUrl(cmd, values, waitingPage, MonoSingleton<ServiceManager>.instance.GetHttpUrl());
	}

	/// <summary>
	/// The caller's values dictionary is filled in place. It must not already hold cmd, uid, token,
	/// version, time or requestId, because Dictionary.Add throws on a duplicate key.
	/// </summary>
	public void SendRequestByUrl(string cmd, Dictionary<string, object> values, bool waitingPage, string url)
	{
		if (values == null)
		{
			values = new Dictionary<string, object>();
		}
		values.Add("cmd", cmd);
		// uid is added only when UserMgr has one, so requests made before login carry none; token
		// is added every time.
		string uid = DataSingleton<UserMgr>.instance.GetValue(UserKey.uid + string.Empty);
		if (!string.IsNullOrEmpty(uid))
		{
			values.Add("uid", uid);
		}
		string token = DataSingleton<UserMgr>.instance.token;
		values.Add("token", token);
		values.Add("version", serverSetting.releaseVersion);
		// _SendRequest overwrites this with the current server time, so a pack that waited in the
		// queue or is being resent carries its actual send time.
		values.Add("time", MonoSingleton<ServerTimeMgr>.instance.ServerTime);
		requestId++;
		values.Add("requestId", requestId);
		string json = MiniJSON.Json.Serialize(values);
		// cmd is prefixed even though the JSON already holds it. The combined string is used only
		// for logging and the repeat check.
		string currentJson = cmd + json;
		Debuger.Log("Client Data=" + currentJson);
		if (currentJson == lastRequestJson)
		{
			Debuger.LogError("currentJson:" + currentJson);
		}
		else
		{
			lastRequestJson = currentJson;
			RequestPack requestPack = new RequestPack();
			requestPack.url = url;
			requestPack.json = json;
			requestPack.cmd = cmd;
			requestPack.requestPackState = RequestPackState.inQueue;
			requestPack.waitingPage = waitingPage;
			// These four commands are queued at most once: a new one is dropped while a pack with
			// the same cmd is still in requestList, including while that pack is being sent. Every
			// other command is always appended.
			if (requestPack.cmd != "2174" && requestPack.cmd != "2173" && requestPack.cmd != "2008" && requestPack.cmd != "8998")
			{
				requestList.Add(requestPack);
			}
			else
			{
				if (requestPack.cmd == "2174")
				{
					bool alreadyQueued = false;
					for (int i = 0; i < requestList.Count; i++)
					{
						if (requestList[i].cmd == "2174")
						{
							alreadyQueued = true;
							break;
						}
					}
					if (!alreadyQueued)
					{
						requestList.Add(requestPack);
					}
				}
				if (requestPack.cmd == "2173")
				{
					bool alreadyQueued = false;
					for (int j = 0; j < requestList.Count; j++)
					{
						if (requestList[j].cmd == "2173")
						{
							alreadyQueued = true;
							break;
						}
					}
					if (!alreadyQueued)
					{
						requestList.Add(requestPack);
					}
				}
				if (requestPack.cmd == "2008")
				{
					bool alreadyQueued = false;
					for (int k = 0; k < requestList.Count; k++)
					{
						if (requestList[k].cmd == "2008")
						{
							alreadyQueued = true;
							break;
						}
					}
					if (!alreadyQueued)
					{
						requestList.Add(requestPack);
					}
				}
				if (requestPack.cmd == "8998")
				{
					bool alreadyQueued = false;
					for (int l = 0; l < requestList.Count; l++)
					{
						if (requestList[l].cmd == "8998")
						{
							alreadyQueued = true;
							break;
						}
					}
					if (!alreadyQueued)
					{
						requestList.Add(requestPack);
					}
				}
			}
			// Checked after the add, so the waiting page opens if this pack or any other queued
			// pack asked for it.
			if (HasWaitingPage() && MonoSingleton<CommonPageMgr>.IsExist())
			{
				MonoSingleton<CommonPageMgr>.instance.BringWatingPage(true, true);
			}
		}
	}

	/// <summary>
	/// Empties the queue and lifts the resend block. A pack already handed to _SendRequest keeps
	/// its coroutine running and still updates its own state.
	/// </summary>
	public void Reset()
	{
		waitForErrorPackResend = false;
		requestList.Clear();
	}

	/// <summary>
	/// Each frame the pump looks only at requestList[0] and acts on its state. A pack in the handle
	/// state is left alone, because WaitForResponse owns it.
	/// </summary>
	private IEnumerator HandleRequestList()
	{
		while (true)
		{
			if (waitForErrorPackResend)
			{
				yield return null;
				continue;
			}
			if (requestList.Count > 0)
			{
				RequestPack requestPack = requestList[0];
				if (requestPack.requestPackState == RequestPackState.inQueue)
				{
					// Yielding on the send coroutine holds the pump until WaitForResponse ends, so
					// at most one request is in flight.
					yield return StartCoroutine(_SendRequest(requestPack));
				}
				else if (requestPack.requestPackState != RequestPackState.handle && requestPack.requestPackState == RequestPackState.done)
				{
					// Shifts every entry down one slot and then drops the last slot, which removes
					// the head and keeps the order. For example, [A,B,C] becomes [B,C,C] and then
					// [B,C].
					for (int i = 0; i < requestList.Count; i++)
					{
						if (i + 1 < requestList.Count)
						{
							requestList[i] = requestList[i + 1];
						}
					}
					requestList.RemoveAt(requestList.Count - 1);
					// Undoes the pause set by a failure. The waiting page is hidden only when no
					// remaining pack asked for it.
					MonoSingleton<TimeManager>.instance.SetTimeScale(this, 1f);
					if (!HasWaitingPage() && MonoSingleton<CommonPageMgr>.IsExist())
					{
						MonoSingleton<CommonPageMgr>.instance.BringWatingPage(false, true);
					}
				}
				else if (requestPack.requestPackState == RequestPackState.fail)
				{
					// Reached once the alert is dismissed: the same pack, still at the head, is
					// resent with the game paused and the waiting page showing.
					MonoSingleton<CommonPageMgr>.instance.BringWatingPage(true, true);
					MonoSingleton<TimeManager>.instance.SetTimeScale(this, 0f);
					yield return StartCoroutine(_SendRequest(requestPack));
				}
			}
			yield return null;
		}
	}

	/// <summary>
	/// True when any queued pack, including the head being sent, was queued with waitingPage. An
	/// empty queue gives false.
	/// </summary>
	private bool HasWaitingPage()
	{
		bool hasWaiting = false;
		if (requestList.Count == 0)
		{
			hasWaiting = false;
		}
		else
		{
			for (int i = 0; i < requestList.Count; i++)
			{
				if (requestList[i].waitingPage)
				{
					hasWaiting = true;
					break;
				}
			}
		}
		return hasWaiting;
	}

	private IEnumerator _SendRequest(RequestPack pack)
	{
		string json = pack.json;
		string cmd = pack.cmd;
		string url = pack.url;
		bool waitingPage = pack.waitingPage;
		Dictionary<string, object> dics = MiniJSON.Json.Deserialize(json) as Dictionary<string, object>;
		if (dics.ContainsKey("time"))
		{
			dics["time"] = MonoSingleton<ServerTimeMgr>.instance.ServerTime;
		}
		json = MiniJSON.Json.Serialize(dics);
		byte[] sendBytes = Tools.EncryptToBytes(json, "CHANGEME");
		WWW www = new WWW(url, sendBytes);
		yield return StartCoroutine(WaitForResponse(pack, www, cmd));
	}

	/// <summary>
	/// Marks the pack handle and waits up to 10 s of real time, so the timeout still fires while
	/// the game is paused. On a timeout or a WWW error it hands the pack to ConnectErrorHandle,
	/// which leaves it at the head in the fail state.
	/// </summary>
	private IEnumerator WaitForResponse(RequestPack pack, WWW www, string cmd)
	{
		pack.requestPackState = RequestPackState.handle;
		float beginTime = Time.realtimeSinceStartup;
		while (!www.isDone)
		{
			if (Time.realtimeSinceStartup - beginTime > 10f)
			{
				Debuger.LogError("Time out");
				www = null;
				ConnectErrorHandle(pack);
				yield break;
			}
			yield return null;
		}
		string errorStr = www.error;
		if (!string.IsNullOrEmpty(errorStr))
		{
			Debuger.LogError("Error:" + errorStr);
			www = null;
			ConnectErrorHandle(pack);
			yield break;
		}
		// The reply is decrypted with the same key used for sending, then GZIP-decompressed into a
		// JSON string.
		byte[] resultDatas = www.bytes;
		byte[] encodeBytes = Tools.DecryptBytesToBytes(resultDatas, "CHANGEME");
		string resultStr = FileCompression.GZIPDecompressBytesToString(encodeBytes);
		Debuger.Log("resultStr length=" + encodeBytes.Length + ";cmd=" + cmd);
		Debuger.Log("Server Data:" + cmd + "\t\t" + resultStr);
		// Replies to command 999 are a JSON array of result objects, each carrying its own cmd.
		// Any other reply is a single object.
		if (cmd == "999")
		{
			List<object> resultList = MiniJSON.Json.Deserialize(resultStr) as List<object>;
			// A 999 reply that is not an array is checked only for a logout entry, which opens an
			// alert whose button logs the player out.
			if (resultList == null)
			{
				Dictionary<string, object> dicInfo = MiniJSON.Json.Deserialize(resultStr) as Dictionary<string, object>;
				if (dicInfo != null && dicInfo.ContainsKey("logout") && MonoSingleton<CommonPageMgr>.IsExist())
				{
					MonoSingleton<CommonPageMgr>.instance.BringAlertPage(DataSingleton<LocalizationMgr>.instance.GetValue("提示"), dicInfo["logout"].ToString(), delegate
					{
						MonoSingleton<LoginSDKFactory>.instance.Logout();
					}, DataSingleton<LocalizationMgr>.instance.GetValue("确定"), false, string.Empty);
				}
				yield break;
			}
			else
			{
				foreach (object resultVal in resultList)
				{
					Dictionary<string, object> result = resultVal as Dictionary<string, object>;
					string resultCmd = string.Empty;
					if (result.ContainsKey("cmd"))
					{
						resultCmd = result["cmd"] + string.Empty;
					}
					// Any result holding entraceOpenList has that list broadcast before the result
					// is dispatched.
					if (result.ContainsKey("entraceOpenList"))
					{
						List<object> entranceOpenList = result["entraceOpenList"] as List<object>;
						Messenger<List<object>>.Broadcast("GetEntraceOpenList", entranceOpenList);
					}
					HandleCastellanStatueData(result);
					// Results are handled in array order, and each one finishes before the next
					// starts.
					yield return StartCoroutine(HandleResponseData(resultCmd, result));
				}
			}
		}
		else
		{
			Dictionary<string, object> result = MiniJSON.Json.Deserialize(resultStr) as Dictionary<string, object>;
			// Not awaited, but HandleResponseData has no yield before its end, so StartCoroutine
			// runs it to completion before the pack is marked done below.
			StartCoroutine(HandleResponseData(cmd, result));
		}
		www = null;
		// done lets HandleRequestList remove the pack on its next pass.
		pack.requestPackState = RequestPackState.done;
	}

	private void HandleCastellanStatueData(Dictionary<string, object> result)
	{
		if (result.ContainsKey("isStatue"))
		{
			Messenger<Dictionary<string, object>>.Broadcast("RefreshCastellanStatue", result);
		}
	}

	/// <summary>
	/// A systime from any reply resets the server clock first. Then the first key present among
	/// errcode, infocode and logout picks the dialog; only a reply with none of them reaches
	/// HttpResponseControl and the daily-task data.
	/// </summary>
	private IEnumerator HandleResponseData(string cmd, Dictionary<string, object> result)
	{
		if (result != null && result.ContainsKey("systime"))
		{
			MonoSingleton<ServerTimeMgr>.instance.SetServerTime(result["systime"] + string.Empty);
		}
		if (result != null && result.ContainsKey("errcode"))
		{
			Messenger<LobbyAudioType, bool>.Broadcast("PlayLobbyAudio", LobbyAudioType.TaskFailAudio, true);
			// The errcode value is used as a localization key and shown through ReloadGame, whose
			// alert logs the player out when confirmed.
			ReloadGame(DataSingleton<LocalizationMgr>.instance.GetValue(result["errcode"] + string.Empty));
			Debuger.Log("error code:" + result["errcode"]);
		}
		else if (result != null && result.ContainsKey("infocode"))
		{
			if (MonoSingleton<CommonPageMgr>.IsExist())
			{
				bool cmd8936 = true;
				// For 8936 with infocode activity_not_open, the combined activity page is closed
				// and no tip is shown. For 8902, a two-button box offers to open PageIAP. Any
				// other infocode is shown as a localized text tip.
				if (MonoSingleton<MainPageMgr>.IsExist() && cmd == "8936" && result["infocode"].ToString() == "activity_not_open")
				{
					MonoSingleton<MainPageMgr>.instance.BringPageCombineActivity(false);
					cmd8936 = false;
				}
				if (cmd8936)
				{
					if (cmd == "8902")
					{
						MonoSingleton<CommonPageMgr>.instance.BringMsgBoxPageTwo(DataSingleton<LocalizationMgr>.instance.GetValue("提示"), DataSingleton<LocalizationMgr>.instance.GetValue("您的钻石不足，是否马上充值？"), delegate
						{
							MonoSingleton<ModuleGuide>.instance.GotoPage("PageIAP");
						}, DataSingleton<LocalizationMgr>.instance.GetValue("充值"), null, DataSingleton<LocalizationMgr>.instance.GetValue("取消"), true);
					}
					else
					{
						MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue(result["infocode"] + string.Empty));
					}
				}
			}
			// Runs for every infocode reply, even when CommonPageMgr does not exist and no message
			// was shown.
			ErrorHandle(cmd, result["infocode"].ToString());
		}
		else if (result != null && result.ContainsKey("logout"))
		{
			if (MonoSingleton<CommonPageMgr>.IsExist())
			{
				MonoSingleton<CommonPageMgr>.instance.BringAlertPage(DataSingleton<LocalizationMgr>.instance.GetValue("提示"), result["logout"].ToString(), delegate
				{
					MonoSingleton<LoginSDKFactory>.instance.Logout();
				}, DataSingleton<LocalizationMgr>.instance.GetValue("确定"), false, string.Empty);
			}
		}
		else
		{
			MonoSingleton<HttpResponseControl>.instance.InvokeMethod(cmd, result);
			// A tasks list replaces the daily-task data and resets the bounty box; otherwise the
			// whole result is passed to ApplyDataBase.
			if (result.ContainsKey("tasks"))
			{
				List<object> tasks = result["tasks"] as List<object>;
				DataSingleton<UserDailyTaskMgr>.instance.ApplyDataBase(tasks);
				DataSingleton<UserDailyTaskMgr>.instance.ResetBountyBoxData();
			}
			else
			{
				DataSingleton<UserDailyTaskMgr>.instance.ApplyDataBase(result);
			}
		}
		yield break;
	}

	/// <summary>
	/// Follow-up actions for an infocode reply. The command-specific checks run first, then the
	/// code-specific ones, and more than one can apply to the same reply.
	/// </summary>
	private void ErrorHandle(string cmd, string code)
	{
		if (cmd == "2011")
		{
			Messenger<bool>.Broadcast("ReducePowerSuccess", false);
		}
		if (cmd == "5001")
		{
			// Both 5001 and 5002 failures queue a 5000 request.
			MonoSingleton<HttpRequestControl>.instance.SendRequest("5000", null);
		}
		if (cmd == "5002")
		{
			MonoSingleton<HttpRequestControl>.instance.SendRequest("5000", null);
		}
		if (cmd == "2071")
		{
			MonoSingleton<MainPageMgr>.instance.Context.pageBlacksmith.stopEquipAutoUpStar();
		}
		// not_in_guild closes each guild page that is showing, clears the stored guild name and
		// queues 7202.
		if (code == "not_in_guild")
		{
			if (MonoSingleton<MainPageMgr>.instance.IsPageShow(MonoSingleton<MainPageMgr>.instance.pageGuildBossFightPanel))
			{
				MonoSingleton<MainPageMgr>.instance.BringPageGuildBossFightPanel(false);
			}
			if (MonoSingleton<MainPageMgr>.instance.IsPageShow(MonoSingleton<MainPageMgr>.instance.pageGuildBossReWard))
			{
				MonoSingleton<MainPageMgr>.instance.BringPageGuildBossReWard(false);
			}
			if (MonoSingleton<MainPageMgr>.instance.IsPageShow(MonoSingleton<MainPageMgr>.instance.pageGuildInformation))
			{
				MonoSingleton<MainPageMgr>.instance.BringPageGuildInformation(false);
			}
			if (MonoSingleton<MainPageMgr>.instance.IsPageShow(MonoSingleton<MainPageMgr>.instance.pageGuildLog))
			{
				MonoSingleton<MainPageMgr>.instance.BringPageGuildLog(false);
			}
			if (MonoSingleton<MainPageMgr>.instance.IsPageShow(MonoSingleton<MainPageMgr>.instance.pageGuildPray))
			{
				MonoSingleton<MainPageMgr>.instance.BringPageGuildPray(false);
			}
			if (MonoSingleton<MainPageMgr>.instance.IsPageShow(MonoSingleton<MainPageMgr>.instance.pageFightBoss))
			{
				MonoSingleton<MainPageMgr>.instance.BringPageFightBoss(false);
			}
			if (MonoSingleton<MainPageMgr>.instance.IsPageShow(MonoSingleton<MainPageMgr>.instance.pageManageMember))
			{
				MonoSingleton<MainPageMgr>.instance.BringPageManageMember(false);
			}
			if (MonoSingleton<MainPageMgr>.instance.IsPageShow(MonoSingleton<MainPageMgr>.instance.pageGuildHall))
			{
				MonoSingleton<MainPageMgr>.instance.BringPageGuildHall(false);
			}
			DataSingleton<UserMgr>.instance.SetValue(UserKey.guildName.ToString(), string.Empty, true);
			MonoSingleton<HttpRequestControl>.instance.SendRequest("7202", null);
		}
		if (code == "token_failure")
		{
			ReloadGame(DataSingleton<LocalizationMgr>.instance.GetValue("token_failure"));
		}
	}

	/// <summary>
	/// Shows an alert whose confirm button logs the player out. Does nothing if CommonPageMgr does
	/// not exist.
	/// </summary>
	private void ReloadGame(string errorTxt)
	{
		if (MonoSingleton<CommonPageMgr>.IsExist())
		{
			MonoSingleton<CommonPageMgr>.instance.BringAlertPage("提示", errorTxt, delegate
			{
				MonoSingleton<LoginSDKFactory>.instance.Logout();
			}, "确定", false, string.Empty);
		}
	}

	/// <summary>
	/// Puts the pack in the fail state and blocks the pump until OnConnectFail runs from the alert
	/// button. Time is paused so gameplay does not advance meanwhile. Without CommonPageMgr no
	/// alert appears, so only Reset clears the block.
	/// </summary>
	private void ConnectErrorHandle(RequestPack pack)
	{
		if (MonoSingleton<CommonPageMgr>.IsExist())
		{
			Debuger.LogError("ConnectErrorHandle cmd:" + pack.cmd);
			MonoSingleton<CommonPageMgr>.instance.BringAlertPage(DataSingleton<LocalizationMgr>.instance.GetValue("连接失败"), DataSingleton<LocalizationMgr>.instance.GetValue("请检查网络后重试"), OnConnectFail, DataSingleton<LocalizationMgr>.instance.GetValue("确定"), false, string.Empty);
		}
		pack.requestPackState = RequestPackState.fail;
		waitForErrorPackResend = true;
		MonoSingleton<TimeManager>.instance.SetTimeScale(this, 0f);
	}

	private void OnConnectFail()
	{
		waitForErrorPackResend = false;
	}

	public bool IsConnected
	{
		get
		{
			return isConnected;
		}
	}

	/// <summary>
	/// Shows the waiting page and pauses time, saving the previous Time.timeScale in lastTimeScale.
	/// OnReConnect hides the page and sets the scale to 1.
	/// </summary>
	private void OnDisconnect()
	{
		Debuger.LogError("Connect Faild,Waiting!!");
		MonoSingleton<CommonPageMgr>.instance.BringWatingPage(true, true);
		lastTimeScale = Time.timeScale;
		MonoSingleton<TimeManager>.instance.SetTimeScale(this, 0f);
	}

	private void OnReConnect()
	{
		Debuger.LogError("OnReConnect");
		MonoSingleton<CommonPageMgr>.instance.BringWatingPage(false, true);
		MonoSingleton<TimeManager>.instance.SetTimeScale(this, 1f);
	}

	/// <summary>
	/// Waits on real time, so it finishes even while TimeManager holds the time scale at 0.
	/// </summary>
	private IEnumerator WaitForRealTime(float time)
	{
		float beginTime = Time.realtimeSinceStartup;
		while (Time.realtimeSinceStartup - beginTime < time)
		{
			yield return null;
		}
	}

	private IEnumerator HeartBeatCircle()
	{
		while (true)
		{
			if (!MonoSingleton<FirstInitData>.instance.isLogin)
			{
				yield return null;
			}
			// The gap between heartbeats is Constant.HeartBeatTime seconds, or 30 s while the
			// current page is PageFriends. It is measured in real time, so heartbeats continue
			// while the game is paused.
			int waitTime = Constant.HeartBeatTime;
			if (MonoSingleton<MainPageMgr>.IsExist() && MonoSingleton<MainPageMgr>.instance.GetCurLayerPage() is PageFriends)
			{
				waitTime = 30;
			}
			float beginTime = Time.realtimeSinceStartup;
			while (Time.realtimeSinceStartup - beginTime < waitTime)
			{
				yield return null;
			}
			if (MonoSingleton<MainPageMgr>.IsExist() && MonoSingleton<MainPageMgr>.instance.GetCurLayerPage() != null && MonoSingleton<MainPageMgr>.instance.GetCurLayerPage() is PageLobby)
			{
				SendHeartBeat();
			}
			else
			{
				SendHeartBeat();
			}
		}
	}

	/// <summary>
	/// Sends nothing until FirstInitData exists and reports a login, and never queues a second 999
	/// while one is pending. With redPoint, the send goes through DelayRedPoint, which is restarted
	/// so that rapid calls collapse into one request.
	/// </summary>
	public void SendHeartBeat(bool redPoint = false)
	{
		if (!MonoSingleton<FirstInitData>.IsExist())
		{
			return;
		}
		if (!MonoSingleton<FirstInitData>.instance.isLogin)
		{
			return;
		}
		bool heartBeatQueued = false;
		foreach (RequestPack request in requestList)
		{
			if (request.cmd == "999")
			{
				heartBeatQueued = true;
				break;
			}
		}
		if (!heartBeatQueued)
		{
			if (redPoint)
			{
				StopCoroutine("DelayRedPoint");
				StartCoroutine("DelayRedPoint");
				return;
			}
			SendRequest("999", null, false);
		}
	}

	/// <summary>
	/// Spaces red-point heartbeats by redPointIntervalTime in scaled time. For example, last sent
	/// at 10.0 and called at 10.2, it waits 0.3 s and then sends 999 with needRemind set to 1.
	/// </summary>
	private IEnumerator DelayRedPoint()
	{
		if (Time.time - lastRedPointTime < redPointIntervalTime)
		{
			yield return new WaitForSeconds(redPointIntervalTime - (Time.time - lastRedPointTime));
		}
		lastRedPointTime = Time.time;
		Dictionary<string, object> requestDic = new Dictionary<string, object>();
		requestDic.Add("needRemind", "1");
		SendRequest("999", requestDic, false);
	}

	/// <summary>
	/// By default heartbeat packs are ignored, so a queue holding only 999 gives false. With
	/// wait999 they count too, so [999] gives true.
	/// </summary>
	public bool HasRequestInQueue(bool wait999 = false)
	{
		List<RequestPack> pendingRequests = new List<RequestPack>();
		if (!wait999)
		{
			for (int i = 0; i < requestList.Count; i++)
			{
				if (requestList[i].cmd != "999")
				{
					pendingRequests.Add(requestList[i]);
				}
			}
		}
		else
		{
			pendingRequests = requestList;
		}
		if (pendingRequests.Count == 0)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// True when any pack with exactly this cmd is queued, including the head being sent.
	/// </summary>
	public bool HasRequestInCmd(string cmd)
	{
		for (int i = 0; i < requestList.Count; i++)
		{
			if (requestList[i].cmd == cmd)
			{
				return true;
			}
		}
		return false;
	}

	protected override void OnRelease()
	{
	}
}
