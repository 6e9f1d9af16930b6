/// <summary>
/// Data table manager that loads type_medicalhouse.txt through LoadDataSyn after the base
/// initialisation.
/// </summary>
public class MedicalHouseMgr : DataSingleton<MedicalHouseMgr>
{
    public MedicalHouseMgr()
    {
    }

    public override void InitData()
    {
        base.InitData();

        LoadDataSyn("type_medicalhouse.txt");
    }
    
}
