/*
 * Backs the dimension chest activity panel: bound text for the activity time, key count,
 * next-claim countdown and reward title, a button flag, a list of chests and a list of reward
 * items to preview. PageBoxDimension fills these values. The handlers here either send a server
 * request or broadcast "ShowBoxDimensionReward", which that page listens for to fill the preview
 * list and open or close its panel. ChestStateInfor is one chest entry: it pairs a bound state
 * number with the id used in both its claim request and its preview broadcast.
 */
using UnityEngine;

public class BoxDimensionContext : EZData.Context
{
    /// <summary>
    /// One entry per chest, cleared and rebuilt by PageBoxDimension.BindData each time it runs.
    /// </summary>
    private readonly EZData.Collection<ChestStateInfor> _privateChestList = new EZData.Collection<ChestStateInfor>(false);
    public EZData.Collection<ChestStateInfor> ChestList
    {
        get
        {
            return this._privateChestList;
        }
    }

    private readonly EZData.Property<string> _privateAcitivityTimeProperty = new EZData.Property<string>();
    public EZData.Property<string> AcitivityTimeProperty
    {
        get
        {
            return this._privateAcitivityTimeProperty;
        }
    }

    public string AcitivityTime
    {
        get
        {
            return this.AcitivityTimeProperty.GetValue();
        }
        set
        {
            this.AcitivityTimeProperty.SetValue(value);
        }
    }

    /// <summary>
    /// True when the activity's key state string is "0"; while it is true, PageBoxDimension also
    /// stops refreshing the countdown.
    /// </summary>
    private readonly EZData.Property<bool> _privateBtnStateProperty = new EZData.Property<bool>();
    public EZData.Property<bool> BtnStateProperty
    {
        get
        {
            return this._privateBtnStateProperty;
        }
    }

    public bool BtnState
    {
        get
        {
            return this.BtnStateProperty.GetValue();
        }
        set
        {
            this.BtnStateProperty.SetValue(value);
        }
    }

    /// <summary>
    /// Text in the form current/required, for example "3/5" when three keys are held and the
    /// constant boxDimension_keyNumber is 5.
    /// </summary>
    private readonly EZData.Property<string> _privateKeyNumberProperty = new EZData.Property<string>();
    public EZData.Property<string> KeyNumberProperty
    {
        get
        {
            return this._privateKeyNumberProperty;
        }
    }

    public string KeyNumber
    {
        get
        {
            return this.KeyNumberProperty.GetValue();
        }
        set
        {
            this.KeyNumberProperty.SetValue(value);
        }
    }

    private readonly EZData.Property<string> _privateGetRewardTimeProperty = new EZData.Property<string>();
    public EZData.Property<string> GetRewardTimeProperty
    {
        get
        {
            return this._privateGetRewardTimeProperty;
        }
    }

    public string GetRewardTime
    {
        get
        {
            return this.GetRewardTimeProperty.GetValue();
        }
        set
        {
            this.GetRewardTimeProperty.SetValue(value);
        }
    }

    private readonly EZData.Property<string> _privateRewardTitleProperty = new EZData.Property<string>();
    public EZData.Property<string> RewardTitleProperty
    {
        get
        {
            return this._privateRewardTitleProperty;
        }
    }

    public string RewardTitle
    {
        get
        {
            return this.RewardTitleProperty.GetValue();
        }
        set
        {
            this.RewardTitleProperty.SetValue(value);
        }
    }

    /// <summary>
    /// Items for the preview panel, cleared and refilled whenever a non-empty chest id is
    /// broadcast.
    /// </summary>
    private readonly EZData.Collection<BaseItemContext> _privateShowRewardData = new EZData.Collection<BaseItemContext>(false);
    public EZData.Collection<BaseItemContext> ShowRewardData
    {
        get
        {
            return this._privateShowRewardData;
        }
    }

    /// <summary>
    /// Sends request "8918" only when the current key string is non-empty and, parsed as an
    /// integer, at least the boxDimension_keyNumber constant. With 4 keys and a constant of 5, the
    /// localized shortage tip is shown instead and nothing is sent.
    /// </summary>
    public void OpenBoxDimension()
    {
        if (!string.IsNullOrEmpty(DataSingleton<ActivityRewardMgr>.instance.CYHLCurrentKey) && int.Parse(DataSingleton<ActivityRewardMgr>.instance.CYHLCurrentKey) >= (int)DataSingleton<ConstantMgr>.instance.GetValue("boxDimension_keyNumber"))
        {
            MonoSingleton<HttpRequestControl>.instance.SendRequest("8918", null, true);
        }
        else
        {
            MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("您的次元钥匙不足！"));
        }
    }

    /// <summary>
    /// An empty id with false leaves the preview list as it is and only asks the page to close the
    /// panel.
    /// </summary>
    public void OnClickMask()
    {
        Messenger<string, bool>.Broadcast("ShowBoxDimensionReward", string.Empty, false);
    }

    public void RewardOnPressUp()
    {
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(false, string.Empty, PressDirection.Top, PressShowType.Custom, string.Empty);
    }

    /// <summary>
    /// Press and release work as a pair: press-down shows the custom tip with the argument "25"
    /// above the item, and press-up hides it.
    /// </summary>
    public void RewardOnPressDown()
    {
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(true, "25", PressDirection.Top, PressShowType.Custom, string.Empty);
    }
}

public class ChestStateInfor : EZData.Context
{
    /// <summary>
    /// Chest state as a number. BindData counts state 2 toward all-claimed, and overrides every
    /// state to 3 when the key state is "0".
    /// </summary>
    private readonly EZData.Property<int> _privateChestStateProperty = new EZData.Property<int>();
    public EZData.Property<int> ChestStateProperty
    {
        get
        {
            return this._privateChestStateProperty;
        }
    }

    public int ChestState
    {
        get
        {
            return this.ChestStateProperty.GetValue();
        }
        set
        {
            this.ChestStateProperty.SetValue(value);
        }
    }

    /// <summary>
    /// Reward id from the activity list; it stays empty until BindData assigns it.
    /// </summary>
    public string ChestId = string.Empty;

    /// <summary>
    /// Sends request "8919" with this chest's id under the key "rewardId".
    /// </summary>
    public void OnClickGetReward()
    {
        System.Collections.Generic.Dictionary<string, object> data = new System.Collections.Generic.Dictionary<string, object>();
        data.Add("rewardId", ChestId);
        MonoSingleton<HttpRequestControl>.instance.SendRequest("8919", data, true);
    }

    /// <summary>
    /// Asks the page to fill the preview with this chest's rewards and open the panel.
    /// </summary>
    public void OpenShowReward()
    {
        Messenger<string, bool>.Broadcast("ShowBoxDimensionReward", ChestId, true);
    }
}
