/*
 * Routes a click on a first-pay tag to the first-pay page, passing this item's tagId.
 */
using UnityEngine;

public class FirstPayTagItem : BaseTagItem
{
    public override void OnClickItem()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageNewFirstPay.OnClickTag(tagId);
    }
}
