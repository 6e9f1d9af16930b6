/*
 * As an event, refreshes the fight avatar grid. With isRefreshAll set it refreshes everything;
 * otherwise it refreshes only the name passed to the named overload. With isTeachActive set, the
 * named overload also adds teaching entries for skill buttons 2 and 3. The plain overload only
 * does the full refresh.
 */
using UnityEngine;

/// <summary>
/// 刷新战斗按钮
/// </summary>
public class TeachRefreshFightButtons : EventBase {
    public bool isTeachActive;
    public bool isRefreshAll = true;

    public override void BeginEvent()
    {
        base.BeginEvent();
        if (isRefreshAll)
        {
            MonoSingleton<UI_Fight>.instance.RefreshAvatarGrid(true);
        }
    }

    public override void BeginEvent(string name)
    {
        base.BeginEvent();
        if (isRefreshAll)
        {
            MonoSingleton<UI_Fight>.instance.RefreshAvatarGrid(true);
        }
        else {
            MonoSingleton<UI_Fight>.instance.RefreshAvatarGrid(false,name);
        }
        if (isTeachActive) {
            //学习技能2
            MonoSingleton<UI_Fight>.instance.AddTeachFightButton("1_play2_s1", MonoSingleton<UI_Fight>.instance.skillBtn2, true, false);
            //学习技能3
            MonoSingleton<UI_Fight>.instance.AddTeachFightButton("1_play3_s1", MonoSingleton<UI_Fight>.instance.skillBtn3, true, false);
        }
    }
}
