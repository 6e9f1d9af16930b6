/*
 * Holds the bindable state of one hero avatar panel as EZData properties, together with the logic
 * that fills them. The state covers icons, the HP and skill-point bars, death state, icon scale
 * and the buff row. Each field has two public accessors: one returns the Property object so a view
 * can bind to it, and the other reads or writes its value. SetBuffIcons rebuilds a buff row from
 * an AI's current buffs, and ApplyAvatarBuffCtx fills each AvatarBuffContext entry in that row.
 */
using UnityEngine;
using EZData;

public class AvatarContext : Context
{
	/// <summary>
	/// Appended to "player0" in ClickChangePosition, so an index of 2 broadcasts "player02".
	/// </summary>
	public int playerIndex;
	/// <summary>
	/// Every Property object is readonly and created once, so a bound view keeps the same object
	/// for the life of the context, and only the values change.
	/// </summary>
	private readonly Property<string> _privateProgressIconProperty = new Property<string>();
	private readonly Property<string> _privateHeroStateProperty = new Property<string>();
	private readonly Property<string> _privateHeroStateBgProperty = new Property<string>();
	private readonly Property<string> _privateIconNameProperty = new Property<string>();
	private readonly Property<float> _privateHpProgressValueProperty = new Property<float>();	
	private readonly Property<float> _privateSkillPointProgressValueProperty = new Property<float>();	
	private readonly Property<string> _privateHpLabelProperty = new Property<string>();
	private readonly Property<bool> _privateIsSelectProperty = new Property<bool>();
	private readonly Property<bool> _privateIsChangeModelProperty = new Property<bool>();
	private readonly Property<Color> _privateHpColorProperty = new Property<Color>();
	/// <summary>
	/// This is separate from SkillPointProgressValue. SetDie resets this one and leaves that one as
	/// it is.
	/// </summary>
	private readonly Property<float> _privateSkillPointProgressProperty = new Property<float>();
	private readonly Property<bool> _privateIsDieProperty = new Property<bool>();
	private readonly Property<float> _privatehead_die_BgProperty = new Property<float>();
	private readonly Property<string> _privatehead_die_timeProperty = new Property<string>();
	private readonly Property<string> _privatePlaneBgProperty = new Property<string>();
	private readonly Property<string> _privateAwakeIconProperty = new Property<string>();
	private readonly Property<Vector3> _privateIconScaleProperty = new Property<Vector3>();
	private readonly Property<bool> _privateIsVisableProperty = new Property<bool>();
	private readonly Property<string> _privateSkillPointSpriteProperty = new Property<string>();
	private readonly Property<string> _privateLevelProperty = new Property<string>();
	/// <summary>
	/// Created with false passed to the Collection constructor. When this collection is passed to
	/// SetBuffIcons, entries are reused and hidden rather than removed.
	/// </summary>
	private readonly Collection<AvatarBuffContext> _privateBuffIcons = new Collection<AvatarBuffContext>(false);
	private readonly Property<bool> _privateIsShowChangeModelTimeProperty = new Property<bool>();
	private readonly Property<string> _privateRunIconProperty = new Property<string>();
	private readonly Property<string> _privateChangeTimeProperty = new Property<string>();
	private readonly Property<float> _privateMagicPowerProgressProperty = new Property<float>();
	private readonly Property<bool> _privateShowPowerProgressProperty = new Property<bool>();

	public Property<string> ProgressIconProperty { get { return _privateProgressIconProperty; } }
	/// <summary>
	/// Every property below has the same two accessors: the first returns the Property for binding,
	/// and the second goes through GetValue and SetValue.
	/// </summary>
	public string ProgressIcon { get { return ProgressIconProperty.GetValue(); } set { ProgressIconProperty.SetValue(value); } }

	public Property<string> HeroStateProperty { get { return _privateHeroStateProperty; } }
	public string HeroState { get { return HeroStateProperty.GetValue(); } set { HeroStateProperty.SetValue(value); } }

	public Property<string> HeroStateBgProperty { get { return _privateHeroStateBgProperty; } }
	public string HeroStateBg { get { return HeroStateBgProperty.GetValue(); } set { HeroStateBgProperty.SetValue(value); } }

	public Property<string> IconNameProperty { get { return _privateIconNameProperty; } }
	public string IconName { get { return IconNameProperty.GetValue(); } set { IconNameProperty.SetValue(value); } }

	public Property<float> HpProgressValueProperty { get { return _privateHpProgressValueProperty; } }
	public float HpProgressValue { get { return HpProgressValueProperty.GetValue(); } set { HpProgressValueProperty.SetValue(value); } }

	public Property<float> SkillPointProgressValueProperty { get { return _privateSkillPointProgressValueProperty; } }
	public float SkillPointProgressValue { get { return SkillPointProgressValueProperty.GetValue(); } set { SkillPointProgressValueProperty.SetValue(value); } }

