/*
 * Shows the end-of-battle result panel for the lord PvE mode once the level manager reports that
 * settlement data is back. On that first frame it hides the fight and mission UI, moves the panel
 * into view, plays a sound and the chest tween, and shows the crystal damage total. BackLobby sets
 * the main page key and then reloads the main GUI scene.
 */
using UnityEngine;
using EZData;

public class LordPVESettlementContext :  Context
{
    #region [绑定属性]  HurtProssction()
    /// <summary>
    /// 伤害值与总伤害比值
    /// </summary>
    private readonly Property<string> _privateHurtNumberProperty = new Property<string>();
    public Property<string> HurtNumberProperty { get { return _privateHurtNumberProperty; } }
    public string HurtNumber
    {
        get { return HurtNumberProperty.GetValue(); }
        set { HurtNumberProperty.SetValue(value); }
    }
    #endregion
    /// <summary>
    /// 返回到领主主城
    /// </summary>
    public void BackLobby()
    {
        // The key is set before the scene load starts.
        MonoSingleton<GameControl>.instance.mainPageKey = MainPageKey.Lord_Pve;
        MonoSingleton<LoadLevelManager>.instance.LoadLevelAsync("MainGUI");
    }
}
public class PageLordPVESettlement : MonoBehaviour
{
    #region
    public NguiRootContext View;
    public LordPVESettlementContext Context;
    /// <summary>
    /// 宝箱飞出的动画
    /// </summary>
    public UIPlayTween upt;
    /// <summary>
    /// One-shot flag so the reveal runs on a single frame, even though IsSettleDateBack stays true.
    /// </summary>
    bool isShowLordPVE = true;
    #endregion

    void Awake()
    {
        Context = new LordPVESettlementContext();
        View.SetContext(Context);
    }

    void Start()
    {
    
    }

    void Update()
    {
        // Waits each frame until settlement data is back, then does the reveal once.
        if (MonoSingleton<LevelManager>.instance.IsSettleDateBack && isShowLordPVE)
        {
            MonoSingleton<UI_Fight>.instance.Hide(true);
            MonoSingleton<UI_Mission>.instance.Hide(true);
            gameObject.transform.localPosition = new Vector3(0, 0, 0);
            Messenger<string>.Broadcast("PlayGameSound", "5");
            if (upt != null)
            {
                // resetOnPlay replays the tween from its start.
                upt.resetOnPlay = true;
                upt.Play(true);
            }

            Context.HurtNumber = MonoSingleton<GameControl>.instance.CrystalHurt.ToString();
            isShowLordPVE = false;
        }
    }
}
