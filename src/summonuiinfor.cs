/*
 * Bindable data for one summon skill button, exposing its icon, visibility and effect as EZData
 * properties, with a click handler that asks UI_Fight to release the skill.
 */
using EZData;
using UnityEngine;

public class SummonUIInfor : Context
{
    /// <summary>
    /// Each value lives in a Property so that bound views see changes made through SetValue. The
    /// plain properties below only wrap GetValue and SetValue.
    /// </summary>
    private readonly Property<string> _privateSkillIconProperty = new Property<string>();
    private readonly Property<bool> _privateIsShowProperty = new Property<bool>();
    private readonly Property<string> _privateShowEffectProperty = new Property<string>();

    /// <summary>
    /// SkillIndex and IsPlayer are passed straight to NReleaseSummonSkill, and HeroCareer builds
    /// the icon name after a release.
    /// </summary>
    public int SkillIndex;
    public bool IsPlayer;
    public int HeroCareer;

    public Property<string> SkillIconProperty
    {
        get { return _privateSkillIconProperty; }
    }

    public string SkillIcon
    {
        get { return SkillIconProperty.GetValue(); }
        set { SkillIconProperty.SetValue(value); }
    }


    #region
	public Property<bool> IsShowProperty
	{
		get { return _privateIsShowProperty; }
	}

	public bool IsShow
	{
		get { return IsShowProperty.GetValue(); }
		set { IsShowProperty.SetValue(value); }
	}
	#endregion

    #region
	public Property<string> ShowEffectProperty
	{
		get { return _privateShowEffectProperty; }
	}

	public string ShowEffect
	{
		get { return ShowEffectProperty.GetValue(); }
		set { ShowEffectProperty.SetValue(value); }
	}
	#endregion


    #region Action Interface Method Implements
        public void OnClickSummon()
        {
			// The click does nothing until the fight has started, while the game is over, or while
			// time is stopped.
			if (!MonoSingleton<LevelManager>.instance.FightStart)
			{
				return;
			}
			if (MonoSingleton<LevelManager>.instance.IsGameOvers)
			{
				return;
			}
            if (MonoSingleton<TimeManager>.instance.IsStopTime())
            {
                return;
            }
            // An empty ShowEffect marks the skill as not ready, so a repeat click before it is set
            // again is ignored.
            if (string.IsNullOrEmpty(ShowEffect))
            {
                return;
            }
        
            MonoSingleton<UI_Fight>.instance.NReleaseSummonSkill(SkillIndex, IsPlayer);
            ShowEffect = string.Empty;
            // For example, HeroCareer 3 gives "icon_hero03b".
            SkillIcon = "icon_hero0" + HeroCareer + "b";

        }
    #endregion
}
