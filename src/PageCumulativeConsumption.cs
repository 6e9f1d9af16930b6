/*
 * Shows the cumulative consumption reward activity. CumulativeConsumptionContext holds the
 * bindable description, activity time, diamond total and reward rows, and
 * PageCumulativeConsumption fills it. OnPreBringIn runs LJRewardBind, which sets the three header
 * values from the activity managers and then calls BindData; the "ChangeLJXFReward" event runs
 * BindData only. BindData converts each record of LJXFRewardList into a CumulativeChargeReward
 * with parsed items and state flags. It then hands the list to a coroutine that copies it into the
 * bound RewardList.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using EZData;

/// <summary>
/// Each value lives in a readonly EZData.Property exposed two ways. Bindings use the Property
/// object, and a plain accessor reads and writes through GetValue and SetValue on that same object.
/// </summary>
public class CumulativeConsumptionContext : EZData.Context
{

    private readonly EZData.Property<string> _privateContentProperty = new EZData.Property<string>();

    private readonly EZData.Property<string> _privateActivityTimeProperty = new EZData.Property<string>();

    private readonly EZData.Property<string> _privateLJDiamousProperty = new EZData.Property<string>();

    /// <summary>
    /// Readonly, so the bound collection is the same instance for the context's whole lifetime;
    /// refreshes change its contents rather than replace it.
    /// </summary>
    private readonly EZData.Collection<CumulativeChargeReward> _privateRewardList = new EZData.Collection<CumulativeChargeReward>();

    public EZData.Property<string> ContentProperty
    {
        get
        {
            return this._privateContentProperty;
        }
    }

    public string Content
    {
        get
        {
            return this.ContentProperty.GetValue();
        }
        set
        {
            this.ContentProperty.SetValue(value);
        }
    }

    public EZData.Property<string> ActivityTimeProperty
    {
        get
        {
            return this._privateActivityTimeProperty;
        }
    }

    public string ActivityTime
    {
        get
        {
            return this.ActivityTimeProperty.GetValue();
        }
        set
        {
            this.ActivityTimeProperty.SetValue(value);
        }
    }

    public EZData.Property<string> LJDiamousProperty
    {
        get
        {
            return this._privateLJDiamousProperty;
        }
    }

    public string LJDiamous
    {
        get
        {
            return this.LJDiamousProperty.GetValue();
        }
        set
        {
            this.LJDiamousProperty.SetValue(value);
        }
    }

    public EZData.Collection<CumulativeChargeReward> RewardList
    {
        get
        {
            return this._privateRewardList;
        }
    }
    /// <summary>
    /// Asks ModuleGuide to go to "PageIAP".
    /// </summary>
    public void OnClickRecharge()
    {
        MonoSingleton<ModuleGuide>.instance.GotoPage("PageIAP");
    }
}

public class PageCumulativeConsumption : ChildTweenPage
{
    /// <summary>
    /// Created in OnAwake and bound to itemData before the Messenger listener is added, so no event
    /// can reach BindData without a context.
    /// </summary>
    private CumulativeConsumptionContext cumulativeConsumptionContext;    
    public UIScrollView usv;



    public override void OnAwake()
    {
        base.OnAwake();
        cumulativeConsumptionContext = new CumulativeConsumptionContext();
        itemData.SetContext(cumulativeConsumptionContext);

        Messenger<string>.AddListener("ChangeLJXFReward", ChangeLJXFReward);
    }
    void OnDestroy()
    {
       Messenger<string>.RemoveListener("ChangeLJXFReward", ChangeLJXFReward);
    }
    /// <summary>
    /// Rebuilds the rows only. The argument is not used, and the header keeps its last values.
    /// </summary>
    void ChangeLJXFReward(string Ids)
    {
        BindData();
    }
    public override void OnPreBringIn()
    {
        base.OnPreBringIn();
        LJRewardBind();

    }

    void LJRewardBind()
    {        
        // The description comes from the activity record looked up by the type
        // "type_activity_ljxf", not by an activity id.
        string content = DataSingleton<UserPayActivityMgr>.instance.GetDataByAcitivityType("type_activity_ljxf").descrip;
        cumulativeConsumptionContext.Content = content;
        cumulativeConsumptionContext.ActivityTime = DataSingleton<ActivityRewardMgr>.instance.LJXFActivityTime;
        cumulativeConsumptionContext.LJDiamous = DataSingleton<ActivityRewardMgr>.instance.LjXFDiamonds;
        BindData();
    }

    void BindData()
    {
        List<CumulativeChargeReward> rewardlist = new List<CumulativeChargeReward>();
        List<object> datalist = Tools.GetOrderListByState(DataSingleton<ActivityRewardMgr>.instance.LJXFRewardList);      
        for (int i = 0; i < datalist.Count; i++)
        {
            Dictionary<string, object> data = datalist[i] as Dictionary<string, object>;
           CumulativeChargeReward reward = new CumulativeChargeReward();
            // Rows here carry no activityId and no step sprite names; only the id, amount and
            // label, items and state flags are filled.
            reward.RewardId = data["id"].ToString();
            // RMBNumber is the value stored under the number key for this reward id; the label
            // appends the localized money_type text to it.
            reward.RMBNumber = DataSingleton<ActivityRewardMgr>.instance._GetValueByPropertyName(data["id"].ToString(), ActivityRewardKey.number.ToString());
            reward.RMBNumberLable = reward.RMBNumber + DataSingleton<LocalizationMgr>.instance.GetValue("money_type");
            string rewards = DataSingleton<ActivityRewardMgr>.instance._GetValueByPropertyName(data["id"].ToString(), ActivityRewardKey.rewards.ToString());      
            //解析 获取集合
            for (int j = 0; j < rewards.Split(';').Length; j++)
            {
                BaseItemContext item = new BaseItemContext();              
                string cid = rewards.Split(';')[j].Split('&')[0];
                item.CID = cid;
                // Each ';' entry must be "cid&amount". Without '&' this index throws, and any
                // parts after a second '&' are ignored.
                item.Amount = rewards.Split(';')[j].Split('&')[1];
                item.press = OnPressItem;
                item.pressUp = OnPressUpItem;
                reward.RewardList.Add(item);
            }
            // A state outside "0" to "3" leaves all four flags unset for that row. No int parse
            // happens here, so a non-numeric state does not throw.
            switch (data["state"].ToString())
            {
                case "0":
                    reward.CanGetReward = true;
                    reward.NoGetReward = false;
                    reward.GotReward = false;
                    reward.ExpiredReward = false;
                    break;
                case "1":
                    reward.CanGetReward = false;
                    reward.NoGetReward = false;
                    reward.GotReward = true;
                    reward.ExpiredReward = false;
                    break;
                case "2":
                    reward.CanGetReward = false;
                    reward.NoGetReward = true;
                    reward.GotReward = false;
                    reward.ExpiredReward = false;
                    break;
                case "3":
                    reward.CanGetReward = false;
                    reward.NoGetReward = false;
                    reward.GotReward = false;
                    reward.ExpiredReward = true;
                    break;
            }
            rewardlist.Add(reward);
        }
        // Nothing is removed from the bound RewardList first; reconciling its existing rows with
        // the new ones is left to Tools.DelayCopyContextList.
        StartCoroutine(Tools.DelayCopyContextList(rewardlist, cumulativeConsumptionContext.RewardList, 0));
        if (usv)
        {
            usv.ResetPosition();
        }     
    }

    void OnPressItem(BaseItemContext bic)
    {
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(true, bic.CID + string.Empty, PressDirection.Top, PressShowType.Custom);
    }

    void OnPressUpItem()
    {
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(false, string.Empty, PressDirection.Top, PressShowType.Custom);
    }


    void Start()
    {

    }
    void Update()
    {

    }


}
