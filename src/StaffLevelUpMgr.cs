/*
 * Loads the level-up table into the shared data singleton and holds a reward list and an activity
 * time string for other code to fill and read.
 */
using UnityEngine;
using System.Collections.Generic;
using System;




public class StaffLevelUpMgr : DataSingleton<StaffLevelUpMgr>
{
	
	public List<System.Object> RewardList = new List<System.Object>();
	public string ActivitTime = "";
	public override void InitData()
	{
		base.InitData();
		LoadDataSyn("type_lv_up.txt");
	}
    
}
