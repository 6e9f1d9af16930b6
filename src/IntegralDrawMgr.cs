/// <summary>
/// Data table manager that loads type_integraldraw.txt through LoadDataSyn after the base
/// initialisation.
/// </summary>
public class IntegralDrawMgr : DataSingleton<IntegralDrawMgr>
{
    public IntegralDrawMgr()
    {
    }
    
    public override void InitData()
    {
        base.InitData();

        LoadDataSyn("type_integraldraw.txt");
    }
    
}
