/// <summary>
/// 每日任务
/// </summary>
public class DailyTaskMgr : DataSingleton<DailyTaskMgr>
{
    public override void InitData()
    {
        base.InitData();

        // Reads the daily task table after the base initialization.
        LoadDataSyn("type_dailyTask.txt");
    } 
}
