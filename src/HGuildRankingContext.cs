/// <summary>
/// Bindable state for the guild ranking page, which PageHGuildRanking fills on each bring-in.
/// ListTitle and MyTitle take localized headings, and GuildRankingList holds at most the first 30
/// ranked guilds. MyGuildList holds the player's own guild row, and IsEmpty is set when the ranking
/// data is null or empty. Each plain property reads and writes through its EZData.Property, so the
/// Property object and the plain value never diverge.
/// </summary>
public class HGuildRankingContext : EZData.Context {
    private readonly EZData.Collection<GuildRanking> _privateGuildRankingList = new EZData.Collection<GuildRanking>(false);
    private readonly EZData.Property<string> _privateListTitleProperty = new EZData.Property<string>();
    private readonly EZData.Property<string> _privateMyTitleProperty = new EZData.Property<string>();
    private readonly EZData.Collection<GuildRanking> _privateMyGuildList = new EZData.Collection<GuildRanking>(false);
    private readonly EZData.Property<bool> _privateIsEmptyProperty = new EZData.Property<bool>();
    public EZData.Collection<GuildRanking> GuildRankingList { get { return _privateGuildRankingList; } }
    public EZData.Property<string> ListTitleProperty { get { return _privateListTitleProperty; } }
    public global::System.String ListTitle { 
            get { return ListTitleProperty.GetValue();}
            set { ListTitleProperty.SetValue(value); }
        }
    public EZData.Property<string> MyTitleProperty { get { return _privateMyTitleProperty; } }
    public global::System.String MyTitle { 
            get { return MyTitleProperty.GetValue();}
            set { MyTitleProperty.SetValue(value); }
        }
    public EZData.Collection<GuildRanking> MyGuildList { get { return _privateMyGuildList; } }
    public EZData.Property<bool> IsEmptyProperty { get { return _privateIsEmptyProperty; } }
    public global::System.Boolean IsEmpty { 
            get { return IsEmptyProperty.GetValue();}
            set { IsEmptyProperty.SetValue(value); }
        }
}
