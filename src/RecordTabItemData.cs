/*
 * One record-panel tab's id and bindable highlight flag. Clicking forwards the id to the auction
 * page's OnClickRecordTabItem, without setting CurTab as AuctionTabItemData does.
 */
using EZData;

public class RecordTabItemData : Context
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

	public void RecordTabClick()
	{
		Debuger.Log("tab 点击 : " + id);
		MonoSingleton<MainPageMgr>.instance.Context.pageAuction.OnClickRecordTabItem(id);
	}
}
