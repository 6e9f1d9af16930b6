/*
 * Shows the "test_beefits" activity's date range, title and description through a
 * RechargeRebateContext that OnAwake creates and attaches to the item data. OnPreBringIn rereads
 * the activity each time the page is about to appear.
 */
using System;
using UnityEngine;

public class PageRechargeRebate : ChildTweenPage
{
    private RechargeRebateContext rechargeRebateContext;

	public PageRechargeRebate()
    {

	}
	
	public override void OnAwake()
	{
	    base.OnAwake();
        rechargeRebateContext = new RechargeRebateContext();
        itemData.SetContext(rechargeRebateContext);
	}
	
	public override void OnPreBringIn()
	{
		base.OnPreBringIn();
        long starttime = DataSingleton<UserPayActivityMgr>.instance.GetDataByAcitivityType("test_beefits").starttime;
        double totaltime = DataSingleton<UserPayActivityMgr>.instance.GetDataByAcitivityType("test_beefits").time;
        DateTime siteTime = System.TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1, 0, 0, 0));
        DateTime tempStartTime = siteTime.AddMilliseconds(starttime);
        // starttime counts milliseconds from the epoch converted to local time. The end date is
        // the start plus time minus one day, so a 7-day activity starting on 03-01 shows
        // "03-01～03-07".
        DateTime tempEndTime = siteTime.AddMilliseconds(starttime).AddDays(totaltime-1);
        rechargeRebateContext.ActivityTime = string.Format("{0:MM-dd}", tempStartTime) + "～" + string.Format("{0:MM-dd}", tempEndTime);
        rechargeRebateContext.ActivityTitle = DataSingleton<UserPayActivityMgr>.instance.GetDataByAcitivityType("test_beefits").name;
        rechargeRebateContext.ActivityContent = DataSingleton<UserPayActivityMgr>.instance.GetDataByAcitivityType("test_beefits").descrip;
	}
	
	void Start()
	{
	
	}
	
	void Update()
	{
	
	}
}
