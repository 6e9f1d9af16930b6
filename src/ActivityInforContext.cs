/*
 * Holds the bindable data for one activity entry: description text, recommended hero text, a
 * reward list and a background flag. Each value sits in an EZData Property or Collection for
 * binding and also has a plain accessor that reads and writes through it. Clicking the model
 * passes Indexs to the star trek page.
 */
using EZData;

public class ActivityInforContext : Context
{
    private readonly Property<string> _privateActivityDescriptProperty = new Property<string>();
    private readonly Property<string> _privateRecommondHeroProperty = new Property<string>();
    private readonly Collection<ActiveRewardItemContext> _privateRewardList = new Collection<ActiveRewardItemContext>(false);
    private readonly Property<bool> _privateShowBgProperty = new Property<bool>();

    /// <summary>
    /// A plain string field rather than a Property, so it has no bindable wrapper; OnClickModel
    /// hands its current value to SetModelSize on the star trek page.
    /// </summary>
    public string Indexs = string.Empty;

    public Property<string> ActivityDescriptProperty
    {
        get { return _privateActivityDescriptProperty; }
    }

    public string ActivityDescript
    {
        get { return ActivityDescriptProperty.GetValue(); }
        set { ActivityDescriptProperty.SetValue(value); }
    }

    public Property<string> RecommondHeroProperty
    {
        get { return _privateRecommondHeroProperty; }
    }

    public string RecommondHero
    {
        get { return RecommondHeroProperty.GetValue(); }
        set { RecommondHeroProperty.SetValue(value); }
    }

    public Collection<ActiveRewardItemContext> RewardList
    {
        get { return _privateRewardList; }
    }

    public Property<bool> ShowBgProperty
    {
        get { return _privateShowBgProperty; }
    }

    public bool ShowBg
    {
        get { return ShowBgProperty.GetValue(); }
        set { ShowBgProperty.SetValue(value); }
    }

    public void OnClickModel()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageStarTrek.SetModelSize(Indexs);
    }
}
