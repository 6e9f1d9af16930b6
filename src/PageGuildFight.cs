/*
 * Runs a guild-fight matching screen that fills six player slots in stages, marks them ready, and
 * then counts down into a battle scene. GuildFightContext holds the bound slot list, the
 * visibility of the ready button and a tip text, and GuildFightInfor is the data for one slot.
 * When brought in, pageGuildFight resets its state and starts two coroutines: one rebuilds the
 * slot list and reveals one more opponent slot at each step, the other marks slots ready over
 * time. Clicking fight calls MyReady, which marks slot 0 ready and hides the button. Once every
 * slot is ready, Update counts down GotFightWtime and loads the battle level once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using EZData;
using UnityEngine;

/*  
 * 帮会（军团）争霸主界面Context 
 */
public class GuildFightContext : Context {

	/// <summary>
	/// Slot 0 is the local player. SimpleBindData rebuilds the whole list through
	/// Tools.DelayCopyContextList, and the page reads and writes it by slot index.
	/// </summary>
	private readonly Collection<GuildFightInfor> _privateUserList = new Collection<GuildFightInfor>(false);

	private readonly Property<bool> _privateShowBtnProperty = new Property<bool>();

	private readonly Property<string> _privateTipInforProperty = new Property<string>();

	public Collection<GuildFightInfor> UserList {
		get {
			return this._privateUserList;
		}
	}

	public Property<bool> ShowBtnProperty {
		get {
			return this._privateShowBtnProperty;
		}
	}

	public bool ShowBtn {
		get {
			return this.ShowBtnProperty.GetValue();
		}
		set {
			this.ShowBtnProperty.SetValue(value);
		}
	}

	public Property<string> TipInforProperty {
		get {
			return this._privateTipInforProperty;
		}
	}

	public string TipInfor {
		get {
			return this.TipInforProperty.GetValue();
		}
		set {
			this.TipInforProperty.SetValue(value);
		}
	}

	/// <summary>
	/// Reaches the page that pageGuildFight.Awake registered in MainPageMgr, so that page must have
	/// woken before this is clicked.
	/// </summary>
	public void OnClickFight() {
		MainPageMgr.instance.Context.pageGuildFights.MyReady();
	}
}

/*  
 * 帮会（军团）争霸主界面信息Context 
 */
public class GuildFightInfor : BaseItemContext {

	private readonly Property<string> _privateUserNameProperty = new Property<string>();

	private readonly Property<string> _privateHeroIconProperty = new Property<string>();

	private readonly Property<string> _privateHeroBoxProperty = new Property<string>();

	private readonly Property<string> _privateHeroBgProperty = new Property<string>();

	private readonly Property<string> _privateHeroLvProperty = new Property<string>();

	private readonly Property<string> _privateFightValueProperty = new Property<string>();

	private readonly Property<bool> _privateNoHeroIconProperty = new Property<bool>();

	private readonly Property<string> _privateBgIconProperty = new Property<string>();

	private readonly Property<bool> _privateIsReadyingProperty = new Property<bool>();

	private readonly Property<bool> _privateMyselfProperty = new Property<bool>();

	public Property<string> UserNameProperty {
		get {
			return this._privateUserNameProperty;
		}
	}

	public string UserName {
		get {
			return this.UserNameProperty.GetValue();
		}
		set {
			this.UserNameProperty.SetValue(value);
		}
	}

	public Property<string> HeroIconProperty {
		get {
			return this._privateHeroIconProperty;
		}
	}

	public string HeroIcon {
		get {
			return this.HeroIconProperty.GetValue();
		}
		set {
			this.HeroIconProperty.SetValue(value);
		}
	}

	public Property<string> HeroBoxProperty {
		get {
			return this._privateHeroBoxProperty;
		}
	}

	public string HeroBox {
		get {
			return this.HeroBoxProperty.GetValue();
		}
		set {
			this.HeroBoxProperty.SetValue(value);
		}
	}

	public Property<string> HeroBgProperty {
		get {
			return this._privateHeroBgProperty;
		}
	}

	public string HeroBg {
		get {
			return this.HeroBgProperty.GetValue();
		}
		set {
			this.HeroBgProperty.SetValue(value);
		}
	}

	public Property<string> HeroLvProperty {
		get {
			return this._privateHeroLvProperty;
		}
	}

	public string HeroLv {
		get {
			return this.HeroLvProperty.GetValue();
		}
		set {
			this.HeroLvProperty.SetValue(value);
		}
	}

	public Property<string> FightValueProperty {
		get {
			return this._privateFightValueProperty;
		}
	}

