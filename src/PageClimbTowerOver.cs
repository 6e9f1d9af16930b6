/*
 * Drives the result page shown after a climb-tower fight. It does nothing until LevelManager
 * reports that settlement data is back. On the first such frame it fills the bound
 * ClimbTowerOverContext, plays a sound and starts the top tween. From then on TempTime counts
 * seconds. It is the one clock for the staged reveal: the summoner exp bar fills over the first
 * 1.5 seconds, the middle tween and rewards start at TopPlayTime, and the bottom tween and any
 * level-up page start at TopPlayTime + MidPlayTime. Each stage fires once, guarded by its own bool
 * flag.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using EZData;

public class PageClimbTowerOver : MonoSingleton<PageClimbTowerOver>
{
    public NguiRootContext View;
    public ClimbTowerOverContext context;
    public UIPlayTween topTween;
    public UIPlayTween MidTween;
    public UIPlayTween BottomTween;
    /// <summary>
    /// Nothing here writes this value; it is only read, to pick the sound, the IsWin flag and the
    /// button type.
    /// </summary>
    public bool isWin;
    /// <summary>
    /// Seconds after the settlement data arrives before the middle tween plays and the rewards are
    /// bound.
    /// </summary>
    public float TopPlayTime;
    /// <summary>
    /// Extra seconds after TopPlayTime before the bottom tween plays.
    /// </summary>
    public float MidPlayTime;
    /// <summary>
    /// Seconds since the first frame with settlement data back. It only grows after that point,
    /// because Update returns early until then.
    /// </summary>
    float TempTime;
    bool IsBackData;
    /// <summary>
    /// These flags make the final exp values, the middle stage and the bottom stage run exactly
    /// once. initAllPages is not read anywhere in this class.
    /// </summary>
    bool ControllerOneTime = true;
    bool initAllPages = true;
    bool ControllerMid = true;
    bool ContollerBottom = true;
    void Awake()
    {
        context = new ClimbTowerOverContext();
        View.SetContext(context);

        // Creates the chat view for this fight scene when the page wakes.
        Tools.CreateUIInFight("PageChatViewInClimb", true);
    }

    void BindSetterData()
    {
        // Fills the static text fields once. These are the layer label, the fight time from
        // ClimbFightUI, the recommended power of the next layer, the team power, the kill count
        // and the summoner portrait parts.
        context.CurrentLayer = DataSingleton<LocalizationMgr>.instance.GetValue("第{0}层", MonoSingleton<GameControl>.instance.ClimbId);
        context.FightTime = Tools.GetTimeString(((int)MonoSingleton<ClimbFightUI>.instance.TempTime).ToString());
        // The next layer id is looked up here. It is used both for the recommended power and for
        // choosing the button type below.
        string nextId = DataSingleton<climbTowerMgr>.instance._GetValueByPropertyName(MonoSingleton<GameControl>.instance.ClimbId, climbTowerKey.nextId);
        context.IntroduceFightVal = DataSingleton<LocalizationMgr>.instance.GetValue("推荐战斗力：") + DataSingleton<climbTowerMgr>.instance._GetValueByPropertyName(nextId, climbTowerKey.fightVal);
        context.TeamFightVal = DataSingleton<LocalizationMgr>.instance.GetValue("团队战力：") + DataSingleton<RoleMgr>.instance.GetUserFightVal(PosType.pos);
        context.KillMonster = MonoSingleton<LevelManager>.instance.CurrentClimbRewards.KillMonsterNumber.ToString();
        string icon = DataSingleton<UserMgr>.instance.GetValue(UserKey.head.ToString());
        context.SummonerInfor.HeroIcon = DataSingleton<UserMgr>.instance.GetHeroIconInfo(icon, HeroIconInfor.HeroIcon);
        context.SummonerInfor.HeroBg = DataSingleton<UserMgr>.instance.GetHeroIconInfo(icon, HeroIconInfor.HeroBg);
        context.SummonerInfor.HeroBox = DataSingleton<UserMgr>.instance.GetHeroIconInfo(icon, HeroIconInfor.HeroBox);

        context.IsWin = isWin;
        // A win with nextId "0" sets BtnType 2, any other win sets 1, and a loss sets 3.
        if (isWin)
        {
            if (nextId == "0")
            {
                context.BtnType = 2;
            }
            else
            {
                context.BtnType = 1;
            }
        }
        else
        {
            context.BtnType = 3;
        }
    }

    /// <summary>
    /// Moves the exp bar for one frame by interpolating linearly between old and current exp over
    /// 1.5 seconds. It then turns that interpolated exp into a level and a fill fraction inside
    /// that level.
    /// </summary>
    void UpdateExpAndLevel(int OldExp, int CurrentExp, ExpKey expKey, HeroInforContext HIC)
    {
        int DeltaExp = CurrentExp - OldExp;
        // Example: with OldExp 100, CurrentExp 400 and TempTime 0.75, the result is 0.5 * 300 +
        // 100 = 250.
        float tempDelta = (float)(TempTime / 1.5) * DeltaExp + OldExp;
        int Level = 0;
        if (expKey == ExpKey.userExp)
        {
            Level = DataSingleton<ExpMgr>.instance.GetUserLevel((int)tempDelta);
        }
        if (expKey == ExpKey.heroExp)
        {
            Level = DataSingleton<ExpMgr>.instance.GetHeroLevel((int)tempDelta);
        }

        int LastExp = DataSingleton<ExpMgr>.instance.GetTotalExpByType(Level, expKey);
        int MaxExp = DataSingleton<ExpMgr>.instance.GetExpByLevel(Level, expKey);

        // At the max level there is no next threshold, so the bar is simply shown full.
        if (DataSingleton<ExpMgr>.instance.GetMaxLevel(expKey) == Level)
        {
            HIC.HeroLevel = Level.ToString();
            HIC.HeroCurrentExp = 1;
        }
        else
        {
            // Example: with tempDelta 250, LastExp 200 and MaxExp 100, the fill is (250 - 200) /
            // 100 = 0.5.
            float currentEP = (tempDelta - LastExp) / (MaxExp * 1f);
            // Fractions at or above 0.999 snap to exactly 1, so the bar looks full.
            if (currentEP >= 0.999f)
            {

                currentEP = 1f;
            }
            HIC.HeroLevel = Level.ToString();
            HIC.HeroCurrentExp = currentEP;
        }
    }

    /// <summary>
    /// Uses the same level and fill rules as UpdateExpAndLevel, but with the final CurrentExp and
    /// no interpolation. It is called once, after the 1.5-second animation, so the bar settles on
    /// the exact value.
    /// </summary>
    void LastExpAnddLevel(int OldExp, int CurrentExp, ExpKey expKey, HeroInforContext HIC)
    {
        int Level = 0;
        if (expKey == ExpKey.userExp)
        {
            Level = DataSingleton<ExpMgr>.instance.GetUserLevel(CurrentExp);
        }
        if (expKey == ExpKey.heroExp)
        {
            Level = DataSingleton<ExpMgr>.instance.GetHeroLevel(CurrentExp);
        }

        int LastExp = DataSingleton<ExpMgr>.instance.GetTotalExpByType(Level, expKey);
        int MaxExp = DataSingleton<ExpMgr>.instance.GetExpByLevel(Level, expKey);
        if (DataSingleton<ExpMgr>.instance.GetMaxLevel(expKey) == Level)
        {
            HIC.HeroLevel = Level.ToString();
            HIC.HeroCurrentExp = 1;
        }
        else
        {
            float currentEP = (CurrentExp - LastExp) / (MaxExp * 1f);
            if (currentEP >= 0.999f)
            {

                currentEP = 1f;
            }
            HIC.HeroLevel = Level.ToString();
            HIC.HeroCurrentExp = currentEP;
        }
    }
    /// <summary>
    /// Adds one reward row per frame, made from LevelManager.ClimbRewardData with the key as item
    /// id and the value as count. The list fills in gradually instead of all at once.
    /// </summary>
    IEnumerator BindRewardData()
    {
        context.RewardList.Clear();
        foreach (KeyValuePair<string, string> kvp in MonoSingleton<LevelManager>.instance.ClimbRewardData)
        {
            Reward30Infor r30i = new Reward30Infor();
            r30i.cid = kvp.Key;
            r30i.RewardNumber = kvp.Value;
            r30i.RewardIcon = Tools.GetIconByDataId(kvp.Key);
            context.RewardList.Add(r30i);
            yield return null;
        }
    }
	void Start () {	
	}
	
	void Update () 
    {
        // Nothing is shown or timed until the server settlement has arrived.
        if (!MonoSingleton<LevelManager>.instance.IsSettleDateBack)
        {
            return;
        }

        // Runs once: it hides the fight and mission UIs, binds the text and moves the page to the
        // origin. It then plays sound "5" on a win or "6" otherwise, and starts the top tween.
        if (!IsBackData)
        {
            MonoSingleton<UI_Fight>.instance.Hide(true); 
            MonoSingleton<UI_Mission>.instance.Hide(true); 
            BindSetterData();
            gameObject.transform.localPosition = new Vector3(0, 0, 0);
            if (isWin)
            {
                Messenger<string>.Broadcast("PlayGameSound", "5");
            }
            else
            {
                Messenger<string>.Broadcast("PlayGameSound", "6");
            }
            IsBackData = true;
            if (topTween)
            {
                topTween.Play(true);
            }
        }
        TempTime += Time.deltaTime;
        // For the first 1.5 seconds the summoner bar is animated from the old exp toward the
        // current exp.
        if (TempTime <= 1.5f)
        {
            UpdateExpAndLevel((int)MonoSingleton<InitPlayer>.instance.UserOldExp, int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.exp.ToString())), ExpKey.userExp, context.SummonerInfor);
        }
        else 
        {
            if (ControllerOneTime)
            {
                LastExpAnddLevel((int)MonoSingleton<InitPlayer>.instance.UserOldExp, int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.exp.ToString())), ExpKey.userExp, context.SummonerInfor);
                // Levels are compared by exp before and after the fight. A gain turns on the
                // level-up flag and the effect.
                int newLevel = DataSingleton<ExpMgr>.instance.GetLevelByExp(int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.exp.ToString())), ExpKey.userExp);
                int oldLevel = DataSingleton<ExpMgr>.instance.GetLevelByExp(int.Parse(MonoSingleton<InitPlayer>.instance.UserOldExp.ToString()), ExpKey.userExp);
                if (newLevel > oldLevel)
                {
                    context.SummonerInfor.LevelUp = true;
                    context.SummonerInfor.UpEffect = "1";
                }
                ControllerOneTime = false;
            }
        }
        // Starting the reward coroutine here means the list fills while the middle tween plays.
        if (TempTime >= TopPlayTime && ControllerMid)
        {
            if (MidTween)
            {
                MidTween.Play(true);
            }

            StartCoroutine(BindRewardData());
            ControllerMid = false;
        }
        if (TempTime >= TopPlayTime + MidPlayTime && ContollerBottom)
        {
            if (BottomTween)
            {
                BottomTween.Play(true);
            }
            ContollerBottom = false;
            int CurrentUserExp = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.exp));
            int CurrentUserLevel = DataSingleton<ExpMgr>.instance.GetLevelByExp(CurrentUserExp, ExpKey.userExp);
            {
                // The summoner level-up page opens only if the level from current exp is above the
                // level ClimbFightUI stored before the fight.
                if (CurrentUserLevel > MonoSingleton<ClimbFightUI>.instance.OldUserLevel)
                {
                    MonoSingleton<CommonPageMgr>.instance.BringSummonerLevelUp(true, MonoSingleton<ClimbFightUI>.instance.OldUserLevel.ToString());
                }
            }
        }
    }
}
