/*
 * The climb-tower result screen's view model, holding win state, fight statistics, rewards and a
 * summoner info context for the bound view. Its main handler, DoNextScene, runs gates in order
 * before asking the server for the next floor. First power must cover the tower entry cost, then
 * bag equipment must be within its limit. A failed gate opens a message box whose confirm button
 * loads MainGUI after storing a target page on GameControl through OnClickPageIcon.
 */
using System.Collections.Generic;
using EZData;

public class ClimbTowerOverContext : Context
{
	private readonly EZData.Property<bool> _privateIsWinProperty = new EZData.Property<bool>();

	private readonly EZData.Property<int> _privateBtnTypeProperty = new EZData.Property<int>();

	private readonly EZData.Property<string> _privateFightTimeProperty = new EZData.Property<string>();

	private readonly EZData.Property<string> _privateKillMonsterProperty = new EZData.Property<string>();

	private readonly EZData.Property<string> _privateCurrentLayerProperty = new EZData.Property<string>();

	private readonly EZData.Property<string> _privateTeamFightValProperty = new EZData.Property<string>();

	private readonly EZData.Property<string> _privateIntroduceFightValProperty = new EZData.Property<string>();

	private readonly EZData.Collection<Reward30Infor> _privateRewardList = new EZData.Collection<Reward30Infor>(false);

	public Property<bool> IsWinProperty
	{
		get
		{
			return _privateIsWinProperty;
		}
	}

	public bool IsWin
	{
		get
		{
			return IsWinProperty.GetValue();
		}
		set
		{
			IsWinProperty.SetValue(value);
		}
	}

	public Property<int> BtnTypeProperty
	{
		get
		{
			return _privateBtnTypeProperty;
		}
	}

	public int BtnType
	{
		get
		{
			return BtnTypeProperty.GetValue();
		}
		set
		{
			BtnTypeProperty.SetValue(value);
		}
	}

	public Property<string> FightTimeProperty
	{
		get
		{
			return _privateFightTimeProperty;
		}
	}

	public string FightTime
	{
		get
		{
			return FightTimeProperty.GetValue();
		}
		set
		{
			FightTimeProperty.SetValue(value);
		}
	}

	public Property<string> KillMonsterProperty
	{
		get
		{
			return _privateKillMonsterProperty;
		}
	}

	public string KillMonster
	{
		get
		{
			return KillMonsterProperty.GetValue();
		}
		set
		{
			KillMonsterProperty.SetValue(value);
		}
	}

	public Property<string> CurrentLayerProperty
	{
		get
		{
			return _privateCurrentLayerProperty;
		}
	}

	public string CurrentLayer
	{
		get
		{
			return CurrentLayerProperty.GetValue();
		}
		set
		{
			CurrentLayerProperty.SetValue(value);
		}
	}

	public Property<string> TeamFightValProperty
	{
		get
		{
			return _privateTeamFightValProperty;
		}
	}

	public string TeamFightVal
	{
		get
		{
			return TeamFightValProperty.GetValue();
		}
		set
		{
			TeamFightValProperty.SetValue(value);
		}
	}

	public Property<string> IntroduceFightValProperty
	{
		get
		{
			return _privateIntroduceFightValProperty;
		}
	}

	public string IntroduceFightVal
	{
		get
		{
			return IntroduceFightValProperty.GetValue();
		}
		set
		{
			IntroduceFightValProperty.SetValue(value);
		}
	}

	public Collection<Reward30Infor> RewardList
	{
		get
		{
			return _privateRewardList;
		}
	}

	/// <summary>
	/// Created once in the constructor and never replaced, since the setter is private.
	/// </summary>
	public HeroInforContext SummonerInfor { get; private set; }

	public ClimbTowerOverContext()
	{
		SummonerInfor = new HeroInforContext();
	}

