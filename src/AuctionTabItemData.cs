/*
 * One auction tab's id and bindable highlight flag; TabClick tells the auction page that this tab
 * was chosen.
 */
using EZData;

public class AuctionTabItemData : Context
{
	public int id;

	private readonly Property<bool> _privateTabIsClickedProperty = new Property<bool>();

	public Property<bool> TabIsClickedProperty => _privateTabIsClickedProperty;

	public bool TabIsClicked
	{
		get
		{
			return TabIsClickedProperty.GetValue();
		}
		set
		{
			TabIsClickedProperty.SetValue(value);
		}
	}

	public void TabClick()
	{
		Debuger.Log("tab 点击 : " + id);
		// OnClickAuctionTab runs before CurTab is set, so during that call CurTab still holds the
		// previous tab's id.
		MonoSingleton<MainPageMgr>.instance.Context.pageAuction.OnClickAuctionTab(id);
		MonoSingleton<MainPageMgr>.instance.Context.pageAuction.CurTab = id;
	}
}
