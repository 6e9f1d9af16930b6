/*
 * Shows the guild protoss battle records and starts revenge fights from them. Before the page
 * appears, it copies the player's protoss totals and revenge count into
 * GuildProtossFightRecordContext and rebuilds the record list from GuildProtossLogMgr. A row's
 * OnClickFight stores its target in uid and sends the revenge request. The ComeInRevengePage
 * message then opens the PVP fight page for that uid in revenge mode. The buyLootRevengeCount
 * message refreshes the count after a purchase.
 */
using System.Collections.Generic;
using EZData;
using UnityEngine;

public class PageGuildProtossFightRecord : TweenPage
{
    private GuildProtossFightRecordContext guildProtossFightRecordContext;
    //调用挑战战斗时  往后传递的uid（当前挑战的玩家的uid）
    public string uid = string.Empty;

	/// <summary>
	/// What to do after this component has been awakened
	/// </summary>
	/// <remarks>Will be called by Unity</remarks>
    protected override void Awake()
    {
        base.Awake();
        guildProtossFightRecordContext = MonoSingleton<MainPageMgr>.instance.Context.guildProtossFightRecordContext;
        // Registers this instance so rows can set uid on it through the main context.
        MonoSingleton<MainPageMgr>.instance.Context.pageGuildProtossFightRecord = this;

        // These two listeners are removed in OnDestroy with the same names and delegates; both
        // lists must stay in step.
        Messenger.AddListener("ComeInRevengePage", ComeInRevengePage);
        Messenger.AddListener("buyLootRevengeCount", buyLootRevengeCount);
    }

	/// <summary>
	/// What to do when this component is being destroyed
	/// </summary>
	/// <remarks>Will be called by Unity</remarks>
    private void OnDestroy()
    {
        Messenger.RemoveListener("ComeInRevengePage",ComeInRevengePage);
        Messenger.RemoveListener("buyLootRevengeCount", buyLootRevengeCount);
    }

    private void buyLootRevengeCount()
    {
        // Re-reads the count from UserMgr before showing the success tip.
        guildProtossFightRecordContext.lootRevengeCount = DataSingleton<UserMgr>.instance.GetValue(UserKey.lootRevengeCount.ToString());
        MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("恭喜你，购买复仇次数成功！"));
    }

    //点击退出返回进入复仇页面
    private void ComeInRevengePage()
    {
        // Uses the uid left by the last row click. The final "1" marks revenge, as opposed to "0"
        // for a normal challenge.
        MonoSingleton<MainPageMgr>.instance.BringPvpFightPage(true, PosType.defpos, GameType.GuildProtoss, uid, "1");
    }

	#region Unity lifecycle
	/// <summary>
	/// prepare for bringing in
	/// </summary>
	/// <remarks>Will be called by Unity</remarks>
    protected override void OnPreBringIn()
    {
        base.OnPreBringIn();
        // Rebuilds the record data each time the page is about to be shown.
        BrushFightRecord();
    }

    /// <summary>
    /// 刷新战报记录
    /// </summary>
    private void BrushFightRecord()
    {
        //已有图腾
        guildProtossFightRecordContext.baseProtoss = DataSingleton<UserMgr>.instance.GetValue(UserKey.baseProtoss.ToString());
        //被抢夺图腾
        guildProtossFightRecordContext.lootProtoss = DataSingleton<UserMgr>.instance.GetValue(UserKey.lootProtoss.ToString());
        //剩余复仇次数
        guildProtossFightRecordContext.lootRevengeCount = DataSingleton<UserMgr>.instance.GetValue(UserKey.lootRevengeCount.ToString());
		
        //将最新的图腾数据显示到页面上
        if (guildProtossFightRecordContext.PFightRecordList != null && guildProtossFightRecordContext.PFightRecordList.Count >= 1)
        {
            //清空
            guildProtossFightRecordContext.PFightRecordList.Clear();
        }

        // Each log entry becomes one row, in dictionary enumeration order. The rtype field must
        // parse as an integer. For example, rtype 7 shows the revenge button and 6 does not.
        Dictionary<string, Dictionary<string, string>> dataList = DataSingleton<GuildProtossLogMgr>.instance.IdDataDic;
        foreach (var item in dataList)
        {
            ProtossFightRecordInfor _temp = new ProtossFightRecordInfor();
            _temp.Uid = item.Value[GuildProtossLogKey.rtype.ToString()];    //战报类型
            _temp.PTitle = Tools.GetProtossLogTitle(item.Value[GuildProtossLogKey.rtype.ToString()]);     //战报标题
            _temp.PTime = item.Value[GuildProtossLogKey.logTime.ToString()];    //战报时间
            _temp.PContent = item.Value[GuildProtossLogKey.info.ToString()];   //战报内容
            _temp.IsShowBtn = int.Parse(item.Value[GuildProtossLogKey.rtype.ToString()])>6 ? true : false;  //类型大于6的战报条目用于复仇  其余战报无法进行复仇
            _temp.logId = item.Value[GuildProtossLogKey.id.ToString()];
            guildProtossFightRecordContext.PFightRecordList.Add(_temp);
        }
        // NoData reflects whether any row was added, so an empty log shows the empty state.
        if (guildProtossFightRecordContext.PFightRecordList.Count >= 1)
        {
            //有数据
            guildProtossFightRecordContext.NoData = false;
        }
        else
        {
            guildProtossFightRecordContext.NoData = true;
        }
    }

	private void Start()
    {

    }

	private void Update()
    {

    }
	#endregion

}
