/*
 * Advance-slot item whose click passes itself to the blacksmith page's advance-box handler.
 */
using UnityEngine;
using EZData;
public class AdvanceItem : BlacksmithItem
{
    public void OnClick()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageBlacksmith.OnClickAdvanceBox(this);
    }
}
