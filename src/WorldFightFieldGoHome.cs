/*
 * Bindable context for the go-home panel: a Collection of WorldFightFieldGoHomeItem rows plus a
 * resource icon and count shown for the panel as a whole.
 */
using EZData;

public class WorldFightFieldGoHome : Context
{
	private readonly Collection<WorldFightFieldGoHomeItem> _privateItems = new Collection<WorldFightFieldGoHomeItem>(false);

	private readonly Property<string> _privateResIconProperty = new Property<string>();

	private readonly Property<string> _privateResNumProperty = new Property<string>();

	public Collection<WorldFightFieldGoHomeItem> Items
	{
		get
		{
			return this._privateItems;
		}
	}

	public Property<string> ResIconProperty
	{
		get
		{
			return this._privateResIconProperty;
		}
	}

	public string ResIcon
	{
		get
		{
			return this.ResIconProperty.GetValue();
		}
		set
		{
			this.ResIconProperty.SetValue(value);
		}
	}

	public Property<string> ResNumProperty
	{
		get
		{
			return this._privateResNumProperty;
		}
	}

	public string ResNum
	{
		get
		{
			return this.ResNumProperty.GetValue();
		}
		set
		{
			this.ResNumProperty.SetValue(value);
		}
	}

	/// <summary>
	/// Closing the panel uses the same ResetState call as the page context's hide and no-tip
	/// handlers.
	/// </summary>
	public void OnClickHide()
	{
		MonoSingleton<MainPageMgr>.instance.Context.pageWorldFightField.ResetState();
	}
}
