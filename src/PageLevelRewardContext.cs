/*
 * Defines the bindable data for the level reward panel. PageLevelRewardContext holds the row list,
 * the countdown text and the flag that shows it. LevelRewardItem is one level row with a numeric
 * State, a formatted Level label and its reward items. Rows are filled through Copy, and a row's
 * OnClickGetReward sends request 8003 for its own level.
 */
using System.Collections.Generic;
using UnityEngine;
using EZData;

public class PageLevelRewardContext : Context {
	private readonly Collection<LevelRewardItem> _privateItems = new Collection<LevelRewardItem>(false);
	private readonly Property<string> _privateRemainTimeProperty = new Property<string>();
	private readonly Property<bool> _privateIsShowTimeProperty = new Property<bool>();
	public Collection<LevelRewardItem> Items
	{
		get
		{
			return _privateItems;
		}
	}

	public Property<string> RemainTimeProperty
	{
		get
		{
			return _privateRemainTimeProperty;
		}
	}

	public string RemainTime
	{
		get
		{
			return RemainTimeProperty.GetValue();
		}

		set
		{
			RemainTimeProperty.SetValue(value);
		}
	}

	public Property<bool> IsShowTimeProperty
	{
		get
		{
			return _privateIsShowTimeProperty;
		}
	}

	public bool IsShowTime
	{
		get
		{
			return IsShowTimeProperty.GetValue();
		}

		set
		{
			IsShowTimeProperty.SetValue(value);
		}
	}
}

public class LevelRewardItem : BaseUnitContext
{
    /// <summary>
    /// State takes the values set by PageLevelReward.RefreshData (1, 2 or 3), which also decide the
    /// sort order.
    /// </summary>
    private readonly Property<int> _privateStateProperty = new Property<int>();
    private readonly Property<string> _privateLevelProperty = new Property<string>();
    private readonly Collection<BaseItemContext> _privateRewards = new Collection<BaseItemContext>(false);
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
    public Property<string> LevelProperty
    {
        get
        {
            return _privateLevelProperty;
        }
    }

    public string Level
    {
        get
        {
            return LevelProperty.GetValue();
        }

        set
        {
            LevelProperty.SetValue(value);
        }
    }

    public Collection<BaseItemContext> Rewards
    {
        get
        {
            return _privateRewards;
        }
    }

    public override void Copy(BaseUnitContext source)
    {
        // Unlike LeaderBoardItemContext.Copy, this copies the base state first, then State, Level
        // and the reward list. The cast throws if source is another type.
        base.Copy(source);
        LevelRewardItem lrc = (LevelRewardItem)source;
        this.State = lrc.State;
        this.Level = lrc.Level;
        Tools.CopyContextList(lrc.Rewards, this.Rewards);
    }

    public virtual void OnClickGetReward()
    {
        Dictionary<string, object> ct8003Data = new Dictionary<string, object>();
        ct8003Data.Add("isGet", 1);
        // The level sent is CID, which RefreshData sets to the raw level string, not to the
        // formatted Level label.
        ct8003Data.Add("lv", CID);
        MonoSingleton<HttpRequestControl>.instance.SendRequest("8003", ct8003Data);
    }
}
