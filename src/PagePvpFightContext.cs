/*
 * Holds the data the PVP fight screen binds to: two team collections filled by
 * PagePvpFight.RefreshTeam, plus four strings for both sides' fight values and levels. Each value
 * pairs an EZData Property holder with a plain property that reads and writes through it. The
 * click handlers forward to the PagePvpFight that registered itself on MainPageMgr's context in
 * its Awake, so they need that page to exist.
 */
using EZData;
public class PagePvpFightContext : Context
{
    /// <summary>
    /// Each refresh clears this collection and then adds five entries, one per position in order.
    /// </summary>
    private readonly Collection<FightItemContext> _privateMyTeam = new Collection<FightItemContext>(false);
    private readonly Collection<FightItemContext> _privateEnemyTeam = new Collection<FightItemContext>(false);
    /// <summary>
    /// Kept as a string. PagePvpFight fills it from a numeric value through ToString.
    /// </summary>
    private readonly Property<string> _privateMyFightValProperty = new Property<string>();
    private readonly Property<string> _privateEnemyFightValProperty = new Property<string>();
    private readonly Property<string> _privateMyLevelProperty = new Property<string>();
    private readonly Property<string> _privateEnemyLevelProperty = new Property<string>();
    public Collection<FightItemContext> MyTeam
    {
        get
        {
            return this._privateMyTeam;
        }
    }
    public Collection<FightItemContext> EnemyTeam
    {
        get
        {
            return this._privateEnemyTeam;
        }
    }
    public Property<string> MyFightValProperty
    {
        get
        {
            return this._privateMyFightValProperty;
        }
    }
    /// <summary>
    /// Writes go through SetValue on the holder, so anything attached to MyFightValProperty sees
    /// the new value.
    /// </summary>
    public string MyFightVal
    {
        get
        {
            return this.MyFightValProperty.GetValue();
        }
        set
        {
            this.MyFightValProperty.SetValue(value);
        }
    }
    public Property<string> EnemyFightValProperty
    {
        get
        {
            return this._privateEnemyFightValProperty;
        }
    }
    public string EnemyFightVal
    {
        get
        {
            return this.EnemyFightValProperty.GetValue();
        }
        set
        {
            this.EnemyFightValProperty.SetValue(value);
        }
    }
    public Property<string> MyLevelProperty
    {
        get
        {
            return this._privateMyLevelProperty;
        }
    }
    public string MyLevel
    {
        get
        {
            return this.MyLevelProperty.GetValue();
        }
        set
        {
            this.MyLevelProperty.SetValue(value);
        }
    }
    public Property<string> EnemyLevelProperty
    {
        get
        {
            return this._privateEnemyLevelProperty;
        }
    }
    public string EnemyLevel
    {
        get
        {
            return this.EnemyLevelProperty.GetValue();
        }
        set
        {
            this.EnemyLevelProperty.SetValue(value);
        }
    }
    public void OnClickSetTeam()
    {
        // pagePvpFight is dereferenced without a null check, so this throws if no PagePvpFight has
        // run Awake.
        MonoSingleton<MainPageMgr>.instance.Context.pagePvpFight.OnClickSetTeam();
    }
    public void OnClickFight()
    {
        // Starting a fight from the view goes through the page, which checks the lineup before
        // doing anything.
        MonoSingleton<MainPageMgr>.instance.Context.pagePvpFight.OnClickFight();
    }
    public void OnClickProtossFight()
    {
    }
}
