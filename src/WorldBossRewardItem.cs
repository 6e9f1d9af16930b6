/*
 * Reward entry for one rank band: a title string plus a collection of item contexts, which Copy
 * moves together.
 */
using EZData;

public class WorldBossRewardItem : BaseItemContext
{
    Property<string> _privateRankTitleProperty = new Property<string>();
    public Property<string> RankTitleProperty
    {
        get { return _privateRankTitleProperty; }
    }
    public string RankTitle
    {
        get { return RankTitleProperty.GetValue(); }
        set { RankTitleProperty.SetValue(value); }
    }

    private Collection<BaseItemContext> _privateItems = new Collection<BaseItemContext>();
    public Collection<BaseItemContext> Items
    {
        get { return _privateItems; }
    }

    /// <summary>
    /// Copies the title, then the item list from source into this one via Tools.CopyContextList,
    /// then the base fields; source must be a WorldBossRewardItem or the cast throws.
    /// </summary>
    public override void Copy(BaseUnitContext source)
    {
        WorldBossRewardItem dataSource = (WorldBossRewardItem)source;
        RankTitle = dataSource.RankTitle;
        Tools.CopyContextList(dataSource.Items, Items);
        base.Copy(source);
    }
}
