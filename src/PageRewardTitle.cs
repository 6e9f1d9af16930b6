/*
 * Shows a title label whose text and colour come from Init. Init stores both values, OnPreBringIn
 * colours the label from the resource string through Tools.SetTitleColor and then sets the text,
 * and OnPreBringOut clears both, so Init has to run before each bring-in.
 */
using UnityEngine;

public class PageRewardTitle : TweenPage
{

    public UILabel title;

    public RewardTitleCtx Context;

    private string titleName;
    private string resource;


    protected override void Awake()
    {
        base.Awake();
        MonoSingleton<MainPageMgr>.instance.Context.pageRewardTitle = this;
        Context = MonoSingleton<MainPageMgr>.instance.Context.rewardTitleCtx;
    }

    public void Init(string title, string resource)
    {
        this.titleName = title;
        this.resource = resource;
    }

    protected override void OnPreBringIn()
    {
        base.OnPreBringIn();
        Tools.SetTitleColor(this.resource, ref title);
        title.text = titleName;
    }

    protected override void OnPreBringOut()
    {
        base.OnPreBringOut();
        this.titleName = string.Empty;
        this.resource = string.Empty;
    }

}
