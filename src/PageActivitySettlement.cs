/*
 * Drives the result screen shown after an activity challenge. Awake binds a
 * PageActivitySettlementContext to the NGUI view. Start caches the data singletons, then fills the
 * titles, the statistic label and the completion percentage, and starts coroutines that animate
 * the progress bar, list the rewards and time the middle tween. Update polls
 * LevelManager.IsSettleDateBack; once it is true, Update hides the fight and mission UI, moves
 * this page to the origin and reads gold and spar a single time. DealWithGetEquipment waits on the
 * same flag before copying ActivityCondition's reward dictionary into the context. The helper
 * methods resolve hero IDs, names, quality, stars and experience for slots 1 to 3, reading either
 * scene players or the roles list depending on the game type.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using EZData;
public class PageActivitySettlement : MonoBehaviour
{
    /// <summary>
    /// Awake dereferences this, so it must be assigned before the component wakes or SetContext
    /// throws.
    /// </summary>
    public NguiRootContext View;
    public PageActivitySettlementContext Context;
    
    //数值
    private bool PlayHeroEffect1 = true;
    private bool PlayHeroEffect2 = true;
    private bool PlayHeroEffect3 = true;

    //数据
    private ExpMgr expMgr;
    /// <summary>
    /// These are null until Start assigns them, so GetAllInformation and the experience helpers
    /// that read expMgr can only run after Start.
    /// </summary>
    private InitPlayer initPlayer;
    private UserRolesMgr Urm;
    private UserMgr userMgr;

    //参数
    public GameObject ShowUserLevelUp;
    /// <summary>
    /// GetAllInformation deactivates all four level-up markers at the start of the screen.
    /// </summary>
    public GameObject ShowHero1LevelUp;
    public GameObject ShowHero2LevelUp;
    public GameObject ShowHero3LevelUp;
    /// <summary>
    /// GetAllInformation fills the hero entries from InitPlayer's pre-fight experience through
    /// ExpMgr.GetLevelByExp.
    /// </summary>
    private int OldUserLevel, OldHero1Level, OldHero2Level, OldHero3Level;
    private int OldGoldCoin;
    private int OldMagicPower;
    /// <summary>
    /// Set once in Update when settle data arrives, by parsing UserMgr's gold and spar values.
    /// </summary>
    private int CurrentGoldCoin;
    private int CurrentMagicPower;

    /// <summary>
    /// UpdateExpAndLevel divides this by 1.5 to get the fraction of the experience gain to show, so
    /// 0.75 shows half of it.
    /// </summary>
    private float TempTime = 0;
    bool ControllerOneTime = true;
    bool OpenBoxCollider = true;
    bool IsAnyUp;
    /// <summary>
    /// Guard that lets the settle-data block in Update run on a single frame only.
    /// </summary>
    bool IsBackData = true;

    private float PlayStarTime = 0;
    public UIPlayTween MiddleTween;

    bool PlayStar1 = true;
    bool PlayStarEffect1 = true;
    bool PlayStar2 = true;
    bool PlayStarEffect2 = true;
    bool PlayStar3 = true;
    bool PlayStarEffect3 = true;

    /// <summary>
    /// Start sets this true; UpdateData loops while it holds, then clears it and raises PlayBottom
    /// after 2.3 seconds.
    /// </summary>
    private bool PlayMiddle = false;
    private float PlayMiddleTime = 0;

    /// <summary>
    /// Makes MiddleTween.Play fire only on the first loop iteration of UpdateData.
    /// </summary>
    private bool PlayMiddleTween = true;

    private bool PlayBottom = false;
    private float PlayBottomTime = 0;
    private bool PlayBottomTween = true;
    public TweenPosition BackButtonTween;

    private bool initAllPages;

    /// <summary>
    /// The context is created here, before Start and Update write to it; SetContext binds the
    /// view's widgets to it.
    /// </summary>
    void Awake()
    {
        //创建上下文.
        Context = new PageActivitySettlementContext();
        View.SetContext(Context);
    }
    void OnDestroy()
    {

    }

    private float percent;
    /// <summary>
    /// Order matters: the singletons are cached before GetAllInformation reads expMgr, initPlayer
    /// and userMgr, and PlayMiddle is set before that call starts UpdateData, which loops on it.
    /// </summary>
    void Start()
    {
        Context.ShowSettlementExpPlane = true;
        expMgr = DataSingleton<ExpMgr>.instance;
        initPlayer = MonoSingleton<InitPlayer>.instance;
        Urm = DataSingleton<UserRolesMgr>.instance;
        PlayMiddle = true;
        userMgr = DataSingleton<UserMgr>.instance;
        GetAllInformation();
    }
    /// <summary>
    /// Hides the replay and next-level buttons; Update calls it once when settle data arrives.
    /// </summary>
    void Refresh()
    {
        Context.ShowRePlay = false;
        Context.IsShowNextLevelBtn = false;
    }
    /// <summary>
    /// After the delay (0.31 s by default), broadcasts sound id "4" on the "PlayGameSound" channel.
    /// </summary>
    IEnumerator PlayGetStarSound(float WaitorTime = 0.31f)
    {
        yield return new WaitForSeconds(WaitorTime);
        Messenger<string>.Broadcast("PlayGameSound", "4");

    }
    IEnumerator PlaySceneMusic()
    {
        yield return new WaitForSeconds(1.5f);
        Messenger<string>.Broadcast("PlayGameSound", "5");
    }

    /// <summary>
    /// Runs every frame; IsBackData turns the block into a one-shot on the first frame LevelManager
    /// reports that settle data has returned.
    /// </summary>
    void Update()
    {

        //数据的更新
        if (MonoSingleton<LevelManager>.instance.IsSettleDateBack)
        {
            if (IsBackData)
            {
                MonoSingleton<UI_Fight>.instance.Hide(true);
                MonoSingleton<UI_Mission>.instance.Hide(true);
                gameObject.transform.localPosition = new Vector3(0, 0, 0);

                // int.Parse throws if the stored value is missing or not numeric.
                CurrentGoldCoin = (int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.gold.ToString())));
                CurrentMagicPower = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.spar.ToString()));
                IsBackData = false;
                Refresh();
                // Replaces CurrentMission with what DropGetCurrentMission returns for Normal
                // missions.
                DataSingleton<UserMgr>.instance.CurrentMission = DataSingleton<UserMgr>.instance.DropGetCurrentMission(MissionType.Normal);
            }
        }
    }
    #region 结算界面数据展示
    private void UpdateSettleData()
    {
    }
    /// <summary>
    /// DegreeTitle defaults to the kill-count text. The ActivityCondition checks run in order, so a
    /// later match wins: survival beats damage, and damage beats kills.
    /// </summary>
    private void GetAllInformation()
    {
        Context.Title = DataSingleton<LocalizationMgr>.instance.GetValue("挑战结束");
        Context.DegreeTitle = DataSingleton<LocalizationMgr>.instance.GetValue("击杀数量:");

        // When no ActivityCondition exists, the kill-count title set above stays.
        if (MonoSingleton<ActivityCondition>.IsExist())
        {
            if (MonoSingleton<ActivityCondition>.instance.IsKillStatistic())
            { 
                Context.DegreeTitle = DataSingleton<LocalizationMgr>.instance.GetValue("击杀数量:");
            }
            if (MonoSingleton<ActivityCondition>.instance.IsDamageStatistic())
            {
                Context.DegreeTitle = DataSingleton<LocalizationMgr>.instance.GetValue("累计伤害:");
            }
            if (MonoSingleton<ActivityCondition>.instance.IsSurvival())
            {
                Context.DegreeTitle = DataSingleton<LocalizationMgr>.instance.GetValue("存活时长:");
            }
        }
        Context.RewardTitle = DataSingleton<LocalizationMgr>.instance.GetValue("获得奖励:");
        Context.GradeTitle = DataSingleton<LocalizationMgr>.instance.GetValue("挑战成绩:");

        // Copies the current statistic value from the mission UI's activity context.
        Context.DegreeNum = MonoSingleton<UI_Mission>.instance.Context.activityCtx.CurDegree;
        //都隐藏
        ShowUserLevelUp.SetActive(false);
        ShowHero1LevelUp.SetActive(false);
        ShowHero2LevelUp.SetActive(false);
        ShowHero3LevelUp.SetActive(false);

        //赋予大部分计算参数 
        OldHero1Level = expMgr.GetLevelByExp(int.Parse(initPlayer.Player1OldExp.ToString()), ExpKey.heroExp);
        OldHero2Level = expMgr.GetLevelByExp(int.Parse(initPlayer.Player2OldExp.ToString()), ExpKey.heroExp);
        OldHero3Level = expMgr.GetLevelByExp(int.Parse(initPlayer.Player3OldExp.ToString()), ExpKey.heroExp);

        string nickname = userMgr.GetValue(UserKey.nickname.ToString());

        string userOldExp = initPlayer.UserOldExp.ToString();

        Debuger.Log("GetAllInformation");
        // The raw fraction stays in percent for UpdateDegreeBar; only the label is rounded.
        percent = MonoSingleton<UI_Mission>.instance.ActivityCompletionPercent;
        // Truncation then a floor of 1: 0.237 gives 23 and shows "23%", while 0.004 gives 0 and is
        // raised to "1%", as is any negative value.
        int shownPercent = (int)(percent * 100);
        if (shownPercent < 1)
        {
            shownPercent = 1;
        }
        Context.SummonerInfor.AddHeroExp = shownPercent + "%";
        // All three coroutines start in the same frame. DealWithGetEquipment idles until settle
        // data arrives, the bar animates for about 2 seconds, and UpdateData begins after 1
        // second.
        StartCoroutine(DealWithGetEquipment());
        StartCoroutine(UpdateDegreeBar());

        StartCoroutine(UpdateData());


        // Plays the back button tween forward.
        BackButtonTween.Play(true);
    }
    /// <summary>
    /// Adds a fixed step to the bar each frame for about 2 seconds, then snaps it to the exact
    /// target.
    /// </summary>
    IEnumerator UpdateDegreeBar()
    {
        //赋值大程度条。活动完成百分比，补给战为 0.赏金榜为 少灵魂/总灵魂， 
        float value = percent;
        float time = 2f;
        // The step uses only the first frame's deltaTime. With percent 0.6 and a 0.02 s frame, it
        // adds 0.006 per frame. The total reached depends on frame times staying steady, which is
        // why the final assignment below sets the exact value.
        float perValue = value * Time.deltaTime / time;
        int times = 0;
        while (time > 0)
        {

            Context.SummonerInfor.HeroCurrentExp += perValue;

            time -= Time.deltaTime;
            yield return null;
        }
        // A value above 0.999 is shown as a full bar.
        if (value > 0.999)
        {
            value = 1f;
        }
        Context.SummonerInfor.HeroCurrentExp = value;
    }
    /// <summary>
    /// Waits 1 second, then plays MiddleTween on the first frame. From 0.8 s of accumulated time it
    /// calls UpdateSettleData every frame, and after 2.3 s it raises PlayBottom and exits, about
    /// 3.3 s after starting.
    /// </summary>
    IEnumerator UpdateData()
    {
        yield return new WaitForSeconds(1f);

        while (PlayMiddle)
        {

            if (PlayMiddleTween)
            {
                MiddleTween.Play(true);
                PlayMiddleTween = false;
            }
            PlayMiddleTime += Time.deltaTime;
            if (PlayMiddleTime > 0.8f)
            {
                UpdateSettleData();
            }


            if (PlayMiddleTime > 2.3f)
            {
                PlayBottom = true;
                PlayMiddle = false;
            }


            yield return null;
        }

    } 

    /// <summary>
    /// Yields each frame until LevelManager reports settle data. It then rebuilds SettlementGood
    /// with one BaseItemContext per reward entry, using the key as CID and the value as Amount.
    /// </summary>
    IEnumerator DealWithGetEquipment()
    {

        while (!MonoSingleton<LevelManager>.instance.IsSettleDateBack)
        {
            yield return null;

        }
        int EquipLength = 0;
        List<string> EquipIcons = new List<string>();
        List<string> EquipNumbers = new List<string>();
        List<string> EquipIDs = new List<string>();
        //背包  装备，灵魂，图纸放入UI
        Context.SettlementGood.Clear();
        Dictionary<string, string> equipDic = new Dictionary<string, string>();
        // The new dictionary is discarded and replaced by ActivityCondition's; items appear in
        // that dictionary's enumeration order.
        equipDic = MonoSingleton<ActivityCondition>.instance.GetRewardsDic();
        foreach (KeyValuePair<string, string> kvp in equipDic)
        {
            BaseItemContext reward = new BaseItemContext();
            Debuger.Log("key : " + kvp.Key + "  Value : " + kvp.Value);
            reward.CID = kvp.Key;
            reward.Amount = kvp.Value.ToString();
            Context.SettlementGood.Add(reward);
        }

        yield return new WaitForSeconds(0.3f);



    }
    //取装备的名字
    string GetGoodNameByEquipID(string ID)
    {
        // Picks a table by the first two characters of the ID: "11" reads the name from EquipMgr
        // and "12" from ItemMgr. Any other prefix returns an empty string, and an ID shorter than
        // two characters makes Substring throw.
        string GoodName = string.Empty;
        EquipMgr em = DataSingleton<EquipMgr>.instance;
        ItemMgr im = DataSingleton<ItemMgr>.instance;
        if (ID.Substring(0, 2) == "11")
        {
            GoodName = em._GetValueByPropertyName(ID.ToString(), EquipKey.name.ToString());
        }
        if (ID.ToString().Substring(0, 2) == "12")
        {
            GoodName = im._GetValueByPropertyName(ID.ToString(), ItemKey.name.ToString());
        }
        return GoodName;
    }
    //获得用户信息
    string GetUserRoleInformationByPositonCode(int Pos, string UserRoleKey)
    {
        // Outside Hide and Run modes, slot 1–3 maps to the scene object named Player1–Player3, and
        // heroID is read from its AI child before UserRolesMgr is looked up. In Hide or Run the ID
        // comes from GetHeroIDInHideModel. An unknown slot or an unmatched player yields an empty
        // string.
        string Value = string.Empty;
        string RoleCodeString = string.Empty;
        if ((MonoSingleton<GameControl>.instance.gameType != GameType.Hide)
            && (MonoSingleton<GameControl>.instance.gameType != GameType.Run))
        {
            switch (Pos)
            {
                case 1:
                    RoleCodeString = "Player1";
                    break;
                case 2:
                    RoleCodeString = "Player2";
                    break;
                case 3:
                    RoleCodeString = "Player3";
                    break;
            }
            string RoleID = string.Empty;
            //1.通过位置 取得场景中人物RoleID
            for (int _i = 0; _i < MonoSingleton<LevelManager>.instance.Players.Length; _i++)
            {
                // If several players share a name, the last match wins.
                if (MonoSingleton<LevelManager>.instance.Players[_i].name == RoleCodeString)
                {
                    RoleID = MonoSingleton<LevelManager>.instance.Players[_i].GetComponentInChildren<AI>().data.heroID;
                }
            }
            //2.通过RoleID.取得RoleCID
            if (!string.IsNullOrEmpty(RoleID))
            {
                Value = Urm._GetValueByPropertyName(RoleID, UserRoleKey);
            }
        }
        if ((MonoSingleton<GameControl>.instance.gameType == GameType.Hide)
            || (MonoSingleton<GameControl>.instance.gameType == GameType.Run))
        {
            string RoleID = GetHeroIDInHideModel(Pos);
            if (!string.IsNullOrEmpty(RoleID))
            {
                Value = Urm._GetValueByPropertyName(RoleID, UserRoleKey);
            }
        }

        return Value;
    }
    //在捉迷藏的模式下
    string GetHeroIDInHideModel(int Pos)
    {

        // Turns roster positions into compacted slots, skipping empty positions. Position 1 is
        // stored in two, position 2 in three and position 3 in one; zero means empty. For example,
        // with position 1 empty, position 2 holding 501 and position 3 holding 702, slot 1 gives
        // "501", slot 2 gives "702" and slot 3 gives an empty string.
        string Value = string.Empty;

        //用户信息
        long one = 0; long two = 0; long three = 0;
        long MinID = 0;

        for (int i = 1; i <= 3; i++)
        {
            // long.Parse throws if a stored ID is not numeric.
            if (!string.IsNullOrEmpty(Urm.GetValueByPos(i, UserRolesKey.id.ToString(), PosType.pos)))
            {
                switch (i)
                {
                    case 1:
                        two = long.Parse(Urm.GetValueByPos(i, UserRolesKey.id.ToString(), PosType.pos));
                        break;
                    case 2:
                        three = long.Parse(Urm.GetValueByPos(i, UserRolesKey.id.ToString(), PosType.pos));
                        break;
                    case 3:
                        one = long.Parse(Urm.GetValueByPos(i, UserRolesKey.id.ToString(), PosType.pos));
                        break;
                }
            }

        }

        // Slot 1 takes the first filled position. Slot 2 takes the second filled position, but
        // only if one exists. Slot 3 is filled only when all three positions are. Any other slot
        // number leaves MinID at 0, which returns an empty string.
        switch (Pos)
        {
            case 1:
                if (two != 0)
                {
                    MinID = two;
                }
                else if (three != 0)
                {
                    MinID = three;
                }
                else if (one != 0)
                {
                    MinID = one;
                }
                break;
            case 2:
                if (two != 0 && three != 0)
                {
                    MinID = three;
                }
                if (two != 0 && three == 0 && one != 0)
                {
                    MinID = one;
                }
                if (two == 0 && three != 0 && one != 0)
                {
                    MinID = one;
                }
                break;
            case 3:
                if (two != 0 && three != 0 && one != 0)
                {
                    MinID = one;
                }

                break;
        }
        if (MinID != 0)
        {
            Value = MinID.ToString();
        }
        return Value;
    }
    /// <summary>
    /// Uses the same "11"/"12" prefix split as GetGoodNameByEquipID, but looks up only the text
    /// before the first '|'. For example, "11005|3" looks up "11005" and returns the EquipMgr icon
    /// or the ItemMgr image.
    /// </summary>
    string GetEquipIconbyEquipID(string equipID)
    {
        string Value = string.Empty;
        EquipMgr em = DataSingleton<EquipMgr>.instance;
        ItemMgr im = DataSingleton<ItemMgr>.instance;
        if (equipID.Substring(0, 2) == "11")
        {
            Value = em._GetValueByPropertyName(equipID.Split('|')[0], EquipKey.icon.ToString());
        }
        if (equipID.Substring(0, 2) == "12")
        {
            Value = im._GetValueByPropertyName(equipID.Split('|')[0], ItemKey.image.ToString());
        }

        return Value;
    }
    /// <summary>
    /// Takes CurrentExp as a 0–1 fraction, treats 0.999 or more as full, and writes it to the bar.
    /// </summary>
    void UpdateActivityFinished(int OldExp, float CurrentExp, HeroInforContext HIC)
    {
        //百分比  0-1
        float barValue = CurrentExp;
        if (barValue >= 0.999f)
        {
            barValue = 1f;
        }
        HIC.HeroCurrentExp = barValue;
    }
    /// <summary>
    /// Behaves the same as UpdateActivityFinished.
    /// </summary>
    void LastUpdateActivityFinished(int OldExp, float CurrentExp, HeroInforContext HIC)
    {
        float barValue = CurrentExp;
        if (barValue >= 0.999f)
        {
            barValue = 1f;
        }
        HIC.HeroCurrentExp = barValue;
    }
    /// <summary>
    /// Interpolates linearly from OldExp toward CurrentExp by TempTime/1.5, derives the level, and
    /// fills the bar within that level. For example, Old 100, Current 400 and TempTime 0.75 give
    /// 100 + 0.5 × 300 = 250.
    /// </summary>
    void UpdateExpAndLevel(int OldExp, int CurrentExp, ExpKey expKey, HeroInforContext HIC)
    {
        int TotalComplete = CurrentExp - OldExp;


        float tempExp = (float)(TempTime / 1.5) * TotalComplete + OldExp;
        int tempLevel = 0;
        // Any other key leaves tempLevel at 0.
        if (expKey == ExpKey.userExp)
        {
            tempLevel = expMgr.GetUserLevel((int)tempExp);
        }
        if (expKey == ExpKey.heroExp)
        {
            tempLevel = expMgr.GetHeroLevel((int)tempExp);
        }

        int level = expMgr.GetTotalExpByType(tempLevel, expKey);
        int nextLevel = expMgr.GetExpByLevel(tempLevel, expKey);
        // At the maximum level the bar is shown full regardless of experience.
        if (expMgr.GetMaxLevel(expKey) == tempLevel)
        {
            HIC.HeroLevel = tempLevel.ToString();
            HIC.HeroCurrentExp = 1;
        }
        else
        {
            // Subtracts GetTotalExpByType's value for the level and divides by GetExpByLevel's;
            // the 1f forces float division. For example, 250 with 200 and 100 gives 0.5.
            float barValue = (tempExp - level) / (nextLevel * 1f);
            if (barValue >= 0.999f)
            {
                barValue = 1f;
            }
            HIC.HeroLevel = tempLevel.ToString();
            HIC.HeroCurrentExp = barValue;
        }


    }
    /// <summary>
    /// Same calculation as UpdateExpAndLevel, but uses CurrentExp directly with no interpolation.
    /// </summary>
    void LastExpAnddLevel(int OldExp, int CurrentExp, ExpKey expKey, HeroInforContext HIC)
    {

        int tempLevel = 0;
        if (expKey == ExpKey.userExp)
        {
            tempLevel = expMgr.GetUserLevel(CurrentExp);
        }
        if (expKey == ExpKey.heroExp)
        {
            tempLevel = expMgr.GetHeroLevel(CurrentExp);
        }

        int level = expMgr.GetTotalExpByType(tempLevel, expKey);
        int nextLevel = expMgr.GetExpByLevel(tempLevel, expKey);
        if (expMgr.GetMaxLevel(expKey) == tempLevel)
        {
            HIC.HeroLevel = tempLevel.ToString();
            HIC.HeroCurrentExp = 1;
        }
        else
        {
            float barValue = (CurrentExp - level) / (nextLevel * 1f);
            if (barValue >= 0.999f)
            {
                barValue = 1f;
            }
            HIC.HeroLevel = tempLevel.ToString();
            HIC.HeroCurrentExp = barValue;
        }

    }






    #region 从数据层更新数据
    /// <summary>
    /// Type 1 reads "heroExp" and type 2 reads "userExp" from InitPlayer.SettleMentObjects; a
    /// missing key or any other type returns an empty string.
    /// </summary>
    string GetHeroEXP(int Types)
    {
        string ExpNumber = string.Empty;
        if (Types == 1)
        {
            if (initPlayer.SettleMentObjects.ContainsKey("heroExp"))
            {
                ExpNumber = initPlayer.SettleMentObjects["heroExp"].ToString();
            }
        }
        if (Types == 2)
        {
            if (initPlayer.SettleMentObjects.ContainsKey("userExp"))
            {
                ExpNumber = initPlayer.SettleMentObjects["userExp"].ToString();
            }
        }
        return ExpNumber;
    }
    /// <summary>
    /// Matches a scene object by stripping "Player" from its name (so "Player2" becomes "2"), or
    /// uses GetHeroIDInHideModel in Hide and Run modes. It then goes from role ID to cid in
    /// UserRolesMgr and from cid to name in RoleMgr. Unlike GetUserRoleInformationByPositonCode,
    /// the lookups run even when RoleID is empty.
    /// </summary>
    string GetHeroName(int Pos)
    {
        string retValue = string.Empty;
        string RoleID = string.Empty;
        if ((MonoSingleton<GameControl>.instance.gameType != GameType.Hide)
            && (MonoSingleton<GameControl>.instance.gameType != GameType.Run))
        {

            //1通过位置 取得场景中人物RoleID
            for (int _i = 0; _i < MonoSingleton<LevelManager>.instance.Players.Length; _i++)
            {
                if (MonoSingleton<LevelManager>.instance.Players[_i].name.Replace("Player", string.Empty) == Pos.ToString())
                {
                    RoleID = MonoSingleton<LevelManager>.instance.Players[_i].GetComponentInChildren<AI>().data.heroID;
                }
            }

        }
        else
        {
            RoleID = GetHeroIDInHideModel(Pos);
        }
        //2.通过RoleID.取得RoleCID
        string RoleCID = Urm._GetValueByPropertyName(RoleID, UserRolesKey.cid.ToString());
        //3.通过RoleCID,取得Name
        retValue = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(RoleCID, RoleKey.name.ToString());

        return retValue;
    }
    /// <summary>
    /// Type 1 returns the last character of the role's cid, so "10234" gives "4". Type 2 returns
    /// starlv, and type 3 returns the skin icon for the cid. Any other type keeps "1". With type 1,
    /// an empty cid makes Substring throw.
    /// </summary>
    string GetHeroQuality(int pos, int Type)
    {

        string Quality = "1";
        string RoleID = string.Empty;
        if ((MonoSingleton<GameControl>.instance.gameType != GameType.Hide)
            && (MonoSingleton<GameControl>.instance.gameType != GameType.Run))
        {

            //1通过位置 取得场景中人物RoleID
            for (int _i = 0; _i < MonoSingleton<LevelManager>.instance.Players.Length; _i++)
            {
                if (MonoSingleton<LevelManager>.instance.Players[_i].name.Replace("Player", string.Empty) == pos.ToString())
                {
                    RoleID = MonoSingleton<LevelManager>.instance.Players[_i].GetComponentInChildren<AI>().data.heroID;
                }
            }

        }
        else
        {
            RoleID = GetHeroIDInHideModel(pos);
        }

        if (Type == 1)
        {
            //2.通过RoleID.取得RoleCID
            string RoleCID = Urm._GetValueByPropertyName(RoleID, UserRolesKey.cid.ToString());
            Quality = RoleCID.Substring(RoleCID.Length - 1, 1);
        }
        if (Type == 2)
        {
            Quality = Urm._GetValueByPropertyName(RoleID, UserRolesKey.starlv.ToString());
        }
        if (Type == 3)
        {
            string RoleCID = Urm._GetValueByPropertyName(RoleID, UserRolesKey.cid.ToString());
            Debuger.Log("HeroId : " + RoleCID);
            Quality = DataSingleton<UserRolesMgr>.instance.GetSkinIconByHeroID(RoleCID);
        }
        return Quality;
    }
    /// <summary>
    /// Clears all five quality flags before setting the one matching HeroQuality, so a value
    /// outside 1–5 leaves them all false.
    /// </summary>
    void UpdateHeroQualityAndStar(HeroInforContext HeroInfor, int HeroQuality, int HeroStar)
    {
        HeroInfor.IsQuality1 = false;
        HeroInfor.IsQuality2 = false;
        HeroInfor.IsQuality3 = false;
        HeroInfor.IsQuality4 = false;
        HeroInfor.IsQuality5 = false;

        if (HeroQuality == 1)
        {
            HeroInfor.IsQuality1 = true;
        }
        else if (HeroQuality == 2)
        {
            HeroInfor.IsQuality2 = true;
        }
        else if (HeroQuality == 3)
        {
            HeroInfor.IsQuality3 = true;
        }
        else if (HeroQuality == 4)
        {
            HeroInfor.IsQuality4 = true;
        }
        else if (HeroQuality == 5)
        {
            HeroInfor.IsQuality5 = true;
        }
        // The star sprite name is "star0" plus the number: 3 gives "star03", and 12 gives
        // "star012".
        HeroInfor.HeroStarNumber = "star0" + HeroStar;
    }

    /// <summary>
    /// Resolves the slot the same way as GetHeroName and returns 0 when no role is found. int.Parse
    /// throws if the stored exp is not numeric.
    /// </summary>
    int GetHeroTotalExp(int pos)
    {
        int totalExp = 0;
        string RoleID = string.Empty;
        if ((MonoSingleton<GameControl>.instance.gameType != GameType.Hide)
            && (MonoSingleton<GameControl>.instance.gameType != GameType.Run))
        {

            //1通过位置 取得场景中人物RoleID
            for (int _i = 0; _i < MonoSingleton<LevelManager>.instance.Players.Length; _i++)
            {
                if (MonoSingleton<LevelManager>.instance.Players[_i].name.Replace("Player", string.Empty) == pos.ToString())
                {
                    RoleID = MonoSingleton<LevelManager>.instance.Players[_i].GetComponentInChildren<AI>().data.heroID;
                }
            }
        }
        else
        {
            RoleID = GetHeroIDInHideModel(pos);
        }


        if (!string.IsNullOrEmpty(RoleID))
        {
            totalExp = int.Parse(DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(RoleID, UserRolesKey.exp.ToString()));
        }

        return totalExp;

    }
    #endregion

    #endregion
}
