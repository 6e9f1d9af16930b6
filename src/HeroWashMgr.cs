/// <summary>
/// Loads the hero wash table from type_heroWash.txt on init.
/// </summary>
public class HeroWashMgr : DataSingleton<HeroWashMgr>
{
    public override void InitData()
    {
        base.InitData();
        LoadDataSyn("type_heroWash.txt");
    }
}
