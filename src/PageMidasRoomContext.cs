/*
 * View models bound to the Midas room UI. The page context holds the key count, three box contexts
 * and one reward window context. Box and window clicks are routed to the PageMidasRoom instance
 * stored on MainPageMgr's context. Each value is wrapped in an EZData Property that its bound view
 * reads.
 */
using UnityEngine;
using EZData;

public class PageMidasRoomContext : Context {
    public PageMidasRoomContext() {
        // The window context is built once in the constructor and has a private setter, so bound
        // views keep the same instance.
        roomBoxWindowCtx = new MidasBoxWindowContext();
    }

    /// <summary>
    /// PageMidasRoom.RefreshRoomBox fills this collection with three boxes on its first call.
    /// </summary>
    public Collection<MidasRoomBoxContext> BoxesCollection { get; private set; } = new Collection<MidasRoomBoxContext>(false);

    public Property<string> KeyCountProperty { get; } = new Property<string>();

    public string KeyCount {
        get { return KeyCountProperty.GetValue(); }
        set { KeyCountProperty.SetValue(value); }
    }

    public MidasBoxWindowContext roomBoxWindowCtx { get;private set; }
}

public class MidasRoomBoxContext : Context {

    public Property<string> CostKeyProperty { get; } = new Property<string>();

    public string CostKey {
        get { return CostKeyProperty.GetValue(); }
        set { CostKeyProperty.SetValue(value); }
    }

    /// <summary>
    /// RefreshRoomBox sets this on each refresh to the box's position in the collection. Until then
    /// it is 0, which maps to raffle "13".
    /// </summary>
    public int boxIndex;

    public void OnOpenBox() {
        // This requires PageMidasRoom's Awake to have run, since Awake stores the page on
        // MainPageMgr's context.
        MonoSingleton<MainPageMgr>.instance.Context.pageMidasRoom.BringBoxInfoWindow(true,boxIndex);
    }

    public void OnClickOpen() {
        // Forwards with this box's index. The page turns that into a 1-based idx for the request.
        MonoSingleton<MainPageMgr>.instance.Context.pageMidasRoom.OnClickOpen(boxIndex);
    }
}

public class MidasBoxWindowContext : Context {

    public Property<string> TitleProperty { get; } = new Property<string>();

    public string Title
    {
        get { return TitleProperty.GetValue(); }
        set { TitleProperty.SetValue(value); }
    }

    public Collection<MidasBoxRewardContext> MidasBoxItemCollection { get; private set; } = new Collection<MidasBoxRewardContext>(false);

    public void OnClickMask() {
        // Closing passes no index. The default of 0 is ignored because the window is only
        // refreshed on opening.
        MonoSingleton<MainPageMgr>.instance.Context.pageMidasRoom.BringBoxInfoWindow(false);
    }
}

/// <summary>
/// One slot of the six-slot reward window. RefreshBoxInfoWindow sets IsShow, Count and Icon.
/// </summary>
public class MidasBoxRewardContext : Context {

    public string ItemId;

    public System.Action<MidasBoxRewardContext> ActionPressDown;


    public System.Action<MidasBoxRewardContext> ActionPressUp;

    public Property<bool> IsShowProperty { get; } = new Property<bool>();

    public bool IsShow
    {
        get { return IsShowProperty.GetValue(); }
        set { IsShowProperty.SetValue(value); }
    }

    public Property<string> IconProperty { get; } = new Property<string>();

    public string Icon
    {
        get { return IconProperty.GetValue(); }
        set { IconProperty.SetValue(value); }
    }

    public Property<string> CountProperty { get; } = new Property<string>();

    public string Count
    {
        get { return CountProperty.GetValue(); }
        set { CountProperty.SetValue(value); }
    }

    public Property<string> PlayTweenEffectProperty { get; } = new Property<string>();

    public string PlayTweenEffect
    {
        get { return PlayTweenEffectProperty.GetValue(); }
        set { PlayTweenEffectProperty.SetValue(value); }
    }


    /// <summary>
    /// The press handlers forward this slot to optional callbacks and do nothing when a callback is
    /// unset.
    /// </summary>
    public void OnPressDown() {
        if (ActionPressDown != null)
            ActionPressDown(this);
    }

    public void OnPressUp() {
        if (ActionPressUp != null)
            ActionPressUp(this);
    }

}
