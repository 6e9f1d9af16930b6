/*
 * Shows the boss-fight result. PageBossRobSettlementContext exposes the points text and a
 * BackLobby action that loads MainGUI asynchronously, and PageBossRobSettlement binds that context
 * in Awake. Update waits for LevelManager.IsSettleDateBack, then a single time hides the fight UI,
 * moves the page to the origin, plays sound "5" and the tween, and shows either the localized
 * "event ended" text or GameControl.hurtPoint.
 */
using EZData;
using UnityEngine;

/// <summary>
/// 上下文
/// </summary>
public class PageBossRobSettlementContext : Context
{
    private readonly Property<string> _privateGetPointProperty = new Property<string>();
    #region Context Accessors

    public Property<string> GetPointProperty { get { return _privateGetPointProperty; } }
    public string GetPoint
    {
        get { return GetPointProperty.GetValue(); }
        set { GetPointProperty.SetValue(value); }
    }

    #endregion
    #region Client code
    public void BackLobby()
    {
        MonoSingleton<LoadLevelManager>.instance.LoadLevelAsync("MainGUI");
    }
    #endregion Client code

}


/// <summary>
/// 结算界面
/// </summary>
public class PageBossRobSettlement : MonoBehaviour
{
    public NguiRootContext View;
    public PageBossRobSettlementContext Context;

    public UIPlayTween upt;

    void Awake()
    {
        Context = new PageBossRobSettlementContext();
        
        View.SetContext(Context);
    }

    private bool isShow = false;

    void Update()    {

        // isShow is set in both branches, so this block runs only on the first frame after settle
        // data arrives.
        if (!isShow && MonoSingleton<LevelManager>.instance.IsSettleDateBack)
        {
            MonoSingleton<UI_Fight>.instance.Hide(true);
            gameObject.transform.localPosition = new Vector3(0, 0, 0);
            
            Messenger<string>.Broadcast("PlayGameSound", "5");
            if (upt != null)
            {
                // resetOnPlay makes the tween start again from its beginning.
                upt.resetOnPlay = true;
                upt.Play(true);
            }
            if (MonoSingleton<LevelManager>.instance.WorldBossIsEnd)
            {   
                Context.GetPoint = DataSingleton<LocalizationMgr>.instance.GetValue("补给之战事件已经结束");
                isShow = true;
            }
            else
            {
                int myGetPoint = MonoSingleton<GameControl>.instance.hurtPoint;
                Debuger.Log("1 :  "+ MonoSingleton<GameControl>.instance.hurtPoint + "  2 : " + MonoSingleton<GameControl>.instance.myCurPoint);
                // Zero or negative points display as "0".
                if (myGetPoint <= 0)
                {
                    Context.GetPoint = 0 + string.Empty;
                }
                else
                {
                    Context.GetPoint = myGetPoint + string.Empty; 
                }
                isShow = true;
            }


        }

    }
}
