/*
 * Button handlers for the advance-success popup: OK acts like a mask click on that page, and the
 * item opens the get-info view for ecid.
 */
using EZData;
using UnityEngine;

public class PageEquipAdvanceSuccessContext : EquipCtx
{
    public PageEquipAdvanceSuccessContext() { }
    public void OnClickOK()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageEquipAdvanceSuccess.OnClickMask();
    }

    public void OnClickItem()
    {
        MonoSingleton<MainPageMgr>.instance.GotoGetInfo(ecid);
    }
}
