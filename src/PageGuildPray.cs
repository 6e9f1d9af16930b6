/*
 * Drives the guild pray page: it fills the shared GuildPrayContext from guild, user and table data
 * and reacts to messenger events. BrushGuildPrayInfor is the main refresh; it runs before the page
 * is brought in, after a successful pray and after an IAP purchase. It fills the three pray tiers,
 * rebuilds the four chest rewards through BindQFRewards and composes the material text. Listeners
 * are added in Awake and removed in OnDestroy, and the page stores itself on the main context so
 * reward entries can call ShowRewardTips.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using EZData;
public class PageGuildPray : TweenPage
{
    private GuildPrayContext guildPrayContext;
    /// <summary>
    /// Chest objects placed along the progress bar; BindQFRewards indexes 0 to 3, so this list
    /// needs at least four entries.
    /// </summary>
    public List<GameObject> Chests;

    protected override void Awake()
    {
        base.Awake();
        // Uses the context instance held by MainPageMgr, so this page and the bound UI share it.
        // Registering the page on the next line lets PrayPRewardInfor reach ShowRewardTips.
        this.guildPrayContext=MonoSingleton<MainPageMgr>.instance.Context.guildPrayContext;
        MonoSingleton<MainPageMgr>.instance.Context.pageGuildPray = this;
        Messenger<string>.AddListener("GuildPraySuccess", this.GuildPraySuccess);
        Messenger.AddListener("UpdateGuildQFRewards", this.UpdateGuildQFRewards);
        Messenger.AddListener("OnBuyIAP", this.DealWithActivityVipData);
    }

    void OnDestroy()
    {
        // Removes exactly the handlers added in Awake; without this, the static messenger would
        // keep calling into a destroyed page.
        Messenger<string>.RemoveListener("GuildPraySuccess", this.GuildPraySuccess);
        Messenger.RemoveListener("UpdateGuildQFRewards", this.UpdateGuildQFRewards);
        Messenger.RemoveListener("OnBuyIAP", this.DealWithActivityVipData);
    }

    void DealWithActivityVipData() {
        this.BrushGuildPrayInfor();
    }

    private void UpdateGuildQFRewards()
    {
        this.BindQFRewards();
    }

    /// <summary>
    /// Rebuilds the four chest rewards from the guild level and today's bless progress. The level
    /// comes from contribution, and stage5 of that level is the full bar. Each stage threshold sets
    /// its chest's x position on an 800-unit bar that starts at -400. With stage5 at 60 and stage2
    /// at 30, chest 1 sits at -400 + 800 * 0.5 = 0.
    /// </summary>
    void BindQFRewards()
    {
        this.guildPrayContext.RewardList.Clear();
        List<PrayPRewardInfor> pRewardList = new List<PrayPRewardInfor>();
        // Contribution must be a numeric string because int.Parse throws otherwise, whereas
        // blessProgress just below falls back to 0 when it is empty.
        int contri = int.Parse(DataSingleton<GuildMgr>.instance.GetValue(GuildKey.contribution));
        int lvl = DataSingleton<TypeGuildMgr>.instance.GuildLevelByContribution(contri);
        float qfStage5 = float.Parse(DataSingleton<GuildQfJDMgr>.instance._GetValueByPropertyName(lvl.ToString(), GuildQfJDKey.stage5));
        int blessProgress = string.IsNullOrEmpty(DataSingleton<GuildMgr>.instance.GetValue(GuildKey.blessProgress)) ? 0 : int.Parse(DataSingleton<GuildMgr>.instance.GetValue(GuildKey.blessProgress));
        this.guildPrayContext.GuildPrayTip = DataSingleton<LocalizationMgr>.instance.GetValue("今日全员签到进度:{0}", blessProgress);
        this.guildPrayContext.QFJDTotal = qfStage5.ToString();
        // int divided by float gives float division, so 45 / 60 yields 0.75 rather than 0.
        this.guildPrayContext.Progress = blessProgress / qfStage5;
        for (int j = 0; j < 4; j++)
        {
            var p = new PrayPRewardInfor();
            Debug.Log("GuildQfJDMgr.instance.GuildQFJDRewards=" + DataSingleton<GuildQfJDMgr>.instance.GuildQFJDRewards);
            // GuildQFJDRewards is read one character per stage, and character j equal to "1" marks
            // stage j+1 as already claimed. It needs at least four characters or Substring throws.
            p.IsGotReward = DataSingleton<GuildQfJDMgr>.instance.GuildQFJDRewards.Substring(j, 1) == "1";
            p.ChestIcon = p.IsGotReward ? "chest_08" : "chest_07";
            int qf_jd_stage = int.Parse(DataSingleton<GuildQfJDMgr>.instance._GetValueByPropertyName(lvl.ToString(), "stage" + (j + 1)));
            // A threshold equal to stage5 puts the chest at x = 400, the right end of the bar.
            Chests[j].transform.localPosition = new Vector3(-400 + (800) * (qf_jd_stage / qfStage5), 0, 0);
            p.ppNumber = (qf_jd_stage).ToString();
            p.Stage = (j + 1).ToString();
            // A chest is marked claimable (RewardEffect "1") once progress reaches its threshold
            // and it is not yet claimed. PrayPRewardInfor treats any non-empty RewardEffect as
            // claimable.
            if (blessProgress >= qf_jd_stage && !p.IsGotReward)
            {
                p.RewardEffect = "1";
            }
            else
            {
                p.RewardEffect = string.Empty;
            }
            pRewardList.Add(p);
        }
        // Fills the cleared bound list from the freshly built one through a coroutine with a delay
        // argument of 0, so the bindings see the list empty until that copy runs.
        StartCoroutine(Tools.DelayCopyContextList<PrayPRewardInfor>(pRewardList, guildPrayContext.RewardList, 0));
    }
    void GuildPraySuccess(string Types)
    {
        BrushGuildPrayInfor();       
        MonoSingleton<MainPageMgr>.instance.BringPageGetReward(true, GetPrayGoodList(Types));
    }
    public override void OnClickBack()
    {
        base.OnClickBack();
        MonoSingleton<MainPageMgr>.instance.BringPageGuildPray(false);
        MonoSingleton<HttpRequestControl>.instance.SendHeartBeat(true);
    }
    public void TipsInfor(string ItemID)
    {
        this.guildPrayContext.EquipName = Tools.GetNameByDataId(ItemID);
        this.guildPrayContext.EquipDescript = Tools.GetDesByDataId(ItemID);       
    }
    protected override void OnBringIn()
    {
        base.OnBringIn();       
    }
    /// <summary>
    /// floor is the chest's stage number, 1 to 4. Entries are rebuilt only when turning tips on
    /// from an off state, and hiding just clears the flag. The reward column is comma-separated
    /// itemId&amp;count pairs, so "a&amp;3,b&amp;1" becomes two items.
    /// </summary>
    public void ShowRewardTips(int floor,bool isShow)
    {
        if (isShow&&guildPrayContext.IsShowRewardTips != isShow)
        {
            int contri = int.Parse(DataSingleton<GuildMgr>.instance.GetValue(GuildKey.contribution));
            int lvl = DataSingleton<TypeGuildMgr>.instance.GuildLevelByContribution(contri);
            string Rewards = DataSingleton<GuildQfJDMgr>.instance._GetValueByPropertyName(lvl.ToString(), "reward" + floor);
            guildPrayContext.HuntRewardItemCollection.Clear();
            for (var i = 0; i < Rewards.Split(',').Length; i++)
            {
                HuntRewardItem huntRewardItem = new HuntRewardItem();
                huntRewardItem.IsShow = true;
                string itemId = Rewards.Split(',')[i].Split('&')[0];
                string count = Rewards.Split(',')[i].Split('&')[1];
                huntRewardItem.Icon = Tools.GetIconByDataId(itemId);
                huntRewardItem.ItemName = Tools.GetNameByDataId(itemId);
                huntRewardItem.Count = count;
                guildPrayContext.HuntRewardItemCollection.Add(huntRewardItem);
            }
        }   
        guildPrayContext.IsShowRewardTips = isShow;
    }
    /// <summary>
    /// Refreshes before the page is brought in, so it opens with current values.
    /// </summary>
    protected override void OnPreBringIn()
    {
        base.OnPreBringIn();
        this.BrushGuildPrayInfor();
    }
    
    /// <summary>
    /// Builds the two reward items of a pray type from its output1 and output2 columns, each in
    /// itemId&amp;amount form. The id becomes CID and the amount is shown with an "X" prefix, so
    /// "a&amp;20" gives CID a and Amount X20.
    /// </summary>
    private List<BaseItemContext> GetPrayGoodList(string Types)
    {
        List<BaseItemContext> GoodList = new List<BaseItemContext>();
        string output1 = DataSingleton<TypeGuildqfMgr>.instance._GetValueByPropertyName(Types, TypeGuildqfKey.output1.ToString());
        string output2 = DataSingleton<TypeGuildqfMgr>.instance._GetValueByPropertyName(Types, TypeGuildqfKey.output2.ToString());
        BaseItemContext g1 = new BaseItemContext();
        g1.CID = output1.Split('&')[0];
        g1.Amount = "X" + GetPrayGoodNumber(Types, TypeGuildqfKey.output1);
        GoodList.Add(g1);
        BaseItemContext g2 = new BaseItemContext();
        g2.CID = output2.Split('&')[0];
        g2.Amount = "X" + GetPrayGoodNumber(Types, TypeGuildqfKey.output2);
        GoodList.Add(g2);
        return GoodList;
    }

    /// <summary>
    /// Reads the column again and parses the part after '&amp;'; it throws if that part is missing
    /// or is not an integer.
    /// </summary>
    private int GetPrayGoodNumber(string TypeId, TypeGuildqfKey tf)
    {
        int Numbers = 0;
        string outPut = DataSingleton<TypeGuildqfMgr>.instance._GetValueByPropertyName(TypeId, tf.ToString());           
        Numbers = int.Parse(outPut.Split('&')[1]);                 
        return Numbers;
    }



    /// <summary>
    /// Tier ids 1, 2 and 3 map to GoldCoinPray, DiamousPray and KingPray. The same ids key the pray
    /// table and choose the cost currency in PrayInfor.DoPray.
    /// </summary>
    void BrushGuildPrayInfor()
    {
        this.SetPrayInfor(this.guildPrayContext.GoldCoinPray, 1);
        this.SetPrayInfor(this.guildPrayContext.DiamousPray, 2);
        this.SetPrayInfor(this.guildPrayContext.KingPray, 3);
        this.BindQFRewards();
        guildPrayContext.PrayNumber = Tools.PrayNumber().ToString();
        guildPrayContext.PseronGuildGoldCoin = DataSingleton<UserMgr>.instance.GetValue(UserKey.guildCoin.ToString());
        guildPrayContext.GuildMaterial = DataSingleton<GuildMgr>.instance.GetValue(GuildKey.material);
        int contri =int.Parse( DataSingleton<GuildMgr>.instance.GetValue(GuildKey.contribution));        
        // Storage cap and the per-member daily cap come from the guild row that matches the
        // current contribution.
        string totals = DataSingleton<TypeGuildMgr>.instance.GetGuildInforByContribution(contri, TypeGuildKey.maxnum);
        string perday= DataSingleton<TypeGuildMgr>.instance.GetGuildInforByContribution(contri, TypeGuildKey.everyday);
        string myday=DataSingleton<GuildMemberMgr>.instance.GetUInfor(GuildMemberKey.dailyMaterial);
        // Each number is wrapped in a bracketed color tag closed by [-]. The member's own daily
        // amount is shown against the daily cap.
        string str_Infor = "战队成员每消耗6点体力，战队获得1点战队物资增援。\r\n战队物资可以用来提升战队上限，并召唤战队BOSS！\r\n战队物资储存上限：[03bce8]" + totals + "[-]点，每个成员每日最多贡献[03bce8]" + perday + "[-]点~\r\n你今日贡献的战队物资：[03bce8]" + myday + "/" + perday + "[-]";
        guildPrayContext.MaterialInfor = str_Infor;
    }

    /// <summary>
    /// Fills one tier from its row in the pray table. output1 is stored as material only when its
    /// id part is "15", and output2 as guild coin only when its id part is "16"; otherwise the
    /// earlier value stays. The sale column gives the cost icon and amount. All three tiers are
    /// marked over together when Tools.PrayNumber() returns 0.
    /// </summary>
    private void SetPrayInfor(PrayInfor GoldPrayInfor,int Numbers)
    {
        GoldPrayInfor.TypeID = Numbers;
        string PMDInfor = DataSingleton<TypeGuildqfMgr>.instance._GetValueByPropertyName(Numbers.ToString(),TypeGuildqfKey.output1.ToString());
        if (PMDInfor.Split('&')[0] == "15" && !string.IsNullOrEmpty(PMDInfor.Split('&')[1].ToString()))
        {
             GoldPrayInfor.PMaterial = PMDInfor.Split('&')[1];
        }
        string GCGInfor = DataSingleton<TypeGuildqfMgr>.instance._GetValueByPropertyName(Numbers.ToString(),TypeGuildqfKey.output2.ToString());
        if (GCGInfor.Split('&')[0]== "16" && !string.IsNullOrEmpty(GCGInfor.Split('&')[1].ToString()))
        {
            GoldPrayInfor.PGuildGoldCoin = GCGInfor.Split('&')[1];
        }
        string CostInfor =DataSingleton<TypeGuildqfMgr>.instance._GetValueByPropertyName(Numbers.ToString(),TypeGuildqfKey.sale.ToString());
        if(!string.IsNullOrEmpty(CostInfor))
        {
            GoldPrayInfor.PConsumptionIcon = Tools.GetIconByDataId(CostInfor.Split('&')[0]);
            GoldPrayInfor.PConsumptionNumber = CostInfor.Split('&')[1];
        }
        string ProInfor =DataSingleton<TypeGuildqfMgr>.instance._GetValueByPropertyName(Numbers.ToString(),TypeGuildqfKey.progress.ToString());
        if (!string.IsNullOrEmpty(ProInfor))
        {
            GoldPrayInfor.GProgress = ProInfor;
        }
        if (Tools.PrayNumber() == 0)
        {
            GoldPrayInfor.IsPrayOver = true;
        }
        else
        {
            GoldPrayInfor.IsPrayOver = false;
        }        
        
        
    }

    void Start()
    {

    }
    void Update()
    {

    }
}
