/*
 * Main binding context for the hunt page, holding the floor list, texts, win and tip flags, task
 * strings, stars, reward items, the sweep cost string and the sweep time. The constructor creates
 * two child contexts, one for multi-bar boss health and one for the fight panel. Their private
 * setters fix the references for each instance. Click handlers forward to the hunt page through
 * MainPageMgr or send server requests. OnClickNY checks sweep tickets and, when some are missing,
 * asks the player to pay diamonds before the sweep request is sent.
 */
using UnityEngine;
using System.Collections.Generic;
using EZData;

public class PageHuntContext : Context
{
	private readonly Collection<HuntItemContext> _privateHuntItemCollection = new Collection<HuntItemContext>(false);
	private readonly Property<string> _privateTitleProperty = new Property<string>();
	private readonly Property<string> _privateDescriptProperty = new Property<string>();
	private readonly Property<string> _privateMonsterModelProperty = new Property<string>();
	private readonly Property<bool> _privateIsWinProperty = new Property<bool>();
	private readonly Property<bool> _privateIsShowRewardTipsProperty = new Property<bool>();
	private readonly Property<string> _privateResetCountProperty = new Property<string>();
	private readonly Property<bool> _privateShowTipProperty = new Property<bool>();
	private readonly Property<string> _privateTask1Property = new Property<string>();
	private readonly Property<string> _privateTask2Property = new Property<string>();
	private readonly Property<string> _privateTask3Property = new Property<string>();
	private readonly Collection<HuntStar> _privateStarList = new Collection<HuntStar>(false);
	private readonly Property<bool> _privateIsNYProperty = new Property<bool>();
	private readonly Collection<HuntRewardItem> _privateHuntRewardItemCollection = new Collection<HuntRewardItem>(false);
	private readonly Property<string> _privateDiamousNumberProperty = new Property<string>();
	private readonly Property<string> _privateSweepTimeProperty = new Property<string>();

	public PageHuntContext()
	{
		// The child contexts are created here so they exist before any binding reads bossHpContext
		// or huntFightPageCtx.
		bossHpContext = new MultipleHpContext();
		huntFightPageCtx = new HuntFightPageContext();
	}

	public Collection<HuntItemContext> HuntItemCollection
	{
		get { return _privateHuntItemCollection; }
	}

	public Property<string> TitleProperty
	{
		get { return _privateTitleProperty; }
	}

	public string Title
	{
		get { return TitleProperty.GetValue(); }
		set { TitleProperty.SetValue(value); }
	}

	public Property<string> DescriptProperty
	{
		get { return _privateDescriptProperty; }
	}

	public string Descript
	{
		get { return DescriptProperty.GetValue(); }
		set { DescriptProperty.SetValue(value); }
	}

	public Property<string> MonsterModelProperty
	{
		get { return _privateMonsterModelProperty; }
	}

	public string MonsterModel
	{
		get { return MonsterModelProperty.GetValue(); }
		set { MonsterModelProperty.SetValue(value); }
	}

	public Property<bool> IsWinProperty
	{
		get { return _privateIsWinProperty; }
	}

	public bool IsWin
	{
		get { return IsWinProperty.GetValue(); }
		set { IsWinProperty.SetValue(value); }
	}

	public Property<bool> IsShowRewardTipsProperty
	{
		get { return _privateIsShowRewardTipsProperty; }
	}

	public bool IsShowRewardTips
	{
		get { return IsShowRewardTipsProperty.GetValue(); }
		set { IsShowRewardTipsProperty.SetValue(value); }
	}

	public Property<string> ResetCountProperty
	{
		get { return _privateResetCountProperty; }
	}

	public string ResetCount
	{
		get { return ResetCountProperty.GetValue(); }
		set { ResetCountProperty.SetValue(value); }
	}

	public Property<bool> ShowTipProperty
	{
		get { return _privateShowTipProperty; }
	}

	public bool ShowTip
	{
		get { return ShowTipProperty.GetValue(); }
		set { ShowTipProperty.SetValue(value); }
	}

	public Property<string> Task1Property
	{
		get { return _privateTask1Property; }
	}

	public string Task1
	{
		get { return Task1Property.GetValue(); }
		set { Task1Property.SetValue(value); }
	}

	public Property<string> Task2Property
	{
		get { return _privateTask2Property; }
	}

	public string Task2
	{
		get { return Task2Property.GetValue(); }
		set { Task2Property.SetValue(value); }
	}

	public Property<string> Task3Property
	{
		get { return _privateTask3Property; }
	}

	public string Task3
	{
		get { return Task3Property.GetValue(); }
		set { Task3Property.SetValue(value); }
	}

	public Collection<HuntStar> StarList
	{
		get { return _privateStarList; }
	}

