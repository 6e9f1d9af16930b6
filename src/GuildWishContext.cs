/// <summary>
/// Bindable state and button handlers for the guild wish page. PageGuildWish sets NoData and
/// CanPutOut and fills WishLists with one WishMagicStoreInfor per wish. OnClickPutOut opens the
/// hero-stone selection page through MainPageMgr, and OnClickShowRecord sends HTTP request "7263"
/// with no parameters.
/// </summary>
public class GuildWishContext : EZData.Context {
    private readonly EZData.Property<bool> _privateNoDataProperty = new EZData.Property<bool>();
    private readonly EZData.Collection<WishMagicStoreInfor> _privateWishLists = new EZData.Collection<WishMagicStoreInfor>(false);
    private readonly EZData.Property<bool> _privateCanPutOutProperty = new EZData.Property<bool>();
    public EZData.Property<bool> NoDataProperty { get { return _privateNoDataProperty; } }
    public global::System.Boolean NoData { 
            get { return NoDataProperty.GetValue();}
            set { NoDataProperty.SetValue(value); }
        }
    public EZData.Collection<WishMagicStoreInfor> WishLists { get { return _privateWishLists; } }
    public EZData.Property<bool> CanPutOutProperty { get { return _privateCanPutOutProperty; } }
    public global::System.Boolean CanPutOut { 
            get { return CanPutOutProperty.GetValue();}
            set { CanPutOutProperty.SetValue(value); }
        }

    public void OnClickPutOut()
    {
        // Passes true, and no context state is read or changed before the page opens.
        MonoSingleton<MainPageMgr>.instance.BringPageSelectHeroStone(true);
    }

    public void OnClickShowRecord()
    {
        MonoSingleton<HttpRequestControl>.instance.SendRequest("7263", null, true);
    }
}
