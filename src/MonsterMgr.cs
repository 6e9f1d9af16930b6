/// <summary>
/// Data table manager that loads type_monster.txt through LoadDataSyn after the base
/// initialisation.
/// </summary>
public class MonsterMgr : DataSingleton<MonsterMgr>
{
    public MonsterMgr()
    {
    }

    public override void InitData()
    {
        base.InitData();

        LoadDataSyn("type_monster.txt");
    }

  

}