	/// <summary>
	/// Loads MainGUI without setting mainPageKey, unlike OnClickPageIcon.
	/// </summary>
	public void BackMainGUI()
	{
		MonoSingleton<LoadLevelManager>.instance.LoadLevelAsync("MainGUI");
	}

	public void DoNextScene()
	{
		int enterCost = (int)DataSingleton<ConstantMgr>.instance.GetValue("climb_tower_enter_cost_power");
		int power = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.power.ToString()));
		// Power is checked first; the equipment gate below runs only when power covers
		// climb_tower_enter_cost_power.
		if (power >= enterCost)
		{
			int exp = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.exp.ToString()));
			int userLevel = DataSingleton<ExpMgr>.instance.GetUserLevel(exp);
			userLevel.ToString();
			int equipUpLimit = DataSingleton<ExpMgr>.instance.GetEquipUpLimit();
			int bagEquipmentNumber = DataSingleton<UserEquipMgr>.instance.GetBagEquipmentNumber();
			// Strict comparison: with a limit of 100, a bag of 100 passes and 101 blocks.
			if (bagEquipmentNumber > equipUpLimit)
			{
				// Both branches open a one-button box whose confirm goes to the Hero page; only
				// the texts differ, chosen by whether PveHaveAvaliableEquip reports usable
				// equipment.
				if (DataSingleton<RoleMgr>.instance.PveHaveAvaliableEquip())
				{
					MonoSingleton<CommonPageMgr>.instance.BringMsgBoxPageOne(DataSingleton<LocalizationMgr>.instance.GetValue("背包装备超额"), DataSingleton<LocalizationMgr>.instance.GetValue("背包中有很多装备，记得给英雄穿上哦！\n(VIP可额外增加背包上限)"), delegate
					{
						OnClickPageIcon(MainPageKey.Hero);
					}, DataSingleton<LocalizationMgr>.instance.GetValue("穿戴装备"));
				}
				else
				{
					MonoSingleton<CommonPageMgr>.instance.BringMsgBoxPageOne(DataSingleton<LocalizationMgr>.instance.GetValue("背包装备超额"), DataSingleton<LocalizationMgr>.instance.GetValue("您的强化材料够多了，升级一下装备吧！\n(VIP可额外增加背包上限)"), delegate
					{
						OnClickPageIcon(MainPageKey.Hero);
					}, DataSingleton<LocalizationMgr>.instance.GetValue("强化装备"));
				}
				return;
			}
		}
		else
		{
			// A two-button box: confirm goes to the BuyPower page, and the cancel button has no
			// callback.
			MonoSingleton<CommonPageMgr>.instance.BringMsgBoxPageTwo(DataSingleton<LocalizationMgr>.instance.GetValue("提示"), DataSingleton<LocalizationMgr>.instance.GetValue("你的体力不足。"), delegate
			{
				OnClickPageIcon(MainPageKey.BuyPower);
			}, DataSingleton<LocalizationMgr>.instance.GetValue("去购买"), null, "取消");
			return;
		}
		Dictionary<string, object> requestData = new Dictionary<string, object>();
		// Asks for the floor after the current one: ClimbId "12" sends level 13. ClimbId must
		// parse as an integer.
		requestData.Add("level", int.Parse(MonoSingleton<GameControl>.instance.ClimbId) + 1);
		MonoSingleton<HttpRequestControl>.instance.SendRequest("2171", requestData, true);
	}

	/// <summary>
	/// Stores the key on GameControl before loading MainGUI, so it is set when the scene load
	/// begins.
	/// </summary>
	public void OnClickPageIcon(MainPageKey mainPageKey)
	{
		MonoSingleton<GameControl>.instance.mainPageKey = mainPageKey;
		MonoSingleton<LoadLevelManager>.instance.LoadLevelAsync("MainGUI");
	}

	/// <summary>
	/// Delegates to DoNextScene, so it also requests ClimbId + 1.
	/// </summary>
	public void DoCurrentScene()
	{
		DoNextScene();
	}
}
