/*
 * Holds one reward entry for a results screen and forwards presses on it to a tip display.
 * GoodName, GoodIcon, GoodNumber and Effect are bindable Property wrappers, while Name and
 * Descript are plain fields; ShowTips reads GoodName and Descript from the pressed entry. The
 * handlers without a suffix go to PageHuntingSuccess and the ones ending in G go to
 * PageGuildTeachReward, each passing this entry with true on press and false on release.
 */
using UnityEngine;
using EZData;

public class HuntingGoodInfor : Context
{
    /// <summary>
    /// Plain fields are not bindable; PageHuntingSuccess fills Name with the same lookup it uses
    /// for GoodName.
    /// </summary>
    public string Name;
    public string Descript;

    private readonly Property<string> _privateGoodNameProperty = new Property<string>();
    private readonly Property<string> _privateGoodIconProperty = new Property<string>();
    private readonly Property<string> _privateGoodNumberProperty = new Property<string>();
    private readonly Property<string> _privateEffectProperty = new Property<string>();

	public HuntingGoodInfor()
	{
		
	}

    public Property<string> GoodNameProperty { get { return _privateGoodNameProperty; } }
    public string GoodName
    {
        get { return GoodNameProperty.GetValue(); }
        set { GoodNameProperty.SetValue(value); }
    }

    public Property<string> GoodIconProperty { get { return _privateGoodIconProperty; } }
    public string GoodIcon
    {
        get { return GoodIconProperty.GetValue(); }
        set { GoodIconProperty.SetValue(value); }
    }

    public Property<string> GoodNumberProperty { get { return _privateGoodNumberProperty; } }
    public string GoodNumber
    {
        get { return GoodNumberProperty.GetValue(); }
        set { GoodNumberProperty.SetValue(value); }
    }

    public Property<string> EffectProperty { get { return _privateEffectProperty; } }
    public string Effect
    {
        get { return EffectProperty.GetValue(); }
        set { EffectProperty.SetValue(value); }
    }

    public void OnPressDown()
    {
        MonoSingleton<PageHuntingSuccess>.instance.ShowTips(this, true);
    }

    public void OnPressUp()
    {
        MonoSingleton<PageHuntingSuccess>.instance.ShowTips(this, false);
    }

    public void OnPressDownG()
    {
        MonoSingleton<PageGuildTeachReward>.instance.ShowTips(this, true);
    }

    public void OnPressUpG()
    {
        MonoSingleton<PageGuildTeachReward>.instance.ShowTips(this, false);
    }
}
