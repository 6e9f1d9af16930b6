/*
 * Bindable data for the first-pass popup: two item slots created once in the constructor and
 * exposed read-only, a progress value, its display text and a tip. OnClickBack closes the page
 * through CommonPageMgr. When the current mission is 10101, it also broadcasts DelayActiveBtn with
 * that ID.
 */
using UnityEngine;
using EZData;

public class PageFirstPassContext : Context {
    public PageFirstPassContext() {
        item1 = new BaseItemContext();
        item2 = new BaseItemContext();
    }

    /// <summary>
    /// The setters are private, so the page can only change these objects' fields and cannot
    /// replace the objects themselves.
    /// </summary>
    public BaseItemContext item1 { get; private set; }
    public BaseItemContext item2 { get; private set; }

    private readonly Property<float> _privateProgressProperty = new Property<float>();
    public Property<float> ProgressProperty { get { return _privateProgressProperty; } }
    public float Progress { get { return ProgressProperty.GetValue(); } set { ProgressProperty.SetValue(value); } }

    private readonly Property<string> _privateProgressTexProperty = new Property<string>();
    public Property<string> ProgressTexProperty { get { return _privateProgressTexProperty; } }
    public string ProgressTex { get { return ProgressTexProperty.GetValue(); } set { ProgressTexProperty.SetValue(value); } }

    private readonly Property<string> _privateTipProperty = new Property<string>();
    public Property<string> TipProperty { get { return _privateTipProperty; } }
    public string Tip { get { return TipProperty.GetValue(); } set { TipProperty.SetValue(value); } }

    public void OnClickBack() {
        MonoSingleton<CommonPageMgr>.instance.pageFirstPass.OnClickBack();

		// The broadcast happens after the page's close call and only for mission 10101.
		if (MonoSingleton<GameControl>.instance.missionId == "10101") {
			Messenger<string>.Broadcast ("DelayActiveBtn", "10101");
		}
    }


}
