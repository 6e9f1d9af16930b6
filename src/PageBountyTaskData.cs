/*
 * Defines the bindable data behind a bounty-task screen: one task, the hero slots assigned to it,
 * and the condition or reward lines listed under it. BountyTaskItem owns collections of
 * BountyTaskHeroItem and BountyTaskCondition. Each class's Copy copies its own values, passes
 * nested collections to Tools.CopyContextList and then calls base.Copy. A hero slot carries its id
 * in a plain field, and only slots whose inherited IsShow is true take part: clicking one
 * broadcasts its id, and starting the task sends only their ids. The task's buttons send requests
 * "4004", "4005" (through two nested callbacks), "4003", or hand the item to the daily task page.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// One hero slot of a bounty task. Its bindable values are visuals only; the id used in messages
/// and requests is the plain field below.
/// </summary>
public class BountyTaskHeroItem : BaseUnitContext, IHeroSetSkin
{
    /// <summary>
    /// This is a plain field, not a bound property, so changing it updates no view. It is the value
    /// OnClick broadcasts and the value BountyTaskItem.OnClickGo joins into "heros".
    /// </summary>
    public string id;
    private readonly EZData.Property<string> _privateIconProperty = new EZData.Property<string>();
    public string Icon
    {
        get
        {
            return this.IconProperty.GetValue();
        }

        set
        {
            this.IconProperty.SetValue(value);
        }
    }
    public EZData.Property<string> IconProperty
    {
        get
        {
            return this._privateIconProperty;
        }
    }

    /// <summary>
    /// Copies id and the three visuals, then calls base.Copy. A source of another type throws
    /// InvalidCastException at the cast.
    /// </summary>
    public override void Copy(BaseUnitContext source)
    {
        BountyTaskHeroItem item = (BountyTaskHeroItem)source;
        id = item.id;
        Icon = item.Icon;
        StepBg = item.StepBg;
        StepBorder = item.StepBorder;
        base.Copy(source);
    }

    /// <summary>
    /// Broadcasts "OnClickBottom" with id only while the inherited IsShow is true; a click on a
    /// hidden slot does nothing.
    /// </summary>
    public void OnClick()
    {
        if (IsShow)
        {
            Messenger<string>.Broadcast("OnClickBottom", id);
      }
    }

    private readonly EZData.Property<string> _privateStepBorderProperty = new EZData.Property<string>();
    public string StepBorder
    {
        get
        {
            return this.StepBorderProperty.GetValue();
        }

        set
        {
            this.StepBorderProperty.SetValue(value);
        }
    }
    public EZData.Property<string> StepBorderProperty
    {
        get
        {
            return this._privateStepBorderProperty;
        }
    }

    private readonly EZData.Property<string> _privateStepBgProperty = new EZData.Property<string>();
    public string StepBg
    {
        get
        {
            return this.StepBgProperty.GetValue();
        }

        set
        {
            this.StepBgProperty.SetValue(value);
        }
    }
    public EZData.Property<string> StepBgProperty
    {
        get
        {
            return this._privateStepBgProperty;
        }
    }

    /// <summary>
    /// Looks up skin data for the given id and flags and overwrites Icon, StepBg and StepBorder
    /// from it. The parameter id hides the field id, so this slot's own id is left unchanged and
    /// OnClickGo still sends it.
    /// </summary>
    public void SetSkinIcon(string id, bool isHid, bool isPvp = false)
    {
        SkinHeroData skin = DataSingleton<HeroSkinMgr>.instance.GetHeroSkinData(id, isHid, isPvp);

        Icon = skin.icon;
        StepBg = skin.stepBg;
        StepBorder = skin.stepBorder;
    }
}
/// <summary>
/// One text line under a bounty task; BountyTaskItem uses this type for both its condition list and
/// its reward list. It derives from BaseItemContext, but its Copy casts the BaseUnitContext it
/// receives, so only another BountyTaskCondition may be passed in.
/// </summary>
public class BountyTaskCondition : BaseItemContext
{

    private readonly EZData.Property<string> _privateConditionProperty = new EZData.Property<string>();
    public string Condition
    {
        get
        {
            return this.ConditionProperty.GetValue();
        }

        set
        {
            this.ConditionProperty.SetValue(value);
        }
    }
    public EZData.Property<string> ConditionProperty
    {
        get
        {
            return this._privateConditionProperty;
        }
    }

    public override void Copy(BaseUnitContext source)
    {
        BountyTaskCondition item = (BountyTaskCondition)source;
        Condition = item.Condition;
        base.Copy(source);
    }

}
public class BountyTaskItem : BaseUnitContext
{

    private readonly EZData.Property<bool> _privateHaveHeroProperty = new EZData.Property<bool>();
    public bool HaveHero
    {
        get
        {
            return this.HaveHeroProperty.GetValue();
        }

        set
        {
            this.HaveHeroProperty.SetValue(value);
        }
    }
    public EZData.Property<bool> HaveHeroProperty
    {
        get
        {
            return this._privateHaveHeroProperty;
        }
    }

    private readonly EZData.Property<string> _privateNameProperty = new EZData.Property<string>();
    public string Name
    {
        get
        {
            return this.NameProperty.GetValue();
        }

        set
        {
            this.NameProperty.SetValue(value);
        }
    }
    public EZData.Property<string> NameProperty
    {
        get
        {
            return this._privateNameProperty;
        }
    }

    private readonly EZData.Property<string> _privateLockTipsProperty = new EZData.Property<string>();
    public string LockTips
    {
        get
        {
            return this.LockTipsProperty.GetValue();
        }

        set
        {
            this.LockTipsProperty.SetValue(value);
        }
    }
    public EZData.Property<string> LockTipsProperty
    {
        get
        {
            return this._privateLockTipsProperty;
        }
    }

    private readonly EZData.Property<string> _privateTaskTypeProperty = new EZData.Property<string>();
    public string TaskType
    {
        get
        {
            return this.TaskTypeProperty.GetValue();
        }

        set
        {
            this.TaskTypeProperty.SetValue(value);
        }
    }
    public EZData.Property<string> TaskTypeProperty
    {
        get
        {
            return this._privateTaskTypeProperty;
        }
    }

    private readonly EZData.Property<bool> _privateIsOpenProperty = new EZData.Property<bool>();
    public bool IsOpen
    {
        get
        {
            return this.IsOpenProperty.GetValue();
        }

        set
        {
            this.IsOpenProperty.SetValue(value);
        }
    }
    public EZData.Property<bool> IsOpenProperty
    {
        get
        {
            return this._privateIsOpenProperty;
        }
    }

    private readonly EZData.Property<int> _privateStateProperty = new EZData.Property<int>();
    public int State
    {
        get
        {
            return this.StateProperty.GetValue();
        }

        set
        {
            this.StateProperty.SetValue(value);
        }
    }
    public EZData.Property<int> StateProperty
    {
        get
        {
            return this._privateStateProperty;
        }
    }

    private readonly EZData.Property<string> _privateRemainTimeProperty = new EZData.Property<string>();
    public string RemainTime
    {
        get
        {
            return this.RemainTimeProperty.GetValue();
        }

        set
        {
            this.RemainTimeProperty.SetValue(value);
        }
    }
    public EZData.Property<string> RemainTimeProperty
    {
        get
        {
            return this._privateRemainTimeProperty;
        }
    }

    private readonly EZData.Property<string> _privateCostAmountProperty = new EZData.Property<string>();
    public string CostAmount
    {
        get
        {
            return this.CostAmountProperty.GetValue();
        }

        set
        {
            this.CostAmountProperty.SetValue(value);
        }
    }
    public EZData.Property<string> CostAmountProperty
    {
        get
        {
            return this._privateCostAmountProperty;
        }
    }

    private readonly EZData.Property<string> _privateCostTimeProperty = new EZData.Property<string>();
    public string CostTime
    {
        get
        {
            return this.CostTimeProperty.GetValue();
        }

        set
        {
            this.CostTimeProperty.SetValue(value);
        }
    }
    public EZData.Property<string> CostTimeProperty
    {
        get
        {
            return this._privateCostTimeProperty;
        }
    }

    private readonly EZData.Property<string> _privateRequireProperty = new EZData.Property<string>();
    public string Require
    {
        get
        {
            return this.RequireProperty.GetValue();
        }

        set
        {
            this.RequireProperty.SetValue(value);
        }
    }
    public EZData.Property<string> RequireProperty
    {
        get
        {
            return this._privateRequireProperty;
        }
    }

    private readonly EZData.Property<string> _privateDescriptProperty = new EZData.Property<string>();
    public string Descript
    {
        get
        {
            return this.DescriptProperty.GetValue();
        }

        set
        {
            this.DescriptProperty.SetValue(value);
        }
    }
    public EZData.Property<string> DescriptProperty
    {
        get
        {
            return this._privateDescriptProperty;
        }
    }

    /// <summary>
    /// HeroBgs is kept beside Heros, but within this class only Copy touches it.
    /// </summary>
    private readonly EZData.Collection<BaseUnitContext> _privateHeroBgs = new EZData.Collection<BaseUnitContext>(false);
    public EZData.Collection<BaseUnitContext> HeroBgs
    {
        get
        {
            return this._privateHeroBgs;
        }
    }

    private readonly EZData.Collection<BountyTaskHeroItem> _privateHeros = new EZData.Collection<BountyTaskHeroItem>(false);
    public EZData.Collection<BountyTaskHeroItem> Heros
    {
        get
        {
            return this._privateHeros;
        }
    }

    /// <summary>
    /// These plain fields are invisible to bindings. id is what each request from this item sends
    /// as "taskId", and Copy is the only code here that reads or writes hours, heroLimit, cid,
    /// receiveTime and starLimit.
    /// </summary>
    public int hours;
    public int heroLimit;
    public string id;
    private readonly EZData.Collection<BountyTaskCondition> _privateBountyConditions = new EZData.Collection<BountyTaskCondition>(false);
    public EZData.Collection<BountyTaskCondition> BountyConditions
    {
        get
        {
            return this._privateBountyConditions;
        }
    }

    public string cid;
    public long receiveTime;
    private readonly EZData.Collection<BountyTaskCondition> _privateBountyTaskRewards = new EZData.Collection<BountyTaskCondition>(false);
    public EZData.Collection<BountyTaskCondition> BountyTaskRewards
    {
        get
        {
            return this._privateBountyTaskRewards;
        }
    }

    public int starLimit;

    /// <summary>
    /// Copies the plain fields first, then the bindable values through their setters, then the four
    /// collections via Tools.CopyContextList with the source's collection first, and only then
    /// calls base.Copy. A source that is not a BountyTaskItem throws InvalidCastException at the
    /// cast.
    /// </summary>
    public override void Copy(BaseUnitContext source)
    {
        BountyTaskItem item = (BountyTaskItem)source;
        hours = item.hours;
        heroLimit = item.heroLimit;
        id = item.id;
        cid = item.cid;
        receiveTime = item.receiveTime;
        starLimit = item.starLimit;
        HaveHero = item.HaveHero;
        Name = item.Name;
        LockTips = item.LockTips;
        TaskType = item.TaskType;
        IsOpen = item.IsOpen;
        State = item.State;
        RemainTime = item.RemainTime;
        CostAmount = item.CostAmount;
        CostTime = item.CostTime;
        Require = item.Require;
        Descript = item.Descript;
        Tools.CopyContextList(item.HeroBgs, HeroBgs);
        Tools.CopyContextList(item.Heros, Heros);
        Tools.CopyContextList(item.BountyConditions, BountyConditions);
        Tools.CopyContextList(item.BountyTaskRewards, BountyTaskRewards);
        base.Copy(source);
    }

    //立即领取
    public void OnClickGet()
    {
        // Sends "4004" with taskId set to id and nothing else; no check on State or RemainTime is
        // made before the request.
        Dictionary<string, System.Object> dic = new Dictionary<string, System.Object>();
        dic.Add("taskId", id);
        MonoSingleton<HttpRequestControl>.instance.SendRequest("4004", dic, true);
    }

    //钻石领取
    public void OnClickCostGet()
    {
        // Nothing is sent directly. The message page receives the localized prompt, the confirm
        // and cancel labels, and CostAmount as a string. Its confirm callback opens the diamond
        // cost limit step, and only that step's callback sends the request.
        MonoSingleton<CommonPageMgr>.instance.BringMsgPageWithCost(string.Empty, DataSingleton<LocalizationMgr>.instance.GetValue("是否花费钻石立即完成任务？"), new Action(() =>
        {
            // int.Parse runs only when the confirm callback runs, so CostAmount must hold a plain
            // integer string such as "50" by then; otherwise the exception is thrown inside the
            // callback. The innermost callback sends "4005" with taskId.
            MonoSingleton<CommonPageMgr>.instance.BringCostLimit(CommonPageMgr.CostLimitType.diamLimit, int.Parse(CostAmount), new Action(() =>
            {
                Dictionary<string, System.Object> dic = new Dictionary<string, System.Object>();
                dic.Add("taskId", id);
                MonoSingleton<HttpRequestControl>.instance.SendRequest("4005", dic, true);
            }), string.Empty);

        }), DataSingleton<LocalizationMgr>.instance.GetValue("确定"), null, DataSingleton<LocalizationMgr>.instance.GetValue("取消"), false, "2", CostAmount);

    }
    //查看详情
    public void OnClickLookTask()
    {
        // Passes this item object itself to the daily task page's OnClickLookTask, so the detail
        // view reads this object's values rather than a copy made here.
        MonoSingleton<MainPageMgr>.instance.Context.pageDailyTask.OnClickLookTask(this);
    }

    //开始任务

    public void OnClickGo()
    {
        // taskId is added before the hero check below, and the dictionary is simply discarded if
        // that check returns early.
        Dictionary<string, System.Object> dic = new Dictionary<string, System.Object>();
        dic.Add("taskId", id);
        //拼接英雄ID
        string heroStr = string.Empty;
        // Walks Heros in order and appends id plus a comma for each slot whose IsShow is true.
        // With slots 11, 12 and 13, where 12 is hidden, the string becomes "11,13,".
        for (int i = 0; i < Heros.Count; i++)
        {
            if (!Heros.GetItem(i).IsShow)
            {
                continue;
            }
            heroStr += Heros.GetItem(i).id + ",";
        }

        // If no slot is shown, the string stays empty: a localized tip is displayed and no request
        // is sent.
        if(string.IsNullOrEmpty(heroStr))
        {
            MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("上阵英雄不能为空"));
            return;
        }

        //去掉最后一个逗号
        heroStr = heroStr.Substring(0, heroStr.Length - 1);
        // Every append ends in a comma, so once the check above has passed, the preceding
        // Substring always drops exactly one comma; "11,13," becomes "11,13". That joined list is
        // sent as "heros" with request "4003".
        dic.Add("heros", heroStr);
        MonoSingleton<HttpRequestControl>.instance.SendRequest("4003", dic, true);

    }


}
