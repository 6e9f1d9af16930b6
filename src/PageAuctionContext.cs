/*
 * Bindable state for the auction page: the product list, two tab collections, rule text, notices,
 * the empty-list flag and paging text and sprites, plus the record panel context. The collections
 * are readonly and created with the object, so their contents change in place. The click handlers
 * hold no logic and forward to the auction page object that MainPageMgr keeps in
 * Context.pageAuction.
 */
using EZData;

public class PageAuctionContext : Context
{
	/// <summary>
	/// Created once in the constructor and settable only inside this class, so it is never null
	/// after construction, and every caller shares this one record panel.
	/// </summary>
	public AuctionRecordPanelContext recordInfo { get; private set; }

	/// <summary>
	/// AuctionTabData and ClassifyTabData both hold AuctionTabItemData, so a click in either list
	/// reaches OnClickAuctionTab with that item's id.
	/// </summary>
	private readonly Collection<AuctionItemContext> _privateAuctionProductList = new Collection<AuctionItemContext>();

	private readonly Collection<AuctionTabItemData> _privateAuctionTabData = new Collection<AuctionTabItemData>();

	private readonly Collection<AuctionTabItemData> _privateClassifyTabData = new Collection<AuctionTabItemData>();

	private readonly Property<string> _privateRuleTitleProperty = new Property<string>();

	private readonly Property<string> _privateRuleContentProperty = new Property<string>();

	private readonly Property<string> _privateConditionNoticeProperty = new Property<string>();

	private readonly Property<string> _privateParticipationProfitProperty = new Property<string>();

	/// <summary>
	/// Rule, notice and paging values use readonly Property&lt;T&gt; wrappers; each plain accessor
	/// goes through GetValue/SetValue, and the ...Property getter exposes the wrapper itself.
	/// </summary>
	private readonly Property<bool> _privateIsNoProductProperty = new Property<bool>();

	private readonly Property<string> _privatePageCountProperty = new Property<string>();

	private readonly Property<string> _privatePrePageSpriteProperty = new Property<string>();

	private readonly Property<string> _privateNextPageSpriteProperty = new Property<string>();

	public PageAuctionContext()
	{
		recordInfo = new AuctionRecordPanelContext();
	}

	public Collection<AuctionItemContext> AuctionProductList => _privateAuctionProductList;

	public Collection<AuctionTabItemData> AuctionTabData => _privateAuctionTabData;

	public Collection<AuctionTabItemData> ClassifyTabData => _privateClassifyTabData;

	public Property<string> RuleTitleProperty => _privateRuleTitleProperty;

	public string RuleTitle
	{
		get
		{
			return RuleTitleProperty.GetValue();
		}
		set
		{
			RuleTitleProperty.SetValue(value);
		}
	}

	public Property<string> RuleContentProperty => _privateRuleContentProperty;

	public string RuleContent
	{
		get
		{
			return RuleContentProperty.GetValue();
		}
		set
		{
			RuleContentProperty.SetValue(value);
		}
	}

	public Property<string> ConditionNoticeProperty => _privateConditionNoticeProperty;

	public string ConditionNotice
	{
		get
		{
			return ConditionNoticeProperty.GetValue();
		}
		set
		{
			ConditionNoticeProperty.SetValue(value);
		}
	}

	public Property<string> ParticipationProfitProperty => _privateParticipationProfitProperty;

	public string ParticipationProfit
	{
		get
		{
			return ParticipationProfitProperty.GetValue();
		}
		set
		{
			ParticipationProfitProperty.SetValue(value);
		}
	}

	public Property<bool> IsNoProductProperty => _privateIsNoProductProperty;

	public bool IsNoProduct
	{
		get
		{
			return IsNoProductProperty.GetValue();
		}
		set
		{
			IsNoProductProperty.SetValue(value);
		}
	}

	public Property<string> PageCountProperty => _privatePageCountProperty;

	public string PageCount
	{
		get
		{
			return PageCountProperty.GetValue();
		}
		set
		{
			PageCountProperty.SetValue(value);
		}
	}

	public Property<string> PrePageSpriteProperty => _privatePrePageSpriteProperty;

	public string PrePageSprite
	{
		get
		{
			return PrePageSpriteProperty.GetValue();
		}
		set
		{
			PrePageSpriteProperty.SetValue(value);
		}
	}

	public Property<string> NextPageSpriteProperty => _privateNextPageSpriteProperty;

	public string NextPageSprite
	{
		get
		{
			return NextPageSpriteProperty.GetValue();
		}
		set
		{
			NextPageSpriteProperty.SetValue(value);
		}
	}

	/// <summary>
	/// These handlers read MainPageMgr.instance.Context.pageAuction on every call, so that page
	/// must be registered before a click arrives.
	/// </summary>
	public void OnClickRuleInfo()
	{
		MonoSingleton<MainPageMgr>.instance.Context.pageAuction.OnClickRuleInfo();
	}

	public void OnClickAuctionRecord()
	{
		Debuger.Log("显示拍卖记录");
		MonoSingleton<MainPageMgr>.instance.Context.pageAuction.OnClickAuctionRecord();
	}

	public void OnClickCloseInfo()
	{
		MonoSingleton<MainPageMgr>.instance.Context.pageAuction.CloseRuleInfo();
	}

	public void OnClickPrePage()
	{
		MonoSingleton<MainPageMgr>.instance.Context.pageAuction.OnClickPrePage();
	}

	public void OnClickNextPage()
	{
		MonoSingleton<MainPageMgr>.instance.Context.pageAuction.OnClickNextPage();
	}
}
