/*
 * Shows the popup that appears after an equipment advance. On bring-in it plays the
 * ascending-order sound and fills its context from eid, which must be set beforehand. A mask click
 * asks the main page manager to close the popup before the base mask handling runs.
 */
using UnityEngine;

public class PageEquipAdvanceSuccess : TweenPage
{
    public PageEquipAdvanceSuccessContext Context;
    public string eid;
    protected override void Awake()
    {
        base.Awake();
        MonoSingleton<MainPageMgr>.instance.Context.pageEquipAdvanceSuccess = this;
        Context = MonoSingleton<MainPageMgr>.instance.Context.pageEquipAdvanceSuccessCtx;
    }

    void Start()
    {
    }

    protected override void OnPreBringIn()
    {
        Messenger<LobbyAudioType, bool>.Broadcast("PlayLobbyAudio", LobbyAudioType.EquipAscendingOrder, true);
        base.OnPreBringIn();
        DataSingleton<UserEquipMgr>.instance.AssemblyEquipCtx(Context, eid);
    }

    public override bool OnClickMask()
    {
        MonoSingleton<MainPageMgr>.instance.BringPageEquipAdvanceSuccess(false, eid);
        return base.OnClickMask();
    }

    void Update()
    {
    }
}
