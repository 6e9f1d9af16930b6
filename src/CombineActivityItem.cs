/*
 * Holds one bindable activity entry. The name, icon, countdown text, effect and red-point flag
 * each sit in a readonly Property that is exposed both as the Property itself and as a plain
 * get/set wrapper. OnClick sends a server request for this entry's CID with isGet set to 0. Copy
 * pulls all five values from another entry of the same type and then runs the base copy.
 */
using UnityEngine;
using System.Collections.Generic;
using EZData;

public class CombineActivityItem : BaseUnitContext
{
	/// <summary>
	/// The field is readonly, so the Property object handed out by NameProperty is never replaced;
	/// the Name wrapper reads and writes through that same object.
	/// </summary>
	private readonly Property<string> _privateNameProperty = new Property<string>();
	public Property<string> NameProperty
	{
		get { return _privateNameProperty; }
	}
	public string Name
	{
		get { return NameProperty.GetValue(); }
		set { NameProperty.SetValue(value); }
	}

	private readonly Property<string> _privateIconProperty = new Property<string>();
	public Property<string> IconProperty
	{
		get { return _privateIconProperty; }
	}
	public string Icon
	{
		get { return IconProperty.GetValue(); }
		set { IconProperty.SetValue(value); }
	}

	private readonly Property<string> _privateTimeDownProperty = new Property<string>();
	public Property<string> TimeDownProperty
	{
		get { return _privateTimeDownProperty; }
	}
	public string TimeDown
	{
		get { return TimeDownProperty.GetValue(); }
		set { TimeDownProperty.SetValue(value); }
	}

	private readonly Property<string> _privateEffectProperty = new Property<string>();
	public Property<string> EffectProperty
	{
		get { return _privateEffectProperty; }
	}
	public string Effect
	{
		get { return EffectProperty.GetValue(); }
		set { EffectProperty.SetValue(value); }
	}

	private readonly Property<bool> _privateShowRedPointProperty = new Property<bool>();
	public Property<bool> ShowRedPointProperty
	{
		get { return _privateShowRedPointProperty; }
	}
	public bool ShowRedPoint
	{
		get { return ShowRedPointProperty.GetValue(); }
		set { ShowRedPointProperty.SetValue(value); }
	}

	public void OnClick()
	{
		Dictionary<string, object> dic = new Dictionary<string, object>();
		// CID is inherited from the base context, so the request targets whichever activity this
		// item was filled for.
		dic.Add("activityId", CID);
		dic.Add("isGet", 0);
		MonoSingleton<HttpRequestControl>.instance.SendRequest("8936", dic, true);
	}

	public override void Copy(BaseUnitContext source)
	{
		// The cast throws InvalidCastException when source is another BaseUnitContext type. The
		// values go through the property setters rather than straight into the fields.
		CombineActivityItem cItem = (CombineActivityItem)source;
		ShowRedPoint = cItem.ShowRedPoint;
		Icon = cItem.Icon;
		Name = cItem.Name;
		TimeDown = cItem.TimeDown;
		Effect = cItem.Effect;
		base.Copy(source);
	}
}
