/// <summary>
/// Totals experience from items 121102, 121103 and 121104. Each held count is multiplied by the exp
/// column of that item's row; items not held or without a row add 0.
/// </summary>
public class ExpMedicalMgr : DataSingleton<ExpMedicalMgr>
{
    public override void InitData()
    {
        base.InitData();

        LoadDataSyn("type_expadd.txt");
    }


    public int GetAllExp()
    {
        int allExp = 0;
        allExp += GetExp("121102");
        allExp += GetExp("121103");
        allExp += GetExp("121104");
        return allExp;
    }

    public int GetExp(string itemId)
    {
        int ctn = DataSingleton<UserMgr>.instance.GetItemCtn(itemId);
        if (ctn <= 0)
        {
            return 0;
        }
        if (HasID(itemId))
        {
            int exp = int.Parse(_GetValueByPropertyName(itemId, ExpMedicalKey.exp.ToString()));
            return exp * ctn;
        }
        else
        {
            return 0;
        }

    }
}
