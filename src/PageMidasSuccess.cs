/*
 * Shows the Midas result panel. Its singleton page waits for the level manager to report
 * settlement data, then on one frame hides the fight UI, moves the panel into view, plays both
 * tweens, restarts the effect and fills the key count and the item name and description for data
 * id "12". The context's press handlers show a tip for the same id while held and hide it on
 * release, and BackLobby returns to the Midas main page.
 */
using UnityEngine;
using EZData;

public class MidasSuccessContext : Context
{
    #region [绑定属性] KeyNumber()
    private readonly Property<string> _privateKeyNumberProperty = new Property<string>();
    public Property<string> KeyNumberProperty { get { return _privateKeyNumberProperty; } }
    public string KeyNumber
    {
        get { return KeyNumberProperty.GetValue(); }
        set { KeyNumberProperty.SetValue(value); }
    }
    #endregion
    #region [绑定属性] EquipName()
    private readonly Property<string> _privateEquipNameProperty = new Property<string>();
    public Property<string> EquipNameProperty { get { return _privateEquipNameProperty; } }
    public string EquipName
    {
        get { return EquipNameProperty.GetValue(); }
        set { EquipNameProperty.SetValue(value); }
    }
    #endregion
    #region [绑定属性] EquipDescript()
    private readonly Property<string> _privateEquipDescriptProperty = new Property<string>();
    public Property<string> EquipDescriptProperty { get { return _privateEquipDescriptProperty; } }
    public string EquipDescript
    {
        get { return EquipDescriptProperty.GetValue(); }
        set { EquipDescriptProperty.SetValue(value); }
    }
    #endregion
    /// <summary>
    /// 返回到领主主城
    /// </summary>
    public void BackLobby()
    {
        // The main page key is chosen before the scene load so the lobby knows which page to open.
        MonoSingleton<GameControl>.instance.mainPageKey = MainPageKey.Midas;
        MonoSingleton<LoadLevelManager>.instance.LoadLevelAsync("MainGUI");
    }

    public void OnPressUp()
    {
        // Release hides the tip shown by OnPressDown.
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(false, string.Empty, PressDirection.Top, PressShowType.Custom, string.Empty);
    }
    public void OnPressDown()
    {
        // Shows the tip for the same data id used for the item name and description in Update.
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(true, "12", PressDirection.Top, PressShowType.Custom, string.Empty);
    }
}
public class PageMidasSuccess : MonoSingleton<PageMidasSuccess>
{
    #region
    public NguiRootContext View;
    public MidasSuccessContext Context;
    /// <summary>
    /// 界面出现的动画
    /// </summary>
    public UIPlayTween tween;
    /// <summary>
    /// 物品的动画
    /// </summary>
    public UIPlayTween ItemTween;
    /// <summary>
    /// 特效
    /// </summary>
    public GameObject Effect;
    /// <summary>
    /// Cleared after the reveal so the panel is filled only once.
    /// </summary>
    bool ShowMidasPlan = true;
    #endregion

    void Awake()
    {
        Context = new MidasSuccessContext();
        View.SetContext(Context);
    }
    protected override void OnRelease()
    {
        base.OnRelease();
    }
    void Start()
    {

    }
    void Update()
    {
        // Nothing happens until settlement data is back, and the flag below limits the reveal to
        // one run.
        if (MonoSingleton<LevelManager>.instance.IsSettleDateBack)
        {
            if (ShowMidasPlan)
            {
                MonoSingleton<UI_Fight>.instance.Hide(true);
                MonoSingleton<UI_Mission>.instance.Hide(true);
                gameObject.transform.localPosition = new Vector3(0, 0, 0);
                if (tween != null)
                {
                    tween.Play(true);
                }
                if (ItemTween != null)
                {
                    ItemTween.Play(true);
                } if (Effect != null)
                {
                    // Turning the effect off and on again makes Unity send its components OnEnable
                    // again, so it restarts even if it was already active.
                    Effect.SetActive(false);
                    Effect.SetActive(true);
                }
                Messenger<string>.Broadcast("PlayGameSound", "5");
                // The key count is read when settlement is shown and is not refreshed afterwards.
                Context.KeyNumber = (MonoSingleton<LevelManager>.instance.KeyNumber).ToString();
                Context.EquipName = Tools.GetNameByDataId("12");
                Context.EquipDescript = Tools.GetDesByDataId("12");
                ShowMidasPlan = false;
            }

        }
    }
}