	public string FightValue {
		get {
			return this.FightValueProperty.GetValue();
		}
		set {
			this.FightValueProperty.SetValue(value);
		}
	}

	public Property<bool> NoHeroIconProperty {
		get {
			return this._privateNoHeroIconProperty;
		}
	}

	public bool NoHeroIcon {
		get {
			return this.NoHeroIconProperty.GetValue();
		}
		set {
			this.NoHeroIconProperty.SetValue(value);
		}
	}

	public Property<string> BgIconProperty {
		get {
			return this._privateBgIconProperty;
		}
	}

	public string BgIcon {
		get {
			return this.BgIconProperty.GetValue();
		}
		set {
			this.BgIconProperty.SetValue(value);
		}
	}

	public Property<bool> IsReadyingProperty {
		get {
			return this._privateIsReadyingProperty;
		}
	}

	public bool IsReadying {
		get {
			return this.IsReadyingProperty.GetValue();
		}
		set {
			this.IsReadyingProperty.SetValue(value);
		}
	}

	public Property<bool> MyselfProperty {
		get {
			return this._privateMyselfProperty;
		}
	}

	public bool Myself {
		get {
			return this.MyselfProperty.GetValue();
		}
		set {
			this.MyselfProperty.SetValue(value);
		}
	}

	/// <summary>
	/// The source must be a GuildFightInfor or the cast throws InvalidCastException; every bound
	/// field is copied before the base copy runs.
	/// </summary>
	public override void Copy(BaseUnitContext source) {
		var sourceImpl = (GuildFightInfor)source;
		UserName = sourceImpl.UserName;
		HeroIcon = sourceImpl.HeroIcon;
		HeroBox = sourceImpl.HeroBox;
		HeroBg = sourceImpl.HeroBg;
		HeroLv = sourceImpl.HeroLv;
		NoHeroIcon = sourceImpl.NoHeroIcon;
		FightValue = sourceImpl.FightValue;
		Myself = sourceImpl.Myself;
		BgIcon = sourceImpl.BgIcon;
		IsReadying = sourceImpl.IsReadying;
		base.Copy(source);
	}
}

/*  
 * 帮会（军团）争霸主界面Page 
 */
public class pageGuildFight : TweenPage {
    GuildFightContext guildFightContext;
    /// <summary>
    /// Indexes Positions and WaitTimes and is advanced by waitBindData; reset to 0 in BindData.
    /// </summary>
    int Step;
    /// <summary>
    /// Indexes ReadyPosition and waitTipTimes and is advanced by waitBindTipData; reset in
    /// BindData.
    /// </summary>
    int TipStep;
    /// <summary>
    /// Seconds left before the battle; read from a constant in OnPreBringIn and reduced in Update.
    /// </summary>
    float GotFightWtime =0;
    /// <summary>
    /// The delay after each of waitBindData's five reveal steps; its five entries match that loop's
    /// five passes.
    /// </summary>
    float[] WaitTimes = { 0.8f, 1.1f, 1.7f, 1.3f, 1.7f };
    float[] waitTipTimes = { 1.2f, 1.3f, 1.2f, 0.3f, 0.4f };
    /// <summary>
    /// Slot indices marked ready in turn, so slot 3 first, then 1, 5, 2 and 4; together with slot 0
    /// from MyReady, that covers all six slots.
    /// </summary>
    int[] ReadyPosition = { 3, 1, 5, 2, 4 };//准备完成显示的顺序
    /// <summary>
    /// The slot revealed at each step, appended to DataIndes, so after three steps slots 3, 5 and 1
    /// have opponent data.
    /// </summary>
    int[] Positions = { 3, 5, 1, 4, 2 };//显示顺序
    /// <summary>
    /// Keeps GotoFight to a single call per showing, even though Update keeps running after the
    /// countdown passes zero.
    /// </summary>
    bool GoOnlyOne =true;

    /// <summary>
    /// Slots whose opponent data has been revealed; SimpleBindData fills only these from
    /// TeachSceneMgr.
    /// </summary>
    List<int> DataIndes = new List<int>();

    protected override void Awake() {
        base.Awake();
        guildFightContext = MainPageMgr.instance.Context.guildFightContext;
        // Registers the page so GuildFightContext.OnClickFight can reach MyReady.
        MainPageMgr.instance.Context.pageGuildFights = this;
    }
    protected override void OnPreBringIn() {
        base.OnPreBringIn();
        // Shows the button again and re-arms the single battle load each time the page is brought
        // in.
        guildFightContext.ShowBtn = true;
        GoOnlyOne = true;
        GotFightWtime = DataSingleton<ConstantMgr>.instance.GetValue("NewPVPwaitTime");
        Debuger.Log("GotFightWtime=" + GotFightWtime);
        BindData();
    }

