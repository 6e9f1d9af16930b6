/*
 * Data-binding context for the world fight field page: two chat text strings, a camp string, and
 * three child contexts (the go-home panel plus a left and a right field item), created once in the
 * constructor. Each click handler either sends a server request through HttpRequestControl or
 * forwards to the pageWorldFightField object on MainPageMgr's context, where the page's behaviour
 * lives.
 */
using EZData;
using UnityEngine;

public class PageWorldFightFieldContext : Context
{
	private readonly Property<string> _privateChatText1Property = new Property<string>();

	private readonly Property<string> _privateChatText2Property = new Property<string>();

	private readonly Property<string> _privateCampStrProperty = new Property<string>();

	public Property<string> ChatText1Property
	{
		get
		{
			return this._privateChatText1Property;
		}
	}

	public string ChatText1
	{
		get
		{
			return this.ChatText1Property.GetValue();
		}
		set
		{
			this.ChatText1Property.SetValue(value);
		}
	}

	public Property<string> ChatText2Property
	{
		get
		{
			return this._privateChatText2Property;
		}
	}

	public string ChatText2
	{
		get
		{
			return this.ChatText2Property.GetValue();
		}
		set
		{
			this.ChatText2Property.SetValue(value);
		}
	}

	public WorldFightFieldGoHome goHome { get; private set; }

	public WorldFightFieldItem left { get; private set; }

	public WorldFightFieldItem right { get; private set; }

	public Property<string> CampStrProperty
	{
		get
		{
			return this._privateCampStrProperty;
		}
	}

	public string CampStr
	{
		get
		{
			return this.CampStrProperty.GetValue();
		}
		set
		{
			this.CampStrProperty.SetValue(value);
		}
	}

	/// <summary>
	/// The child contexts are assigned only here within this class and their setters are private,
	/// so anything bound to goHome, left or right keeps the same instance for this object's
	/// lifetime.
	/// </summary>
	public PageWorldFightFieldContext()
	{
		this.goHome = new WorldFightFieldGoHome();
		this.left = new WorldFightFieldItem();
		this.right = new WorldFightFieldItem();
	}

	/// <summary>
	/// Sends request code "7315" with no parameters and false as the third argument;
	/// OnClickBeginRecover in the go-home item passes true there instead.
	/// </summary>
	public void OnClickRefresh()
	{
		MonoSingleton<HttpRequestControl>.instance.SendRequest("7315", null, false);
	}

	public void OnClickShowLog()
	{
		MonoSingleton<MainPageMgr>.instance.Context.pageWorldFightField.ShowLog();
	}

	public void OnClickGoHome()
	{
		MonoSingleton<MainPageMgr>.instance.Context.pageWorldFightField.ShowGoHome();
	}

	public void OnClickHide()
	{
		MonoSingleton<MainPageMgr>.instance.Context.pageWorldFightField.ResetState();
	}

	/// <summary>
	/// Writes 1 under the key "WorldFightShowRule" to Unity PlayerPrefs, which persists across
	/// sessions, then closes with the same ResetState call OnClickHide uses.
	/// </summary>
	public void OnClickNoTip()
	{
		PlayerPrefs.SetInt("WorldFightShowRule", 1);
		MonoSingleton<MainPageMgr>.instance.Context.pageWorldFightField.ResetState();
	}

	public void OnClickShowRule()
	{
		MonoSingleton<MainPageMgr>.instance.Context.pageWorldFightField.OnClickShowRule();
	}

	/// <summary>
	/// Opens the chat page through MainPageMgr with true, the string "5" and four empty strings.
	/// </summary>
	public void OnClickChat()
	{
		MonoSingleton<MainPageMgr>.instance.BringPageChat(true, "5", string.Empty, string.Empty, string.Empty, string.Empty);
	}
}
