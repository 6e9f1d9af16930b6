/// <summary>
/// 装备消耗
/// </summary>
public class EquipConsumeMgr : DataSingleton<EquipConsumeMgr>
{
    public override void InitData()
    {
        base.InitData();

        LoadDataSyn("type_equipConsume.txt");
    } 

    //根据装备穿ID获得消耗
    public int GetConsume(string eid,EquipConsumeKey equipConsumeKey)
    {
        // Resolves in hops: the user equipment id gives a cid, the equipment table gives that
        // cid's color, and the color is the row id here whose requested column is parsed as int.
        string cid = DataSingleton<UserEquipMgr>.instance._GetValueByPropertyName(eid, UserEquipKey.cid.ToString());
        string color = DataSingleton<EquipMgr>.instance._GetValueByPropertyName(cid, EquipKey.color.ToString());
        return int.Parse( _GetValueByPropertyName(color, equipConsumeKey.ToString()));
    }
}
