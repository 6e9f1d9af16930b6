/*
 * Drives the main lobby page: it binds to the shared lobby context held by MainPageMgr, listens
 * for Messenger events, and writes activity buttons, timers, locks and red points into that
 * context for the UI. Awake wires the listeners that OnDestroy removes, and caches the 3D lobby
 * world, its camera and its controllers. While the page is shown, Update refreshes activity
 * buttons and the world fight and world boss countdowns once per real second. Other players arrive
 * through the EndLoading event and are placed one per frame onto the world's avatar controls, each
 * given an info label that follows it across the world and UI cameras.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PageLobby : TweenPage
{
	/// <summary>
	/// Scene effect object: hidden in Awake and Start, and shown with its ring_start tween only
	/// when the player level is inside the scene range of IsShowLobbyEffect(2).
	/// </summary>
	public GameObject SceneGo;

	public List<GameObject> IconList = new List<GameObject>();

	/// <summary>
	/// Root of the 3D lobby, found by name in Awake; the hero control, world control and world
	/// camera are read from it once there.
	/// </summary>
	private GameObject world;

	public PageChat pageChat;

	/// <summary>
	/// Set by CopyHero for position code "1"; player2 and player3 take codes "2" and "3".
	/// </summary>
	private GameObject player1;

	private GameObject player2;

	private GameObject player3;

	/// <summary>
	/// Shared lobby context owned by MainPageMgr; flags, tips and names computed here are written
	/// to it rather than to widgets, apart from a few objects toggled in place.
	/// </summary>
	private PageLobbyContext Context;

	public UIPlayTween rightTween;

	public UIPlayTween bottomTween;

	public GameObject Get30HeroEffect1;

	public GameObject Get30HeroEffect2;

	/// <summary>
	/// Seconds DelayDisableWorldActive waits before switching off the world camera and panel.
	/// </summary>
	public float delayDisableWorld = 0.6f;

	public Dictionary<string, GameObject> gamePrefabDic = new Dictionary<string, GameObject>();

	private Camera worldCamera;

	private LobbyHeroControl lobbyHeroControl;

	private LobbyWorldControl lobbyWorldControl;

	public GameObject lobbyHeroInfoPrefab;

	private LobbyHeroInfo myLobbyHeroInfo;

	public UIGrid topParent;

	/// <summary>
	/// Real time of the last refresh in Update; realtimeSinceStartup keeps the one-second step
	/// independent of time scale.
	/// </summary>
	private float lastRefreshTime;

	/// <summary>
	/// Parent of the floating info labels; found by child name in Awake and hidden with
	/// castellanHeroGui by ShowHeroInfos.
	/// </summary>
	private Transform infoGui;

	private Transform castellanHeroGui;

	public GameObject showCombine;

	public GameObject PWorldBoss;

	public GameObject BuyEquipBtn;

	/// <summary>
	/// Reset to 600 by IsShowWorldBoss whenever a boss window is running.
	/// </summary>
	private int worldBossStartCd = 600;

	private bool isInitTime = true;

	private int showMin;

	private int showSec;

	private bool isLoadPvpInfo;

	/// <summary>
	/// Frame numbers stamped in OnPreBringIn and OnPreBringOut.
	/// </summary>
	private int preBringInFrameCount;

	private int preBringOutFrameCount;

	protected override void Awake()
	{
		// Hidden before base.Awake runs; the only place that shows it again is
		// WaitorLobbyTaskAndSceneEffect.
		SceneGo.SetActive(false);
		base.Awake();
		// Concatenating with an empty string turns the uid key into its name string for the
		// lookup.
		string userId = DataSingleton<UserMgr>.instance.GetValue(string.Concat(UserKey.uid, string.Empty));
		// Registers this page and its context on MainPageMgr, so other pages and the handlers
		// below share the same context object.
		MonoSingleton<MainPageMgr>.instance.Context.pageLobbyCtx.UserId = userId;
		MonoSingleton<MainPageMgr>.instance.Context.pageLobby = this;
		Context = MonoSingleton<MainPageMgr>.instance.Context.pageLobbyCtx;
		infoGui = base.transform.Find("HerosGUI");
		castellanHeroGui = base.transform.Find("CastellanHerosGUI");
		// Every listener added here has a matching removal in OnDestroy; a new event needs both,
		// so no handler keeps pointing at a destroyed page.
		Messenger.AddListener("LoadPvpInfo", LoadPvpInfo);
		Messenger<int>.AddListener("ChangeEmailRedPoint", ChangeEmailRedPoint);
		Messenger.AddListener("UpdateSummonerInformation", SetLock);
		Messenger<bool>.AddListener("ShowLobbyWorld", ShowLobbyWorld);
		Messenger.AddListener("LobbyTaskAndSceneEffect", LobbyTaskAndSceneEffect);
		Messenger.AddListener("RebrushLobbyData", RebrushLobbyData);
		Messenger.AddListener("CloseRebrushLobbyData", CloseRebrushLobbyData);
		Messenger.AddListener("EndLoading", EndLoading);
		Messenger<List<object>>.AddListener("GetEntraceOpenList", GetEntraceOpenList);
		Messenger<string, bool>.AddListener("ActivityClose", ActivityClose);
		Messenger.AddListener("PageLobbySetDoubleRecharge", PageLobbySetDoubleRecharge);
		// Lock flags are the negation of IsPageInLevel, the same pattern SetLock uses for the
		// other entries.
		Context.DailyTaskLock = !MonoSingleton<MainPageMgr>.instance.IsPageInLevel("PageDailyTask&0", false);
		// The world objects are cached once; later methods use worldCamera, lobbyHeroControl and
		// lobbyWorldControl without null checks.
		world = GameObject.Find("WorldNew");
		lobbyHeroControl = world.GetComponentInChildren<LobbyHeroControl>();
		lobbyWorldControl = world.GetComponent<LobbyWorldControl>();
		worldCamera = world.GetComponentInChildren<Camera>();
		Messenger.AddListener("UpdatedailyReward", UpdatedailyReward);
		Messenger.AddListener("OnClickFirstPay", OnClickFirstPay);
		DataSingleton<UserMgr>.instance.CanSend8998 = true;
		MonoSingleton<IAPFactory>.instance.isShowRewards = false;
		// Computes the lock flags before the page is first shown.
		SetLock();
		// Set as a fixed string, unlike WorldBossTip, which goes through LocalizationMgr.
		Context.LightBattleTip = "进行中";
	}

	/// <summary>
	/// Only sends request 8889 with isGet 0; nothing in this class reads a reply.
	/// </summary>
	public void OnClickFirstPay()
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("isGet", 0);
		MonoSingleton<HttpRequestControl>.instance.SendRequest("8889", dictionary);
	}

	/// <summary>
	/// Re-reads whether double recharge is open, then rewrites every activity name, since SetName
	/// sets them all together.
	/// </summary>
	private void PageLobbySetDoubleRecharge()
	{
		Context.IAPIsDouble = DataSingleton<UserPayActivityMgr>.instance.isOpenDoubleRecharge();
		SetName();
	}

	private void OnDestroy()
	{
		Messenger.RemoveListener("LoadPvpInfo", LoadPvpInfo);
		Messenger.RemoveListener("UpdatedailyReward", UpdatedailyReward);
		Messenger<int>.RemoveListener("ChangeEmailRedPoint", ChangeEmailRedPoint);
		Messenger.RemoveListener("UpdateSummonerInformation", SetLock);
		Messenger<bool>.RemoveListener("ShowLobbyWorld", ShowLobbyWorld);
		Messenger.RemoveListener("LobbyTaskAndSceneEffect", LobbyTaskAndSceneEffect);
		Messenger.RemoveListener("RebrushLobbyData", RebrushLobbyData);
		Messenger.RemoveListener("CloseRebrushLobbyData", CloseRebrushLobbyData);
		Messenger.RemoveListener("EndLoading", EndLoading);
		Messenger.RemoveListener("PageLobbySetDoubleRecharge", PageLobbySetDoubleRecharge);
		Messenger<List<object>>.RemoveListener("GetEntraceOpenList", GetEntraceOpenList);
		Messenger<string, bool>.RemoveListener("ActivityClose", ActivityClose);
		Messenger.RemoveListener("OnClickFirstPay", OnClickFirstPay);
	}

	/// <summary>
	/// Returns false when any user purchase record has a cid equal to ids and true otherwise,
	/// including when there are no records; every record is scanned without stopping at a match.
	/// </summary>
	private bool NobuyEquip(string ids)
	{
		bool result = true;
		foreach (KeyValuePair<string, Dictionary<string, string>> idDatum in DataSingleton<UserIAPMgr>.instance.IdDataDic)
		{
			if (idDatum.Value[UserIAPKey.cid.ToString()] == ids)
			{
				result = false;
			}
		}
		return result;
	}

	/// <summary>
	/// Collects type 4 offers whose days window gives a non-empty Tools.GetIapTime result and that
	/// the user has not bought, then shows BuyEquipBtn when at least one remains. The entries are
	/// only counted here; UpdateActivityTime repeats the same filter to read the first one's time.
	/// </summary>
	private void UpdatedailyReward()
	{
		List<PurchaseEquipData> list = new List<PurchaseEquipData>();
		foreach (KeyValuePair<string, Dictionary<string, string>> idDatum in DataSingleton<IAPMgr>.instance.IdDataDic)
		{
			if (!(idDatum.Value[IAPKey.type.ToString()] == "4"))
			{
				continue;
			}
			// days holds two numbers joined by '&', passed to Tools.GetIapTime as its two
			// arguments; a value without '&' has no second part, so the [1] index throws.
			string text = idDatum.Value[IAPKey.days.ToString()];
			if (!string.IsNullOrEmpty(Tools.GetIapTime(double.Parse(text.Split('&')[0]), double.Parse(text.Split('&')[1]))) && NobuyEquip(idDatum.Value[IAPKey.id.ToString()]))
			{
				PurchaseEquipData purchaseEquipData = new PurchaseEquipData();
				purchaseEquipData.RMBId = idDatum.Value[IAPKey.id.ToString()];
				purchaseEquipData.RMB = idDatum.Value[IAPKey.price.ToString()];
				// Discount is descript divided by price, rounded to two decimals and scaled to a
				// percent: descript 50 and price 200 give 0.25, then "25%".
				purchaseEquipData.Discount = float.Parse((float.Parse(idDatum.Value[IAPKey.descript.ToString()]) / (1f * float.Parse(idDatum.Value[IAPKey.price.ToString()]))).ToString("0.00")) * 100f + "%";
				purchaseEquipData.RewardData = idDatum.Value[IAPKey.dailyReward.ToString()];
				purchaseEquipData.TimeD = text;
				list.Add(purchaseEquipData);
			}
		}
		if (list.Count >= 1)
		{
			BuyEquipBtn.SetActive(true);
		}
		else
		{
			BuyEquipBtn.SetActive(false);
		}
	}

	/// <summary>
	/// Same filter as UpdatedailyReward; when any offer remains, the first one in enumeration order
	/// sets Context.ActivityTime through Tools.GetNewIapTime, and when none remains ActivityTime
	/// keeps its previous value.
	/// </summary>
	private void UpdateActivityTime()
	{
		List<PurchaseEquipData> list = new List<PurchaseEquipData>();
		foreach (KeyValuePair<string, Dictionary<string, string>> idDatum in DataSingleton<IAPMgr>.instance.IdDataDic)
		{
			if (!(idDatum.Value[IAPKey.type.ToString()] == "4"))
			{
				continue;
			}
			string text = idDatum.Value[IAPKey.days.ToString()];
			if (!string.IsNullOrEmpty(Tools.GetIapTime(double.Parse(text.Split('&')[0]), double.Parse(text.Split('&')[1]))) && NobuyEquip(idDatum.Value[IAPKey.id.ToString()]))
			{
				PurchaseEquipData purchaseEquipData = new PurchaseEquipData();
				purchaseEquipData.RMBId = idDatum.Value[IAPKey.id.ToString()];
				purchaseEquipData.RMB = idDatum.Value[IAPKey.price.ToString()];
				purchaseEquipData.Discount = float.Parse((float.Parse(idDatum.Value[IAPKey.descript.ToString()]) / (1f * float.Parse(idDatum.Value[IAPKey.price.ToString()]))).ToString("0.00")) * 100f + "%";
				purchaseEquipData.RewardData = idDatum.Value[IAPKey.dailyReward.ToString()];
				purchaseEquipData.TimeD = text;
				list.Add(purchaseEquipData);
			}
		}
		if (list.Count >= 1)
		{
			Context.ActivityTime = Tools.GetNewIapTime(double.Parse(list[0].TimeD.Split('&')[0]), double.Parse(list[0].TimeD.Split('&')[1]));
		}
	}

	/// <summary>
	/// Applies an open state sent for one activity id, ignoring unknown ids; the grid relayouts
	/// only when the state actually changed, since an unchanged button set needs no reposition.
	/// </summary>
	private void ActivityClose(string id, bool open)
	{
		UserPayActivityData activity = DataSingleton<UserPayActivityMgr>.instance.GetByID(id);
		if (activity == null)
		{
			return;
		}
		bool wasOpen = activity.open;
		activity.open = open;
		UpdateButton(activity);
		if (open != wasOpen)
		{
			topParent.Reposition();
		}
	}

	/// <summary>
	/// Joins the reported ids into a comma string, so [33, 12] becomes "33,12,", then opens 33 and
	/// 34 when the string contains them and closes them otherwise; Update's per-activity loop skips
	/// these two ids, leaving their buttons to this event.
	/// </summary>
	private void GetEntraceOpenList(List<object> list)
	{
		string openIds = string.Empty;
		for (int i = 0; i < list.Count; i++)
		{
			openIds = openIds + list[i].ToString() + ",";
		}
		ActivityClose("33", openIds.Contains("33"));
		ActivityClose("34", openIds.Contains("34"));
	}

	/// <summary>
	/// Shows both 30-hero effects while fetchDays parses below 30 and hides them otherwise,
	/// including when fetchDays is empty; unless a level is loading it also brings the 30-hero page
	/// with the fetchDays value.
	/// </summary>
	private void RebrushLobbyData()
	{
		if (!string.IsNullOrEmpty(DataSingleton<UserMgr>.instance.GetValue(UserKey.fetchDays)) && int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.fetchDays)) < 30)
		{
			Context.IsShow30GetHero = true;
			if (Get30HeroEffect1)
			{
				Get30HeroEffect1.SetActive(true);
			}
			if (Get30HeroEffect2)
			{
				Get30HeroEffect2.SetActive(true);
			}
		}
		else
		{
			Context.IsShow30GetHero = false;
			if (Get30HeroEffect1)
			{
				Get30HeroEffect1.SetActive(false);
			}
			if (Get30HeroEffect2)
			{
				Get30HeroEffect2.SetActive(false);
			}
		}
		if (!MonoSingleton<LoadLevelManager>.instance.IsLoading)
		{
			MonoSingleton<MainPageMgr>.instance.BringPage30GetHero(true, DataSingleton<UserMgr>.instance.GetValue(UserKey.fetchDays));
		}
	}

	/// <summary>
	/// Same flag and effect update as RebrushLobbyData, without bringing the page.
	/// </summary>
	private void CloseRebrushLobbyData()
	{
		if (!string.IsNullOrEmpty(DataSingleton<UserMgr>.instance.GetValue(UserKey.fetchDays)) && int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.fetchDays)) < 30)
		{
			Context.IsShow30GetHero = true;
			if (Get30HeroEffect1)
			{
				Get30HeroEffect1.SetActive(true);
			}
			if (Get30HeroEffect2)
			{
				Get30HeroEffect2.SetActive(true);
			}
		}
		else
		{
			Context.IsShow30GetHero = false;
			if (Get30HeroEffect1)
			{
				Get30HeroEffect1.SetActive(false);
			}
			if (Get30HeroEffect2)
			{
				Get30HeroEffect2.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Hides the scene effect again, sets the 30-hero effects from fetchDays as RebrushLobbyData
	/// does, then fills the NPC avatars from the hero model table.
	/// </summary>
	private void Start()
	{
		DataSingleton<UserMgr>.instance.SetFightVal();
		SceneGo.SetActive(false);
		if (!string.IsNullOrEmpty(DataSingleton<UserMgr>.instance.GetValue(UserKey.fetchDays)) && int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.fetchDays)) < 30)
		{
			Context.IsShow30GetHero = true;
			if (Get30HeroEffect1)
			{
				Get30HeroEffect1.SetActive(true);
			}
			if (Get30HeroEffect2)
			{
				Get30HeroEffect2.SetActive(true);
			}
		}
		else
		{
			if (Get30HeroEffect1)
			{
				Get30HeroEffect1.SetActive(false);
			}
			if (Get30HeroEffect2)
			{
				Get30HeroEffect2.SetActive(false);
			}
		}
		SetNpcHeroInfo();
	}

	/// <summary>
	/// Each context name comes from one activity: type 25 is looked up by activity type and the
	/// rest by id; a missing activity leaves its name null through GetActivityName.
	/// </summary>
	public void SetName()
	{
		Context.Page30GetHeroName = GetActivityName(DataSingleton<UserPayActivityMgr>.instance.GetDataByAcitivityType("25"));
		Context.PageSevenGoodMannersName = GetActivityName(DataSingleton<UserPayActivityMgr>.instance.GetByID("29"));
		Context.PageModuleOpenRewardName = GetActivityName(DataSingleton<UserPayActivityMgr>.instance.GetByID("35"));
		Context.PageNewFirstPayName = GetActivityName(DataSingleton<UserPayActivityMgr>.instance.GetByID("30"));
		Context.PageOnlineGiftName = GetActivityName(DataSingleton<UserPayActivityMgr>.instance.GetByID("34"));
		Context.PageLuckyTurntableName = GetActivityName(DataSingleton<UserPayActivityMgr>.instance.GetByID("26"));
		Context.PageSmashGoldEggName = GetActivityName(DataSingleton<UserPayActivityMgr>.instance.GetByID("27"));
		Context.PageStaffLevelUpName = GetActivityName(DataSingleton<UserPayActivityMgr>.instance.GetByID("28"));
		Context.PageIntegralLuckyName = GetActivityName(DataSingleton<UserPayActivityMgr>.instance.GetByID("19"));
		Context.PageIntegralStoreName = GetActivityName(DataSingleton<UserPayActivityMgr>.instance.GetByID("20"));
		Context.PageGetRedBagName = GetActivityName(DataSingleton<UserPayActivityMgr>.instance.GetByID("21"));
		Context.PageTimeLuckyName = GetActivityName(DataSingleton<UserPayActivityMgr>.instance.GetByID("24"));
		Context.PageResFindName = GetActivityName(DataSingleton<UserPayActivityMgr>.instance.GetByID("33"));
		Context.PageXuYuanChiName = GetActivityName(DataSingleton<UserPayActivityMgr>.instance.GetByID("36"));
		Context.PageBaccaratName = GetActivityName(DataSingleton<UserPayActivityMgr>.instance.GetByID("32"));
		Context.PageServerWelfareName = GetActivityName(DataSingleton<UserPayActivityMgr>.instance.GetByID("38"));
		Context.PageIntegralGiftName = GetActivityName(DataSingleton<UserPayActivityMgr>.instance.GetByID("37"));
		Context.PageLHJName = GetActivityName(DataSingleton<UserPayActivityMgr>.instance.GetByID("40"));
		Context.PageRedBagManageName = GetActivityName(DataSingleton<UserPayActivityMgr>.instance.GetByID("39"));
		Context.PageCombineExchangeName = GetActivityName(DataSingleton<UserPayActivityMgr>.instance.GetByID("43"));
		Context.PageFriendInviteName = GetActivityName(DataSingleton<UserPayActivityMgr>.instance.GetByID("44"));
	}

	private string GetActivityName(UserPayActivityData data)
	{
		if (data != null)
		{
			return data.name;
		}
		return null;
	}

	/// <summary>
	/// Deferred to a coroutine because the player list may not have arrived when loading ends.
	/// </summary>
	private void EndLoading()
	{
		StartCoroutine(DelayEndLoading());
	}

	private IEnumerator DelayEndLoading()
	{
		// Polls once per frame until datas1013 is set, with no timeout.
		while (MonoSingleton<FirstInitData>.instance.datas1013 == null)
		{
			yield return null;
		}
		// Started by name, so StopCoroutine with the same string can stop it.
		StartCoroutine("GetLobbyPlayersInfo_Ienum", MonoSingleton<FirstInitData>.instance.datas1013);
	}

	private void LobbyTaskAndSceneEffect()
	{
		StartCoroutine(WaitorLobbyTaskAndSceneEffect());
	}

	/// <summary>
	/// Waits half a second, then, outside a forced tutorial step, sets the task tip and the scene
	/// effect from the level ranges of IsShowLobbyEffect. CheckArrow runs in both cases but returns
	/// early itself during a forced step.
	/// </summary>
	private IEnumerator WaitorLobbyTaskAndSceneEffect()
	{
		yield return new WaitForSeconds(0.5f);
		if (!MonoSingleton<TeachManager>.instance.IsInNForceStep())
		{
			Context.IsShowTaskTip = IsShowLobbyEffect(1);
			if (IsShowLobbyEffect(2))
			{
				SceneGo.SetActive(true);
				// resetOnPlay makes the ring tween start from its beginning each time this runs.
				UIPlayTween ringTween = SceneGo.transform.FindChild("ring_start").gameObject.GetComponent<UIPlayTween>();
				ringTween.resetOnPlay = true;
				ringTween.Play(true);
			}
			else
			{
				SceneGo.SetActive(false);
			}
		}
		CheckArrow();
	}

	private void Update()
	{
		// Nothing refreshes while the page is hidden.
		if (!IsShow)
		{
			return;
		}
		// Throttles the block to once per real second, which is the rate the countdown strings
		// tick at.
		if (Time.realtimeSinceStartup - lastRefreshTime >= 1f)
		{
			lastRefreshTime = Time.realtimeSinceStartup;
			UpdateActivityTime();
			Context.IsShowLightBattle = DataSingleton<ModuleMgr>.instance.IsOpenModuleByFightScene("43");
			bool anyUpdated = false;
			foreach (UserPayActivityData data in DataSingleton<UserPayActivityMgr>.instance.datas)
			{
				if (!data.isAmazing)
				{
					if (data.id == "33" || data.id == "34")
					{
						continue;
					}
					// isClose is true only when CheckTime saw the open state change on this tick, so a
					// closing activity shows the ended tip and hides its pages once.
					UpdateButton(data, DataSingleton<UserPayActivityMgr>.instance.CheckTime(data));
					anyUpdated = true;
				}
			}
			if (anyUpdated)
			{
				topParent.Reposition();
			}
			// Runs after the per-activity loop, so an id reported invalid stays hidden even if
			// UpdateButton just showed its button.
			CloseButtons();
			UpdateCombineActivity();
			// ServerTime counts milliseconds from 1970; adding it to the epoch converted to local
			// time gives the server time in the device time zone.
			DateTime epoch = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1, 0, 0, 0));
			DateTime now = epoch.AddMilliseconds(MonoSingleton<ServerTimeMgr>.instance.ServerTime);
			Context.IsShowWorldFight = IsShowWorldFight();
			// The world fight starts at 20:30 local time; IsShowWorldFight limits which days it
			// shows at all.
			DateTime fightStart = new DateTime(now.Year, now.Month, now.Day, 20, 30, 0);
			Context.IsShowWorldFightLog = IsShowWorldFight(true);
			if (Context.IsShowWorldFight)
			{
				// During the tutorial the fight shows as open whatever the time.
				if (now >= fightStart || MonoSingleton<TeachManager>.instance.isTeachStep)
				{
					Context.WorldFightTip = DataSingleton<LocalizationMgr>.instance.GetValue("已开启");
				}
				else if (fightStart > now)
				{
					// Countdown to 20:30: at 18:15:05 it shows 02:14:55; both times fall on the
					// same day, so the gap is under a day and Hours is the whole hour count.
					TimeSpan timeSpan = fightStart - now;
					Context.WorldFightTip = string.Format("{0:D2}:{1:D2}:{2:D2}", timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
				}
			}
			Context.IsShowWorldBoss = IsShowWorldBoss(now);
			// The boss banner moves to x 174 when both banners show and to x 59 when it shows
			// alone; when the boss is hidden its position is left as it was.
			if (Context.IsShowWorldFight && Context.IsShowWorldBoss)
			{
				PWorldBoss.transform.localPosition = new Vector3(174f, 175f, 0f);
			}
			else if (!Context.IsShowWorldFight && Context.IsShowWorldBoss)
			{
				PWorldBoss.transform.localPosition = new Vector3(59f, 175f, 0f);
			}
		}
	}

	/// <summary>
	/// Returns true for the whole tutorial. Otherwise it needs server time at or after
	/// worldFightFirstOpenTime and a Sunday or Thursday in local time; without isFightTime the
	/// window is 05:00 up to 21:30, with it 20:30 up to 21:30. Example: Thursday 20:00 gives true
	/// without isFightTime and false with it.
	/// </summary>
	public bool IsShowWorldFight(bool isFightTime = false)
	{
		if (MonoSingleton<TeachManager>.instance.isTeachStep)
		{
			return true;
		}
		long firstOpenTime = long.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.worldFightFirstOpenTime));
		if (MonoSingleton<ServerTimeMgr>.instance.ServerTime < firstOpenTime)
		{
			return false;
		}
		DateTime epoch = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1, 0, 0, 0));
		DateTime now = epoch.AddMilliseconds(MonoSingleton<ServerTimeMgr>.instance.ServerTime);
		// DayOfWeek.ToString gives the English enum names, so this comparison does not depend on
		// culture.
		string dayOfWeek = now.DayOfWeek.ToString();
		if (dayOfWeek != "Sunday" && dayOfWeek != "Thursday")
		{
			return false;
		}
		DateTime bannerStart = new DateTime(now.Year, now.Month, now.Day, 5, 0, 0);
		DateTime fightStart = new DateTime(now.Year, now.Month, now.Day, 20, 30, 0);
		DateTime fightEnd = new DateTime(now.Year, now.Month, now.Day, 21, 30, 0);
		if (isFightTime)
		{
			if (now >= fightStart && now < fightEnd)
			{
				return true;
			}
		}
		else if (now >= bannerStart && now < fightEnd)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Reads windows from the worldboss_starttime constant as "HH:MM:SS-HH:MM:SS" entries joined by
	/// '|', each placed on today's date, and returns true for the first window that is running or
	/// within ten minutes of its start, writing the matching WorldBossTip. Both bounds are
	/// inclusive.
	/// </summary>
	public bool IsShowWorldBoss(DateTime nowTime)
	{
		string startTimes = DataSingleton<ConstantMgr>.instance._GetValueByPropertyName("worldboss_starttime", ConstantKey.values);
		string[] windows = startTimes.Split('|');
		for (int i = 0; i < windows.Length; i++)
		{
			string[] bounds = windows[i].Split('-');
			string[] startParts = bounds[0].Split(':');
			int startHour = int.Parse(startParts[0]);
			int startMinute = int.Parse(startParts[1]);
			int startSecond = int.Parse(startParts[2]);
			string[] endParts = bounds[1].Split(':');
			int endHour = int.Parse(endParts[0]);
			int endMinute = int.Parse(endParts[1]);
			int endSecond = int.Parse(endParts[2]);
			DateTime startTime = new DateTime(nowTime.Year, nowTime.Month, nowTime.Day, startHour, startMinute, startSecond);
			DateTime endTime = new DateTime(nowTime.Year, nowTime.Month, nowTime.Day, endHour, endMinute, endSecond);
			// The countdown begins ten minutes before the start.
			DateTime countdownStart = startTime.AddMinutes(-10.0);
			// An instant equal to the start time satisfies both flags. Because isRunning is tested
			// first, it shows as running, not as a 00:00 countdown.
			bool isBeforeStart = nowTime >= countdownStart && nowTime <= startTime;
			bool isRunning = nowTime >= startTime && nowTime <= endTime;
			if (isRunning)
			{
				Context.WorldBossTip = DataSingleton<LocalizationMgr>.instance.GetValue("进行中");
				worldBossStartCd = 600;
				return true;
			}
			if (isBeforeStart)
			{
				// Only minutes and seconds are shown, which fits because this branch covers at
				// most ten minutes: a 12:00:00 start at 11:55:20 gives 04:40.
				TimeSpan timeSpan = startTime - nowTime;
				Context.WorldBossTip = string.Format("{0:D2}:{1:D2}", timeSpan.Minutes, timeSpan.Seconds);
				return true;
			}
		}
		return false;
	}

	public void UpdateCombineActivity()
	{
		List<UserPayActivityData> combineActivitys = DataSingleton<UserPayActivityMgr>.instance.GetCombineActivitys();
		// With no combine activities nothing changes here; CloseButtons hides the combine button
		// in that case.
		if (combineActivitys.Count == 0)
		{
			return;
		}
		bool buttonShown = false;
		// The combine button sits under the grid's parent, not inside topParent.
		Transform combineButton = topParent.transform.parent.Find("btn_PageCombineActivity");
		if (combineButton)
		{
			combineButton.gameObject.SetActive(true);
			buttonShown = true;
		}
		if (buttonShown)
		{
			topParent.Reposition();
		}
		// Cleared first so a single activity without an end time shows no countdown.
		Context.CActivityTimeDown = string.Empty;
		// One activity is shown directly on the button and the expanded list is hidden.
		if (combineActivitys.Count == 1)
		{
			Context.ShowCombine = false;
			showCombine.SetActive(Context.ShowCombine);
			Context.CombineIcon = DataSingleton<PayActivityMgr>.instance._GetValueByPropertyName(combineActivitys[0].id, PayActivityKey.tabIcon);
			Context.CombineName = combineActivitys[0].name;
			Context.ShowCombineRedpoint = combineActivitys[0].haveRedPoint;
			UserPayActivityData byID = DataSingleton<UserPayActivityMgr>.instance.GetByID(combineActivitys[0].id);
			// A time of 0 writes no countdown; otherwise the gap to endtime is formatted with days
			// folded into hours, so 1 day 2 h 3 min 4 s gives 26:03:04, and a passed end gives the
			// fixed ended text.
			if (byID.time != 0.0)
			{
				DateTime dateTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1, 0, 0, 0));
				DateTime dateTime2 = dateTime.AddMilliseconds(byID.endtime);
				DateTime dateTime3 = dateTime.AddMilliseconds(MonoSingleton<ServerTimeMgr>.instance.ServerTime);
				if (dateTime2 > dateTime3)
				{
					TimeSpan timeSpan = dateTime2 - dateTime3;
					Context.CActivityTimeDown = DataSingleton<LocalizationMgr>.instance.GetValue("{0:D2}:{1:D2}:{2:D2}", timeSpan.Days * 24 + timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
				}
				else
				{
					Context.CActivityTimeDown = "已结束";
				}
			}
		}
		else
		{
			// Several activities share one generic gift-package entry whose red point follows id
			// 67 in the user's red point list.
			Context.ShowCombineRedpoint = DataSingleton<UserMgr>.instance.redPointIDs.Contains(67);
			Context.CombineIcon = "button_giftpackage";
			Context.CombineName = DataSingleton<LocalizationMgr>.instance.GetValue("限时礼包");
			showCombine.SetActive(Context.ShowCombine);
			// The per-item list is rebuilt only while the combine list is expanded.
			if (!Context.ShowCombine)
			{
				return;
			}
			// Clears Effect on the existing items before the new list, which sets Effect to "1" on
			// each item, is copied over them.
			for (int i = 0; i < Context.CombineActivitys.Count; i++)
			{
				Context.CombineActivitys.GetItem(i).Effect = string.Empty;
			}
			List<CombineActivityItem> items = new List<CombineActivityItem>();
			for (int j = 0; j < combineActivitys.Count; j++)
			{
				CombineActivityItem combineActivityItem = new CombineActivityItem();
				combineActivityItem.CID = combineActivitys[j].id;
				combineActivityItem.IsShow = true;
				combineActivityItem.Effect = "1";
				combineActivityItem.Icon = DataSingleton<PayActivityMgr>.instance._GetValueByPropertyName(combineActivitys[j].id, PayActivityKey.tabIcon);
				combineActivityItem.Name = combineActivitys[j].name;
				combineActivityItem.ShowRedPoint = combineActivitys[j].haveRedPoint;
				UserPayActivityData byID2 = DataSingleton<UserPayActivityMgr>.instance.GetByID(combineActivitys[j].id);
				if (byID2.time != 0.0)
				{
					DateTime dateTime4 = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1, 0, 0, 0));
					DateTime dateTime5 = dateTime4.AddMilliseconds(byID2.endtime);
					DateTime dateTime6 = dateTime4.AddMilliseconds(MonoSingleton<ServerTimeMgr>.instance.ServerTime);
					if (dateTime5 > dateTime6)
					{
						TimeSpan timeSpan2 = dateTime5 - dateTime6;
						combineActivityItem.TimeDown = DataSingleton<LocalizationMgr>.instance.GetValue("{0:D2}:{1:D2}:{2:D2}", timeSpan2.Days * 24 + timeSpan2.Hours, timeSpan2.Minutes, timeSpan2.Seconds);
					}
					else
					{
						combineActivityItem.TimeDown = "已结束";
					}
				}
				items.Add(combineActivityItem);
			}
			// Tools.CopyContextList moves the new items into the context list the UI binds to.
			Tools.CopyContextList(items, Context.CombineActivitys);
		}
	}

	/// <summary>
	/// data.page holds page names joined by '&amp;'; the first names the button btn_&lt;page&gt;
	/// under topParent, and an empty or "0" first entry means the activity has no button. The
	/// button follows data.open, and only a closed activity flagged isClose shows the ended tip and
	/// hides every listed page.
	/// </summary>
	private void UpdateButton(UserPayActivityData data, bool isClose = false)
	{
		if (data != null)
		{
			string[] pages = data.page.Split('&');
			if (!string.IsNullOrEmpty(pages[0]) && !(pages[0] == "0"))
			{
				// Find returning null here throws, so each activity with a page needs its button
				// under topParent.
				topParent.transform.Find("btn_" + pages[0]).gameObject.SetActive(data.open);
				if (!data.open && isClose)
				{
					MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("{0}活动已结束", data.name));
					for (int i = 0; i < pages.Length; i++)
					{
						MonoSingleton<MainPageMgr>.instance.HidePage(pages[i]);
					}
				}
			}
		}
	}

	/// <summary>
	/// Hides the buttons of the ids GetInvaildIds reports, skipping ids whose page is "0" or whose
	/// button is missing, and hides the combine button when there are no combine activities; the
	/// grid relayouts only if something was hidden.
	/// </summary>
	private void CloseButtons()
	{
		bool anyHidden = false;
		List<string> invaildIds = DataSingleton<UserPayActivityMgr>.instance.GetInvaildIds();
		for (int i = 0; i < invaildIds.Count; i++)
		{
			string[] pages = DataSingleton<PayActivityMgr>.instance._GetValueByPropertyName(invaildIds[i], PayActivityKey.page).Split('&');
			if (pages[0] != "0")
			{
				Transform button = topParent.transform.Find("btn_" + pages[0]);
				if (button)
				{
					button.gameObject.SetActive(false);
					anyHidden = true;
				}
			}
		}
		List<UserPayActivityData> combineActivitys = DataSingleton<UserPayActivityMgr>.instance.GetCombineActivitys();
		if (combineActivitys.Count == 0)
		{
			Transform combineButton = topParent.transform.parent.Find("btn_PageCombineActivity");
			if (combineButton)
			{
				combineButton.gameObject.SetActive(false);
				anyHidden = true;
			}
		}
		if (anyHidden)
		{
			topParent.Reposition();
		}
	}

	/// <summary>
	/// Level comes from the user's exp and defaults to 1 when exp is empty. Type 1 checks the lobby
	/// task range and type 2 the scene range, both inclusive; any other type returns false.
	/// Example: with a range of 5 to 20, levels 5 and 20 give true and 21 gives false.
	/// </summary>
	public bool IsShowLobbyEffect(int Types)
	{
		bool result = false;
		int exp = 0;
		int level = 1;
		if (!string.IsNullOrEmpty(DataSingleton<UserMgr>.instance.GetValue(UserKey.exp.ToString())))
		{
			exp = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.exp.ToString()));
			level = DataSingleton<ExpMgr>.instance.GetUserLevel(exp);
		}
		if (Types == 1)
		{
			if (level >= (int)DataSingleton<ConstantMgr>.instance.GetValue("lobby_task_min_effect") && level <= (int)DataSingleton<ConstantMgr>.instance.GetValue("lobby_task_max_effect"))
			{
				result = true;
			}
		}
		else if (Types == 2 && level >= (int)DataSingleton<ConstantMgr>.instance.GetValue("lobby_scene_min_effect") && level <= (int)DataSingleton<ConstantMgr>.instance.GetValue("lobby_scene_max_effect"))
		{
			result = true;
		}
		return result;
	}

	public void OnClickHero()
	{
		MonoSingleton<MainPageMgr>.instance.BringHeroPage(true, 0, string.Empty);
	}

	/// <summary>
	/// Gated entries broadcast LobbyAutoGoto or send a request only when IsPageInLevel allows; a
	/// locked entry does nothing.
	/// </summary>
	public void OnClickMission()
	{
		if (MonoSingleton<MainPageMgr>.instance.IsPageInLevel("PageMission"))
		{
			Messenger<string>.Broadcast("LobbyAutoGoto", "PageMission");
		}
	}

	public void OnClickBag()
	{
		MonoSingleton<MainPageMgr>.instance.BringBagPage(true);
	}

	public void OnClickPicture()
	{
		MonoSingleton<MainPageMgr>.instance.RequestBringPicturePage(0);
	}

	public void OnClickPayActivity()
	{
		MonoSingleton<HttpRequestControl>.instance.SendRequest("8000", null, true);
	}

	public void OnClickQuality()
	{
		MonoSingleton<MainPageMgr>.instance.BringQualityPage(true, 1);
	}

	public void OnClickPvp()
	{
		// The PvP entry also opens during tutorial steps.
		if (MonoSingleton<TeachManager>.instance.isTeachStep || MonoSingleton<MainPageMgr>.instance.IsPageInLevel("PagePvp"))
		{
			Messenger<string>.Broadcast("LobbyAutoGoto", "PageAllPvp");
		}
	}

	/// <summary>
	/// Sends request 8002 with isGet 0, the same request shape OnClickFirstPay uses.
	/// </summary>
	public void OnClick30DaySignIn()
	{
		Dictionary<string, object> requestDic = new Dictionary<string, object>();
		requestDic.Add("isGet", 0);
		MonoSingleton<HttpRequestControl>.instance.SendRequest("8002", requestDic);
	}

	public void OnClickRob()
	{
		if (MonoSingleton<MainPageMgr>.instance.IsPageInLevel("PageRob"))
		{
			MonoSingleton<HttpRequestControl>.instance.SendRequest("2103", null, true);
		}
	}

	public void OnClickGuild()
	{
		if (MonoSingleton<MainPageMgr>.instance.IsPageInLevel("PageCreateGuild"))
		{
			MonoSingleton<HttpRequestControl>.instance.SendRequest("7202", null, true);
		}
	}

	public void OnClickTeam()
	{
		MonoSingleton<MainPageMgr>.instance.BringHeroChangePage(true, PosType.pos);
	}

	public void OnClickBlacksmith()
	{
		MonoSingleton<MainPageMgr>.instance.BringPageBlacksmith(true, null, BlacksmithTabState.Strength, 1);
	}

	public void OnClickStore()
	{
		MonoSingleton<HttpRequestControl>.instance.SendRequest("3001", null, true);
	}

	public void OnClickFriend()
	{
		MonoSingleton<MainPageMgr>.instance.BringPageFriends(true, 1);
	}

	public void OnClickLucky()
	{
		if (MonoSingleton<MainPageMgr>.instance.IsPageInLevel("PageLucky"))
		{
			MonoSingleton<HttpRequestControl>.instance.SendRequest("7000", null, true);
		}
	}

	public void OnClickDailyTask()
	{
		if (MonoSingleton<MainPageMgr>.instance.IsPageInLevel("PageDailyTask&0"))
		{
			MonoSingleton<HttpRequestControl>.instance.SendRequest("4013", null, true);
		}
	}

	public void OnClickTalent()
	{
		if (MonoSingleton<MainPageMgr>.instance.IsPageInLevel("PageTalent"))
		{
			MonoSingleton<MainPageMgr>.instance.BringPageTalent(true, 0);
		}
	}

	public void OnClickFightActivity()
	{
		if (MonoSingleton<MainPageMgr>.instance.IsPageInLevel("PageStarTrek"))
		{
			Messenger<string>.Broadcast("LobbyAutoGoto", "PageAllActivity");
		}
	}

	/// <summary>
	/// Sets the flag WaitForPvp polls; nothing here resets it, so after the first event later waits
	/// finish at once.
	/// </summary>
	private void LoadPvpInfo()
	{
		isLoadPvpInfo = true;
	}

	/// <summary>
	/// Polls each frame until LoadPvpInfo has fired, then brings the PvP page.
	/// </summary>
	private IEnumerator WaitForPvp()
	{
		while (!isLoadPvpInfo)
		{
			yield return null;
		}
		MonoSingleton<MainPageMgr>.instance.BringPvpPage(true);
	}

	protected override void OnPreBringIn()
	{
		Debuger.Log("onprein lobby");
		base.OnPreBringIn();
		UpdatedailyReward();
		UpdateActivityTime();
		preBringInFrameCount = Time.frameCount;
		MonoSingleton<MainPageMgr>.instance.BringPageSummonerInformation(true);
		OpenOrHideDetail(true, true);
		// Stops a pending delayed disable so it cannot switch the world off after this entry turns
		// it back on.
		StopCoroutine("DelayDisableWorldActive");
		worldCamera.enabled = true;
		Panel.enabled = true;
		RefreshRedPoint();
		Context.TalentLock = !MonoSingleton<MainPageMgr>.instance.IsPageInLevel("PageTalent", false);
		// Double rewards for battle types 1 to 3 share one flag; type 7 drives the PvP flag.
		Context.IsShowDoubleWar = (Tools.IsOpenDoubleReward(1) || Tools.IsOpenDoubleReward(2) || Tools.IsOpenDoubleReward(3));
		Context.IsShowDoublePvp = Tools.IsOpenDoubleReward(7);
		InitMyHeroGUI();
		LobbyTaskAndSceneEffect();
		// Applied at once; the coroutine started just above sets SceneGo again after its
		// half-second wait unless a forced tutorial step is active.
		if (!PlayerPrefs.HasKey("OpenServerRewards"))
		{
			SceneGo.SetActive(false);
		}
		CloseButtons();
		UpdateCombineActivity();
		CheckChatOpen();
		SetLock();
		Debug.Log("判断是否提升战斗力");
	}

	/// <summary>
	/// Reads the arrow text of the current mission in one of two formats: "title|content" for a
	/// text tip, or "title|content;type&amp;icon" for a tip with a picture, where type "1", "2" or
	/// "3" selects IsEquip, IsCommon or IsUImain and any other type leaves those flags as they
	/// were. Example: "A|B;2&amp;x" sets title A, content B, IsCommon and icon x.
	/// </summary>
	private void CheckArrow()
	{
		string currentMission = DataSingleton<UserMgr>.instance.CurrentMission;
		string arrowText = DataSingleton<SceneTypeMgr>.instance._GetValueByPropertyName(currentMission, SceneTypeKey.arrow);
		Debug.Log(arrowText + "+++++");
		// During a forced tutorial step the context is left untouched.
		if (MonoSingleton<TeachManager>.instance.IsInNForceStep())
		{
			return;
		}
		if (string.IsNullOrEmpty(arrowText))
		{
			Context.IsShowArrow = false;
			return;
		}
		Context.IsShowArrow = true;
		if (arrowText.Contains(";"))
		{
			string[] parts = arrowText.Split(';');
			string[] titleAndContent = parts[0].Split('|');
			string[] iconParts = parts[1].Split('&');
			Context.havepicture = true;
			Context.titlelabelb = titleAndContent[0];
			Context.contentB = titleAndContent[1];
			Context.iconType = iconParts[0];
			switch (Context.iconType)
			{
			case "1":
				Context.IsEquip = true;
				Context.IsCommon = false;
				Context.IsUImain = false;
				break;
			case "2":
				Context.IsEquip = false;
				Context.IsCommon = true;
				Context.IsUImain = false;
				break;
			case "3":
				Context.IsUImain = true;
				Context.IsCommon = false;
				Context.IsEquip = false;
				break;
			}
			Context.iconName = iconParts[1];
		}
		else
		{
			Context.havepicture = false;
			string[] titleAndContent = arrowText.Split('|');
			Context.titlelabela = titleAndContent[0];
			Context.contenta = titleAndContent[1];
		}
	}

	/// <summary>
	/// Any level of 1 or more gets the normal icon, so only a level below 1 shows the grey one.
	/// </summary>
	private void CheckChatOpen()
	{
		int level = DataSingleton<UserMgr>.instance.GetLevel();
		if (level >= 1)
		{
			Context.ChatIcon = "icon_talk";
		}
		else
		{
			Context.ChatIcon = "icon_talk_gray";
		}
	}

	/// <summary>
	/// Creates the player's own info label once and reuses it; each call refreshes it and
	/// reattaches it to the player hero's pivot.
	/// </summary>
	private void InitMyHeroGUI()
	{
		if (myLobbyHeroInfo == null)
		{
			GameObject infoObj = CreateMyLobbyHeroInfoObj();
			myLobbyHeroInfo = infoObj.GetComponent<LobbyHeroInfo>();
		}
		myLobbyHeroInfo.isPlayer = true;
		myLobbyHeroInfo.UpdateSummonerInformation();
		SetLobbyHeroInfo(myLobbyHeroInfo, lobbyHeroControl.guiPivot.transform, worldCamera, MonoSingleton<MainPageMgr>.instance.guiCamera);
	}

	/// <summary>
	/// Undoes OnOpenHigherPage: the world and info labels come back, the bottom bar reopens if
	/// closed, and activity data and locks are refreshed.
	/// </summary>
	public override void OnCloseHigherPage(TweenPage higherPage)
	{
		base.OnCloseHigherPage(higherPage);
		CheckChatOpen();
		ShowLobbyWorld(true);
		// The red point refresh is a heartbeat sent 0.1 s later, called by method name.
		Invoke("RefreshRedPoint", 0.1f);
		lobbyHeroControl.RefreshHero();
		ShowHeroInfos(true);
		LobbyTaskAndSceneEffect();
		Context.IsShowDetail = true;
		if (!Context.IsOpen)
		{
			Context.OnClickOpenOrHide();
		}
		if (IsShowLobbyEffect(1))
		{
			UIPlayTween taskEffectTween = MonoSingleton<MainPageMgr>.instance.Context.pageSummonerInformation.TaskEffectTween;
			taskEffectTween.resetOnPlay = true;
			taskEffectTween.Play(true);
		}
		Context.IsShowDoubleWar = (Tools.IsOpenDoubleReward(1) || Tools.IsOpenDoubleReward(2) || Tools.IsOpenDoubleReward(3));
		Context.IsShowDoublePvp = Tools.IsOpenDoubleReward(7);
		UpdatedailyReward();
		UpdateActivityTime();
		SetLock();
	}

	/// <summary>
	/// Waits one frame, then, outside teaching and only while the OpenServerRewards preference is
	/// absent, sets that preference before sending 8011 when fetchDays is under 30, so it runs at
	/// most once per device.
	/// </summary>
	private IEnumerator WaitOpen30GetHeroReward()
	{
		yield return null;
		if (!PlayerPrefs.HasKey("OpenServerRewards") && !MonoSingleton<TeachManager>.instance.IsInTeach())
		{
			PlayerPrefs.SetString("OpenServerRewards", "1");
			if (!string.IsNullOrEmpty(DataSingleton<UserMgr>.instance.GetValue(UserKey.fetchDays)) && int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.fetchDays)) < 30)
			{
				Dictionary<string, object> sendValue = new Dictionary<string, object>
				{
					{
						"isGet",
						"0"
					}
				};
				MonoSingleton<HttpRequestControl>.instance.SendRequest("8011", sendValue);
			}
		}
	}

	private void RefreshRedPoint()
	{
		MonoSingleton<HttpRequestControl>.instance.SendHeartBeat(true);
	}

	/// <summary>
	/// Hides the summoner information page together with the lobby.
	/// </summary>
	protected override void OnPreBringOut()
	{
		base.OnPreBringOut();
		preBringOutFrameCount = Time.frameCount;
		MonoSingleton<MainPageMgr>.instance.BringPageSummonerInformation(false);
	}

	/// <summary>
	/// Turns off the world camera and panel after delayDisableWorld seconds; OnPreBringIn stops it
	/// by name.
	/// </summary>
	private IEnumerator DelayDisableWorldActive()
	{
		yield return new WaitForSeconds(delayDisableWorld);
		worldCamera.enabled = false;
		Panel.enabled = false;
	}

	/// <summary>
	/// Builds a show model for Names under Panel, fills the HeroInfoColor labels found under gos,
	/// and attaches the model to gos turned 180 degrees with unit scale. Position codes "1" to "3"
	/// also store it in player1 to player3; other codes only attach it. starLev must parse as an
	/// int.
	/// </summary>
	private void CopyHero(string Names, GameObject gos, string positons, string heroName, string fightNum, string starLev, string lv)
	{
		if (gos == null)
		{
			return;
		}
		GameObject heroModel = HeroCreator.CreateShowHeroByModelName(Names, 0, Panel);
		if (heroModel != null && gos != null)
		{
			HeroInfoColor heroInfoColor = gos.GetComponentInChildren<HeroInfoColor>();
			heroInfoColor.targetModel = heroModel;
			heroInfoColor.label_heroName.text = heroName;
			heroInfoColor.label_attack.text = DataSingleton<LocalizationMgr>.instance.GetValue("战斗力{0}", fightNum);
			heroInfoColor.SetStarCnt(int.Parse(starLev));
			heroInfoColor.label_lv.text = "Lv" + lv;
			heroModel.name = Names;
			if (positons == "1")
			{
				player1 = heroModel;
			}
			if (positons == "2")
			{
				player2 = heroModel;
			}
			if (positons == "3")
			{
				player3 = heroModel;
			}
			// The world position is copied before parenting, so the model lands on gos before its
			// local scale is reset.
			heroModel.transform.eulerAngles = new Vector3(0f, 180f, 0f);
			heroModel.transform.position = gos.transform.position;
			heroModel.transform.parent = gos.transform;
			heroModel.transform.localScale = Vector3.one;
			heroModel.AddComponent<RotateToCamera>();
			heroModel.AddComponent<DragModelsOutNgui>();
		}
	}

	private void ShowLobbyWorld(bool isShow)
	{
		// Stops any pending call first so the latest request wins: hiding and then showing within
		// 0.3 s cancels the hide and the world stays on.
		StopCoroutine("ShowLobbyWorld_Ienu");
		StartCoroutine("ShowLobbyWorld_Ienu", isShow);
	}

	private IEnumerator ShowLobbyWorld_Ienu(bool isShow)
	{
		// Hiding waits 0.3 s, while showing applies at once.
		if (!isShow)
		{
			yield return new WaitForSeconds(0.3f);
		}
		worldCamera.enabled = isShow;
		Panel.enabled = isShow;
	}

	/// <summary>
	/// Plays the bottom tween backward when open and forward when closed, then flips IsOpen so the
	/// next call reverses it.
	/// </summary>
	public void OnClickOpenOrHide()
	{
		if (Context.IsOpen)
		{
			bottomTween.Play(false);
		}
		else
		{
			bottomTween.Play(true);
		}
		Context.IsOpen = !Context.IsOpen;
	}

	/// <summary>
	/// Each lock is the negation of whether its page or module is open at the player's level;
	/// Activity2Lock is forced open during tutorial steps and PVPLock is always cleared.
	/// </summary>
	private void SetLock()
	{
		Context.Activity1Lock = !MonoSingleton<MainPageMgr>.instance.IsPageInLevel("PageStarTrek", false);
		if (MonoSingleton<TeachManager>.instance.isTeachStep)
		{
			Context.Activity2Lock = false;
		}
		else
		{
			Context.Activity2Lock = !MonoSingleton<MainPageMgr>.instance.IsPageInLevel("PagePvp", false);
		}
		Context.HuntLock = !MonoSingleton<MainPageMgr>.instance.IsPageInLevel("PageHunt", false);
		Context.LuckyLock = !MonoSingleton<MainPageMgr>.instance.IsPageInLevel("PageLucky", false);
		Context.MidasLock = !MonoSingleton<MainPageMgr>.instance.IsPageInLevel("PageMidas", false);
		Context.SocietyLock = !MonoSingleton<MainPageMgr>.instance.IsPageInLevel("PageCreateGuild", false);
		Context.LightBattleLock = !DataSingleton<ModuleMgr>.instance.IsOpenModuleByFightScene("43");
		Context.BlacksmithLock = !MonoSingleton<MainPageMgr>.instance.IsPageInLevel("PageBlacksmith", false);
		Context.PVPLock = false;
	}

	public void ChangeEmailRedPoint(int EmailNumber)
	{
		if (EmailNumber > 0)
		{
			Context.EmailRedPoint = true;
		}
		else
		{
			Context.EmailRedPoint = false;
		}
	}

	public void ShowNavigation(bool isShow)
	{
		Context.IsShowNavigation = isShow;
	}

	public void RequestOtherPlayerInfos()
	{
		MonoSingleton<HttpRequestControl>.instance.SendRequest("1013", null, true);
	}

	/// <summary>
	/// Gives each hero model entry to the NPC control at the same index, with empty uid and zero
	/// vip and level, so npcList needs at least as many entries as the table.
	/// </summary>
	private void SetNpcHeroInfo()
	{
		List<Dictionary<string, string>> heroInfoModel = DataSingleton<HeromodelMgr>.instance.GetHeroInfoModel();
		Debug.Log("获取英雄数量:" + heroInfoModel.Count);
		for (int i = 0; i < heroInfoModel.Count; i++)
		{
			LobbyAIData lobbyAIData = new LobbyAIData();
			lobbyAIData.uid = string.Empty;
			lobbyAIData.vip = 0;
			lobbyAIData.lv = 0;
			lobbyAIData.titleId = string.Empty;
			string modelName = string.Empty;
			modelName = heroInfoModel[i][HeroModelKey.model.ToString()];
			lobbyAIData.model = modelName;
			lobbyAIData.nickname = heroInfoModel[i][HeroModelKey.name.ToString()];
			LobbyAIControl lobbyAIControl = lobbyWorldControl.npcList[i];
			lobbyAIControl.InitHero(lobbyAIData);
		}
	}

	private IEnumerator GetLobbyPlayersInfo_Ienum(List<object> datas)
	{
		// Finds the local player by uid; if the uid occurs more than once, only the last index is
		// removed.
		int UserIndex = -1;
		for (int i = 0; i < datas.Count; i++)
		{
			Dictionary<string, object> playerData = datas[i] as Dictionary<string, object>;
			if (playerData["uid"].ToString() == DataSingleton<UserMgr>.instance.GetValue(UserKey.uid))
			{
				UserIndex = i;
			}
		}
		if (UserIndex != -1)
		{
			// Removes from the list passed in, which is datas1013 itself when started from
			// DelayEndLoading.
			datas.RemoveAt(UserIndex);
		}
		int ctn = 0;
		for (int i = 0; i < datas.Count; i++)
		{
			// Caps the avatars at 50: ctn counts players placed and the loop stops once it passes
			// 49.
			if (ctn > 49)
			{
				break;
			}
			Dictionary<string, object> playerData = datas[i] as Dictionary<string, object>;
			string head = playerData["head"].ToString();
			string uid = playerData["uid"].ToString();
			string recharge = playerData["recharge"].ToString();
			string nickname = playerData["nickname"].ToString();
			string cid = playerData["cid"].ToString();
			string exp = playerData["exp"].ToString();
			string guildName = playerData["guildName"].ToString();
			string titleId = playerData["titleId"].ToString();
			LobbyAIData lobbyAiData = new LobbyAIData();
			lobbyAiData.uid = uid;
			lobbyAiData.vip = DataSingleton<VipMgr>.instance.GetVipLevelByRecharge(int.Parse(recharge));
			lobbyAiData.lv = DataSingleton<ExpMgr>.instance.GetLevelByExp(int.Parse(exp), ExpKey.userExp);
			lobbyAiData.titleId = titleId;
			string modelName = string.Empty;
			// A head containing '&' names a skin by its second part, and three parts select the
			// awakened model; otherwise the model comes from the cid's skin.
			if (head.Contains("&"))
			{
				if (head.Split('&').Length == 3)
				{
					modelName = DataSingleton<HeroSkinMgr>.instance._GetValueByPropertyName(head.Split('&')[1], HeroSkinKey.awakeModel);
				}
				else
				{
					modelName = DataSingleton<HeroSkinMgr>.instance._GetValueByPropertyName(head.Split('&')[1], HeroSkinKey.model);
				}
			}
			else
			{
				modelName = DataSingleton<HeroSkinMgr>.instance.GetHeroSkinModel(cid, false, false);
			}
			lobbyAiData.model = modelName;
			lobbyAiData.guildName = guildName;
			lobbyAiData.nickname = nickname;
			// Player i goes to otherHeroList[i], so the list needs an entry for every player
			// placed.
			LobbyAIControl lobbyAIControl = lobbyWorldControl.otherHeroList[i];
			lobbyAIControl.InitHero(lobbyAiData);
			ctn++;
			// One avatar per frame spreads model creation over several frames.
			yield return null;
		}
		// Trims controls past the player count: 8 players and 20 controls remove indexes 19 down
		// to 8. The trim uses datas.Count, not the 50 cap.
		int startCtn = datas.Count - 1;
		for (int i = lobbyWorldControl.otherHeroList.Count - 1; i > startCtn; i--)
		{
			UnityEngine.Object.Destroy(lobbyWorldControl.otherHeroList[i].gameObject);
			lobbyWorldControl.otherHeroList.RemoveAt(i);
		}
	}

	/// <summary>
	/// Gives an avatar a pooled or new info label, stores it on the control and binds it to the
	/// avatar's pivot.
	/// </summary>
	public void InitInfo(LobbyAIData lobbyAiData, LobbyAIControl lobbyAiControl)
	{
		GameObject infoObj = CreateLobbyHeroInfoObj();
		LobbyHeroInfo heroInfo = infoObj.GetComponent<LobbyHeroInfo>();
		heroInfo.Init(lobbyAiData);
		lobbyAiControl.infoObj = infoObj;
		SetLobbyHeroInfo(heroInfo, lobbyAiControl.guiPivot.transform, worldCamera, MonoSingleton<MainPageMgr>.instance.guiCamera);
	}

	public void ResetCastellanInfos()
	{
		// Switches off every castellan label; InitCastellanStatuesInfo turns individual ones back
		// on.
		for (int i = 0; i < castellanHeroGui.childCount; i++)
		{
			castellanHeroGui.GetChild(i).gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Castellan labels are fixed children of castellanHeroGui; index picks one, which must exist,
	/// and it is switched on and bound to the statue's pivot.
	/// </summary>
	public void InitCastellanStatuesInfo(int index, LobbyAIData lobbyAiData, CastellanStatueModel castellanStatue)
	{
		GameObject infoObj = castellanHeroGui.GetChild(index).gameObject;
		infoObj.SetActive(true);
		LobbyHeroInfo heroInfo = infoObj.GetComponent<LobbyHeroInfo>();
		heroInfo.Init(lobbyAiData);
		castellanStatue.infoObj = infoObj;
		SetLobbyHeroInfo(heroInfo, castellanStatue.guiPivot.transform, worldCamera, MonoSingleton<MainPageMgr>.instance.guiCamera);
	}

	private GameObject CreateMyLobbyHeroInfoObj()
	{
		// Parks the new label at local y 5000 under infoGui.
		GameObject infoObj = UnityEngine.Object.Instantiate(lobbyHeroInfoPrefab) as GameObject;
		infoObj.transform.parent = infoGui;
		infoObj.transform.localScale = Vector3.one;
		infoObj.transform.localPosition = new Vector3(0f, 5000f, 0f);
		return infoObj;
	}

	private GameObject CreateLobbyHeroInfoObj()
	{
		// Reuses the object PoorInfo returns when there is one, otherwise instantiates the prefab;
		// either way it is reparented and parked like CreateMyLobbyHeroInfoObj.
		GameObject pooled = lobbyWorldControl.PoorInfo();
		GameObject infoObj = (pooled ? pooled : (UnityEngine.Object.Instantiate(lobbyHeroInfoPrefab) as GameObject));
		infoObj.transform.parent = infoGui;
		infoObj.transform.localScale = Vector3.one;
		infoObj.transform.localPosition = new Vector3(0f, 5000f, 0f);
		return infoObj;
	}

	private void SetLobbyHeroInfo(LobbyHeroInfo lobbyHeroInfo, Transform target, Camera gameCamera, Camera uiCamera)
	{
		// The label must carry MainGUIFollow; it receives the world pivot and both cameras.
		MainGUIFollow follow = lobbyHeroInfo.gameObject.GetComponent<MainGUIFollow>();
		follow.target = target;
		follow.gameCamera = gameCamera;
		follow.uiCamera = uiCamera;
	}

	private void ShowHeroInfos(bool isShow)
	{
		infoGui.gameObject.SetActive(isShow);
		castellanHeroGui.gameObject.SetActive(isShow);
	}

	protected override void OnOpenHigherPage(TweenPage higherPage)
	{
		base.OnOpenHigherPage(higherPage);
		// The world is hidden only under pages flagged IsNoNeedMask, while info labels are hidden
		// for every higher page.
		if (higherPage.IsNoNeedMask)
		{
			ShowLobbyWorld(false);
		}
		ShowHeroInfos(false);
	}

	public void OpenOrHideDetail(bool isDetail, bool isOpen, bool isOpenBg = true)
	{
		Context.IsShowDetail = isDetail;
		// The red point flag is refreshed even when detail is off.
		Context.ShowRedPoint = MonoSingleton<RedPointHandle>.instance.IsShowHideButtonRedPoint();
		if (!isDetail)
		{
			return;
		}
		Context.IsOpenBg = isOpenBg;
		// The summoner page's toggle is called only when Context.IsOpen differs from isOpen, so
		// repeated calls do not flip it back.
		if (isOpen)
		{
			if (!Context.IsOpen)
			{
				MonoSingleton<MainPageMgr>.instance.Context.pageSummonerInformation.OnClickOpenOrHide();
			}
		}
		else if (Context.IsOpen)
		{
			MonoSingleton<MainPageMgr>.instance.Context.pageSummonerInformation.OnClickOpenOrHide();
		}
	}
}
