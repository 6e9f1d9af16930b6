/*
 * Holds the bindable state for the guild protoss battle-record page: a list of record rows, the
 * revenge count, the base and looted protoss values, and an empty-list flag. Each value is wrapped
 * in an EZData Property so the UI can bind to it. PageGuildProtossFightRecord fills these values
 * when the page is brought in. BuyRevengeCount checks the daily purchase limit and, if the player
 * confirms, asks the server for another revenge attempt.
 */
using EZData;

public class GuildProtossFightRecordContext : Context
{
    /// <summary>
    /// The collection is created once and never replaced, so UI bindings to PFightRecordList stay
    /// valid. BrushFightRecord clears and refills it rather than assigning a new one.
    /// </summary>
    private readonly Collection<ProtossFightRecordInfor> _privatePFightRecordList = new Collection<ProtossFightRecordInfor>(false);
    public Collection<ProtossFightRecordInfor> PFightRecordList
    {
        get
        {
            return _privatePFightRecordList;
        }
    }
    /// <summary>
    /// The string properties hold UserMgr values exactly as stored, without parsing.
    /// ProtossFightRecordInfor.OnClickFight later parses lootRevengeCount with int.Parse, so it
    /// must be a numeric string.
    /// </summary>
    public string lootRevengeCount
    {
        get
        {
            return lootRevengeCountProperty.GetValue();
        }
        set
        {
            lootRevengeCountProperty.SetValue(value);
        }
    }
    public string baseProtoss
    {
        get
        {
            return baseProtossProperty.GetValue();
        }
        set
        {
            baseProtossProperty.SetValue(value);
        }
    }
    public string lootProtoss
    {
        get
        {
            return lootProtossProperty.GetValue();
        }
        set
        {
            lootProtossProperty.SetValue(value);
        }
    }
    public bool NoData
    {
        get
        {
            return NoDataProperty.GetValue();
        }
        set
        {
            NoDataProperty.SetValue(value);
        }
    }
    #region Properties
    private readonly Property<string> _privatelootRevengeCountProperty = new Property<string>();
    private readonly Property<string> _privatebaseProtossProperty = new Property<string>();
    private readonly Property<string> _privatelootProtossProperty = new Property<string>();
    private readonly Property<bool> _privateNoDataProperty = new Property<bool>();
    public Property<string> lootRevengeCountProperty
    {
        get
        {
            return _privatelootRevengeCountProperty;
        }
    }
    public Property<string> baseProtossProperty
    {
        get
        {
            return _privatebaseProtossProperty;
        }
    }
    public Property<string> lootProtossProperty
    {
        get
        {
            return _privatelootProtossProperty;
        }
    }
    public Property<bool> NoDataProperty
    {
        get
        {
            return _privateNoDataProperty;
        }
    }
    #endregion

    #region Method
    //购买复仇次数
    public void BuyRevengeCount()
    {
        // Compares today's purchases against the VIP allowance. Both are parsed with int.Parse, so
        // both must be numeric strings. With 3 bought and an allowance of 3, the limit box appears
        // and nothing else happens.
        int buyNum = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.buyLootRevengeCount.ToString()));
        int totalNum = int.Parse(DataSingleton<VipMgr>.instance.VipTotalValue(VipKey.buyRevengeCount));
        if (buyNum >= totalNum)
        {
            MonoSingleton<CommonPageMgr>.instance.BringMsgBoxPageOne(string.Empty, DataSingleton<LocalizationMgr>.instance.GetValue("复仇次数的购买今日已达到上限{0}次,请提升VIP等级增加购买次数", totalNum), null, "确定", true, true);
            return;
        }

        // The cost is looked up for the next purchase, so with 2 already bought the 3rd purchase
        // is priced. Request 7231 is sent only from the confirm callback. The page re-reads the
        // count when it receives the buyLootRevengeCount message.
        int costvalue = DataSingleton<BuyPowerMgr>.instance.GetCost(buyNum + 1, BuyPowerKey.lootRevengeCount);
        MonoSingleton<CommonPageMgr>.instance.BringMsgPageWithCost(string.Empty, DataSingleton<LocalizationMgr>.instance.GetValue("是否购买抢夺次数？"), delegate()
        {
            MonoSingleton<HttpRequestControl>.instance.SendRequest("7231", null, true);
        }, DataSingleton<LocalizationMgr>.instance.GetValue("确定"), null, DataSingleton<LocalizationMgr>.instance.GetValue("取消"), true, "2", costvalue + "");
    }
    #endregion
}
