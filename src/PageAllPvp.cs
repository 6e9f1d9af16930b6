/*
 * Drives the arena hub page that lists five PVP entries. Awake registers the page with MainPageMgr
 * and takes the shared PageAllPvpContext. Before each showing, OnPreBringIn fills that context's
 * enter flags and lock tips, and after showing, OnBringIn scrolls to the first active teach
 * button. Going back closes the page, then may move the tutorial on depending on whether one
 * particular team hero can improve its equipment.
 */
using System.Collections.Generic;
using UnityEngine;

public class PageAllPvp : TweenPage
{
	private PageAllPvpContext context;

	public UIScrollView uIScrollView;

	/// <summary>
	/// AutoScrollTo scans these in array order and scrolls only to the first one whose IsActivie is
	/// true.
	/// </summary>
	public TeachGUIButton[] teachGUIButton;

	protected override void Awake()
	{
		base.Awake();
		MonoSingleton<MainPageMgr>.instance.Context.pageAllPvp = this;
		context = MonoSingleton<MainPageMgr>.instance.Context.allPvpCtx;
	}

	private void AutoScrollTo()
	{
		for (int i = 0; i < teachGUIButton.Length; i++)
		{
			TeachGUIButton button = teachGUIButton[i];
			if (button.IsActivie)
			{
				Transform t = button.transform;
				Tools.AutoMovePanel(uIScrollView.panel, t);
				break;
			}
		}
	}

	protected override void OnBringIn()
	{
		base.OnBringIn();
		AutoScrollTo();
	}

	protected override void OnPreBringIn()
	{
		base.OnPreBringIn();
		string pvpTip = string.Empty;
		string godPvpTip = string.Empty;
		string guildPvpTip = string.Empty;
		string notOpenTip = DataSingleton<LocalizationMgr>.instance.GetValue("暂未开放，尽请期待");
		string lightBattleTip = string.Empty;

		context.PvpDoubleReward = Tools.IsOpenDoubleReward(7);

		// ModuleIsOpen writes the lock reason into the ref string, which becomes the tip shown for
		// that entry.
		context.CanEnter1 = MonoSingleton<MainPageMgr>.instance.ModuleIsOpen("PagePvp", ref pvpTip);
		context.LimitTip1 = pvpTip;
		context.CanEnter2 = MonoSingleton<MainPageMgr>.instance.ModuleIsOpen("PageGodPvp", ref godPvpTip);
		context.CanEnter5 = MonoSingleton<MainPageMgr>.instance.ModuleIsOpen("PageLightBattle", ref lightBattleTip);
		context.LimitTip2 = godPvpTip;
		context.LimitTip5 = lightBattleTip;
		// Entry 3 needs a guild name, except while a teach step runs, when it is unlocked
		// regardless.
		if (string.IsNullOrEmpty(DataSingleton<UserMgr>.instance.GetValue(UserKey.guildName.ToString())) && !MonoSingleton<TeachManager>.instance.isTeachStep)
		{
			context.CanEnter3 = false;
			context.LimitTip3 = DataSingleton<LocalizationMgr>.instance.GetValue("请加入战队");
		}
		else
		{
			context.CanEnter3 = true;
			// guildPvpTip is never written, so an open slot 3 always shows an empty tip.
			context.LimitTip3 = guildPvpTip;
		}
		// Entry 4 is locked on every showing, with the not-open tip.
		context.CanEnter4 = false;
		context.LimitTip4 = notOpenTip;
	}

	public override void OnClickBack()
	{
		base.OnClickBack();
		MonoSingleton<MainPageMgr>.instance.BringPageAllPvp(false);
		TeachStepTrigger();
	}

	/// <summary>
	/// Looks for hero "101031" in the team. If that hero has an available equip, an empty first
	/// slot or a better first-slot equip, a tutorial at step "pvpStore_4" moves to
	/// "wearGiftEquipment_1" and the method stops. Otherwise, once the whole team has been checked,
	/// that step moves to "ModuleOpen_1".
	/// </summary>
	private void TeachStepTrigger()
	{
		List<string> userTeamInfo = DataSingleton<UserRolesMgr>.instance.GetUserTeamInfo();
		foreach (string heroId in userTeamInfo)
		{
			string cid = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(heroId, UserRolesKey.cid);
			if (cid == "101031")
			{
				string career = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(cid, RoleKey.career);
				bool hasUsableEquip = DataSingleton<UserEquipMgr>.instance.HasAvaliableEquip("0", career, heroId);
				bool hasBetterEquip = false;
				List<string> heroEquips = DataSingleton<RoleMgr>.instance.GetHeroEquips(heroId);
				// A first slot of "0" counts as empty and therefore improvable, without asking
				// HasBetterEquip; GetHeroEquips must return at least one entry.
				if (heroEquips[0] == "0")
				{
					hasBetterEquip = true;
				}
				else
				{
					hasBetterEquip = DataSingleton<UserEquipMgr>.instance.HasBetterEquip(heroEquips[0], career, heroId);
				}
				if (hasUsableEquip || hasBetterEquip)
				{
					if (MonoSingleton<TeachManager>.instance.lastStepId == "pvpStore_4")
					{
						MonoSingleton<TeachManager>.instance.ReceiveEvent("wearGiftEquipment_1");
					}
					// Returns even when the tutorial is at another step, so "ModuleOpen_1" is
					// never sent once a matching hero has been found.
					return;
				}
			}
		}
		if (MonoSingleton<TeachManager>.instance.lastStepId == "pvpStore_4")
		{
			MonoSingleton<TeachManager>.instance.ReceiveEvent("ModuleOpen_1");
		}
	}

	public override string GetPageName()
	{
		return DataSingleton<LocalizationMgr>.instance.GetValue("竞技管理");
	}
}