    /// <summary>
    /// After the configured delay, readies the player only if the button is still shown, meaning
    /// the player has not readied yet.
    /// </summary>
    IEnumerator AutoReady() {
        yield return new WaitForSeconds(DataSingleton<ConstantMgr>.instance.GetValue("NewPvpAutoFightTime"));
        if (guildFightContext.ShowBtn) {
            MyReady();
        }
    }

    void BindData() {
        Step = 0;
        TipStep = 0;
        DataIndes.Clear();
        StartCoroutine(waitBindData());
        StartCoroutine(waitBindTipData());
    }

    /// <summary>
    /// The first call, with Step 0, binds only the local player and placeholders. Inside the loop,
    /// pass i appends Positions[i] but rebuilds with Position i, so pass 0 still shows no opponent,
    /// slots 3 and 5 appear together on pass 1, and by pass 4 all five are shown.
    /// </summary>
    IEnumerator waitBindData() {
        SimpleBindData(Step);
        yield return new WaitForSeconds(1f);
        for (int i = 0; i < 5; i++) {
            DataIndes.Add(Positions[Step]);
            SimpleBindData(i);
            yield return new WaitForSeconds(WaitTimes[Step]);
            Step++;
        }
    }

    /// <summary>
    /// After 2.5 s, each pass marks slot ReadyPosition[TipStep] ready. A slot index at or beyond
    /// the list's Count is not matched and is skipped.
    /// </summary>
    IEnumerator waitBindTipData() {
        yield return new WaitForSeconds(2.5f);
        for (int i = 0; i < 5; i++) {
            for (int j = 0; j < guildFightContext.UserList.Count; j++) {
                if (j == ReadyPosition[TipStep]) {
                    guildFightContext.UserList.GetItem(j).IsReadying=true;
                }
            }
            yield return new WaitForSeconds(waitTipTimes[TipStep]);
            TipStep++;
        }
    }

    /// <summary>
    /// Overrides TweenPage's mask-click handling and returns false every time.
    /// </summary>
    public override bool OnClickMask()
	{
		return false;
	}

	/// <summary>
	/// Only index 0, the local player's slot, is marked. The button is hidden and the tip set even
	/// when the list is empty.
	/// </summary>
	public void MyReady() {
		for (int i = 0; i < guildFightContext.UserList.Count; i++)
		{
			if (i == 0)
			{
				guildFightContext.UserList.GetItem(i).IsReadying = true;
			}
		}
		guildFightContext.ShowBtn = false;
		guildFightContext.TipInfor = " 准备完毕等待其他玩家";
    }

    /// <summary>
    /// Starts from Count and subtracts one per ready slot, so it returns true only when every slot
    /// is ready, and also when the list is empty.
    /// </summary>
    bool IsAllRead() {
        bool temp = false;
        int no = guildFightContext.UserList.Count;
        for (int i = 0; i < guildFightContext.UserList.Count; i++) {
            if (guildFightContext.UserList.GetItem(i).IsReadying) {
                no-=1;
            }
        }
        if (no == 0) {
            temp = true;
        }
        return temp;
    }

