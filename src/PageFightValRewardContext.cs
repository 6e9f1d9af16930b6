/*
 * Bindable data for the reward page: the row collection the page fills after sorting, the
 * remaining-time text, and the flag that decides whether the countdown is shown.
 */
using UnityEngine;
using EZData;

public class PageFightValRewardContext : Context {
    private readonly Collection<FightValRewardItem> _privateItems = new Collection<FightValRewardItem>(false);
    public Collection<FightValRewardItem> Items { get { return _privateItems; } }
    private readonly Property<string> _privateRemainTimeProperty = new Property<string>();
    public Property<string> RemainTimeProperty { get { return _privateRemainTimeProperty; } }
    public string RemainTime { get { return RemainTimeProperty.GetValue(); } set { RemainTimeProperty.SetValue(value); } }
    /// <summary>
    /// The page's Update also checks this flag, so while it is false RemainTime is not refreshed
    /// and keeps its last value.
    /// </summary>
    private readonly Property<bool> _privateIsShowTimeProperty = new Property<bool>();
    public Property<bool> IsShowTimeProperty { get { return _privateIsShowTimeProperty; } }
    public bool IsShowTime { get { return IsShowTimeProperty.GetValue(); } set { IsShowTimeProperty.SetValue(value); } }
}
