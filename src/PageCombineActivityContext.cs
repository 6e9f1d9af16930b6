/*
 * Holds the bindable state of a combined activity page. It keeps a state number, display texts,
 * two background textures, a reward collection and a Vector3 position for most elements, including
 * the close button, backgrounds, reward row, tab, countdown, button, charge text and description.
 * Each value is exposed both as its EZData binding object and as a typed getter and setter that go
 * through it. OnClickButton forwards to the page object held in MainPageMgr's context, and
 * OnClickBack asks MainPageMgr to close the page.
 */
using UnityEngine;

public class PageCombineActivityContext : EZData.Context
{
    /// <summary>
    /// The state is a plain int; this class gives its values no meaning.
    /// </summary>
    private readonly EZData.Property<int> _privateStateProperty = new EZData.Property<int>();
    private readonly EZData.Property<string> _privateCloseIconProperty = new EZData.Property<string>();
    /// <summary>
    /// Positions are stored as data, so whoever fills the context can move each element without
    /// changing the view.
    /// </summary>
    private readonly EZData.Property<Vector3> _privateClosePosProperty = new EZData.Property<Vector3>();
    private readonly EZData.Property<Vector3> _privateBgPosProperty = new EZData.Property<Vector3>();
    private readonly EZData.Property<Vector3> _privateRewardPosProperty = new EZData.Property<Vector3>();
    private readonly EZData.Property<Vector3> _privateTabPosProperty = new EZData.Property<Vector3>();
    /// <summary>
    /// The countdown is kept as ready-made text; formatting happens wherever it is written.
    /// </summary>
    private readonly EZData.Property<string> _privateTimeDownProperty = new EZData.Property<string>();
    private readonly EZData.Property<Vector3> _privateTimeDownPosProperty = new EZData.Property<Vector3>();
    private readonly EZData.Collection<BaseItemContext> _privateRewards = new EZData.Collection<BaseItemContext>(false);
    private readonly EZData.Property<string> _privateButtonNameProperty = new EZData.Property<string>();
    private readonly EZData.Property<Vector3> _privateButtonPosProperty = new EZData.Property<Vector3>();
    private readonly EZData.Property<Vector3> _privateBg1PosProperty = new EZData.Property<Vector3>();
    /// <summary>
    /// Textures are stored as Texture2D objects, not as names, so the binding receives an already
    /// loaded image.
    /// </summary>
    private readonly EZData.Property<Texture2D> _privateBg1TextureProperty = new EZData.Property<Texture2D>();
    private readonly EZData.Property<string> _privateChargeProperty = new EZData.Property<string>();
    private readonly EZData.Property<Vector3> _privateChargePosProperty = new EZData.Property<Vector3>();
    private readonly EZData.Property<Texture2D> _privateBgTextureProperty = new EZData.Property<Texture2D>();
    private readonly EZData.Property<string> _privateDescriptProperty = new EZData.Property<string>();
    private readonly EZData.Property<Vector3> _privateDesPosProperty = new EZData.Property<Vector3>();
    public PageCombineActivityContext() {
    }
    /// <summary>
    /// Same pair pattern as the other contexts: the binding object, then a typed wrapper over its
    /// GetValue and SetValue.
    /// </summary>
    public EZData.Property<int> StateProperty {
        get {
            return this._privateStateProperty;
        }
    }
    public int State {
        get {
            return this.StateProperty.GetValue();
        }
        set {
            this.StateProperty.SetValue(value);
        }
    }
    public EZData.Property<string> CloseIconProperty {
        get {
            return this._privateCloseIconProperty;
        }
    }
    public string CloseIcon {
        get {
            return this.CloseIconProperty.GetValue();
        }
        set {
            this.CloseIconProperty.SetValue(value);
        }
    }
    public EZData.Property<Vector3> ClosePosProperty {
        get {
            return this._privateClosePosProperty;
        }
    }
    public Vector3 ClosePos {
        get {
            return this.ClosePosProperty.GetValue();
        }
        set {
            this.ClosePosProperty.SetValue(value);
        }
    }
    public EZData.Property<Vector3> BgPosProperty {
        get {
            return this._privateBgPosProperty;
        }
    }
    public Vector3 BgPos {
        get {
            return this.BgPosProperty.GetValue();
        }
        set {
            this.BgPosProperty.SetValue(value);
        }
    }
    public EZData.Property<Vector3> RewardPosProperty {
        get {
            return this._privateRewardPosProperty;
        }
    }
    public Vector3 RewardPos {
        get {
            return this.RewardPosProperty.GetValue();
        }
        set {
            this.RewardPosProperty.SetValue(value);
        }
    }
    public EZData.Property<Vector3> TabPosProperty {
        get {
            return this._privateTabPosProperty;
        }
    }
    public Vector3 TabPos {
        get {
            return this.TabPosProperty.GetValue();
        }
        set {
            this.TabPosProperty.SetValue(value);
        }
    }
    public EZData.Property<string> TimeDownProperty {
        get {
            return this._privateTimeDownProperty;
        }
    }
    public string TimeDown {
        get {
            return this.TimeDownProperty.GetValue();
        }
        set {
            this.TimeDownProperty.SetValue(value);
        }
    }
    public EZData.Property<Vector3> TimeDownPosProperty {
        get {
            return this._privateTimeDownPosProperty;
        }
    }
    public Vector3 TimeDownPos {
        get {
            return this.TimeDownPosProperty.GetValue();
        }
        set {
            this.TimeDownPosProperty.SetValue(value);
        }
    }
    /// <summary>
    /// The reward collection is created with false like the other collections and has no setter;
    /// callers change its contents, never the collection itself.
    /// </summary>
    public EZData.Collection<BaseItemContext> Rewards {
        get {
            return this._privateRewards;
        }
    }
    public EZData.Property<string> ButtonNameProperty {
        get {
            return this._privateButtonNameProperty;
        }
    }
    public string ButtonName {
        get {
            return this.ButtonNameProperty.GetValue();
        }
        set {
            this.ButtonNameProperty.SetValue(value);
        }
    }
    public EZData.Property<Vector3> ButtonPosProperty {
        get {
            return this._privateButtonPosProperty;
        }
    }
    public Vector3 ButtonPos {
        get {
            return this.ButtonPosProperty.GetValue();
        }
        set {
            this.ButtonPosProperty.SetValue(value);
        }
    }
    public EZData.Property<Vector3> Bg1PosProperty {
        get {
            return this._privateBg1PosProperty;
        }
    }
    public Vector3 Bg1Pos {
        get {
            return this.Bg1PosProperty.GetValue();
        }
        set {
            this.Bg1PosProperty.SetValue(value);
        }
    }
    public EZData.Property<Texture2D> Bg1TextureProperty {
        get {
            return this._privateBg1TextureProperty;
        }
    }
    public Texture2D Bg1Texture {
        get {
            return this.Bg1TextureProperty.GetValue();
        }
        set {
            this.Bg1TextureProperty.SetValue(value);
        }
    }
    public EZData.Property<string> ChargeProperty {
        get {
            return this._privateChargeProperty;
        }
    }
    public string Charge {
        get {
            return this.ChargeProperty.GetValue();
        }
        set {
            this.ChargeProperty.SetValue(value);
        }
    }
    public EZData.Property<Vector3> ChargePosProperty {
        get {
            return this._privateChargePosProperty;
        }
    }
    public Vector3 ChargePos {
        get {
            return this.ChargePosProperty.GetValue();
        }
        set {
            this.ChargePosProperty.SetValue(value);
        }
    }
    public EZData.Property<Texture2D> BgTextureProperty {
        get {
            return this._privateBgTextureProperty;
        }
    }
    public Texture2D BgTexture {
        get {
            return this.BgTextureProperty.GetValue();
        }
        set {
            this.BgTextureProperty.SetValue(value);
        }
    }
    public EZData.Property<string> DescriptProperty {
        get {
            return this._privateDescriptProperty;
        }
    }
    public string Descript {
        get {
            return this.DescriptProperty.GetValue();
        }
        set {
            this.DescriptProperty.SetValue(value);
        }
    }
    public EZData.Property<Vector3> DesPosProperty {
        get {
            return this._privateDesPosProperty;
        }
    }
    public Vector3 DesPos {
        get {
            return this.DesPosProperty.GetValue();
        }
        set {
            this.DesPosProperty.SetValue(value);
        }
    }
    /// <summary>
    /// This depends on MainPageMgr's context already holding the activity page object.
    /// </summary>
    public void OnClickButton()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageCombineActivity.OnClickButton();
    }

    public void OnClickBack()
    {
        // Closing passes false to the manager's open/close call, the same way the climb tower page
        // closes.
        MonoSingleton<MainPageMgr>.instance.BringPageCombineActivity(false);
    }
}
