/*
 * Builds the data-binding contexts for the talent page's three branches: awakening strengthening,
 * second awakening and team skills. Each branch context keeps a list of item contexts and fills
 * them from talent, skill and resource tables held by singleton managers. Each branch also sends
 * its own resource key to the talent page for display. Item contexts hold their upgrade cost and
 * can send learn or select requests over HTTP. The branch contexts rebuild their items when the
 * player enters the branch, clears a selection or levels up, then restore the selected item's
 * detail view.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using EZData;
/// <summary>
/// Base branch context: holds the branch button label and the item list, and routes empty clicks
/// and level-ups to the talent page with this branch's resource key.
/// </summary>
public class TalentBranchContext:Context
{
	private readonly Property<string> _privateButtonNameProperty = new Property<string>();

	/// <summary>
	/// Filled only by subclasses that override Refresh; the base class never adds items.
	/// </summary>
	private readonly Collection<BranchItemBaseContext> _privateItemCollection = new Collection<BranchItemBaseContext>(false);

	/// <summary>
	/// Init is virtual and runs from this base constructor, so a subclass override runs before that
	/// subclass's own constructor body. For example, in TalentBranchSecondAwakeContext, Init runs
	/// before branchItemContext is assigned.
	/// </summary>
	public TalentBranchContext()
	{
		this.Init();
	}

	public Property<string> ButtonNameProperty
	{
		get
		{
			return this._privateButtonNameProperty;
		}
	}

	public string ButtonName
	{
		get
		{
			return this.ButtonNameProperty.GetValue();
		}
		set
		{
			this.ButtonNameProperty.SetValue(value);
		}
	}

	public Collection<BranchItemBaseContext> ItemCollection
	{
		get
		{
			return this._privateItemCollection;
		}
	}

	/// <summary>
	/// The base key is talpot; the three subclasses here return magicka, elixir and glamour, and
	/// that key drives both SetResource and item costs.
	/// </summary>
	public virtual UserKey GetConsumeKey()
	{
		return UserKey.talpot;
	}

	public void OnClickToCenter()
	{
		MonoSingleton<MainPageMgr>.instance.Context.pageTalent.OnClickToCenter();
	}

	/// <summary>
	/// Empty hook; subclasses call it first and then switch the talent page to their branch.
	/// </summary>
	public virtual void OnClickToBranch()
	{
		
	}

	public virtual void Init()
	{

	}

	/// <summary>
	/// Empty in the base; isClearOri chooses in subclasses whether the existing items are dropped
	/// before rebuilding.
	/// </summary>
	public virtual void Refresh(bool isClearOri = true)
	{

	}

	/// <summary>
	/// Shows this branch's resource on the talent page; subclass overrides call this first and then
	/// reset their own selection state.
	/// </summary>
	public virtual void OnClickEmpty()
	{
		MonoSingleton<MainPageMgr>.instance.Context.pageTalent.SetResource(this.GetConsumeKey());
	}

	public virtual void OnUpLevel()
	{
		MonoSingleton<MainPageMgr>.instance.Context.pageTalent.SetResource(this.GetConsumeKey());
	}

	
}

/// <summary>
/// Awakening-strength branch: it has no items of its own and only switches the talent page to
/// branch 0, state 1.
/// </summary>
public class TalentBranchAwakeStrengthContext : TalentBranchContext
{
	public TalentBranchAwakeStrengthContext()
	{
	}

	public override void Init()
	{
		base.Init();
		this.ButtonName = DataSingleton<LocalizationMgr>.instance.GetValue("觉醒强化");
	}

	/// <summary>
	/// Switches the page to branch index 0, sets BranchState 1 and refreshes properties and skills
	/// for that state. It then clears the page's selection and its own, which also sets the
	/// resource and title.
	/// </summary>
	public override void OnClickToBranch()
	{
		base.OnClickToBranch();
		MonoSingleton<MainPageMgr>.instance.Context.pageTalent.OnClickToBranch(0);
		MonoSingleton<MainPageMgr>.instance.Context.pageTalentCtx.BranchState = 1;
		MonoSingleton<MainPageMgr>.instance.Context.pageTalent.RefreshTalentPropertys(1);
		MonoSingleton<MainPageMgr>.instance.Context.pageTalent.RefreshTalentSkills(1);
		MonoSingleton<MainPageMgr>.instance.Context.pageTalent.OnClickEmpty();
		this.OnClickEmpty();
	}

	/// <summary>
	/// After the base shows the magicka resource, the page's main title is set from the same
	/// localization key used for ButtonName.
	/// </summary>
	public override void OnClickEmpty()
	{
		base.OnClickEmpty();
		MonoSingleton<MainPageMgr>.instance.Context.pageTalentCtx.MainInfoTitle = DataSingleton<LocalizationMgr>.instance.GetValue("觉醒强化");
	}

	public override UserKey GetConsumeKey()
	{
		return UserKey.magicka;
	}
}

/// <summary>
/// Item context shared by branch lists. It holds display properties, the upgrade cost set by
/// SetConsume and the list of prerequisite talents.
/// </summary>
public class BranchItemBaseContext : Context
{
	/// <summary>
	/// Table id of this talent; OnClickLearn sends it as the request's id.
	/// </summary>
	public string cid;

	/// <summary>
	/// resourceNeed and resourceNeedKey are only set by SetConsume and are read by HasResource and
	/// OnClickGetInfo, so SetConsume must run first.
	/// </summary>
	public int resourceNeed;

	public UserKey resourceNeedKey;

	private readonly Property<string> _privateLevelProperty = new Property<string>();

	private readonly Property<string> _privateIconProperty = new Property<string>();

	private readonly Property<bool> _privateIsOpenProperty = new Property<bool>();

	private readonly Property<bool> _privateIsSelectedProperty = new Property<bool>();

	private readonly Property<string> _privateResourceIconProperty = new Property<string>();

	private readonly Property<string> _privateResourceCountProperty = new Property<string>();

	private readonly Property<string> _privateResourceNameProperty = new Property<string>();

	private readonly Property<bool> _privateIsFullLevelProperty = new Property<bool>();

	private readonly Property<bool> _privateIsCanLearnProperty = new Property<bool>();

	private readonly Property<string> _privateEffectUnlockProperty = new Property<string>();

	private readonly Property<string> _privateEffectUpLevelProperty = new Property<string>();

	/// <summary>
	/// Built once per item by CreatePreTalentInfoCollection; later calls leave it as it is.
	/// </summary>
	private readonly Collection<PreTalentInfoCtx> _privatePreTalentInfoCollection = new Collection<PreTalentInfoCtx>(false);

	private readonly Property<bool> _privateHasPreTalentProperty = new Property<bool>();

	public BranchItemBaseContext()
	{
	}

	public Property<string> LevelProperty
	{
		get
		{
			return this._privateLevelProperty;
		}
	}

	public string Level
	{
		get
		{
			return this.LevelProperty.GetValue();
		}
		set
		{
			this.LevelProperty.SetValue(value);
		}
	}

	public Property<string> IconProperty
	{
		get
		{
			return this._privateIconProperty;
		}
	}

	public string Icon
	{
		get
		{
			return this.IconProperty.GetValue();
		}
		set
		{
			this.IconProperty.SetValue(value);
		}
	}

	public Property<bool> IsOpenProperty
	{
		get
		{
			return this._privateIsOpenProperty;
		}
	}

	public bool IsOpen
	{
		get
		{
			return this.IsOpenProperty.GetValue();
		}
		set
		{
			this.IsOpenProperty.SetValue(value);
		}
	}

	public Property<bool> IsSelectedProperty
	{
		get
		{
			return this._privateIsSelectedProperty;
		}
	}

	public bool IsSelected
	{
		get
		{
			return this.IsSelectedProperty.GetValue();
		}
		set
		{
			this.IsSelectedProperty.SetValue(value);
		}
	}

	public Property<string> ResourceIconProperty
	{
		get
		{
			return this._privateResourceIconProperty;
		}
	}

	public string ResourceIcon
	{
		get
		{
			return this.ResourceIconProperty.GetValue();
		}
		set
		{
			this.ResourceIconProperty.SetValue(value);
		}
	}

	public Property<string> ResourceCountProperty
	{
		get
		{
			return this._privateResourceCountProperty;
		}
	}

	public string ResourceCount
	{
		get
		{
			return this.ResourceCountProperty.GetValue();
		}
		set
		{
			this.ResourceCountProperty.SetValue(value);
		}
	}

	public Property<string> ResourceNameProperty
	{
		get
		{
			return this._privateResourceNameProperty;
		}
	}

	public string ResourceName
	{
		get
		{
			return this.ResourceNameProperty.GetValue();
		}
		set
		{
			this.ResourceNameProperty.SetValue(value);
		}
	}

	public Property<bool> IsFullLevelProperty
	{
		get
		{
			return this._privateIsFullLevelProperty;
		}
	}

	public bool IsFullLevel
	{
		get
		{
			return this.IsFullLevelProperty.GetValue();
		}
		set
		{
			this.IsFullLevelProperty.SetValue(value);
		}
	}

	public Property<bool> IsCanLearnProperty
	{
		get
		{
			return this._privateIsCanLearnProperty;
		}
	}

	public bool IsCanLearn
	{
		get
		{
			return this.IsCanLearnProperty.GetValue();
		}
		set
		{
			this.IsCanLearnProperty.SetValue(value);
		}
	}

	public Property<string> EffectUnlockProperty
	{
		get
		{
			return this._privateEffectUnlockProperty;
		}
	}

	public string EffectUnlock
	{
		get
		{
			return this.EffectUnlockProperty.GetValue();
		}
		set
		{
			this.EffectUnlockProperty.SetValue(value);
		}
	}

	public Property<string> EffectUpLevelProperty
	{
		get
		{
			return this._privateEffectUpLevelProperty;
		}
	}

	public string EffectUpLevel
	{
		get
		{
			return this.EffectUpLevelProperty.GetValue();
		}
		set
		{
			this.EffectUpLevelProperty.SetValue(value);
		}
	}

	public Collection<PreTalentInfoCtx> PreTalentInfoCollection
	{
		get
		{
			return this._privatePreTalentInfoCollection;
		}
	}

	public Property<bool> HasPreTalentProperty
	{
		get
		{
			return this._privateHasPreTalentProperty;
		}
	}

	public bool HasPreTalent
	{
		get
		{
			return this.HasPreTalentProperty.GetValue();
		}
		set
		{
			this.HasPreTalentProperty.SetValue(value);
		}
	}

	public virtual void OnClickItem()
	{

	}

	/// <summary>
	/// Reads the prerequisite list of the branch's main talent (branchIndex 3 for second awakening,
	/// 2 for team skills), not of this item's cid. Each id is split on '&amp;' and turned into a
	/// PreTalentInfoCtx by the talent page.
	/// </summary>
	public void CreatePreTalentInfoCollection(int branchIndex)
	{
		// Returns early once filled, so HasPreTalent is also only set on the first call per item.
		if (this.PreTalentInfoCollection.Count > 0)
		{
			return;
		}

		string branchIdInMain = DataSingleton<UserTalentMgr>.instance.GetBranchIdInMain(branchIndex);
		// The preId field name is the enum member's name; for example "101&102" yields two
		// entries, while "0" or empty means none.
		string preId = DataSingleton<TalentMgr>.instance._GetValueByPropertyName(branchIdInMain, string.Concat(TalentKey.preId, string.Empty));
		string[] preIds = preId.Split(new char[]
		{
			'&'
		});
		this.PreTalentInfoCollection.Clear();
		if (!string.IsNullOrEmpty(preId) && preId != "0")
		{
			this.HasPreTalent = true;
			for (int i = 0; i < preIds.Length; i++)
			{
				PreTalentInfoCtx preTalentInfoCtx = new PreTalentInfoCtx();
				MonoSingleton<MainPageMgr>.instance.Context.pageTalent.SetPreTalentCtx(preTalentInfoCtx, preIds[i]);
				this.PreTalentInfoCollection.Add(preTalentInfoCtx);
			}
		}
		else
		{
			this.HasPreTalent = false;
		}
	}

	/// <summary>
	/// Converts resourceNeedKey to its enum name to look up the resource id, then opens the page
	/// that shows where to get that resource.
	/// </summary>
	public void OnClickGetInfo()
	{
		string resourceId = DataSingleton<ResourcesMgr>.instance.GetResourceId(this.resourceNeedKey + string.Empty);
		MonoSingleton<MainPageMgr>.instance.GotoGetInfo(resourceId, string.Empty, true);
	}

	/// <summary>
	/// Sends request "2028" with this item's cid and no resource check; BranchSecondAwakeContext
	/// checks resources before calling this.
	/// </summary>
	public virtual void OnClickLearn()
	{
		Dictionary<string, object> requestData = new Dictionary<string, object>();
		requestData.Add("id", this.cid);
		MonoSingleton<HttpRequestControl>.instance.SendRequest("2028", requestData, true);
	}

	/// <summary>
	/// The count compared is read with resourceNeedKey, while userKey only chooses which cost-limit
	/// prompt to show. Returns false after showing the prompt when held is below resourceNeed.
	/// </summary>
	protected bool HasResource(UserKey userKey)
	{
		int needCount = this.resourceNeed;
		// int.Parse throws FormatException if the stored value is not an integer.
		int heldCount = int.Parse(DataSingleton<UserMgr>.instance.GetValue(this.resourceNeedKey));
		if (heldCount < needCount)
		{
			// Enum.Parse maps the UserKey name to a CostLimitType member of the same name and
			// throws ArgumentException if none exists.
			CommonPageMgr.CostLimitType costLimitType = (CommonPageMgr.CostLimitType)Enum.Parse(typeof(CommonPageMgr.CostLimitType), userKey.ToString());
			MonoSingleton<CommonPageMgr>.instance.BringCostLimit(costLimitType, needCount, null, string.Empty);
			return false;
		}
		return true;
	}

	/// <summary>
	/// Fills the icon, name and "held/need" text for the cost, and stores the need and key for
	/// HasResource. For example, 120 held and 300 needed gives "120/300".
	/// </summary>
	public void SetConsume(UserKey userKey, int needCount)
	{
		this.ResourceIcon = DataSingleton<ResourcesMgr>.instance.GetResouceValue(userKey, ResourcesKey.icon);
		this.ResourceName = DataSingleton<ResourcesMgr>.instance.GetResouceValue(userKey, ResourcesKey.name);
		int heldCount = int.Parse(DataSingleton<UserMgr>.instance.GetValue(userKey));
		this.ResourceCount = heldCount + "/" + needCount;
		this.resourceNeed = needCount;
		this.resourceNeedKey = userKey;
	}
}

/// <summary>
/// Second-awakening branch: it lists four fixed talents with ids 301 to 304 and keeps one extra
/// BranchSecondAwakeContext as the detail panel for the selected item.
/// </summary>
public class TalentBranchSecondAwakeContext : TalentBranchContext
{
	private readonly Property<bool> _privateIsShowDetailProperty = new Property<bool>();

	/// <summary>
	/// branchItemContext is not in ItemCollection; it only receives the selected item's data in
	/// OnClickItem.
	/// </summary>
	public TalentBranchSecondAwakeContext()
	{
		this.branchItemContext = new BranchSecondAwakeContext(this);
	}

	public Property<bool> IsShowDetailProperty
	{
		get
		{
			return this._privateIsShowDetailProperty;
		}
	}

	public bool IsShowDetail
	{
		get
		{
			return this.IsShowDetailProperty.GetValue();
		}
		set
		{
			this.IsShowDetailProperty.SetValue(value);
		}
	}

	public BranchSecondAwakeContext branchItemContext
	{
		get;
		private set;
	}

	public override void Init()
	{
		base.Init();
		this.ButtonName = DataSingleton<LocalizationMgr>.instance.GetValue("神觉召唤");
	}

	/// <summary>
	/// Switches the page to branch index 2 and state 3, clears the selection, then rebuilds all
	/// four items.
	/// </summary>
	public override void OnClickToBranch()
	{
		base.OnClickToBranch();
		MonoSingleton<MainPageMgr>.instance.Context.pageTalent.OnClickToBranch(2);
		MonoSingleton<MainPageMgr>.instance.Context.pageTalentCtx.BranchState = 3;
		MonoSingleton<MainPageMgr>.instance.Context.pageTalentCtx.MainInfoTitle = DataSingleton<LocalizationMgr>.instance.GetValue("神觉召唤");
		this.OnClickEmpty();
		this.Refresh(true);
	}

	/// <summary>
	/// With isClearOri false, the four new items are added after any existing ones rather than
	/// replacing them.
	/// </summary>
	public override void Refresh(bool isClearOri = true)
	{
		base.Refresh(true);
		this.IsShowDetail = false;
		if (isClearOri)
		{
			this.ItemCollection.Clear();
		}
		// Item i gets icon "i+1", head "superhero0" plus i+1 and talent id "30" plus i+1; for
		// example, i = 0 gives "1", "superhero01" and "301".
		for (int i = 0; i < 4; i++)
		{
			BranchSecondAwakeContext branchSecondAwakeContext = new BranchSecondAwakeContext(this);
			this.ItemCollection.Add(branchSecondAwakeContext);
			branchSecondAwakeContext.Icon = (i + 1).ToString();
			branchSecondAwakeContext.Head = "superhero0" + (i + 1);
			this.SetItemContext(branchSecondAwakeContext, "30" + (i + 1));
		}
	}

	/// <summary>
	/// Sets the level text, open state, skills, learnability, cost, text fields and prerequisites
	/// of one item from the player's level and the second-awakening table.
	/// </summary>
	private void SetItemContext(BranchSecondAwakeContext bsac, string tid)
	{
		bsac.cid = tid;
		int talentLevel = DataSingleton<UserTalentMgr>.instance.GetTalentLevel(tid, null);
		// int.Parse throws if maxLv is missing or not numeric.
		int maxLevel = int.Parse(DataSingleton<TalentAwakeSecondMgr>.instance._GetValueByPropertyName(tid, TalentAwakeSecondKey.maxLv.ToString()));
		// Level 0 shows the locked text and leaves lv at its current value; otherwise it shows
		// "level/max".
		if (talentLevel == 0)
		{
			bsac.Level = DataSingleton<LocalizationMgr>.instance.GetValue("未开启");
			bsac.IsOpen = false;
		}
		else
		{
			bsac.Level = talentLevel + "/" + maxLevel;
			bsac.lv = talentLevel;
			bsac.IsOpen = true;
		}
		// Runs after lv is set, so the skill descriptions use the current level.
		bsac.RefreshSkill();
		// At or above max the item can't be learned; below max, learnability depends only on the
		// global second-awakening check, not on resources.
		if (talentLevel >= maxLevel)
		{
			bsac.IsCanLearn = false;
			bsac.IsFullLevel = true;
		}
		else
		{
			bsac.IsCanLearn = DataSingleton<UserTalentMgr>.instance.IsEnableSecondAwake(null);
			bsac.IsFullLevel = false;
		}
		// The consume field is "base&step" and the cost is base plus level times step, with
		// negative levels counted as 0. For example, "100&50" at level 2 costs 100 + 2 × 50 = 200.
		string consume = DataSingleton<TalentAwakeSecondMgr>.instance._GetValueByPropertyName(tid, TalentAwakeSecondKey.consume.ToString());
		int baseCost = int.Parse(consume.Split(new char[]
		{
			'&'
		})[0]);
		int costStep = int.Parse(consume.Split(new char[]
		{
			'&'
		})[1]);
		int needCount = baseCost + Mathf.Max(talentLevel, 0) * costStep;
		bsac.SetConsume(this.GetConsumeKey(), needCount);
		bsac.Descript = DataSingleton<TalentAwakeSecondMgr>.instance._GetValueByPropertyName(tid, TalentAwakeSecondKey.descrip.ToString());
		bsac.Name = DataSingleton<TalentAwakeSecondMgr>.instance._GetValueByPropertyName(tid, TalentAwakeSecondKey.name.ToString());
		bsac.modelName = DataSingleton<TalentAwakeSecondMgr>.instance._GetValueByPropertyName(tid, TalentAwakeSecondKey.model.ToString());
		bsac.CreatePreTalentInfoCollection(3);
	}

	/// <summary>
	/// Every second-awakening item is paid for with elixir.
	/// </summary>
	public override UserKey GetConsumeKey()
	{
		return UserKey.elixir;
	}

	/// <summary>
	/// Opens the rule page with the text stored under the "secondAwakeRule.txt" config entry.
	/// </summary>
	public void OnClickInfo()
	{

		MonoSingleton<MainPageMgr>.instance.BringPageRule(true, DataSingleton<LocalizationMgr>.instance.GetValue("说明"), MonoSingleton<FirstInitData>.instance.ConfigDatas["secondAwakeRule.txt"].ToString());
	}

	/// <summary>
	/// Hides the detail panel and deselects every item; unlike the team-skill branch, it does not
	/// rebuild the items.
	/// </summary>
	public override void OnClickEmpty()
	{
		base.OnClickEmpty();
		this.IsShowDetail = false;
		for (int i = 0; i < this.ItemCollection.Count; i++)
		{
			BranchSecondAwakeContext branchSecondAwakeContext = (BranchSecondAwakeContext)this.ItemCollection.GetItem(i);
			branchSecondAwakeContext.UnSelect();
		}
	}

	/// <summary>
	/// Re-reads every item in place. The selected item is clicked again so the detail panel gets
	/// the new values, then the unlock and level-up effects are set.
	/// </summary>
	public override void OnUpLevel()
	{
		base.OnUpLevel();
		for (int i = 0; i < this.ItemCollection.Count; i++)
		{
			BranchSecondAwakeContext branchSecondAwakeContext = (BranchSecondAwakeContext)this.ItemCollection.GetItem(i);
			this.SetItemContext(branchSecondAwakeContext, branchSecondAwakeContext.cid);
			if (branchSecondAwakeContext.IsSelected)
			{
				branchSecondAwakeContext.OnClickItem();
				int talentLevel = DataSingleton<UserTalentMgr>.instance.GetTalentLevel(branchSecondAwakeContext.cid, null);
				// Reaching level 1 means the talent was just unlocked. Assigning empty before "1"
				// makes the property change even when it already held "1".
				if (talentLevel == 1)
				{
					branchSecondAwakeContext.EffectUnlock = string.Empty;
					branchSecondAwakeContext.EffectUnlock = "1";
				}
				// Runs after OnClickItem, which cleared these values to empty, so each detail
				// skill's effect goes from empty to "1".
				for (int j = 0; j < this.branchItemContext.SkillCollection.Count; j++)
				{
					this.branchItemContext.SkillCollection.GetItem(j).EffectUpLevel = string.Empty;
					this.branchItemContext.SkillCollection.GetItem(j).EffectUpLevel = "1";
				}
			}
		}
	}
}

/// <summary>
/// Item context of a second-awakening talent; it is also used as the branch's shared detail panel.
/// It holds two skill slots and a link back to its branch.
/// </summary>
public class BranchSecondAwakeContext : BranchItemBaseContext
{
	public string modelName;

	/// <summary>
	/// Level passed to skill descriptions; it is only updated when the talent is open.
	/// </summary>
	public int lv;

	public TalentBranchSecondAwakeContext branchContext;

	private readonly Property<string> _privateNameProperty = new Property<string>();

	private readonly Property<string> _privateHeadProperty = new Property<string>();

	private readonly Property<string> _privateDescriptProperty = new Property<string>();

	private readonly Collection<BranchSecondAwakeContext.SecondAwakeSkillContext> _privateSkillCollection = new Collection<BranchSecondAwakeContext.SecondAwakeSkillContext>(false);


	/// <summary>
	/// Always creates exactly two skill slots, which RefreshSkill expects at indexes 0 and 1.
	/// </summary>
	public BranchSecondAwakeContext(TalentBranchSecondAwakeContext branchContext)
	{
		this.branchContext = branchContext;
		for (int i = 0; i < 2; i++)
		{
			BranchSecondAwakeContext.SecondAwakeSkillContext skillContext = new BranchSecondAwakeContext.SecondAwakeSkillContext();
			this.SkillCollection.Add(skillContext);
		}
	}

	public Property<string> NameProperty
	{
		get
		{
			return this._privateNameProperty;
		}
	}

	public string Name
	{
		get
		{
			return this.NameProperty.GetValue();
		}
		set
		{
			this.NameProperty.SetValue(value);
		}
	}

	public Property<string> HeadProperty
	{
		get
		{
			return this._privateHeadProperty;
		}
	}

	public string Head
	{
		get
		{
			return this.HeadProperty.GetValue();
		}
		set
		{
			this.HeadProperty.SetValue(value);
		}
	}

	public Property<string> DescriptProperty
	{
		get
		{
			return this._privateDescriptProperty;
		}
	}

	public string Descript
	{
		get
		{
			return this.DescriptProperty.GetValue();
		}
		set
		{
			this.DescriptProperty.SetValue(value);
		}
	}

	public Collection<BranchSecondAwakeContext.SecondAwakeSkillContext> SkillCollection
	{
		get
		{
			return this._privateSkillCollection;
		}
	}

	/// <summary>
	/// Reads the skill1 and skill2 ids of this item's cid, so cid must be set before this is
	/// called.
	/// </summary>
	public void RefreshSkill()
	{
		string skill1Id = DataSingleton<TalentAwakeSecondMgr>.instance._GetValueByPropertyName(this.cid, TalentAwakeSecondKey.skill1.ToString());
		string skill2Id = DataSingleton<TalentAwakeSecondMgr>.instance._GetValueByPropertyName(this.cid, TalentAwakeSecondKey.skill2.ToString());
		this.SetSkillCtx(this.SkillCollection.GetItem(0), skill1Id);
		this.SetSkillCtx(this.SkillCollection.GetItem(1), skill2Id);
	}

	private void SetSkillCtx(BranchSecondAwakeContext.SecondAwakeSkillContext skillCtx, string skillId)
	{
		skillCtx.Icon = DataSingleton<SkillDataMgr>.instance._GetValueByPropertyName(skillId, SkillDataKey.icon.ToString());
		skillCtx.Name = DataSingleton<SkillDataMgr>.instance._GetValueByPropertyName(skillId, SkillDataKey.name.ToString());
		// The description is built for this item's lv.
		skillCtx.Descript = DataSingleton<SkillDataMgr>.instance.GetSkillDescript(skillId, true, true, this.lv, string.Empty);
		skillCtx.TypeStr = DataSingleton<SkillDataMgr>.instance._GetValueByPropertyName(skillId, string.Concat(SkillDataKey.type, string.Empty));
	}

	public void UnSelect()
	{
		this.IsSelected = false;
	}

	/// <summary>
	/// Clears the branch's selection first, so only this item ends up selected. It then shows the
	/// detail panel and clears the panel's skill effects.
	/// </summary>
	public override void OnClickItem()
	{
		 base.OnClickItem();
		this.branchContext.OnClickEmpty();
		this.branchContext.IsShowDetail = true;
		this.IsSelected = true;
		for (int i = 0; i < this.branchContext.branchItemContext.SkillCollection.Count; i++)
		{
			this.branchContext.branchItemContext.SkillCollection.GetItem(i).EffectUpLevel = string.Empty;
		}
		// Called last, after the selection and effect values are set, with the shared detail
		// context first and this item second.
		Tools.CopyNdataContext(this.branchContext.branchItemContext, this);
	}

	public void OnClickShowAwake()
	{
		MonoSingleton<MainPageMgr>.instance.Context.pageTalent.OnClickShowAwake(this.modelName);
	}

	/// <summary>
	/// Sends the learn request only when the held elixir covers resourceNeed; otherwise HasResource
	/// has already shown the cost-limit prompt.
	/// </summary>
	public override void OnClickLearn()
	{
		if (!base.HasResource(this.branchContext.GetConsumeKey()))
		{
			return;
		}
		base.OnClickLearn();
	}

	/// <summary>
	/// Bindable name, icon, description, type and level-up effect of one skill shown in a
	/// second-awakening item.
	/// </summary>
	public class SecondAwakeSkillContext : Context
	{
		private readonly Property<string> _privateNameProperty = new Property<string>();

		private readonly Property<string> _privateIconProperty = new Property<string>();

		private readonly Property<string> _privateDescriptProperty = new Property<string>();

		private readonly Property<string> _privateTypeStrProperty = new Property<string>();

		private readonly Property<string> _privateEffectUpLevelProperty = new Property<string>();

		public SecondAwakeSkillContext()
		{
		}

		public Property<string> NameProperty
		{
			get
			{
				return this._privateNameProperty;
			}
		}

		public string Name
		{
			get
			{
				return this.NameProperty.GetValue();
			}
			set
			{
				this.NameProperty.SetValue(value);
			}
		}

		public Property<string> IconProperty
		{
			get
			{
				return this._privateIconProperty;
			}
		}

		public string Icon
		{
			get
			{
				return this.IconProperty.GetValue();
			}
			set
			{
				this.IconProperty.SetValue(value);
			}
		}

		public Property<string> DescriptProperty
		{
			get
			{
				return this._privateDescriptProperty;
			}
		}

		public string Descript
		{
			get
			{
				return this.DescriptProperty.GetValue();
			}
			set
			{
				this.DescriptProperty.SetValue(value);
			}
		}

		public Property<string> TypeStrProperty
		{
			get
			{
				return this._privateTypeStrProperty;
			}
		}

		public string TypeStr
		{
			get
			{
				return this.TypeStrProperty.GetValue();
			}
			set
			{
				this.TypeStrProperty.SetValue(value);
			}
		}

		public Property<string> EffectUpLevelProperty
		{
			get
			{
				return this._privateEffectUpLevelProperty;
			}
		}

		public string EffectUpLevel
		{
			get
			{
				return this.EffectUpLevelProperty.GetValue();
			}
			set
			{
				this.EffectUpLevelProperty.SetValue(value);
			}
		}
	}
}

/// <summary>
/// Team-skill branch: it lists six talents with ids 201 to 206. Up to three checked skills are
/// mirrored into three equipped slots, and each check change is sent to the server.
/// </summary>
public class TalentBranchTeamSkillContext : TalentBranchContext
{
	private readonly Property<bool> _privateIsShowDetailProperty = new Property<bool>();

	/// <summary>
	/// The three equipped slots are created once in Refresh; a slot with index 0 is empty,
	/// otherwise index matches an item's index from 1 to 6.
	/// </summary>
	private readonly Collection<TalentBranchTeamSkillContext.SelectedSkillItemCtx> _privateEquipedSkillCollection = new Collection<TalentBranchTeamSkillContext.SelectedSkillItemCtx>(false);

	public TalentBranchTeamSkillContext()
	{
		this.branchSkillItemCtx = new BranchSkillItemContext(this);
	}

	public Property<bool> IsShowDetailProperty
	{
		get
		{
			return this._privateIsShowDetailProperty;
		}
	}

	public bool IsShowDetail
	{
		get
		{
			return this.IsShowDetailProperty.GetValue();
		}
		set
		{
			this.IsShowDetailProperty.SetValue(value);
		}
	}

	public Collection<TalentBranchTeamSkillContext.SelectedSkillItemCtx> EquipedSkillCollection
	{
		get
		{
			return this._privateEquipedSkillCollection;
		}
	}

	/// <summary>
	/// Detail-panel context created once in the constructor; it is not one of the six list items.
	/// </summary>
	public BranchSkillItemContext branchSkillItemCtx
	{
		get;
		private set;
	}

	public override void Init()
	{
		base.Init();
		this.ButtonName = DataSingleton<LocalizationMgr>.instance.GetValue("队伍技能");
	}

	/// <summary>
	/// Switches the page to branch index 1 and state 2 and sets the title. OnClickEmpty then also
	/// loads the items through Refresh.
	/// </summary>
	public override void OnClickToBranch()
	{
		base.OnClickToBranch();
		MonoSingleton<MainPageMgr>.instance.Context.pageTalent.OnClickToBranch(1);
		MonoSingleton<MainPageMgr>.instance.Context.pageTalentCtx.BranchState = 2;
		MonoSingleton<MainPageMgr>.instance.Context.pageTalentCtx.MainInfoTitle = DataSingleton<LocalizationMgr>.instance.GetValue("队伍技能");
		this.OnClickEmpty();
	}

	/// <summary>
	/// Deselects all items, then rebuilds the items and equipped slots in place without clearing
	/// the list.
	/// </summary>
	public override void OnClickEmpty()
	{
		base.OnClickEmpty();
		this.IsShowDetail = false;
		for (int i = 0; i < this.ItemCollection.Count; i++)
		{
			BranchSkillItemContext branchSkillItemContext = (BranchSkillItemContext)this.ItemCollection.GetItem(i);
			branchSkillItemContext.UnSelect();
		}
		this.Refresh(false);
	}

	/// <summary>
	/// Reuses existing items by position and only creates those that are missing, so with
	/// isClearOri false the list stays at six items.
	/// </summary>
	public override void Refresh(bool isClearOri = true)
	{
		base.Refresh(true);
		if (isClearOri)
		{
			this.ItemCollection.Clear();
		}

		for (int i = 0; i < 6; i++)
		{
			BranchSkillItemContext branchSkillItemContext;
			if (i < this.ItemCollection.Count)
			{
				branchSkillItemContext = (BranchSkillItemContext)this.ItemCollection.GetItem(i);
			}
			else
			{
				branchSkillItemContext = new BranchSkillItemContext(this);
				this.ItemCollection.Add(branchSkillItemContext);
			}
			// index runs from 1 to 6 and is the value CheckSkill and the equipped slots use; the
			// talent id is "20" plus index, for example "201".
			branchSkillItemContext.index = i + 1;
			this.SetItemContext(branchSkillItemContext, "20" + (i + 1));
		}
		// Equipped slots are created only when the list is empty, so their count stays three
		// across refreshes.
		if (this.EquipedSkillCollection.Count == 0)
		{
			for (int j = 0; j < 3; j++)
			{

				TalentBranchTeamSkillContext.SelectedSkillItemCtx selectedSkillItemCtx = new TalentBranchTeamSkillContext.SelectedSkillItemCtx();
				this.EquipedSkillCollection.Add(selectedSkillItemCtx);
				selectedSkillItemCtx.IsShow = false;
				selectedSkillItemCtx.branchContext = this;
			}
		}
		this.RefreshEquipedItem();
	}

	public void RefreshEquipedItem()
	{
		int filledSlots = 0;
		for (int i = 0; i < this.ItemCollection.Count; i++)
		{
			BranchSkillItemContext branchSkillItemContext = (BranchSkillItemContext)this.ItemCollection.GetItem(i);
			// Fills equipped slots in item order, up to the number of slots (three). Slots past
			// the last checked item are cleared to index 0 and IsShow false below.
			if (branchSkillItemContext.IsChecked && filledSlots < this.EquipedSkillCollection.Count)
			{
				TalentBranchTeamSkillContext.SelectedSkillItemCtx selectedSkillItemCtx = this.EquipedSkillCollection.GetItem(filledSlots);
				selectedSkillItemCtx.index = branchSkillItemContext.index;
				selectedSkillItemCtx.IsShow = true;
				selectedSkillItemCtx.Icon = branchSkillItemContext.Icon;
				filledSlots++;
			}
		}
		for (int j = filledSlots; j < this.EquipedSkillCollection.Count; j++)
		{
			TalentBranchTeamSkillContext.SelectedSkillItemCtx emptySlot = this.EquipedSkillCollection.GetItem(j);
			emptySlot.index = 0;
			emptySlot.IsShow = false;
		}
	}

	/// <summary>
	/// Fills one team-skill item: its checked state, level, skill texts, required heroes,
	/// next-level cost and prerequisites.
	/// </summary>
	private void SetItemContext(BranchSkillItemContext ic, string tid)
	{
		int talentLevel = DataSingleton<UserTalentMgr>.instance.GetTalentLevel(tid, null);
		// An item counts as checked when the player's enabled value for the talent is "1".
		bool isCheck = DataSingleton<UserTalentMgr>.instance._GetValueByPropertyName(tid, UserTalentKey.enabled.ToString()) == "1";
		ic.IsChecked = isCheck;
		ic.IsCanLearn = DataSingleton<UserTalentMgr>.instance.IsEnableTeamSkill(null);
		int maxLevel = DataSingleton<TalentSkillMgr>.instance.GetMaxLevel(tid);
		if (talentLevel == 0)
		{
			ic.Level = DataSingleton<LocalizationMgr>.instance.GetValue("未开启");
			ic.IsOpen = false;
		}
		else
		{
			ic.Level = talentLevel + "/" + maxLevel;
			ic.IsOpen = true;
		}
		if (talentLevel >= maxLevel)
		{
			ic.IsFullLevel = true;
		}
		else
		{
			ic.IsFullLevel = false;
		}

		// data is the row for the current level and supplies the skill id; data2 is the row for
		// the next level and supplies required heroes and the cost.
		Dictionary<string, string> data = DataSingleton<TalentSkillMgr>.instance.GetData(tid, talentLevel);
		Dictionary<string, string> data2 = DataSingleton<TalentSkillMgr>.instance.GetData(tid, talentLevel + 1);
		ic.cid = tid;
		string needHeroId = data2[TalentSkillKey.needHeroId.ToString()];
		string[] needRoleIds = needHeroId.Split(new char[]
		{
			'&'
		});
		string skillId = data[TalentSkillKey.skillId.ToString()];
		ic.Icon = DataSingleton<SkillDataMgr>.instance._GetValueByPropertyName(skillId, SkillDataKey.icon.ToString());
		ic.NeedHeroCollection.Clear();
		// The required-hero list is rebuilt on each call from the '&'-separated role ids.
		for (int i = 0; i < needRoleIds.Length; i++)
		{
			BranchSkillItemContext.NeedHeroItem needHeroItem = new BranchSkillItemContext.NeedHeroItem();
			ic.NeedHeroCollection.Add(needHeroItem);
			string roleId = needRoleIds[i];
			// For example, role "5" gives Cid "1051" and HeroStoneId "1225"; quality "3" gives
			// background "head_box03b" and box "head_box031a".
			string skinIcon = DataSingleton<HeroSkinMgr>.instance.GetSkinIcon("10" + roleId + "1");
			string heroBg = "head_box0" + DataSingleton<UserRolesMgr>.instance.GetHeroQuByRoleId(roleId) + "b";
			string heroBox = "head_box0" + DataSingleton<UserRolesMgr>.instance.GetHeroQuByRoleId(roleId) + "1a";
			bool hasGet = DataSingleton<UserRolesMgr>.instance.HaveHeroID(roleId);
			needHeroItem.Cid = "10" + roleId + "1";
			needHeroItem.HeroStoneId = "122" + roleId;
			needHeroItem.Icon = skinIcon;
			needHeroItem.HeroBg = heroBg;
			needHeroItem.HeroBox = heroBox;
			needHeroItem.HasGet = hasGet;
		}
		ic.Descript = DataSingleton<SkillDataMgr>.instance.GetSkillDescript(skillId, true, false, talentLevel, string.Empty);
		ic.ShortDescript = DataSingleton<SkillDataMgr>.instance.GetSkillDescript(skillId, true, true, talentLevel, string.Empty);
		ic.Name = DataSingleton<SkillDataMgr>.instance._GetValueByPropertyName(skillId, SkillDataKey.name.ToString());
		int nextLevel = talentLevel + 1;
		// With max 5: level 0 (next 1) and level 4 (next 5) show no next-level text, while level 2
		// (next 3) shows the skill's upLevelDescrip.
		if (nextLevel >= maxLevel || nextLevel == 1)
		{
			ic.NextLevelDescript = string.Empty;
		}
		else
		{
			ic.NextLevelDescript = DataSingleton<SkillDataMgr>.instance._GetValueByPropertyName(skillId, SkillDataKey.upLevelDescrip.ToString());
		}
		int needCount = int.Parse(data2[TalentSkillKey.consume.ToString()]);
		ic.SetConsume(this.GetConsumeKey(), needCount);
		// Passes 2 as the branch index, so every team-skill item reads the same branch's
		// prerequisites.
		ic.CreatePreTalentInfoCollection(2);
	}

	/// <summary>
	/// Every team-skill cost is paid in glamour.
	/// </summary>
	public override UserKey GetConsumeKey()
	{
		return UserKey.glamour;
	}

	/// <summary>
	/// Checks or unchecks the item at index (1 to 6). It sends the change to the server and updates
	/// the equipped slots locally.
	/// </summary>
	public void CheckSkill(bool isSelect, int index)
	{
		// Out-of-range indexes are ignored, which also covers the 0 index of an empty slot.
		if (index > 6 || index < 1)
		{
			return;
		}
		BranchSkillItemContext branchSkillItemContext = (BranchSkillItemContext)this.ItemCollection.GetItem(index - 1);
		// Unchecking sets the flag, sends the request and then clears the slot holding this index.
		if (!isSelect)
		{
			branchSkillItemContext.IsChecked = false;
			this.RequestCheck(isSelect, branchSkillItemContext.cid);
		}
		else
		{
			int checkedCount = 0;
			for (int i = 0; i < this.ItemCollection.Count; i++)
			{
				BranchSkillItemContext skillItemContext = (BranchSkillItemContext)this.ItemCollection.GetItem(i);
				if (skillItemContext.IsChecked)
				{
					checkedCount++;
				}
			}
			// At most three skills may be checked at once; a fourth is refused with a tip and no
			// request is sent.
			if (checkedCount >= 3)
			{
				MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("已经选择了3个技能"));
				return;
			}
			branchSkillItemContext.IsChecked = true;
			this.RequestCheck(isSelect, branchSkillItemContext.cid);
		}
		// Checking fills the first empty slot (index 0), and unchecking clears the slot whose
		// index matches. Only one slot changes either way.
		for (int j = 0; j < this.EquipedSkillCollection.Count; j++)
		{
			TalentBranchTeamSkillContext.SelectedSkillItemCtx selectedSkillItemCtx = this.EquipedSkillCollection.GetItem(j);
			if (isSelect)
			{
				if (selectedSkillItemCtx.index == 0)
				{
					selectedSkillItemCtx.index = index;
					selectedSkillItemCtx.IsShow = true;
					selectedSkillItemCtx.Icon = branchSkillItemContext.Icon;
					break;
				}
			}
			else if (selectedSkillItemCtx.index == index)
			{
				selectedSkillItemCtx.index = 0;
				selectedSkillItemCtx.IsShow = false;
				break;
			}
		}
	}

	private void RequestCheck(bool isCheck, string cid)
	{
		Dictionary<string, object> requestData = new Dictionary<string, object>();
		// select is 1 when checking and 0 when unchecking, sent with the talent's cid as request
		// "2110".
		requestData.Add("select", (!isCheck) ? 0 : 1);
		requestData.Add("cid", cid);
		MonoSingleton<HttpRequestControl>.instance.SendRequest("2110", requestData, true);
	}

	/// <summary>
	/// Refreshes in place and re-reads each item. It then clicks the selected item again and sets
	/// the unlock effect on its list item and the level-up effect on the detail context.
	/// </summary>
	public override void OnUpLevel()
	{
		base.OnUpLevel();
		this.Refresh(false);
		Debuger.Log("onupLevel");
		for (int i = 0; i < this.ItemCollection.Count; i++)
		{
			BranchSkillItemContext branchSkillItemContext = (BranchSkillItemContext)this.ItemCollection.GetItem(i);
			this.SetItemContext(branchSkillItemContext, branchSkillItemContext.cid);
			if (branchSkillItemContext.IsSelected)
			{
				branchSkillItemContext.OnClickItem();
				int talentLevel = DataSingleton<UserTalentMgr>.instance.GetTalentLevel(branchSkillItemContext.cid, null);
				if (talentLevel == 1)
				{
					// Level 1 means just unlocked; assigning empty before "1" makes the value
					// change even when it was already "1".
					branchSkillItemContext.EffectUnlock = string.Empty;
					branchSkillItemContext.EffectUnlock = "1";
				}
				this.branchSkillItemCtx.EffectUpLevel = string.Empty;
				this.branchSkillItemCtx.EffectUpLevel = "1";
			}
		}
	}

	/// <summary>
	/// One of the three equipped-skill slots; clicking its icon unchecks the skill it holds.
	/// </summary>
	public class SelectedSkillItemCtx : Context
	{
		private readonly Property<string> _privateIconProperty = new Property<string>();

		/// <summary>
		/// Item index from 1 to 6 for a filled slot, or 0 when empty.
		/// </summary>
		public int index;

		private readonly Property<bool> _privateIsShowProperty = new Property<bool>();

		public TalentBranchTeamSkillContext branchContext;

		public SelectedSkillItemCtx()
		{
			
		}

		public Property<string> IconProperty
		{
			get
			{
				return this._privateIconProperty;
			}
		}

		public string Icon
		{
			get
			{
				return this.IconProperty.GetValue();
			}
			set
			{
				this.IconProperty.SetValue(value);
			}
		}

		public Property<bool> IsShowProperty
		{
			get
			{
				return this._privateIsShowProperty;
			}
		}

		public bool IsShow
		{
			get
			{
				return this.IsShowProperty.GetValue();
			}
			set
			{
				this.IsShowProperty.SetValue(value);
			}
		}

		/// <summary>
		/// An empty slot has index 0, which CheckSkill ignores.
		/// </summary>
		public void OnClickSkillIcon()
		{
			this.branchContext.CheckSkill(false, this.index);
		}
	}
}
