/*
 * Runs the blacksmith screen, which has five modes: strengthening, advancing, soul casting, suit
 * enchanting and star raising of the player's equipment. OnPreBringIn calls SetTitles, which
 * builds a three-tab bar and starts the refresh for the requested tabState. Each refresh writes
 * into the shared Context, whose main box, material slots and equipment grid are filled by
 * RefreshEquips and its ShowEquips coroutine. Clicks fill or clear those boxes, and the
 * Request/Send methods post numbered HTTP requests. Server results come back as Messenger events
 * registered in Awake, and their handlers start named Delay coroutines that play an effect and
 * then refresh the page. State shared across calls is the Context, defaultEid, the colour filter
 * curEquipColor and the auto star-up flag that Update polls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;
using UnityEngine;

public class PageBlacksmith : TweenPage
{
	/// <summary>
	/// Bound view state, taken in Awake from the MainPageMgr context. Every refresh method writes
	/// its results here instead of touching widgets directly, so nothing may call into this page
	/// before Awake has run.
	/// </summary>
	public PageBlackSmithContext Context;

	public UIPlayTween infoTween;

	public UIPlayTween autoUpStarTween;

	/// <summary>
	/// Equipment id the page was opened for. When it is set, SetTitles preselects it in each tab.
	/// RefreshSuitPage and RefreshSoulPage replace their argument with it, and RefreshLevelUpInfo
	/// and RefreshAdvanceInfo read it rather than the box contents.
	/// </summary>
	public string defaultEid;

	/// <summary>
	/// Index of the active colour filter, where 0 means all colours. OnClickSelectEquipColor sets
	/// it, and each tab click resets it to 0; RefreshEquips compares it directly with an equipment
	/// colour.
	/// </summary>
	private int curEquipColor;

	public UIScrollView suitScrollView;

	public UIScrollView equipScrollView;

	public UIScrollView soulScrollView;

	/// <summary>
	/// Star level read just before each star-up request. DelayEquipUpStarSuccess compares it with
	/// the new star to pick the tip and to compute the attribute gain.
	/// </summary>
	private int lastStarLv;

	/// <summary>
	/// True while auto star-up runs; Update then resends the auto request about once a second while
	/// the page is shown.
	/// </summary>
	private bool autoUpstar;

	/// <summary>
	/// Set by SetTitles once it has built a tab layout, and cleared again straight away by
	/// OnPreBringIn.
	/// </summary>
	private bool titleHasSet;

	public FightValEffectControl fightValEffectControl;

	public FightValEffectControl autoFightValEffectControl;

	/// <summary>
	/// Time from Time.realtimeSinceStartup of the last auto star-up request sent by Update, used to
	/// space requests more than one second apart.
	/// </summary>
	private float lastSendTime;

	/// <summary>
	/// Experience value the level-up bar currently shows; DelayShowExpBar animates from it and
	/// updates it every frame.
	/// </summary>
	private int curExp;

	/// <summary>
	/// Holds the cid last passed to ShowExpBar, despite its name. A change of cid makes the bar
	/// jump instead of animate, and RefreshLevelUpInfo sets it to null when no equipment is chosen.
	/// </summary>
	private string curEid;

	/// <summary>
	/// Tab requested by callers before the page is brought in, read by SetTitles. It is separate
	/// from Context.TabState, which stores the int of the tab that a refresh last set up.
	/// </summary>
	public BlacksmithTabState tabState;

	/// <summary>
	/// When true, the success handlers broadcast RefreshEquipWindow and RefreshOneEquip, and
	/// SetTitles takes its cid from the hero page. When false, SetTitles reads the cid of
	/// defaultEid instead.
	/// </summary>
	public bool canRefeshEquip;

	/// <summary>
	/// Lock messages indexed by lockType - 1 in OnClickSuitTicket, so lock types 1 and 2 use the
	/// first two entries. Lock type 3 opens the item source page instead of showing a tip.
	/// </summary>
	private string[] suitLockTips;

	/// <summary>
	/// Step names indexed by the current colour in RefreshEquips. Its length of 5 also decides
	/// which colours get a success rate and next-step tip, so colour 5 gets none.
	/// </summary>
	private string[] steps;

	/// <summary>
	/// Localization keys for the tab buttons. SetTitles replaces the array with one of two
	/// three-entry layouts, so the five-entry default is only a starting value.
	/// </summary>
	private string[] titles;

	/// <summary>
	/// Colour filter labels for strengthening and advancing. The index equals the colour compared
	/// in RefreshEquips, and entry 0 stands for all colours.
	/// </summary>
	private string[] smithTitles;

	/// <summary>
	/// Filter labels for star raising. OnClickUpStar maps index 0 to colour 0 and indexes 1 and 2
	/// to colours 4 and 5, matching the colour-4 minimum that RefreshEquips applies in state 5.
	/// </summary>
	private string[] smith1Titles;

	/// <summary>
	/// Defaults open the page on the strengthening tab with equipment-window refresh broadcasts
	/// enabled.
	/// </summary>
	public PageBlacksmith()
	{
		this.tabState = BlacksmithTabState.Strength;
		this.canRefeshEquip = true;
		this.suitLockTips = new string[]
		{
			"没有附魔装备",
			"位置与附魔装备位置不相符",
			"数量不足"
		};
		this.steps = new string[]
		{
			"白阶",
			"绿阶",
			"蓝阶",
			"紫阶",
			"橙阶"
		};
		this.titles = new string[]
		{
			"强化",
			"进阶",
			"武器铸魂",
			"套装附魔",
			"升星"
		};
		this.smithTitles = new string[]
		{
			"全部",
			"白装",
			"绿装",
			"蓝装",
			"紫装",
			"橙装"
		};
		this.smith1Titles = new string[]
		{
			"全部",
			"紫装",
			"橙装"
		};
	}

	/// <summary>
	/// Registers this page with MainPageMgr and takes its context. InitStrengthen and InitSuit must
	/// run before any tab refresh, because they create the five material slots and the filter
	/// entries the refreshes select from. Every listener added here has a matching removal in
	/// OnDestroy.
	/// </summary>
	protected override void Awake()
	{
		base.Awake();
		MonoSingleton<MainPageMgr>.instance.Context.pageBlacksmith = this;
		this.Context = MonoSingleton<MainPageMgr>.instance.Context.pageBlacksmithCtx;
		this.InitStrengthen();
		this.InitSuit();
		Messenger<string>.AddListener("EquipStrengthenSuccess", new Action<string>(this.EquipStrengthenSuccess));
		Messenger<string>.AddListener("EquipAdvanceSuccess", new Action<string>(this.EquipAdvanceSuccess));
		Messenger.AddListener("EquipAdvanceFail", new Action(this.EquipAdvanceFail));
		Messenger<string>.AddListener("PutSoulEquip", new Action<string>(this.PutSoulEquip));
		Messenger<string, bool>.AddListener("OnEquipAddSoul", new Action<string, bool>(this.OnEquipAddSoul));
		Messenger.AddListener("OnEquipAddSuit", new Action(this.OnEquipAddSuit));
		Messenger.AddListener("EquipUpStar", new Action(this.EquipUpStar));
		this.Context.UpStarTitle = DataSingleton<LocalizationMgr>.instance.GetValue("升星说明");
		// The star-up rule text is read from a loaded config file whose lines are separated by
		// '|', so each '|' becomes a newline for display.
		this.Context.UpStarTip = MonoSingleton<FirstInitData>.instance.ConfigDatas["equipstarRule.txt"].ToString().Replace('|', '\n');
		// Starts in the two-panel layout with the right panel visible.
		this.HintRight(false);
	}

	/// <summary>
	/// A true argument centres the left panel and hides the right panel and background, which the
	/// star-up tab uses. A false argument shifts the left panel 250 units left and shows both.
	/// Either way the suit extra-attribute text is cleared, so any tab switch drops a stale enchant
	/// bonus line.
	/// </summary>
	private void HintRight(bool hint)
	{
		if (hint)
		{
			this.Context.LeftPos = Vector3.zero;
			this.Context.IsShowRight = false;
			this.Context.IsShowBg = false;
		}
		else
		{
			this.Context.LeftPos = Vector3.left * 250f;
			this.Context.IsShowRight = true;
			this.Context.IsShowBg = true;
		}
		this.Context.suitCtx.ExtraAttri = string.Empty;
	}

	/// <summary>
	/// Mirrors Awake, removing each listener with the same event name and handler so a destroyed
	/// page no longer receives equipment results.
	/// </summary>
	private void OnDestroy()
	{
		Messenger<string>.RemoveListener("EquipStrengthenSuccess", new Action<string>(this.EquipStrengthenSuccess));
		Messenger<string>.RemoveListener("EquipAdvanceSuccess", new Action<string>(this.EquipAdvanceSuccess));
		Messenger.RemoveListener("EquipAdvanceFail", new Action(this.EquipAdvanceFail));
		Messenger<string>.RemoveListener("PutSoulEquip", new Action<string>(this.PutSoulEquip));
		Messenger<string, bool>.RemoveListener("OnEquipAddSoul", new Action<string, bool>(this.OnEquipAddSoul));
		Messenger.RemoveListener("OnEquipAddSuit", new Action(this.OnEquipAddSuit));
		Messenger.RemoveListener("EquipUpStar", new Action(this.EquipUpStar));
	}

	protected override void OnBringOut()
	{
		base.OnBringOut();
	}

	protected override void OnBringIn()
	{
		base.OnBringIn();
	}

	/// <summary>
	/// Before the page leaves, the suit tab is reset to no selected recipe and every named effect
	/// and list coroutine is stopped. StopCoroutine with a string only stops coroutines started
	/// with the same string, and this class starts all of them that way.
	/// </summary>
	protected override void OnPreBringOut()
	{
		base.OnPreBringOut();
		this.RefreshSuitPage(null);
		base.StopCoroutine("ShowEquips");
		base.StopCoroutine("DelayShowExpBar");
		base.StopCoroutine("DelayEquipStrengthenSuccess");
		base.StopCoroutine("DelayEquipAdvanceSuccess");
		base.StopCoroutine("DelayEquipUpStarSuccess");
	}

	public override void OnCloseHigherPage(TweenPage higherPage)
	{
		base.OnCloseHigherPage(higherPage);
		// The stored tab value 4 is the one SetTabState writes for the suit tab. When a recipe is
		// selected, its ticket list and cost amounts are rebuilt so the counts reflect the
		// inventory after the higher page closes.
		if (this.Context.TabState == 4 && this.Context.suitCtx.SecondItem.IsShow)
		{
			this.RefreshSuitTickets(this.Context.suitCtx.filterIndex, false);
			this.GetSuitCostMaterials(this.Context.suitCtx.SecondItem);
		}
	}

	/// <summary>
	/// Removes the tab bar built by an earlier SetTitles, found by its clone name, so CreateTab
	/// does not add a second bar on top of it.
	/// </summary>
	private void DestoryTab()
	{
		if (base.transform.FindChild("MainPageTab(Clone)") != null)
		{
			UnityEngine.Object.Destroy(base.transform.FindChild("MainPageTab(Clone)").gameObject);
		}
	}

	/// <summary>
	/// Picks one of two three-tab layouts: strengthen or advance, then suit, then star-up; or
	/// strengthen or advance, then soul, then star-up. A Suit request always gets the suit layout
	/// and a Soul request the soul layout. For the other tabs, equipment whose component is "1"
	/// gets the soul layout. For example, Strength with a component-"1" item clears
	/// secondTabIsSuit, skips the first block and builds the soul tabs. The tab matching tabState
	/// is then lit and refreshed with defaultEid, or with null when none is set.
	/// </summary>
	private void SetTitles()
	{
		if (this.tabState == BlacksmithTabState.UpStar)
		{
			this.HintRight(true);
		}
		else
		{
			this.HintRight(false);
		}
		this.DestoryTab();
		// The tab list is emptied before being rebuilt because each layout replaces
		// base.tabButtons with a fresh list before calling CreateTab.
		base.tabButtons.Clear();
		// secondTabIsSuit: the second tab is the suit tab. firstTabIsAdvance: the first tab acts
		// as advance.
		bool secondTabIsSuit = true;
		bool firstTabIsAdvance = false;
		this.Context.TitleDri = DataSingleton<LocalizationMgr>.instance.GetValue("选择强化材料");
		this.Context.TitleName = DataSingleton<LocalizationMgr>.instance.GetValue("装备强化");
		// Only these three tabs look up the equipment's component. For Suit and Soul the flags
		// keep their defaults and the request alone decides the layout.
		if (this.tabState == BlacksmithTabState.UpStar || this.tabState == BlacksmithTabState.Strength || this.tabState == BlacksmithTabState.Advance)
		{
			string cid;
			// The equipment to inspect comes from defaultEid when canRefeshEquip is false, and
			// from the hero page's cid otherwise.
			if (!this.canRefeshEquip)
			{
				cid = DataSingleton<UserEquipMgr>.instance._GetValueByPropertyName(this.defaultEid, UserEquipKey.cid);
			}
			else
			{
				cid = MonoSingleton<MainPageMgr>.instance.Context.pageHero.Context.cid;
			}
			string component = DataSingleton<EquipMgr>.instance._GetValueByPropertyName(cid, EquipKey.component);
			// The component is compared as text, so only the exact value "1" switches to the soul
			// layout.
			if (component.Equals("1"))
			{
				secondTabIsSuit = false;
			}
			if (this.tabState == BlacksmithTabState.Advance)
			{
				firstTabIsAdvance = true;
				this.Context.TitleDri = DataSingleton<LocalizationMgr>.instance.GetValue("选择进阶材料");
				this.Context.TitleName = DataSingleton<LocalizationMgr>.instance.GetValue("装备进阶");
			}
		}
		// Suit layout. The Soul check keeps a Soul request from taking this branch even when
		// secondTabIsSuit is true.
		if (secondTabIsSuit || this.tabState == BlacksmithTabState.Suit)
		{
			if (this.tabState != BlacksmithTabState.Soul)
			{
				this.titles = new string[]
				{
					"强化",
					"套装附魔",
					"升星"
				};
				base.tabButtons = new List<TabButtonInfo>();
				// Index 0 is strengthen, or advance when firstTabIsAdvance is set. Index 1 is the
				// suit tab and index 2 is star-up, and both of these carry a canClick gate and a
				// teaching button id.
				for (int i = 0; i < this.titles.Length; i++)
				{
					TabButtonInfo tabButtonInfo = new TabButtonInfo();
					tabButtonInfo.buttonName = DataSingleton<LocalizationMgr>.instance.GetValue(this.titles[i]);
					if (i == 0)
					{
						if (firstTabIsAdvance)
						{
							tabButtonInfo.buttonName = DataSingleton<LocalizationMgr>.instance.GetValue("进阶");
							// EventDelegate binds the click handler by method name, so renaming a
							// handler method breaks the tab without a compile error.
							EventDelegate advanceDelegate = new EventDelegate(this, "OnClickAdvanceAndClearBoxes");
							tabButtonInfo.eventDelegate = advanceDelegate;
						}
						else
						{
							EventDelegate strengthenDelegate = new EventDelegate(this, "OnClickStrengthenAndClearBox");
							tabButtonInfo.eventDelegate = strengthenDelegate;
						}
					}
					else if (i == 1)
					{
						EventDelegate suitDelegate = new EventDelegate(this, "RefreshSuitPage");
						tabButtonInfo.eventDelegate = suitDelegate;
						// The gate returns the text that ModuleIsOpenById writes for its module
						// id; the tab consults it before running the handler.
						tabButtonInfo.canClick = new TabButtonInfo.CanClick(this.CanClickRefreshSuitPage);
						tabButtonInfo.teachButtonId = "enchantment_tabBtn";
					}
					else if (i == 2)
					{
						EventDelegate upStarDelegate = new EventDelegate(this, "OnClickUpStar");
						tabButtonInfo.eventDelegate = upStarDelegate;
						tabButtonInfo.canClick = new TabButtonInfo.CanClick(this.CanClickRefreshUpStar);
						tabButtonInfo.teachButtonId = "equipmentStar_btn";
					}
					base.tabButtons.Add(tabButtonInfo);
				}
				base.CreateTab();
				this.Context.IsShowHave = true;
				// With a default equipment the matching tab is preselected with it. Strength and
				// Advance clear their boxes, set the main box and then call their tab handler with
				// false so the main box just set is kept. Tab index 0, 1 or 2 is lit to match.
				if (!string.IsNullOrEmpty(this.defaultEid))
				{
					if (this.tabState == BlacksmithTabState.Strength)
					{
						this.ClearStrengthenBoxes();
						this.SetStrengthMainBox(this.defaultEid);
						this.OnClickStrengthen(false);
						base.tabButtons[0].tabButton.LightTab();
					}
					else if (this.tabState == BlacksmithTabState.Suit)
					{
						this.RefreshSuitPage(this.defaultEid);
						base.tabButtons[1].tabButton.LightTab();
					}
					else if (this.tabState == BlacksmithTabState.UpStar)
					{
						this.RefreshUpStarPage(this.defaultEid);
						base.tabButtons[2].tabButton.LightTab();
					}
					else if (this.tabState == BlacksmithTabState.Advance)
					{
						this.ClearAdvanceBoxes();
						this.SetAdvanceMainBox(this.defaultEid);
						this.OnClickAdvance(false);
						base.tabButtons[0].tabButton.LightTab();
					}
				}
				else if (this.tabState == BlacksmithTabState.Strength)
				{
					this.OnClickStrengthen(true);
					base.tabButtons[0].tabButton.LightTab();
				}
				else if (this.tabState == BlacksmithTabState.Suit)
				{
					this.RefreshSuitPage(null);
					base.tabButtons[1].tabButton.LightTab();
				}
				else if (this.tabState == BlacksmithTabState.UpStar)
				{
					this.RefreshUpStarPage(null);
					base.tabButtons[2].tabButton.LightTab();
				}
				else if (this.tabState == BlacksmithTabState.Advance)
				{
					this.OnClickAdvance(true);
					base.tabButtons[0].tabButton.LightTab();
				}
				// Marks the layout as built and returns so the soul layout below does not also
				// run.
				this.titleHasSet = true;
				return;
			}
		}
		// Reached for Soul requests and for any Strength, Advance or UpStar request on
		// component-"1" equipment. It mirrors the suit block with the soul tab at index 1.
		if (this.tabState == BlacksmithTabState.Soul || !secondTabIsSuit)
		{
			this.titles = new string[]
			{
				"强化",
				"武器铸魂",
				"升星"
			};
			Debug.Log("zhu");
			base.tabButtons = new List<TabButtonInfo>();
			for (int j = 0; j < this.titles.Length; j++)
			{
				TabButtonInfo tabButtonInfo = new TabButtonInfo();
				tabButtonInfo.buttonName = DataSingleton<LocalizationMgr>.instance.GetValue(this.titles[j]);
				if (j == 0)
				{
					if (firstTabIsAdvance)
					{
						tabButtonInfo.buttonName = DataSingleton<LocalizationMgr>.instance.GetValue("进阶");
						EventDelegate advanceDelegate = new EventDelegate(this, "OnClickAdvanceAndClearBoxes");
						tabButtonInfo.eventDelegate = advanceDelegate;
					}
					else
					{
						EventDelegate strengthenDelegate = new EventDelegate(this, "OnClickStrengthenAndClearBox");
						tabButtonInfo.eventDelegate = strengthenDelegate;
					}
				}
				else if (j == 1)
				{
					EventDelegate soulDelegate = new EventDelegate(this, "RefreshSoulPage");
					tabButtonInfo.eventDelegate = soulDelegate;
					tabButtonInfo.canClick = new TabButtonInfo.CanClick(this.CanClickRefreshSoulPage);
					tabButtonInfo.teachButtonId = "cast_tabBtn";
				}
				else if (j == 2)
				{
					EventDelegate upStarDelegate = new EventDelegate(this, "OnClickUpStar");
					tabButtonInfo.eventDelegate = upStarDelegate;
					tabButtonInfo.canClick = new TabButtonInfo.CanClick(this.CanClickRefreshUpStar);
					tabButtonInfo.teachButtonId = "equipmentStar_btn";
				}
				base.tabButtons.Add(tabButtonInfo);
			}
			base.CreateTab();
			this.Context.IsShowHave = true;
			if (!string.IsNullOrEmpty(this.defaultEid))
			{
				if (this.tabState == BlacksmithTabState.Strength)
				{
					this.ClearStrengthenBoxes();
					this.SetStrengthMainBox(this.defaultEid);
					this.OnClickStrengthen(false);
					base.tabButtons[0].tabButton.LightTab();
				}
				else if (this.tabState == BlacksmithTabState.Soul)
				{
					this.RefreshSoulPage(this.defaultEid);
					base.tabButtons[1].tabButton.LightTab();
				}
				else if (this.tabState == BlacksmithTabState.UpStar)
				{
					this.RefreshUpStarPage(this.defaultEid);
					base.tabButtons[2].tabButton.LightTab();
				}
				else if (this.tabState == BlacksmithTabState.Advance)
				{
					this.ClearAdvanceBoxes();
					this.SetAdvanceMainBox(this.defaultEid);
					this.OnClickAdvance(false);
					base.tabButtons[0].tabButton.LightTab();
				}
			}
			else if (this.tabState == BlacksmithTabState.Strength)
			{
				this.OnClickStrengthen(true);
				base.tabButtons[0].tabButton.LightTab();
			}
			else if (this.tabState == BlacksmithTabState.Soul)
			{
				this.RefreshSoulPage(null);
				base.tabButtons[1].tabButton.LightTab();
			}
			else if (this.tabState == BlacksmithTabState.UpStar)
			{
				this.RefreshUpStarPage(null);
				base.tabButtons[2].tabButton.LightTab();
			}
			else if (this.tabState == BlacksmithTabState.Advance)
			{
				this.OnClickAdvance(true);
				base.tabButtons[0].tabButton.LightTab();
			}
			this.titleHasSet = true;
		}
	}

	/// <summary>
	/// Switches the requested tab to advance and re-runs the bring-in setup, which rebuilds the tab
	/// bar without reopening the page.
	/// </summary>
	public void ToAdvancePage()
	{
		this.tabState = BlacksmithTabState.Advance;
		this.OnPreBringIn();
	}

	/// <summary>
	/// Same as ToAdvancePage but for the strengthening tab.
	/// </summary>
	public void ToStrength()
	{
		this.tabState = BlacksmithTabState.Strength;
		this.OnPreBringIn();
	}

	protected override void OnPreBringIn()
	{
		base.OnPreBringIn();
		Debug.Log(this.tabState + ":" + this.defaultEid);
		this.SetTitles();
		// SetTitles sets titleHasSet once it builds a layout, so clearing it here leaves it false
		// for the next bring-in.
		if (this.titleHasSet)
		{
			this.titleHasSet = false;
			return;
		}
	}

	/// <summary>
	/// Handler for a star-up result. The effect coroutine is restarted so a new result, such as one
	/// from the auto loop, replaces a running one instead of overlapping it.
	/// </summary>
	private void EquipUpStar()
	{
		base.StopCoroutine("DelayEquipUpStarSuccess");
		base.StartCoroutine("DelayEquipUpStarSuccess");
		if (this.canRefeshEquip)
		{
			Messenger.Broadcast("RefreshEquipWindow");
		}
	}

	/// <summary>
	/// Pulses the star-up effect flag for one frame on the auto or manual context, chosen by the
	/// autoUpstar field. It then refreshes the star-up page, recomputes fight value and shows the
	/// gain per attribute through the effect controls. Last, it shows a tip that compares
	/// lastStarLv with the new star. While auto mode is on in the context, the auto panel is
	/// refreshed too.
	/// </summary>
	private IEnumerator DelayEquipUpStarSuccess()
	{
		// Setting the value to empty before "1" makes sure the property changes each time, even
		// when the previous pulse left it at "1".
		if (this.autoUpstar)
		{
			this.Context.autoUpStarCtx.UpStarEffect = string.Empty;
			this.Context.autoUpStarCtx.UpStarEffect = "1";
		}
		else
		{
			this.Context.upStarCtx.UpStarEffect = string.Empty;
			this.Context.upStarCtx.UpStarEffect = "1";
		}
		// Waits one frame so the "1" value stays in place for at least one frame before it is
		// cleared.
		yield return null;
		if (this.autoUpstar)
		{
			this.Context.autoUpStarCtx.UpStarEffect = string.Empty;
		}
		else
		{
			this.Context.upStarCtx.UpStarEffect = string.Empty;
		}
		this.RefreshUpStarPage(this.Context.upStarCtx.MainItem.Eid);
		DataSingleton<UserMgr>.instance.SetFightVal();
		string ecid = DataSingleton<UserEquipMgr>.instance._GetValueByPropertyName(this.Context.upStarCtx.MainItem.Eid, UserEquipKey.cid);
		string[] upAttr = DataSingleton<EquipMgr>.instance._GetValueByPropertyName(ecid, EquipKey.upAtt1).Split(new char[]
		{
			'&'
		});
		string[] upAttr2 = DataSingleton<EquipMgr>.instance._GetValueByPropertyName(ecid, EquipKey.upAtt2).Split(new char[]
		{
			'&'
		});
		string[] upStar = DataSingleton<EquipMgr>.instance._GetValueByPropertyName(ecid, EquipKey.upAtt1Star).Split(new char[]
		{
			'&'
		});
		string[] upStar2 = DataSingleton<EquipMgr>.instance._GetValueByPropertyName(ecid, EquipKey.upAtt2Star).Split(new char[]
		{
			'&'
		});
		// New star level, read after the server result so it reflects success, no change or a
		// drop.
		int curStar = int.Parse(DataSingleton<UserEquipMgr>.instance._GetValueByPropertyName(this.Context.upStarCtx.MainItem.Eid, UserEquipKey.star));
		this.fightValEffectControl.Clear();
		this.autoFightValEffectControl.Clear();
		string[] propNames = Enum.GetNames(typeof(HeroAllAttrs));
		// The same attribute query is made with -1 and with lastStarLv as the last argument. For
		// each shown attribute, the difference between the two results is the gain passed to the
		// effect control.
		Dictionary<string, string> equipVal = DataSingleton<UserEquipMgr>.instance.GetEquipConfigValueWithRise(this.Context.upStarCtx.MainItem.Eid, false, false, 0, -1);
		Dictionary<string, string> lastStarEquipVal = DataSingleton<UserEquipMgr>.instance.GetEquipConfigValueWithRise(this.Context.upStarCtx.MainItem.Eid, false, false, 0, this.lastStarLv);
		string baseAttri = DataSingleton<EquipMgr>.instance.GetShowProperty(ecid);
		Dictionary<string, string> changeVals = new Dictionary<string, string>();
		for (int i = 0; i < propNames.Length; i++)
		{
			string propName = propNames[i];
			// Only attributes that appear in the equipment's show-property string and are non-zero
			// at the current star are shown. Contains is a substring test on that string.
			if (baseAttri.Contains(propName) && equipVal[propName] != "0")
			{
				float newVal = float.Parse(equipVal[propName]);
				float oldVal = float.Parse(lastStarEquipVal[propName]);
				string showName = DataSingleton<LocalizationMgr>.instance.GetValue(propName);
				// The control that receives the gains follows the context's AutoUpstar flag, while
				// the effect pulse above follows the autoUpstar field.
				if (this.Context.autoUpStarCtx.AutoUpstar)
				{
					this.autoFightValEffectControl.AddFightVal(propName, showName, newVal - oldVal);
				}
				else
				{
					this.fightValEffectControl.AddFightVal(propName, showName, newVal - oldVal);
				}
			}
		}
		// For example, lastStarLv 3 with a new star of 3 shows the no-change tip, 2 shows the
		// dropped tip and 4 shows the success tip.
		if (this.lastStarLv == curStar)
		{
			MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("equipUpStarLvNochange"));
		}
		else if (this.lastStarLv > curStar)
		{
			MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("equipUpStarLvChangeLow"));
		}
		else
		{
			MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("equipUpStarLvSuccess"));
		}
		if (this.Context.autoUpStarCtx.AutoUpstar)
		{
			this.RefreshAutoUpStarPage(this.Context.upStarCtx.MainItem.Eid);
		}
		yield break;
	}

	/// <summary>
	/// Creates the five strengthening material slots, which are also the cap OnClickOneKeyAdd fills
	/// to. It also creates six colour filter entries whose Career is the colour 0 to 5.
	/// </summary>
	private void InitStrengthen()
	{
		this.Context.StrengthenCtx.Items.Clear();
		for (int i = 0; i < 5; i++)
		{
			this.Context.StrengthenCtx.Items.Add(new StrengthenItem());
		}
		this.Context.EquipColorCollection.Clear();
		for (int j = 0; j < 6; j++)
		{
			HeroProCtx heroProCtx = new HeroProCtx();
			heroProCtx.Career = j;
			this.Context.EquipColorCollection.Add(heroProCtx);
		}
	}

	/// <summary>
	/// Creates six suit filter entries; their index is the filterIndex passed to RefreshSuitTickets
	/// and SuitMgr.GetSuitTickets.
	/// </summary>
	private void InitSuit()
	{
		this.Context.suitCtx.suitFilterCollection.Clear();
		for (int i = 0; i < 6; i++)
		{
			HeroProCtx heroProCtx = new HeroProCtx();
			heroProCtx.Career = i;
			this.Context.suitCtx.suitFilterCollection.Add(heroProCtx);
		}
	}

	/// <summary>
	/// Tab click for strengthening. It restores the two-panel layout and calls OnClickStrengthen
	/// without clearing, then puts defaultEid, or null when there is none, into the main box.
	/// </summary>
	public void OnClickStrengthenAndClearBox()
	{
		this.HintRight(false);
		this.OnClickStrengthen(false);
		if (!string.IsNullOrEmpty(this.defaultEid))
		{
			this.SetStrengthMainBox(this.defaultEid);
		}
		else
		{
			this.SetStrengthMainBox(null);
		}
	}

	/// <summary>
	/// Rebuilds the colour filter list, resets the filter to all colours, optionally clears the
	/// boxes, lists equipment in state 1 and refreshes the level-up preview. The order matters:
	/// RefreshEquips reads curEquipColor and the main and material boxes, so they are reset first.
	/// </summary>
	public void OnClickStrengthen(bool isClearBoxes = true)
	{
		this.SetTabState(BlacksmithTabState.Strength);
		List<HeroProCtx> colorFilters = new List<HeroProCtx>();
		for (int i = 0; i < this.smithTitles.Length; i++)
		{
			HeroProCtx heroProCtx = new HeroProCtx();
			heroProCtx.IsShow = true;
			heroProCtx.Career = i;
			if (i == 0)
			{
				heroProCtx.Name = this.smithTitles[i];
			}
			else
			{
				// Entries 1 to 5 get their label coloured by colour index i, while entry 0, the
				// all-colours entry, stays plain.
				heroProCtx.Name = DataSingleton<RoleMgr>.instance.GetColorName(i, this.smithTitles[i]);
			}
			colorFilters.Add(heroProCtx);
		}
		// Copies the new entries into the bound collection that RefreshEquips selects from by
		// curEquipColor.
		Tools.CopyContextList<HeroProCtx>(colorFilters, this.Context.EquipColorCollection);
		this.Context.IsShowEquipColor = true;
		this.curEquipColor = 0;
		if (isClearBoxes)
		{
			this.ClearStrengthenBoxes();
		}
		this.RefreshEquips(1, true);
		this.RefreshLevelUpInfo();
	}

	/// <summary>
	/// Tab click for advancing. It is also reached from ClearAdvanceBoxes, so clearing the advance
	/// boxes always rebuilds the advance tab.
	/// </summary>
	public void OnClickAdvanceAndClearBoxes()
	{
		this.HintRight(false);
		this.OnClickAdvance(false);
		Debug.Log("点击进阶");
	}

	/// <summary>
	/// Stores the tab as an int. IsRightSame is true for tab values 1, 2 and 5, the three states
	/// for which RefreshEquips builds an equipment list.
	/// </summary>
	private void SetTabState(BlacksmithTabState state)
	{
		this.Context.TabState = (int)state;
		if (this.Context.TabState == 1 || this.Context.TabState == 2 || this.Context.TabState == 5)
		{
			this.Context.IsRightSame = true;
		}
		else
		{
			this.Context.IsRightSame = false;
		}
	}

	/// <summary>
	/// Turns on listing of equipment that heroes are wearing (rid not "0") and relists the current
	/// tab.
	/// </summary>
	public void OnClickShowHave()
	{
		this.Context.IsShowHave = true;
		this.RefreshEquips();
	}

	/// <summary>
	/// Relists the current tab with its own state. Tab values other than 1, 2 and 5 do nothing
	/// here.
	/// </summary>
	private void RefreshEquips()
	{
		if (this.Context.TabState == 2)
		{
			this.RefreshEquips(2, true);
		}
		else if (this.Context.TabState == 1)
		{
			this.RefreshEquips(1, true);
		}
		else if (this.Context.TabState == 5)
		{
			this.RefreshEquips(5, true);
		}
	}

	/// <summary>
	/// Turns off listing of worn equipment and relists the current tab.
	/// </summary>
	public void OnClickHideHave()
	{
		this.Context.IsShowHave = false;
		this.RefreshEquips();
	}

	/// <summary>
	/// Records the current star before sending request "2071" with the main item's id, so the later
	/// result can be compared against it.
	/// </summary>
	public void OnSendUpStar()
	{
		this.lastStarLv = int.Parse(DataSingleton<UserEquipMgr>.instance._GetValueByPropertyName(this.Context.upStarCtx.MainItem.Eid, UserEquipKey.star));
		Dictionary<string, object> requestParams = new Dictionary<string, object>();
		requestParams.Add("tid", this.Context.upStarCtx.MainItem.Eid);
		MonoSingleton<HttpRequestControl>.instance.SendRequest("2071", requestParams, true);
	}

	/// <summary>
	/// Toggles auto star-up. Starting checks whether the materials for the next star are complete,
	/// using curStar + 1 as the table key, so a 4-star item checks row "5". If they are not
	/// complete, auto-buy must be on and the diamonds must cover the cost. On success the first
	/// request is sent here and Update sends the rest. Stopping only clears the flag.
	/// </summary>
	public void OnSendAutoUpStar()
	{
		if (!this.autoUpstar)
		{
			int curStar = int.Parse(DataSingleton<UserEquipMgr>.instance._GetValueByPropertyName(this.Context.upStarCtx.MainItem.Eid, UserEquipKey.star));
			Dictionary<string, int> matirals = DataSingleton<EquipStarMgr>.instance.GetMatirals(curStar + 1 + string.Empty);
			if (!DataSingleton<EquipStarMgr>.instance.isMatiralFull(curStar + 1 + string.Empty))
			{
				// A failed check returns before any flag is flipped, so the button stays in its
				// idle state.
				if (!this.Context.autoUpStarCtx.IsAutoBuy)
				{
					MonoSingleton<CommonPageMgr>.instance.BringTextTip("props_not_enough");
					return;
				}
				int autoUpStarNeedDiam = DataSingleton<EquipStarMgr>.instance.getAutoUpStarNeedDiam(curStar + 1 + string.Empty);
				if (DataSingleton<UserMgr>.instance.GetDiam() < autoUpStarNeedDiam)
				{
					MonoSingleton<CommonPageMgr>.instance.BringTextTip("diam_not_enough");
					return;
				}
			}
			this.autoUpstar = true;
			this.Context.autoUpStarCtx.AutoUpText = "停止升星";
			this.sendAutoUpStarRequest();
		}
		else
		{
			this.Context.autoUpStarCtx.AutoUpText = "自动升星";
			this.autoUpstar = false;
		}
		// Both paths flip the context flags instead of assigning them, so they only stay in step
		// with the autoUpstar field if they started in step.
		this.Context.autoUpStarCtx.AutoUpstar = !this.Context.autoUpStarCtx.AutoUpstar;
		this.Context.autoUpStarCtx.BgMask = !this.Context.autoUpStarCtx.BgMask;
	}

	/// <summary>
	/// Re-reads the star before every auto request so that lastStarLv always belongs to the step
	/// the next result reports. Besides the id it sends the auto marker 1, the target count from
	/// Amount and the auto-buy flag.
	/// </summary>
	private void sendAutoUpStarRequest()
	{
		this.lastStarLv = int.Parse(DataSingleton<UserEquipMgr>.instance._GetValueByPropertyName(this.Context.upStarCtx.MainItem.Eid, UserEquipKey.star));
		Dictionary<string, object> requestParams = new Dictionary<string, object>();
		requestParams.Add("tid", this.Context.upStarCtx.MainItem.Eid);
		requestParams.Add("autoUp", 1);
		requestParams.Add("autoStarLv", this.Context.autoUpStarCtx.Amount);
		requestParams.Add("autoBuyMatiral", this.Context.autoUpStarCtx.IsAutoBuy);
		MonoSingleton<HttpRequestControl>.instance.SendRequest("2071", requestParams, true);
	}

	/// <summary>
	/// Drives the auto star-up loop. Nothing is sent unless the flag is on and the page is shown;
	/// hiding the page pauses sending but keeps the flag.
	/// </summary>
	private void Update()
	{
		if (!this.autoUpstar)
		{
			return;
		}
		if (!this.IsShow)
		{
			return;
		}
		// Uses Time.realtimeSinceStartup, which ignores timeScale, so requests keep the roughly
		// one-second spacing even when game time is slowed or paused.
		if (Time.realtimeSinceStartup - this.lastSendTime > 1f)
		{
			this.lastSendTime = Time.realtimeSinceStartup;
			this.sendAutoUpStarRequest();
		}
	}

	/// <summary>
	/// Opens the info panel. Types 1, 2, 5 and 6 each pick a title key and a loaded rule file whose
	/// '|' separators become newlines. Any other type plays the tween but keeps the previous text.
	/// </summary>
	public void OnClickInfo(int infoType = 1)
	{
		this.infoTween.Play(true);
		if (infoType == 1)
		{
			this.Context.InfoTitle = DataSingleton<LocalizationMgr>.instance.GetValue("进阶说明");
			this.Context.InfoContent = MonoSingleton<FirstInitData>.instance.ConfigDatas["equipRule.txt"].ToString().Replace('|', '\n');
		}
		else if (infoType == 2)
		{
			this.Context.InfoTitle = DataSingleton<LocalizationMgr>.instance.GetValue("套装附魔说明");
			this.Context.InfoContent = MonoSingleton<FirstInitData>.instance.ConfigDatas["suitRule.txt"].ToString().Replace('|', '\n');
		}
		else if (infoType == 5)
		{
			this.Context.InfoTitle = DataSingleton<LocalizationMgr>.instance.GetValue("升星说明");
			this.Context.InfoContent = MonoSingleton<FirstInitData>.instance.ConfigDatas["equipstarRule.txt"].ToString().Replace('|', '\n');
		}
		else if (infoType == 6)
		{
			this.Context.InfoTitle = DataSingleton<LocalizationMgr>.instance.GetValue("铸造说明");
			this.Context.InfoContent = MonoSingleton<FirstInitData>.instance.ConfigDatas["soulRule.txt"].ToString().Replace('|', '\n');
		}
	}

	public void OnClickCloseInfo()
	{
		this.infoTween.Play(false);
	}

	/// <summary>
	/// Opens the auto star-up panel for the current main item and resets its controls to a target
	/// of 5, auto-buy off, mask off and the idle button text.
	/// </summary>
	public void OnClickEquipAutoUpStarInfo()
	{
		this.autoUpStarTween.Play(true);
		this.RefreshAutoUpStarPage(this.Context.upStarCtx.MainItem.Eid);
		int curStar = int.Parse(DataSingleton<UserEquipMgr>.instance._GetValueByPropertyName(this.Context.upStarCtx.MainItem.Eid, UserEquipKey.star));
		this.Context.autoUpStarCtx.Amount = 5;
		this.Context.autoUpStarCtx.AutoUpText = "自动升星";
		this.Context.autoUpStarCtx.IsAutoBuy = false;
		this.Context.autoUpStarCtx.BgMask = false;
	}

	/// <summary>
	/// Auto-panel twin of RefreshUpStarPage: it fills the item display, the material list and the
	/// rate tips for the next star. Its material check writes IsHasEnoughMat on upStarCtx, not on
	/// autoUpStarCtx. An empty id shows the choose-equipment tip, and star 10 shows the maximum tip
	/// and returns before any star table lookup.
	/// </summary>
	public void RefreshAutoUpStarPage(string eid)
	{
		this.Context.autoUpStarCtx.IsEmpty = false;
		this.Context.autoUpStarCtx.MainItem.Eid = eid;
		this.SetTabState(BlacksmithTabState.UpStar);
		this.RefreshEquips(5, true);
		if (string.IsNullOrEmpty(eid))
		{
			this.Context.autoUpStarCtx.IsEmpty = true;
			this.Context.autoUpStarCtx.MainItem.IsShow = false;
			this.Context.autoUpStarCtx.EmptyTip = DataSingleton<LocalizationMgr>.instance.GetValue("请选择需要升星的装备");
			return;
		}
		int curStar = int.Parse(DataSingleton<UserEquipMgr>.instance._GetValueByPropertyName(eid, UserEquipKey.star));
		this.Context.autoUpStarCtx.MainItem.IsShow = true;
		string cid = DataSingleton<UserEquipMgr>.instance._GetValueByPropertyName(eid, UserEquipKey.cid.ToString());
		this.Context.autoUpStarCtx.MainItem.Icon = DataSingleton<EquipMgr>.instance._GetValueByPropertyName(cid, EquipKey.icon.ToString());
		this.Context.autoUpStarCtx.MainItem.Name = DataSingleton<UserEquipMgr>.instance.GetColorEquipNameWithSoul(eid, false);
		// Star level as a fraction of the 10-star cap, so 7 stars display as 0.7.
		this.Context.autoUpStarCtx.MainItem.StarLv = curStar / 10f;
		this.Context.autoUpStarCtx.MainItem.EquipTag = DataSingleton<UserEquipMgr>.instance.GetEquipTagIcon(eid, false);
		// Star 10 returns here because the lookups below need the table row for curStar + 1.
		if (curStar == 10)
		{
			this.Context.autoUpStarCtx.IsEmpty = true;
			this.Context.autoUpStarCtx.EmptyTip = DataSingleton<LocalizationMgr>.instance.GetValue("该装备已升到最大星级");
			return;
		}
		// The material field lists entries like "cid&count" separated by commas; each one is split
		// again on '&' below.
		string[] matEntries = DataSingleton<EquipStarMgr>.instance._GetValueByPropertyName(curStar + 1 + string.Empty, EquipStarKey.matiral).Split(new char[]
		{
			','
		});
		// The displayed success rate is (lossAddRate + upRate) × 100, so 0.1 and 0.5 show as 60%.
		float lossAddRate = float.Parse(DataSingleton<UserEquipMgr>.instance._GetValueByPropertyName(eid, UserEquipKey.lossAddRate));
		float upRate = float.Parse(DataSingleton<EquipStarMgr>.instance._GetValueByPropertyName(curStar + 1 + string.Empty, EquipStarKey.upRate));
		float downRate = float.Parse(DataSingleton<EquipStarMgr>.instance._GetValueByPropertyName(curStar + 1 + string.Empty, EquipStarKey.downRate));
		List<BaseItemContext> matItems = new List<BaseItemContext>();
		this.Context.upStarCtx.IsHasEnoughMat = true;
		for (int i = 0; i < matEntries.Length; i++)
		{
			string[] cidAndCount = matEntries[i].Split(new char[]
			{
				'&'
			});
			BaseItemContext baseItemContext = new BaseItemContext();
			baseItemContext.CID = cidAndCount[0];
			int itemCtn = DataSingleton<UserMgr>.instance.GetItemCtn(baseItemContext.CID);
			int needCount = int.Parse(cidAndCount[1]);
			// For example, owning 2 of a material that needs 3 shows a red "2/3" and marks the
			// materials as insufficient; owning 3 or more shows green.
			if (itemCtn >= needCount)
			{
				baseItemContext.Amount = string.Format("[00ff00]{0}[-]/{1}", itemCtn, needCount);
			}
			else
			{
				baseItemContext.Amount = string.Format("[ff0000]{0}[-]/{1}", itemCtn, needCount);
				this.Context.upStarCtx.IsHasEnoughMat = false;
			}
			baseItemContext.press = new BaseItemContext.OnPress(this.PressItemUpStar);
			baseItemContext.pressUp = new Action(this.PressUpItem);
			matItems.Add(baseItemContext);
		}
		Tools.CopyContextList<BaseItemContext>(matItems, this.Context.autoUpStarCtx.Items);
		// VIP level 0 skips the VIP table. Otherwise a VIP bonus is appended only when its row
		// value is not "0", shown as a whole percent truncated toward zero, so "0.055" shows as 5.
		int vipLevel = DataSingleton<VipMgr>.instance.VipLevel();
		if (vipLevel != 0)
		{
			string vipUpRate = DataSingleton<VipMgr>.instance._GetValueByPropertyName(vipLevel + string.Empty, VipKey.equipStarUpRate);
			string vipDownRate = DataSingleton<VipMgr>.instance._GetValueByPropertyName(vipLevel + string.Empty, VipKey.equipStarDownRate);
			if (vipUpRate == "0")
			{
				this.Context.autoUpStarCtx.UpStarTip = DataSingleton<LocalizationMgr>.instance.GetValue("升星率:{0}%", new object[]
				{
					(lossAddRate + upRate) * 100f
				});
			}
			else
			{
				this.Context.autoUpStarCtx.UpStarTip = DataSingleton<LocalizationMgr>.instance.GetValue("升星率:{0}%(VIP+{1}%)", new object[]
				{
					(lossAddRate + upRate) * 100f,
					(int)(float.Parse(vipUpRate) * 100f)
				});
			}
			if (vipDownRate == "0")
			{
				this.Context.autoUpStarCtx.DownStarTip = DataSingleton<LocalizationMgr>.instance.GetValue("降星率:{0}%", new object[]
				{
					downRate * 100f
				});
			}
			else
			{
				this.Context.autoUpStarCtx.DownStarTip = DataSingleton<LocalizationMgr>.instance.GetValue("降星率:{0}%(VIP-{1}%)", new object[]
				{
					downRate * 100f,
					(int)(float.Parse(vipDownRate) * 100f)
				});
			}
		}
		else
		{
			this.Context.autoUpStarCtx.UpStarTip = DataSingleton<LocalizationMgr>.instance.GetValue("升星率:{0}%", new object[]
			{
				(lossAddRate + upRate) * 100f
			});
			this.Context.autoUpStarCtx.DownStarTip = DataSingleton<LocalizationMgr>.instance.GetValue("降星率:{0}%", new object[]
			{
				downRate * 100f
			});
		}
	}

	/// <summary>
	/// Closing the panel stops Update from sending requests but leaves the context's AutoUpstar,
	/// BgMask and button text as they were.
	/// </summary>
	public void OnClickEquipAutoUpStarCloseInfo()
	{
		this.autoUpstar = false;
		this.autoUpStarTween.Play(false);
	}

	/// <summary>
	/// Puts both the field and the context back to idle, so the next OnSendAutoUpStar call starts
	/// the loop again.
	/// </summary>
	public void stopEquipAutoUpStar()
	{
		this.autoUpstar = false;
		this.Context.autoUpStarCtx.AutoUpstar = false;
		this.Context.autoUpStarCtx.BgMask = false;
		this.Context.autoUpStarCtx.AutoUpText = "自动升星";
	}

	/// <summary>
	/// Same filter rebuild as OnClickStrengthen, then lists equipment in state 2 and refreshes the
	/// advance cost. ClearAdvanceBoxes re-enters this method with false, so the call with true ends
	/// after two listings but does not loop.
	/// </summary>
	public void OnClickAdvance(bool isClearBoxes = true)
	{
		List<HeroProCtx> colorFilters = new List<HeroProCtx>();
		for (int i = 0; i < this.smithTitles.Length; i++)
		{
			HeroProCtx heroProCtx = new HeroProCtx();
			heroProCtx.IsShow = true;
			heroProCtx.Career = i;
			if (i == 0)
			{
				heroProCtx.Name = this.smithTitles[i];
			}
			else
			{
				heroProCtx.Name = DataSingleton<RoleMgr>.instance.GetColorName(i, this.smithTitles[i]);
			}
			colorFilters.Add(heroProCtx);
		}
		Tools.CopyContextList<HeroProCtx>(colorFilters, this.Context.EquipColorCollection);
		// Sets the tab before RefreshEquips and SetEquipItem run, because their lock rules branch
		// on Context.TabState.
		this.SetTabState(BlacksmithTabState.Advance);
		this.Context.IsShowEquipColor = true;
		this.curEquipColor = 0;
		if (isClearBoxes)
		{
			this.ClearAdvanceBoxes();
		}
		this.RefreshEquips(2, true);
		this.RefreshAdvanceInfo();
	}

	/// <summary>
	/// Tab click for star raising. It hides the right panel and builds three filters for all,
	/// purple and orange equipment, whose Career values 0, 4 and 5 are compared directly with
	/// equipment colour in RefreshEquips.
	/// </summary>
	public void OnClickUpStar()
	{
		this.HintRight(true);
		List<HeroProCtx> colorFilters = new List<HeroProCtx>();
		for (int i = 0; i < this.smith1Titles.Length; i++)
		{
			// For example, i = 1 gives color 4 and i = 2 gives color 5. Only i = 0 indexes
			// smith1Titles by color, which is 0 in that case.
			int color = (i == 0) ? i : (i + 3);
			HeroProCtx heroProCtx = new HeroProCtx();
			heroProCtx.IsShow = true;
			heroProCtx.Career = color;
			if (i == 0)
			{
				heroProCtx.Name = this.smith1Titles[color];
			}
			else
			{
				heroProCtx.Name = DataSingleton<RoleMgr>.instance.GetColorName(color, this.smith1Titles[i]);
			}
			colorFilters.Add(heroProCtx);
		}
		Tools.CopyContextList<HeroProCtx>(colorFilters, this.Context.EquipColorCollection);
		this.Context.IsShowEquipColor = true;
		this.curEquipColor = 0;
		// RefreshUpStarPage sets the tab state and lists equipment itself, so nothing else is
		// needed after building the filters.
		if (string.IsNullOrEmpty(this.defaultEid))
		{
			this.RefreshUpStarPage(null);
		}
		else
		{
			this.RefreshUpStarPage(this.defaultEid);
		}
	}

	/// <summary>
	/// Empties the main box and all five material slots; the grid cells keep their marks until the
	/// next RefreshEquips.
	/// </summary>
	private void ClearStrengthenBoxes()
	{
		this.ClearEquipItem(this.Context.StrengthenCtx.MainItem);
		for (int i = 0; i < this.Context.StrengthenCtx.Items.Count; i++)
		{
			this.ClearEquipItem(this.Context.StrengthenCtx.Items.GetItem(i));
		}
	}

	/// <summary>
	/// Empties both advance boxes and then rebuilds the advance tab through
	/// OnClickAdvanceAndClearBoxes. That path passes false, so it does not come back here.
	/// </summary>
	private void ClearAdvanceBoxes()
	{
		this.ClearEquipItem(this.Context.AdvanceCtx.MainItem);
		this.ClearEquipItem(this.Context.AdvanceCtx.SecondItem);
		this.OnClickAdvanceAndClearBoxes();
	}

	/// <summary>
	/// Shows the equipment tip for a pressed advance-material icon above it.
	/// </summary>
	private void PressItem(BaseItemContext bic)
	{
		MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(true, bic.CID + string.Empty, PressDirection.Top, PressShowType.Equip, string.Empty);
	}

	/// <summary>
	/// Hides the press tip again when the finger or button is released.
	/// </summary>
	private void PressUpItem()
	{
		MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(false, string.Empty, PressDirection.Top, PressShowType.Custom, string.Empty);
	}

	/// <summary>
	/// Like PressItem, but shows the tip in the custom style used for star-up materials.
	/// </summary>
	private void PressItemUpStar(BaseItemContext bic)
	{
		MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(true, bic.CID + string.Empty, PressDirection.Top, PressShowType.Custom, string.Empty);
	}

	/// <summary>
	/// Builds the equipment grid for state 1 (strengthen), 2 (advance) or 5 (star-up). It stops any
	/// fill still running, selects the filter, works out the main and material ids for the state,
	/// then filters every user equipment and sorts the result. The fill itself is done across
	/// frames by ShowEquips.
	/// </summary>
	private void RefreshEquips(int state, bool isResetPos = true)
	{
		// Stops an earlier fill first so two coroutines never write the same cells at once.
		base.StopCoroutine("ShowEquips");
		this.equipScrollView.ResetPosition();
		this.Context.EquipColorCollection.SelectItem(this.curEquipColor);
		bool hasSelectEid = false;
		string selectEid = string.Empty;
		// defaultEid is only a starting point; each of the three states below replaces selectEid
		// with its own main box.
		if (!string.IsNullOrEmpty(this.defaultEid))
		{
			hasSelectEid = true;
			selectEid = this.defaultEid;
		}
		List<string> materialEids = new List<string>();
		if (state == 1)
		{
			Debug.Log(1);
			selectEid = this.Context.StrengthenCtx.MainItem.Eid;
			if (!string.IsNullOrEmpty(selectEid))
			{
				hasSelectEid = true;
			}
			for (int i = 0; i < this.Context.StrengthenCtx.Items.Count; i++)
			{
				StrengthenItem item = this.Context.StrengthenCtx.Items.GetItem(i);
				if (!string.IsNullOrEmpty(item.Eid))
				{
					materialEids.Add(item.Eid);
				}
			}
			// On first use the grid gets four hidden placeholder cells, so the layout has cells
			// before any equipment is listed.
			if (this.Context.EquipsCollection.Count == 0)
			{
				for (int j = 0; j < 4; j++)
				{
					BlacksmithItem blacksmithItem = new BlacksmithItem();
					blacksmithItem.Eid = null;
					blacksmithItem.IsShow = false;
					blacksmithItem.ShowBg = true;
					blacksmithItem.ItemIsShow = false;
					this.Context.EquipsCollection.Add(blacksmithItem);
				}
			}
		}
		else if (state == 2)
		{
			Debug.Log(2);
			// The advance rate text is cleared and shown again only when a main item exists.
			this.Context.AdvanceCtx.AdvanceRate = string.Empty;
			this.Context.AdvanceCtx.ShowRate = false;
			selectEid = this.Context.AdvanceCtx.MainItem.Eid;
			if (!string.IsNullOrEmpty(selectEid))
			{
				hasSelectEid = true;
				this.Context.AdvanceCtx.ShowRate = true;
				this.Context.IsShowEquipColor = true;
				this.Context.AdvanceCtx.IsShow = true;
				string cid = DataSingleton<UserEquipMgr>.instance._GetValueByPropertyName(selectEid, UserEquipKey.cid.ToString());
				string color = DataSingleton<EquipMgr>.instance._GetValueByPropertyName(cid, EquipKey.color);
				// Colour "5" marks the main item as already at the highest advance colour.
				if (color == "5")
				{
					this.Context.AdvanceCtx.IsAdvanceMax = true;
				}
				else
				{
					this.Context.AdvanceCtx.IsAdvanceMax = false;
				}
				int rate = DataSingleton<EquipConsumeMgr>.instance.GetConsume(selectEid, EquipConsumeKey.rate);
				int advanceRate = this.GetAdvanceRate(color);
				// Rate and next-step tip only exist for colours below 5. For example, colour "3"
				// shows the consume rate plus the GetAdvanceRate bonus and names the next step
				// using colour 4 and steps[3].
				if (int.Parse(color) < this.steps.Length)
				{
					this.Context.AdvanceCtx.AdvanceRate = DataSingleton<LocalizationMgr>.instance.GetValue("成功率：{0}% [00ff00]+[-] {1}%", new object[]
					{
						rate,
						advanceRate
					});
					this.Context.AdvanceCtx.AdvanceTip = DataSingleton<LocalizationMgr>.instance.GetValue("进阶成功后获得{0}装备", new object[]
					{
						DataSingleton<RoleMgr>.instance.GetColorName(int.Parse(color) + 1, DataSingleton<LocalizationMgr>.instance.GetValue(this.steps[int.Parse(color)]))
					});
				}
				else
				{
					this.Context.AdvanceCtx.AdvanceRate = string.Empty;
					this.Context.AdvanceCtx.AdvanceTip = string.Empty;
				}
				// The advance reward items for the main equipment are shown as pressable icons.
				List<string> equipAdvanceItems = DataSingleton<UserEquipMgr>.instance.GetEquipAdvanceItems(selectEid, false);
				List<BaseItemContext> advanceShowItems = new List<BaseItemContext>();
				for (int k = 0; k < equipAdvanceItems.Count; k++)
				{
					BaseItemContext baseItemContext = new BaseItemContext();
					baseItemContext.press = new BaseItemContext.OnPress(this.PressItem);
					baseItemContext.pressUp = new Action(this.PressUpItem);
					baseItemContext.CID = equipAdvanceItems[k];
					advanceShowItems.Add(baseItemContext);
				}
				Tools.CopyContextList<BaseItemContext>(advanceShowItems, this.Context.AdvanceCtx.AdvanceShowItemCollection);
			}
			else
			{
				this.Context.IsShowEquipColor = true;
				this.Context.AdvanceCtx.IsShow = false;
			}
			// In the advance tab the single material is the second box.
			if (!string.IsNullOrEmpty(this.Context.AdvanceCtx.SecondItem.Eid))
			{
				materialEids.Add(this.Context.AdvanceCtx.SecondItem.Eid);
			}
		}
		else if (state == 5)
		{
			Debug.Log(5);
			selectEid = this.Context.upStarCtx.MainItem.Eid;
			// State 5 always counts as having a selection, so its list is sorted with
			// CompareEquipMaterial even when no main item is chosen.
			hasSelectEid = true;
		}
		List<string> eidList = new List<string>();
		ICollection<string> keys = DataSingleton<UserEquipMgr>.instance.IdDataDic.Keys;
		int maxLevel = DataSingleton<ExpMgr>.instance.GetMaxLevel(ExpKey.whiteExp);
		foreach (string eid in keys)
		{
			// Strengthen list: the colour must match the filter, and the component must be 7 or
			// lower. The three special cids are left out only while no main item is chosen, so
			// they appear once a target exists.
			if (state == 1)
			{
				int equipColor = DataSingleton<UserEquipMgr>.instance.GetEquipColor(eid, false);
				string cid = DataSingleton<UserEquipMgr>.instance._GetValueByPropertyName(eid, UserEquipKey.cid.ToString());
				int component = int.Parse(DataSingleton<EquipMgr>.instance._GetValueByPropertyName(cid, EquipKey.component.ToString()));
				if (this.curEquipColor == 0 || (this.curEquipColor != 0 && this.curEquipColor == equipColor))
				{
					if (!(string.IsNullOrEmpty(selectEid) && (cid == "119997" || cid == "119998" || cid == "119999")) && component <= 7)
					{
						eidList.Add(eid);
					}
				}
			}
			else if (state == 2)
			{
				// Advance list: colour-5 equipment is skipped unless its component is "8". Listed
				// items must be level 30 or component "8".
				int equipLevel = DataSingleton<UserEquipMgr>.instance.GetEquipLevel(eid, false);
				int equipColor = DataSingleton<UserEquipMgr>.instance.GetEquipColor(eid, false);
				string cid = DataSingleton<UserEquipMgr>.instance._GetValueByPropertyName(eid, UserEquipKey.cid);
				string component = DataSingleton<EquipMgr>.instance._GetValueByPropertyName(cid, EquipKey.component);
				if (equipColor == 5 && component != "8")
				{
					continue;
				}
				if (equipLevel == 30 || component == "8")
				{
					// With a main item, a candidate must share its colour. For example, a purple
					// main item admits a level-30 purple item but not a level-30 blue one.
					if (!string.IsNullOrEmpty(selectEid))
					{
						int mainColor = DataSingleton<UserEquipMgr>.instance.GetEquipColor(selectEid, false);
						if (mainColor == equipColor && (this.curEquipColor == 0 || (this.curEquipColor != 0 && this.curEquipColor == equipColor)))
						{
							Debug.Log("放入进阶装备:" + DataSingleton<EquipMgr>.instance._GetValueByPropertyName(cid, EquipKey.name));
							eidList.Add(eid);
						}
					}
					else if (this.curEquipColor == 0 || (this.curEquipColor != 0 && this.curEquipColor == equipColor))
					{
						eidList.Add(eid);
					}
				}
			}
			else if (state == 5)
			{
				string star = DataSingleton<UserEquipMgr>.instance._GetValueByPropertyName(eid, UserEquipKey.star);
				int equipColor = DataSingleton<UserEquipMgr>.instance.GetEquipColor(eid, false);
				string cid = DataSingleton<UserEquipMgr>.instance._GetValueByPropertyName(eid, UserEquipKey.cid.ToString());
				// Star-up list: the star must not be "10", the colour must be 4 or higher, the
				// item must not be one of the three special cids, and the colour must match the
				// filter.
				if (star != "10")
				{
					if (equipColor >= 4)
					{
						if (!(cid == "119997") && !(cid == "119998") && !(cid == "119999"))
						{
							if (this.curEquipColor == 0 || (this.curEquipColor != 0 && this.curEquipColor == equipColor))
							{
								eidList.Add(eid);
							}
						}
					}
				}
			}
		}
		// Without a selection the best equipment comes first; with one, the cheapest materials
		// come first. Both comparers receive (int)this.tabState, not the state argument.
		eidList.Sort(delegate(string eid1, string eid2)
		{
			if (!hasSelectEid)
			{
				return this.CompareEquipGoodFront(eid1, eid2, (int)this.tabState);
			}
			return this.CompareEquipMaterial(eid1, eid2, (int)this.tabState, selectEid);
		});
		// Packs everything ShowEquips needs into one array, because a coroutine started by name
		// takes a single argument. The order must match its unpacking.
		object[] args = new object[]
		{
			eidList,
			selectEid,
			materialEids,
			hasSelectEid,
			state
		};
		base.StopCoroutine("ShowEquips");
		base.StartCoroutine("ShowEquips", args);
	}

	/// <summary>
	/// Reads the user's advance bonus table, a JSON object keyed by colour text. For example, {"3":
	/// 10} with colour "3" gives 10. A missing key, an empty object or a value that does not
	/// deserialize to a dictionary gives 0.
	/// </summary>
	private int GetAdvanceRate(string color)
	{
		string failureRateJson = DataSingleton<UserMgr>.instance.GetValue(UserKey.equipAdvanceFailureRate);
		Dictionary<string, object> rateByColor = new Dictionary<string, object>();
		rateByColor = (Json.Deserialize(failureRateJson) as Dictionary<string, object>);
		if (rateByColor == null || rateByColor.Keys.Count == 0)
		{
			return 0;
		}
		// The value is turned into text before parsing, so both numeric and string JSON values
		// work.
		if (rateByColor.ContainsKey(color))
		{
			return int.Parse(rateByColor[color] + string.Empty);
		}
		return 0;
	}

	/// <summary>
	/// Fills the equipment grid from the sorted ids. It first blanks every cell, then fills the
	/// cells in order, reusing existing ones and adding new ones as needed. Finally it pads the
	/// grid to at least four visible empty cells.
	/// </summary>
	private IEnumerator ShowEquips(object[] pars)
	{
		List<string> eidList = pars[0] as List<string>;
		string selectEid = pars[1] as string;
		List<string> materialEids = pars[2] as List<string>;
		bool hasSelectEid = (bool)pars[3];
		int state = (int)pars[4];
		// Blanking first means cells left over from a longer previous list stay hidden.
		if (this.Context.EquipsCollection.Count > 0)
		{
			for (int j = 0; j < this.Context.EquipsCollection.Count; j++)
			{
				BlacksmithItem whichItem = this.Context.EquipsCollection.GetItem(j);
				whichItem.Eid = null;
				whichItem.IsShow = false;
				whichItem.ShowBg = true;
				whichItem.ItemIsShow = false;
			}
		}
		int shownCount = 0;
		for (int i = 0; i < eidList.Count; i++)
		{
			string eid = eidList[i];
			string heroId = DataSingleton<UserEquipMgr>.instance._GetValueByPropertyName(eid, UserEquipKey.rid.ToString());
			// The main item is never listed because it already sits in the main box.
			if (!(eid == selectEid))
			{
				// Equipment worn by a hero (rid not "0") is listed only when IsShowHave is on.
				if (!(heroId != "0") || this.Context.IsShowHave)
				{
					BlacksmithItem smithItem;
					// shownCount is the next free cell, so cells stay packed even when ids are
					// skipped.
					if (shownCount >= this.Context.EquipsCollection.Count)
					{
						smithItem = new BlacksmithItem();
						this.Context.EquipsCollection.Add(smithItem);
					}
					else
					{
						smithItem = this.Context.EquipsCollection.GetItem(shownCount);
					}
					shownCount++;
					smithItem.ShowBg = true;
					smithItem.ItemIsShow = true;
					smithItem.Eid = eid;
					smithItem.IsShow = true;
					string cid = DataSingleton<UserEquipMgr>.instance._GetValueByPropertyName(eid, UserEquipKey.cid.ToString());
					// Worn equipment is labelled with the wearing hero's name through a localized
					// format, and HaveHero follows from that label.
					if (heroId != "0")
					{
						string heroCid = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(heroId, UserRolesKey.cid.ToString());
						smithItem.Hero = DataSingleton<LocalizationMgr>.instance.GetValue("{0}已装备", new object[]
						{
							DataSingleton<RoleMgr>.instance._GetValueByPropertyName(heroCid, RoleKey.name.ToString())
						});
					}
					else
					{
						smithItem.Hero = string.Empty;
					}
					smithItem.HaveHero = !string.IsNullOrEmpty(smithItem.Hero);
					smithItem.Name = DataSingleton<UserEquipMgr>.instance.GetColorEquipNameWithSoul(eid, false);
					this.SetEquipItem(selectEid, materialEids, smithItem, eid, state);
					// The test uses i, the position in eidList, and not shownCount. Items 0 to 6
					// are filled in the first frame, and each further item costs one frame, so 20
					// listed items take 14 frames in all.
					if (i > 5)
					{
						yield return 1;
					}
				}
			}
		}
		// For example, two listed items leave cells 2 and 3 shown as empty slots, because
		// ItemIsShow is false while IsShow is true.
		if (shownCount < 4)
		{
			for (int j = shownCount; j < 4; j++)
			{
				BlacksmithItem smithItem;
				if (j >= this.Context.EquipsCollection.Count)
				{
					smithItem = new BlacksmithItem();
					this.Context.EquipsCollection.Add(smithItem);
				}
				else
				{
					smithItem = this.Context.EquipsCollection.GetItem(j);
				}
				smithItem.IsShow = true;
				smithItem.ItemIsShow = false;
			}
		}
		yield break;
	}

	/// <summary>
	/// Prepares one grid cell or box for eid. IsFirstSelect marks the main item and IsSecondSelect
	/// marks items already in a material box. With a main item, other cells are checked against the
	/// material rules of the current tab and locked with a reason tip. With no main item, only
	/// level-30 items are locked, and only in state 1. The Main-box setters pass eid as both
	/// arguments, so their box is marked first-selected and never locked.
	/// </summary>
	private void SetEquipItem(string selectEid, List<string> materialEids, BlacksmithItem bsi, string eid, int state)
	{
		string cid = DataSingleton<UserEquipMgr>.instance._GetValueByPropertyName(eid, UserEquipKey.cid + string.Empty);
		bool hasSelectEid = !string.IsNullOrEmpty(selectEid);
		if (string.IsNullOrEmpty(selectEid))
		{
			bsi.IsFirstSelect = false;
		}
		else if (eid == selectEid)
		{
			bsi.IsFirstSelect = true;
		}
		else
		{
			bsi.IsFirstSelect = false;
		}
		// materialEids comes from RefreshEquips; the main-box setters pass an empty list, so those
		// boxes are never marked as materials.
		if (materialEids.Contains(eid))
		{
			bsi.IsSecondSelect = true;
		}
		else
		{
			bsi.IsSecondSelect = false;
		}
		bsi.StarLv = DataSingleton<UserEquipMgr>.instance.GetStarLv(eid, false);
		bsi.IsShow = true;
		bsi.Icon = DataSingleton<EquipMgr>.instance._GetValueByPropertyName(cid, EquipKey.icon + string.Empty);
		int equipLevel = DataSingleton<UserEquipMgr>.instance.GetEquipLevel(eid, false);
		int equipMaxLevel = DataSingleton<UserEquipMgr>.instance.GetEquipMaxLevel(eid, false);
		// The level reads "MAX" exactly when the equipment's level equals its own maximum, and
		// "Lv" plus the level otherwise.
		if (equipLevel == equipMaxLevel)
		{
			bsi.Level = "MAX";
		}
		else
		{
			bsi.Level = "Lv" + equipLevel;
		}
		bsi.EquipTag = DataSingleton<UserEquipMgr>.instance.GetEquipTagIcon(eid, false);
		bsi.IsLock = false;
		bsi.AddExp = string.Empty;
		// Lock checks apply only to cells not already placed in a box, so a chosen material never
		// shows as locked.
		if (hasSelectEid)
		{
			if (!bsi.IsFirstSelect && !bsi.IsSecondSelect)
			{
				int type = 0;
				if (this.Context.TabState == 1)
				{
					if (!string.IsNullOrEmpty(selectEid) && !this.IsCanBeStrengthMaterial(selectEid, bsi.Eid, out type))
					{
						bsi.IsLock = true;
						if (type == 1)
						{
							bsi.lockInfoAction = delegate
							{
								MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("被穿戴的装备无法作为强化材料使用"));
							};
						}
						else if (type == 2)
						{
							bsi.lockInfoAction = delegate
							{
								MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("装备品质过高无法作为强化材料使用"));
							};
						}
						else
						{
							bsi.lockInfoAction = delegate
							{
							};
						}
					}
				}
				else if (this.Context.TabState == 2 && !string.IsNullOrEmpty(selectEid) && !this.IsCanBeAdvanceMaterial(selectEid, bsi.Eid, out type))
				{
					bsi.IsLock = true;
					Debug.Log("lock:" + selectEid);
					if (type == 1)
					{
						bsi.lockInfoAction = delegate
						{
							MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("请先卸下装备"));
						};
					}
					else if (type == 2)
					{
						bsi.lockInfoAction = delegate
						{
							MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("装备品质和要升阶的装备不相同或已达到最高品质"));
						};
					}
					else
					{
						bsi.lockInfoAction = delegate
						{
						};
					}
				}
			}
			// In the strengthen list every cell except the main item shows the experience it would
			// add.
			if (state == 1 && eid != selectEid)
			{
				bsi.AddExp = "EXP:" + DataSingleton<UserEquipMgr>.instance.GetEquipMaterialExp(eid);
			}
		}
		else if (state == 1 && equipLevel == 30)
		{
			// With no target chosen, level-30 items cannot be picked as a strengthen target.
			bsi.IsLock = true;
			bsi.lockInfoAction = delegate
			{
				MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("满级装备无法再强化"));
			};
		}
	}

	/// <summary>
	/// Sort order for lists without a selection; a negative result puts eid1 first. Per state,
	/// 10-star items (state 5) and level-30 items (state 1) go last, and component-8 items (state
	/// 2) go first. After that: higher colour first, worn before unworn, higher hero cid first
	/// among worn, higher level first, then lower cid first. For example, two equal purple items,
	/// one worn with rid "7" and one with rid "0", put the worn one first.
	/// </summary>
	private int CompareEquipGoodFront(string eid1, string eid2, int state)
	{
		string cid = DataSingleton<UserEquipMgr>.instance._GetValueByPropertyName(eid1, UserEquipKey.cid.ToString());
		string cid2 = DataSingleton<UserEquipMgr>.instance._GetValueByPropertyName(eid2, UserEquipKey.cid.ToString());
		int color1 = int.Parse(DataSingleton<EquipMgr>.instance._GetValueByPropertyName(cid, EquipKey.color.ToString()));
		int color2 = int.Parse(DataSingleton<EquipMgr>.instance._GetValueByPropertyName(cid2, EquipKey.color.ToString()));
		int exp1 = int.Parse(DataSingleton<UserEquipMgr>.instance._GetValueByPropertyName(eid1, UserEquipKey.exp.ToString()));
		int exp2 = int.Parse(DataSingleton<UserEquipMgr>.instance._GetValueByPropertyName(eid2, UserEquipKey.exp.ToString()));
		int component1 = int.Parse(DataSingleton<EquipMgr>.instance._GetValueByPropertyName(cid, EquipKey.component.ToString()));
		int component2 = int.Parse(DataSingleton<EquipMgr>.instance._GetValueByPropertyName(cid2, EquipKey.component.ToString()));
		string heroId1 = DataSingleton<UserEquipMgr>.instance._GetValueByPropertyName(eid1, UserEquipKey.rid.ToString());
		string heroId2 = DataSingleton<UserEquipMgr>.instance._GetValueByPropertyName(eid2, UserEquipKey.rid.ToString());
		string heroCid1 = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(heroId1, UserRolesKey.cid + string.Empty);
		string heroCid2 = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(heroId2, UserRolesKey.cid + string.Empty);
		int star1 = int.Parse(DataSingleton<UserEquipMgr>.instance._GetValueByPropertyName(eid1, UserEquipKey.star));
		int star2 = int.Parse(DataSingleton<UserEquipMgr>.instance._GetValueByPropertyName(eid2, UserEquipKey.star));
		// Levels are derived from stored experience, colour and component, not read directly.
		int equipLevel = DataSingleton<ExpMgr>.instance.GetEquipLevel(exp1, color1, component1);
		int equipLevel2 = DataSingleton<ExpMgr>.instance.GetEquipLevel(exp2, color2, component2);
		if (state == 5)
		{
			if (star1 == 10 && star2 < 10)
			{
				return 1;
			}
			if (star1 < 10 && star2 == 10)
			{
				return -1;
			}
		}
		if (state == 1)
		{
			if (equipLevel == 30 && equipLevel2 < 30)
			{
				return 1;
			}
			if (equipLevel < 30 && equipLevel2 == 30)
			{
				return -1;
			}
		}
		if (state == 2)
		{
			if (component1 == 8 && component2 != 8)
			{
				return -1;
			}
			if (component1 != 8 && component2 == 8)
			{
				return 1;
			}
		}
		// A higher color sorts first, so color1 < color2 puts eid1 later.
		if (color1 < color2)
		{
			return 1;
		}
		if (color1 > color2)
		{
			return -1;
		}
		// An unworn eid1 returns 1 and goes after a worn eid2.
		if (heroId1 == "0" && heroId2 != "0")
		{
			return 1;
		}
		if (heroId2 == "0" && heroId1 != "0")
		{
			return -1;
		}
		if (heroId1 != "0" && heroId2 != "0")
		{
			if (string.IsNullOrEmpty(heroCid1) || string.IsNullOrEmpty(heroCid2))
			{
				Debuger.Log("hid1=" + heroId1 + ";hid2=" + heroId2);
			}
			if (int.Parse(heroCid1) > int.Parse(heroCid2))
			{
				return -1;
			}
			if (int.Parse(heroCid1) < int.Parse(heroCid2))
			{
				return 1;
			}
		}
		// Higher level sorts first; the cid comparison below only separates items equal on every
		// earlier rule.
		if (equipLevel > equipLevel2)
		{
			return -1;
		}
		if (equipLevel < equipLevel2)
		{
			return 1;
		}
		if (int.Parse(cid) < int.Parse(cid2))
		{
			return -1;
		}
		if (int.Parse(cid) > int.Parse(cid2))
		{
			return 1;
		}
		return 0;
	}

	/// <summary>
	/// Sort order for material lists, cheapest first. The main item comes first, then the three
	/// special cids in turn, then component-8 items in state 2. After that: unworn before worn,
	/// lower colour, lower hero cid among worn, lower level, then lower cid. For example, two
	/// unworn items of colours 2 and 4 put the colour-2 item first.
	/// </summary>
	private int CompareEquipMaterial(string eid1, string eid2, int state, string mainEid)
	{
		string cid = DataSingleton<UserEquipMgr>.instance._GetValueByPropertyName(eid1, UserEquipKey.cid.ToString());
		string cid2 = DataSingleton<UserEquipMgr>.instance._GetValueByPropertyName(eid2, UserEquipKey.cid.ToString());
		int color1 = int.Parse(DataSingleton<EquipMgr>.instance._GetValueByPropertyName(cid, EquipKey.color.ToString()));
		int color2 = int.Parse(DataSingleton<EquipMgr>.instance._GetValueByPropertyName(cid2, EquipKey.color.ToString()));
		int exp1 = int.Parse(DataSingleton<UserEquipMgr>.instance._GetValueByPropertyName(eid1, UserEquipKey.exp.ToString()));
		int exp2 = int.Parse(DataSingleton<UserEquipMgr>.instance._GetValueByPropertyName(eid2, UserEquipKey.exp.ToString()));
		int component1 = int.Parse(DataSingleton<EquipMgr>.instance._GetValueByPropertyName(cid, EquipKey.component.ToString()));
		int component2 = int.Parse(DataSingleton<EquipMgr>.instance._GetValueByPropertyName(cid2, EquipKey.component.ToString()));
		string heroId1 = DataSingleton<UserEquipMgr>.instance._GetValueByPropertyName(eid1, UserEquipKey.rid.ToString());
		string heroId2 = DataSingleton<UserEquipMgr>.instance._GetValueByPropertyName(eid2, UserEquipKey.rid.ToString());
		string heroCid1 = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(heroId1, string.Concat(new object[]
		{
			UserRolesKey.cid,
			string.Empty
		}));
		string heroCid2 = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(heroId2, string.Concat(new object[]
		{
			UserRolesKey.cid,
			string.Empty
		}));
		// Keeps the main item at the very front, although ShowEquips skips it when filling cells.
		if (eid1 == mainEid && eid2 != mainEid)
		{
			return -1;
		}
		if (eid1 != mainEid && eid2 == mainEid)
		{
			return 1;
		}
		// Each special cid is tested on its own, so 119997 sorts ahead of 119998, which sorts
		// ahead of 119999, and all three sort ahead of ordinary equipment.
		if (cid == "119997" && cid2 != "119997")
		{
			return -1;
		}
		if (cid != "119997" && cid2 == "119997")
		{
			return 1;
		}
		if (cid == "119998" && cid2 != "119998")
		{
			return -1;
		}
		if (cid != "119998" && cid2 == "119998")
		{
			return 1;
		}
		if (cid == "119999" && cid2 != "119999")
		{
			return -1;
		}
		if (cid != "119999" && cid2 == "119999")
		{
			return 1;
		}
		if (state == 2)
		{
			if (component1 == 8 && component2 != 8)
			{
				return -1;
			}
			if (component2 == 8 && component1 != 8)
			{
				return 1;
			}
		}
		// Unworn items come before worn ones, the reverse of CompareEquipGoodFront.
		if (heroId1 == "0" && heroId2 != "0")
		{
			return -1;
		}
		if (heroId2 == "0" && heroId1 != "0")
		{
			return 1;
		}
		if (color1 < color2)
		{
			return -1;
		}
		if (color1 > color2)
		{
			return 1;
		}
		if (heroId1 != "0" && heroId2 != "0")
		{
			if (int.Parse(heroCid1) < int.Parse(heroCid2))
			{
				return -1;
			}
			if (int.Parse(heroCid1) > int.Parse(heroCid2))
			{
				return 1;
			}
		}
		// Levels are computed only when all the earlier rules are equal.
		int equipLevel = DataSingleton<ExpMgr>.instance.GetEquipLevel(exp1, color1, component1);
		int equipLevel2 = DataSingleton<ExpMgr>.instance.GetEquipLevel(exp2, color2, component2);
		if (equipLevel < equipLevel2)
		{
			return -1;
		}
		if (equipLevel > equipLevel2)
		{
			return 1;
		}
		if (int.Parse(cid) < int.Parse(cid2))
		{
			return -1;
		}
		if (int.Parse(cid) > int.Parse(cid2))
		{
			return 1;
		}
		return 0;
	}

	/// <summary>
	/// Dispatches a grid click by tab value; any value other than 1 or 2 is handled as star-up.
	/// </summary>
	public void OnClickEquipItem(BlacksmithItem bsi)
	{
		if (this.Context.TabState == 1)
		{
			this.ClickEquipItemInStrengthen(bsi);
		}
		else if (this.Context.TabState == 2)
		{
			this.ClickEquipItemInAdvance(bsi);
		}
		else
		{
			this.ClickEquipItemInUpStar(bsi);
		}
	}

	/// <summary>
	/// Clicking the current star-up item deselects it; clicking any other item makes it the new
	/// main item.
	/// </summary>
	public void ClickEquipItemInUpStar(BlacksmithItem bsi)
	{
		if (bsi.Eid == this.Context.upStarCtx.MainItem.Eid)
		{
			this.RefreshUpStarPage(null);
		}
		else
		{
			this.RefreshUpStarPage(bsi.Eid);
		}
	}

	/// <summary>
	/// Clicking the main item clears all boxes and relists. Clicking a placed material frees its
	/// slot. Clicking with no main item makes the cell the main item and relists, so locks and
	/// experience labels appear. Otherwise the cell goes into the first empty slot; when all five
	/// are full nothing is added. The preview is refreshed in every case.
	/// </summary>
	private void ClickEquipItemInStrengthen(BlacksmithItem bsi)
	{
		// The main item is cleared along with every material, because the materials were only
		// valid for it.
		if (bsi.IsFirstSelect)
		{
			this.ClearStrengthenBoxes();
			this.RefreshEquips(1, true);
		}
		else if (bsi.IsSecondSelect)
		{
			for (int i = 0; i < this.Context.StrengthenCtx.Items.Count; i++)
			{
				StrengthenItem item = this.Context.StrengthenCtx.Items.GetItem(i);
				if (item.Eid == bsi.Eid)
				{
					this.ClearEquipItem(item);
					bsi.IsSecondSelect = false;
					break;
				}
			}
		}
		else if (string.IsNullOrEmpty(this.Context.StrengthenCtx.MainItem.Eid))
		{
			this.SetStrengthBox(this.Context.StrengthenCtx.MainItem, bsi);
			this.RefreshEquips(1, true);
		}
		else
		{
			// A material is refused when the main item's experience is already at its maximum.
			string eid = this.Context.StrengthenCtx.MainItem.Eid;
			int equipMaxExp = DataSingleton<UserEquipMgr>.instance.GetEquipMaxExp(eid, false);
			int mainExp = int.Parse(DataSingleton<UserEquipMgr>.instance._GetValueByPropertyName(eid, UserEquipKey.exp.ToString()));
			if (equipMaxExp <= mainExp)
			{
				MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("当前强化的装备经验已满"));
				return;
			}
			// A material is also refused when the slots already reach the maximum. For example,
			// with a max of 1000, 800 current and 250 in the slots, the total is 1050, so the tip
			// shows and nothing is added.
			if (mainExp + this.CurExpInLeftByStrength() >= equipMaxExp)
			{
				MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("当前装备强化所需经验已满"));
				return;
			}
			// Only the first empty slot takes the item, and the cell is marked so it cannot be
			// added twice.
			for (int j = 0; j < this.Context.StrengthenCtx.Items.Count; j++)
			{
				StrengthenItem item = this.Context.StrengthenCtx.Items.GetItem(j);
				if (string.IsNullOrEmpty(item.Eid))
				{
					this.SetStrengthBox(item, bsi);
					bsi.IsSecondSelect = true;
					break;
				}
			}
		}
		this.RefreshLevelUpInfo();
	}

	/// <summary>
	/// Same cases as strengthening with one material box. When both boxes are already filled,
	/// clicking another cell changes nothing but the cost refresh.
	/// </summary>
	private void ClickEquipItemInAdvance(BlacksmithItem bsi)
	{
		if (bsi.IsFirstSelect)
		{
			this.ClearAdvanceBoxes();
			this.RefreshEquips(2, true);
		}
		else if (bsi.IsSecondSelect)
		{
			this.ClearEquipItem(this.Context.AdvanceCtx.SecondItem);
			bsi.IsSecondSelect = false;
		}
		else if (string.IsNullOrEmpty(this.Context.AdvanceCtx.MainItem.Eid))
		{
			this.SetAdvanceBox(this.Context.AdvanceCtx.MainItem, bsi);
			bsi.IsFirstSelect = true;
			this.RefreshEquips(2, true);
		}
		else if (string.IsNullOrEmpty(this.Context.AdvanceCtx.SecondItem.Eid))
		{
			this.SetAdvanceBox(this.Context.AdvanceCtx.SecondItem, bsi);
			bsi.IsSecondSelect = true;
		}
		// Refreshes the advance cost and button flags after every click path.
		this.RefreshAdvanceInfo();
	}

	/// <summary>
	/// Fills the advance hints and gold cost for defaultEid, not for the main box. At maximum
	/// advance the page shows a max state. Below level 30 it suggests strengthening and whether
	/// materials exist. At level 30 the advance button appears only once a material is chosen. The
	/// gold cost comes from the consume row keyed by the main item's colour.
	/// </summary>
	private void RefreshAdvanceInfo()
	{
		string defaultEid = this.defaultEid;
		string materialEid = this.Context.AdvanceCtx.SecondItem.Eid;
		// Without a default equipment, the cost shows 0 and the one-key add is hidden.
		if (string.IsNullOrEmpty(defaultEid))
		{
			this.Context.AdvanceCtx.GoldConsume = "0";
			this.Context.AdvanceCtx.IsShowOneKeyAdd = false;
			return;
		}
		this.Context.AdvanceCtx.IsShowOneKeyAdd = true;
		if (DataSingleton<UserEquipMgr>.instance.IsMaxAdvance(defaultEid))
		{
			this.Context.AdvanceCtx.IsMax = true;
			Debug.Log("最高阶级");
		}
		else
		{
			// Advancing needs level 30, so a lower level points the player to strengthening.
			if (DataSingleton<UserEquipMgr>.instance.GetEquipLevel(defaultEid, false) != 30)
			{
				this.Context.AdvanceCtx.IsToStrength = true;
				this.Context.AdvanceCtx.IsCanStrenght = DataSingleton<UserEquipMgr>.instance.HasStrenghtenMat(this.defaultEid);
			}
			else
			{
				this.Context.AdvanceCtx.IsToStrength = false;
				if (string.IsNullOrEmpty(materialEid))
				{
					this.Context.AdvanceCtx.IsShowClickAdvance = false;
				}
				else
				{
					this.Context.AdvanceCtx.IsShowClickAdvance = true;
				}
				Debug.Log("可升星");
			}
			this.Context.AdvanceCtx.IsMax = false;
			Debug.Log("不是最高阶级");
		}
		string mainCid = DataSingleton<UserEquipMgr>.instance._GetValueByPropertyName(defaultEid, UserEquipKey.cid.ToString());
		string materialCid = DataSingleton<UserEquipMgr>.instance._GetValueByPropertyName(materialEid, UserEquipKey.cid.ToString());
		string mainColor = DataSingleton<EquipMgr>.instance._GetValueByPropertyName(mainCid, EquipKey.color.ToString());
		string materialColor = DataSingleton<EquipMgr>.instance._GetValueByPropertyName(materialCid, EquipKey.color.ToString());
		// The gold cost is looked up by the main colour only; the material's colour does not
		// change it.
		string goldConsume = DataSingleton<EquipConsumeMgr>.instance._GetValueByPropertyName(mainColor, EquipConsumeKey.advance.ToString());
		this.Context.AdvanceCtx.GoldConsume = goldConsume;
	}

	/// <summary>
	/// Strengthen material rule, reporting a reason through negtiveType. An empty main id returns
	/// false with type 0, and a worn item returns type 1. The three special cids are always
	/// accepted. Any other item must not exceed the main item's colour, so a purple (4) item for a
	/// blue (3) main item fails with type 2.
	/// </summary>
	private bool IsCanBeStrengthMaterial(string mainEid, string eid, out int negtiveType)
	{
		negtiveType = 0;
		if (string.IsNullOrEmpty(mainEid))
		{
			return false;
		}
		string heroId = DataSingleton<UserEquipMgr>.instance._GetValueByPropertyName(eid, UserEquipKey.rid.ToString());
		if (heroId != "0" && !string.IsNullOrEmpty(heroId))
		{
			negtiveType = 1;
			return false;
		}
		string mainCid = DataSingleton<UserEquipMgr>.instance._GetValueByPropertyName(mainEid, UserEquipKey.cid.ToString());
		string cid = DataSingleton<UserEquipMgr>.instance._GetValueByPropertyName(eid, UserEquipKey.cid.ToString());
		int mainColor = int.Parse(DataSingleton<EquipMgr>.instance._GetValueByPropertyName(mainCid, EquipKey.color.ToString()));
		int color = int.Parse(DataSingleton<EquipMgr>.instance._GetValueByPropertyName(cid, EquipKey.color.ToString()));
		// Special cids skip the colour check and are accepted at any colour.
		if (cid == "119997" || cid == "119998" || cid == "119999")
		{
			return true;
		}
		bool canBeMaterial = color <= mainColor;
		if (!canBeMaterial)
		{
			negtiveType = 2;
		}
		return canBeMaterial;
	}

	/// <summary>
	/// Advance material rule: the item must be unworn and have the main item's colour. It must also
	/// be either below colour 5 at level 30, or a component-"8" item. For example, an unworn
	/// level-30 colour-5 item with component "1" fails with type 2.
	/// </summary>
	private bool IsCanBeAdvanceMaterial(string mainEid, string eid, out int negtiveType)
	{
		negtiveType = 0;
		if (string.IsNullOrEmpty(mainEid))
		{
			Debug.Log("1");
			return false;
		}
		string heroId = DataSingleton<UserEquipMgr>.instance._GetValueByPropertyName(eid, UserEquipKey.rid.ToString());
		if (heroId != "0" && !string.IsNullOrEmpty(heroId))
		{
			Debug.Log("3");
			negtiveType = 1;
			return false;
		}
		string mainCid = DataSingleton<UserEquipMgr>.instance._GetValueByPropertyName(mainEid, UserEquipKey.cid.ToString());
		string cid = DataSingleton<UserEquipMgr>.instance._GetValueByPropertyName(eid, UserEquipKey.cid.ToString());
		int mainColor = int.Parse(DataSingleton<EquipMgr>.instance._GetValueByPropertyName(mainCid, EquipKey.color.ToString()));
		int color = int.Parse(DataSingleton<EquipMgr>.instance._GetValueByPropertyName(cid, EquipKey.color.ToString()));
		int equipLevel = DataSingleton<UserEquipMgr>.instance.GetEquipLevel(eid, false);
		string component = DataSingleton<EquipMgr>.instance._GetValueByPropertyName(cid, EquipKey.component);
		// Both sides of the || need the same colour, so a component-"8" item of another colour is
		// also refused.
		bool canBeMaterial = color == mainColor && ((color < 5 && equipLevel == 30) || component == "8");
		if (!canBeMaterial)
		{
			negtiveType = 2;
		}
		Debug.Log("2");
		return canBeMaterial;
	}

	/// <summary>
	/// Clicking an empty box does nothing. Clicking the main box clears everything and relists.
	/// Clicking a material box unmarks the grid cell with the same id before emptying the slot.
	/// </summary>
	public void OnClickStrengthenBox(StrengthenItem si)
	{
		if (string.IsNullOrEmpty(si.Eid))
		{
			return;
		}
		if (si == this.Context.StrengthenCtx.MainItem)
		{
			this.ClearStrengthenBoxes();
			this.RefreshEquips(1, true);
		}
		else
		{
			// Every cell with that id is unmarked, so the grid matches the emptied slot without a
			// relist.
			for (int i = 0; i < this.Context.EquipsCollection.Count; i++)
			{
				BlacksmithItem blacksmithItem = this.Context.EquipsCollection.GetItem(i);
				if (blacksmithItem.Eid == si.Eid)
				{
					blacksmithItem.IsSecondSelect = false;
				}
			}
			this.ClearEquipItem(si);
		}
		this.RefreshLevelUpInfo();
	}

	/// <summary>
	/// Advance twin of OnClickStrengthenBox, ending with a cost refresh instead of a preview
	/// refresh.
	/// </summary>
	public void OnClickAdvanceBox(AdvanceItem item)
	{
		if (string.IsNullOrEmpty(item.Eid))
		{
			return;
		}
		if (item == this.Context.AdvanceCtx.MainItem)
		{
			this.ClearAdvanceBoxes();
			this.RefreshEquips(2, true);
		}
		else
		{
			for (int i = 0; i < this.Context.EquipsCollection.Count; i++)
			{
				BlacksmithItem blacksmithItem = this.Context.EquipsCollection.GetItem(i);
				if (blacksmithItem.Eid == item.Eid)
				{
					blacksmithItem.IsSecondSelect = false;
				}
			}
			this.ClearEquipItem(item);
		}
		this.RefreshAdvanceInfo();
	}

	/// <summary>
	/// Resets the identity and selection of a grid cell or box. StrengthenItem and AdvanceItem
	/// boxes are passed here too. Level and StarLv are left as they were and are hidden along with
	/// the cell.
	/// </summary>
	private void ClearEquipItem(BlacksmithItem bsi)
	{
		bsi.Eid = null;
		bsi.Icon = string.Empty;
		bsi.IsSecondSelect = false;
		bsi.IsFirstSelect = false;
		bsi.IsShow = false;
	}

	/// <summary>
	/// Copies the display fields of the clicked grid cell into a strengthen box and recomputes the
	/// tag for the copied id.
	/// </summary>
	private void SetStrengthBox(StrengthenItem targetItem, BlacksmithItem currentItem)
	{
		targetItem.StarLv = currentItem.StarLv;
		targetItem.Eid = currentItem.Eid;
		targetItem.Icon = currentItem.Icon;
		targetItem.Level = currentItem.Level;
		targetItem.EquipTag = DataSingleton<UserEquipMgr>.instance.GetEquipTagIcon(targetItem.Eid, false);
		targetItem.IsShow = true;
	}

	/// <summary>
	/// Fills the strengthen main box for eid through SetEquipItem, passing eid as both the selected
	/// and the shown id, so the box is first-selected and unlocked.
	/// </summary>
	private void SetStrengthMainBox(string eid)
	{
		Debug.Log("qinghua");
		StrengthenItem mainItem = this.Context.StrengthenCtx.MainItem;
		mainItem.Eid = eid;
		this.SetEquipItem(eid, new List<string>(), mainItem, eid, 1);
	}

	/// <summary>
	/// Advance counterpart of SetStrengthBox; it copies the same display fields into an advance
	/// box.
	/// </summary>
	private void SetAdvanceBox(AdvanceItem targetItem, BlacksmithItem currentItem)
	{
		targetItem.StarLv = currentItem.StarLv;
		targetItem.Eid = currentItem.Eid;
		targetItem.Icon = currentItem.Icon;
		targetItem.Level = currentItem.Level;
		targetItem.EquipTag = DataSingleton<UserEquipMgr>.instance.GetEquipTagIcon(targetItem.Eid, false);
		targetItem.IsShow = true;
	}

	/// <summary>
	/// Advance counterpart of SetStrengthMainBox, filled in state 2.
	/// </summary>
	private void SetAdvanceMainBox(string eid)
	{
		AdvanceItem mainItem = this.Context.AdvanceCtx.MainItem;
		mainItem.Eid = eid;
		this.SetEquipItem(eid, new List<string>(), mainItem, eid, 2);
	}

	/// <summary>
	/// After the base handling it asks MainPageMgr to take the blacksmith page down with the
	/// strengthening tab as its state.
	/// </summary>
	public override void OnClickBack()
	{
		base.OnClickBack();
		MonoSingleton<MainPageMgr>.instance.BringPageBlacksmith(false, null, BlacksmithTabState.Strength, 1);
	}

	/// <summary>
	/// Builds the strengthening preview for defaultEid. It sums the experience and gold of each
	/// filled slot, shows the bar moving from the current to the resulting experience, and fills a
	/// level row plus one row per shown attribute with old and new values. For example, three
	/// materials at 100 gold each for the main item's colour give a gold cost of 300.
	/// </summary>
	private void RefreshLevelUpInfo()
	{
		StrengthenContext strengthenCtx = this.Context.StrengthenCtx;
		string defaultEid = this.defaultEid;
		// With no default equipment, the preview is hidden and curEid is reset, so the next
		// ShowExpBar call jumps instead of animating.
		if (string.IsNullOrEmpty(defaultEid))
		{
			this.Context.LevelUpInfoCtx.IsShow = false;
			this.Context.LevelUpInfoCtx.GoldConsume = "0";
			this.Context.LevelUpInfoCtx.AttrPairs.Clear();
			this.Context.LevelUpInfoCtx.IsShowOneKeyAdd = false;
			this.curEid = null;
			return;
		}
		this.Context.LevelUpInfoCtx.IsShowOneKeyAdd = true;
		this.Context.LevelUpInfoCtx.IsShow = true;
		int addExp = 0;
		int goldConsume = 0;
		BlacksmithLevelUpInfo levelUpInfoCtx = this.Context.LevelUpInfoCtx;
		string cid = DataSingleton<UserEquipMgr>.instance._GetValueByPropertyName(defaultEid, UserEquipKey.cid.ToString());
		// Below maximum advance, level 30 switches the hint to advancing and checks whether
		// advance materials exist.
		if (!DataSingleton<UserEquipMgr>.instance.IsMaxAdvance(defaultEid))
		{
			if (DataSingleton<UserEquipMgr>.instance.GetEquipLevel(defaultEid, false) == 30)
			{
				this.Context.LevelUpInfoCtx.IsToAdvance = true;
				this.Context.LevelUpInfoCtx.IsCanAdvance = DataSingleton<UserEquipMgr>.instance.HasAdvancetenMat(defaultEid);
			}
			else
			{
				this.Context.LevelUpInfoCtx.IsToAdvance = false;
			}
			this.Context.LevelUpInfoCtx.IsMax = false;
		}
		else
		{
			this.Context.LevelUpInfoCtx.IsMax = true;
		}
		if (string.IsNullOrEmpty(defaultEid))
		{
			return;
		}
		int color = int.Parse(DataSingleton<EquipMgr>.instance._GetValueByPropertyName(cid, EquipKey.color.ToString()));
		this.Context.LevelUpInfoCtx.IsShowStrengthen = false;
		for (int i = 0; i < strengthenCtx.Items.Count; i++)
		{
			string eid = strengthenCtx.Items.GetItem(i).Eid;
			if (!string.IsNullOrEmpty(eid))
			{
				string materialCid = DataSingleton<UserEquipMgr>.instance._GetValueByPropertyName(eid, UserEquipKey.cid.ToString());
				int equipMaterialExp = DataSingleton<UserEquipMgr>.instance.GetEquipMaterialExp(eid);
				addExp += equipMaterialExp;
				// Gold is charged per material at the rate for the main item's colour, so every
				// filled slot adds the same amount.
				int strengthenGold = int.Parse(DataSingleton<EquipConsumeMgr>.instance._GetValueByPropertyName(color + string.Empty, EquipConsumeKey.strengthen.ToString()));
				goldConsume += strengthenGold;
				this.Context.LevelUpInfoCtx.IsShowStrengthen = true;
			}
		}
		// The bar runs from the stored experience to stored experience plus all material
		// experience.
		int beginExp = int.Parse(DataSingleton<UserEquipMgr>.instance._GetValueByPropertyName(defaultEid, UserEquipKey.exp.ToString()));
		this.ShowExpBar(beginExp, beginExp + addExp, cid);
		int exp = beginExp + addExp;
		int component = int.Parse(DataSingleton<EquipMgr>.instance._GetValueByPropertyName(cid, EquipKey.component.ToString()));
		int oldLevel = DataSingleton<ExpMgr>.instance.GetEquipLevel(beginExp, color, component);
		int newLevel = DataSingleton<ExpMgr>.instance.GetEquipLevel(exp, color, component);
		// Every row is hidden first, so rows for attributes the equipment no longer shows stay
		// hidden.
		for (int j = 0; j < levelUpInfoCtx.AttrPairs.Count; j++)
		{
			levelUpInfoCtx.AttrPairs.GetItem(j).IsShow = false;
		}
		EquipLevelUpAttrPair levelPair;
		// Row 0 is always the level row; attribute rows start at index 1.
		if (levelUpInfoCtx.AttrPairs.Count > 0)
		{
			levelPair = levelUpInfoCtx.AttrPairs.GetItem(0);
		}
		else
		{
			levelPair = new EquipLevelUpAttrPair();
			levelUpInfoCtx.AttrPairs.Add(levelPair);
		}
		levelPair.AttrName = DataSingleton<LocalizationMgr>.instance.GetValue("等级");
		levelPair.OldVal = string.Concat(oldLevel);
		levelPair.NewVal = string.Concat(newLevel);
		levelPair.IsShow = true;
		// Attribute names come from the PregrossBasePropKey enum and are kept only when the
		// equipment's show-property string contains them and the current value is not "0".
		string[] propNames = Enum.GetNames(typeof(PregrossBasePropKey));
		Dictionary<string, string> equipVal = DataSingleton<UserEquipMgr>.instance.GetEquipConfigValueWithRise(defaultEid, false, false, 0, -1);
		// The two queries differ in the fourth argument, 0 against newLevel, and give the current
		// and previewed values.
		Dictionary<string, string> newEquipVal = DataSingleton<UserEquipMgr>.instance.GetEquipConfigValueWithRise(defaultEid, false, false, newLevel, -1);
		string showProperty = DataSingleton<EquipMgr>.instance.GetShowProperty(cid);
		int pairIndex = 1;
		for (int k = 0; k < propNames.Length; k++)
		{
			string propName = propNames[k];
			if (showProperty.Contains(propName) && equipVal[propName] != "0")
			{
				EquipLevelUpAttrPair attrPair;
				if (levelUpInfoCtx.AttrPairs.Count > pairIndex)
				{
					attrPair = levelUpInfoCtx.AttrPairs.GetItem(pairIndex);
				}
				else
				{
					attrPair = new EquipLevelUpAttrPair();
					levelUpInfoCtx.AttrPairs.Add(attrPair);
				}
				attrPair.IsShow = true;
				attrPair.AttrName = DataSingleton<LocalizationMgr>.instance.GetValue(propName);
				// Values may carry extra '&' parts, so only the first is shown, rounded up;
				// "12.3&5" shows 13.
				attrPair.OldVal = Mathf.Ceil(float.Parse(equipVal[propName].Split(new char[]
				{
					'&'
				})[0])).ToString();
				attrPair.NewVal = Mathf.Ceil(float.Parse(newEquipVal[propName].Split(new char[]
				{
					'&'
				})[0])).ToString();
				pairIndex++;
			}
		}
		// The gold total is stored as plain digits, which RequestStrengthen later parses.
		levelUpInfoCtx.GoldConsume = string.Concat(goldConsume);
	}

	/// <summary>
	/// Animates the experience bar from beginExp to targetExp. Each frame it lerps with t = 5 ×
	/// elapsed seconds, so the bar reaches the target after 0.2 s. The in-level progress is
	/// recomputed from curExp every frame. For example, going from 100 to 300, after 0.1 s t is 0.5
	/// and the bar shows 200.
	/// </summary>
	public IEnumerator DelayShowExpBar(object[] objs)
	{
		int beginExp = int.Parse(objs[0].ToString());
		int targetExp = int.Parse(objs[1].ToString());
		int maxExp = int.Parse(objs[2].ToString());
		string ecid = objs[3].ToString();
		// Equal values return at once, which also keeps the loop from running when there is
		// nothing to show.
		if (beginExp == targetExp)
		{
			yield break;
		}
		int left = 0;
		int right = 0;
		float curTime = 0f;
		int color = int.Parse(DataSingleton<EquipMgr>.instance._GetValueByPropertyName(ecid, EquipKey.color.ToString()));
		int component = int.Parse(DataSingleton<EquipMgr>.instance._GetValueByPropertyName(ecid, EquipKey.component.ToString()));
		for (;;)
		{
			// curExp is updated every frame, so a restarted animation starts from wherever this
			// one stopped.
			this.curExp = (int)Mathf.Lerp(beginExp, targetExp, 5f * curTime);
			DataSingleton<UserEquipMgr>.instance.GetEquipExpProgressValues(this.curExp, color, component, out left, out right);
			// left and right are the progress within the current level and that level's span;
			// right is used as the divisor without a check.
			this.Context.LevelUpInfoCtx.ExpProgressVal = left / (float)right;
			this.Context.LevelUpInfoCtx.ExpTxt = string.Format("{0}/{1}", left, right);
			// The stop test depends on direction, so the bar can also move backward when a
			// material is removed.
			if (beginExp > targetExp)
			{
				if (this.curExp <= targetExp)
				{
					break;
				}
			}
			else if (this.curExp >= targetExp)
			{
				break;
			}
			curTime += Time.deltaTime;
			yield return null;
		}
		yield break;
	}

	/// <summary>
	/// Updates the experience bar. When the cid differs from the last call, the bar jumps to the
	/// progress of targetExp and curExp is set to beginExp. For the same cid, the bar animates from
	/// curExp to targetExp. So selecting a new main item jumps, and adding or removing materials
	/// for it animates.
	/// </summary>
	public void ShowExpBar(int beginExp, int targetExp, string ecid)
	{
		int left = 0;
		int right = 0;
		int color = int.Parse(DataSingleton<EquipMgr>.instance._GetValueByPropertyName(ecid, EquipKey.color.ToString()));
		int component = int.Parse(DataSingleton<EquipMgr>.instance._GetValueByPropertyName(ecid, EquipKey.component.ToString()));
		DataSingleton<UserEquipMgr>.instance.GetEquipExpProgressValues(targetExp, color, component, out left, out right);
		if (this.curEid != ecid)
		{
			this.curEid = ecid;
			this.curExp = beginExp;
			this.Context.LevelUpInfoCtx.ExpProgressVal = left / (float)right;
			this.Context.LevelUpInfoCtx.ExpTxt = string.Format("{0}/{1}", left, right);
		}
		else
		{
			// The animation gets its values as one object array because it is started by name with
			// a single argument.
			object[] args = new object[]
			{
				this.curExp,
				targetExp,
				right,
				ecid
			};
			base.StopCoroutine("DelayShowExpBar");
			base.StartCoroutine("DelayShowExpBar", args);
		}
	}

	/// <summary>
	/// Sum of the experience of all filled material slots, used to block additions once the main
	/// item would reach its maximum.
	/// </summary>
	private int CurExpInLeftByStrength()
	{
		int totalExp = 0;
		for (int i = 0; i < this.Context.StrengthenCtx.Items.Count; i++)
		{
			string eid = this.Context.StrengthenCtx.Items.GetItem(i).Eid;
			if (!string.IsNullOrEmpty(eid))
			{
				int equipMaterialExp = DataSingleton<UserEquipMgr>.instance.GetEquipMaterialExp(eid);
				totalExp += equipMaterialExp;
			}
		}
		return totalExp;
	}

	/// <summary>
	/// With true, fills strengthen slots automatically. With false, picks one advance material.
	/// Strengthening applies the same full-experience checks as a click, then takes visible, free,
	/// unlocked cells in grid order, up to the slot count. It stops once the running total reaches
	/// the maximum. For example, with max 1000, 700 current and cell values 100, 150 and 200, it
	/// picks all three (800, 950, 1150). The picks then go through ClickEquipItemInStrengthen,
	/// which only places them in empty slots.
	/// </summary>
	public void OnClickOneKeyAdd(bool isStrengthenOrAdvance)
	{
		if (isStrengthenOrAdvance)
		{
			List<BlacksmithItem> pickedItems = new List<BlacksmithItem>();
			string eid = this.Context.StrengthenCtx.MainItem.Eid;
			int equipMaxExp = DataSingleton<UserEquipMgr>.instance.GetEquipMaxExp(eid, false);
			int mainExp = int.Parse(DataSingleton<UserEquipMgr>.instance._GetValueByPropertyName(eid, UserEquipKey.exp.ToString()));
			if (equipMaxExp <= mainExp)
			{
				MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("当前强化的装备经验已满"));
				return;
			}
			if (mainExp + this.CurExpInLeftByStrength() >= equipMaxExp)
			{
				MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("当前装备强化所需经验已满"));
				return;
			}
			// The running total starts from the main item's experience and does not include
			// materials already placed.
			int totalExp = mainExp;
			for (int i = 0; i < this.Context.EquipsCollection.Count; i++)
			{
				BlacksmithItem blacksmithItem = this.Context.EquipsCollection.GetItem(i);
				if (blacksmithItem.ItemIsShow && !blacksmithItem.IsFirstSelect && !blacksmithItem.IsSecondSelect && !blacksmithItem.IsLock && pickedItems.Count < this.Context.StrengthenCtx.Items.Count)
				{
					pickedItems.Add(blacksmithItem);
					totalExp += DataSingleton<UserEquipMgr>.instance.GetEquipMaterialExp(blacksmithItem.Eid);
					if (totalExp >= equipMaxExp)
					{
						break;
					}
				}
			}
			// No eligible cell gives the no-spare-equipment tip.
			if (pickedItems.Count <= 0)
			{
				MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("没有多余装备可供强化"));
				return;
			}
			for (int j = 0; j < pickedItems.Count; j++)
			{
				this.ClickEquipItemInStrengthen(pickedItems[j]);
			}
		}
		else
		{
			// The advance path does nothing when a material is already chosen.
			if (!string.IsNullOrEmpty(this.Context.AdvanceCtx.SecondItem.Eid))
			{
				return;
			}
			string mainEid = this.Context.AdvanceCtx.MainItem.Eid;
			int mainColor = DataSingleton<UserEquipMgr>.instance.GetEquipColor(mainEid, false);
			for (int k = 0; k < this.Context.EquipsCollection.Count; k++)
			{
				BlacksmithItem blacksmithItem = this.Context.EquipsCollection.GetItem(k);
				if (!string.IsNullOrEmpty(blacksmithItem.Eid))
				{
					int equipLevel = DataSingleton<UserEquipMgr>.instance.GetEquipLevel(blacksmithItem.Eid, false);
					int equipColor = DataSingleton<UserEquipMgr>.instance.GetEquipColor(blacksmithItem.Eid, false);
					string cid = DataSingleton<UserEquipMgr>.instance._GetValueByPropertyName(blacksmithItem.Eid, UserEquipKey.cid.ToString());
					string component = DataSingleton<EquipMgr>.instance._GetValueByPropertyName(cid, EquipKey.component.ToString());
					// The first free, unlocked, same-colour cell that is level 30 or a
					// component-"8" item fills the material box, after which the method returns.
					if (blacksmithItem.ItemIsShow && !blacksmithItem.IsFirstSelect && !blacksmithItem.IsSecondSelect && !blacksmithItem.IsLock && equipLevel == 30 && equipColor == mainColor)
					{
						this.SetAdvanceBox(this.Context.AdvanceCtx.SecondItem, blacksmithItem);
						blacksmithItem.IsSecondSelect = true;
						this.RefreshAdvanceInfo();
						return;
					}
					if (blacksmithItem.ItemIsShow && !blacksmithItem.IsFirstSelect && !blacksmithItem.IsSecondSelect && !blacksmithItem.IsLock && equipColor == mainColor && component == "8")
					{
						this.SetAdvanceBox(this.Context.AdvanceCtx.SecondItem, blacksmithItem);
						blacksmithItem.IsSecondSelect = true;
						this.RefreshAdvanceInfo();
						return;
					}
				}
			}
			// Reached only when no cell matched.
			MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("暂无空闲的同品质满级装备"));
		}
	}

	/// <summary>
	/// Checks the strengthen request before sending it. The main item must be chosen and not at
	/// maximum experience, no material may be worn, at least one material must be placed and the
	/// gold must suffice. Materials that already have experience, or are colour 4 or higher, need a
	/// confirmation unless their component is 7. For example, an unlevelled purple component-2
	/// material asks first.
	/// </summary>
	public void RequestStrengthen()
	{
		string eid = this.Context.StrengthenCtx.MainItem.Eid;
		if (string.IsNullOrEmpty(eid))
		{
			MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("请选择要强化的装备"));
			return;
		}
		int mainExp = int.Parse(DataSingleton<UserEquipMgr>.instance._GetValueByPropertyName(eid, string.Concat(new object[]
		{
			UserEquipKey.exp,
			string.Empty
		})));
		// Rechecks the maximum here because experience may have changed since the material was
		// placed.
		if (mainExp >= DataSingleton<UserEquipMgr>.instance.GetEquipMaxExp(eid, false))
		{
			MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("当前强化的装备经验已满"));
			return;
		}
		bool needConfirm = false;
		List<string> matEids = new List<string>();
		for (int i = 0; i < this.Context.StrengthenCtx.Items.Count; i++)
		{
			StrengthenItem item = this.Context.StrengthenCtx.Items.GetItem(i);
			if (!string.IsNullOrEmpty(item.Eid))
			{
				string heroId = DataSingleton<UserEquipMgr>.instance._GetValueByPropertyName(item.Eid, string.Concat(new object[]
				{
					UserEquipKey.rid,
					string.Empty
				}));
				// A single worn material stops the whole request.
				if (heroId != "0" && !string.IsNullOrEmpty(heroId))
				{
					MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("请先卸下材料装备"));
					return;
				}
				string cid = DataSingleton<UserEquipMgr>.instance._GetValueByPropertyName(item.Eid, string.Concat(new object[]
				{
					UserEquipKey.cid,
					string.Empty
				}));
				if (DataSingleton<UserEquipMgr>.instance._GetValueByPropertyName(item.Eid, string.Concat(new object[]
				{
					UserEquipKey.exp,
					string.Empty
				})) != "0" || int.Parse(DataSingleton<EquipMgr>.instance._GetValueByPropertyName(cid, EquipKey.color)) >= 4)
				{
					if (int.Parse(DataSingleton<EquipMgr>.instance._GetValueByPropertyName(cid, EquipKey.component)) != 7)
					{
						needConfirm = true;
					}
				}
				matEids.Add(item.Eid);
			}
		}
		if (matEids.Count == 0)
		{
			MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("请选择要消耗的装备"));
			return;
		}
		// Uses the gold total stored by RefreshLevelUpInfo, so the preview must be current when
		// this runs.
		int goldConsume = int.Parse(this.Context.LevelUpInfoCtx.GoldConsume);
		if (goldConsume > DataSingleton<UserMgr>.instance.GetGold())
		{
			MonoSingleton<CommonPageMgr>.instance.BringCostLimit(CommonPageMgr.CostLimitType.goldLimit, goldConsume, null, string.Empty);
		}
		else if (needConfirm)
		{
			// The request is sent only from the confirm callback; cancelling sends nothing.
			MonoSingleton<CommonPageMgr>.instance.BringMsgBoxPageTwo(DataSingleton<LocalizationMgr>.instance.GetValue("强化"), DataSingleton<LocalizationMgr>.instance.GetValue("strength_high_equip_prompt"), delegate
			{
				this.RequestStrength(eid, matEids);
			}, DataSingleton<LocalizationMgr>.instance.GetValue("确认"), null, DataSingleton<LocalizationMgr>.instance.GetValue("取消"), true);
		}
		else
		{
			this.RequestStrength(eid, matEids);
		}
	}

	/// <summary>
	/// Sends request "2021" with the target id and the list of material ids.
	/// </summary>
	private void RequestStrength(string eid, List<string> matEids)
	{
		Dictionary<string, object> requestParams = new Dictionary<string, object>();
		requestParams.Add("tid", eid);
		requestParams.Add("stuff", matEids);
		MonoSingleton<HttpRequestControl>.instance.SendRequest("2021", requestParams, true);
	}

	/// <summary>
	/// Handler for a strengthen result. It restarts the effect coroutine and, when allowed, tells
	/// the equipment window and the single-equipment view to refresh.
	/// </summary>
	private void EquipStrengthenSuccess(string eid)
	{
		base.StopCoroutine("DelayEquipStrengthenSuccess");
		base.StartCoroutine("DelayEquipStrengthenSuccess");
		if (this.canRefeshEquip)
		{
			Messenger.Broadcast("RefreshEquipWindow");
			Messenger<string>.Broadcast("RefreshOneEquip", eid);
		}
	}

	/// <summary>
	/// Refreshes at once: it clears the spent materials, updates the main box, the preview and the
	/// list. It holds the effect for one second and then recomputes fight value.
	/// </summary>
	private IEnumerator DelayEquipStrengthenSuccess()
	{
		// Empty then "1" makes sure the effect value changes even if the last pulse left it at
		// "1".
		this.Context.StrengthenCtx.ShowEffect = string.Empty;
		this.Context.StrengthenCtx.ShowEffect = "1";
		for (int i = 0; i < this.Context.StrengthenCtx.Items.Count; i++)
		{
			this.ClearEquipItem(this.Context.StrengthenCtx.Items.GetItem(i));
		}
		this.RefreshItem(this.Context.StrengthenCtx.MainItem);
		this.RefreshLevelUpInfo();
		this.RefreshEquips(1, true);
		// The one-second wait only delays clearing the effect and the fight-value update; the
		// boxes are already refreshed.
		yield return new WaitForSeconds(1f);
		this.Context.StrengthenCtx.ShowEffect = string.Empty;
		DataSingleton<UserMgr>.instance.SetFightVal();
		yield break;
	}

	/// <summary>
	/// Updates a box's icon and level text after the server changed the equipment; an empty box is
	/// left as it is.
	/// </summary>
	private void RefreshItem(BlacksmithItem bsi)
	{
		string eid = bsi.Eid;
		if (string.IsNullOrEmpty(eid))
		{
			return;
		}
		string cid = DataSingleton<UserEquipMgr>.instance._GetValueByPropertyName(eid, UserEquipKey.cid.ToString());
		bsi.Icon = DataSingleton<EquipMgr>.instance._GetValueByPropertyName(cid, string.Concat(new object[]
		{
			EquipKey.icon,
			string.Empty
		}));
		bsi.Level = "Lv" + DataSingleton<UserEquipMgr>.instance.GetEquipLevel(eid, false) + string.Empty;
		// Here the text becomes "MAX" only at level 30, unlike SetEquipItem, which compares with
		// the equipment's own maximum level.
		if (bsi.Level == "Lv30")
		{
			bsi.Level = "MAX";
		}
	}

	/// <summary>
	/// Checks and sends an advance. Both boxes must be filled and the gold must suffice. It then
	/// checks whether a hero can wear the next colour: for unworn equipment any hero may meet the
	/// star need, for worn equipment the wearing hero must. If none can, an alert must be confirmed
	/// first. Equipment with a soul then gets a VIP box with the option to keep the soul for
	/// diamonds; otherwise the request goes out directly.
	/// </summary>
	public void RequestAdvance()
	{
		if (string.IsNullOrEmpty(this.Context.AdvanceCtx.MainItem.Eid) || string.IsNullOrEmpty(this.Context.AdvanceCtx.SecondItem.Eid))
		{
			MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("请选择要升阶的装备"));
			return;
		}
		string eid = this.Context.AdvanceCtx.MainItem.Eid;
		int goldConsume = int.Parse(this.Context.AdvanceCtx.GoldConsume);
		if (goldConsume > DataSingleton<UserMgr>.instance.GetGold())
		{
			MonoSingleton<CommonPageMgr>.instance.BringCostLimit(CommonPageMgr.CostLimitType.goldLimit, goldConsume, null, string.Empty);
		}
		else
		{
			string cid = DataSingleton<UserEquipMgr>.instance._GetValueByPropertyName(this.Context.AdvanceCtx.MainItem.Eid, UserEquipKey.cid.ToString());
			string fid = DataSingleton<UserEquipMgr>.instance._GetValueByPropertyName(this.Context.AdvanceCtx.MainItem.Eid, UserEquipKey.rid);
			string color = DataSingleton<EquipMgr>.instance._GetValueByPropertyName(cid, EquipKey.color);
			int nextColor = int.Parse(color) + 1;
			// Starts as true and is cleared as soon as one qualifying hero is found.
			bool cannotWear = true;
			int wearNeedStar = int.Parse(DataSingleton<EquipConsumeMgr>.instance._GetValueByPropertyName(nextColor.ToString(), EquipConsumeKey.wearNeedStar));
			List<int> allHeroStarLv = DataSingleton<UserRolesMgr>.instance.GetAllHeroStarLv();
			// For example, colour 3 advances to colour 4. Unworn equipment passes if any hero's
			// star reaches row "4"'s wear requirement; worn equipment checks only its own hero.
			if (string.IsNullOrEmpty(fid) || fid == "0")
			{
				foreach (int starLv in allHeroStarLv)
				{
					if (starLv >= wearNeedStar)
					{
						cannotWear = false;
					}
				}
			}
			else
			{
				int heroWearStar = int.Parse(DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(fid, UserRolesKey.starlv));
				Debuger.Log("heroWearStar : " + heroWearStar);
				if (heroWearStar >= wearNeedStar)
				{
					cannotWear = false;
				}
			}
			// Captured and changed by the callbacks below. It becomes "1" only when keeping is
			// ticked and the diamonds suffice; too few diamonds returns without sending anything.
			string keepSoul = "0";
			if (cannotWear)
			{
				string stepName = string.Empty;
				string title = DataSingleton<LocalizationMgr>.instance.GetValue("进阶提示");
				// Names the next step for colours 1 to 5; any other colour leaves the name empty.
				switch (nextColor)
				{
				case 1:
					stepName = "白";
					break;
				case 2:
					stepName = "绿";
					break;
				case 3:
					stepName = "蓝";
					break;
				case 4:
					stepName = "紫";
					break;
				case 5:
					stepName = "橙";
					break;
				}
				string msg = DataSingleton<LocalizationMgr>.instance.GetValue("{0}阶装备，需要英雄达到{1}星才可穿戴！\n该装备所属英雄未满足条件，是否继续？", new object[]
				{
					stepName,
					wearNeedStar
				});
				// Confirming the wear warning goes on to the same soul check as the path where a
				// hero can wear the item.
				Action okCallback = delegate()
				{
					if (DataSingleton<UserEquipMgr>.instance.IsAddSoul(this.Context.AdvanceCtx.MainItem.Eid, false))
					{
						bool canKeepSoul = DataSingleton<VipMgr>.instance.IsCanKeepSoul();
						string content = DataSingleton<LocalizationMgr>.instance.GetValue("保留装备专属属性");
						int needDiam = DataSingleton<EquipConsumeMgr>.instance.GetConsume(eid, EquipConsumeKey.keepSoulPrice);
						// Runs when the VIP box closes with the keep option ticked or not.
						Action<bool> action = delegate(bool isCheck)
						{
							if (isCheck)
							{
								if (DataSingleton<UserMgr>.instance.GetDiam() < needDiam)
								{
									MonoSingleton<CommonPageMgr>.instance.BringCostLimit(CommonPageMgr.CostLimitType.diamLimit, needDiam, null, string.Empty);
									return;
								}
								keepSoul = "1";
							}
							else
							{
								keepSoul = "0";
							}
							this.SendAdvanceRequest(this.Context.AdvanceCtx.MainItem.Eid, this.Context.AdvanceCtx.SecondItem.Eid, keepSoul);
						};
						string resouceValue = DataSingleton<ResourcesMgr>.instance.GetResouceValue(UserKey.diam, ResourcesKey.icon);
						MonoSingleton<CommonPageMgr>.instance.BringVipMsgBox(5, resouceValue, needDiam.ToString(), DataSingleton<LocalizationMgr>.instance.GetValue("专属进阶"), DataSingleton<LocalizationMgr>.instance.GetValue("专属装备进阶后会失去专属效果"), content, canKeepSoul, action, "确定", null, "取消", true);
					}
					else
					{
						this.SendAdvanceRequest(this.Context.AdvanceCtx.MainItem.Eid, this.Context.AdvanceCtx.SecondItem.Eid, keepSoul);
					}
				};
				Action cancelClickCallBack = delegate()
				{
				};
				// Cancelling the wear warning runs an empty callback and sends nothing.
				MonoSingleton<CommonPageMgr>.instance.BringAlertPageTwo(title, msg, okCallback, DataSingleton<LocalizationMgr>.instance.GetValue("确定"), cancelClickCallBack, DataSingleton<LocalizationMgr>.instance.GetValue("取消"));
			}
			else if (DataSingleton<UserEquipMgr>.instance.IsAddSoul(this.Context.AdvanceCtx.MainItem.Eid, false))
			{
				// Equipment with a soul always gets the keep-soul choice before advancing, even
				// when a hero can wear it.
				bool canKeepSoul = DataSingleton<VipMgr>.instance.IsCanKeepSoul();
				string content = DataSingleton<LocalizationMgr>.instance.GetValue("保留装备专属属性");
				int needDiam = DataSingleton<EquipConsumeMgr>.instance.GetConsume(eid, EquipConsumeKey.keepSoulPrice);
				Action<bool> action = delegate(bool isCheck)
				{
					if (isCheck)
					{
						if (DataSingleton<UserMgr>.instance.GetDiam() < needDiam)
						{
							MonoSingleton<CommonPageMgr>.instance.BringCostLimit(CommonPageMgr.CostLimitType.diamLimit, needDiam, null, string.Empty);
							return;
						}
						keepSoul = "1";
					}
					else
					{
						keepSoul = "0";
					}
					this.SendAdvanceRequest(this.Context.AdvanceCtx.MainItem.Eid, this.Context.AdvanceCtx.SecondItem.Eid, keepSoul);
				};
				string resouceValue = DataSingleton<ResourcesMgr>.instance.GetResouceValue(UserKey.diam, ResourcesKey.icon);
				MonoSingleton<CommonPageMgr>.instance.BringVipMsgBox(5, resouceValue, needDiam.ToString(), DataSingleton<LocalizationMgr>.instance.GetValue("专属进阶"), DataSingleton<LocalizationMgr>.instance.GetValue("专属装备进阶后会失去专属效果"), content, canKeepSoul, action, "确定", null, "取消", true);
			}
			else
			{
				this.SendAdvanceRequest(this.Context.AdvanceCtx.MainItem.Eid, this.Context.AdvanceCtx.SecondItem.Eid, keepSoul);
			}
		}
	}

	/// <summary>
	/// Sends request "2022" with the target id, one material id and keepSoul as "0" or "1".
	/// </summary>
	private void SendAdvanceRequest(string eid, string stuff, string keepSoul)
	{
		Dictionary<string, object> requestParams = new Dictionary<string, object>();
		requestParams.Add("tid", eid);
		requestParams.Add("stuff", stuff);
		requestParams.Add("keepSoul", keepSoul);
		MonoSingleton<HttpRequestControl>.instance.SendRequest("2022", requestParams, true);
	}

	/// <summary>
	/// Handler for a failed advance. It restarts the failure effect and refreshes the equipment
	/// views for defaultEid, because no id comes with this event.
	/// </summary>
	private void EquipAdvanceFail()
	{
		base.StopCoroutine("DelayEquipAdvanceFail");
		base.StartCoroutine("DelayEquipAdvanceFail");
		if (this.canRefeshEquip)
		{
			Messenger.Broadcast("RefreshEquipWindow");
			Messenger<string>.Broadcast("RefreshOneEquip", this.defaultEid);
		}
	}

	/// <summary>
	/// After a three-second effect, it drops the spent material, relists, updates fight value,
	/// rebuilds the advance tab and shows the failure tip.
	/// </summary>
	private IEnumerator DelayEquipAdvanceFail()
	{
		this.Context.AdvanceCtx.ShowEffect = string.Empty;
		this.Context.AdvanceCtx.ShowEffect = "1";
		yield return new WaitForSeconds(3f);
		this.Context.AdvanceCtx.ShowEffect = string.Empty;
		this.ClearEquipItem(this.Context.AdvanceCtx.SecondItem);
		this.RefreshEquips(2, true);
		DataSingleton<UserMgr>.instance.SetFightVal();
		this.OnClickAdvanceAndClearBoxes();
		MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("很遗憾，进阶失败！"));
		yield break;
	}

	/// <summary>
	/// Handler for a successful advance; the new id is passed on to the coroutine and to the
	/// refresh broadcast.
	/// </summary>
	private void EquipAdvanceSuccess(string eid)
	{
		base.StopCoroutine("DelayEquipAdvanceSuccess");
		base.StartCoroutine("DelayEquipAdvanceSuccess", eid);
		if (this.canRefeshEquip)
		{
			Messenger.Broadcast("RefreshEquipWindow");
			Messenger<string>.Broadcast("RefreshOneEquip", eid);
		}
	}

	/// <summary>
	/// After a three-second effect, it shows the success page for eid. It then rebuilds the boxes
	/// around defaultEid, relists and updates the max or go-strengthen hint and fight value.
	/// </summary>
	private IEnumerator DelayEquipAdvanceSuccess(string eid)
	{
		this.Context.AdvanceCtx.ShowEffect = string.Empty;
		this.Context.AdvanceCtx.ShowEffect = "1";
		yield return new WaitForSeconds(3f);
		this.Context.AdvanceCtx.ShowEffect = string.Empty;
		// The success page gets the id from the event, while the boxes below are rebuilt from
		// defaultEid.
		MonoSingleton<MainPageMgr>.instance.BringPageEquipAdvanceSuccess(true, eid);
		this.ClearAdvanceBoxes();
		this.SetAdvanceMainBox(this.defaultEid);
		this.RefreshEquips(2, true);
		// After advancing, the equipment is either at its top colour or must be strengthened again
		// before the next advance.
		if (!string.IsNullOrEmpty(this.defaultEid))
		{
			if (DataSingleton<UserEquipMgr>.instance.IsMaxAdvance(this.defaultEid))
			{
				this.Context.AdvanceCtx.IsMax = true;
			}
			else
			{
				this.Context.AdvanceCtx.IsToStrength = true;
				this.Context.AdvanceCtx.IsCanStrenght = DataSingleton<UserEquipMgr>.instance.HasStrenghtenMat(this.defaultEid);
				Debug.Log("未达到最高阶");
				this.Context.AdvanceCtx.IsMax = false;
			}
		}
		DataSingleton<UserMgr>.instance.SetFightVal();
		yield break;
	}

	/// <summary>
	/// Plays the switch sound, stores the filter and relists the current tab. On the star-up tab
	/// the entries carry Career 0, 4 or 5, so choosing purple gives curEquipColor 4, which
	/// RefreshEquips compares with equipment colour.
	/// </summary>
	public void OnClickSelectEquipColor(int Career)
	{
		Messenger<LobbyAudioType, bool>.Broadcast("PlayLobbyAudio", LobbyAudioType.SwitchAudio, true);
		this.curEquipColor = Career;
		this.RefreshEquips(this.Context.TabState, true);
	}

	/// <summary>
	/// Fills the star-up tab for eid. It lists candidates, shows the item, the next star's
	/// materials, the rate tips and the bonus change of the two star attributes. An empty id or a
	/// 10-star item shows a tip and returns early. The VIP table decides whether the auto star-up
	/// entry is offered.
	/// </summary>
	public void RefreshUpStarPage(string eid)
	{
		this.Context.upStarCtx.IsEmpty = false;
		this.Context.upStarCtx.MainItem.Eid = eid;
		// Computed before the empty check, so the can't-star flag is also set when no equipment is
		// chosen.
		this.Context.upStarCtx.IsCantStar = !DataSingleton<UserEquipMgr>.instance.IsCanUpStarEquipNotMat(eid);
		this.Context.upStarCtx.IsCantStarTip = DataSingleton<LocalizationMgr>.instance.GetValue("up_star_equip_limit");
		this.SetTabState(BlacksmithTabState.UpStar);
		this.RefreshEquips(5, true);
		int vipLevel = DataSingleton<VipMgr>.instance.VipLevel();
		string vipAutoUp = DataSingleton<VipMgr>.instance._GetValueByPropertyName(vipLevel + string.Empty, VipKey.equipStarAutoUp);
		// Read before the early returns because the empty and max states also use it to decide
		// whether to offer auto star-up.
		if (string.IsNullOrEmpty(eid))
		{
			this.Context.upStarCtx.IsEmpty = true;
			if (vipAutoUp == "0")
			{
				this.Context.upStarCtx.showEmptyUpStar = false;
			}
			else
			{
				this.Context.upStarCtx.showEmptyUpStar = true;
			}
			this.Context.upStarCtx.MainItem.IsShow = false;
			this.Context.upStarCtx.EmptyTip = DataSingleton<LocalizationMgr>.instance.GetValue("请选择需要升星的装备");
			return;
		}
		int curStar = int.Parse(DataSingleton<UserEquipMgr>.instance._GetValueByPropertyName(eid, UserEquipKey.star));
		this.Context.upStarCtx.MainItem.IsShow = true;
		string cid = DataSingleton<UserEquipMgr>.instance._GetValueByPropertyName(eid, UserEquipKey.cid.ToString());
		this.Context.upStarCtx.MainItem.Icon = DataSingleton<EquipMgr>.instance._GetValueByPropertyName(cid, EquipKey.icon.ToString());
		this.Context.upStarCtx.MainItem.Name = DataSingleton<UserEquipMgr>.instance.GetColorEquipNameWithSoul(eid, false);
		// Star level as a fraction of the 10-star cap, as in the auto panel.
		this.Context.upStarCtx.MainItem.StarLv = curStar / 10f;
		this.Context.upStarCtx.MainItem.EquipTag = DataSingleton<UserEquipMgr>.instance.GetEquipTagIcon(eid, false);
		if (curStar == 10)
		{
			this.Context.upStarCtx.IsEmpty = true;
			if (vipAutoUp == "0")
			{
				this.Context.upStarCtx.showEmptyUpStar = false;
			}
			else
			{
				this.Context.upStarCtx.showEmptyUpStar = true;
			}
			this.Context.upStarCtx.EmptyTip = DataSingleton<LocalizationMgr>.instance.GetValue("该装备已升到最大星级");
			return;
		}
		// The materials for the next star come from the row keyed by curStar + 1, in the same
		// "cid&count" comma list the auto panel reads.
		string[] matEntries = DataSingleton<EquipStarMgr>.instance._GetValueByPropertyName(curStar + 1 + string.Empty, EquipStarKey.matiral).Split(new char[]
		{
			','
		});
		float lossAddRate = float.Parse(DataSingleton<UserEquipMgr>.instance._GetValueByPropertyName(eid, UserEquipKey.lossAddRate));
		float upRate = float.Parse(DataSingleton<EquipStarMgr>.instance._GetValueByPropertyName(curStar + 1 + string.Empty, EquipStarKey.upRate));
		float downRate = float.Parse(DataSingleton<EquipStarMgr>.instance._GetValueByPropertyName(curStar + 1 + string.Empty, EquipStarKey.downRate));
		string[] upAttr1 = DataSingleton<EquipMgr>.instance._GetValueByPropertyName(cid, EquipKey.upAtt1).Split(new char[]
		{
			'&'
		});
		string[] upAttr2 = DataSingleton<EquipMgr>.instance._GetValueByPropertyName(cid, EquipKey.upAtt2).Split(new char[]
		{
			'&'
		});
		string[] upAttr1Star = DataSingleton<EquipMgr>.instance._GetValueByPropertyName(cid, EquipKey.upAtt1Star).Split(new char[]
		{
			'&'
		});
		string[] upAttr2Star = DataSingleton<EquipMgr>.instance._GetValueByPropertyName(cid, EquipKey.upAtt2Star).Split(new char[]
		{
			'&'
		});
		// The per-star bonus lists are '&'-separated, with entry n - 1 holding the bonus at n
		// stars. At 0 stars there is no entry, so +0% is shown.
		if (curStar == 0)
		{
			this.Context.upStarCtx.BeforeAttr1 = string.Format("{0}+0%", DataSingleton<LocalizationMgr>.instance.GetValue(upAttr1[0]));
			this.Context.upStarCtx.BeforeAttr2 = string.Format("{0}+0%", DataSingleton<LocalizationMgr>.instance.GetValue(upAttr2[0]));
		}
		else
		{
			this.Context.upStarCtx.BeforeAttr1 = string.Format("{0}+{1}%", DataSingleton<LocalizationMgr>.instance.GetValue(upAttr1[0]), float.Parse(upAttr1Star[curStar - 1]) * 100f);
			this.Context.upStarCtx.BeforeAttr2 = string.Format("{0}+{1}%", DataSingleton<LocalizationMgr>.instance.GetValue(upAttr2[0]), float.Parse(upAttr2Star[curStar - 1]) * 100f);
		}
		// For example, at 2 stars with the list "0.05&0.1&0.15", the before text shows +10% and
		// the after text +15%.
		this.Context.upStarCtx.AfterAttr1 = string.Format("{0}+{1}%", DataSingleton<LocalizationMgr>.instance.GetValue(upAttr1[0]), float.Parse(upAttr1Star[curStar]) * 100f);
		this.Context.upStarCtx.AfterAttr2 = string.Format("{0}+{1}%", DataSingleton<LocalizationMgr>.instance.GetValue(upAttr2[0]), float.Parse(upAttr2Star[curStar]) * 100f);
		List<BaseItemContext> matItems = new List<BaseItemContext>();
		// Starts as true, and any material short of its count below clears it.
		this.Context.upStarCtx.IsHasEnoughMat = true;
		for (int i = 0; i < matEntries.Length; i++)
		{
			string[] cidAndCount = matEntries[i].Split(new char[]
			{
				'&'
			});
			BaseItemContext baseItemContext = new BaseItemContext();
			baseItemContext.CID = cidAndCount[0];
			int itemCtn = DataSingleton<UserMgr>.instance.GetItemCtn(baseItemContext.CID);
			int needCount = int.Parse(cidAndCount[1]);
			if (itemCtn >= needCount)
			{
				baseItemContext.Amount = string.Format("[00ff00]{0}[-]/{1}", itemCtn, needCount);
			}
			else
			{
				baseItemContext.Amount = string.Format("[ff0000]{0}[-]/{1}", itemCtn, needCount);
				this.Context.upStarCtx.IsHasEnoughMat = false;
			}
			baseItemContext.press = new BaseItemContext.OnPress(this.PressItemUpStar);
			baseItemContext.pressUp = new Action(this.PressUpItem);
			matItems.Add(baseItemContext);
		}
		Tools.CopyContextList<BaseItemContext>(matItems, this.Context.upStarCtx.Items);
		// VIP bonuses follow the same rules as in RefreshAutoUpStarPage: shown only when the row
		// value is not "0", as a whole percent truncated toward zero.
		if (vipLevel != 0)
		{
			string vipUpRate = DataSingleton<VipMgr>.instance._GetValueByPropertyName(vipLevel + string.Empty, VipKey.equipStarUpRate);
			string vipDownRate = DataSingleton<VipMgr>.instance._GetValueByPropertyName(vipLevel + string.Empty, VipKey.equipStarDownRate);
			if (vipUpRate == "0")
			{
				this.Context.upStarCtx.UpStarTip = DataSingleton<LocalizationMgr>.instance.GetValue("升星率:{0}%", new object[]
				{
					(lossAddRate + upRate) * 100f
				});
			}
			else
			{
				this.Context.upStarCtx.UpStarTip = DataSingleton<LocalizationMgr>.instance.GetValue("升星率:{0}%(VIP+{1}%)", new object[]
				{
					(lossAddRate + upRate) * 100f,
					(int)(float.Parse(vipUpRate) * 100f)
				});
			}
			if (vipDownRate == "0")
			{
				this.Context.upStarCtx.DownStarTip = DataSingleton<LocalizationMgr>.instance.GetValue("降星率:{0}%", new object[]
				{
					downRate * 100f
				});
			}
			else
			{
				this.Context.upStarCtx.DownStarTip = DataSingleton<LocalizationMgr>.instance.GetValue("降星率:{0}%(VIP-{1}%)", new object[]
				{
					downRate * 100f,
					(int)(float.Parse(vipDownRate) * 100f)
				});
			}
		}
		else
		{
			this.Context.upStarCtx.UpStarTip = DataSingleton<LocalizationMgr>.instance.GetValue("升星率:{0}%", new object[]
			{
				(lossAddRate + upRate) * 100f
			});
			this.Context.upStarCtx.DownStarTip = DataSingleton<LocalizationMgr>.instance.GetValue("降星率:{0}%", new object[]
			{
				downRate * 100f
			});
		}
		// A VIP auto star-up value of "0" hides the auto star-up entry.
		if (vipAutoUp == "0")
		{
			this.Context.upStarCtx.showAutoUpStar = false;
		}
		else
		{
			this.Context.upStarCtx.showAutoUpStar = true;
		}
	}

	/// <summary>
	/// Shows the soul-casting tab. defaultEid, when set, replaces the argument. soulCtx is pointed
	/// at the equipment, and soul casting is marked unavailable when IsCanSoul rejects the
	/// equipment's cid.
	/// </summary>
	public void RefreshSoulPage(string eid)
	{
		this.HintRight(false);
		this.SetTabState(BlacksmithTabState.Soul);
		if (!string.IsNullOrEmpty(this.defaultEid))
		{
			eid = this.defaultEid;
		}
		this.Context.soulCtx.SetEid(eid);
		this.Context.soulCtx.IsCantSoul = !DataSingleton<UserEquipMgr>.instance.IsCanSoul(DataSingleton<UserEquipMgr>.instance._GetValueByPropertyName(eid, string.Concat(new object[]
		{
			UserEquipKey.cid,
			string.Empty
		})));
		this.Context.soulCtx.IsCantSoulTip = DataSingleton<LocalizationMgr>.instance.GetValue("cant_soul");
	}

	/// <summary>
	/// Tab gate for the soul tab: returns whatever text ModuleIsOpenById writes for module "35", or
	/// the empty string if it writes none.
	/// </summary>
	private string CanClickRefreshSoulPage()
	{
		string result = string.Empty;
		MonoSingleton<MainPageMgr>.instance.ModuleIsOpenById("35", ref result);
		return result;
	}

	/// <summary>
	/// Handler for an equipment being put into the soul slot; it reloads the soul tab and, when
	/// allowed, the equipment views.
	/// </summary>
	private void PutSoulEquip(string eid)
	{
		this.RefreshSoulPage(eid);
		if (this.canRefeshEquip)
		{
			Messenger.Broadcast("RefreshEquipWindow");
			Messenger<string>.Broadcast("RefreshOneEquip", eid);
		}
	}

	/// <summary>
	/// Opens the equipment list in mode 2, filtered by the selected recipe's position, or 0 when no
	/// recipe is chosen.
	/// </summary>
	public void OnClickSuitEquip()
	{
		if (this.Context.suitCtx.SecondItem.IsShow)
		{
			MonoSingleton<MainPageMgr>.instance.BringPageShowEquipList(true, 2, this.Context.suitCtx.SecondItem.pos, "0");
		}
		else
		{
			MonoSingleton<MainPageMgr>.instance.BringPageShowEquipList(true, 2, 0, "0");
		}
	}

	/// <summary>
	/// Shows the suit tab for eid, replaced by defaultEid when set. It stores the equipment's cid
	/// and id, the can't-enchant flag and the display fields, then rebuilds the ticket list from
	/// filter 0 with the scroll reset. SuitSetNoSelect runs last in every path, so any selected
	/// recipe is dropped.
	/// </summary>
	public void RefreshSuitPage(string eid = null)
	{
		this.HintRight(false);
		// Restores the two-panel layout, which also clears the extra-attribute line of a previous
		// recipe.
		if (!string.IsNullOrEmpty(this.defaultEid))
		{
			eid = this.defaultEid;
		}
		this.SetTabState(BlacksmithTabState.Suit);
		string cid = DataSingleton<UserEquipMgr>.instance._GetValueByPropertyName(eid, string.Concat(new object[]
		{
			UserEquipKey.cid,
			string.Empty
		}));
		this.Context.suitCtx.ecid = cid;
		this.Context.suitCtx.IsCantSuit = !DataSingleton<UserEquipMgr>.instance.IsCanSuit(cid);
		this.Context.suitCtx.IsCantSuitTip = DataSingleton<LocalizationMgr>.instance.GetValue("equi_color_low");
		this.Context.suitCtx.eid = eid;
		// An empty id switches to the choose-equipment tip and still lists the tickets.
		this.Context.suitCtx.IsEmpty = string.IsNullOrEmpty(eid);
		if (!this.Context.suitCtx.IsEmpty)
		{
			this.Context.suitCtx.StarLv = DataSingleton<UserEquipMgr>.instance.GetStarLv(eid, false);
			int component = int.Parse(DataSingleton<EquipMgr>.instance._GetValueByPropertyName(cid, string.Concat(new object[]
			{
				EquipKey.component,
				string.Empty
			})));
			this.Context.suitCtx.Icon = DataSingleton<EquipMgr>.instance._GetValueByPropertyName(cid, string.Concat(new object[]
			{
				EquipKey.icon,
				string.Empty
			}));
			this.Context.suitCtx.EquipName = DataSingleton<UserEquipMgr>.instance.GetColorEquipNameWithSoul(eid, false);
			this.Context.suitCtx.EquipTag = DataSingleton<UserEquipMgr>.instance.GetEquipTagIcon(eid, false);
			// This tip is set only while no recipe is shown; SuitSetNoSelect below hides the
			// recipe in every case.
			if (!this.Context.suitCtx.SecondItem.IsShow)
			{
				this.Context.suitCtx.SuitTip = DataSingleton<LocalizationMgr>.instance.GetValue("请为装备选择附魔配方");
			}
			this.RefreshSuitTickets(0, true);
		}
		else
		{
			this.Context.suitCtx.ShowTip = true;
			this.Context.suitCtx.SuitTip = DataSingleton<LocalizationMgr>.instance.GetValue("请选择需要附魔的装备");
			this.Context.suitCtx.SecondItem.IsShow = false;
			this.RefreshSuitTickets(0, true);
		}
		// Runs after the ticket list is built, so the tickets were marked against the recipe shown
		// before this call.
		this.SuitSetNoSelect();
		Debug.Log("清除格子");
	}

	/// <summary>
	/// Hides the selected recipe and shows the tip instead of leaving the recipe box empty.
	/// </summary>
	private void SuitSetNoSelect()
	{
		this.Context.suitCtx.SecondItem.IsShow = false;
		this.Context.suitCtx.ShowTip = true;
	}

	/// <summary>
	/// Tab gate for the suit tab; it returns the text ModuleIsOpenById writes for module "36".
	/// </summary>
	private string CanClickRefreshSuitPage()
	{
		string result = string.Empty;
		MonoSingleton<MainPageMgr>.instance.ModuleIsOpenById("36", ref result);
		return result;
	}

	/// <summary>
	/// Tab gate for the star-up tab; it returns the text ModuleIsOpenById writes for module "37".
	/// </summary>
	private string CanClickRefreshUpStar()
	{
		string result = string.Empty;
		MonoSingleton<MainPageMgr>.instance.ModuleIsOpenById("37", ref result);
		return result;
	}

	/// <summary>
	/// Handles a tap on a suit ticket. Locked tickets show their reason, and lock type 3 opens the
	/// item's source page instead. Tapping the ticket that is already selected deselects it. Any
	/// other ticket becomes the recipe: its extra attribute line and cost are filled, and the list
	/// is rebuilt so the selection marks follow.
	/// </summary>
	public void OnClickSuitTicket(SuitTicketItem sti)
	{
		// Lock types 1 and 2 index suitLockTips at lockType - 1.
		if (sti.lockType != 0)
		{
			if (sti.lockType == 3)
			{
				MonoSingleton<MainPageMgr>.instance.GotoGetInfo(sti.CID, string.Empty, true);
			}
			else
			{
				MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue(this.suitLockTips[sti.lockType - 1]));
			}
		}
		else
		{
			// SelectType 1 is set only on the ticket matching the current recipe's CID, so this
			// acts as a toggle.
			if (sti.SelectType == 1 && this.Context.suitCtx.SecondItem.CID == sti.CID)
			{
				this.OnClickSuitSecondItem();
				return;
			}
			this.Context.suitCtx.ShowTip = false;
			// The recipe box takes a copy of the ticket's data, so later rebuilds of the ticket
			// list do not change it.
			this.Context.suitCtx.SecondItem.Copy(sti);
			// The extra attribute row exists only when the suit has an attribute for this
			// component's position, component - 1; the text is read there as "name&value".
			if (!string.IsNullOrEmpty(DataSingleton<SuitMgr>.instance.GetSuitAttriByCompent(sti.suitId, string.Empty + (int.Parse(DataSingleton<EquipMgr>.instance._GetValueByPropertyName(this.Context.suitCtx.ecid, string.Concat(new object[]
			{
				EquipKey.component,
				string.Empty
			}))) - 1))))
			{
				string[] extraAttr = DataSingleton<SuitMgr>.instance.GetSuitAttriByCompent(sti.suitId, string.Empty + (int.Parse(DataSingleton<EquipMgr>.instance._GetValueByPropertyName(this.Context.suitCtx.ecid, string.Concat(new object[]
				{
					EquipKey.component,
					string.Empty
				}))) - 1)).Split(new char[]
				{
					'&'
				});
				this.Context.suitCtx.ExtraAttri = DataSingleton<LocalizationMgr>.instance.GetValue(extraAttr[0]) + "+" + extraAttr[1];
			}
			// Costs are filled before the rebuild, which reads the new SecondItem to mark the
			// selected ticket.
			this.GetSuitCostMaterials(sti);
			this.RefreshSuitTickets(this.Context.suitCtx.filterIndex, false);
		}
	}

	/// <summary>
	/// Fills the cost list for a recipe. The ticket itself is always first, with a need of 1. The
	/// costMaterials text is split on ';': the first entry gives the gold cost in its second field,
	/// and each later "cid&amp;count" entry becomes a material. For example, "g&amp;5000;A&amp;3"
	/// with one A owned sets the gold to "5000" and shows A as a red "1/3".
	/// </summary>
	private void GetSuitCostMaterials(SuitTicketItem sti)
	{
		List<BaseItemContext> costItems = new List<BaseItemContext>();
		string[] costEntries = sti.costMaterials.Split(new char[]
		{
			';'
		});
		// The ticket is red when none is owned and green otherwise.
		BaseItemContext ticketItem = new BaseItemContext();
		ticketItem.CID = sti.CID;
		int ticketCtn = DataSingleton<UserMgr>.instance.GetItemCtn(ticketItem.CID);
		string ticketColor = string.Empty;
		if (ticketCtn < 1)
		{
			ticketColor = "ff0000";
		}
		else
		{
			ticketColor = "00ff00";
		}
		ticketItem.Amount = string.Format("[{0}]{1}[-]/{2}", ticketColor, ticketCtn, 1);
		costItems.Add(ticketItem);
		for (int i = 0; i < costEntries.Length; i++)
		{
			string[] costEntry = costEntries[i].Split(new char[]
			{
				'&'
			});
			// Entry 0 only sets CostGold and adds no icon.
			if (i == 0)
			{
				this.Context.suitCtx.CostGold = costEntry[1];
			}
			else
			{
				BaseItemContext materialItem = new BaseItemContext();
				materialItem.CID = costEntry[0];
				int materialCtn = DataSingleton<UserMgr>.instance.GetItemCtn(costEntry[0]);
				string materialColor = string.Empty;
				if (materialCtn < int.Parse(costEntry[1]))
				{
					materialColor = "ff0000";
				}
				else
				{
					materialColor = "00ff00";
				}
				materialItem.Amount = string.Format("[{0}]{1}[-]/{2}", materialColor, materialCtn, costEntry[1]);
				costItems.Add(materialItem);
			}
		}
		Tools.CopyContextList<BaseItemContext>(costItems, this.Context.suitCtx.CostMaterials);
	}

	/// <summary>
	/// Handler for a suit result. It restarts the effect coroutine and, when allowed, asks the
	/// equipment window to refresh.
	/// </summary>
	private void OnEquipAddSuit()
	{
		base.StopCoroutine("DelayOnEquipAddSuitSuccess");
		base.StartCoroutine("DelayOnEquipAddSuitSuccess");
		if (this.canRefeshEquip)
		{
			Messenger.Broadcast("RefreshEquipWindow");
		}
	}

	/// <summary>
	/// Broadcasts the enchant at once, plays a three-second effect and then sets the fixed enchant
	/// tag icon and the new name. It drops the recipe, opens the success page and recomputes fight
	/// value.
	/// </summary>
	private IEnumerator DelayOnEquipAddSuitSuccess()
	{
		Messenger<string>.Broadcast("EquipAddSuitSuccess", this.Context.suitCtx.eid);
		this.Context.suitCtx.ShowEffect = string.Empty;
		this.Context.suitCtx.ShowEffect = "1";
		yield return new WaitForSeconds(3f);
		// The tag is set to the fixed icon name "tag_fm02" instead of being read back for the
		// equipment.
		this.Context.suitCtx.EquipTag = "tag_fm02";
		this.Context.suitCtx.ShowEffect = string.Empty;
		this.Context.suitCtx.EquipName = DataSingleton<UserEquipMgr>.instance.GetColorEquipNameWithSoul(this.Context.suitCtx.eid, false);
		this.OnClickSuitSecondItem();
		MonoSingleton<MainPageMgr>.instance.BringPageEquipAdvanceSuccess(true, this.Context.suitCtx.eid);
		DataSingleton<UserMgr>.instance.SetFightVal();
		yield break;
	}

	/// <summary>
	/// Checks a suit enchant before confirmation. Equipment and recipe must be chosen, and the
	/// recipe must differ from the suit the equipment already has. The cost field for the component
	/// is then checked: component n reads stuffs n - 1, the same field RefreshSuitTickets reads
	/// through "stuffs" plus position. For example, component 3 reads stuffs2. Missing materials or
	/// gold show a tip; otherwise a confirmation is shown.
	/// </summary>
	public void OnClickSuit()
	{
		if (string.IsNullOrEmpty(this.Context.suitCtx.eid))
		{
			MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("请选择附魔装备！"));
			return;
		}
		if (!this.Context.suitCtx.SecondItem.IsShow)
		{
			MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("请选择附魔套装配方！"));
			return;
		}
		// The suit already on the equipment is compared as text with the recipe's numeric suit id.
		string equipSuitId = DataSingleton<UserEquipMgr>.instance._GetValueByPropertyName(this.Context.suitCtx.eid, UserEquipKey.suit);
		if (this.Context.suitCtx.SecondItem.suitId + string.Empty == equipSuitId)
		{
			MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("该装备已经附魔过这种图纸了！"));
			return;
		}
		// The request, "2053" with the equipment id and suit id, is built here and only sent if
		// the confirmation is accepted.
		Action okCallback = delegate()
		{
			Dictionary<string, object> requestParams = new Dictionary<string, object>();
			requestParams.Add("equid", this.Context.suitCtx.eid);
			requestParams.Add("suitid", this.Context.suitCtx.SecondItem.suitId);
			MonoSingleton<HttpRequestControl>.instance.SendRequest("2053", requestParams, true);
		};
		string cid = DataSingleton<UserEquipMgr>.instance._GetValueByPropertyName(this.Context.suitCtx.eid, UserEquipKey.cid);
		Debuger.Log("ecid:" + cid);
		string component = DataSingleton<EquipMgr>.instance._GetValueByPropertyName(cid, EquipKey.component);
		Debuger.Log("comCid:" + component);
		string suitMaterials = string.Empty;
		// Component "1" matches no cost field, which agrees with SetTitles giving such equipment
		// the soul tab instead of the suit tab.
		switch (component)
		{
		case "1":
			Debuger.Log("不符合");
			break;
		case "2":
			suitMaterials = DataSingleton<SuitMgr>.instance._GetValueByPropertyName(this.Context.suitCtx.SecondItem.suitId.ToString(), SuitKey.stuffs1);
			break;
		case "3":
			suitMaterials = DataSingleton<SuitMgr>.instance._GetValueByPropertyName(this.Context.suitCtx.SecondItem.suitId.ToString(), SuitKey.stuffs2);
			break;
		case "4":
			suitMaterials = DataSingleton<SuitMgr>.instance._GetValueByPropertyName(this.Context.suitCtx.SecondItem.suitId.ToString(), SuitKey.stuffs3);
			break;
		case "5":
			suitMaterials = DataSingleton<SuitMgr>.instance._GetValueByPropertyName(this.Context.suitCtx.SecondItem.suitId.ToString(), SuitKey.stuffs4);
			break;
		case "6":
			suitMaterials = DataSingleton<SuitMgr>.instance._GetValueByPropertyName(this.Context.suitCtx.SecondItem.suitId.ToString(), SuitKey.stuffs5);
			break;
		}
		Debuger.Log("suitMaterials:" + suitMaterials);
		string[] costEntries = suitMaterials.Split(new char[]
		{
			';'
		});
		// Gold is read once before the loop and compared after it, so a missing material is
		// reported before a gold shortage.
		int gold = DataSingleton<UserMgr>.instance.GetGold();
		for (int i = 0; i < costEntries.Length; i++)
		{
			string[] costEntry = costEntries[i].Split(new char[]
			{
				'&'
			});
			// The first cost entry's second field replaces CostGold, which the gold check below
			// parses.
			if (i == 0)
			{
				this.Context.suitCtx.CostGold = costEntry[1];
			}
			else
			{
				if (DataSingleton<UserMgr>.instance.GetItemCtn(costEntry[0]) < int.Parse(costEntry[1]))
				{
					MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("材料不足"));
					return;
				}
			}
		}
		if (gold < int.Parse(this.Context.suitCtx.CostGold))
		{
			MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("金币不足"));
		}
		else
		{
			MonoSingleton<CommonPageMgr>.instance.BringAlertPageTwo(DataSingleton<LocalizationMgr>.instance.GetValue("是否附魔"), DataSingleton<LocalizationMgr>.instance.GetValue("确定是否附魔?"), okCallback, "确定", null, "取消");
		}
	}

	/// <summary>
	/// Deselects the current recipe and rebuilds the ticket list with the same filter; it does
	/// nothing when no recipe is shown.
	/// </summary>
	public void OnClickSuitSecondItem()
	{
		if (!this.Context.suitCtx.SecondItem.IsShow)
		{
			return;
		}
		this.Context.suitCtx.SecondItem.IsShow = false;
		this.Context.suitCtx.ShowTip = true;
		this.Context.suitCtx.SuitTip = DataSingleton<LocalizationMgr>.instance.GetValue("请为装备选择附魔配方");
		this.RefreshSuitTickets(this.Context.suitCtx.filterIndex, false);
	}

	/// <summary>
	/// Rebuilds the suit ticket list for filterIndex. Each ticket gets its owned count, its cost
	/// text from field "stuffs" plus its position, and a selection or lock state; the list is then
	/// sorted. The equipment's position is its component minus 1. For example, component 4 gives
	/// position 3: a position-3 ticket with 0 owned stays selectable, and a position-1 ticket is
	/// locked with type 2.
	/// </summary>
	public void RefreshSuitTickets(int filterIndex = 0, bool resetPos = false)
	{
		if (resetPos)
		{
			this.suitScrollView.ResetPosition();
		}
		// The filter index is stored so later rebuilds, such as after a ticket tap, keep the same
		// filter.
		this.Context.suitCtx.filterIndex = filterIndex;
		this.Context.suitCtx.suitFilterCollection.SelectItem(filterIndex);
		List<SuitTicketItem> ticketItems = new List<SuitTicketItem>();
		List<SuitTicketData> suitTickets = DataSingleton<SuitMgr>.instance.GetSuitTickets(filterIndex);
		int curPos = int.Parse(DataSingleton<EquipMgr>.instance._GetValueByPropertyName(this.Context.suitCtx.ecid, string.Concat(new object[]
		{
			EquipKey.component,
			string.Empty
		}))) - 1;
		Debug.Log("curPos:" + curPos);
		for (int i = 0; i < suitTickets.Count; i++)
		{
			SuitTicketItem suitTicketItem = new SuitTicketItem();
			suitTicketItem.CID = suitTickets[i].id;
			int itemCtn = DataSingleton<UserMgr>.instance.GetItemCtn(suitTickets[i].id);
			suitTicketItem.Amount = string.Concat(itemCtn);
			// Position p reads cost field "stuffs" + p, which OnClickSuit also uses for component
			// p + 1.
			suitTicketItem.costMaterials = DataSingleton<SuitMgr>.instance._GetValueByPropertyName(suitTickets[i].suitId, "stuffs" + suitTickets[i].pos);
			suitTicketItem.pos = suitTickets[i].pos;
			suitTicketItem.suitId = int.Parse(suitTickets[i].suitId);
			suitTicketItem.press = new BaseItemContext.OnPress(this.PressSuitTicket);
			suitTicketItem.pressUp = new Action(this.PressUpSuitTicket);
			// The ticket matching the current recipe gets SelectType 1. Other tickets with none
			// owned and the wrong position get lock type 3, which leads to the source page.
			if (this.Context.suitCtx.SecondItem.IsShow)
			{
				if (suitTickets[i].id == this.Context.suitCtx.SecondItem.CID + string.Empty)
				{
					suitTicketItem.SelectType = 1;
				}
				else if (itemCtn == 0 && suitTicketItem.pos != curPos)
				{
					suitTicketItem.SelectType = 2;
					suitTicketItem.lockType = 3;
				}
				else
				{
					suitTicketItem.SelectType = 0;
					suitTicketItem.lockType = 0;
				}
			}
			else if (itemCtn == 0 && suitTicketItem.pos != curPos)
			{
				suitTicketItem.SelectType = 2;
				suitTicketItem.lockType = 3;
			}
			else
			{
				suitTicketItem.SelectType = 0;
				suitTicketItem.lockType = 0;
			}
			// Once equipment is chosen, a position mismatch overrides the earlier state with lock
			// type 2.
			if (!this.Context.suitCtx.IsEmpty)
			{
				int equipPos = int.Parse(DataSingleton<EquipMgr>.instance._GetValueByPropertyName(this.Context.suitCtx.ecid, string.Concat(new object[]
				{
					EquipKey.component,
					string.Empty
				}))) - 1;
				if (suitTickets[i].pos != equipPos)
				{
					suitTicketItem.SelectType = 2;
					suitTicketItem.lockType = 2;
				}
			}
			ticketItems.Add(suitTicketItem);
		}
		// Sorted after every state is set, because CompareSuitTicket orders by SelectType.
		ticketItems.Sort(new Comparison<SuitTicketItem>(this.CompareSuitTicket));
		Tools.CopyContextList<SuitTicketItem>(ticketItems, this.Context.suitCtx.SuitTickets);
	}

	/// <summary>
	/// Shows the suit ticket's tip to the left of the pressed icon.
	/// </summary>
	private void PressSuitTicket(BaseItemContext bic)
	{
		MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(true, bic.CID + string.Empty, PressDirection.Left, PressShowType.SuitTicket, string.Empty);
	}

	/// <summary>
	/// Hides the suit ticket tip when the press ends.
	/// </summary>
	private void PressUpSuitTicket()
	{
		MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(false, string.Empty, PressDirection.Top, PressShowType.Custom, string.Empty);
	}

	/// <summary>
	/// Ticket order: unlocked (SelectType not 2) first, then tickets for the equipment's position,
	/// then ascending suit id and position. A negative result puts sti1 first.
	/// </summary>
	private int CompareSuitTicket(SuitTicketItem sti1, SuitTicketItem sti2)
	{
		if (sti1.SelectType != 2 && sti2.SelectType == 2)
		{
			return -1;
		}
		if (sti1.SelectType == 2 && sti2.SelectType != 2)
		{
			return 1;
		}
		// The position rule applies only when an equipment cid is known.
		if (!string.IsNullOrEmpty(this.Context.suitCtx.ecid))
		{
			int curPos = int.Parse(DataSingleton<EquipMgr>.instance._GetValueByPropertyName(this.Context.suitCtx.ecid, string.Concat(new object[]
			{
				EquipKey.component,
				string.Empty
			}))) - 1;
			if (sti1.pos == curPos && sti2.pos != curPos)
			{
				return -1;
			}
			if (sti1.pos != curPos && sti2.pos == curPos)
			{
				return 1;
			}
		}
		if (sti1.suitId < sti2.suitId)
		{
			return -1;
		}
		if (sti1.suitId > sti2.suitId)
		{
			return 1;
		}
		if (sti1.pos < sti2.pos)
		{
			return -1;
		}
		if (sti1.pos > sti2.pos)
		{
			return 1;
		}
		return 0;
	}

	/// <summary>
	/// Shows the heroes eligible for soul casting. It hides all soul cells, then fills cells in
	/// order for each soul table row whose hero career equals proNeed. Cells are reused where they
	/// exist and added where they do not.
	/// </summary>
	public void RefreshHeroList(string ecid, bool isAddStone, string proNeed)
	{
		this.soulScrollView.ResetPosition();
		EquipSoulContext soulCtx = this.Context.soulCtx;
		for (int i = 0; i < soulCtx.EquipSoulItemCollection.Count; i++)
		{
			EquipSoulItem item = soulCtx.EquipSoulItemCollection.GetItem(i);
			item.heroId = string.Empty;
			item.IsShow = false;
		}
		int shownCount = 0;
		// Rows are taken in the order the table's dictionary enumerates them.
		foreach (Dictionary<string, string> soulData in DataSingleton<EquipSoulMgr>.instance.IdDataDic.Values)
		{
			string heroId = soulData[EquipSoulKey.id.ToString()];
			if (DataSingleton<RoleMgr>.instance.GetCareerByHeroId(heroId) == proNeed)
			{
				EquipSoulItem esi;
				if (shownCount < soulCtx.EquipSoulItemCollection.Count)
				{
					esi = soulCtx.EquipSoulItemCollection.GetItem(shownCount);
				}
				else
				{
					esi = new EquipSoulItem();
					soulCtx.EquipSoulItemCollection.Add(esi);
				}
				this.SetSoulHeroData(ecid, soulData, esi, isAddStone);
				shownCount++;
			}
		}
	}

	/// <summary>
	/// Fills one soul cell from its table row. The hero's soul stone cid is "122" followed by the
	/// hero id; its bag count is shown and the count placed in the cell starts at 0.
	/// </summary>
	private void SetSoulHeroData(string ecid, Dictionary<string, string> soulData, EquipSoulItem esi, bool isAddStone)
	{
		esi.IsShow = true;
		string heroId = soulData[EquipSoulKey.id.ToString()];
		string descript = soulData[EquipSoulKey.descript.ToString()];
		// The same "122" prefix is used in OnClickAddSoul and DelayOnEquipAddSoul, so all three
		// must stay the same.
		string cid = "122" + heroId;
		int itemCtn = DataSingleton<UserMgr>.instance.GetItemCtn(cid);
		esi.heroId = heroId;
		esi.IconName = DataSingleton<ItemMgr>.instance._GetValueByPropertyName(cid, ItemKey.image.ToString());
		esi.BagStoneCtn = itemCtn;
		esi.PutStoneCtn = 0;
		esi.Descript = descript.Replace('|', '\n');
		esi.IsShowAdding = isAddStone;
		DataSingleton<EquipMgr>.instance._GetValueByPropertyName(ecid, EquipKey.name.ToString());
		esi.Title = soulData[EquipSoulKey.heroName.ToString()];
	}

	/// <summary>
	/// Recomputes each shown hero's soul chance as (1 + stones placed) / (sum of that over all
	/// shown heroes) × 100, rounded to 2 places. For example, three heroes with 0, 1 and 2 stones
	/// have weights 1, 2 and 3 out of 6, shown as 16.67%, 33.33% and 50%.
	/// </summary>
	public void RefreshSoulHeroProb(bool isAddStone)
	{
		EquipSoulContext soulCtx = this.Context.soulCtx;
		int totalWeight = 0;
		for (int i = 0; i < soulCtx.EquipSoulItemCollection.Count; i++)
		{
			EquipSoulItem item = soulCtx.EquipSoulItemCollection.GetItem(i);
			if (item.IsShow)
			{
				// Every shown hero counts at least 1, so the total is never 0 while any cell is
				// shown.
				totalWeight += 1 + item.PutStoneCtn;
				item.IsShowAdding = isAddStone;
			}
		}
		for (int j = 0; j < soulCtx.EquipSoulItemCollection.Count; j++)
		{
			EquipSoulItem item = soulCtx.EquipSoulItemCollection.GetItem(j);
			if (item.IsShow)
			{
				double prob = (item.PutStoneCtn + 1) * 1f / totalWeight * 100f;
				prob = Math.Round(prob, 2);
				item.Prob = prob + "%";
			}
		}
	}

	/// <summary>
	/// Steps the soul ticket count up or down by one. Adding stops at the owned count of item
	/// "121996", and at the table's need for the colour it shows the already-certain tip. Removing
	/// stops at 0. The new count goes through RefreshSoulItemCount, which clamps it again.
	/// </summary>
	public void AddSoulItem(bool isAdd)
	{
		if (string.IsNullOrEmpty(this.Context.soulCtx.eid))
		{
			return;
		}
		string cid = DataSingleton<UserEquipMgr>.instance._GetValueByPropertyName(this.Context.soulCtx.eid, UserEquipKey.cid.ToString());
		string color = DataSingleton<EquipMgr>.instance._GetValueByPropertyName(cid, EquipKey.color.ToString());
		int itemCtn = DataSingleton<UserMgr>.instance.GetItemCtn("121996");
		int soulNeed = int.Parse(DataSingleton<EquipConsumeMgr>.instance._GetValueByPropertyName(color, EquipConsumeKey.soulNeed.ToString()));
		int soulCount = this.Context.soulCtx.soulCount;
		// The owned limit is checked before the need, so running out of tickets adds silently with
		// no tip.
		if (isAdd)
		{
			if (soulCount >= itemCtn)
			{
				return;
			}
			if (soulCount >= soulNeed)
			{
				MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("铸魂已经100%成功，无需再浪费资源了"));
				return;
			}
		}
		else if (soulCount <= 0)
		{
			return;
		}
		// Only reached when the step is allowed.
		if (isAdd)
		{
			soulCount++;
		}
		else
		{
			soulCount--;
		}
		this.RefreshSoulItemCount(soulCount);
	}

	/// <summary>
	/// Sets the soul ticket count after clamping it to the colour's need and then to the owned
	/// count. The success ratio is count / need × 100, capped at 100 and rounded to 2 places. For
	/// example, need 8, owned 5 and a request of 7 stores 5 and shows 62.5%. Passing int.MaxValue
	/// fills to the largest allowed count.
	/// </summary>
	public void RefreshSoulItemCount(int soulItemCount)
	{
		if (string.IsNullOrEmpty(this.Context.soulCtx.eid))
		{
			return;
		}
		string cid = DataSingleton<UserEquipMgr>.instance._GetValueByPropertyName(this.Context.soulCtx.eid, UserEquipKey.cid.ToString());
		string color = DataSingleton<EquipMgr>.instance._GetValueByPropertyName(cid, EquipKey.color.ToString());
		int itemCtn = DataSingleton<UserMgr>.instance.GetItemCtn("121996");
		int soulNeed = int.Parse(DataSingleton<EquipConsumeMgr>.instance._GetValueByPropertyName(color, EquipConsumeKey.soulNeed.ToString()));
		if (soulItemCount > soulNeed)
		{
			soulItemCount = soulNeed;
		}
		if (soulItemCount > itemCtn)
		{
			soulItemCount = itemCtn;
		}
		// The * 1f forces floating division; integer division would give 0 for any count below the
		// need.
		double ratio = soulItemCount * 1f / soulNeed;
		if (ratio > 1.0)
		{
			ratio = 1.0;
		}
		ratio *= 100.0;
		ratio = Math.Round(ratio, 2);
		// The count and its "count/owned" text are stored together, so the ± buttons continue from
		// the clamped value.
		this.Context.soulCtx.soulCount = soulItemCount;
		this.Context.soulCtx.SoulCtn = string.Concat(new object[]
		{
			soulItemCount,
			"/",
			itemCtn
		});
		this.Context.soulCtx.SuccessRatio = ratio + "%";
	}

	/// <summary>
	/// Sends a soul cast after confirmation. It needs an equipment and at least one ticket. Every
	/// shown hero with stones placed adds an entry to a map keyed by its stone cid. Request "2050"
	/// carries the equipment id, the ticket count and the stone map.
	/// </summary>
	public void OnClickAddSoul()
	{
		EquipSoulContext soulCtx = this.Context.soulCtx;
		string eid = soulCtx.eid;
		if (string.IsNullOrEmpty(eid))
		{
			Debuger.LogError("OnClickAddSoul eid is null");
		}
		else
		{
			int soulItemCtn = soulCtx.soulCount;
			// At least one ticket is required; stones alone are not enough.
			if (soulItemCtn <= 0)
			{
				MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("必须使用铸魂券"));
			}
			else
			{
				// Heroes without placed stones are left out of the map.
				Dictionary<string, int> stoneDic = new Dictionary<string, int>();
				for (int i = 0; i < soulCtx.EquipSoulItemCollection.Count; i++)
				{
					EquipSoulItem item = soulCtx.EquipSoulItemCollection.GetItem(i);
					if (item.IsShow)
					{
						string heroId = item.heroId;
						if (string.IsNullOrEmpty(heroId))
						{
							Debuger.LogError("OnClickAddSoul heroId is null");
						}
						else if (item.PutStoneCtn > 0)
						{
							string stoneCid = "122" + heroId;
							stoneDic.Add(stoneCid, item.PutStoneCtn);
						}
					}
				}
				// The id, count and map are captured now, so changes made while the confirmation
				// is open are not sent.
				Action okCallback = delegate()
				{
					Dictionary<string, object> requestParams = new Dictionary<string, object>();
					requestParams.Add("equid", eid);
					requestParams.Add("soulTicket", soulItemCtn);
					requestParams.Add("soulStones", stoneDic);
					MonoSingleton<HttpRequestControl>.instance.SendRequest("2050", requestParams, true);
				};
				MonoSingleton<CommonPageMgr>.instance.BringAlertPageTwo(DataSingleton<LocalizationMgr>.instance.GetValue("是否铸魂"), DataSingleton<LocalizationMgr>.instance.GetValue("是否确定铸魂？"), okCallback, "确定", null, "取消");
			}
		}
	}

	/// <summary>
	/// Handler for a soul result. It starts the effect coroutine with the id and outcome, and
	/// announces success. When allowed, it asks the equipment views to refresh.
	/// </summary>
	private void OnEquipAddSoul(string eid, bool isSuccess)
	{
		// Stopped and restarted by name so a new result replaces a running effect.
		base.StopCoroutine("DelayOnEquipAddSoul");
		base.StartCoroutine("DelayOnEquipAddSoul", new object[]
		{
			eid,
			isSuccess
		});
		if (isSuccess)
		{
			Messenger<string>.Broadcast("OnEquipAddSoulSuccess", eid);
		}
		if (this.canRefeshEquip)
		{
			Messenger.Broadcast("RefreshEquipWindow");
			Messenger<string>.Broadcast("RefreshOneEquip", eid);
		}
	}

	/// <summary>
	/// After a three-second effect, a success resets the placed stones of the hero now bound to the
	/// equipment and reloads its bag count. It then re-points the soul tab, refills tickets to the
	/// maximum, recomputes chances and opens the success page. A failure shows a message and
	/// refills tickets. Both end by recomputing fight value.
	/// </summary>
	private IEnumerator DelayOnEquipAddSoul(object obj)
	{
		this.Context.soulCtx.SoulEffect = string.Empty;
		this.Context.soulCtx.SoulEffect = "1";
		yield return new WaitForSeconds(3f);
		this.Context.soulCtx.SoulEffect = string.Empty;
		// The argument is the object array built by OnEquipAddSoul: the id first, then the
		// outcome.
		object[] objs = obj as object[];
		string eid = null;
		if (objs[0] != null)
		{
			eid = objs[0].ToString();
		}
		bool isSuccess = (bool)objs[1];
		// A success without an id logs an error and stops before touching the soul cells.
		if (isSuccess)
		{
			if (string.IsNullOrEmpty(eid))
			{
				Debuger.LogError("OnEquipAddSoul success eid is null!!");
				yield break;
			}
			string heroId = DataSingleton<UserEquipMgr>.instance.GetSoulHeroId(eid, false);
			EquipSoulItem esi = this.Context.soulCtx.GetSoulStoneItem(heroId);
			esi.PutStoneCtn = 0;
			esi.BagStoneCtn = DataSingleton<UserMgr>.instance.GetItemCtn("122" + esi.heroId);
			this.Context.soulCtx.SetEid(eid);
			// int.MaxValue is clamped down by RefreshSoulItemCount to the need and the remaining
			// tickets.
			this.RefreshSoulItemCount(int.MaxValue);
			this.RefreshSoulHeroProb(this.Context.soulCtx.IsShowAddStoneList);
			MonoSingleton<MainPageMgr>.instance.BringPageEquipAdvanceSuccess(true, eid);
		}
		else
		{
			// After a failure the stone placement is left as it was, and only the ticket count is
			// refilled.
			MonoSingleton<CommonPageMgr>.instance.BringMsgBoxPageOne(DataSingleton<LocalizationMgr>.instance.GetValue("铸魂失败"), DataSingleton<LocalizationMgr>.instance.GetValue("铸魂失败了，运气不好再试一次吧"), null, "确定", true, true);
			this.RefreshSoulItemCount(int.MaxValue);
		}
		DataSingleton<UserMgr>.instance.SetFightVal();
		yield break;
	}

	/// <summary>
	/// Argument-free wrapper that adds one soul ticket, for buttons that cannot pass a bool.
	/// </summary>
	public void AddSoulItem()
	{
		this.AddSoulItem(true);
	}

	/// <summary>
	/// Argument-free wrapper that removes one soul ticket.
	/// </summary>
	public void ReduceSoulItem()
	{
		this.AddSoulItem(false);
	}
}
