/*
 * Holds the bindable state of one fight skill button, plus the three plain fields that a click
 * needs. Each display value is an EZData Property, exposed both as the object for binding and as a
 * typed get/set shortcut. The context computes nothing itself and only stores what it is given. A
 * click passes ai, skillIndex and skillData, as they stand at that moment, to
 * Tools.OnClickSkillbtn.
 */
using UnityEngine;
using EZData;

/// <summary>
/// Binds one skill button of UI_Fight: the skill's icon (DisableIcon while it cannot be used), the
/// hero's head, the cooldown left and its progress, the awaken/change-model charge progress and
/// its ready effect. UI_Fight fills it every frame; a click uses the skill.
/// </summary>
public class SkillBtnContext : Context
{
	/// <summary>
	/// These three are ordinary public fields, not Properties, so changing them updates no binding.
	/// Only OnClickSkill reads them, and they hold 0 and null until set.
	/// </summary>
	public int skillIndex;
	public SkillData skillData;
	public AI ai;

	private readonly Property<string> _privateIconNameProperty = new Property<string>();
	private readonly Property<string> _privateDisableIconProperty = new Property<string>();
	private readonly Property<string> _privateHeadIconProperty = new Property<string>();
	private readonly Property<string> _privateCoolLeftTimeProperty = new Property<string>();
	private readonly Property<float> _privateCoolProgressValueProperty = new Property<float>();
	private readonly Property<float> _privateChangeSkillProgressProperty = new Property<float>();
	private readonly Property<float> _privateReChangeSkillProgressProperty = new Property<float>();
	private readonly Property<string> _privateCMReadyEffectProperty = new Property<string>();
	private readonly Property<bool> _privateCanDoSKillProperty = new Property<bool>();
	/// <summary>
	/// CanDoSKill and IsActive are separate flags; nothing in this class ties either of them to the
	/// cooldown or progress values.
	/// </summary>
	private readonly Property<bool> _privateIsActiveProperty = new Property<bool>();

	public Property<string> IconNameProperty { get { return _privateIconNameProperty; } }
	public string IconName { get { return IconNameProperty.GetValue(); } set { IconNameProperty.SetValue(value); } }

	public Property<string> DisableIconProperty { get { return _privateDisableIconProperty; } }
	public string DisableIcon { get { return DisableIconProperty.GetValue(); } set { DisableIconProperty.SetValue(value); } }

	public Property<string> HeadIconProperty { get { return _privateHeadIconProperty; } }
	public string HeadIcon { get { return HeadIconProperty.GetValue(); } set { HeadIconProperty.SetValue(value); } }

	// 冷却剩余秒数，冷却结束为空
	public Property<string> CoolLeftTimeProperty { get { return _privateCoolLeftTimeProperty; } }
	public string CoolLeftTime { get { return CoolLeftTimeProperty.GetValue(); } set { CoolLeftTimeProperty.SetValue(value); } }

	public Property<float> CoolProgressValueProperty { get { return _privateCoolProgressValueProperty; } }
	public float CoolProgressValue { get { return CoolProgressValueProperty.GetValue(); } set { CoolProgressValueProperty.SetValue(value); } }

	public Property<float> ChangeSkillProgressProperty { get { return _privateChangeSkillProgressProperty; } }
	public float ChangeSkillProgress { get { return ChangeSkillProgressProperty.GetValue(); } set { ChangeSkillProgressProperty.SetValue(value); } }

	public Property<float> ReChangeSkillProgressProperty { get { return _privateReChangeSkillProgressProperty; } }
	public float ReChangeSkillProgress { get { return ReChangeSkillProgressProperty.GetValue(); } set { ReChangeSkillProgressProperty.SetValue(value); } }

	public Property<string> CMReadyEffectProperty { get { return _privateCMReadyEffectProperty; } }
	public string CMReadyEffect { get { return CMReadyEffectProperty.GetValue(); } set { CMReadyEffectProperty.SetValue(value); } }

	public Property<bool> CanDoSKillProperty { get { return _privateCanDoSKillProperty; } }
	public bool CanDoSKill { get { return CanDoSKillProperty.GetValue(); } set { CanDoSKillProperty.SetValue(value); } }

	public Property<bool> IsActiveProperty { get { return _privateIsActiveProperty; } }
	public bool IsActive { get { return IsActiveProperty.GetValue(); } set { IsActiveProperty.SetValue(value); } }

	/// <summary>
	/// The button's click: Tools.OnClickSkillbtn checks fight state, skill points and cooldown.
	/// </summary>
	public void OnClickSkill()
	{
		// No checks happen here; if ai or skillData is still null, that null is passed straight
		// through to Tools.OnClickSkillbtn.
		Tools.OnClickSkillbtn(ai, skillIndex, skillData);
	}
}
