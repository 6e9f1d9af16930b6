/*
 * Fills a RechargeBenefitsContext attached to the page's item data with activity name, time and
 * diamond totals. OnAwake creates the context and subscribes to "UpdateCZFLData". The bind then
 * runs each time the page is about to come in and whenever that message fires. OnDestroy
 * unsubscribes.
 */
using System;
using UnityEngine;

public class PageRechargeBenefits : ChildTweenPage
{
    private RechargeBenefitsContext rechargeBenefitsContext;

    public PageRechargeBenefits()
    {

	}
	
	public override void OnAwake()
	{
	    base.OnAwake();
        rechargeBenefitsContext = new RechargeBenefitsContext();
        itemData.SetContext(rechargeBenefitsContext);
        Messenger.AddListener("UpdateCZFLData", new Action(BindRechargeBenefitsData));
	}
	
	void OnDestroy()
	{
        // A new Action over the same method and instance compares equal to the one added, so this
        // does remove the listener.
        Messenger.RemoveListener("UpdateCZFLData", new Action(BindRechargeBenefitsData));
	}
	
	public override void OnPreBringIn()
	{
		base.OnPreBringIn();
		BindRechargeBenefitsData();
		
	}
	
	void BindRechargeBenefitsData()
	{
        rechargeBenefitsContext.ActivityName = DataSingleton<UserPayActivityMgr>.instance.GetDataByAcitivityType("recharge_benefits").name;
        rechargeBenefitsContext.ActivityTime = DataSingleton<ActivityRewardMgr>.instance.CZFLActivityTime;
        rechargeBenefitsContext.RechargeDiamous = DataSingleton<ActivityRewardMgr>.instance.CZFLRechargeDiamous;
        rechargeBenefitsContext.ReceiveDiamous = DataSingleton<ActivityRewardMgr>.instance.CZFLGotDiamous;
        // Both totals are strings parsed as ints. For example, 300 recharged minus 100 received
        // gives 200, which enables CangetBack and is shown as StorgeDiamous; 0 or less disables
        // it.
        if(int.Parse(DataSingleton<ActivityRewardMgr>.instance.CZFLRechargeDiamous) - int.Parse(DataSingleton<ActivityRewardMgr>.instance.CZFLGotDiamous) > 0)
        {
            rechargeBenefitsContext.CangetBack = true;
        }
        else
        {
            rechargeBenefitsContext.CangetBack = false;
        }
        rechargeBenefitsContext.StorgeDiamous = (int.Parse(DataSingleton<ActivityRewardMgr>.instance.CZFLRechargeDiamous) - int.Parse(DataSingleton<ActivityRewardMgr>.instance.CZFLGotDiamous)).ToString();
	}
	
	void Start()
	{
	
	}
	
	void Update()
	{
	
	}
}
