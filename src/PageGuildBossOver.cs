/*
 * Shows the result page after a guild boss fight. When settlement data is back, the page hides the
 * fight and mission UIs once, moves itself to the origin, plays sound "5" and its tween, and shows
 * the damage text taken from LevelManager. GoBack returns to the main GUI with the guild boss page
 * selected.
 */
using UnityEngine;
using EZData;


public class GuildBossOverContext : Context
{
	private readonly Property<string> _privateHurtValueProperty = new Property<string>();
	public Property<string> HurtValueProperty
	{
		get { return _privateHurtValueProperty; }
	}
	public string HurtValue
	{
		get
		{
			return HurtValueProperty.GetValue();
		}
		set
		{
			HurtValueProperty.SetValue(value);
		}
	}
	public void GoBack()
	{
		MonoSingleton<GameControl>.instance.mainPageKey = MainPageKey.GuildBoss;

		MonoSingleton<LoadLevelManager>.instance.LoadLevelAsync("MainGUI");

	}
    
}

public class PageGuildBossOver : MonoBehaviour {

	public NguiRootContext view;
	public GuildBossOverContext Context;

	public UIPlayTween tween;
	/// <summary>
	/// True until the one-time reveal in Update has run.
	/// </summary>
	bool CarryOnFirst = true;
	void Awake ()
	{
		Context = new GuildBossOverContext();
		view.SetContext(Context);

	}

	void Start () {	
		
		

	}

	void BindHurt()
	{
		Context.HurtValue = MonoSingleton<LevelManager>.instance.BindHurt();
	}

	void Update () {	
		
		
		if(MonoSingleton<LevelManager>.instance.IsSettleDateBack && CarryOnFirst)
		{
			MonoSingleton<UI_Fight>.instance.Hide(true);
			MonoSingleton<UI_Mission>.instance.Hide(true);
			gameObject.transform.localPosition = Vector3.zero;
			//播放声音
			Messenger<string>.Broadcast("PlayGameSound", "5");
			// The tween is not checked for null, so it must be assigned in the inspector.
			tween.Play(true);


			CarryOnFirst = false;

			BindHurt();
		}
	}
}