	public Property<string> HpLabelProperty { get { return _privateHpLabelProperty; } }
	public string HpLabel { get { return HpLabelProperty.GetValue(); } set { HpLabelProperty.SetValue(value); } }

	public Property<bool> IsSelectProperty { get { return _privateIsSelectProperty; } }
	public bool IsSelect { get { return IsSelectProperty.GetValue(); } set { IsSelectProperty.SetValue(value); } }

	public Property<bool> IsChangeModelProperty { get { return _privateIsChangeModelProperty; } }
	public bool IsChangeModel { get { return IsChangeModelProperty.GetValue(); } set { IsChangeModelProperty.SetValue(value); } }

	public Property<Color> HpColorProperty { get { return _privateHpColorProperty; } }
	public Color HpColor { get { return HpColorProperty.GetValue(); } set { HpColorProperty.SetValue(value); } }

	public Property<float> SkillPointProgressProperty { get { return _privateSkillPointProgressProperty; } }
	public float SkillPointProgress { get { return SkillPointProgressProperty.GetValue(); } set { SkillPointProgressProperty.SetValue(value); } }

	public Property<bool> IsDieProperty { get { return _privateIsDieProperty; } }
	public bool IsDie { get { return IsDieProperty.GetValue(); } set { IsDieProperty.SetValue(value); } }

	public Property<float> head_die_BgProperty { get { return _privatehead_die_BgProperty; } }
	public float head_die_Bg { get { return head_die_BgProperty.GetValue(); } set { head_die_BgProperty.SetValue(value); } }

	public Property<string> head_die_timeProperty { get { return _privatehead_die_timeProperty; } }
	public string head_die_time { get { return head_die_timeProperty.GetValue(); } set { head_die_timeProperty.SetValue(value); } }

	public Property<string> PlaneBgProperty { get { return _privatePlaneBgProperty; } }
	public string PlaneBg { get { return PlaneBgProperty.GetValue(); } set { PlaneBgProperty.SetValue(value); } }

	public Property<string> AwakeIconProperty { get { return _privateAwakeIconProperty; } }
	public string AwakeIcon { get { return AwakeIconProperty.GetValue(); } set { AwakeIconProperty.SetValue(value); } }

	public Property<Vector3> IconScaleProperty { get { return _privateIconScaleProperty; } }
	public Vector3 IconScale { get { return IconScaleProperty.GetValue(); } set { IconScaleProperty.SetValue(value); } }

	public Property<bool> IsVisableProperty { get { return _privateIsVisableProperty; } }
	public bool IsVisable { get { return IsVisableProperty.GetValue(); } set { IsVisableProperty.SetValue(value); } }

	public Property<string> SkillPointSpriteProperty { get { return _privateSkillPointSpriteProperty; } }
	public string SkillPointSprite { get { return SkillPointSpriteProperty.GetValue(); } set { SkillPointSpriteProperty.SetValue(value); } }

	public Property<string> LevelProperty { get { return _privateLevelProperty; } }
	public string Level { get { return LevelProperty.GetValue(); } set { LevelProperty.SetValue(value); } }

	public Collection<AvatarBuffContext> BuffIcons { get { return _privateBuffIcons; } }

	public Property<bool> IsShowChangeModelTimeProperty { get { return _privateIsShowChangeModelTimeProperty; } }
	public bool IsShowChangeModelTime { get { return IsShowChangeModelTimeProperty.GetValue(); } set { IsShowChangeModelTimeProperty.SetValue(value); } }

	public Property<string> RunIconProperty { get { return _privateRunIconProperty; } }
	public string RunIcon { get { return RunIconProperty.GetValue(); } set { RunIconProperty.SetValue(value); } }

	public Property<string> ChangeTimeProperty { get { return _privateChangeTimeProperty; } }
	public string ChangeTime { get { return ChangeTimeProperty.GetValue(); } set { ChangeTimeProperty.SetValue(value); } }

	public Property<float> MagicPowerProgressProperty { get { return _privateMagicPowerProgressProperty; } }
	public float MagicPowerProgress { get { return MagicPowerProgressProperty.GetValue(); } set { MagicPowerProgressProperty.SetValue(value); } }

	public Property<bool> ShowPowerProgressProperty { get { return _privateShowPowerProgressProperty; } }
	public bool ShowPowerProgress { get { return ShowPowerProgressProperty.GetValue(); } set { ShowPowerProgressProperty.SetValue(value); } }

	/// <summary>
	/// Sets the icon to full size when isBig is true. Otherwise it shrinks to 80% in x and y, with
	/// z kept at 1.
	/// </summary>
	public void Scale(bool isBig){
		if(isBig){
			IconScale=new Vector3(1f,1f,1f);			
		}
		else{
			IconScale=new Vector3(0.8f,0.8f,1f);
		}
	}

