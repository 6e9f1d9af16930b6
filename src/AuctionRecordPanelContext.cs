/*
 * Bindable state for the auction record panel: the record tab list and the record rows, both fixed
 * collections whose contents change in place. Closing the panel forwards to the auction page.
 */
using EZData;

public class AuctionRecordPanelContext : Context
{
	private readonly Collection<RecordTabItemData> _privateRecordTabData = new Collection<RecordTabItemData>();

	private readonly Collection<RecordItem> _privateAuctionRecordList = new Collection<RecordItem>();

	public Collection<RecordTabItemData> RecordTabData => _privateRecordTabData;

	public Collection<RecordItem> AuctionRecordList => _privateAuctionRecordList;

	public void CloseAuctionRecord()
	{
		MonoSingleton<MainPageMgr>.instance.Context.pageAuction.CloseAuctionRecord();
	}
}
