/*
 * Bindable entry for one chest stage, built by PageGuildPray.BindQFRewards and copied into the
 * shared RewardList. RewardEffect doubles as the claimable flag. When it is non-empty, presses
 * send claim request 7200 with the stage. When it is empty, pressing only shows or hides that
 * stage's reward tips.
 */
using System.Collections.Generic;
using UnityEngine;
using EZData;

public class PrayPRewardInfor : BaseItemContext
{

	private readonly Property<string> _privateChestIconProperty = new Property<string>();
	/// <summary>
	/// Stage number 1 to 4 as text, kept as a plain field. It is parsed back with int.Parse for
	/// ShowRewardTips and sent as the claim's stage.
	/// </summary>
	public string Stage = string.Empty;
	public Property<string> ChestIconProperty
	{
		get {
			return _privateChestIconProperty;
		}
	}
	public string ChestIcon
	{
		get{
			return ChestIconProperty.GetValue();
		}
		set{
			ChestIconProperty.SetValue(value);
		}
	}	
	
	

	private readonly Property<string> _privateRewardEffectProperty = new Property<string>();
	
	public Property<string> RewardEffectProperty
	{
		get {
			return _privateRewardEffectProperty;
		}
	}
	public string RewardEffect
	{
		get{
			return RewardEffectProperty.GetValue();
		}
		set{
			RewardEffectProperty.SetValue(value);
		}
	}	
	
	

	private readonly Property<string> _privateppNumberProperty = new Property<string>();
	
	public Property<string> ppNumberProperty
	{
		get {
			return _privateppNumberProperty;
		}
	}
	public string ppNumber
	{
		get{
			return ppNumberProperty.GetValue();
		}
		set{
			ppNumberProperty.SetValue(value);
		}
	}	
	
	

	private readonly Property<bool> _privateIsGotRewardProperty = new Property<bool>();
	
	public Property<bool> IsGotRewardProperty
	{
		get {
			return _privateIsGotRewardProperty;
		}
	}
	public bool IsGotReward
	{
		get{
			return IsGotRewardProperty.GetValue();
		}
		set{
			IsGotRewardProperty.SetValue(value);
		}
	}
    /// <summary>
    /// Copies this type's fields and then the base fields. The source must be a PrayPRewardInfor,
    /// because the as-cast gives null otherwise and the first read throws.
    /// </summary>
    public override void Copy(BaseUnitContext source)
    {
        PrayPRewardInfor pInfor=source as PrayPRewardInfor;
        this.ChestIcon = pInfor.ChestIcon;
        this.RewardEffect = pInfor.RewardEffect;
        this.ppNumber = pInfor.ppNumber;
        this.IsGotReward = pInfor.IsGotReward;
        this.Stage = pInfor.Stage;
        base.Copy(source);
    }
    /// <summary>
    /// Sends the claim only for a claimable stage; on a chest with an empty RewardEffect it does
    /// nothing.
    /// </summary>
    public void GetRewards()
    {
        if (!string.IsNullOrEmpty(RewardEffect))
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();
            dict.Add("stage", Stage);
            MonoSingleton<HttpRequestControl>.instance.SendRequest("7200", dict, true);
        }
    }
    /// <summary>
    /// On release, a claimable chest sends its claim, while any other chest hides the tips shown by
    /// RewardOnPressDown.
    /// </summary>
    public void RewardOnPressUp()
    {
        if (string.IsNullOrEmpty(RewardEffect))
        {
            MonoSingleton<MainPageMgr>.instance.Context.pageGuildPray.ShowRewardTips(int.Parse(Stage), false);
        }
        else
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();
            dict.Add("stage", Stage);
            MonoSingleton<HttpRequestControl>.instance.SendRequest("7200", dict, true);
        }
    }
    /// <summary>
    /// Only chests that are not claimable show tips while held; claimable ones act on release
    /// instead.
    /// </summary>
    public void RewardOnPressDown()
    {   
        if (string.IsNullOrEmpty(RewardEffect))
        {
            MonoSingleton<MainPageMgr>.instance.Context.pageGuildPray.ShowRewardTips(int.Parse(Stage), true);
        }
    }
}
