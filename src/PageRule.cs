/*
 * Shows a rules page: on Awake it takes the shared rule context from the main page manager, and
 * before each bring-in it writes its inspector-set title and text into that context's bound
 * properties.
 */
using UnityEngine;
using EZData;

public class PageRuleContext : Context
{
    #region 属性

    private readonly Property<string> _privateTitleProperty = new Property<string>();
    private readonly Property<string> _privateTextProperty = new Property<string>();
    public Property<string> TitleProperty { get { return _privateTitleProperty; } }

    public string Title { get { return TitleProperty.GetValue(); } set { TitleProperty.SetValue(value); } }
    public Property<string> TextProperty { get { return _privateTextProperty; } }

    public string Text { get { return TextProperty.GetValue(); } set { TextProperty.SetValue(value); } }


    #endregion



}

public class PageRule : TweenPage
{
    public PageRuleContext Context;

    public string title;

    public string text;

    protected override void Awake()
    {
        base.Awake();

        this.Context = MainPageMgr.instance.Context.pageRuleCtx;
    }

    protected override void OnPreBringIn()
    {
        base.OnPreBringIn();

        // The context is shared, so the rule page brought in last decides what is shown.
        this.Context.Title = this.title;

        this.Context.Text = this.text;
    }
}