	/// <summary>
	/// Does nothing while Tools.IsTeach() is true or while LevelManager reports the awake effect
	/// playing. Otherwise it broadcasts OnClickChangePosition with the id built from playerIndex.
	/// </summary>
	public void ClickChangePosition(){
		if(Tools.IsTeach()){
			return;
		}
		
		if(MonoSingleton<LevelManager>.instance.IsPlayAwakeEffect()){
			return;
		}	

		Messenger<string>.Broadcast("OnClickChangePosition","player0"+playerIndex);
	}

	/// <summary>
	/// Forces full scale and visibility, shows the hero's icon with the die flag set, and empties
	/// both the HP bar and the SkillPointProgress bar.
	/// </summary>
	public void SetDie(string heroID){
		Scale(true);
		
		IsVisable=true;
		// Concatenating RoleKey.icon with string.Empty turns the enum into its name string, which
		// RoleMgr then uses as the property name for the lookup.
		IconName=DataSingleton<RoleMgr>.instance._GetValueByPropertyName(heroID,RoleKey.icon+string.Empty);
		IsDie=true;
		
		HpProgressValue=0;
		SkillPointProgress=0;
	}

	/// <summary>
	/// Works on the collection passed in, whose parameter name shadows the BuffIcons property.
	/// Entry i is filled from buff i, and a new context is appended whenever the AI has more buffs
	/// than there are entries. Example: 2 entries and 3 buffs reuses both entries, adds one, and
	/// shows all three. Example: 4 entries and 1 buff shows entry 0 and leaves entries 1 to 3
	/// hidden.
	/// </summary>
	public void SetBuffIcons(AI ai,Collection<AvatarBuffContext> BuffIcons){
		// Every entry is hidden first, so old buffs disappear even when the method returns early
		// below.
		for (int i=0;i<BuffIcons.Count;i++){
			BuffIcons.GetItem(i).IsShow=false;
		}
		// A null AI, a dead AI or a missing buff list leaves the whole row hidden.
		if(ai==null || ai.IsDead() || ai.data.currentBuffList==null){
			return;
		}


		for (int i=0;i<ai.data.currentBuffList.Count;i++){
			AvatarBuffContext abc=null;
			if(i<BuffIcons.Count){
				abc=BuffIcons.GetItem(i);
			}
			else{
				abc=new AvatarBuffContext();
				BuffIcons.Add(abc);
			}
			
			
			ApplyAvatarBuffCtx(abc,ai.data.currentBuffList[i]);
		}


	}
	/// <summary>
	/// Marks the entry shown, keeps a reference to the source effect, and sets the countdown text
	/// and icon from that effect.
	/// </summary>
	void ApplyAvatarBuffCtx(AvatarBuffContext abc,EffectTargetBase effectTargetBase){
		abc.IsShow=true;
		abc.effectTargetBase=effectTargetBase;
		// The cast truncates toward zero before adding 1. So 2.7 seconds shows 3, 0.4 seconds
		// shows 1, and -0.5 seconds also shows 1.
		int timeVal=(int)(effectTargetBase.GetRemainTime())+1;
		
		// Any result whose magnitude is above 100 is shown as ∞ instead of a number. For example,
		// 150.2 seconds gives 151, which is shown as ∞.
		if(Mathf.Abs(timeVal)>100){
			abc.BuffTime="∞";
		}
		else{
			abc.BuffTime=timeVal+string.Empty;			
		}
		
		abc.IconName=effectTargetBase.GetBuffIcon();
		
	}
}

/// <summary>
/// One slot in an avatar's buff row. IsShow toggles the slot, and ApplyAvatarBuffCtx sets IconName,
/// BuffTime and effectTargetBase. buffId is not assigned by ApplyAvatarBuffCtx.
/// </summary>
public class AvatarBuffContext:Context{
	public string buffId;
	public EffectTargetBase effectTargetBase;
	private readonly Property<bool> _privateIsShowProperty = new Property<bool>();
	private readonly Property<string> _privateIconNameProperty = new Property<string>();
	private readonly Property<string> _privateBuffTimeProperty = new Property<string>();

	public Property<bool> IsShowProperty { get { return _privateIsShowProperty; } }
	public bool IsShow { get { return IsShowProperty.GetValue(); } set { IsShowProperty.SetValue(value); } }

	public Property<string> IconNameProperty { get { return _privateIconNameProperty; } }
	public string IconName { get { return IconNameProperty.GetValue(); } set { IconNameProperty.SetValue(value); } }

	public Property<string> BuffTimeProperty { get { return _privateBuffTimeProperty; } }
	public string BuffTime { get { return BuffTimeProperty.GetValue(); } set { BuffTimeProperty.SetValue(value); } }
}