	public Property<bool> IsNYProperty
	{
		get { return _privateIsNYProperty; }
	}

	public bool IsNY
	{
		get { return IsNYProperty.GetValue(); }
		set { IsNYProperty.SetValue(value); }
	}

	public Collection<HuntRewardItem> HuntRewardItemCollection
	{
		get { return _privateHuntRewardItemCollection; }
	}

	public Property<string> DiamousNumberProperty
	{
		get { return _privateDiamousNumberProperty; }
	}

	/// <summary>
	/// OnClickNY parses this with int.Parse, so it must hold an integer string whenever sweeping is
	/// enabled.
	/// </summary>
	public string DiamousNumber
	{
		get { return DiamousNumberProperty.GetValue(); }
		set { DiamousNumberProperty.SetValue(value); }
	}

	public Property<string> SweepTimeProperty
	{
		get { return _privateSweepTimeProperty; }
	}

	public string SweepTime
	{
		get { return SweepTimeProperty.GetValue(); }
		set { SweepTimeProperty.SetValue(value); }
	}

	/// <summary>
	/// 獲取context
	/// </summary>
	public MultipleHpContext bossHpContext{get;private set;}

	public void OnClickFight()
	{
		// Opens the fight panel; HuntFightPageContext.OnClickMask closes it again.
		MonoSingleton<MainPageMgr>.instance.Context.pageHunt.BringFightPage(true);
	}

	public void OnClickNY()
	{
		// IsNY gates the sweep; when it is false only a text tip is shown.
		if(IsNY)
		{
			// The count of item "121998" is compared with the required amount parsed from
			// DiamousNumber.
			int mySweepNumber = DataSingleton<UserMgr>.instance.GetItemCtn("121998");
			int CanSweepNumber = int.Parse(DiamousNumber);
			// The diamond cost is Constant.pve_sweep_diam_cost times the missing tickets; for
			// example, 5 required and 2 owned costs 3 times the unit price. Confirming opens the
			// cost limit check with that amount, and SweepHunt runs only from its callback.
			if(mySweepNumber < CanSweepNumber)
			{
				MonoSingleton<CommonPageMgr>.instance.BringMsgPageWithCost(DataSingleton<LocalizationMgr>.instance.GetValue("碾压"), DataSingleton<LocalizationMgr>.instance.GetValue("扫荡券不足，是否花费钻石继续碾压？"),delegate()
				{
					MonoSingleton<CommonPageMgr>.instance.BringCostLimit(CommonPageMgr.CostLimitType.diamLimit,(Constant.pve_sweep_diam_cost*(CanSweepNumber-mySweepNumber)),delegate(){SweepHunt();},string.Empty);
				},DataSingleton<LocalizationMgr>.instance.GetValue("确定"),null,DataSingleton<LocalizationMgr>.instance.GetValue("取消"),false,"2",Constant.pve_sweep_diam_cost * (CanSweepNumber - mySweepNumber) + string.Empty);
			}
			else
			{
				// With enough tickets the sweep request is sent directly, with no prompt.
				SweepHunt();
			}
		}

		else
		{
			MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("达成三星开启碾压!") );
		}
	}

	void SweepHunt()
	{
		Dictionary<string,object> KV = new Dictionary<string, object>();
		// The monster id is read when the request is built, so a delayed confirm sends whatever
		// the hunt page holds at that moment.
		KV.Add ("monsterId",MonoSingleton<MainPageMgr>.instance.Context.pageHunt.currentMonsterId);
		MonoSingleton<HttpRequestControl>.instance.SendRequest("7028",KV,true);
	}

	public void RewardOnPressUp()
	{
		// ShowTip is written through MainPageMgr on the hunt page's context rather than on this
		// object directly.
		MonoSingleton<MainPageMgr>.instance.Context.pageHunt.Context.ShowTip = false;
	}
	public void RewardOnPressDown()
	{
		MonoSingleton<MainPageMgr>.instance.Context.pageHunt.Context.ShowTip = true;
	}

	public HuntFightPageContext huntFightPageCtx{get;private set;}

	public void OnClickReset()
	{
		MonoSingleton<MainPageMgr>.instance.Context.pageHunt.ClickResetHunt();
	}

	public void OnClickStore(){
		// Request 7023 is sent with a null parameter dictionary.
		MonoSingleton<HttpRequestControl>.instance.SendRequest("7023",null,true);
	}

	public void OnClickRule()
	{
		// The rule panel is opened here with true and closed by OnClickCloseInfo with false.
		MonoSingleton<MainPageMgr>.instance.Context.pageHunt.BringRulePage(true);
	}

	public void OnClickCloseInfo()
	{
		MonoSingleton<MainPageMgr>.instance.Context.pageHunt.BringRulePage(false);
	}
}
