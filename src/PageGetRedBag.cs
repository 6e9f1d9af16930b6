/*
 * Fills the shared red-bag context the view binds to: on each bring-in, BindRedBagData rebuilds
 * the seven daily slots, the button and the texts from ActivityRewardMgr's day, state and reward
 * list. Update rewrites the countdown text every frame from the same Day. An "UpdateRedBagReward"
 * message switches the button and every slot to their claimed texts without a rebuild.
 */
using UnityEngine;
using System.Collections.Generic;

public class PageGetRedBag : TweenPage
{
	GetRedBagContext getRedBagContext;
	private int Day;  //活动天数
	public PageGetRedBag()
    {
    }
	
    protected override void Awake()
    {
        base.Awake();
		getRedBagContext = MonoSingleton<MainPageMgr>.instance.Context.getRedBagContext;
		MonoSingleton<MainPageMgr>.instance.Context.pageGetRedBag = this;
		Messenger.AddListener("UpdateRedBagReward",UpdateRedBagReward);
    }

	private void OnDestroy()
	{
		// Pairs with the listener added in Awake, so the messenger keeps no handler of a destroyed
		// page.
		Messenger.RemoveListener("UpdateRedBagReward",UpdateRedBagReward);
	}

	void UpdateRedBagReward()
	{
		getRedBagContext.BtnName = DataSingleton<LocalizationMgr>.instance.GetValue ("已领取");
		getRedBagContext.ShowBtn = false;	
		for (int i = 0; i < getRedBagContext.RedBagList.Count; i++) {	
			getRedBagContext.RedBagList.GetItem(i).StateTip = DataSingleton<LocalizationMgr>.instance.GetValue ("已领");                   
		}
	}

    protected override void OnPreBringIn()
    {
        base.OnPreBringIn();

		BindRedBagData ();
    }

    public override bool OnClickMask()
    {
        return false;
    }

	void BindRedBagData()
	{
		getRedBagContext.UpdateTime = Tools.To24SpanTimeInChina ();
		getRedBagContext.RedBagList.Clear ();
		// int.Parse throws on a non-numeric day, before any slot is built.
		Day = int.Parse (DataSingleton<ActivityRewardMgr>.instance.RedBagDay);
		// The button shows only on day 8 with state "0". Otherwise its label is the not-yet text
		// before day 8 and the claimed text from day 8 on.
		if (Day == 8 && DataSingleton<ActivityRewardMgr>.instance.RedBagState == "0") {
			getRedBagContext.ShowBtn = true;
		} else {
			getRedBagContext.ShowBtn = false;
			if(Day< 8){
				getRedBagContext.BtnName =DataSingleton<LocalizationMgr>.instance.GetValue ("时间未到");             
			}else{
				getRedBagContext.BtnName =DataSingleton<LocalizationMgr>.instance.GetValue ("已领取");
			}
		}

		int count = 0;
		// Slot i+1 up to Day shows RedBagRewardList[i]'s amount and adds it to count, and later
		// slots show the not-yet text. With Day 3 and amounts 10, 20 and 30, count is 60 and slots
		// 4 to 7 wait.
		for(int i=0;i<7;i++)
		{
			RedBagInfor redBagInfo = new RedBagInfor();
			if(i+1 <= Day)
			{
				Dictionary<string,object> dict = DataSingleton<ActivityRewardMgr>.instance.RedBagRewardList[i] as Dictionary<string,object>;
				if(DataSingleton<ActivityRewardMgr>.instance.RedBagState == "0")
				{
					redBagInfo.StateTip =  DataSingleton<LocalizationMgr>.instance.GetValue ("已存");             
				}
				else
				{
					redBagInfo.StateTip =  DataSingleton<LocalizationMgr>.instance.GetValue ("已领");           
				}
				redBagInfo.DiamousNumber = dict["num"].ToString();
				int num =int.Parse(dict["num"].ToString());
				count = count+num;      
			}
			else
			{
				redBagInfo.DiamousNumber = DataSingleton<LocalizationMgr>.instance.GetValue("时间未到");  
			}     
			getRedBagContext.RedBagList.Add(redBagInfo);
		}
		getRedBagContext.ActivityInfor = DataSingleton<LocalizationMgr>.instance.GetValue ("[ffdf13]活动说明：[-]每日消费钻石的[00ccff]{0}%[-]会帮你存入红包，第[00ff24]8[-]天可来领取哦！", (int)DataSingleton<ConstantMgr>.instance.GetValue ("RedBagPercent"));
		getRedBagContext.DayNumber = DataSingleton<LocalizationMgr>.instance.GetValue ("当前天数:[ffdf13]第{0}天[-]", Day);
		getRedBagContext.DistanceDay = (Day != 8)?DataSingleton<LocalizationMgr>.instance.GetValue ("距离领取还有：[ffdf13]{0}天[-]", 8 - Day):string.Empty;
		getRedBagContext.DiamousNumber = DataSingleton<LocalizationMgr>.instance.GetValue ("累计可领取：[00ccff]{0}[-]", count);
	}

    void Start()
    {
    }

    void Update()
    {
		// Day 3 gives 4 days plus the time span, day 7 gives only the span, and later days give an
		// empty string.
		getRedBagContext.UpdateTime =(7-Day>0)? DataSingleton<LocalizationMgr>.instance.GetValue ("{0}天{1}",7-Day,Tools.To24SpanTimeInChina()):((7-Day == 0)? Tools.To24SpanTimeInChina():string.Empty);
    }
}
