/*
 * Holds the bindable state of the star-up result page: two hero heads, the attribute rows, and
 * string or flag values for the effects and the unlocked skill. Each value is stored in an EZData
 * Property with a plain getter and setter over it. PageStarUpSuccess writes these values, and the
 * view reads them through the exposed Property objects.
 */
using UnityEngine;
using EZData;

public class PageStarUpSuccessContext : Context
{
	private readonly Collection<StarUpAttrPair> _privateAttriCollection = new Collection<StarUpAttrPair>(false);

	public PageStarUpSuccessContext()
	{
		// The heads are created once and have private setters, so bindings keep the same head
		// objects and the page only updates their fields.
		oldHeroHead = new StarUpHead();
		newHeroHead = new StarUpHead();
	}

	public StarUpHead oldHeroHead {get; private set;}

	public StarUpHead newHeroHead {get; private set;}

	public Collection<StarUpAttrPair> AttriCollection
	{
		get
		{
			return _privateAttriCollection;
		}
	}

	private readonly Property<string> _privateExplosionEffectProperty = new Property<string>();

	public Property<string> ExplosionEffectProperty
	{
		get
		{
			return _privateExplosionEffectProperty;
		}
	}

	/// <summary>
	/// PlayEffect sets this to "1" and later back to empty, and bring-out clears it; FlashEffect is
	/// handled the same way.
	/// </summary>
	public string ExplosionEffect
	{
		get
		{
			return ExplosionEffectProperty.GetValue();
		}
		set
		{
			ExplosionEffectProperty.SetValue(value);
		}
	}

	private readonly Property<string> _privateFlashEffectProperty = new Property<string>();

	public Property<string> FlashEffectProperty
	{
		get
		{
			return _privateFlashEffectProperty;
		}
	}

	public string FlashEffect
	{
		get
		{
			return FlashEffectProperty.GetValue();
		}
		set
		{
			FlashEffectProperty.SetValue(value);
		}
	}

	private readonly Property<bool> _privateShowCenterIconProperty = new Property<bool>();

	public Property<bool> ShowCenterIconProperty
	{
		get
		{
			return _privateShowCenterIconProperty;
		}
	}

	/// <summary>
	/// True only while PlayEffect is in its explosion phase.
	/// </summary>
	public bool ShowCenterIcon
	{
		get
		{
			return ShowCenterIconProperty.GetValue();
		}
		set
		{
			ShowCenterIconProperty.SetValue(value);
		}
	}

	private readonly Property<string> _privateSkllNameProperty = new Property<string>();

	public Property<string> SkllNameProperty
	{
		get
		{
			return _privateSkllNameProperty;
		}
	}

	/// <summary>
	/// Filled by the star-up page's Init from the skill opened at the new star level.
	/// </summary>
	public string SkllName
	{
		get
		{
			return SkllNameProperty.GetValue();
		}
		set
		{
			SkllNameProperty.SetValue(value);
		}
	}

	private readonly Property<string> _privateSkillIconProperty = new Property<string>();

	public Property<string> SkillIconProperty
	{
		get
		{
			return _privateSkillIconProperty;
		}
	}

	public string SkillIcon
	{
		get
		{
			return SkillIconProperty.GetValue();
		}
		set
		{
			SkillIconProperty.SetValue(value);
		}
	}

	private readonly Property<string> _privateSkillDescriptProperty = new Property<string>();

	public Property<string> SkillDescriptProperty
	{
		get
		{
			return _privateSkillDescriptProperty;
		}
	}

	public string SkillDescript
	{
		get
		{
			return SkillDescriptProperty.GetValue();
		}
		set
		{
			SkillDescriptProperty.SetValue(value);
		}
	}

   /// <summary>
   /// Forwards to the page, which ignores the click while its effect is still playing.
   /// </summary>
   public void OnClickBack()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageStarUpSuccess.OnClickBack();
    }
}
