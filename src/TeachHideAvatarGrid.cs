/*
 * As an event, hides fight avatar portraits and forwards isHideAllAvatar to HideAvatarGrid. The
 * named overload passes its name along, and the plain overload passes null.
 */
using UnityEngine;

/// <summary>
/// 隐藏战斗英雄画像
/// </summary>
public class TeachHideAvatarGrid : EventBase
{
    public bool isHideAllAvatar;

    public override void BeginEvent()
    {
        base.BeginEvent();
        MonoSingleton<UI_Fight>.instance.HideAvatarGrid(isHideAllAvatar, null);
    }

    public override void BeginEvent(string name)
    {
        base.BeginEvent();
        MonoSingleton<UI_Fight>.instance.HideAvatarGrid(isHideAllAvatar, name);
    }
}
