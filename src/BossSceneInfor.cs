/*
 * Holds one guild boss scene as bindable properties that the boss page fills and the UI reads, and
 * sends the two server requests a scene card can trigger. OpenGuildBossScene first works out the
 * guild level from the guild's contribution value and compares it with the scene's minimum level
 * in GuldMinLevelS, then either posts request 7221 or shows an alert. InGuildBossScene posts
 * request 7222 with no local check. Both requests carry only BossSceneID under the key "fb", so
 * that ID must be set before either is called.
 */
using UnityEngine;
using EZData;
using System.Collections.Generic;

public class BossSceneInfor : Context
{
/// <summary>
/// Scene ID taken from the config row and sent as the "fb" field; until the page binds data it is
/// an empty string, which is what a request would then carry.
/// </summary>
public string BossSceneID=string.Empty;
/// <summary>
/// Minimum guild level as a plain int for the open check, while GuldMinLevel holds the display text
/// built from the same number.
/// </summary>
public int GuldMinLevelS;
/// <summary>
/// Each pair below follows one pattern: a readonly backing Property that the UI binds to, plus a
/// plain accessor that reads and writes through GetValue and SetValue.
/// </summary>
private readonly Property<string> _privateBossNameProperty = new Property<string>();
public Property<string> BossNameProperty { get { return _privateBossNameProperty; } }
public string BossName { get { return BossNameProperty.GetValue(); } set { BossNameProperty.SetValue(value); } }
private readonly Property<string> _privateMemberLevelProperty = new Property<string>();
public Property<string> MemberLevelProperty { get { return _privateMemberLevelProperty; } }
public string MemberLevel { get { return MemberLevelProperty.GetValue(); } set { MemberLevelProperty.SetValue(value); } }
private readonly Property<string> _privateFightNumberProperty = new Property<string>();
public Property<string> FightNumberProperty { get { return _privateFightNumberProperty; } }
public string FightNumber { get { return FightNumberProperty.GetValue(); } set { FightNumberProperty.SetValue(value); } }
private readonly Property<bool> _privateIsOpenProperty = new Property<bool>();
public Property<bool> IsOpenProperty { get { return _privateIsOpenProperty; } }
public bool IsOpen { get { return IsOpenProperty.GetValue(); } set { IsOpenProperty.SetValue(value); } }
private readonly Property<string> _privateFightOverTimeProperty = new Property<string>();
public Property<string> FightOverTimeProperty { get { return _privateFightOverTimeProperty; } }
public string FightOverTime { get { return FightOverTimeProperty.GetValue(); } set { FightOverTimeProperty.SetValue(value); } }
private readonly Property<bool> _privateIsPresidentProperty = new Property<bool>();
public Property<bool> IsPresidentProperty { get { return _privateIsPresidentProperty; } }
public bool IsPresident { get { return IsPresidentProperty.GetValue(); } set { IsPresidentProperty.SetValue(value); } }
private readonly Property<string> _privateMaterialNumberProperty = new Property<string>();
public Property<string> MaterialNumberProperty { get { return _privateMaterialNumberProperty; } }
public string MaterialNumber { get { return MaterialNumberProperty.GetValue(); } set { MaterialNumberProperty.SetValue(value); } }
private readonly Property<bool> _privateIsMemberProperty = new Property<bool>();
public Property<bool> IsMemberProperty { get { return _privateIsMemberProperty; } }
public bool IsMember { get { return IsMemberProperty.GetValue(); } set { IsMemberProperty.SetValue(value); } }
/// <summary>
/// The boss page sets this red when guild material is below the scene's reset cost, otherwise
/// white.
/// </summary>
private readonly Property<Color> _privateMaterialColorProperty = new Property<Color>();
public Property<Color> MaterialColorProperty { get { return _privateMaterialColorProperty; } }
public Color MaterialColor { get { return MaterialColorProperty.GetValue(); } set { MaterialColorProperty.SetValue(value); } }
private readonly Property<string> _privateGuldMinLevelProperty = new Property<string>();
public Property<string> GuldMinLevelProperty { get { return _privateGuldMinLevelProperty; } }
public string GuldMinLevel { get { return GuldMinLevelProperty.GetValue(); } set { GuldMinLevelProperty.SetValue(value); } }
private readonly Property<Texture2D> _privateSceneBgProperty = new Property<Texture2D>();
public Property<Texture2D> SceneBgProperty { get { return _privateSceneBgProperty; } }
public Texture2D SceneBg { get { return SceneBgProperty.GetValue(); } set { SceneBgProperty.SetValue(value); } }


public void OpenGuildBossScene()
{
// The guild level is not stored directly: the contribution value is parsed and mapped to a level,
// so non-numeric contribution text throws here.
string guildlv = DataSingleton<GuildMgr>.instance.GetValue(GuildKey.contribution);
int CurLv = int.Parse(guildlv);
int guildLevel = DataSingleton<TypeGuildMgr>.instance.GuildLevelByContribution(CurLv);
// Equal levels pass. With GuldMinLevelS 3 and guild level 3 the request is sent; at guild level 2
// the alert is shown and nothing is sent.
if (int.Parse(GuldMinLevelS.ToString()) <= guildLevel) {
		Dictionary<string, object> postData = new Dictionary<string, object> ();
		postData.Add ("fb", BossSceneID);
		MonoSingleton<HttpRequestControl>.instance.SendRequest ("7221", postData);
}else {
		// Title and message are looked up by localization key, and no callback is passed, unlike
		// the page's success alert.
		MonoSingleton<CommonPageMgr>.instance.BringAlertPage (DataSingleton<LocalizationMgr>.instance.GetValue ("战队提示"), 
			DataSingleton<LocalizationMgr>.instance.GetValue ("战队等级太低，无法召唤Boss"), null);
}
}
/// <summary>
/// Unlike OpenGuildBossScene, this checks nothing locally before sending the same "fb" field.
/// </summary>
public void InGuildBossScene()
{
		Dictionary<string, object> postData = new Dictionary<string, object> ();
		postData.Add ("fb", BossSceneID);
		MonoSingleton<HttpRequestControl>.instance.SendRequest ("7222", postData);
}
}
