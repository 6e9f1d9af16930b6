/*
 * Bound context for the reward title popup, with a Title text and an OK button that calls
 * BringRewardTitle with false, an empty title and "1".
 */
using UnityEngine;
using EZData;

public class RewardTitleCtx : EZData.Context
{
    private readonly EZData.Property<string> _privateTitleProperty = new EZData.Property<string>();
    public EZData.Property<string> TitleProperty
    {
        get { return this._privateTitleProperty; }

    }

    public string Title
    {
        get { return this.TitleProperty.GetValue(); }

        set { this.TitleProperty.SetValue(value); }

    }

    public void OnClickOK()
    {
        MonoSingleton<MainPageMgr>.instance.BringRewardTitle(false, string.Empty, "1");
    }
}
