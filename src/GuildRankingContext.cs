/*
 * Holds the shared view state for the ranking page: a flag choosing between the personal and guild
 * lists, the two titles that go with it, two collections of top rows, the viewer's own person and
 * guild entries, and a press tooltip for reward items. PageGuildRanking fills the lists, titles
 * and own entries. PersonRanking's press handlers write ShowTip, EquipName and EquipDescript on
 * this same instance, reached through MainPageMgr's context.
 */
using EZData;
public class GuildRankingContext : Context
{

    /// <summary>
    /// The flag is false after the page's Awake and is switched by ShowPersonRanking and
    /// ShowGuildRanking. BrushProtossRanking reads it to pick the titles.
    /// </summary>
    private readonly Property<bool> _privateIsGuildRankingProperty = new Property<bool>();
    private readonly Property<string> _privateListTitleProperty = new Property<string>();
    private readonly Property<string> _privateMyTitleProperty = new Property<string>();

    /// <summary>
    /// Row collections filled by the page through coroutines from Tools.DelayCopyContextList, with
    /// up to 30 rows built per refresh.
    /// </summary>
    private readonly Collection<PersonRanking> _privatePersonRankingList = new Collection<PersonRanking>(false);
    private readonly Collection<GuildRanking> _privateGuildRankingList = new Collection<GuildRanking>(false);
    /// <summary>
    /// Tooltip state written by PersonRanking: true while a reward icon is held, false on release.
    /// The name and description are those of the last pressed item.
    /// </summary>
    private readonly Property<bool> _privateShowTipProperty = new Property<bool>();
    private readonly Property<string> _privateEquipNameProperty = new Property<string>();
    private readonly Property<string> _privateEquipDescriptProperty = new Property<string>();
    /// <summary>
    /// Creates the two own-entry objects once. Their setters are private, so the page fills these
    /// same instances on each refresh instead of replacing them.
    /// </summary>
    public GuildRankingContext()
    {

        this.personRanking = new PersonRanking();
        this.guildRanking = new GuildRanking();


    }
    public Property<bool> IsGuildRankingProperty
    {
        get
        {
            return this._privateIsGuildRankingProperty;
        }
    }

    public bool IsGuildRanking
    {
        get
        {
            return this.IsGuildRankingProperty.GetValue();
        }
        set
        {
            this.IsGuildRankingProperty.SetValue(value);
        }
    }
    public Property<string> ListTitleProperty
    {
        get
        {
            return this._privateListTitleProperty;
        }
    }

    public string ListTitle
    {
        get
        {
            return this.ListTitleProperty.GetValue();
        }
        set
        {
            this.ListTitleProperty.SetValue(value);
        }
    }
    public Property<string> MyTitleProperty
    {
        get
        {
            return this._privateMyTitleProperty;
        }
    }

    public string MyTitle
    {
        get
        {
            return this.MyTitleProperty.GetValue();
        }
        set
        {
            this.MyTitleProperty.SetValue(value);
        }
    }

    /// <summary>
    /// The viewer's own rows. If the viewer is not found in the ranking data, the page skips them
    /// and they keep whatever values they last had.
    /// </summary>
    public PersonRanking personRanking { get; private set; }
    public GuildRanking guildRanking { get; private set; }
    public Collection<PersonRanking> PersonRankingList
    {
        get
        {
            return this._privatePersonRankingList;
        }
    }

    public Collection<GuildRanking> GuildRankingList
    {
        get
        {
            return this._privateGuildRankingList;
        }
    }
    public Property<bool> ShowTipProperty
    {
        get
        {
            return this._privateShowTipProperty;
        }
    }

    public bool ShowTip
    {
        get
        {
            return this.ShowTipProperty.GetValue();
        }
        set
        {
            this.ShowTipProperty.SetValue(value);
        }
    }
    public Property<string> EquipNameProperty
    {
        get
        {
            return this._privateEquipNameProperty;
        }
    }

    public string EquipName
    {
        get
        {
            return this.EquipNameProperty.GetValue();
        }
        set
        {
            this.EquipNameProperty.SetValue(value);
        }
    }
    public Property<string> EquipDescriptProperty
    {
        get
        {
            return this._privateEquipDescriptProperty;
        }
    }

    public string EquipDescript
    {
        get
        {
            return this.EquipDescriptProperty.GetValue();
        }
        set
        {
            this.EquipDescriptProperty.SetValue(value);
        }
    }

}
