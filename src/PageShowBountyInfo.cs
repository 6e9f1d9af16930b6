/*
 * Shows one bounty task and lets the player pick heroes for it from the shared bottom hero bar. On
 * bring-in it binds the task to nidc, opens the bottom bar at the bounty position and seeds
 * UserDailyTaskMgr.curHeroList from the task's visible hero slots. Clicks on the bar arrive as the
 * "OnClickBottom" message. Each accepted click toggles the hero in both curHeroList and
 * bountyUpHeros, recomputes the task descriptions and redraws the slots. Clicking the mask
 * releases every selected hero.
 */
using UnityEngine;
using System.Collections.Generic;

public class PageShowBountyInfo : TweenPage
{

	private PageShowBountyInfoContext context;
	/// <summary>
	/// True only between OnPreBringIn and OnPreBringOut. The message listener stays registered for
	/// the object's whole life, so this flag filters out bar clicks that arrive while the page is
	/// out.
	/// </summary>
	private bool isBringBottom;

	public NguiItemDataContext nidc;
	public BountyTaskItem task;
	
	protected override void Awake()
	{
		base.Awake();
		MonoSingleton<MainPageMgr>.instance.Context.pageShowBountyInfo = this;
		context = MonoSingleton<MainPageMgr>.instance.Context.pageShowBountyInfCtx;

		// Added in Awake and removed in OnDestroy, so the handler outlives each bring-in and
		// bring-out cycle.
		Messenger<string>.AddListener("OnClickBottom", OnClickBottom);
	}
	
	
	void OnDestroy()
	{
		Messenger<string>.RemoveListener("OnClickBottom", OnClickBottom);
	}
	
	protected override void OnPreBringIn()
	{
		base.OnPreBringIn();
		nidc.SetContext(task);
		isBringBottom = true;
		MonoSingleton<MainPageMgr>.instance.BringBottomPage(true, this, PosType.bountyPos);
		MonoSingleton<MainPageMgr>.instance.Context.pageBottom.ClearSelect();
		MonoSingleton<MainPageMgr>.instance.Context.pageBottom.ShowRedPoints(false);
		SetBottom();
	}

	protected override void OnPreBringOut() {
		isBringBottom = false;
		MonoSingleton<MainPageMgr>.instance.BringBottomPage(false, this, PosType.bountyPos);
		MonoSingleton<MainPageMgr>.instance.Context.pageBottom.HideAllMasks();
		base.OnPreBringOut();
	}


	private void SetBottom()
	{
		// curHeroList is shared state in UserDailyTaskMgr. It is rebuilt here from the task's
		// shown slots so the selection matches this task before the bar is refreshed.
		DataSingleton<UserDailyTaskMgr>.instance.curHeroList.Clear();
		for(int i = 0; i < task.Heros.Count; i++){
			BountyTaskHeroItem bthi = task.Heros.GetItem(i);
			if(bthi.IsShow){
				DataSingleton<UserDailyTaskMgr>.instance.curHeroList.Add(bthi.id);
			}
		}
		DataSingleton<UserDailyTaskMgr>.instance.bountyStarLimit = task.starLimit;
		MonoSingleton<MainPageMgr>.instance.Context.pageBottom.RefreshBottom(true);
		MonoSingleton<MainPageMgr>.instance.Context.pageBottom.ShowBountyMasks(task);
		MonoSingleton<MainPageMgr>.instance.Context.pageBottom.ShowBottomChecks(true, DataSingleton<UserDailyTaskMgr>.instance.bountyUpHeros);
	}

	private void OnClickBottom (string hid) {
		if(!isBringBottom){return;}
		MonoSingleton<MainPageMgr>.instance.Context.pageBottom.ClearSelect();

		// The star level comes back as a string; int.Parse throws if it is empty or not numeric.
		int star = int.Parse(DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.starlv + string.Empty));
		if(star < task.starLimit){
			MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("需要{0}星及以上英雄！",task.starLimit ));
			return;
		}
		if(DataSingleton<UserDailyTaskMgr>.instance.IsBountyUpHero(hid)){
			MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("此英雄正在做别的悬赏任务！"));
			return;
		}
		// Toggle: a hero already selected is removed from both lists. Otherwise the hero is added
		// only while below heroLimit. With heroLimit 3 and three heroes selected, the click
		// changes nothing, but the descriptions and checks below are still refreshed.
		if(DataSingleton<UserDailyTaskMgr>.instance.curHeroList.Contains(hid)){
			DataSingleton<UserDailyTaskMgr>.instance.bountyUpHeros.Remove(hid);
			DataSingleton<UserDailyTaskMgr>.instance.curHeroList.Remove(hid);
		}else if(DataSingleton<UserDailyTaskMgr>.instance.curHeroList.Count < task.heroLimit){
			DataSingleton<UserDailyTaskMgr>.instance.bountyUpHeros.Add(hid);
			DataSingleton<UserDailyTaskMgr>.instance.curHeroList.Add(hid);
		}
		DataSingleton<BountyTaskMgr>.instance.SetBoutyTaskDescripts(task, task.cid, Tools.ListToString(DataSingleton<UserDailyTaskMgr>.instance.curHeroList), false);
		MonoSingleton<MainPageMgr>.instance.Context.pageBottom.ShowBottomChecks(true, DataSingleton<UserDailyTaskMgr>.instance.bountyUpHeros);
		SetHeroDatas();
	}

	private void SetHeroDatas(){
		for(int i=0;i<task.Heros.Count;i++){
			BountyTaskHeroItem bthi = task.Heros.GetItem(i);
			// Slot i shows the i-th selected hero. With 5 slots and 2 heroes, slots 0–1 show
			// heroes and slots 2–4 are hidden.
			bthi.IsShow = i < DataSingleton<UserDailyTaskMgr>.instance.curHeroList.Count;
			if(bthi.IsShow){
				bthi.id = DataSingleton<UserDailyTaskMgr>.instance.curHeroList[i];
				bthi.SetSkinIcon(bthi.id, true, false);
			}
		}
	}

	public override bool OnClickMask ()
	{
		// Selected heroes are removed from bountyUpHeros before the list is cleared, so they no
		// longer count as assigned once the selection is dropped.
		for(int i=0;i<DataSingleton<UserDailyTaskMgr>.instance.curHeroList.Count;i++){
			string heroID = DataSingleton<UserDailyTaskMgr>.instance.curHeroList[i];
			DataSingleton<UserDailyTaskMgr>.instance.bountyUpHeros.Remove(heroID);
		}
		DataSingleton<UserDailyTaskMgr>.instance.curHeroList.Clear();
		SetHeroDatas();
		return base.OnClickMask ();
	}

}