    /// <summary>
    /// Builds six fresh slots each time. Slot 0 holds the local player. Slots in DataIndes take
    /// tutorial opponent data when Position is not 0. Any other slot gets a vacant placeholder.
    /// Ready flags are carried over from the current list, so a rebuild keeps the slots already
    /// marked ready.
    /// </summary>
    void SimpleBindData(int Position) {
        List<GuildFightInfor> GFlist = new List<GuildFightInfor>();
        for (int i = 0; i < 6; i++) {
            GuildFightInfor guildInfor = new GuildFightInfor();  //当前玩家的信息
            bool HaveData = false;
            if (i == 0) {
                string HDstring = DataSingleton<UserMgr>.instance.GetValue(UserKey.head.ToString());
                guildInfor.HeroIcon = DataSingleton<UserMgr>.instance.GetHeroIconInfo(HDstring, HeroIconInfor.HeroIcon);
                guildInfor.HeroBg = DataSingleton<UserMgr>.instance.GetHeroIconInfo(HDstring, HeroIconInfor.HeroBg);
                guildInfor.HeroBox = DataSingleton<UserMgr>.instance.GetHeroIconInfo(HDstring, HeroIconInfor.HeroBox);
                guildInfor.FightValue = DataSingleton<LocalizationMgr>.instance.GetValue("战斗力：") + DataSingleton<RoleMgr>.instance.GetUserFightVal(PosType.pos);
                guildInfor.HeroLv = "Lv " + DataSingleton<UserMgr>.instance.GetLevel();
                guildInfor.UserName = DataSingleton<UserMgr>.instance.GetValue(UserKey.nickname);
                guildInfor.BgIcon = "AAAAA";
                guildInfor.Myself = true;
                guildInfor.NoHeroIcon = false;
                HaveData = true;
            }
            if (Position != 0) {
                for (int j = 0; j < DataIndes.Count; j++) {
                    if (DataIndes[j] == i) {
                        int positions = Positions[Position];
                        string HDstring = DataSingleton<TeachSceneMgr>.instance.TeachInfor(i.ToString(), TeachSceneKey.hcid);
                        // Needs HDstring to be at least five characters long or Substring throws.
                        // Characters 2 to 4 pick the head icon, and the last character picks the
                        // frame: a final '3' gives head_box03b and head_box031a.
                        guildInfor.HeroIcon = DataSingleton<HeroSkinMgr>.instance.GetHeadIcon(HDstring.Substring(2, 3));
                        guildInfor.HeroBg = "head_box0" + HDstring.Substring(HDstring.Length - 1, 1) + "b";
                        guildInfor.HeroBox = "head_box0" + HDstring.Substring(HDstring.Length - 1, 1) + "1a";
                        guildInfor.FightValue = DataSingleton<LocalizationMgr>.instance.GetValue("战斗力：") + DataSingleton<TeachSceneMgr>.instance.TeachInfor(i.ToString(), TeachSceneKey.Fightvalue);
                        guildInfor.HeroLv = "Lv " + DataSingleton<TeachSceneMgr>.instance.TeachInfor(i.ToString(), TeachSceneKey.heroLv);
                        guildInfor.BgIcon = "AAAAA";
                        guildInfor.NoHeroIcon = false;
                        // Slot i takes the (i-1)th name, so slot 1 gets the first; GuildNames must
                        // hold at least i names or indexing throws.
                        guildInfor.UserName = DataSingleton<UserMgr>.instance.GuildNames.Split(';')[i - 1];
                        guildInfor.Myself = false;
                        HaveData = true;
                    }
                }
            }
            
            if (!HaveData) {    //没有数据
                guildInfor.HeroIcon = "AAAACCC";
                guildInfor.HeroBg = "head_box01b";
                guildInfor.HeroBox = "head_box01a";
                guildInfor.FightValue = string.Empty; ;
                guildInfor.BgIcon = "plane_cz_red_gray";
                guildInfor.HeroLv = string.Empty;
                guildInfor.NoHeroIcon = true;
                guildInfor.UserName = DataSingleton<LocalizationMgr>.instance.GetValue("空缺中");
                guildInfor.Myself = false;
            }
            // Copies the ready flag from the slot currently at this index, so marks made by
            // waitBindTipData or MyReady survive the rebuild.
            if (guildFightContext.UserList.Count > i) {
                if (guildFightContext.UserList.GetItem(i).IsReadying) {
                    guildInfor.IsReadying = true;
                }
            }
            GFlist.Add(guildInfor);
        }

		StartCoroutine(Tools.DelayCopyContextList<GuildFightInfor>(GFlist, this.guildFightContext.UserList, 0));
    }

    void Start()
    {
    }

    /// <summary>
    /// Sets GameControl's game type, scene and terrain before the asynchronous level load, which
    /// uses the same terrain name.
    /// </summary>
    void GotoFight() {
        DataSingleton<TeachSceneMgr>.instance.InitCZData();
        MonoSingleton<GameControl>.instance.pvpUserId = "";
        MonoSingleton<GameControl>.instance.gameType = GameType.Teach_Guild;
        MonoSingleton<GameControl>.instance.sceneName = "Gvg1.0";
        MonoSingleton<GameControl>.instance.terrainName = "gvg01_01";
        MonoSingleton<LoadLevelManager>.instance.LoadLevelAsync("gvg01_01");
    }
    // Update is called once per frame
    void Update()
    {
        // Counts down only after the player has readied and every slot is ready. The shown value
        // is (int)t+1, so 2.4 s shows 3 and 0.3 s shows 1.
        if (!guildFightContext.ShowBtn&&IsAllRead()) {
            GotFightWtime -= Time.deltaTime;
            guildFightContext.TipInfor = DataSingleton<LocalizationMgr>.instance.GetValue("战斗倒计时：") + ((int)GotFightWtime+1);
            // GotFightWtime keeps falling below zero on later frames, but GoOnlyOne limits the
            // level load to one call.
            if (GotFightWtime <= 0&&GoOnlyOne) {
                this.guildFightContext.TipInfor = string.Empty;
                GotoFight();
                GoOnlyOne = false;
            }
        }
    }
}
