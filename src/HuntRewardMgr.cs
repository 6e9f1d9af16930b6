/// <summary>
/// Loads hunt rewards; GetMaxFloor treats the number of reward rows as the top floor.
/// </summary>
public class HuntRewardMgr : DataSingleton<HuntRewardMgr>
{
    public override void InitData()
    {
        base.InitData();
        LoadDataSyn("type_hunt_rewards.txt");
    }

    public int GetMaxFloor()
    {
        return IdDataDic.Count;
    }
}
