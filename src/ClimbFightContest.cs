/*
 * Bindable EZData model for a view. Every value is a display string except the NeedShow flag. The
 * values are gold, magic and chest counts, game times, CPower, killed-monster count and level
 * name.
 */
using UnityEngine;
using EZData;

public class ClimbFightContest : Context {

	/// <summary>
	/// Numbers are stored as strings, so callers must format them before assigning; no conversion
	/// happens in this class.
	/// </summary>
	private readonly Property<string> _privateGoldNumberProperty = new Property<string>();
	private readonly Property<string> _privateMagicNumberProperty = new Property<string>();
	private readonly Property<string> _privateChestNumberProperty = new Property<string>();
	private readonly Property<string> _privateGameTimesProperty = new Property<string>();
	private readonly Property<string> _privateCPowerProperty = new Property<string>();
	private readonly Property<string> _privateKillMonsterProperty = new Property<string>();
	/// <summary>
	/// NeedShow is the only non-string value, which lets a view bind visibility directly to this
	/// flag.
	/// </summary>
	private readonly Property<bool> _privateNeedShowProperty = new Property<bool>();
	private readonly Property<string> _privateLevelNameProperty = new Property<string>();

	/// <summary>
	/// Each value has a public accessor that returns the Property itself for binding, and a typed
	/// accessor that reads or writes through GetValue and SetValue. Every Property is readonly and
	/// created with the context, so a bound view keeps the same object while the values change.
	/// </summary>
	public Property<string> GoldNumberProperty { get { return _privateGoldNumberProperty; } }
	public string GoldNumber { get { return GoldNumberProperty.GetValue(); } set { GoldNumberProperty.SetValue(value); } }

	public Property<string> MagicNumberProperty { get { return _privateMagicNumberProperty; } }
	public string MagicNumber { get { return MagicNumberProperty.GetValue(); } set { MagicNumberProperty.SetValue(value); } }

	public Property<string> ChestNumberProperty { get { return _privateChestNumberProperty; } }
	public string ChestNumber { get { return ChestNumberProperty.GetValue(); } set { ChestNumberProperty.SetValue(value); } }

	public Property<string> GameTimesProperty { get { return _privateGameTimesProperty; } }
	public string GameTimes { get { return GameTimesProperty.GetValue(); } set { GameTimesProperty.SetValue(value); } }

	public Property<string> CPowerProperty { get { return _privateCPowerProperty; } }
	public string CPower { get { return CPowerProperty.GetValue(); } set { CPowerProperty.SetValue(value); } }

	public Property<string> KillMonsterProperty { get { return _privateKillMonsterProperty; } }
	public string KillMonster { get { return KillMonsterProperty.GetValue(); } set { KillMonsterProperty.SetValue(value); } }

	public Property<bool> NeedShowProperty { get { return _privateNeedShowProperty; } }
	public bool NeedShow { get { return NeedShowProperty.GetValue(); } set { NeedShowProperty.SetValue(value); } }

	public Property<string> LevelNameProperty { get { return _privateLevelNameProperty; } }
	public string LevelName { get { return LevelNameProperty.GetValue(); } set { LevelNameProperty.SetValue(value); } }
}
