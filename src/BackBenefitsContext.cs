/*
 * Holds the bindable state for the returning-players activity view: the activity name and time
 * text, each backed by an EZData property. It also has a recharge click handler that sends the
 * player to the in-app purchase page.
 */
using UnityEngine;

/// <summary>
/// 老服回流活动的context
/// </summary>
public class BackBenefitsContext : EZData.Context
{
    /// <summary>
    /// 活动名字
    /// </summary>
    public EZData.Property<string> ActivityNameProperty = new EZData.Property<string>();
    /// <summary>
    /// Reads and writes go through ActivityNameProperty, which is the object the view binds to.
    /// </summary>
    public string ActivityName
    {
        get { return ActivityNameProperty.GetValue(); }
        set { ActivityNameProperty.SetValue(value); }
    }

    /// <summary>
    /// 活动时间
    /// </summary>
    public EZData.Property<string> ActivityTimeProperty = new EZData.Property<string>();
    public string ActivityTime
    {
        get { return ActivityTimeProperty.GetValue(); }
        set { ActivityTimeProperty.SetValue(value); }
    }

	/// <summary>
	/// 点击充值
	/// </summary>
	public void OnClickRecharge()
	{
		MonoSingleton<ModuleGuide>.instance.GotoPage("PageIAP");
	}
}
