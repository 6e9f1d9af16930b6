/*
 * Holds the bindable display state of one task row in an exchange activity: name, description,
 * state, progress and its text, button text and a reward list. Both click handlers look up config
 * for this task's CID in ExchangeActivityMgr. OnClickGoing opens the configured page, and
 * OnClickGetReward sends a claim request. Copy takes every value, and the rewards, from another
 * task item.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using EZData;

public class CombineExchangeTaskItem : BaseUnitContext
{
    /// <summary>
    /// Each field pairs a Property exposed for binding with an accessor that reads and writes
    /// through it.
    /// </summary>
    Property<string> _privateNameProperty = new Property<string>();
    public Property<string> NameProperty
    {
        get
        {
            return _privateNameProperty;
        }
    }

    public string Name
    {
        get
        {
            return NameProperty.GetValue();
        }
        set
        {
            NameProperty.SetValue(value);
        }
    }
    Property<string> _privateDescribeProperty = new Property<string>();
    public Property<string> DescribeProperty
    {
        get
        {
            return _privateDescribeProperty;
        }
    }

    public string Describe
    {
        get
        {
            return DescribeProperty.GetValue();
        }
        set
        {
            DescribeProperty.SetValue(value);
        }
    }
    Property<int> _privateStateProperty = new Property<int>();
    public Property<int> StateProperty
    {
        get
        {
            return _privateStateProperty;
        }
    }

    public int State
    {
        get
        {
            return StateProperty.GetValue();
        }
        set
        {
            StateProperty.SetValue(value);
        }
    }
    Property<bool> _privateShowProgressProperty = new Property<bool>();
    public Property<bool> ShowProgressProperty
    {
        get
        {
            return _privateShowProgressProperty;
        }
    }

    public bool ShowProgress
    {
        get
        {
            return ShowProgressProperty.GetValue();
        }
        set
        {
            ShowProgressProperty.SetValue(value);
        }
    }
    Property<float> _privateProgressProperty = new Property<float>();
    public Property<float> ProgressProperty
    {
        get
        {
            return _privateProgressProperty;
        }
    }

    public float Progress
    {
        get
        {
            return ProgressProperty.GetValue();
        }
        set
        {
            ProgressProperty.SetValue(value);
        }
    }
    Property<string> _privateProgressDisProperty = new Property<string>();
    public Property<string> ProgressDisProperty
    {
        get
        {
            return _privateProgressDisProperty;
        }
    }

    public string ProgressDis
    {
        get
        {
            return ProgressDisProperty.GetValue();
        }
        set
        {
            ProgressDisProperty.SetValue(value);
        }
    }
    /// <summary>
    /// The reward list has no setter, so its contents are replaced in place rather than by
    /// assigning a new list.
    /// </summary>
    Collection<BaseItemContext> _privateRewards = new Collection<BaseItemContext>(false);
    public Collection<BaseItemContext> Rewards
    {
        get
        {
            return _privateRewards;
        }
    }
    Property<string> _privateButtonTextProperty = new Property<string>();
    public Property<string> ButtonTextProperty
    {
        get
        {
            return _privateButtonTextProperty;
        }
    }

    public string ButtonText
    {
        get
        {
            return ButtonTextProperty.GetValue();
        }
        set
        {
            ButtonTextProperty.SetValue(value);
        }
    }

    public override void Copy(BaseUnitContext source)
    {
        // The cast throws InvalidCastException when source is not a CombineExchangeTaskItem.
        CombineExchangeTaskItem target = ((CombineExchangeTaskItem)(source));
        this.Progress = target.Progress;
        this.ProgressDis = target.ProgressDis;
        this.ShowProgress = target.ShowProgress;
        this.State = target.State;
        this.Describe = target.Describe;
        this.Name = target.Name;
        this.ButtonText = target.ButtonText;
        // Rewards cannot be assigned, so the helper copies target's reward contexts into this
        // item's own collection.
        Tools.CopyContextList(target.Rewards, this.Rewards);
        // The base copy runs after the subclass values are set.
        base.Copy(source);
    }

    //  前往
    public void OnClickGoing()
    {
        // The pageJump column for this CID names the page that ModuleGuide opens.
        MonoSingleton<ModuleGuide>.instance.GotoPage(DataSingleton<ExchangeActivityMgr>.instance._GetValueByPropertyName(this.CID, ExchangeActivityKey.pageJump));
    }

    //  领取
    public void OnClickGetReward()
    {
        Dictionary<string, object> dic = new Dictionary<string, object>();
        // Both request fields come from this task's config row, its numId and conditionType
        // columns, not from state held in the item.
        dic.Add("numId", DataSingleton<ExchangeActivityMgr>.instance._GetValueByPropertyName(this.CID, ExchangeActivityKey.numId));
        dic.Add("type", DataSingleton<ExchangeActivityMgr>.instance._GetValueByPropertyName(this.CID, ExchangeActivityKey.conditionType));
        // The claim goes out under request code "7331".
        MonoSingleton<HttpRequestControl>.instance.SendRequest("7331", dic, true);
    }
}
