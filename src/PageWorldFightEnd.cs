/*
 * Shows the world-fight end page, which plays a flash effect and fills a VIP experience bar.
 * PageWorldFightEndContext holds the bindable values and sends its back click to the page that
 * MainPageMgr registered. On each open, the page sets fixed VIP labels and a zero bar, then a
 * coroutine raises the bar a little each frame until it reaches the reward's share of level-1
 * experience.
 */
using System;
using EZData;
using System.Collections.Generic;
using System.Collections;

public class PageWorldFightEndContext : Context
{
	/// <summary>
	/// Plain field, not a bound property; the page only logs it when closing.
	/// </summary>
	public bool isFirstInLobby;

	private readonly Property<string> _privatevipExpProperty = new Property<string>();
	private readonly Property<string> _privatevipLevel1Property = new Property<string>();
	private readonly Property<string> _privatevipLevel2Property = new Property<string>();
	private readonly Property<string> _privateExpTextProperty = new Property<string>();
	private readonly Property<float> _privateExpBarProperty = new Property<float>();
	private readonly Property<string> _privateFlashEffectProperty = new Property<string>();

	public Property<string> vipExpProperty
	{
		get
		{
			return this._privatevipExpProperty;
		}
	}
	public string vipExp
	{
		get
		{
			return this.vipExpProperty.GetValue();
		}
		set
		{
			this.vipExpProperty.SetValue(value);
		}
	}
	public Property<string> vipLevel1Property
	{
		get
		{
			return this._privatevipLevel1Property;
		}
	}
	public string vipLevel1
	{
		get
		{
			return this.vipLevel1Property.GetValue();
		}
		set
		{
			this.vipLevel1Property.SetValue(value);
		}
	}
	public Property<string> vipLevel2Property
	{
		get
		{
			return this._privatevipLevel2Property;
		}
	}
	public string vipLevel2
	{
		get
		{
			return this.vipLevel2Property.GetValue();
		}
		set
		{
			this.vipLevel2Property.SetValue(value);
		}
	}
	public Property<string> ExpTextProperty
	{
		get
		{
			return this._privateExpTextProperty;
		}
	}
	public string ExpText
	{
		get
		{
			return this.ExpTextProperty.GetValue();
		}
		set
		{
			this.ExpTextProperty.SetValue(value);
		}
	}
	public Property<float> ExpBarProperty
	{
		get
		{
			return this._privateExpBarProperty;
		}
	}
	public float ExpBar
	{
		get
		{
			return this.ExpBarProperty.GetValue();
		}
		set
		{
			this.ExpBarProperty.SetValue(value);
		}
	}
	public Property<string> FlashEffectProperty
	{
		get
		{
			return this._privateFlashEffectProperty;
		}
	}
	public string FlashEffect
	{
		get
		{
			return this.FlashEffectProperty.GetValue();
		}
		set
		{
			this.FlashEffectProperty.SetValue(value);
		}
	}


	/// <summary>
	/// Sends the back click to the registered page, so it closes as its own OnClickBack does.
	/// </summary>
	public void OnClickBack()
	{
		Debuger.Log ("Onclick");
		MonoSingleton<MainPageMgr>.instance.Context.pageWorldFightEnd.OnClickBack ();
	}
}

public class PageWorldFightEnd : TweenPage
{
	private PageWorldFightEndContext context;
	protected override void Awake()
	{
		base.Awake();

		// Registers the page and takes the shared context so both sides see the same bindings.
		MonoSingleton<MainPageMgr>.instance.Context.pageWorldFightEnd = this;
		this.context = MonoSingleton<MainPageMgr>.instance.Context.pageWorldFightEndCtx;
	}

	#region Open/Close

	protected override void OnPreBringIn()
	{
		base.OnPreBringIn();

        PlayEffect(true);
		UpdateVipExp();
	}
		
	protected override void OnPreBringOut()
	{
		base.OnPreBringOut();

		PlayEffect(false);
		Debuger.Log ("context.isFirstInLobby : " + context.isFirstInLobby);
	}

    /// <summary>
    /// "1" shows the flash effect and an empty string hides it; open and close call this.
    /// </summary>
    private void PlayEffect(bool isShow)
    {
        if(isShow)
        {
            context.FlashEffect = "1";
        }else{
            context.FlashEffect = string.Empty;
        }
    }

	/// <summary>
	/// Resets the labels and bar to zero on every open, then starts the animation; this order is
	/// needed because the coroutine starts from ExpBar.
	/// </summary>
	private void UpdateVipExp()
	{
		context.vipExp = DataSingleton<LocalizationMgr>.instance.GetValue("获得vip经验+10");
		context.vipLevel1 = "vip_white";
		context.vipLevel2 = "vip01";
		int currentVip = DataSingleton<VipMgr>.instance.VipLevel ();
		context.ExpText = "0/" + DataSingleton<VipMgr>.instance.GetExpByVipLevel(1);
		context.ExpBar = 0;
        StartCoroutine(DelayShowExpBar());
	}

    /// <summary>
    /// The target experience is the last '&amp;' field of a tutorial reward, divided by level-1
    /// experience. For example 10 of 100 gives 0.1, reached in 20 frames at 0.005 each.
    /// </summary>
    public IEnumerator DelayShowExpBar()
    {
        string rewards = DataSingleton<TeachMgr>.instance._GetValueByPropertyName("guideCastellan_9", TeachKey.rewards);
        string[] rewardStr = rewards.Split('&');
        float targetVipExp = int.Parse(rewardStr[rewardStr.Length-1]);
        float expBarVal = (float)targetVipExp / DataSingleton<VipMgr>.instance.GetExpByVipLevel(1);
        int updateExpVal = 0;
        while(context.ExpBar < expBarVal)
        {
            context.ExpBar += 0.005f;
            updateExpVal += (int)( 0.05f * DataSingleton<VipMgr>.instance.GetExpByVipLevel(1));
            // The text shows the final target during the animation, not a running count.
            context.ExpText = targetVipExp + "/" + DataSingleton<VipMgr>.instance.GetExpByVipLevel(1);
            yield return null;
        }
        context.ExpText = targetVipExp + "/" + DataSingleton<VipMgr>.instance.GetExpByVipLevel(1);
    }

	#endregion

	public override void OnClickBack()
	{
        base.OnClickBack();
		MonoSingleton<MainPageMgr>.instance.BringPageWorldFightEnd (false);
	}
}
