/// <summary>
/// After the base centering, passes midIndex to the mop-up page if one is assigned.
/// </summary>
public class LoopSelectMopUp : LoopSelect
{
    public PageMopUp page;
    protected override void OnCenter(UnityEngine.GameObject center)
    {
        base.OnCenter(center);
        if (this.page)
        {
            this.page.ChangeAmount(this.midIndex);
        }
    }
}
