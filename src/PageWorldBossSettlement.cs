/*
 * Shows world boss results once. Update waits for LevelManager to report settle data, hides the
 * fight and mission windows, and plays a sound and the page tween. It then fills damage and points
 * into the bound context, and isShow keeps this from repeating.
 */
using UnityEngine;
public class PageWorldBossSettlement : MonoBehaviour
{
    public NguiRootContext View;

    public PageWorldBossSettlementContext Context;

    public UIPlayTween upt;

    private bool isShow = false;

    /// <summary>
    /// Awake. 
    /// </summary>
    private void Awake()
    {
        this.Context = new PageWorldBossSettlementContext();
        this.View.SetContext(this.Context);
        this.InitData();
    }

    public void InitData()
    {
    }


    private void Update()
    {
        if (!isShow && MonoSingleton<LevelManager>.instance.IsSettleDateBack)
        {
            MonoSingleton<UI_Fight>.instance.Hide(true);
            MonoSingleton<UI_Mission>.instance.Hide(true);
            this.gameObject.transform.localPosition = new Vector3(0f, 0f, 0f);
            Messenger<string>.Broadcast("PlayGameSound", "5");
            if (upt != null)
            {
                // resetOnPlay restarts the tween from its start each time it plays.
                upt.resetOnPlay = true;
                upt.Play(true);
            }
            // If the event has already ended, a localized notice replaces the damage and points
            // show 0.
            if (MonoSingleton<LevelManager>.instance.WorldBossIsEnd)
            {
                Context.HurtNumber = DataSingleton<LocalizationMgr>.instance.GetValue("补给之战事件已经结束");
                Context.GetPoint = 0 + string.Empty;
                isShow = true;
                return;
            }
            if (MonoSingleton<LevelManager>.IsExist())
            {
                this.Context.HurtNumber = MonoSingleton<LevelManager>.instance.GetWorldBossTotalDamage();
            }
            int realPoints = MonoSingleton<GameControl>.instance.hurtPoint;

            Debuger.Log("1 :  " + MonoSingleton<GameControl>.instance.hurtPoint + "  2 : " + MonoSingleton<GameControl>.instance.myCurPoint);
            // Zero or negative hurtPoint shows as "0"; for example, -5 gives "0" and 120 gives
            // "120".
            if (realPoints <= 0)
            {
                Context.GetPoint = 0 + string.Empty;
            }
            else
            {
                Context.GetPoint = realPoints + string.Empty;
            }
            isShow = true;
        }
    }


}
