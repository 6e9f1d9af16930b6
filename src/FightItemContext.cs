/// <summary>
/// Slot model for one hero on the PVP fight page, taking everything from HeroBottomCtx.
/// </summary>
public class FightItemContext : HeroBottomCtx
{
}
