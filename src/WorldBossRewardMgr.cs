/// <summary>
/// Loads the world boss reward table from type_worldBoss.txt when initialized.
/// </summary>
public class WorldBossRewardMgr : DataSingleton<WorldBossRewardMgr>
{
    public override void InitData()
    {
        base.InitData();
        LoadDataSyn("type_worldBoss.txt");
    }
}
