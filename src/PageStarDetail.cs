/*
 * Drives the detail page for one activity. When the page is brought in, it fills five difficulty
 * entries from the activity's config, selects the highest difficulty the player's level opens,
 * builds the drop list for that stage and writes remaining plays and sweep counts into the shared
 * StarDetailContext. Dragging clears the selection, and centering an entry selects it and rebuilds
 * the drops. Fighting checks level, stamina and bag space, sends request 2032 and later runs
 * GotoActivityFb on the "GotoActivityFbS" message. Sweeping checks stamina, bag space and an item
 * count, may offer a diamond top-up, then sends request 2034.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class PageStarDetail : TweenPage
{
    /// <summary>
    /// Fetched from MainPageMgr.Context in Awake rather than created here, so StarDetailContext's
    /// button handlers and this page work on the same instance.
    /// </summary>
    private StarDetailContext starDetailContext;

    /// <summary>
    /// Names the activity whose five difficulties OnPreBringIn loads, so it must be set before the
    /// page is brought in.
    /// </summary>
    [HideInInspector]
    public string activityId = string.Empty;

    /// <summary>
    /// Stamina cost of the last unlocked difficulty seen during refresh (or of the first
    /// difficulty when none is unlocked), shown by BindItems when the page opens.
    /// </summary>
    private string CCostPower = string.Empty;

    /// <summary>
    /// Stage id of the current selection. SetLevelItemContext sets it during refresh and
    /// RefreshRewardItems sets it on centering. RefreshMopUpData and the sweep code read it.
    /// </summary>
    [HideInInspector]
    public string missionId = string.Empty;

    protected override void Awake()
    {
        base.Awake();

        starDetailContext = MonoSingleton<MainPageMgr>.instance.Context.starDetailContext;
        // Registers this page so that StarDetailContext's fight and sweep handlers can reach it
        // through MainPageMgr.
        MonoSingleton<MainPageMgr>.instance.Context.pageStarDetail = this;

        // Both listeners stay attached for the component's lifetime and are removed in OnDestroy
        // with the same message names and method groups.
        Messenger.AddListener("GotoActivityFbS", GotoActivityFb);
        Messenger.AddListener("RefreshMopUpData", RefreshMopUpData);
    }

    void OnDestroy()
    {
        Messenger.RemoveListener("GotoActivityFbS", GotoActivityFb);
        Messenger.RemoveListener("RefreshMopUpData", RefreshMopUpData);
    }

    protected override void OnPreBringIn()
    {
        base.OnPreBringIn();

        // Order matters here. RefreshMissionItems sets missionInfoCtx, missionId and CCostPower.
        // BindItems then reads missionInfoCtx.levelId and CCostPower, and RefreshMopUpData reads
        // missionId.
        RefreshMissionItems(activityId);
        BindItems(starDetailContext.missionInfoCtx.levelId);
        RefreshMopUpData();

        starDetailContext.ActivityTitle = DataSingleton<ActivityFbMgr>.instance._GetValueByPropertyName(activityId, ActivityFbKey.name);
    }

    //刷新扫荡信息
    private void RefreshMopUpData()
    {
        // This is the daily total shown after the slash; it is asked for with an empty id.
        int dailyChallengeTimes = Tools.GetStarTrekMaxNumber(string.Empty);
        // Remaining plays are summed over two activity ids as max minus used for each. Example:
        // maxima of 3 and 3 with 1 and 3 used give 2 + 0 = 2.
        int fightTimes = Tools.GetStarTrekMaxNumber("90100") - DataSingleton<UserMgr>.instance.GetActivityFbCount("90100") + Tools.GetStarTrekMaxNumber("90200") - DataSingleton<UserMgr>.instance.GetActivityFbCount("90200");

        // With 2 remaining and a daily total of 6, this shows "2/6".
        starDetailContext.RemainPlayTime = fightTimes.ToString() + "/" + dailyChallengeTimes;
        starDetailContext.SweepTime = DataSingleton<UserMgr>.instance.GetItemCtn("121998").ToString();
        // MaxSweepTime is the remaining play count as text, and StarDetailContext.OnClickSweepTen
        // parses it as the number of runs to request.
        starDetailContext.MaxSweepTime = fightTimes.ToString();
        starDetailContext.HaveThreeStar = DataSingleton<UserCkpotMgr>.instance.IsPassed(missionId);
        // Zero or fewer remaining plays turn the challenge flag false.
        starDetailContext.CanChallenge = (fightTimes > 0);
    }

    /// <summary>
    /// Builds the drop entries for one stage from its dropItem1..dropItem5 config values, resizes
    /// RewardList to match, and then sets CostPower from CCostPower. Callers that need another cost
    /// must overwrite CostPower afterwards, as OnCenterDifficultItem does.
    /// </summary>
    private void BindItems(string MissionId)
    {
        List<string> dropInfo = new List<string>();
        List<ActiveRewardItemContext> contextList = new List<ActiveRewardItemContext>();

        // Slots are 1-based and empty ones are skipped, so three filled slots give three entries
        // whatever their positions.
        for (int i = 1; i <= 5; i++)
        {
            string dropItem = DataSingleton<SceneTypeMgr>.instance._GetValueByPropertyName(MissionId, "dropItem" + i);
            if (!string.IsNullOrEmpty(dropItem))
            {
                // Each value is split on '&': field 0 is the item id and field 2 the count, while
                // field 1 is not read. A value with fewer than three fields throws
                // IndexOutOfRangeException here.
                string[] boundleInfo = dropItem.Split('&');
                string ID = boundleInfo[0];
                string num = boundleInfo[2];

                // The id's type picks which table supplies the icon, name and description. Any
                // other type leaves all three empty, but the entry is still added.
                DataIdType dataIdType = Tools.GetDataIdType(ID);

                string icon = string.Empty;
                string name = string.Empty;
                string descript = string.Empty;

                if (dataIdType == DataIdType.Equip)
                {
                    icon = DataSingleton<EquipMgr>.instance._GetValueByPropertyName(ID, EquipKey.icon.ToString());
                    name = DataSingleton<EquipMgr>.instance._GetValueByPropertyName(ID, EquipKey.name.ToString());
                    descript = DataSingleton<EquipMgr>.instance._GetValueByPropertyName(ID, EquipKey.descp.ToString());
                }
                else if (dataIdType == DataIdType.Prop)
                {
                    icon = DataSingleton<ItemMgr>.instance._GetValueByPropertyName(ID, ItemKey.image.ToString());
                    name = DataSingleton<ItemMgr>.instance._GetValueByPropertyName(ID, ItemKey.name.ToString());
                    descript = DataSingleton<ItemMgr>.instance._GetValueByPropertyName(ID, ItemKey.describe.ToString());
                }
                else if (dataIdType == DataIdType.Package)
                {
                    icon = DataSingleton<PackageMgr>.instance._GetValueByPropertyName(ID, PackageKey.icon.ToString());
                    name = DataSingleton<PackageMgr>.instance._GetValueByPropertyName(ID, PackageKey.name.ToString());
                    descript = DataSingleton<PackageMgr>.instance._GetValueByPropertyName(ID, PackageKey.describe.ToString());
                }

                ActiveRewardItemContext aric = new ActiveRewardItemContext();
                aric.IsShow = true;
                aric.Icon = icon;
                aric.IsShowCount = true;
                aric.Descript = descript;
                aric.Name = name;
                aric.Count = num;
                contextList.Add(aric);
            }
        }

        // The copy into RewardList runs as a coroutine started here, while the trim below runs at
        // once within this call.
        StartCoroutine(Tools.DelayCopyContextList(contextList, starDetailContext.RewardList));

        int count = contextList.Count;
        // Drops surplus entries from the end. Example: 4 old entries and 2 new ones remove index 3
        // and then index 2; going backwards keeps the lower indices valid while removing.
        if (starDetailContext.RewardList.Count > count)
        {
            int totalCount = starDetailContext.RewardList.Count;
            int Needremove = totalCount - count;
            for (int i = totalCount - 1; i > (count - 1); i--)
            {
                starDetailContext.RewardList.Remove(starDetailContext.RewardList.GetItem(i));
            }
        }

        // CCostPower holds the cost chosen during the last refresh, not the cost of MissionId.
        starDetailContext.CostPower = CCostPower;
    }

    /// <summary>
    /// 刷新关卡信息
    /// </summary>
    /// <param name="activityId"></param>
    private void RefreshMissionItems(string activityId)
    {
        // Five difficulties, matching the 1..5 range that SetLevelItemContext accepts.
        int index = 5;

        // Entry contexts are created once and then reused on every refresh, so a later activity
        // overwrites the same objects. A collection that is not empty is expected to hold at least
        // five entries.
        if (starDetailContext.LevelCollection.Count == 0)
        {
            for (int i = 0; i < index; i++)
            {
                starDetailContext.LevelCollection.Add(new PageActivityLevelItemContext());
            }
        }

        // Runs in ascending difficulty, so in SetLevelItemContext the highest open difficulty is
        // the last one to take the selection.
        for (int i = 0; i < index; i++)
        {
            int difficultLevel = i + 1;
            PageActivityLevelItemContext palic = starDetailContext.LevelCollection.GetItem(i);
            SetLevelItemContext(activityId, difficultLevel, palic);
        }
    }

    //拖动关卡
    public void OnDragItem()
    {
        // While dragging, no difficulty is marked as selected; OnCenterDifficultItem marks one
        // again.
        for (int i = 0; i < starDetailContext.LevelCollection.Count; i++)
        {
            var ctx = starDetailContext.LevelCollection.GetItem(i);
            ctx.IsSelect = false;
        }
    }

    //中心定位关卡
    public void OnCenterDifficultItem(PageActivityLevelItemContext palic)
    {
        // Clears every flag first, so that only palic ends up selected.
        for (int i = 0; i < starDetailContext.LevelCollection.Count; i++)
        {
            var ctx = starDetailContext.LevelCollection.GetItem(i);
            ctx.IsSelect = false;
        }

        palic.IsSelect = true;

        // missionInfoCtx is what OnClickFight and GotoActivityFb read, so it is passed to
        // CopyNdataContext together with the centered entry.
        Tools.CopyNdataContext(starDetailContext.missionInfoCtx, palic);

        RefreshRewardItems(palic);

        // This line must follow RefreshRewardItems. Its BindItems call sets CostPower from
        // CCostPower, and this line replaces that value with the centered entry's cost.
        starDetailContext.CostPower = starDetailContext.missionInfoCtx.CostPower;
    }

    //选定某个难度，刷新掉落信息
    private void RefreshRewardItems(PageActivityLevelItemContext palic)
    {
        // BindItems reads only palic.levelId, so setting missionId after it does not change the
        // drops. HaveThreeStar is then checked against the new stage.
        BindItems(palic.levelId);
        missionId = palic.levelId;
        starDetailContext.HaveThreeStar = DataSingleton<UserCkpotMgr>.instance.IsPassed(missionId);
    }

    /// <summary>
    /// 根据数据设置关卡信息
    /// </summary>
    /// <param name="activityId"></param>
    /// <param name="difficultLevel"></param>
    /// <param name="palic"></param>
    private void SetLevelItemContext(string activityId, int difficultLevel, PageActivityLevelItemContext palic)
    {
        // An out-of-range level logs an error and leaves palic unchanged.
        if (difficultLevel < 1 || difficultLevel > 5)
        {
            Debuger.LogError("活动关卡难度序号错误");
            return;
        }

        //关卡难度星级图片
        string difficultIcon = "difficulty_0" + difficultLevel;

        //根据活动ID获取场景ID
        string levelId = DataSingleton<ActivityFbMgr>.instance._GetValueByPropertyName(activityId, "scene" + difficultLevel);

        //解锁等级
        int needLevel = int.Parse(DataSingleton<SceneTypeMgr>.instance._GetValueByPropertyName(levelId, SceneTypeKey.reqlv.ToString()));
        // The icon name is "difficulty_0" plus the level, for example "difficulty_03", and the
        // stage id comes from the activity's "scene3" key. reqlv goes through int.Parse, so a
        // missing or non-numeric value throws. levelLock is true when needLevel is at or below the
        // player level, and it feeds IsOpen.
        bool levelLock = needLevel <= DataSingleton<UserMgr>.instance.GetLevel();

        //描述
        string Descript = DataSingleton<SceneTypeMgr>.instance._GetValueByPropertyName(levelId, SceneTypeKey.descript.ToString());

        //体力消耗
        string cost = DataSingleton<SceneTypeMgr>.instance._GetValueByPropertyName(levelId, SceneTypeKey.cost.ToString());

        // Each of these fields is rewritten on every refresh of a reused entry.
        palic.activityId = activityId;
        palic.Icon = difficultIcon;
        palic.DifficultDescript = GetDifficultDescript(difficultLevel);
        palic.IsOpen = levelLock;
        palic.needLevel = needLevel;
        palic.levelId = levelId;
        palic.MissionDescript = Descript;
        palic.CostPower = cost;
        palic.rewardType = DataSingleton<ActivityFbMgr>.instance._GetValueByPropertyName(activityId, ActivityFbKey.rewardtype.ToString());
        palic.difficultLevel = difficultLevel;

        // Locked entries show the unlock level and never change the selection; the first
        // difficulty still becomes the current stage so none from an earlier activity remains.
        if (!levelLock)
        {
            // Only locked entries get the unlock text, formatted with needLevel.
            palic.NeedLevelDescrip = DataSingleton<LocalizationMgr>.instance.GetValue("{0}级开启", needLevel);
            if (difficultLevel == 1)
            {
                missionId = levelId;
                CCostPower = cost;
                Tools.CopyNdataContext(starDetailContext.missionInfoCtx, palic);
            }
        }
        else
        {
            // Each open entry takes the selection and clears the others, so with ascending calls
            // the highest open entry keeps it. Example: at player level 30 with reqlv values 10,
            // 20, 40, 50 and 60, difficulty 2 stays selected, its stage becomes missionId and its
            // cost goes into CCostPower.
            missionId = levelId;
            CCostPower = cost;

            Tools.CopyNdataContext(starDetailContext.missionInfoCtx, palic);

            for (int i = 0; i < starDetailContext.LevelCollection.Count; i++)
            {
                var ctx = starDetailContext.LevelCollection.GetItem(i);
                ctx.IsSelect = false;
            }
            palic.IsSelect = true;
        }
    }

    /// <summary>
    /// Maps 1..5 to localization keys; any other index logs an error and returns an empty string.
    /// </summary>
    private string GetDifficultDescript(int index)
    {
        switch (index)
        {
            case 1:
                return DataSingleton<LocalizationMgr>.instance.GetValue("难度I");
            case 2:
                return DataSingleton<LocalizationMgr>.instance.GetValue("难度II");
            case 3:
                return DataSingleton<LocalizationMgr>.instance.GetValue("难度III");
            case 4:
                return DataSingleton<LocalizationMgr>.instance.GetValue("难度IV");
            case 5:
                return DataSingleton<LocalizationMgr>.instance.GetValue("难度V");
            default:
                Debuger.LogError("难度序号错误");
                return string.Empty;
        }
    }

    //进入活动副本
    public void OnClickFight()
    {
        // Checks run in order and each failure stops the request: no selected activity, then
        // player level below needLevel, then stamina below the stage cost, then bag equipment over
        // the limit.
        Dictionary<string, object> sendData = new Dictionary<string, object>();

        //未选择任何难度时不进入
        if (string.IsNullOrEmpty(starDetailContext.missionInfoCtx.activityId))
        {
            Debuger.LogError("没选择关卡");
            return;
        }

        //判断等级是否满足
        if (DataSingleton<UserMgr>.instance.GetLevel() < starDetailContext.missionInfoCtx.needLevel)
        {
            MonoSingleton<CommonPageMgr>.instance.BringMsgBoxPageOne(DataSingleton<LocalizationMgr>.instance.GetValue("提示"), DataSingleton<LocalizationMgr>.instance.GetValue("玩家等级不够"), null, "确定", true, true);
            return;
        }

        // CostPower is config text and is parsed here. Example: a cost of 6 against 5 stamina
        // opens the stamina limit prompt for 6.
        int missionConst = int.Parse(starDetailContext.missionInfoCtx.CostPower);
        int userPower = DataSingleton<UserMgr>.instance.GetPower();

        if (userPower < missionConst)
        {
            MonoSingleton<CommonPageMgr>.instance.BringCostLimit(CommonPageMgr.CostLimitType.powerLimit, missionConst);
            return;
        }

        //判断玩家装备个数是否超过上限，如果超过，提示需要分解装备
        int userExp = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.exp.ToString()));
        string userLv = DataSingleton<ExpMgr>.instance.GetUserLevel(userExp).ToString();
        int equipUpLimit = DataSingleton<ExpMgr>.instance.GetEquipUpLimit();
        int bagEquipmentNumber = DataSingleton<UserEquipMgr>.instance.GetBagEquipmentNumber();

        // The check passes while the bag count equals the limit; only a strictly higher count
        // blocks.
        if (bagEquipmentNumber > equipUpLimit)
        {
            MonoSingleton<CommonPageMgr>.instance.BringBagFullAlert();
            return;
        }

        // The request carries the activity id and the 1-based difficulty. Entering the stage
        // happens later in GotoActivityFb, which runs on the "GotoActivityFbS" message.
        sendData.Add("aid", starDetailContext.missionInfoCtx.activityId);
        sendData.Add("dif", starDetailContext.missionInfoCtx.difficultLevel);
        MonoSingleton<HttpRequestControl>.instance.SendRequest("2032", sendData, true);
        Debuger.Log("OnClickFight");
    }

    //活动副本挑战服务器回调可进入时执行的方法
    void GotoActivityFb()
    {
        // Everything here is read from missionInfoCtx, so it must still describe the stage that
        // OnClickFight sent.
        string fullname = starDetailContext.missionInfoCtx.levelId;
        Debug.Log(fullname);
        string activtyId = starDetailContext.missionInfoCtx.activityId;

        int module = int.Parse(DataSingleton<ActivityFbMgr>.instance._GetValueByPropertyName(activtyId, ActivityFbKey.module.ToString()));

        string sceneType = DataSingleton<SceneTypeMgr>.instance._GetValueByPropertyName(fullname, SceneTypeKey.scenetype.ToString());
        string chapter = DataSingleton<SceneTypeMgr>.instance._GetValueByPropertyName(fullname, SceneTypeKey.chapter.ToString());
        string checkpoint = DataSingleton<SceneTypeMgr>.instance._GetValueByPropertyName(fullname, SceneTypeKey.checkpoint.ToString());

        // Example: scenetype "A", chapter "3" and checkpoint "2" give "A3.2".
        string sceneName = sceneType + chapter + "." + checkpoint;

        string terrainName = DataSingleton<SceneTypeMgr>.instance._GetValueByPropertyName(fullname, SceneTypeKey.terrain.ToString());

        Debuger.Log("sceneName=" + sceneName + ";terrainName=" + terrainName);

        // The module value comes from the activity config through int.Parse. All GameControl
        // fields are set before the terrain load starts.
        MonoSingleton<GameControl>.instance.gameType = GameType.Activity;
        MonoSingleton<GameControl>.instance.sceneName = sceneName;
        MonoSingleton<GameControl>.instance.terrainName = terrainName;
        MonoSingleton<GameControl>.instance.missionId = fullname;
        MonoSingleton<GameControl>.instance.activtyModuleType = module;
        MonoSingleton<LoadLevelManager>.instance.LoadLevelAsync(terrainName);
    }

    //关于显示装备提示
    public void OnPressEquipIcon(ActiveRewardItemContext aric, bool isPress)
    {
        // Pressing shows the popup with the entry's name and description. Releasing only hides it
        // and leaves the text in place.
        if (isPress)
        {
            starDetailContext.IsShowRewardInfo = true;
            starDetailContext.EquipName = aric.Name;
            starDetailContext.EquipDescript = aric.Descript;
        }
        else
        {
            starDetailContext.IsShowRewardInfo = false;
        }
    }

    public void OnClickSweep(int mopUpTimes = 1)
    {
        // Works on missionId, which is the currently selected stage.
        var UMI = DataSingleton<UserMgr>.instance.GetMissionInfo(missionId);
        var power = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.power + string.Empty));
        var mCost = int.Parse(DataSingleton<SceneTypeMgr>.instance._GetValueByPropertyName(missionId, SceneTypeKey.cost + string.Empty));
        // tili is how many runs the stamina covers, by integer division. Example: 55 stamina at a
        // cost of 6 gives 9, so a request for 10 opens the stamina limit prompt for 60.
        var tili = Mathf.Max(0, power / mCost);

        if (tili < mopUpTimes)
        {
            MonoSingleton<CommonPageMgr>.instance.BringCostLimit(CommonPageMgr.CostLimitType.powerLimit, mCost * mopUpTimes);
            return;
        }

        //判断玩家装备个数是否超过上限，如果超过，提示需要分解装备
        int userExp = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.exp.ToString()));
        string userLv = DataSingleton<ExpMgr>.instance.GetUserLevel(userExp).ToString();
        int equipUpLimit = DataSingleton<ExpMgr>.instance.GetEquipUpLimit();
        int bagEquipmentNumber = DataSingleton<UserEquipMgr>.instance.GetBagEquipmentNumber();

        if (bagEquipmentNumber > equipUpLimit)
        {
            MonoSingleton<CommonPageMgr>.instance.BringBagFullAlert();
            return;
        }

        int times = 10;

        // Negative counts are treated as zero.
        int mopUpTiket = Mathf.Max(0, DataSingleton<UserMgr>.instance.GetItemCtn("121998"));
        // When the item count falls short, a dialog offers to cover the missing runs with diamonds
        // at Constant.pve_sweep_diam_cost each. Confirming opens a diamond cost prompt whose
        // callback calls OnClickSweepInner. Example: 10 runs with 3 items charge for 7 runs.
        if (mopUpTiket < mopUpTimes)
        {
            MonoSingleton<CommonPageMgr>.instance.BringMsgPageWithCost(
                DataSingleton<LocalizationMgr>.instance.GetValue("扫荡")
                , DataSingleton<LocalizationMgr>.instance.GetValue("扫荡券不足，是否花费钻石继续扫荡？")
                , () => { MonoSingleton<CommonPageMgr>.instance.BringCostLimit(CommonPageMgr.CostLimitType.diamLimit, Constant.pve_sweep_diam_cost * (mopUpTimes - mopUpTiket), () => { OnClickSweepInner(mopUpTimes, tili, times); }); },
                DataSingleton<LocalizationMgr>.instance.GetValue("确定"),
                null,
                DataSingleton<LocalizationMgr>.instance.GetValue("取消"),
                false, "2", (Constant.pve_sweep_diam_cost *(mopUpTimes - mopUpTiket))+ string.Empty);
            return;
        }
        // With enough items, the sweep request is sent straight away.
        OnClickSweepInner(mopUpTimes, tili, times);
    }

    void OnClickSweepInner(int mopUpTimes, int tili, int times)
    {
        // The count is the smallest of the cap of 10, the requested runs, tili and times. Example:
        // 12 requested runs with a tili of 9 send 9.
        int sc = Mathf.Min(10, mopUpTimes, tili, times);// 扫荡次数上限
        Dictionary<string, object> sendData = new Dictionary<string, object>();
        sendData.Add("count", sc);
        sendData.Add("id", missionId);
        MonoSingleton<HttpRequestControl>.instance.SendRequest("2034", sendData, true);
    }

    void Start()
    {

    }
    void Update()
    {

    }
}
