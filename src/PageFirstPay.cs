/*
 * Shows the first-purchase reward page. PageFirstPay fills a PageFirstPayContext, whose State and
 * Rewards the bound view displays, and the context's click handlers either open the purchase page
 * or send a claim request. Each time the page is brought in, and whenever "GetFirstPayData" is
 * broadcast, GetFirstPayData reads the shared pay-activity state, passes any returned rewards on
 * for display and rebuilds the reward list from the FirstPayMgr table.
 */
using UnityEngine;
using System.Collections.Generic;
using EZData;

[TableObject(true)]
public class PageFirstPayContext : Context
{
	/// <summary>
	/// GetFirstPayData replaces the item contexts here as a whole through Tools.CopyContextList.
	/// </summary>
	private readonly Collection<BaseItemContext> _privateRewards = new Collection<BaseItemContext>(false);
	public Collection<BaseItemContext> Rewards { get { return _privateRewards; } }

	private readonly Property<int> _privateStateProperty = new Property<int>();
	public Property<int> StateProperty { get { return _privateStateProperty; } }
	/// <summary>
	/// Copied from UserPayActivityMgr.firstPayState on each refresh.
	/// </summary>
	public int State { get { return StateProperty.GetValue(); } set { StateProperty.SetValue(value); } }

    public void OnClickFirstPay()
    {
		MonoSingleton<ModuleGuide>.instance.GotoPage("PageIAP");
	}
    public void OnClickGet()
	{
		Dictionary<string, object> dic = new Dictionary<string, object>();
        // The claim request carries only this flag, and no page state changes here.
        dic.Add("isGet", 1);
        MonoSingleton<HttpRequestControl>.instance.SendRequest("8007", dic, true);
	}
}

public class PageFirstPay : ChildTweenPage 
{
	PageFirstPayContext context = null;

	public PageFirstPay()
	{
	}

	public override void OnAwake()
	{
		context = new PageFirstPayContext();
		itemData.SetContext(context);
		// Registered once per page instance and removed in OnDestroy, so a destroyed page gets no
		// more callbacks.
		Messenger.AddListener("GetFirstPayData", GetFirstPayData);
	}

	void OnDestroy()
	{
		Messenger.RemoveListener("GetFirstPayData", GetFirstPayData);	
	}


	void GetFirstPayData()
	{
        if (DataSingleton<UserPayActivityMgr>.instance.curFirstPayData == null)
        {
             return;
        }
        // curFirstPayData is loosely typed, so it is cast to a dictionary and its "data" entry is
        // read. Rewards are shown only when that entry has a "rewards" key.
        Dictionary<string, object> dicPayData = DataSingleton<UserPayActivityMgr>.instance.curFirstPayData as Dictionary<string, object>;
        Dictionary<string, object> dataDic = dicPayData["data"] as Dictionary<string, object>;
        if(dataDic.ContainsKey("rewards"))
        {
            Dictionary<string, object> outputDict = dataDic["rewards"] as Dictionary<string, object>;
            DataSingleton<UserMgr>.instance.UpdateAndShowRewards(outputDict);
        }

		context.State = DataSingleton<UserPayActivityMgr>.instance.firstPayState;
        //奖励
        string[] itemStrings = DataSingleton<FirstPayMgr>.instance._GetValueByPropertyName("1", "rewards").Split(';');
        List<BaseItemContext> list = new List<BaseItemContext>();
        for (int i = 0; i < itemStrings.Length; i++)
		{
			string[] temp = itemStrings[i].Split('&');
			BaseItemContext addItemContext = new BaseItemContext();
			addItemContext.CID = temp[0];
			addItemContext.Amount = temp[1];
			// Pressing an item shows its tip, and releasing it hides the tip.
			addItemContext.press = new BaseItemContext.OnPress(OnPressItem);
			addItemContext.pressUp = OnPressUpItem;
			list.Add(addItemContext);
		}
		Tools.CopyContextList(list, context.Rewards);
	}

    public override void OnPreBringIn()
	{
		// Refreshing here keeps the state and rewards current every time the page opens, not only
		// when the broadcast arrives.
		GetFirstPayData();
	}

    public void OnPressItem(BaseItemContext bic)
    {
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(true, bic.CID + string.Empty, PressDirection.Top, PressShowType.Custom, string.Empty);
    }

    public void OnPressUpItem()
    {
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(false, string.Empty, PressDirection.Top, PressShowType.Custom, string.Empty);
    }
}
