/*
 * Drives the in-battle HUD. Awake creates a UIFightContext, binds it to the NGUI view and
 * registers Messenger handlers, and OnRelease removes them; from then on, every change to what the
 * view shows is written into that context. Start picks a layout for the current GameType, restores
 * the auto-fight and gather choices from PlayerPrefs, and binds the summon-skill and assist-hero
 * slots. Update animates the low-HP red overlay, fires timed enemy team and summon skills in some
 * modes, and counts the streak panel down. Other battle code calls the public methods to refresh
 * avatars, skill buttons, countdowns and round markers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using EZData;

public class UI_Fight : MonoSingleton<UI_Fight>
{
	/// <summary>
	/// Selects which side RefreshHead rebuilds; all rebuilds the player collection first and then
	/// the enemy one.
	/// </summary>
	public enum RefreshHeadType
	{
		player = 0,
		enemy = 1,
		all = 2
	}

	public GameObject LeftTeamSkillGO;

	public GameObject RightTeamSkillGo;

	public NguiRootContext View;

	public SkillBtn skillBtn1;

	public SkillBtn skillBtn2;

	public SkillBtn skillBtn3;

	public SkillBtn wakeSkillBtn1;

	public SkillBtn wakeSkillBtn2;

	public SkillBtn wakeSkillBtn3;

	public SkillBtn ChangeModelBtn1;

	public SkillBtn ChangeModelBtn2;

	public SkillBtn ChangeModelBtn3;

	public GameObject BlueLine1;

	public GameObject YellowLine1;

	public GameObject BlueProgress1;

	public GameObject YellowProgress1;

	public GameObject BlueLine2;

	public GameObject YellowLine2;

	public GameObject BlueProgress2;

	public GameObject YellowProgress2;

	public GameObject BlueLine3;

	public GameObject YellowLine3;

	public GameObject BlueProgress3;

	public GameObject YellowProgress3;

	/// <summary>
	/// Indicators for half-auto and auto fighting, switched by ControllerFightEffect; Start hides
	/// both in modes without the auto-fight control.
	/// </summary>
	public GameObject IsHalfGo;

	public GameObject AutoGO;

	public GameObject EGather;

	public GameObject AddRateEffect;

	/// <summary>
	/// Played once no player summon is left unused, either from ChangeSummonSkillUI or from
	/// NReleaseSummonSkill.
	/// </summary>
	public UIPlayTween RightSummonPT;

	/// <summary>
	/// Starts at 1 and is replaced in Awake only when the user record holds a non-empty exp value,
	/// which ExpMgr converts to a level.
	/// </summary>
	[HideInInspector]
	public int SummonerLevel = 1;

	public UIGrid Grid;

	public HUDRoot hudRoot;

	/// <summary>
	/// RunGo1 to RunGo3 follow skill reading and RunGo4 to RunGo6 follow the awakening-skill state
	/// of own slots 1 to 3, both set in UpdateAvatarInfo.
	/// </summary>
	public GameObject RunGo1;

	public GameObject RunGo2;

	public GameObject RunGo3;

	public GameObject RunGo4;

	public GameObject RunGo5;

	public GameObject RunGo6;

	public UIPlayTween LeftTeamIcon;

	public UIPlayTween RightTeamIcon;

	[HideInInspector]
	public List<GameObject> TSGoList;

	[HideInInspector]
	public List<GameObject> EfeffectGoList;

	public GameObject SuperHeroLeftIcon;

	public GameObject SuperHeroRightIcon;

	public GameObject SuperHeroText;

	public GameObject SuperHeroEffect;

	public GameObject SuperHeroParent;

	public GameObject NoTeamSkill;

	public GameObject GodPvpTop;

	public GameObject Top;

	public GameObject RemainTime;

	public UIPlayTween LXPlay;

	/// <summary>
	/// InitAvatarInfo caches this list from Grid.GetChildList. RefreshAvatarGrid, HideAvatarGrid
	/// and RefreshAvatarGridAlpha index it from 0 to 2, so they need InitAvatarInfo to have run on
	/// a grid with at least three children.
	/// </summary>
	private List<Transform> gridList = new List<Transform>();

	private UIPanel panel;

	private int autoFightState;

	private ControlAutoFight controlAutoFight;

	/// <summary>
	/// Seconds the streak panel stays up in Teach_Guild after TeachGuildUserLSData shows it. Awake
	/// reads it from the TeachGuildLSTime constant, and Update compares LsTempTime against it.
	/// </summary>
	private float LsHoldTime;

	/// <summary>
	/// Death count shown in Teach_Guild; other code sets it, and TeachGuildUserLSData only copies
	/// it into Context.PlayerDieNumber.
	/// </summary>
	[HideInInspector]
	public int TGPlayerDieNumber;

	/// <summary>
	/// One flag per kill-streak tier, true while that tier is still unannounced. Awake adds eight
	/// entries only in Teach_Guild and LightFight, matching the eight thresholds 1, 5, 10, 13, 16,
	/// 19, 22 and 25 used by TeachGuildUserLSData.
	/// </summary>
	private List<bool> RecordLSNumbers = new List<bool>();

	/// <summary>
	/// Last MaxLSNumber seen in Teach_Guild, so a tier is only considered when the best streak has
	/// changed since the previous call.
	/// </summary>
	private int OldMaxLS;

	/// <summary>
	/// Direction of the red-overlay pulse in Update: true while alpha rises toward 0.36, false
	/// while it falls back toward the LastRedValue floor.
	/// </summary>
	private bool ChangeRed = true;

	/// <summary>
	/// Pulse phase of the red overlay in seconds; the overlay alpha is this value times 0.36, and
	/// the value is capped at 1 at the top of the pulse.
	/// </summary>
	private float TempTimeRed;

	/// <summary>
	/// Seconds since the last enemy team skill fired from Update; a release is tried on each frame
	/// once it reaches 4.
	/// </summary>
	private float TeamTempTime;

	/// <summary>
	/// curAhpla and isAhplaAdd ping-pong the alpha that Update copies to Context.TipAhpla while
	/// Context.HerosAllDieBg is set, moving one unit per second of game time.
	/// </summary>
	private float curAhpla = 1f;

	private bool isAhplaAdd;

	/// <summary>
	/// Seconds since Update last released an enemy summon. A release is tried once it exceeds 3,
	/// and the value is only reset when a summon actually fires.
	/// </summary>
	private float SummonSkillTempTime;

	/// <summary>
	/// Elapsed time of the current streak-panel display; it is reset to 0 whenever
	/// TeachGuildUserLSData shows the panel or Update hides it.
	/// </summary>
	private float LsTempTime;

	/// <summary>
	/// Only ShowRedPlane writes this value, raising it to the highest HP ratio among flagged
	/// heroes; its band then picks LastRedValue.
	/// </summary>
	private float LastHp = 1f;

	/// <summary>
	/// Floor of the red pulse as a fraction of 1: alpha falls to LastRedValue * 0.36 before rising
	/// again. It starts at 0.
	/// </summary>
	private float LastRedValue;

	private float skillProgressVec;

	/// <summary>
	/// Pool of enemy summon slots (PlayerIndex values) not yet released. Start fills it from unused
	/// MonsterSummonSkillData, and Update picks from it at random and removes each slot it summons.
	/// </summary>
	private List<int> MonsterSkillIndexes = new List<int>();

	/// <summary>
	/// Teach step ids already attached to a button, so AddTeachFightButton binds and opens each
	/// step at most once per battle.
	/// </summary>
	private List<string> addTeachFightButtonList = new List<string>();

	public float ReachMaxPowerTime = 5f;

	public UISprite HeadIcon1;

	public UISprite HeadBox1;

	public UISprite Headbag1;

	public UISprite HeadIcon2;

	public UISprite HeadBox2;

	public UISprite Headbag2;

	public UISprite HeadIcon3;

	public UISprite HeadBox3;

	public UISprite Headbag3;

	/// <summary>
	/// Seconds left in the running PvP countdown. CountPvpRemainTime and CountGodPvpRemainTime
	/// share it, and each reloads it when it starts.
	/// </summary>
	private int pvpRemainTime;

	private static Dictionary<string, int> yw;

	/// <summary>
	/// Created at the start of Awake, before anything else reads it; every binding the view shows
	/// is read from this object.
	/// </summary>
	public UIFightContext Context
	{
		get;
		private set;
	}

	public UIPanel Panel
	{
		get
		{
			return panel;
		}
	}

	/// <summary>
	/// Turns the all-heroes-dead background on or off; while it is on, Update pulses
	/// Context.TipAhpla between about 0 and 1.
	/// </summary>
	public void LightFightShow(bool IsShowBlackBg)
	{
		Context.HerosAllDieBg = IsShowBlackBg;
	}

	private void Awake()
	{
		// The context must exist before SetContext and before any handler registered below runs,
		// since every handler writes into it.
		Context = new UIFightContext(this);
		View.SetContext(Context);
		panel = base.GetComponent<UIPanel>();
		controlAutoFight = UnityEngine.Object.FindObjectOfType<ControlAutoFight>();
		Context.VipLevelTip = DataSingleton<LocalizationMgr>.instance.GetValue("AddSpeedVipLevelTip");
		Context.TipAhpla = 1f;
		if (SuperHeroEffect)
		{
			SuperHeroEffect.SetActive(false);
		}
		// Every listener added in this method is removed in OnRelease; when you add one, add its
		// removal there too.
		Messenger.AddListener("ChangeAutoFightState", SetAutoFightState);
		Messenger<bool>.AddListener("GatherPlayers", GatherPlayers);
		Messenger<PvpCallBackData>.AddListener("PvpOver", PvpOver);
		Messenger<AI, bool>.AddListener("AwakeUpEffect", AwakeUpEffect);
		Messenger<RefreshHeadType>.AddListener("RefreshTeamHead", RefreshHead);
		Messenger<bool>.AddListener("TeamSkillIconMove", TeamSkillIconMove);
		Messenger<int, bool>.AddListener("WRTeamSkillAndChangeIcon", WRTeamSkillAndChangeIcon);
		Messenger<bool>.AddListener("ChangeAddRate", ChangeAddRate);
		Messenger<bool, int>.AddListener("ChangeSummonSkillUI", ChangeSummonSkillUI);
		Messenger.AddListener("BindSummonSkillUIData", BindSummonSkillUIData);
		Messenger<int>.AddListener("SuperHeroUIEffect", SuperHeroUIEffect);
		Messenger<int>.AddListener("UpdateAssistHeroIconData", UpdateAssistHeroIconData);
		Messenger.AddListener("InitAvatarPvp", InitAvatarPvp);
		// When the user record has no exp, exp stays 0 and SummonerLevel keeps its default;
		// int.Parse throws on a non-numeric value.
		int exp = 0;
		if (!string.IsNullOrEmpty(DataSingleton<UserMgr>.instance.GetValue(UserKey.exp.ToString())))
		{
			exp = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.exp.ToString()));
			SummonerLevel = DataSingleton<ExpMgr>.instance.GetUserLevel(exp);
		}
		// Teach modes hide the speed-up button and its effect and turn NoTeamSkill off; all other
		// modes show both.
		if (MonoSingleton<GameControl>.instance.gameType == GameType.Teach || MonoSingleton<GameControl>.instance.gameType == GameType.Teach_Guild)
		{
			Context.IsShowAddRate = false;
			if (NoTeamSkill)
			{
				NoTeamSkill.SetActive(false);
			}
			if (AddRateEffect)
			{
				AddRateEffect.SetActive(false);
			}
		}
		else
		{
			if (NoTeamSkill)
			{
				NoTeamSkill.SetActive(true);
			}
			Context.IsShowAddRate = true;
		}
		// The speed-up choice is stored per account under "AddRate" plus the account. A missing
		// key or "0" means time scale 1; any other value means 1.5, and the effect object appears
		// only when the button itself is shown.
		if (!PlayerPrefs.HasKey("AddRate" + DataSingleton<UserMgr>.instance.account))
		{
			MonoSingleton<TimeManager>.instance.SetTimeScale(this, 1f);
			if (AddRateEffect)
			{
				AddRateEffect.SetActive(false);
			}
			Context.AddRate = "button_speed";
		}
		else if (PlayerPrefs.GetString("AddRate" + DataSingleton<UserMgr>.instance.account) == "0")
		{
			MonoSingleton<TimeManager>.instance.SetTimeScale(this, 1f);
			if (AddRateEffect)
			{
				AddRateEffect.SetActive(false);
			}
			Context.AddRate = "button_speed";
		}
		else
		{
			MonoSingleton<TimeManager>.instance.SetTimeScale(this, 1.5f);
			if (AddRateEffect && Context.IsShowAddRate)
			{
				AddRateEffect.SetActive(true);
			}
			Context.AddRate = "button_speed_open";
		}
		Context.LXIcon = "AAACCC";
		// These modes always run at time scale 1. Only the scale is overridden here, so
		// Context.AddRate and AddRateEffect keep whatever the preference branch above set.
		if (MonoSingleton<GameControl>.instance.gameType == GameType.PVP || MonoSingleton<GameControl>.instance.gameType == GameType.LightFight || MonoSingleton<GameControl>.instance.gameType == GameType.GuildProtoss || MonoSingleton<GameControl>.instance.gameType == GameType.Teach_Guild || MonoSingleton<GameControl>.instance.gameType == GameType.Lord_Pvp || MonoSingleton<GameControl>.instance.gameType == GameType.Friend_Pvp || MonoSingleton<GameControl>.instance.gameType == GameType.New_Pvp || MonoSingleton<GameControl>.instance.gameType == GameType.WorldBossUserRob || MonoSingleton<GameControl>.instance.gameType == GameType.WorldBoss || (MonoSingleton<GameControl>.instance.gameType == GameType.Activity1 && MonoSingleton<GameControl>.instance.missionId == "80201"))
		{
			MonoSingleton<TimeManager>.instance.SetTimeScale(this, 1f);
		}
		hudRoot = GetComponentInChildren<HUDRoot>();
		Tools.AwakeBingTeamSkillIcon();
		// The two guild modes start every kill and streak counter at "0" and add the eight tier
		// flags that TeachGuildUserLSData reads; other modes leave RecordLSNumbers empty.
		if (MonoSingleton<GameControl>.instance.gameType == GameType.Teach_Guild || MonoSingleton<GameControl>.instance.gameType == GameType.LightFight)
		{
			Context.ShowTeachGuild = true;
			Context.ChengzhuKill = "0";
			Context.LianmengKill = "0";
			Context.GuildTime = "0";
			Context.Maxkill = "0";
			Context.CKill = "0";
			Context.CurrentKill = "0";
			Context.ShowLianSha = false;
			Context.IsShowGather = false;
			EGather.SetActive(false);
			Context.isShowSceneName = false;
			Context.PlayerDieNumber = "0";
			for (int i = 0; i < 8; i++)
			{
				RecordLSNumbers.Add(true);
			}
		}
		LsHoldTime = DataSingleton<ConstantMgr>.instance.GetValue("TeachGuildLSTime");
		Messenger<bool, bool>.AddListener("TeachGuildUserLSData", TeachGuildUserLSData);
		// Strike position 1 unlocks once the mission whose id is the strikePos1OpenLv constant has
		// been won; position 2 unlocks once the user level reaches strikePos2OpenLv.
		int strikePos1Mission = (int)DataSingleton<ConstantMgr>.instance.GetValue("strikePos1OpenLv");
		UserMissionInfo missionInfo = DataSingleton<UserMgr>.instance.GetMissionInfo(strikePos1Mission + string.Empty);
		Context.Lock1 = !missionInfo.hasWin;
		int strikePos2Level = (int)DataSingleton<ConstantMgr>.instance.GetValue("strikePos2OpenLv");
		Context.Lock2 = int.Parse(DataSingleton<UserMgr>.instance.GetLevel().ToString()) < strikePos2Level;
	}

	/// <summary>
	/// Syncs the gather button with the GatherState preference. "1" turns the effect on and the
	/// icon to open, but only when the gather button is shown; any other value, or a missing key,
	/// turns both off. With "1" and the button hidden, neither the effect nor the icon changes.
	/// </summary>
	private void SetTogetherState()
	{
		if (PlayerPrefs.HasKey("GatherState"))
		{
			if (PlayerPrefs.GetString("GatherState") == "1")
			{
				if (EGather && Context.IsShowGather)
				{
					EGather.SetActive(true);
					Context.GatherIcon = "button_together_open";
				}
			}
			else if (EGather)
			{
				EGather.SetActive(false);
				Context.GatherIcon = "button_together";
			}
		}
		else if (EGather)
		{
			EGather.SetActive(false);
			Context.GatherIcon = "button_together";
		}
	}

	/// <summary>
	/// Marks the summon at list position Index on the chosen side as used, and swaps its slot icon
	/// to the "b" variant with the effect cleared. Index is a position in PlayerSummonSkillData or
	/// MonsterSummonSkillData, while the UI slot comes from the entry's PlayerIndex. An entry that
	/// is already used, or an Index out of range, changes nothing.
	/// </summary>
	private void ChangeSummonSkillUI(bool IsPlayer, int Index)
	{
		if (IsPlayer)
		{
			for (int i = 0; i < MonoSingleton<InitPlayer>.instance.PlayerSummonSkillData.Count; i++)
			{
				SummonSkillData summonSkillData = MonoSingleton<InitPlayer>.instance.PlayerSummonSkillData[i];
				if (!summonSkillData.NoSummon || i != Index)
				{
					continue;
				}
				summonSkillData.NoSummon = false;
				// A PlayerIndex outside 1 to 3 still marks the entry used but updates no slot.
				switch (summonSkillData.PlayerIndex)
				{
				case 1:
					Context.PlayerSUI1.SkillIcon = "icon_hero0" + summonSkillData.heroCareer + "b";
					Context.PlayerSUI1.ShowEffect = string.Empty;
					break;
				case 2:
					Context.PlayerSUI2.SkillIcon = "icon_hero0" + summonSkillData.heroCareer + "b";
					Context.PlayerSUI2.ShowEffect = string.Empty;
					break;
				case 3:
					Context.PlayerSUI3.SkillIcon = "icon_hero0" + summonSkillData.heroCareer + "b";
					Context.PlayerSUI3.ShowEffect = string.Empty;
					break;
				}
			}
		}
		else
		{
			for (int j = 0; j < MonoSingleton<InitPlayer>.instance.MonsterSummonSkillData.Count; j++)
			{
				SummonSkillData summonSkillData = MonoSingleton<InitPlayer>.instance.MonsterSummonSkillData[j];
				if (!summonSkillData.NoSummon || Index != j)
				{
					continue;
				}
				summonSkillData.NoSummon = false;
				switch (summonSkillData.PlayerIndex)
				{
				case 1:
					Context.MonsterSUI1.SkillIcon = "icon_hero0" + summonSkillData.heroCareer + "b";
					Context.MonsterSUI1.ShowEffect = string.Empty;
					break;
				case 2:
					Context.MonsterSUI2.SkillIcon = "icon_hero0" + summonSkillData.heroCareer + "b";
					Context.MonsterSUI2.ShowEffect = string.Empty;
					break;
				case 3:
					Context.MonsterSUI3.SkillIcon = "icon_hero0" + summonSkillData.heroCareer + "b";
					Context.MonsterSUI3.ShowEffect = string.Empty;
					break;
				}
			}
		}
		int unusedCount = 0;
		// unusedCount is only a flag: the loop stops at the first unused player summon. The right-side
		// tween plays only after every player summon is used.
		for (int k = 0; k < MonoSingleton<InitPlayer>.instance.PlayerSummonSkillData.Count; k++)
		{
			SummonSkillData summonSkillData = MonoSingleton<InitPlayer>.instance.PlayerSummonSkillData[k];
			if (summonSkillData.NoSummon)
			{
				unusedCount++;
				break;
			}
		}
		if (unusedCount == 0 && RightSummonPT != null)
		{
			RightSummonPT.Play(true);
		}
	}

	/// <summary>
	/// Rebuilds the summon-skill slots from scratch: all six are hidden and cleared, then each
	/// side's unused summons are packed into the leftmost slots. Enemy slots are filled only in the
	/// PvP-like modes listed further down; elsewhere they stay hidden.
	/// </summary>
	private void BindSummonSkillUIData()
	{
		Debuger.Log("BindSummonSkillUIData");
		Context.PlayerSUI1.IsShow = false;
		Context.PlayerSUI2.IsShow = false;
		Context.PlayerSUI3.IsShow = false;
		Context.PlayerSUI1.ShowEffect = string.Empty;
		Context.PlayerSUI2.ShowEffect = string.Empty;
		Context.PlayerSUI3.ShowEffect = string.Empty;
		Context.MonsterSUI1.IsShow = false;
		Context.MonsterSUI2.IsShow = false;
		Context.MonsterSUI3.IsShow = false;
		Context.MonsterSUI1.ShowEffect = string.Empty;
		Context.MonsterSUI2.ShowEffect = string.Empty;
		Context.MonsterSUI3.ShowEffect = string.Empty;
		string playerCareer1 = string.Empty;
		string playerCareer2 = string.Empty;
		string playerCareer3 = string.Empty;
		// Collects the career of each unused player summon by its PlayerIndex, so playerCount is
		// how many of positions 1 to 3 are still available. PlayerIndex values are expected to be
		// distinct; otherwise an empty career string could reach int.Parse below, which throws.
		int playerCount = 0;
		for (int i = 0; i < MonoSingleton<InitPlayer>.instance.PlayerSummonSkillData.Count; i++)
		{
			SummonSkillData summonSkillData = MonoSingleton<InitPlayer>.instance.PlayerSummonSkillData[i];
			if (!summonSkillData.NoSummon)
			{
				continue;
			}
			switch (summonSkillData.PlayerIndex)
			{
			case 1:
				playerCareer1 = summonSkillData.heroCareer.ToString();
				playerCount++;
				break;
			case 2:
				playerCareer2 = summonSkillData.heroCareer.ToString();
				playerCount++;
				break;
			case 3:
				playerCareer3 = summonSkillData.heroCareer.ToString();
				playerCount++;
				break;
			}
		}
		// Slots are packed to the left: SUI1 takes the first available position and SUI2 the next,
		// while SkillIndex keeps the original position. With positions 1 and 3 free, playerCareer2
		// is empty, so SUI1 gets position 1 with SkillIndex 1 and SUI2 gets position 3 with
		// SkillIndex 3. A count of 0, or above 3, leaves every slot hidden.
		switch (playerCount)
		{
		case 3:
			Context.PlayerSUI1.IsShow = true;
			Context.PlayerSUI1.IsPlayer = true;
			Context.PlayerSUI1.HeroCareer = int.Parse(playerCareer1);
			Context.PlayerSUI1.SkillIndex = 1;
			Context.PlayerSUI1.SkillIcon = "icon_hero0" + playerCareer1 + "a";
			Context.PlayerSUI1.ShowEffect = "1";
			Context.PlayerSUI2.IsShow = true;
			Context.PlayerSUI2.IsPlayer = true;
			Context.PlayerSUI2.HeroCareer = int.Parse(playerCareer2);
			Context.PlayerSUI2.SkillIndex = 2;
			Context.PlayerSUI2.SkillIcon = "icon_hero0" + playerCareer2 + "a";
			Context.PlayerSUI2.ShowEffect = "1";
			Context.PlayerSUI3.IsShow = true;
			Context.PlayerSUI3.IsPlayer = true;
			Context.PlayerSUI3.HeroCareer = int.Parse(playerCareer3);
			Context.PlayerSUI3.SkillIndex = 3;
			Context.PlayerSUI3.SkillIcon = "icon_hero0" + playerCareer3 + "a";
			Context.PlayerSUI3.ShowEffect = "1";
			break;
		case 2:
			if (string.IsNullOrEmpty(playerCareer1))
			{
				Context.PlayerSUI1.IsShow = true;
				Context.PlayerSUI1.IsPlayer = true;
				Context.PlayerSUI1.HeroCareer = int.Parse(playerCareer2);
				Context.PlayerSUI1.SkillIndex = 2;
				Context.PlayerSUI1.SkillIcon = "icon_hero0" + playerCareer2 + "a";
				Context.PlayerSUI1.ShowEffect = "1";
				Context.PlayerSUI2.IsShow = true;
				Context.PlayerSUI2.IsPlayer = true;
				Context.PlayerSUI2.HeroCareer = int.Parse(playerCareer3);
				Context.PlayerSUI2.SkillIndex = 3;
				Context.PlayerSUI2.SkillIcon = "icon_hero0" + playerCareer3 + "a";
				Context.PlayerSUI2.ShowEffect = "1";
			}
			if (string.IsNullOrEmpty(playerCareer2))
			{
				Context.PlayerSUI1.IsShow = true;
				Context.PlayerSUI1.IsPlayer = true;
				Context.PlayerSUI1.HeroCareer = int.Parse(playerCareer1);
				Context.PlayerSUI1.SkillIndex = 1;
				Context.PlayerSUI1.SkillIcon = "icon_hero0" + playerCareer1 + "a";
				Context.PlayerSUI1.ShowEffect = "1";
				Context.PlayerSUI2.IsShow = true;
				Context.PlayerSUI2.IsPlayer = true;
				Context.PlayerSUI2.HeroCareer = int.Parse(playerCareer3);
				Context.PlayerSUI2.SkillIndex = 3;
				Context.PlayerSUI2.SkillIcon = "icon_hero0" + playerCareer3 + "a";
				Context.PlayerSUI2.ShowEffect = "1";
			}
			if (string.IsNullOrEmpty(playerCareer3))
			{
				Context.PlayerSUI1.IsShow = true;
				Context.PlayerSUI1.IsPlayer = true;
				Context.PlayerSUI1.HeroCareer = int.Parse(playerCareer1);
				Context.PlayerSUI1.SkillIndex = 1;
				Context.PlayerSUI1.SkillIcon = "icon_hero0" + playerCareer1 + "a";
				Context.PlayerSUI1.ShowEffect = "1";
				Context.PlayerSUI2.IsShow = true;
				Context.PlayerSUI2.IsPlayer = true;
				Context.PlayerSUI2.HeroCareer = int.Parse(playerCareer2);
				Context.PlayerSUI2.SkillIndex = 2;
				Context.PlayerSUI2.SkillIcon = "icon_hero0" + playerCareer2 + "a";
				Context.PlayerSUI2.ShowEffect = "1";
			}
			break;
		// With one position left, only SUI1 is used, whichever position that is.
		case 1:
			if (!string.IsNullOrEmpty(playerCareer1))
			{
				Context.PlayerSUI1.IsShow = true;
				Context.PlayerSUI1.IsPlayer = true;
				Context.PlayerSUI1.HeroCareer = int.Parse(playerCareer1);
				Context.PlayerSUI1.SkillIndex = 1;
				Context.PlayerSUI1.SkillIcon = "icon_hero0" + playerCareer1 + "a";
				Context.PlayerSUI1.ShowEffect = "1";
			}
			if (!string.IsNullOrEmpty(playerCareer2))
			{
				Context.PlayerSUI1.IsShow = true;
				Context.PlayerSUI1.IsPlayer = true;
				Context.PlayerSUI1.HeroCareer = int.Parse(playerCareer2);
				Context.PlayerSUI1.SkillIndex = 2;
				Context.PlayerSUI1.SkillIcon = "icon_hero0" + playerCareer2 + "a";
				Context.PlayerSUI1.ShowEffect = "1";
			}
			if (!string.IsNullOrEmpty(playerCareer3))
			{
				Context.PlayerSUI1.IsShow = true;
				Context.PlayerSUI1.IsPlayer = true;
				Context.PlayerSUI1.HeroCareer = int.Parse(playerCareer3);
				Context.PlayerSUI1.SkillIndex = 3;
				Context.PlayerSUI1.SkillIcon = "icon_hero0" + playerCareer3 + "a";
				Context.PlayerSUI1.ShowEffect = "1";
			}
			break;
		}
		// Enemy summons are shown only in these six modes; the packing mirrors the player side,
		// with IsPlayer set to false.
		if (MonoSingleton<GameControl>.instance.gameType == GameType.PVP || MonoSingleton<GameControl>.instance.gameType == GameType.New_Pvp || MonoSingleton<GameControl>.instance.gameType == GameType.Lord_Pvp || MonoSingleton<GameControl>.instance.gameType == GameType.Friend_Pvp || MonoSingleton<GameControl>.instance.gameType == GameType.GuildProtoss || MonoSingleton<GameControl>.instance.gameType == GameType.WorldBossUserRob)
		{
			string monsterCareer1 = string.Empty;
			string monsterCareer2 = string.Empty;
			string monsterCareer3 = string.Empty;
			int monsterCount = 0;
			for (int j = 0; j < MonoSingleton<InitPlayer>.instance.MonsterSummonSkillData.Count; j++)
			{
				SummonSkillData summonSkillData = MonoSingleton<InitPlayer>.instance.MonsterSummonSkillData[j];
				if (!summonSkillData.NoSummon)
				{
					continue;
				}
				switch (summonSkillData.PlayerIndex)
				{
				case 1:
					monsterCareer1 = summonSkillData.heroCareer.ToString();
					monsterCount++;
					break;
				case 2:
					monsterCareer2 = summonSkillData.heroCareer.ToString();
					monsterCount++;
					break;
				case 3:
					monsterCareer3 = summonSkillData.heroCareer.ToString();
					monsterCount++;
					break;
				}
			}
			Debuger.Log("IndexMonsterPosition1 : " + monsterCareer1 + " IndexMonsterPosition2 : " + monsterCareer2 + "IndexMonsterPosition3 :" + monsterCareer3 + " MonsterNumber : " + monsterCount);
			switch (monsterCount)
			{
			case 3:
				Context.MonsterSUI1.IsShow = true;
				Context.MonsterSUI1.IsPlayer = false;
				Context.MonsterSUI1.HeroCareer = int.Parse(monsterCareer1);
				Context.MonsterSUI1.SkillIndex = 1;
				Context.MonsterSUI1.SkillIcon = "icon_hero0" + monsterCareer1 + "a";
				Context.MonsterSUI1.ShowEffect = "1";
				Context.MonsterSUI2.IsShow = true;
				Context.MonsterSUI2.IsPlayer = false;
				Context.MonsterSUI2.HeroCareer = int.Parse(monsterCareer2);
				Context.MonsterSUI2.SkillIndex = 2;
				Context.MonsterSUI2.SkillIcon = "icon_hero0" + int.Parse(monsterCareer2) + "a";
				Context.MonsterSUI2.ShowEffect = "1";
				Context.MonsterSUI3.IsShow = true;
				Context.MonsterSUI3.IsPlayer = false;
				Context.MonsterSUI3.HeroCareer = int.Parse(monsterCareer3);
				Context.MonsterSUI3.SkillIndex = 3;
				Context.MonsterSUI3.SkillIcon = "icon_hero0" + monsterCareer3 + "a";
				Context.MonsterSUI3.ShowEffect = "1";
				break;
			case 2:
				if (string.IsNullOrEmpty(monsterCareer1))
				{
					Context.MonsterSUI1.IsShow = true;
					Context.MonsterSUI1.IsPlayer = false;
					Context.MonsterSUI1.HeroCareer = int.Parse(monsterCareer2);
					Context.MonsterSUI1.SkillIndex = 2;
					Context.MonsterSUI1.SkillIcon = "icon_hero0" + monsterCareer2 + "a";
					Context.MonsterSUI1.ShowEffect = "1";
					Context.MonsterSUI2.IsShow = true;
					Context.MonsterSUI2.IsPlayer = false;
					Context.MonsterSUI2.HeroCareer = int.Parse(monsterCareer3);
					Context.MonsterSUI2.SkillIndex = 3;
					Context.MonsterSUI2.SkillIcon = "icon_hero0" + int.Parse(monsterCareer3) + "a";
					Context.MonsterSUI2.ShowEffect = "1";
				}
				if (string.IsNullOrEmpty(monsterCareer2))
				{
					Context.MonsterSUI1.IsShow = true;
					Context.MonsterSUI1.IsPlayer = false;
					Context.MonsterSUI1.HeroCareer = int.Parse(monsterCareer1);
					Context.MonsterSUI1.SkillIndex = 1;
					Context.MonsterSUI1.SkillIcon = "icon_hero0" + monsterCareer1 + "a";
					Context.MonsterSUI1.ShowEffect = "1";
					Context.MonsterSUI2.IsShow = true;
					Context.MonsterSUI2.IsPlayer = false;
					Context.MonsterSUI2.HeroCareer = int.Parse(monsterCareer3);
					Context.MonsterSUI2.SkillIndex = 3;
					Context.MonsterSUI2.SkillIcon = "icon_hero0" + int.Parse(monsterCareer3) + "a";
					Context.MonsterSUI2.ShowEffect = "1";
				}
				if (string.IsNullOrEmpty(monsterCareer3))
				{
					Context.MonsterSUI1.IsShow = true;
					Context.MonsterSUI1.IsPlayer = false;
					Context.MonsterSUI1.HeroCareer = int.Parse(monsterCareer1);
					Context.MonsterSUI1.SkillIndex = 1;
					Context.MonsterSUI1.SkillIcon = "icon_hero0" + monsterCareer1 + "a";
					Context.MonsterSUI1.ShowEffect = "1";
					Context.MonsterSUI2.IsShow = true;
					Context.MonsterSUI2.IsPlayer = false;
					Context.MonsterSUI2.HeroCareer = int.Parse(monsterCareer2);
					Context.MonsterSUI2.SkillIndex = 2;
					Context.MonsterSUI2.SkillIcon = "icon_hero0" + int.Parse(monsterCareer2) + "a";
					Context.MonsterSUI2.ShowEffect = "1";
				}
				break;
			case 1:
				if (!string.IsNullOrEmpty(monsterCareer1))
				{
					Context.MonsterSUI1.IsShow = true;
					Context.MonsterSUI1.IsPlayer = false;
					Context.MonsterSUI1.HeroCareer = int.Parse(monsterCareer1);
					Context.MonsterSUI1.SkillIndex = 1;
					Context.MonsterSUI1.SkillIcon = "icon_hero0" + monsterCareer1 + "a";
					Context.MonsterSUI1.ShowEffect = "1";
				}
				if (!string.IsNullOrEmpty(monsterCareer2))
				{
					Context.MonsterSUI1.IsShow = true;
					Context.MonsterSUI1.IsPlayer = false;
					Context.MonsterSUI1.HeroCareer = int.Parse(monsterCareer2);
					Context.MonsterSUI1.SkillIndex = 2;
					Context.MonsterSUI1.SkillIcon = "icon_hero0" + monsterCareer2 + "a";
					Context.MonsterSUI1.ShowEffect = "1";
				}
				if (!string.IsNullOrEmpty(monsterCareer3))
				{
					Context.MonsterSUI1.IsShow = true;
					Context.MonsterSUI1.IsPlayer = false;
					Context.MonsterSUI1.HeroCareer = int.Parse(monsterCareer3);
					Context.MonsterSUI1.SkillIndex = 3;
					Context.MonsterSUI1.SkillIcon = "icon_hero0" + monsterCareer3 + "a";
					Context.MonsterSUI1.ShowEffect = "1";
				}
				break;
			}
		}
	}

	/// <summary>
	/// Removes every Messenger listener that Awake registered, so events sent after this UI is
	/// released no longer reach it.
	/// </summary>
	protected override void OnRelease()
	{
		base.OnRelease();
		Messenger.RemoveListener("ChangeAutoFightState", SetAutoFightState);
		Messenger<bool>.RemoveListener("GatherPlayers", GatherPlayers);
		Messenger<PvpCallBackData>.RemoveListener("PvpOver", PvpOver);
		Messenger<AI, bool>.RemoveListener("AwakeUpEffect", AwakeUpEffect);
		Messenger<RefreshHeadType>.RemoveListener("RefreshTeamHead", RefreshHead);
		Messenger<bool>.RemoveListener("TeamSkillIconMove", TeamSkillIconMove);
		Messenger<int, bool>.RemoveListener("WRTeamSkillAndChangeIcon", WRTeamSkillAndChangeIcon);
		Messenger<int>.RemoveListener("SuperHeroUIEffect", SuperHeroUIEffect);
		Messenger<bool>.RemoveListener("ChangeAddRate", ChangeAddRate);
		Messenger<bool, bool>.RemoveListener("TeachGuildUserLSData", TeachGuildUserLSData);
		Messenger.RemoveListener("BindSummonSkillUIData", BindSummonSkillUIData);
		Messenger<bool, int>.RemoveListener("ChangeSummonSkillUI", ChangeSummonSkillUI);
		Messenger<int>.RemoveListener("UpdateAssistHeroIconData", UpdateAssistHeroIconData);
		Messenger.RemoveListener("InitAvatarPvp", InitAvatarPvp);
	}

	/// <summary>
	/// Refreshes the kill and streak counters from the current mode's statistics source and, when
	/// the best streak reaches a new tier, plays that tier's sound and icon tween. IsShowLS shows
	/// the panel and restarts the timer that Update counts down in Teach_Guild; in LightFight the
	/// panel instead follows IsLianShaChange directly. Other modes return right after the IsShowLS
	/// step.
	/// </summary>
	private void TeachGuildUserLSData(bool IsShowLS, bool IsLianShaChange)
	{
		if (IsShowLS)
		{
			Context.ShowLianSha = true;
			LsTempTime = 0f;
		}
		if (MonoSingleton<GameControl>.instance.gameType == GameType.Teach_Guild)
		{
			Context.ChengzhuKill = MonoSingleton<LevelManager>.instance.gukd.ChengZhuTKill.ToString();
			Context.LianmengKill = MonoSingleton<LevelManager>.instance.gukd.LianMengTKill.ToString();
			Context.Maxkill = MonoSingleton<LevelManager>.instance.gukd.totalKill.ToString();
			Context.CKill = MonoSingleton<LevelManager>.instance.gukd.MaxLSNumber.ToString();
			Context.CurrentKill = MonoSingleton<LevelManager>.instance.gukd.LSNumber.ToString();
			Context.PlayerDieNumber = TGPlayerDieNumber.ToString();
			// Only the first matching tier fires per change. A tier matches when the best streak
			// equals its threshold, or has passed it while the tier is still unannounced. If the
			// best streak jumps from 0 to 6, tier 1 is announced and flagged; on the next change,
			// say to 7, tier 2 matches because 7 > 5 and its flag is still set.
			if (OldMaxLS != MonoSingleton<LevelManager>.instance.gukd.MaxLSNumber)
			{
				if (MonoSingleton<LevelManager>.instance.gukd.MaxLSNumber == 1 || (RecordLSNumbers[0] && MonoSingleton<LevelManager>.instance.gukd.MaxLSNumber > 1))
				{
					Tools.LsDoSound("LX1");
					Context.LXIcon = "Kill1";
					if (LXPlay != null)
					{
						LXPlay.resetOnPlay = true;
						LXPlay.Play(true);
					}
					RecordLSNumbers[0] = false;
				}
				else if (MonoSingleton<LevelManager>.instance.gukd.MaxLSNumber == 5 || (RecordLSNumbers[1] && MonoSingleton<LevelManager>.instance.gukd.MaxLSNumber > 5))
				{
					Tools.LsDoSound("LX5");
					Context.LXIcon = "Kill2";
					if (LXPlay != null)
					{
						LXPlay.resetOnPlay = true;
						LXPlay.Play(true);
					}
					RecordLSNumbers[1] = false;
				}
				else if (MonoSingleton<LevelManager>.instance.gukd.MaxLSNumber == 10 || (RecordLSNumbers[2] && MonoSingleton<LevelManager>.instance.gukd.MaxLSNumber > 10))
				{
					Tools.LsDoSound("LX10");
					Context.LXIcon = "Kill3";
					if (LXPlay != null)
					{
						LXPlay.resetOnPlay = true;
						LXPlay.Play(true);
					}
					RecordLSNumbers[2] = false;
				}
				else if (MonoSingleton<LevelManager>.instance.gukd.MaxLSNumber == 13 || (RecordLSNumbers[3] && MonoSingleton<LevelManager>.instance.gukd.MaxLSNumber > 13))
				{
					Tools.LsDoSound("LX15");
					Context.LXIcon = "Kill4";
					if (LXPlay != null)
					{
						LXPlay.resetOnPlay = true;
						LXPlay.Play(true);
					}
					RecordLSNumbers[3] = false;
				}
				else if (MonoSingleton<LevelManager>.instance.gukd.MaxLSNumber == 16 || (RecordLSNumbers[4] && MonoSingleton<LevelManager>.instance.gukd.MaxLSNumber > 16))
				{
					// Tiers from 13 upward share the LX15 sound and the Kill4 icon; each still has
					// its own flag.
					Tools.LsDoSound("LX15");
					Context.LXIcon = "Kill4";
					if (LXPlay != null)
					{
						LXPlay.resetOnPlay = true;
						LXPlay.Play(true);
					}
					RecordLSNumbers[4] = false;
				}
				else if (MonoSingleton<LevelManager>.instance.gukd.MaxLSNumber == 19 || (RecordLSNumbers[5] && MonoSingleton<LevelManager>.instance.gukd.MaxLSNumber > 19))
				{
					Tools.LsDoSound("LX15");
					Context.LXIcon = "Kill4";
					if (LXPlay != null)
					{
						LXPlay.resetOnPlay = true;
						LXPlay.Play(true);
					}
					RecordLSNumbers[5] = false;
				}
				else if (MonoSingleton<LevelManager>.instance.gukd.MaxLSNumber == 22 || (RecordLSNumbers[6] && MonoSingleton<LevelManager>.instance.gukd.MaxLSNumber > 22))
				{
					Tools.LsDoSound("LX15");
					Context.LXIcon = "Kill4";
					if (LXPlay != null)
					{
						LXPlay.resetOnPlay = true;
						LXPlay.Play(true);
					}
					RecordLSNumbers[6] = false;
				}
				else if (MonoSingleton<LevelManager>.instance.gukd.MaxLSNumber == 25 || (RecordLSNumbers[7] && MonoSingleton<LevelManager>.instance.gukd.MaxLSNumber > 25))
				{
					Tools.LsDoSound("LX15");
					Context.LXIcon = "Kill4";
					if (LXPlay != null)
					{
						LXPlay.resetOnPlay = true;
						LXPlay.Play(true);
					}
					RecordLSNumbers[7] = false;
				}
				// Recorded after the chain, so a repeat call with the same best streak announces
				// nothing.
				OldMaxLS = MonoSingleton<LevelManager>.instance.gukd.MaxLSNumber;
			}
		}
		else
		{
			if (MonoSingleton<GameControl>.instance.gameType != GameType.LightFight)
			{
				return;
			}
			Context.ChengzhuKill = MonoSingleton<LightFightStatistics>.instance.GetKillNumber(false).ToString();
			Context.LianmengKill = MonoSingleton<LightFightStatistics>.instance.GetKillNumber(true).ToString();
			Context.Maxkill = MonoSingleton<LightFightStatistics>.instance.GetMyKillNumber().ToString();
			Context.CKill = MonoSingleton<LightFightStatistics>.instance.GetMyMaxLianShaNumber().ToString();
			Context.CurrentKill = MonoSingleton<LightFightStatistics>.instance.GetMyTempLianShaNumber().ToString();
			Context.PlayerDieNumber = MonoSingleton<LightFightStatistics>.instance.GetSelfDieNumber().ToString();
			// In LightFight the panel is visible only on calls that report a streak change.
			Context.ShowLianSha = IsLianShaChange;
			if (!IsLianShaChange)
			{
				return;
			}
			int myMaxLianShaNumber = MonoSingleton<LightFightStatistics>.instance.GetMyMaxLianShaNumber();
			// Only the first still-unannounced tier is checked, and the loop breaks after it
			// whether or not it fires, so at most one tier is announced per call.
			for (int i = 0; i < RecordLSNumbers.Count; i++)
			{
				if (!RecordLSNumbers[i])
				{
					continue;
				}
				int threshold = 0;
				switch (i + 1)
				{
				case 1:
					threshold = 1;
					break;
				case 2:
					threshold = 5;
					break;
				case 3:
					threshold = 10;
					break;
				case 4:
					threshold = 13;
					break;
				case 5:
					threshold = 16;
					break;
				case 6:
					threshold = 19;
					break;
				case 7:
					threshold = 22;
					break;
				case 8:
					threshold = 25;
					break;
				}
				if (myMaxLianShaNumber >= threshold)
				{
					RecordLSNumbers[i] = false;
					// For thresholds 1, 5 and 10, the sound is "LX" plus the threshold, and the
					// icon number is threshold / 5 + 1 in integer division: 1 gives Kill1, 5 gives
					// Kill2 and 10 gives Kill3. Higher tiers share LX15 and Kill4.
					if (threshold <= 10)
					{
						Tools.LsDoSound("LX" + threshold);
						Context.LXIcon = "Kill" + (threshold / 5 + 1);
					}
					else
					{
						Tools.LsDoSound("LX15");
						Context.LXIcon = "Kill4";
					}
					if (LXPlay != null)
					{
						LXPlay.resetOnPlay = true;
						LXPlay.Play(true);
					}
				}
				break;
			}
		}
	}

	/// <summary>
	/// Handles the speed-up toggle: true shows the effect and sets the time scale to 1.5, false
	/// hides it and restores 1. Unlike Awake, this method does not null-check AddRateEffect, so the
	/// object must be assigned.
	/// </summary>
	private void ChangeAddRate(bool Times)
	{
		AddRateEffect.SetActive(Times);
		if (Times)
		{
			MonoSingleton<TimeManager>.instance.SetTimeScale(this, 1.5f);
		}
		else
		{
			MonoSingleton<TimeManager>.instance.SetTimeScale(this, 1f);
		}
	}

	/// <summary>
	/// Shows the awakening banner for a hero career, outside the PvP-like modes only. Careers 1 to
	/// 4 each set a banner text color; any other career keeps the previous color but still builds
	/// icon names from the number. The banner slides in from y 1000 to 0, and WRePlayAwaken slides
	/// it back out a second later.
	/// </summary>
	private void SuperHeroUIEffect(int heroCareer)
	{
		if (MonoSingleton<GameControl>.instance.gameType != GameType.PVP && MonoSingleton<GameControl>.instance.gameType != GameType.GuildProtoss && MonoSingleton<GameControl>.instance.gameType != GameType.New_Pvp && MonoSingleton<GameControl>.instance.gameType != GameType.Lord_Pvp && MonoSingleton<GameControl>.instance.gameType != GameType.Friend_Pvp && MonoSingleton<GameControl>.instance.gameType != GameType.WorldBossUserRob)
		{
			switch (heroCareer)
			{
			case 1:
				Context.SuperHeroTColor = new Color(1f, 126f / 255f, 0f, 1f);
				break;
			case 2:
				Context.SuperHeroTColor = new Color(1f, 0f, 0f, 1f);
				break;
			case 3:
				Context.SuperHeroTColor = new Color(186f / 255f, 0f, 1f, 1f);
				break;
			case 4:
				Context.SuperHeroTColor = new Color(0f, 1f, 66f / 255f, 1f);
				break;
			}
			Context.SuperHeroAIcon = "label_jx0" + heroCareer + "A";
			Context.SuperHeroBIcon = "label_jx0" + heroCareer + "B";
			// Deactivating and then reactivating the effect object restarts whatever it plays on
			// enable. Each tween is reset before Play, so repeated awakenings start from the first
			// frame.
			if (SuperHeroEffect)
			{
				SuperHeroEffect.SetActive(false);
				SuperHeroEffect.SetActive(true);
				TweenPosition parentTween = SuperHeroParent.GetComponent<TweenPosition>();
				TweenPosition leftIconTween = SuperHeroLeftIcon.GetComponent<TweenPosition>();
				TweenPosition rightIconTween = SuperHeroRightIcon.GetComponent<TweenPosition>();
				TweenPosition textTween = SuperHeroText.GetComponent<TweenPosition>();
				parentTween.ResetToBeginning();
				parentTween.from = new Vector3(0f, 1000f, 0f);
				parentTween.to = Vector3.zero;
				parentTween.Play(true);
				leftIconTween.ResetToBeginning();
				leftIconTween.Play(true);
				rightIconTween.ResetToBeginning();
				rightIconTween.Play(true);
				textTween.ResetToBeginning();
				textTween.Play(true);
				StartCoroutine(WRePlayAwaken());
			}
		}
	}

	/// <summary>
	/// Waits one second of scaled game time, so a higher time scale shortens the real delay, then
	/// reverses the parent tween from 0 back to y 1000.
	/// </summary>
	private IEnumerator WRePlayAwaken()
	{
		yield return new WaitForSeconds(1f);
		TweenPosition Ttp = SuperHeroParent.GetComponent<TweenPosition>();
		Ttp.ResetToBeginning();
		Ttp.from = Vector3.zero;
		Ttp.to = new Vector3(0f, 1000f, 0f);
		Ttp.Play(true);
	}

	/// <summary>
	/// Shows the team-skill banner for one side: that side's icon tween replays from the start, the
	/// icon and name come from GetTeamTalentInfor for SKillIndex, and Tools.RTeamSkillAndChangeIcon
	/// runs last. Update broadcasts this event with IsPlayer false when an enemy team skill fires.
	/// </summary>
	private void WRTeamSkillAndChangeIcon(int SKillIndex, bool IsPlayer)
	{
		if (IsPlayer)
		{
			UIPlayTween leftTween = LeftTeamIcon.gameObject.GetComponent<UIPlayTween>();
			leftTween.resetOnPlay = true;
			leftTween.Play(true);
			Context.LeftTeamIcon = DataSingleton<UserMgr>.instance.GetTeamTalentInfor(SKillIndex, true, 1);
			Context.LeftTeamName = DataSingleton<UserMgr>.instance.GetTeamTalentInfor(SKillIndex, true, 4);
		}
		else
		{
			UIPlayTween rightTween = RightTeamIcon.gameObject.GetComponent<UIPlayTween>();
			rightTween.resetOnPlay = true;
			rightTween.Play(true);
			Context.RightTeamIcon = DataSingleton<UserMgr>.instance.GetTeamTalentInfor(SKillIndex, false, 1);
			Context.RightTeamName = DataSingleton<UserMgr>.instance.GetTeamTalentInfor(SKillIndex, false, 4);
		}
		Tools.RTeamSkillAndChangeIcon(SKillIndex, IsPlayer);
	}

	/// <summary>
	/// Plays the slide tween of one side's team-skill icon; a missing object or tween is skipped
	/// without error.
	/// </summary>
	private void TeamSkillIconMove(bool IsPlayer)
	{
		if (IsPlayer)
		{
			if (!LeftTeamSkillGO)
			{
				return;
			}
			TweenPosition leftTween = LeftTeamSkillGO.GetComponent<TweenPosition>();
			if (leftTween)
			{
				leftTween.enabled = true;
				leftTween.Play(true);
			}
		}
		else
		{
			if (!RightTeamSkillGo)
			{
				return;
			}
			TweenPosition rightTween = RightTeamSkillGo.GetComponent<TweenPosition>();
			if (rightTween)
			{
				rightTween.enabled = true;
				rightTween.Play(true);
			}
		}
	}

	/// <summary>
	/// Shows or hides the gather effect; Start broadcasts this event with true when the saved
	/// gather state is on. EGather is not null-checked here.
	/// </summary>
	private void GatherPlayers(bool re)
	{
		EGather.SetActive(re);
	}

	/// <summary>
	/// Runs after Awake, so Context and controlAutoFight are already set. The stored GameControl
	/// state is passed as a string, so SwitchAutoFightState parses it instead of advancing to the
	/// next state.
	/// </summary>
	private void Start()
	{
		Context.IsShowAutoFight = true;
		SwitchAutoFightState(string.Concat((int)MonoSingleton<GameControl>.instance.autoFightState, string.Empty));
		// PvP-like modes clear all ten avatars and start a countdown by name. Starting it by name
		// is what lets PvpOver and ResetGodPvpCountDown stop it with StopCoroutine(string).
		if (MonoSingleton<GameControl>.instance.gameType == GameType.PVP || MonoSingleton<GameControl>.instance.gameType == GameType.GuildProtoss || MonoSingleton<GameControl>.instance.gameType == GameType.Lord_Pvp || MonoSingleton<GameControl>.instance.gameType == GameType.Friend_Pvp || MonoSingleton<GameControl>.instance.gameType == GameType.New_Pvp || MonoSingleton<GameControl>.instance.gameType == GameType.WorldBossUserRob)
		{
			InitAvatarPvp();
			// New_Pvp swaps the normal top bar for the three-round bar and uses its own countdown,
			// which waits until the fight starts.
			if (MonoSingleton<GameControl>.instance.gameType == GameType.New_Pvp)
			{
				Context.IsShowMultipleHead = false;
				Context.IsShowEnemyMultipleHead = false;
				Context.IsShowGodPvpFightHead = true;
				RemainTime.SetActive(false);
				Top.SetActive(false);
				GodPvpTop.SetActive(true);
				InitGodPvpTop();
				StartCoroutine("CountGodPvpRemainTime");
			}
			else
			{
				StartCoroutine("CountPvpRemainTime");
			}
		}
		else
		{
			InitAvatarInfo();
			// Hide, Run, teaching, and mission 80201 of Activity1 force manual fighting and hide
			// the auto-fight, camera and gather controls.
			if (MonoSingleton<GameControl>.instance.gameType == GameType.Hide || MonoSingleton<GameControl>.instance.gameType == GameType.Run || Tools.IsTeach() || (MonoSingleton<GameControl>.instance.gameType == GameType.Activity1 && MonoSingleton<GameControl>.instance.missionId == "80201"))
			{
				Context.IsShowAutoFight = false;
				Context.IsShowChangeCamera = false;
				ControllerFightEffect(AutoFightState.manual);
				controlAutoFight.SetAutoNotSetPrefabs(AutoFightState.manual);
				Context.IsShowGather = false;
				EGather.SetActive(false);
			}
			else
			{
				// Gather unlocks once mission 10112 is won. Until then the saved gather state is
				// forced to "0", so the check below and SetTogetherState both treat gathering as
				// off.
				UserMissionInfo missionInfo = DataSingleton<UserMgr>.instance.GetMissionInfo("10112");
				if (missionInfo.hasWin)
				{
					Context.IsShowGather = true;
				}
				else
				{
					Context.IsShowGather = false;
					PlayerPrefs.SetString("GatherState", "0");
				}
				if (PlayerPrefs.GetString("GatherState") == "1")
				{
					MonoSingleton<LevelManager>.instance.IsGather = true;
					// This broadcast reaches this object's own GatherPlayers handler, which
					// activates EGather.
					Messenger<bool>.Broadcast("GatherPlayers", true);
				}
			}
			// Scene names are shown for the remaining mission types, read from SceneTypeMgr by
			// mission id.
			if (MonoSingleton<GameControl>.instance.gameType != GameType.Midas_Pve && MonoSingleton<GameControl>.instance.gameType != GameType.Midas_Pvp && MonoSingleton<GameControl>.instance.gameType != GameType.New_Pvp && MonoSingleton<GameControl>.instance.gameType != GameType.Monster_Hunting && MonoSingleton<GameControl>.instance.gameType != GameType.GuildBoss && MonoSingleton<GameControl>.instance.gameType != GameType.RobShip && MonoSingleton<GameControl>.instance.gameType != GameType.Lord_Pve && MonoSingleton<GameControl>.instance.gameType != GameType.Lord_Pvp && MonoSingleton<GameControl>.instance.gameType != GameType.WorldBoss && !Tools.IsTeach() && MonoSingleton<GameControl>.instance.gameType != GameType.Climb_Tower)
			{
				Context.isShowSceneName = true;
				Context.SceneName = DataSingleton<SceneTypeMgr>.instance._GetValueByPropertyName(MonoSingleton<GameControl>.instance.missionId, SceneTypeKey.name.ToString());
			}
			else
			{
				Context.isShowSceneName = false;
			}
			if (MonoSingleton<GameControl>.instance.gameType == GameType.LightFight || MonoSingleton<GameControl>.instance.gameType == GameType.WorldBoss || (MonoSingleton<GameControl>.instance.gameType == GameType.Activity1 && MonoSingleton<GameControl>.instance.missionId == "80201"))
			{
				Context.IsShowAddRate = false;
				AddRateEffect.SetActive(false);
			}
			// The Midas modes show the reserve-hero strip; this object's RefreshHead handles the
			// broadcast with all.
			if (MonoSingleton<GameControl>.instance.gameType == GameType.Midas_Pve || MonoSingleton<GameControl>.instance.gameType == GameType.Midas_Pvp || MonoSingleton<GameControl>.instance.gameType == GameType.New_Pvp)
			{
				Context.IsShowMultipleHead = true;
				Context.IsShowEnemyMultipleHead = false;
				Messenger<RefreshHeadType>.Broadcast("RefreshTeamHead", RefreshHeadType.all);
			}
			else
			{
				Context.IsShowMultipleHead = false;
				Context.IsShowEnemyMultipleHead = false;
			}
		}
		// Order matters here. SwitchAutoFightState has already saved the state,
		// InitAutoFightEffect reads that saved value back to set the effect objects, and the block
		// after it hides both objects again when the auto-fight control is not offered.
		SetTogetherState();
		InitAutoFightEffect();
		if (!Context.IsShowAutoFight)
		{
			if (IsHalfGo)
			{
				IsHalfGo.SetActive(false);
			}
			if (AutoGO)
			{
				AutoGO.SetActive(false);
			}
		}
		// MonsterSkillIndexes receives the PlayerIndex of every enemy summon still unused, and
		// Update draws from it in the modes with timed enemy summons.
		BindSummonSkillUIData();
		for (int i = 0; i < MonoSingleton<InitPlayer>.instance.MonsterSummonSkillData.Count; i++)
		{
			SummonSkillData summonSkillData = MonoSingleton<InitPlayer>.instance.MonsterSummonSkillData[i];
			if (summonSkillData.NoSummon)
			{
				MonsterSkillIndexes.Add(summonSkillData.PlayerIndex);
			}
		}
		BindAssistHeroIconData();
	}

	/// <summary>
	/// In assist PvE with at least one hero id, adds one visible icon model per hero to
	/// AssistHeroIconLists. Otherwise the background is hidden and the list is left as it is.
	/// </summary>
	private void BindAssistHeroIconData()
	{
		if (Tools.IsAssistPve())
		{
			if (MonoSingleton<InitPlayer>.instance.HeroIds.Count >= 1)
			{
				Context.IsShowAssistHeroBg = true;
				for (int i = 0; i < MonoSingleton<InitPlayer>.instance.HeroIds.Count; i++)
				{
					string heroId = MonoSingleton<InitPlayer>.instance.HeroIds[i];
					// heroId is replaced by the hero's cid here, so the node, skin icon and frame
					// names below are all looked up by cid. node falls back to "1" when it is
					// empty.
					heroId = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(heroId, UserRolesKey.cid + string.Empty);
					string node = ((!string.IsNullOrEmpty(DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(heroId, UserRolesKey.node + string.Empty))) ? DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(heroId, UserRolesKey.node + string.Empty) : "1");
					HeroIconBaseModel heroIconBaseModel = new HeroIconBaseModel();
					heroIconBaseModel.IsShow = true;
					heroIconBaseModel.HeroIcon = DataSingleton<HeroSkinMgr>.instance.GetSkinIcon(heroId);
					// Frames use the cid's last character: a cid ending in 3 with node 2 gives
					// head_box032a for the box and head_box03b for the background.
					heroIconBaseModel.HeroBox = "head_box0" + heroId.Substring(heroId.Length - 1, 1) + node + "a";
					heroIconBaseModel.HeroBg = "head_box0" + heroId.Substring(heroId.Length - 1, 1) + "b";
					Context.AssistHeroIconLists.Add(heroIconBaseModel);
				}
			}
			else
			{
				Context.IsShowAssistHeroBg = false;
			}
		}
		else
		{
			Context.IsShowAssistHeroBg = false;
		}
	}

	/// <summary>
	/// Hides the assist icon at Index in AssistHeroIconLists; an item must exist at that index.
	/// </summary>
	private void UpdateAssistHeroIconData(int Index)
	{
		Context.AssistHeroIconLists.GetItem(Index).IsShow = false;
	}

	/// <summary>
	/// Runs the per-frame HUD animations in a fixed order: the red low-HP overlay, timed enemy team
	/// and summon skills in three modes, the Teach_Guild streak countdown, and the pulsing tip
	/// alpha. Once the game is over, the overlay is cleared and every later step is skipped for
	/// that frame.
	/// </summary>
	private void Update()
	{
		if (MonoSingleton<LevelManager>.instance.IsGameOvers)
		{
			Context.RedColor = new Color(1f, 0f, 0f, 0f);
			return;
		}
		// An awakening effect only forces the overlay clear; the rest of Update still runs.
		if (MonoSingleton<LevelManager>.instance.IsPlayAwakeEffect())
		{
			Context.RedColor = new Color(1f, 0f, 0f, 0f);
		}
		else if (ShowRedPlane())
		{
			// Rising phase: TempTimeRed grows with frame time and alpha is TempTimeRed * 0.36, so
			// alpha reaches 0.36 after one second and the phase flips.
			if (ChangeRed)
			{
				TempTimeRed += Time.deltaTime;
				if (TempTimeRed <= 1f)
				{
					Context.RedColor = new Color(1f, 0f, 0f, TempTimeRed * 0.36f);
				}
				else
				{
					Context.RedColor = new Color(1f, 0f, 0f, 0.36f);
					TempTimeRed = 1f;
					ChangeRed = false;
				}
			}
			else
			{
				// Falling phase: alpha follows TempTimeRed down until it reaches LastRedValue,
				// then drops to 0 for a frame and the phase flips to rising from LastRedValue.
				// With LastRedValue at its starting value of 0, this gives a two-second cycle
				// between 0 and 0.36.
				TempTimeRed -= Time.deltaTime;
				if (TempTimeRed <= 1f && TempTimeRed > LastRedValue)
				{
					Context.RedColor = new Color(1f, 0f, 0f, TempTimeRed * 0.36f);
				}
				if (TempTimeRed <= LastRedValue)
				{
					Context.RedColor = new Color(1f, 0f, 0f, 0f);
					TempTimeRed = LastRedValue;
					ChangeRed = true;
				}
			}
		}
		else
		{
			// No hero is low, so the overlay fades five times faster than it pulses: from
			// TempTimeRed 1 it reaches 0 in 0.2 s and is held there.
			TempTimeRed -= 5f * Time.deltaTime;
			if (TempTimeRed >= 0f)
			{
				Context.RedColor = new Color(1f, 0f, 0f, TempTimeRed * 0.36f);
			}
			else
			{
				Context.RedColor = new Color(1f, 0f, 0f, 0f);
				TempTimeRed = 0f;
			}
		}
		// Only Midas_Pvp, Lord_Pve and RobShip release enemy team and summon skills from this UI,
		// and only after the fight has started.
		if (MonoSingleton<LevelManager>.instance.FightStart && (MonoSingleton<GameControl>.instance.gameType == GameType.Midas_Pvp || MonoSingleton<GameControl>.instance.gameType == GameType.Lord_Pve || MonoSingleton<GameControl>.instance.gameType == GameType.RobShip))
		{
			TeamTempTime += Time.deltaTime;
			if (TeamTempTime >= 4f)
			{
				// Picks one ready enemy team skill at random. A value of 0 fires team skill 1 only
				// when OnlyRoleHpLow(false) holds; any other value fires the index that
				// GetTeamSkillIndex maps it to. The timer resets only on a release, so a skipped
				// pick is retried on the next frame with a new random choice.
				int count = MonoSingleton<ReleaseSummonSkill>.instance.ReadyMonsterSummonerSkill.Count;
				if (count >= 1)
				{
					int index = UnityEngine.Random.Range(0, count);
					if (MonoSingleton<ReleaseSummonSkill>.instance.ReadyMonsterSummonerSkill[index] == 0)
					{
						if (MonoSingleton<LevelManager>.instance.OnlyRoleHpLow(false))
						{
							TeamTempTime = 0f;
							Messenger<int, bool>.Broadcast("WRTeamSkillAndChangeIcon", 1, false);
						}
					}
					else
					{
						Messenger<int, bool>.Broadcast("WRTeamSkillAndChangeIcon", Tools.GetTeamSkillIndex(MonoSingleton<ReleaseSummonSkill>.instance.ReadyMonsterSummonerSkill[index]), false);
						TeamTempTime = 0f;
					}
				}
			}
			SummonSkillTempTime += Time.deltaTime;
			if (SummonSkillTempTime > 3f)
			{
				int summonCSkillNumber = Tools.GetSummonCSkillNumber(false);
				if (summonCSkillNumber > 0 && MonsterSkillIndexes.Count > 0)
				{
					// The random pick is a position in MonsterSkillIndexes; the slot stored there is
					// summoned, and that position is removed from the list once the summon is released.
					int pickIndex = UnityEngine.Random.Range(0, MonsterSkillIndexes.Count);
					if (Tools.GetSummSkillData(MonsterSkillIndexes[pickIndex], false) != null)
					{
						SummonSkillData summSkillData = Tools.GetSummSkillData(MonsterSkillIndexes[pickIndex], false);
						// Doctor summons wait until IsAllHeroBloodLowValue(0.75f, false) holds,
						// while other careers summon at once. Without a release the timer stays
						// above 3, so the pick is retried on the next frame.
						if (summSkillData.heroCareer == (int)HeroCareer.Doctor)
						{
							if (Tools.IsAllHeroBloodLowValue(0.75f, false))
							{
								NReleaseSummonSkill(summSkillData.PlayerIndex, false);
								MonsterSkillIndexes.RemoveAt(pickIndex);
								SummonSkillTempTime = 0f;
							}
						}
						else
						{
							NReleaseSummonSkill(summSkillData.PlayerIndex, false);
							MonsterSkillIndexes.RemoveAt(pickIndex);
							SummonSkillTempTime = 0f;
						}
					}
				}
			}
		}
		// Teach_Guild shows whole seconds left, rounded up: with LsHoldTime 5 and 0.3 s elapsed,
		// (int)4.7 + 1 gives 5; at 4.9 s elapsed it shows 1. The panel hides once the full hold
		// time has passed.
		if (MonoSingleton<GameControl>.instance.gameType == GameType.Teach_Guild)
		{
			if (Context.ShowLianSha)
			{
				LsTempTime += Time.deltaTime;
				Context.GuildTime = (int)(LsHoldTime - LsTempTime) + 1 + "秒";
				if (LsTempTime >= LsHoldTime)
				{
					Context.ShowLianSha = false;
					LsTempTime = 0f;
				}
			}
		}
		else if (MonoSingleton<GameControl>.instance.gameType == GameType.LightFight)
		{
			// LightFight never shows the timer text.
			Context.GuildTime = string.Empty;
		}
		if (!Context.HerosAllDieBg)
		{
			return;
		}
		// The value is copied before it is stepped, so the display trails by one frame and can
		// pass 0 or 1 by one frame's delta before the direction flips.
		Context.TipAhpla = curAhpla;
		if (isAhplaAdd)
		{
			curAhpla += Time.deltaTime;
			if (curAhpla >= 1f)
			{
				isAhplaAdd = false;
			}
		}
		else
		{
			curAhpla -= Time.deltaTime;
			if (curAhpla <= 0f)
			{
				isAhplaAdd = true;
			}
		}
	}

	/// <summary>
	/// Returns true when any living front-slot hero (PositionCode 1 to 3) is at or below 30% HP. It
	/// also returns true for such a hero whose root object name appears in the comma-separated list
	/// LevelManager.ShowRedByPlayer. Along the way it keeps LastHp as the highest such ratio and
	/// maps LastHp to LastRedValue.
	/// </summary>
	private bool ShowRedPlane()
	{
		bool result = false;
		AI[] playerAIs = MonoSingleton<LevelManager>.instance.PlayerAIs;
		foreach (AI ai in playerAIs)
		{
			if (ai != null && ai._aniCtrl != null)
			{
				// Multiplying maxhp by 1f forces float division: a hero at 300 of 1000 HP (0.3)
				// counts, while one at 301 does not.
				if (ai._aniCtrl.PositionCode >= 1 && ai._aniCtrl.PositionCode <= 3 && ai.status != null && ai.status.hp > 0 && ai.status.hp / (1f * ai.status.maxhp) <= 0.3f)
				{
					if (ai.status.hp / (1f * ai.status.maxhp) > LastHp)
					{
						LastHp = ai.status.hp / (1f * ai.status.maxhp);
					}
					result = true;
				}
				if (string.IsNullOrEmpty(MonoSingleton<LevelManager>.instance.ShowRedByPlayer))
				{
					continue;
				}
				string[] redPlayerNames = MonoSingleton<LevelManager>.instance.ShowRedByPlayer.Split(',');
				foreach (string playerName in redPlayerNames)
				{
					if (ai.GetRootGameObject().name == playerName && ai.status != null && ai.status.hp > 0 && ai.status.hp / (1f * ai.status.maxhp) <= 0.3f)
					{
						if (ai.status.hp / (1f * ai.status.maxhp) > LastHp)
						{
							LastHp = ai.status.hp / (1f * ai.status.maxhp);
						}
						result = true;
					}
				}
			}
		}
		// LastHp bands set LastRedValue: (0.2, 0.3] gives 0.25, (0.1, 0.2] gives 0.5 and (0, 0.1]
		// gives 0.75. Outside these bands the previous value stays.
		if (LastHp <= 0.3f && LastHp > 0.2f)
		{
			LastRedValue = 0.25f;
		}
		if (LastHp <= 0.2f && LastHp > 0.1f)
		{
			LastRedValue = 0.5f;
		}
		if (LastHp <= 0.1f && LastHp > 0f)
		{
			LastRedValue = 0.75f;
		}
		return result;
	}

	/// <summary>
	/// Hides or shows this HUD together with the panels and particles under the scene's
	/// FightDistance object, if there is one. Hiding disables each panel and sets its alpha to 0;
	/// showing re-enables it with alpha 1.
	/// </summary>
	public void Hide(bool isHide)
	{
		UIPanel[] ownPanels = GetComponentsInChildren<UIPanel>();
		FightDistance fightDistance = UnityEngine.Object.FindObjectOfType<FightDistance>();
		if (fightDistance != null)
		{
			UIPanel[] otherPanels = fightDistance.gameObject.GetComponentsInChildren<UIPanel>();
			foreach (UIPanel otherPanel in otherPanels)
			{
				otherPanel.enabled = !isHide;
				if (isHide)
				{
					otherPanel.alpha = 0f;
				}
				else
				{
					otherPanel.alpha = 1f;
				}
			}
			ParticleSystem[] otherParticles = fightDistance.GetComponentsInChildren<ParticleSystem>();
			foreach (ParticleSystem otherParticle in otherParticles)
			{
				otherParticle.renderer.enabled = !isHide;
			}
		}
		foreach (UIPanel ownPanel in ownPanels)
		{
			ownPanel.enabled = !isHide;
			if (isHide)
			{
				ownPanel.alpha = 0f;
			}
			else
			{
				ownPanel.alpha = 1f;
			}
		}
		// When showing, a particle under an NguiVisibilityBinding takes that binding's
		// ComponentVisible, so effects on hidden widgets stay off. The FightDistance particles
		// above are simply re-enabled.
		ParticleSystem[] ownParticles = base.gameObject.GetComponentsInChildren<ParticleSystem>();
		foreach (ParticleSystem ownParticle in ownParticles)
		{
			if (isHide)
			{
				ownParticle.renderer.enabled = false;
				continue;
			}
			NguiVisibilityBinding nguiVisibilityBinding = NGUITools.FindInParents<NguiVisibilityBinding>(ownParticle.gameObject);
			if (nguiVisibilityBinding != null)
			{
				ownParticle.renderer.enabled = nguiVisibilityBinding.ComponentVisible;
			}
			else
			{
				ownParticle.renderer.enabled = true;
			}
		}
	}

	/// <summary>
	/// Refreshes one hero's skill button from its AI. For awakening it picks the slot's awake or
	/// change-model button, for normal skills the plain button, and then it sets the icon, owner
	/// and cooldown. index must be 1 to 3, or the button context stays null. PvP-like modes, and an
	/// empty or missing grid, leave every button untouched.
	/// </summary>
	public void UpdateSkillBtn(int index, int skillIndex, AI ai, SkillData skillData, bool isWakeSkill = false)
	{
		if (MonoSingleton<GameControl>.instance.gameType == GameType.PVP || MonoSingleton<GameControl>.instance.gameType == GameType.GuildProtoss || MonoSingleton<GameControl>.instance.gameType == GameType.Friend_Pvp || MonoSingleton<GameControl>.instance.gameType == GameType.Lord_Pvp || MonoSingleton<GameControl>.instance.gameType == GameType.New_Pvp || MonoSingleton<GameControl>.instance.gameType == GameType.WorldBossUserRob)
		{
			return;
		}
		List<Transform> gridChildren = ((!(Grid != null)) ? new List<Transform>() : Grid.GetChildList());
		if (gridChildren.Count == 0)
		{
			return;
		}
		SkillBtnContext skillBtnContext = null;
		SkillBtn skillBtn = null;
		// A hero not in changed form uses the awake button, ringed while the skill is usable, with
		// teaching steps bound to it on certain missions. A hero in changed form uses the
		// change-model button and its refill progress.
		if (isWakeSkill)
		{
			if (!ai.IsChangeModel)
			{
				if (index == 1)
				{
					wakeSkillBtn1.gameObject.SetActive(true);
					skillBtnContext = wakeSkillBtn1.Context;
					skillBtn = wakeSkillBtn1;
				}
				else if (index == 2)
				{
					wakeSkillBtn2.gameObject.SetActive(true);
					skillBtnContext = wakeSkillBtn2.Context;
					skillBtn = wakeSkillBtn2;
				}
				else if (index == 3)
				{
					wakeSkillBtn3.gameObject.SetActive(true);
					skillBtnContext = wakeSkillBtn3.Context;
					skillBtn = wakeSkillBtn3;
				}
				if (ai._skillManager.IsUseable(skillIndex))
				{
					if (!ai.IsChangeModel)
					{
						skillBtn.SetSkillRing(true);
					}
					else if (Tools.NoReleasedSecondAwakeSkill(index.ToString(), true))
					{
						skillBtn.SetSecondSkillRing(true);
					}
					// Teaching buttons are attached only while no special skill is running, once
					// per step id, and only when TeachManager allows interrupting the current
					// step.
					if (!ai._skillManager.IsUsingSpecialSkill())
					{
						if (Tools.IsTeach())
						{
							if (PlayerPrefs.HasKey("ShowSceneRingEffect"))
							{
								PlayerPrefs.DeleteKey("ShowSceneRingEffect");
							}
							if (!addTeachFightButtonList.Contains("1_awake") && index == 2 && MonoSingleton<TeachManager>.instance.IsStepAfter(MonoSingleton<TeachManager>.instance.lastStepId, "1_clickGround") && MonoSingleton<TeachManager>.instance.IsCanInterrupt(MonoSingleton<TeachManager>.instance.currentStepID))
							{
								AddTeachFightButton("1_awake", skillBtn, true);
							}
						}
						if (MonoSingleton<GameControl>.instance.missionId == "10100" && MonoSingleton<LevelManager>.instance.isFirstFight && !addTeachFightButtonList.Contains("m1_0_awake") && index == 1 && MonoSingleton<TeachManager>.instance.IsCanInterrupt(MonoSingleton<TeachManager>.instance.currentStepID))
						{
							AddTeachFightButton("m1_0_awake", skillBtn, false);
						}
						if (MonoSingleton<GameControl>.instance.missionId == "10101" && MonoSingleton<LevelManager>.instance.isFirstFight && !addTeachFightButtonList.Contains("m1_1_awake") && index == 3 && MonoSingleton<TeachManager>.instance.IsCanInterrupt(MonoSingleton<TeachManager>.instance.currentStepID))
						{
							AddTeachFightButton("m1_1_awake", skillBtn, false);
						}
					}
				}
				else
				{
					skillBtn.SetSkillRing(false);
					skillBtn.SetSecondSkillRing(false);
					if (Tools.IsTeach() && MonoSingleton<TeachManager>.instance.IsPassedStep("1_3"))
					{
						Messenger<string, bool>.Broadcast("OpenNoForceHand", "awakeSkill" + index, false);
					}
					if (MonoSingleton<TeachManager>.instance.lastStepId == "4_battle_1")
					{
						Messenger<string, bool>.Broadcast("OpenNoForceHand", "awakeSkill" + index, false);
					}
				}
				// The slot's change-model button is hidden whenever its awake button is in use, so
				// only one of the pair shows.
				if (index == 1)
				{
					ChangeModelBtn1.gameObject.SetActive(false);
				}
				if (index == 2)
				{
					ChangeModelBtn2.gameObject.SetActive(false);
				}
				if (index == 3)
				{
					ChangeModelBtn3.gameObject.SetActive(false);
				}
			}
			else
			{
				if (index == 1)
				{
					ChangeModelBtn1.gameObject.SetActive(true);
					skillBtnContext = ChangeModelBtn1.Context;
					skillBtn = ChangeModelBtn1;
					wakeSkillBtn1.gameObject.SetActive(false);
				}
				else if (index == 2)
				{
					ChangeModelBtn2.gameObject.SetActive(true);
					skillBtnContext = ChangeModelBtn2.Context;
					skillBtn = ChangeModelBtn2;
					wakeSkillBtn2.gameObject.SetActive(false);
				}
				else if (index == 3)
				{
					ChangeModelBtn3.gameObject.SetActive(true);
					skillBtnContext = ChangeModelBtn3.Context;
					skillBtn = ChangeModelBtn3;
					wakeSkillBtn3.gameObject.SetActive(false);
				}
				skillBtnContext.IsActive = true;
				if (Tools.IsTeach() && !addTeachFightButtonList.Contains("1_awakeskill") && index == 2 && MonoSingleton<TeachManager>.instance.lastStepId == "1_awake" && MonoSingleton<TeachManager>.instance.IsCanInterrupt(MonoSingleton<TeachManager>.instance.currentStepID))
				{
					AddTeachFightButton("1_awakeskill", skillBtn);
				}
				if (!addTeachFightButtonList.Contains("m1_0_awakeskill") && index == 1 && MonoSingleton<TeachManager>.instance.lastStepId == "m1_0_awake" && MonoSingleton<TeachManager>.instance.IsCanInterrupt(MonoSingleton<TeachManager>.instance.currentStepID))
				{
					AddTeachFightButton("m1_0_awakeskill", skillBtn);
				}
				if (MonoSingleton<GameControl>.instance.missionId == "10101" && MonoSingleton<LevelManager>.instance.isFirstFight && !addTeachFightButtonList.Contains("m1_1_awakeskill") && index == 3 && MonoSingleton<TeachManager>.instance.lastStepId == "m1_1_awake" && MonoSingleton<TeachManager>.instance.IsCanInterrupt(MonoSingleton<TeachManager>.instance.currentStepID))
				{
					AddTeachFightButton("m1_1_awakeskill", skillBtn);
				}
				// Progress eases toward skillPoint / MaxSkillPoint. Speed 4 covers about 6.4% of
				// the gap per frame at 60 fps (4 × 0.016); 16 is used when the bar has to fall,
				// and 60 (about 96% per frame) when it must jump from empty to full. Mathf.Lerp
				// clamps the factor at 1.
				float lerpSpeed = 4f;
				if (skillBtnContext.ChangeSkillProgress > ai.status.skillPoint / ai.MaxSkillPoint)
				{
					lerpSpeed = 16f;
				}
				if (skillBtnContext.ChangeSkillProgress == 0f && ai.status.skillPoint / ai.MaxSkillPoint == 1f)
				{
					lerpSpeed = 60f;
				}
				skillBtnContext.ChangeSkillProgress = Mathf.Lerp(skillBtnContext.ChangeSkillProgress, ai.status.skillPoint / ai.MaxSkillPoint, lerpSpeed * Time.deltaTime);
				skillBtnContext.ReChangeSkillProgress = Mathf.Lerp(skillBtnContext.ReChangeSkillProgress, 1f - ai.status.skillPoint / ai.MaxSkillPoint, lerpSpeed * Time.deltaTime);
				if (ai.status.skillPoint == ai.MaxSkillPoint)
				{
					skillBtnContext.CanDoSKill = false;
					skillBtnContext.CMReadyEffect = "1";
				}
				else
				{
					skillBtnContext.CanDoSKill = true;
					skillBtnContext.CMReadyEffect = string.Empty;
				}
				// Clearing CAwakeSKillState here turns off the RunGo4 to RunGo6 markers that
				// UpdateAvatarInfo drives for slots 1 to 3.
				if (ai.status.skillPoint < skillData.maxSkillConsume)
				{
					ai.CAwakeSKillState = false;
				}
			}
		}
		else
		{
			if (index == 1)
			{
				skillBtn = skillBtn1;
				skillBtnContext = skillBtn1.Context;
			}
			else if (index == 2)
			{
				skillBtn = skillBtn2;
				skillBtnContext = skillBtn2.Context;
			}
			else if (index == 3)
			{
				skillBtn = skillBtn3;
				skillBtnContext = skillBtn3.Context;
			}
			// The skill chain follows the living hero in front (PositionCode 1), and
			// ShowSkillChain leaves exactly one chain flag set.
			if (!ai.IsDead() && ai._aniCtrl.PositionCode == 1)
			{
				ShowSkillChain(index);
			}
			if (ai.IsDead())
			{
				skillBtnContext.CMReadyEffect = string.Empty;
			}
			if (ai._skillManager.IsUseable(skillIndex))
			{
				if (MonoSingleton<GameControl>.instance.missionId == "10100" && MonoSingleton<LevelManager>.instance.isFirstFight && !addTeachFightButtonList.Contains("m1_0_p1s1") && index == 1 && MonoSingleton<TeachManager>.instance.lastStepId == "m1_0_quick" && MonoSingleton<TeachManager>.instance.IsCanInterrupt(MonoSingleton<TeachManager>.instance.currentStepID))
				{
					AddTeachFightButton("m1_0_p1s1", skillBtn);
				}
				if (MonoSingleton<GameControl>.instance.missionId == "10101" && MonoSingleton<LevelManager>.instance.isFirstFight && !addTeachFightButtonList.Contains("m1_1_p3s1") && index == 3 && MonoSingleton<TeachManager>.instance.lastStepId == "m1_1_selectHero" && MonoSingleton<TeachManager>.instance.IsCanInterrupt(MonoSingleton<TeachManager>.instance.currentStepID))
				{
					AddTeachFightButton("m1_1_p3s1", skillBtn);
				}
			}
			else if (MonoSingleton<TeachManager>.instance.lastStepId == "4_battle_1" && index == 1)
			{
				Messenger<string, bool>.Broadcast("OpenNoForceHand", "skill" + index, false);
			}
		}
		// The role row comes from the teaching table for teaching heroes and from the user roles
		// otherwise. Skill 1 shows skill1's icon, or skill2's in changed form, and skill 3 in
		// changed form shows skill1's. Any other case leaves skillId empty and keeps the old icon.
		string hid = ai.data.heroID;
		string heroCid = null;
		heroCid = ((!ai.data.isTeachHero) ? DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.cid.ToString()) : DataSingleton<TeachSceneMgr>.instance._GetValueByPropertyName(ai.data.heroID, TeachSceneKey.hcid.ToString()));
		string skillId = string.Empty;
		if (skillIndex == 1)
		{
			skillId = ((!ai.IsChangeModel) ? DataSingleton<RoleMgr>.instance._GetValueByPropertyName(heroCid, RoleKey.skill1.ToString()) : DataSingleton<RoleMgr>.instance._GetValueByPropertyName(heroCid, RoleKey.skill2.ToString()));
		}
		if (skillIndex == 3 && ai.IsChangeModel)
		{
			skillId = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(heroCid, RoleKey.skill1.ToString());
		}
		// An awakened career replaces the icon with its second awakening skill's icon, whatever
		// skillIndex is.
		if (ai.AwakeHeroCareer == 0)
		{
			if (!string.IsNullOrEmpty(skillId))
			{
				skillBtnContext.IconName = DataSingleton<SkillDataMgr>.instance._GetValueByPropertyName(skillId, SkillDataKey.icon.ToString());
			}
		}
		else
		{
			string awakeValue = DataSingleton<TalentAwakeSecondMgr>.instance.GetAwakeValue(ai.AwakeHeroCareer.ToString(), TalentAwakeSecondKey.skill2);
			skillBtnContext.IconName = DataSingleton<SkillDataMgr>.instance._GetValueByPropertyName(awakeValue, SkillDataKey.icon.ToString());
		}
		skillBtnContext.skillIndex = skillIndex;
		skillBtnContext.skillData = skillData;
		skillBtnContext.ai = ai;
		// The disabled icon name is the active icon name with "a" appended.
		skillBtnContext.DisableIcon = skillBtnContext.IconName + "a";
		skillBtnContext.HeadIcon = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(heroCid, RoleKey.icon + string.Empty);
		// Cooldown text is the remaining whole seconds, and the ring is remaining time over total
		// time: coolTime 10 with 3.7 s left shows "3" and 0.37. A coolTime of zero gives 0 instead
		// of dividing by it, and max-consumption skills show no cooldown at all.
		if (!skillData.maxSkill)
		{
			float coolLeft = skillData.coolFinishTime - Time.time;
			if (coolLeft > 0f)
			{
				skillBtnContext.CoolLeftTime = (int)coolLeft + string.Empty;
			}
			else
			{
				skillBtnContext.CoolLeftTime = string.Empty;
			}
			skillBtnContext.CoolProgressValue = ((!(skillData.coolTime > 0f)) ? 0f : (coolLeft / skillData.coolTime));
		}
		else
		{
			skillBtnContext.CoolLeftTime = string.Empty;
			skillBtnContext.CoolProgressValue = 0f;
		}
	}

	/// <summary>
	/// Binds teaching step stepID to the clickable child of skillBtn and opens the step unless
	/// isOpenStep is false. Each stepID is handled once. A button without an NguiOnClickBinding is
	/// skipped without recording the id, so a later call can retry. A TeachFightButton already on
	/// the child is reused, and its stepID and isStopTime are overwritten.
	/// </summary>
	public void AddTeachFightButton(string stepID, SkillBtn skillBtn, bool isStopTime = false, bool isOpenStep = true)
	{
		if (addTeachFightButtonList.Contains(stepID))
		{
			return;
		}
		NguiOnClickBinding clickBinding = skillBtn.gameObject.GetComponentInChildren<NguiOnClickBinding>();
		if (clickBinding == null)
		{
			return;
		}
		TeachFightButton teachFightButton = clickBinding.gameObject.GetComponent<TeachFightButton>();
		if (teachFightButton == null)
		{
			teachFightButton = clickBinding.gameObject.AddComponent<TeachFightButton>();
		}
		teachFightButton.isStopTime = isStopTime;
		teachFightButton.stepID = stepID;
		if (isOpenStep)
		{
			MonoSingleton<TeachManager>.instance.OpenStep(stepID);
		}
		addTeachFightButtonList.Add(stepID);
	}

	/// <summary>
	/// Sets exactly one of the three chain flags for index 1 to 3; any other index leaves them as
	/// they were.
	/// </summary>
	private void ShowSkillChain(int index)
	{
		if (index == 1)
		{
			Context.ShowFirstChain = true;
			Context.ShowSecondChain = false;
			Context.ShowThirdChain = false;
		}
		else if (index == 2)
		{
			Context.ShowFirstChain = false;
			Context.ShowSecondChain = true;
			Context.ShowThirdChain = false;
		}
		else if (index == 3)
		{
			Context.ShowFirstChain = false;
			Context.ShowSecondChain = false;
			Context.ShowThirdChain = true;
		}
	}

	/// <summary>
	/// Hides all ten PvP avatars and empties their level text. UpdateAvatarInfo only recomputes
	/// Level when it is empty, so clearing it makes the levels refresh for the next set of heroes.
	/// </summary>
	private void InitAvatarPvp()
	{
		Context.avatarInfo1.IsVisable = false;
		Context.avatarInfo2.IsVisable = false;
		Context.avatarInfo3.IsVisable = false;
		Context.avatarInfo4.IsVisable = false;
		Context.avatarInfo5.IsVisable = false;
		Context.avatarInfoEnemy1.IsVisable = false;
		Context.avatarInfoEnemy2.IsVisable = false;
		Context.avatarInfoEnemy3.IsVisable = false;
		Context.avatarInfoEnemy4.IsVisable = false;
		Context.avatarInfoEnemy5.IsVisable = false;
		Context.avatarInfo1.Level = string.Empty;
		Context.avatarInfo2.Level = string.Empty;
		Context.avatarInfo3.Level = string.Empty;
		Context.avatarInfo4.Level = string.Empty;
		Context.avatarInfo5.Level = string.Empty;
		Context.avatarInfoEnemy1.Level = string.Empty;
		Context.avatarInfoEnemy2.Level = string.Empty;
		Context.avatarInfoEnemy3.Level = string.Empty;
		Context.avatarInfoEnemy4.Level = string.Empty;
		Context.avatarInfoEnemy5.Level = string.Empty;
	}

	/// <summary>
	/// Caches the grid children and numbers avatars 1 to 3, then shows grid cells for the heroes
	/// saved in SaveLevelData. The avatars stay hidden until UpdateAvatarInfo makes them visible.
	/// </summary>
	private void InitAvatarInfo()
	{
		gridList = Grid.GetChildList();
		Context.avatarInfo1.IsVisable = false;
		Context.avatarInfo2.IsVisable = false;
		Context.avatarInfo3.IsVisable = false;
		Context.avatarInfo1.playerIndex = 1;
		Context.avatarInfo2.playerIndex = 2;
		Context.avatarInfo3.playerIndex = 3;
		RefreshAvatarGrid();
	}

	/// <summary>
	/// Shows a grid cell when its SaveLevelData player id is set and hides it otherwise, then
	/// repositions the grid so the visible cells close up. With isRefreshAll false, only the cell
	/// named "1", "2" or "3" changes; other names only reposition.
	/// </summary>
	public void RefreshAvatarGrid(bool isRefreshAll = true, string name = null)
	{
		List<Transform> gridChildren = gridList;
		if (isRefreshAll)
		{
			if (string.IsNullOrEmpty(MonoSingleton<SaveLevelData>.instance.player1Id))
			{
				gridChildren[0].gameObject.SetActive(false);
			}
			else
			{
				gridChildren[0].gameObject.SetActive(true);
			}
			if (string.IsNullOrEmpty(MonoSingleton<SaveLevelData>.instance.player2Id))
			{
				gridChildren[1].gameObject.SetActive(false);
			}
			else
			{
				gridChildren[1].gameObject.SetActive(true);
			}
			if (string.IsNullOrEmpty(MonoSingleton<SaveLevelData>.instance.player3Id))
			{
				gridChildren[2].gameObject.SetActive(false);
			}
			else
			{
				gridChildren[2].gameObject.SetActive(true);
			}
		}
		else
		{
			switch (name)
			{
			case "1":
				if (string.IsNullOrEmpty(MonoSingleton<SaveLevelData>.instance.player1Id))
				{
					gridChildren[0].gameObject.SetActive(false);
				}
				else
				{
					gridChildren[0].gameObject.SetActive(true);
				}
				break;
			case "2":
				if (string.IsNullOrEmpty(MonoSingleton<SaveLevelData>.instance.player2Id))
				{
					gridChildren[1].gameObject.SetActive(false);
				}
				else
				{
					gridChildren[1].gameObject.SetActive(true);
				}
				break;
			case "3":
				if (string.IsNullOrEmpty(MonoSingleton<SaveLevelData>.instance.player3Id))
				{
					gridChildren[2].gameObject.SetActive(false);
				}
				else
				{
					gridChildren[2].gameObject.SetActive(true);
				}
				break;
			}
		}
		Grid.Reposition();
	}

	/// <summary>
	/// Hides every cached cell, or one cell whose zero-based index is passed as name: "0" hides the
	/// first cell, unlike RefreshAvatarGrid's "1" to "3". name must parse as an int in range.
	/// </summary>
	public void HideAvatarGrid(bool isHideAllAvatar, string name = null)
	{
		List<Transform> gridChildren = gridList;
		if (isHideAllAvatar)
		{
			foreach (Transform item in gridChildren)
			{
				item.gameObject.SetActive(false);
			}
			return;
		}
		int index = int.Parse(name);
		gridChildren[index].gameObject.SetActive(false);
	}

	/// <summary>
	/// Tweens each occupied cell's alpha toward alphaValue and deactivates cells with no saved
	/// hero. Each occupied cell needs a TweenAlpha component.
	/// </summary>
	public void RefreshAvatarGridAlpha(float alphaValue)
	{
		List<Transform> gridChildren = gridList;
		if (string.IsNullOrEmpty(MonoSingleton<SaveLevelData>.instance.player1Id))
		{
			gridChildren[0].gameObject.SetActive(false);
		}
		else
		{
			TweenAlpha alphaTween = gridChildren[0].gameObject.GetComponent<TweenAlpha>();
			alphaTween.to = alphaValue;
			alphaTween.PlayForward();
		}
		if (string.IsNullOrEmpty(MonoSingleton<SaveLevelData>.instance.player2Id))
		{
			gridChildren[1].gameObject.SetActive(false);
		}
		else
		{
			TweenAlpha alphaTween = gridChildren[1].gameObject.GetComponent<TweenAlpha>();
			alphaTween.to = alphaValue;
			alphaTween.PlayForward();
		}
		if (string.IsNullOrEmpty(MonoSingleton<SaveLevelData>.instance.player3Id))
		{
			gridChildren[2].gameObject.SetActive(false);
		}
		else
		{
			TweenAlpha alphaTween = gridChildren[2].gameObject.GetComponent<TweenAlpha>();
			alphaTween.to = alphaValue;
			alphaTween.PlayForward();
		}
		Grid.Reposition();
	}

	/// <summary>
	/// Writes one hero's avatar. The slot comes from the root object name: "PlayerN" for own heroes
	/// and "EnemyN" for enemies, with N from 1 to 5. A name with neither word, a suffix that is not
	/// a number, or a number outside 1 to 5 returns without changes. Own slots 1 to 3 also drive
	/// the RunGo markers and the head widget sizes.
	/// </summary>
	public void UpdateAvatarInfo(AI ai)
	{
		int slot = 0;
		AvatarContext avatarContext = null;
		bool isEnemy = false;
		if (ai.GetRootGameObject().name.Contains("Player"))
		{
			isEnemy = false;
			if (!int.TryParse(ai.GetRootGameObject().name.Replace("Player", string.Empty), out slot))
			{
				return;
			}
		}
		else if (ai.GetRootGameObject().name.Contains("Enemy"))
		{
			isEnemy = true;
			if (!int.TryParse(ai.GetRootGameObject().name.Replace("Enemy", string.Empty), out slot))
			{
				return;
			}
		}
		if (!isEnemy)
		{
			if (slot == 1)
			{
				avatarContext = Context.avatarInfo1;
				// RunGo1 to RunGo3 follow ReadingSkillState, and RunGo4 to RunGo6 follow
				// CAwakeSKillState for the same three slots.
				if (RunGo1 != null)
				{
					if (ai.ReadingSkillState)
					{
						RunGo1.SetActive(true);
					}
					else
					{
						RunGo1.SetActive(false);
					}
				}
				if (RunGo4)
				{
					if (ai.CAwakeSKillState)
					{
						RunGo4.SetActive(true);
					}
					else
					{
						RunGo4.SetActive(false);
					}
				}
			}
			else if (slot == 2)
			{
				avatarContext = Context.avatarInfo2;
				if (RunGo2 != null)
				{
					if (ai.ReadingSkillState)
					{
						RunGo2.SetActive(true);
					}
					else
					{
						RunGo2.SetActive(false);
					}
				}
				if (RunGo5)
				{
					if (ai.CAwakeSKillState)
					{
						RunGo5.SetActive(true);
					}
					else
					{
						RunGo5.SetActive(false);
					}
				}
			}
			else if (slot == 3)
			{
				avatarContext = Context.avatarInfo3;
				if (RunGo3 != null)
				{
					if (ai.ReadingSkillState)
					{
						RunGo3.SetActive(true);
					}
					else
					{
						RunGo3.SetActive(false);
					}
				}
				if (RunGo6)
				{
					if (ai.CAwakeSKillState)
					{
						RunGo6.SetActive(true);
					}
					else
					{
						RunGo6.SetActive(false);
					}
				}
			}
			else if (slot == 4)
			{
				avatarContext = Context.avatarInfo4;
			}
			else
			{
				if (slot != 5)
				{
					return;
				}
				avatarContext = Context.avatarInfo5;
			}
			// LightFight clears the respawn overlay on every update, so DealWithDieIcon has to run
			// after this method for the overlay to stay visible.
			if (MonoSingleton<GameControl>.instance.gameType == GameType.LightFight)
			{
				avatarContext.head_die_Bg = 0f;
				avatarContext.head_die_time = string.Empty;
			}
		}
		else if (slot == 1)
		{
			avatarContext = Context.avatarInfoEnemy1;
		}
		else if (slot == 2)
		{
			avatarContext = Context.avatarInfoEnemy2;
		}
		else if (slot == 3)
		{
			avatarContext = Context.avatarInfoEnemy3;
		}
		else if (slot == 4)
		{
			avatarContext = Context.avatarInfoEnemy4;
		}
		else
		{
			if (slot != 5)
			{
				return;
			}
			avatarContext = Context.avatarInfoEnemy5;
		}
		MonoSingleton<LevelManager>.instance.SetBuffIcons(ai, avatarContext.BuffIcons);
		// HpLabel reads as hp/MaxHp, for example "450/1200" with HpProgressValue 0.375.
		avatarContext.HpProgressValue = ai.status.hp / (float)ai.MaxHp;
		avatarContext.HpLabel = ai.status.hp + "/" + ai.MaxHp;
		// The binding stores the inverse of IsChangeModel. The power bar eases toward the skill
		// ratio only outside changed form and is hidden inside it.
		avatarContext.IsChangeModel = !ai.IsChangeModel;
		if (!ai.IsChangeModel)
		{
			avatarContext.MagicPowerProgress = Mathf.Lerp(avatarContext.MagicPowerProgress, ai.status.skillPoint / ai.MaxSkillPoint, 4f * Time.deltaTime);
			avatarContext.ShowPowerProgress = true;
		}
		else
		{
			avatarContext.ShowPowerProgress = false;
		}
		// Level is computed once per avatar and kept while it is non-empty. Teaching heroes read
		// it from the teaching table; others convert experience to a level. Experience comes from
		// the guild PvP table in Guild_Pvp, from the own roles for own heroes and from the PvP
		// roles for enemies. A failed parse counts as 0 experience.
		if (string.IsNullOrEmpty(avatarContext.Level))
		{
			if (ai.data.isTeachHero)
			{
				avatarContext.Level = "LV" + DataSingleton<TeachSceneMgr>.instance._GetValueByPropertyName(ai.data.heroID, TeachSceneKey.heroLv);
			}
			else
			{
				int heroExp = 0;
				string expValue;
				if (MonoSingleton<GameControl>.instance.gameType == GameType.Guild_Pvp)
				{
					expValue = DataSingleton<GuildPvpMgr>.instance.GetHeroDataByEnum(ai.data.heroID, UserRolesKey.exp, isEnemy);
					int.TryParse(expValue, out heroExp);
				}
				else if (!isEnemy)
				{
					expValue = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(ai.data.heroID, UserRolesKey.exp + string.Empty);
					int.TryParse(expValue, out heroExp);
				}
				else
				{
					expValue = DataSingleton<PvpUserRolesMgr>.instance._GetValueByPropertyName(ai.data.heroID, UserRolesKey.exp + string.Empty);
					int.TryParse(expValue, out heroExp);
				}
				avatarContext.Level = "LV " + DataSingleton<ExpMgr>.instance.GetLevelByExp(heroExp, ExpKey.heroExp);
			}
		}
		// Outside the PvP-like modes, the bar sprite is skillPointBar2 when
		// LevelManager.PlayerState holds 1 for "Player" plus the slot, and skillPointBar1 in every
		// other case.
		if (MonoSingleton<GameControl>.instance.gameType != GameType.PVP && MonoSingleton<GameControl>.instance.gameType != GameType.GuildProtoss && MonoSingleton<GameControl>.instance.gameType != GameType.Lord_Pvp && MonoSingleton<GameControl>.instance.gameType != GameType.Friend_Pvp && MonoSingleton<GameControl>.instance.gameType != GameType.WorldBossUserRob)
		{
			if (MonoSingleton<LevelManager>.instance.PlayerState.ContainsKey("Player" + slot))
			{
				if (MonoSingleton<LevelManager>.instance.PlayerState["Player" + slot] == 1)
				{
					avatarContext.SkillPointSprite = "skillPointBar2";
				}
				else
				{
					avatarContext.SkillPointSprite = "skillPointBar1";
				}
			}
			else
			{
				avatarContext.SkillPointSprite = "skillPointBar1";
			}
		}
		string heroCid = null;
		string text2 = null;
		int starLv = 1;
		// Star level, cid and portrait come from the teaching table for teaching heroes, from
		// GuildPvpMgr in Guild_Pvp, and from the roles tables otherwise; enemies use the PvP skin
		// icon. int.Parse throws if the star value is not a number.
		if (ai.data.isTeachHero)
		{
			heroCid = DataSingleton<TeachSceneMgr>.instance._GetValueByPropertyName(ai.data.heroID, TeachSceneKey.hcid.ToString());
			avatarContext.IconName = ((!isEnemy) ? DataSingleton<HeroSkinMgr>.instance.GetSkinIcon(heroCid) : DataSingleton<PvpUserRolesMgr>.instance.GetHeroSkinIcon(heroCid));
			starLv = int.Parse(DataSingleton<RoleMgr>.instance._GetValueByPropertyName(heroCid, RoleKey.star));
		}
		else
		{
			starLv = int.Parse(MonoSingleton<GameControl>.instance.gameType == GameType.Guild_Pvp ? DataSingleton<GuildPvpMgr>.instance.GetHeroDataByEnum(UserRolesKey.starlv, ai) : DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(ai.data.heroID, UserRolesKey.starlv.ToString(), isEnemy));
			if (MonoSingleton<GameControl>.instance.gameType == GameType.Guild_Pvp)
			{
				heroCid = DataSingleton<GuildPvpMgr>.instance.GetHeroDataByEnum(UserRolesKey.cid, ai);
				avatarContext.IconName = DataSingleton<GuildPvpMgr>.instance.GetHeroSkinIcon(ai);
			}
			else
			{
				heroCid = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(ai.data.heroID, UserRolesKey.cid + string.Empty, isEnemy);
				avatarContext.IconName = ((!isEnemy) ? DataSingleton<UserRolesMgr>.instance.GetSkinInforByCid(heroCid, HeroSkinKey.icon) : DataSingleton<PvpUserRolesMgr>.instance.GetHeroSkinIcon(heroCid));
			}
		}
		// heroCid.Substring(2, 4) needs a cid of at least six characters, and the frame sprite uses
		// the cid's last character.
		text2 = heroCid.Substring(2, 4);
		avatarContext.HeroState = Tools.GetHeroBoxByStarLv(starLv);
		avatarContext.HeroStateBg = "head_box0" + heroCid.Substring(heroCid.Length - 1, 1) + "b";
		// An awakened career overrides the portrait chosen above.
		if (ai.AwakeHeroCareer != 0)
		{
			avatarContext.IconName = DataSingleton<TalentAwakeSecondMgr>.instance.GetAwakeValue(ai.AwakeHeroCareer.ToString(), TalentAwakeSecondKey.image);
		}
		// The hero in front is selected and its head widgets grow to 100 and 80 pixels, while the
		// others shrink to 94 and 74. Only avatars 1 to 3 have these widgets.
		if (ai._aniCtrl.PositionCode == 1)
		{
			avatarContext.IsSelect = true;
			if (avatarContext == Context.avatarInfo1)
			{
				if (HeadBox1)
				{
					HeadBox1.width = 100;
					HeadBox1.height = 100;
				}
				if (HeadIcon1)
				{
					HeadIcon1.width = 80;
					HeadIcon1.height = 80;
				}
				if (Headbag1)
				{
					Headbag1.width = 80;
					Headbag1.height = 80;
				}
			}
			if (avatarContext == Context.avatarInfo2)
			{
				if (HeadBox2)
				{
					HeadBox2.width = 100;
					HeadBox2.height = 100;
				}
				if (HeadIcon2)
				{
					HeadIcon2.width = 80;
					HeadIcon2.height = 80;
				}
				if (Headbag2)
				{
					Headbag2.width = 80;
					Headbag2.height = 80;
				}
			}
			if (avatarContext == Context.avatarInfo3)
			{
				if (HeadBox3)
				{
					HeadBox3.width = 100;
					HeadBox3.height = 100;
				}
				if (HeadIcon3)
				{
					HeadIcon3.width = 80;
					HeadIcon3.height = 80;
				}
				if (Headbag3)
				{
					Headbag3.width = 80;
					Headbag3.height = 80;
				}
			}
		}
		else
		{
			avatarContext.IsSelect = false;
			if (avatarContext == Context.avatarInfo1)
			{
				if (HeadBox1)
				{
					HeadBox1.width = 94;
					HeadBox1.height = 94;
				}
				if (HeadIcon1)
				{
					HeadIcon1.width = 74;
					HeadIcon1.height = 74;
				}
				if (Headbag1)
				{
					Headbag1.width = 74;
					Headbag1.height = 74;
				}
			}
			if (avatarContext == Context.avatarInfo2)
			{
				if (HeadBox2)
				{
					HeadBox2.width = 94;
					HeadBox2.height = 94;
				}
				if (HeadIcon2)
				{
					HeadIcon2.width = 74;
					HeadIcon2.height = 74;
				}
				if (Headbag2)
				{
					Headbag2.width = 74;
					Headbag2.height = 74;
				}
			}
			if (avatarContext == Context.avatarInfo3)
			{
				if (HeadBox3)
				{
					HeadBox3.width = 94;
					HeadBox3.height = 94;
				}
				if (HeadIcon3)
				{
					HeadIcon3.width = 74;
					HeadIcon3.height = 74;
				}
				if (Headbag3)
				{
					Headbag3.width = 74;
					Headbag3.height = 74;
				}
			}
		}
		if (MonoSingleton<GameControl>.instance.gameType != GameType.PVP && MonoSingleton<GameControl>.instance.gameType != GameType.GuildProtoss && MonoSingleton<GameControl>.instance.gameType != GameType.Lord_Pvp && MonoSingleton<GameControl>.instance.gameType != GameType.Friend_Pvp && MonoSingleton<GameControl>.instance.gameType != GameType.WorldBossUserRob)
		{
			// The awakening bar depends on the hero's state. In normal form it fills with skill
			// points (awaken02), and the button turns active only when the points are full and
			// non-zero. During the second change it shows the remaining change time (awaken04). In
			// changed form it shows the change time and countdown (awaken03), with the button
			// active while the second awakening skill is unreleased.
			if (!ai.IsDead())
			{
				if (!ai.IsChangeModel)
				{
					avatarContext.PlaneBg = "panel_role";
					avatarContext.IsShowChangeModelTime = false;
					if (!ai.IsChangeModelSecond)
					{
						avatarContext.ProgressIcon = "awaken02";
						avatarContext.SkillPointProgress = Mathf.Lerp(avatarContext.SkillPointProgress, ai.status.skillPoint / ai.MaxSkillPoint, 4f * Time.deltaTime);
						if (ai.status.skillPoint == ai.MaxSkillPoint && ai.status.skillPoint != 0f)
						{
							avatarContext.AwakeIcon = "button_change";
						}
						else
						{
							avatarContext.AwakeIcon = "button_change_gray";
						}
					}
					else
					{
						avatarContext.ProgressIcon = "awaken04";
						float changeProgress = ai.ChangeTime / ai.MaxChangeTime;
						avatarContext.SkillPointProgress = changeProgress;
						avatarContext.AwakeIcon = "button_change_gray";
					}
				}
				else
				{
					avatarContext.IsShowChangeModelTime = true;
					avatarContext.ProgressIcon = "awaken03";
					avatarContext.PlaneBg = "panel_role02";
					avatarContext.ChangeTime = ((int)ai.ChangeTime).ToString();
					float changeProgress = ai.ChangeTime / ai.MaxChangeTime;
					avatarContext.SkillPointProgress = changeProgress;
					if (Tools.NoReleasedSecondAwakeSkill(slot.ToString(), true))
					{
						avatarContext.AwakeIcon = "button_change02";
					}
					else
					{
						avatarContext.AwakeIcon = "button_change02_gray";
					}
				}
			}
			else
			{
				// A dead hero gets an empty bar and the normal panel here; the bar is set back to
				// full further down.
				avatarContext.SkillPointProgress = 0f;
				avatarContext.PlaneBg = "panel_role";
				if (ai.IsChangeModel)
				{
					avatarContext.AwakeIcon = "button_change_gray";
				}
			}
		}
		// Only a living hero in front is scaled up.
		if (ai._aniCtrl.PositionCode == 1 && !ai.IsDead())
		{
			avatarContext.Scale(true);
		}
		else
		{
			avatarContext.Scale(false);
		}
		if (ai.IsDead())
		{
			// In the Midas modes, a dead hero is not drawn as dead while HeroIds exists and
			// RemainPlayerCount is above 0; elsewhere it is drawn dead and deselected.
			if (MonoSingleton<GameControl>.instance.gameType == GameType.Midas_Pve || MonoSingleton<GameControl>.instance.gameType == GameType.Midas_Pvp)
			{
				if (MonoSingleton<InitPlayer>.instance.HeroIds != null && MonoSingleton<InitPlayer>.instance.RemainPlayerCount > 0)
				{
					avatarContext.IsDie = false;
				}
				else
				{
					avatarContext.IsDie = true;
				}
			}
			else
			{
				avatarContext.IsDie = true;
				avatarContext.IsSelect = false;
			}
			avatarContext.SkillPointProgress = 1f;
		}
		else
		{
			avatarContext.IsDie = false;
		}
		// The avatar becomes visible only here, after every field above has been set.
		avatarContext.IsVisable = true;
	}

	/// <summary>
	/// Shows the respawn state on own avatar Index (1 to 3; any other value leaves avatarContext
	/// null). The avatar is not drawn dead and is deselected, with progress as the overlay fill,
	/// TimeTxt as its text, and an empty HP bar.
	/// </summary>
	public void DealWithDieIcon(int Index, float progress, string TimeTxt)
	{
		AvatarContext avatarContext = null;
		switch (Index)
		{
		case 1:
			avatarContext = Context.avatarInfo1;
			break;
		case 2:
			avatarContext = Context.avatarInfo2;
			break;
		case 3:
			avatarContext = Context.avatarInfo3;
			break;
		}
		avatarContext.IsDie = false;
		avatarContext.IsSelect = false;
		avatarContext.head_die_time = TimeTxt;
		avatarContext.head_die_Bg = progress;
		avatarContext.HpProgressValue = 0f;
	}

	/// <summary>
	/// Routes a hero's skill markers to the blue and yellow objects of slot 1, 2 or 3; any other
	/// index does nothing.
	/// </summary>
	private void UpdateSkillEffect(AI ai, int Index)
	{
		switch (Index)
		{
		case 1:
			DealWithSkillEffect(BlueLine1, YellowLine1, BlueProgress1, YellowProgress1, ai);
			break;
		case 2:
			DealWithSkillEffect(BlueLine2, YellowLine2, BlueProgress2, YellowProgress2, ai);
			break;
		case 3:
			DealWithSkillEffect(BlueLine3, YellowLine3, BlueProgress3, YellowProgress3, ai);
			break;
		}
	}

	/// <summary>
	/// Blue shows skill-point charge outside changed form, and yellow shows the remaining change
	/// time inside it. The marker y runs from -34 to 32: with half the skill points, the blue line
	/// sits at -34 + 66 × 0.5 = -1. The yellow line starts at 32 with full change time and reaches
	/// -1 at half. Both lines are hidden when their bar is empty or full, and the blue bar
	/// disappears once skill points are full.
	/// </summary>
	private void DealWithSkillEffect(GameObject BlueLine, GameObject YellowLine, GameObject BlueProgress, GameObject YellowProgress, AI ai)
	{
		if (ai.status.hp <= 0)
		{
			BlueLine.SetActive(false);
			YellowLine.SetActive(false);
			BlueProgress.SetActive(false);
			YellowProgress.SetActive(false);
		}
		if (!ai.IsChangeModel && !ai.IsDead())
		{
			BlueProgress.SetActive(true);
			YellowProgress.SetActive(false);
			YellowLine.SetActive(false);
			if (ai.status.skillPoint > 0f && ai.status.skillPoint < ai.MaxSkillPoint)
			{
				BlueLine.SetActive(true);
				BlueLine.transform.localPosition = new Vector3(153f, -34f + 66f * ai.status.skillPoint / ai.MaxSkillPoint, 0f);
			}
			else
			{
				BlueLine.SetActive(false);
				if (ai.status.skillPoint == ai.MaxSkillPoint)
				{
					BlueProgress.SetActive(false);
				}
			}
		}
		else if (ai.IsChangeModel && !ai.IsDead())
		{
			BlueProgress.SetActive(false);
			YellowProgress.SetActive(true);
			BlueLine.SetActive(false);
			if (ai.ChangeTime > 0f && ai.ChangeTime < ai.MaxChangeTime)
			{
				YellowLine.SetActive(true);
				YellowLine.transform.localPosition = new Vector3(153f, 32f - 66f * (1f - ai.ChangeTime / ai.MaxChangeTime), 0f);
			}
			else
			{
				YellowLine.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Saves the controller's state per account as its integer value and sets exactly one of the
	/// three mode flags. It updates the effect objects only when the auto-fight control is shown.
	/// It runs on the ChangeAutoFightState event and at the end of SwitchAutoFightState.
	/// </summary>
	private void SetAutoFightState()
	{
		PlayerPrefs.SetString("AutoFightState" + DataSingleton<UserMgr>.instance.account, ((int)controlAutoFight.autoFightState).ToString());
		switch (controlAutoFight.autoFightState)
		{
		case AutoFightState.manual:
			Context.IsSelfFight = true;
			Context.IsAutoFight = false;
			Context.IsHalfAutoFight = false;
			break;
		case AutoFightState.auto:
			Context.IsSelfFight = false;
			Context.IsAutoFight = true;
			Context.IsHalfAutoFight = false;
			break;
		case AutoFightState.halfAuto:
			Context.IsSelfFight = false;
			Context.IsAutoFight = false;
			Context.IsHalfAutoFight = true;
			break;
		}
		if (!Context.IsShowAutoFight)
		{
			return;
		}
		ControllerFightEffect(controlAutoFight.autoFightState);
	}

	/// <summary>
	/// Applies the effect objects for the saved state, or for manual when nothing is saved. The
	/// stored string is the integer written by SetAutoFightState; int.Parse throws on anything
	/// else.
	/// </summary>
	public void InitAutoFightEffect()
	{
		if (!PlayerPrefs.HasKey("AutoFightState" + DataSingleton<UserMgr>.instance.account))
		{
			ControllerFightEffect(AutoFightState.manual);
			return;
		}
		int stateValue = int.Parse(PlayerPrefs.GetString("AutoFightState" + DataSingleton<UserMgr>.instance.account));
		AutoFightState savedState = (AutoFightState)stateValue;
		ControllerFightEffect(savedState);
	}

	/// <summary>
	/// Manual hides both indicators, halfAuto shows only IsHalfGo, and auto shows only AutoGO; null
	/// objects are skipped.
	/// </summary>
	public void ControllerFightEffect(AutoFightState afs)
	{
		switch (afs)
		{
		case AutoFightState.manual:
			if (IsHalfGo)
			{
				IsHalfGo.SetActive(false);
			}
			if (AutoGO)
			{
				AutoGO.SetActive(false);
			}
			break;
		case AutoFightState.halfAuto:
			if (IsHalfGo)
			{
				IsHalfGo.SetActive(true);
			}
			if (AutoGO)
			{
				AutoGO.SetActive(false);
			}
			break;
		case AutoFightState.auto:
			if (IsHalfGo)
			{
				IsHalfGo.SetActive(false);
			}
			if (AutoGO)
			{
				AutoGO.SetActive(true);
			}
			break;
		}
	}

	/// <summary>
	/// Advances the auto-fight state, or sets it from formalIndex, and wraps anything above the
	/// limit to 0. The limit is 2, or 1 during the first fight of missions 10100 to 10102. With no
	/// argument, state 2 becomes 3 and wraps to 0; in those first fights the state alternates
	/// between 0 and 1.
	/// </summary>
	public void SwitchAutoFightState(string formalIndex = null)
	{
		int state = (int)controlAutoFight.autoFightState;
		int maxState = 2;
		for (int i = 0; i < 3; i++)
		{
			if (MonoSingleton<GameControl>.instance.missionId == "1010" + i && MonoSingleton<LevelManager>.instance.isFirstFight)
			{
				maxState = 1;
				break;
			}
		}
		if (formalIndex == null)
		{
			state++;
		}
		else
		{
			state = int.Parse(formalIndex);
		}
		if (state > maxState)
		{
			state = 0;
		}
		controlAutoFight.autoFightState = (AutoFightState)state;
		// While heroes are gathered, a follow request is broadcast before the new state is saved
		// and shown.
		if (MonoSingleton<LevelManager>.instance.IsGather)
		{
			Messenger.Broadcast("FollowOnePlayer");
		}
		SetAutoFightState();
		Debug.Log("切换自动加速:" + controlAutoFight.autoFightState);
	}

	/// <summary>
	/// Counts Constant.PvpTime down once per second of game time, showing each value from the start
	/// down to 0, then ends the PvP match with false. A PvpTime of 3 shows 3, 2, 1, 0 and ends
	/// after four waits. Game over stops the count without calling PvpOver, and the PvpOver handler
	/// stops it by name.
	/// </summary>
	private IEnumerator CountPvpRemainTime()
	{
		pvpRemainTime = Constant.PvpTime;
		do
		{
			if (MonoSingleton<LevelManager>.instance.IsGameOvers)
			{
				yield break;
			}
			Context.PvpRemainTime = Tools.FormatSecond(pvpRemainTime);
			pvpRemainTime--;
			yield return new WaitForSeconds(1f);
		}
		while (pvpRemainTime >= 0);
		MonoSingleton<LevelManager>.instance.PvpOver(false);
	}

	/// <summary>
	/// Round countdown for New_Pvp. Each tick first waits while the fight has not started or a
	/// movie is playing, so that time is not counted. When time runs out, the number of finished
	/// rounds (WinRound plus DefeatRound) picks the timeout loss: 0 gives 1, 1 gives 2 and 2 gives
	/// 3. Three or more finished rounds do nothing.
	/// </summary>
	private IEnumerator CountGodPvpRemainTime()
	{
		pvpRemainTime = Constant.GodPvpTime;
		Context.PvpRemainTime = Tools.FormatSecond(pvpRemainTime);
		do
		{
			while (!MonoSingleton<LevelManager>.instance.FightStart)
			{
				yield return null;
			}
			while (MonoSingleton<LevelManager>.instance.isPlayMovie)
			{
				yield return null;
			}
			if (MonoSingleton<LevelManager>.instance.IsGameOvers)
			{
				yield break;
			}
			Context.PvpRemainTime = Tools.FormatSecond(pvpRemainTime);
			pvpRemainTime--;
			yield return new WaitForSeconds(1f);
		}
		while (pvpRemainTime >= 0);
		Debuger.Log("GameControl.instance.WinRound + GameControl.instance.DefeatRound : " + MonoSingleton<GameControl>.instance.WinRound + "   " + MonoSingleton<GameControl>.instance.DefeatRound);
		if (MonoSingleton<GameControl>.instance.WinRound + MonoSingleton<GameControl>.instance.DefeatRound == 0)
		{
			MonoSingleton<LevelManager>.instance.GodPvpTimeOverLose(1);
		}
		else if (MonoSingleton<GameControl>.instance.WinRound + MonoSingleton<GameControl>.instance.DefeatRound == 1)
		{
			MonoSingleton<LevelManager>.instance.GodPvpTimeOverLose(2);
		}
		else if (MonoSingleton<GameControl>.instance.WinRound + MonoSingleton<GameControl>.instance.DefeatRound == 2)
		{
			MonoSingleton<LevelManager>.instance.GodPvpTimeOverLose(3);
		}
	}

	/// <summary>
	/// Restarts the round countdown. The coroutine reloads pvpRemainTime from Constant.GodPvpTime,
	/// so the full time starts over. Both calls use the name because StopCoroutine(string) stops
	/// only coroutines started by name.
	/// </summary>
	public void ResetGodPvpCountDown()
	{
		StopCoroutine("CountGodPvpRemainTime");
		StartCoroutine("CountGodPvpRemainTime");
	}

	/// <summary>
	/// Stops the normal PvP countdown when the match ends, so it cannot later report a timeout.
	/// </summary>
	private void PvpOver(PvpCallBackData data)
	{
		StopCoroutine("CountPvpRemainTime");
	}

	/// <summary>
	/// At the end of an awakening effect during teaching step 1_3, starts the delayed skill-button
	/// lesson. It is started by name, with the AI passed as its one argument.
	/// </summary>
	private void AwakeUpEffect(AI ai, bool isBegin)
	{
		if (!isBegin && Tools.IsTeach() && MonoSingleton<TeachManager>.instance.lastStepId == "1_3")
		{
			StartCoroutine("YieldChangeModeSkillTeach", ai);
		}
	}

	/// <summary>
	/// After 0.3 s of game time, and only if step 1_3 is still current and the AI is an own
	/// "PlayerN" hero, binds step 1_3_1 to that slot's normal skill button. It then resets the
	/// hero's skills and opens the step. This path does not use addTeachFightButtonList, so it is
	/// not limited to one run, and the button must have an NguiOnClickBinding child.
	/// </summary>
	private IEnumerator YieldChangeModeSkillTeach(AI ai)
	{
		yield return new WaitForSeconds(0.3f);
		if (!(MonoSingleton<TeachManager>.instance.lastStepId == "1_3") || !ai.GetRootGameObject().name.Contains("Player"))
		{
			yield break;
		}
		string playerIndexStr = ai.GetRootGameObject().name.Replace("Player", string.Empty);
		int index = 0;
		if (int.TryParse(playerIndexStr, out index))
		{
			SkillBtn skillBtn = null;
			if (index == 1)
			{
				skillBtn = skillBtn1;
			}
			else if (index == 2)
			{
				skillBtn = skillBtn2;
			}
			else if (index == 3)
			{
				skillBtn = skillBtn3;
			}
			if (skillBtn != null)
			{
				NguiOnClickBinding binding = skillBtn.GetComponentInChildren<NguiOnClickBinding>();
				TeachFightButton teachFightButton = binding.transform.GetComponent<TeachFightButton>();
				if (teachFightButton == null)
				{
					teachFightButton = binding.transform.gameObject.AddComponent<TeachFightButton>();
				}
				teachFightButton.stepID = "1_3_1";
				ai._skillManager.ResetSkill();
				MonoSingleton<TeachManager>.instance.OpenStep("1_3_1");
			}
		}
	}

	/// <summary>
	/// Shows or hides own cell 1, 2 or 3 by the panel name "Player1" to "Player3", reading the
	/// grid's children afresh rather than from the cached list. Other names do nothing.
	/// </summary>
	public void ShowBottomHeroPanel(string panelName, bool isShow)
	{
		List<Transform> gridChildren = Grid.GetChildList();
		if (panelName == "Player1")
		{
			NGUITools.SetActive(gridChildren[0].gameObject, isShow);
		}
		if (panelName == "Player2")
		{
			NGUITools.SetActive(gridChildren[1].gameObject, isShow);
		}
		if (panelName == "Player3")
		{
			NGUITools.SetActive(gridChildren[2].gameObject, isShow);
		}
	}

	/// <summary>
	/// Rebuilds the reserve-hero strip for the requested side, or for both sides.
	/// </summary>
	private void RefreshHead(RefreshHeadType type)
	{
		if (type == RefreshHeadType.player || type == RefreshHeadType.all)
		{
			RefreshHeadCollection(true);
		}
		if (type == RefreshHeadType.enemy || type == RefreshHeadType.all)
		{
			RefreshHeadCollection(false);
		}
	}

	/// <summary>
	/// Clears and refills one side's head collection from InitPlayer's hero ids. Outside New_Pvp,
	/// ids at positions up to the dead-hero position are skipped, and the remaining count fills the
	/// reserve label: with diePos 0 and four ids, positions 1 to 3 are added and the label gets 3.
	/// New_Pvp lists every id, shows no label, and puts the node on the box sprite instead of the
	/// background.
	/// </summary>
	private void RefreshHeadCollection(bool isPlayer)
	{
		Collection<UIFightTeamHead> collection = ((!isPlayer) ? Context.EnemyHeadCollection : Context.MyHeadCollection);
		List<string> heroIds = ((!isPlayer) ? MonoSingleton<InitPlayer>.instance.EnemyHeroIds : MonoSingleton<InitPlayer>.instance.HeroIds);
		int diePos = 0;
		if (MonoSingleton<GameControl>.instance.gameType != GameType.New_Pvp)
		{
			diePos = ((!isPlayer) ? MonoSingleton<InitPlayer>.instance.DieEnemyPos : MonoSingleton<InitPlayer>.instance.DieHeroPos);
		}
		collection.Clear();
		for (int i = 0; i < heroIds.Count; i++)
		{
			if (MonoSingleton<GameControl>.instance.gameType != GameType.New_Pvp)
			{
				if (diePos >= i)
				{
					continue;
				}
				string heroId = heroIds[i];
				string cid = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(heroId, UserRolesKey.cid.ToString(), !isPlayer);
				string skinId = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(heroId, UserRolesKey.skinId.ToString(), !isPlayer);
				string icon = DataSingleton<HeroSkinMgr>.instance._GetValueByPropertyName(skinId, HeroSkinKey.icon);
				string node = ((!string.IsNullOrEmpty(DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(heroId, UserRolesKey.node + string.Empty))) ? DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(heroId, UserRolesKey.node + string.Empty) : "1");
				UIFightTeamHead head = new UIFightTeamHead();
				head.Icon = icon;
				head.HeroBg = "head_box0" + cid.Substring(cid.Length - 1, 1) + node + "b";
				head.HeroBox = "head_box0" + cid.Substring(cid.Length - 1, 1) + "a";
				collection.Add(head);
				continue;
			}
			string newPvpHeroId = heroIds[i];
			string newPvpCid = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(newPvpHeroId, UserRolesKey.cid.ToString(), !isPlayer);
			string newPvpSkinId = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(newPvpHeroId, UserRolesKey.skinId.ToString(), !isPlayer);
			string newPvpIcon = DataSingleton<HeroSkinMgr>.instance._GetValueByPropertyName(newPvpSkinId, HeroSkinKey.icon);
			string newPvpNode = ((!string.IsNullOrEmpty(DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(newPvpHeroId, UserRolesKey.node + string.Empty))) ? DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(newPvpHeroId, UserRolesKey.node + string.Empty) : "1");
			UIFightTeamHead newPvpHead = new UIFightTeamHead();
			newPvpHead.Icon = newPvpIcon;
			newPvpHead.HeroBg = "head_box0" + newPvpCid.Substring(newPvpCid.Length - 1, 1) + "b";
			newPvpHead.HeroBox = "head_box0" + newPvpCid.Substring(newPvpCid.Length - 1, 1) + newPvpNode + "a";
			collection.Add(newPvpHead);
		}
		if (MonoSingleton<GameControl>.instance.gameType != GameType.New_Pvp)
		{
			if (isPlayer)
			{
				Context.MyRemainPlayer = DataSingleton<LocalizationMgr>.instance.GetValue("候补剩余{0}人", collection.Count);
			}
			else
			{
				Context.EnemyRemainPlayer = DataSingleton<LocalizationMgr>.instance.GetValue("候补剩余{0}人", collection.Count);
			}
		}
	}

	/// <summary>
	/// Spawns the awakened model of an unused summon at a random point near its owner and marks the
	/// summon used. The last unused entry with the given PlayerIndex is taken, and the owner is
	/// found by name among Players or MonsterAIs. Nothing is spawned when no entry matches, no
	/// owner is found, or the model prefab does not load.
	/// </summary>
	public void NReleaseSummonSkill(int PlayerIndex, bool IsPlayer)
	{
		// Vector3.zero scaled is still the origin, so this sentinel is the origin; spawnPos stays
		// there when no owner name matches.
		Vector3 spawnPos = Vector3.zero * 99999f;
		SummonSkillData summonSkillData = null;
		if (IsPlayer)
		{
			for (int i = 0; i < MonoSingleton<InitPlayer>.instance.PlayerSummonSkillData.Count; i++)
			{
				SummonSkillData playerSummon = MonoSingleton<InitPlayer>.instance.PlayerSummonSkillData[i];
				if (playerSummon.PlayerIndex == PlayerIndex && playerSummon.NoSummon)
				{
					summonSkillData = MonoSingleton<InitPlayer>.instance.PlayerSummonSkillData[i];
				}
			}
			for (int j = 0; summonSkillData != null && j < MonoSingleton<LevelManager>.instance.Players.Length; j++)
			{
				if (MonoSingleton<LevelManager>.instance.Players[j].name == summonSkillData.PlayerName)
				{
					spawnPos = RandomPosition(MonoSingleton<LevelManager>.instance.Players[j].transform.position);
				}
			}
		}
		else
		{
			for (int k = 0; k < MonoSingleton<InitPlayer>.instance.MonsterSummonSkillData.Count; k++)
			{
				SummonSkillData monsterSummon = MonoSingleton<InitPlayer>.instance.MonsterSummonSkillData[k];
				if (monsterSummon.PlayerIndex == PlayerIndex && monsterSummon.NoSummon)
				{
					summonSkillData = MonoSingleton<InitPlayer>.instance.MonsterSummonSkillData[k];
				}
			}
			for (int l = 0; summonSkillData != null && l < MonoSingleton<LevelManager>.instance.MonsterAIs.Length; l++)
			{
				if (MonoSingleton<LevelManager>.instance.MonsterAIs[l].GetRootGameObject().name == summonSkillData.PlayerName)
				{
					spawnPos = RandomPosition(MonoSingleton<LevelManager>.instance.MonsterAIs[l].transform.position);
				}
			}
		}
		if (summonSkillData == null)
		{
			Debug.Log("aaaabbbbb PlayerIndex=" + PlayerIndex + ";IsPlayer=" + IsPlayer);
			return;
		}
		if (spawnPos == Vector3.zero * 99999f)
		{
			return;
		}
		string awakeValue = DataSingleton<TalentAwakeSecondMgr>.instance.GetAwakeValue(summonSkillData.PlayerAI.data.heroCareer + string.Empty, TalentAwakeSecondKey.model);
		// The prefab path is "Roles/Players/" plus the awakening model of the owner's career. The
		// bundle is unloaded after the prefab object is obtained and before the prefab is
		// instantiated.
		GameObject summonPrefab = MonoSingleton<ResourceManager>.instance.Load("Roles/Players/" + awakeValue, typeof(GameObject), false, false) as GameObject;
		if (summonPrefab == null)
		{
			return;
		}
		MonoSingleton<AssetBundleLoadMgr>.instance.Unload("Roles/Players/" + awakeValue);
		GameObject summonObj = UnityEngine.Object.Instantiate(summonPrefab, spawnPos, summonPrefab.transform.rotation) as GameObject;
		AI summonAI = summonObj.GetComponentInChildren<AI>();
		// Enemy summons, and any summon in these PvP modes, get their Targeted child replaced by a
		// new AI/Targeted_Pvp instance named Targeted at the AI's origin, and are tagged by side.
		// Other own summons keep the prefab's marker and are tagged Player.
		if (!IsPlayer || MonoSingleton<GameControl>.instance.gameType == GameType.PVP || MonoSingleton<GameControl>.instance.gameType == GameType.Friend_Pvp || MonoSingleton<GameControl>.instance.gameType == GameType.GuildProtoss || MonoSingleton<GameControl>.instance.gameType == GameType.New_Pvp || MonoSingleton<GameControl>.instance.gameType == GameType.Lord_Pvp)
		{
			Transform targeted = summonAI.transform.Find("Targeted");
			if (targeted != null)
			{
				UnityEngine.Object.DestroyImmediate(targeted.gameObject);
			}
			string targetedPath = string.Empty;
			targetedPath = "AI/Targeted_Pvp";
			GameObject targetedPrefab = MonoSingleton<ResourceManager>.instance.Load(targetedPath, typeof(GameObject), false, false) as GameObject;
			GameObject targetedObj = UnityEngine.Object.Instantiate(targetedPrefab) as GameObject;
			MonoSingleton<AssetBundleLoadMgr>.instance.Unload(targetedPath);
			targetedObj.name = "Targeted";
			targetedObj.transform.parent = summonAI.transform;
			targetedObj.transform.localPosition = Vector3.zero;
			if (!IsPlayer)
			{
				summonObj.tag = "Monster";
			}
			else
			{
				summonObj.tag = "Player";
			}
		}
		else
		{
			summonObj.tag = "Player";
		}
		// The prefab's own height and scale are read before data is replaced with the owner's
		// clone and are written back afterwards. The summon therefore keeps the model's size while
		// taking the owner's stats and HP.
		float height = summonAI.data.height;
		float scale = summonAI.data.scale;
		summonAI.AwakeHeroCareer = summonSkillData.heroCareer;
		summonAI.MaxHp = summonSkillData.PlayerAI.MaxHp;
		summonAI.status.hp = summonSkillData.PlayerAI.MaxHp;
		summonAI.status.maxhp = summonSkillData.PlayerAI.MaxHp;
		summonAI.aIPropertyModel = summonSkillData.PlayerAI.aIPropertyModel.CloneAIPropertyModelByTalent(summonSkillData.PlayerAI, true);
		summonAI.data = summonSkillData.PlayerAI.data.CloneAIDataByTalent(summonSkillData.PlayerAI, true);
		summonAI.data.scale = scale;
		summonAI.data.height = height;
		summonAI.CommonSerialData = string.Empty;
		summonAI.CommonSkillOrder = 0;
		// PositionCode 110 is outside the hero slot codes 1 to 3 that the rest of this class
		// checks. RefreshRoles runs after it is set, so the level picks up the new role.
		summonObj.GetComponentInChildren<AnimationController>().PositionCode = 110;
		MonoSingleton<LevelManager>.instance.RefreshRoles();
		ChangeShader(summonObj);
		// The controller gets HoldSummonTime 10, the summon's AI and height, and the owner's hero
		// id.
		NSummonSKillController nSummonSKillController = summonObj.AddComponent<NSummonSKillController>();
		nSummonSKillController.HoldSummonTime = 10f;
		nSummonSKillController.SelfAI = summonAI;
		nSummonSKillController.height = summonAI.data.height;
		nSummonSKillController.hid = summonSkillData.PlayerAI.data.heroID;
		summonSkillData.NoSummon = false;
		int unusedCount = 0;
		for (int m = 0; m < MonoSingleton<InitPlayer>.instance.PlayerSummonSkillData.Count; m++)
		{
			SummonSkillData playerSummon = MonoSingleton<InitPlayer>.instance.PlayerSummonSkillData[m];
			if (playerSummon.NoSummon)
			{
				unusedCount++;
				break;
			}
		}
		if (unusedCount == 0 && RightSummonPT != null)
		{
			RightSummonPT.Play(true);
		}
	}

	/// <summary>
	/// Switches every material that uses the Alpha_XRay_Specular2 monster shader to
	/// Monster/MonsterShader_Alpha_XRay. Reading renderer.materials gives this object its own
	/// material instances, so other objects that share the materials keep the old shader.
	/// </summary>
	private void ChangeShader(GameObject heroObject)
	{
		SkinnedMeshRenderer[] renderers = heroObject.GetComponentsInChildren<SkinnedMeshRenderer>();
		foreach (SkinnedMeshRenderer skinnedMeshRenderer in renderers)
		{
			Material[] materials = skinnedMeshRenderer.renderer.materials;
			foreach (Material material in materials)
			{
				if (material.shader.name.Contains("MonsterShader_Alpha_XRay_Specular2"))
				{
					material.shader = Shader.Find("Monster/MonsterShader_Alpha_XRay");
				}
			}
		}
	}

	/// <summary>
	/// Offsets the point by a random vector inside a flat disc of radius 3.5 on the XZ plane,
	/// keeping y unchanged: an insideUnitCircle value of (0.2, -0.5) moves it by (0.7, 0, -1.75).
	/// </summary>
	public Vector3 RandomPosition(Vector3 currentV)
	{
		Vector3 result = default(Vector3);
		Vector2 offset = UnityEngine.Random.insideUnitCircle * 3.5f;
		result = currentV + new Vector3(offset.x, 0f, offset.y);
		return result;
	}

	/// <summary>
	/// Marks round 1, 2 or 3 as won or lost on both sides, with the enemy getting the opposite
	/// sprite; any other round changes nothing.
	/// </summary>
	public void AddGodPvpTopRound(bool isWin, int round)
	{
		if (round == 1)
		{
			if (isWin)
			{
				Context.MyRound1 = "txz_win2";
				Context.EnemyRound1 = "txz_lose2";
			}
			else
			{
				Context.MyRound1 = "txz_lose2";
				Context.EnemyRound1 = "txz_win2";
			}
		}
		if (round == 2)
		{
			if (isWin)
			{
				Context.MyRound2 = "txz_win2";
				Context.EnemyRound2 = "txz_lose2";
			}
			else
			{
				Context.MyRound2 = "txz_lose2";
				Context.EnemyRound2 = "txz_win2";
			}
		}
		if (round == 3)
		{
			if (isWin)
			{
				Context.MyRound3 = "txz_win2";
				Context.EnemyRound3 = "txz_lose2";
			}
			else
			{
				Context.MyRound3 = "txz_lose2";
				Context.EnemyRound3 = "txz_win2";
			}
		}
	}

	/// <summary>
	/// Each finished round from 1 to 3 selects its own localization key for the round label; other
	/// values leave the label unchanged.
	/// </summary>
	public void SetGodPvpRoundLabel(int round)
	{
		if (round == 1)
		{
			Context.RoundLabel = DataSingleton<LocalizationMgr>.instance.GetValue("第二回合");
		}
		if (round == 2)
		{
			Context.RoundLabel = DataSingleton<LocalizationMgr>.instance.GetValue("第三回合");
		}
		if (round == 3)
		{
			Context.RoundLabel = DataSingleton<LocalizationMgr>.instance.GetValue("结束");
		}
	}

	/// <summary>
	/// Resets the three-round bar: the label takes the first-round key, and the chained assignments
	/// set all six round sprites to txz_hui.
	/// </summary>
	public void InitGodPvpTop()
	{
		Debuger.Log("InitGodPvpTop");
		Context.RoundLabel = DataSingleton<LocalizationMgr>.instance.GetValue("第一回合");
		UIFightContext uIFightContext = Context;
		string text = "txz_hui";
		Context.MyRound3 = text;
		string text2 = text;
		Context.MyRound2 = text2;
		uIFightContext.MyRound1 = text2;
		UIFightContext uIFightContext2 = Context;
		text = "txz_hui";
		Context.EnemyRound3 = text;
		text2 = text;
		Context.EnemyRound2 = text2;
		uIFightContext2.EnemyRound1 = text2;
	}
}
