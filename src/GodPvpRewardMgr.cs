/// <summary>
/// Loads the type_battle_Rewards.txt table through LoadDataSyn after the base initialization.
/// </summary>
public class GodPvpRewardMgr : DataSingleton<GodPvpRewardMgr>
{
    public override void InitData()
    {
        base.InitData();

        LoadDataSyn("type_battle_Rewards.txt");
    }
}
