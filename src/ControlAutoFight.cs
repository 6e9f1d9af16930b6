/*
 * Decides whether the player's party fights manually, automatically or half-automatically, and
 * picks targets and skills when it fights on its own. Awake loads the saved mode for the current
 * account into GameControl. Start copies that mode in through the autoFightState property, which
 * broadcasts the change. Start then forces manual mode for some game types and for a first mission
 * that has not been won. AutoReleaseSkill_Ienum runs once per party slot and, each frame, chooses
 * a skill index and passes it to Doskill, which applies every range and condition check before
 * calling UseSkill.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
/// <summary>
/// 自动战斗管理类
/// </summary>
public class ControlAutoFight : MonoSingleton<ControlAutoFight>
{
    public GameObject      AutoHit;                 //自动按钮GameObject
    public Camera          MainCameras;             //主摄像机
    private float          FirstDistant;            //一放技能，怪物跟双方的距离的平方
    private float          SecondDistant;           //二放技能，怪物跟双方的距离的平方
    private float          ThirdDistant;            //三放技能，怪物跟双方的距离的平方
    public  string[]       ParalysisPlayerName;     //被麻痹的玩家的名字
    private GameObject[]   AllMonsters;             //战场上所有的怪物
    public  bool           IsParalysis = false;     //自身是否受到麻痹，true表示被麻痹，false表示没有被麻痹
    public  bool           IsFear = false;          //被恐惧后，解换手的道具不可用
    public  GameObject     AAxis;
    public  GameObject     BAxis;
    public  GameObject     CAxis;

    /// <summary>
    /// Radius defaults to 6.
    /// </summary>
    public float        Radius = 6f;
    AutoFightState _autoFightState = AutoFightState.manual;
    /// <summary>
    /// True for any mode other than manual, so halfAuto counts as automatic here too.
    /// </summary>
    public bool IsAutoToFight
    {
        get
        {
            return autoFightState != AutoFightState.manual;
        }
    }

    protected override void OnRelease()
    {
        base.OnRelease();
    }

    /// <summary>
    /// 战斗模式状态
    /// </summary>
    public AutoFightState autoFightState
    {
        // Every assignment logs the value, mirrors it into GameControl and broadcasts
        // "ChangeAutoFightState", even when the value is unchanged. Listeners therefore hear about
        // each set, not only real changes.
        set
        {
            Debug.Log("切换:" + value);
            _autoFightState =  value;
            MonoSingleton<GameControl>.instance.autoFightState = value;
            Messenger.Broadcast("ChangeAutoFightState");
        }
        get
        {
            return _autoFightState;
        }
    }
    /// <summary>
    /// 换手切换状态不需要切换开关
    /// </summary>
    /// <param name="state"></param>
    public void SetAutoNotSetPrefabs(AutoFightState state)
    {
        _autoFightState = state;
        MonoSingleton<GameControl>.instance.autoFightState = state;
    }
    void Awake()
    {
        // The key is "AutoFightState" followed by the account, and the stored string is parsed as
        // the enum's integer value. int.Parse throws if the stored string is not a number.
        if (PlayerPrefs.HasKey("AutoFightState" + DataSingleton<UserMgr>.instance.account))
        {
            MonoSingleton<GameControl>.instance.autoFightState = (AutoFightState)int.Parse(PlayerPrefs.GetString("AutoFightState" + DataSingleton<UserMgr>.instance.account));
        }
    }
    /// <summary>
    /// Runs one frame after Awake, so the property assignment below sees the value Awake loaded and
    /// broadcasts it.
    /// </summary>
    IEnumerator Start()
    {
        autoFightState = MonoSingleton<GameControl>.instance.autoFightState;
        /*开始战斗选择手动或者自动攻击状态*/
        if (MonoSingleton<GameControl>.instance.gameType == GameType.PVP
                || MonoSingleton<GameControl>.instance.gameType == GameType.GuildProtoss
                || MonoSingleton<GameControl>.instance.gameType == GameType.Hide
                || MonoSingleton<GameControl>.instance.gameType == GameType.Run
                || MonoSingleton<GameControl>.instance.gameType == GameType.Lord_Pvp
                || Tools.IsTeach()
                || MonoSingleton<GameControl>.instance.gameType == GameType.Friend_Pvp)
        {
            // Writes only the backing field, so GameControl keeps the value assigned above and no
            // broadcast is sent for this override.
            _autoFightState = AutoFightState.manual;
        }

        // For mission "1" or "10100", auto mode is allowed only after the mission's info reports a
        // win. GetMissionInfo must return non-null for these ids, because hasWin is read without a
        // null check.
        if (MonoSingleton<GameControl>.instance.missionId == "1" || MonoSingleton<GameControl>.instance.missionId == "10100")
        {
            UserMissionInfo umi = DataSingleton<UserMgr>.instance.GetMissionInfo(MonoSingleton<GameControl>.instance.missionId);
            if (!umi.hasWin)
            {
                _autoFightState = AutoFightState.manual;
            }
        }
        // Waiting one frame lets objects tagged "Monster" be spawned before the tag search runs.
        yield return null;
        AllMonsters = GameObject.FindGameObjectsWithTag("Monster");
    }
    void Update()
    {
        if (MonoSingleton<LevelManager>.instance.isPlayMovie)
        {
            return;
        }
        if (IsGameOver())
        {
            return;
        }
        else
        {
            // The monster list is refreshed from LevelManager only while a non-manual mode is on.
            // In manual mode AllMonsters keeps its last value.
            if (IsAutoToFight)
            {
                AllMonsters = MonoSingleton<LevelManager>.instance.Monsters;
            }
        }
    }

    /// <returns>是否BOSS已死</returns>
    bool IsGameOver()
    {
        bool isTrueOrFalse = false;
        if (MonoSingleton<LevelManager>.instance.IsGameOvers == true)
        {
            isTrueOrFalse = true;
        }
        return isTrueOrFalse;
    }



    /// <summary>
    /// 禁用自动攻击
    /// </summary>
    public void DisableAutoToFight()
    {
    }

    /// <summary>
    /// 获取与ais最近的距离的Boss
    /// </summary>
    /// <param name="Distant"></param>
    /// <param name="ais"></param>
    /// <returns></returns>
    public GameObject GetClosestTargets(float Distant = 0, AI ais = null)
    {
        if (ais == null)
        {
            return null;
        }
        float MinDistance = float.MaxValue;
        GameObject minGo = null;
        float squareDistance = Distant * Distant;
        foreach (AI monsterAI in MonoSingleton<LevelManager>.instance.MonsterAIs)
        {
            if (monsterAI != null && monsterAI.status != null && monsterAI.status.hp > 0)
            {
                Transform transform = monsterAI.GetRootGameObject().transform;
                float distance = (transform.position - ais.GetRootGameObject().transform.position).sqrMagnitude;
                if (distance < squareDistance && distance < MinDistance)
                {
                    minGo = monsterAI.GetRootGameObject();
                    MinDistance = distance;
                }
            }
        }
        return minGo;
    }

    /// <summary>
    /// Per-slot coroutine that loops until the game is over. It idles through movies, manual mode,
    /// an active skill, a non-auto skill, the AI being outside the player circle, and silence. In
    /// auto mode it walks the indices in order, for example 0, 1, 2, 0 for three skills. The index
    /// still advances when Doskill declines to cast.
    /// </summary>
    IEnumerator AutoReleaseSkill_Ienum(int PositionCode)
    {
        int skillIndex = 0;
        while (true)
        {
            if (MonoSingleton<LevelManager>.instance.isPlayMovie)
            {
                yield return null;
                continue;
            }
            if (MonoSingleton<LevelManager>.instance.IsGameOvers)
            {
                break;
            }
            if (autoFightState == AutoFightState.manual)
            {
                yield return null;
                continue;
            }
            AI ai = GetAIByPositionCode(PositionCode);
            SkillManager skillManager = null;
            if (ai != null)
            {
                skillManager = ai._skillManager;
            }
            if (skillManager != null && ai != null)
            {
                if (skillManager.IsUsingSkill())
                {
                    yield return null;
                    continue;
                }

                // 为了展示武器自动攻击使力用的 设置成智能状态 自动先用1技能
                if (autoFightState == AutoFightState.auto     //GM是智能状态
                    && skillManager.IsUseable(1) && skillManager.IsAutoSkill(1))
                {
                    skillIndex = 1;
                }
                if (!skillManager.IsAutoSkill(skillIndex))
                {
                    yield return null;
                    continue;
                }

                if (!ai.IsInPlayerCircle())
                {
                    yield return null;
                    continue;
                }

                if (ai.IsSilence)
                {
                    yield return null;
                    continue;
                }

                Doskill(skillIndex, ai);

                if (autoFightState == AutoFightState.auto)
                {
                    skillIndex++;
                    if (skillIndex > skillManager.skillList.Length - 1)
                    {
                        skillIndex = 0;
                    }
                }
                else if (autoFightState == AutoFightState.halfAuto)
                {
                    // halfAuto goes back to index 0 after every attempt, so only skill 0 is tried
                    // in that mode.
                    skillIndex = 0;
                }
            }
            yield return null;
        }
    }

    /// <summary>
    /// Returns the SkillManager of the first living player whose PositionCode matches, or null if
    /// there is none.
    /// </summary>
    SkillManager GetSkillManager(int PositionCode)
    {
        SkillManager sm = null;
        GameObject[] players = MonoSingleton<LevelManager>.instance.Players;
        for (int i = 0; i < players.Length; i++)
        {
            AI playerAi = players[i].GetComponentInChildren<AI>();
            if (playerAi != null && playerAi.status != null && playerAi.status.hp > 0 && playerAi._aniCtrl.PositionCode == PositionCode)
            {
                sm = players[i].GetComponentInChildren<SkillManager>();
                return sm;
            }
        }
        return sm;
    }


    /// <summary>
    /// Searches PlayerAIs without breaking, so if two AIs share a PositionCode the last one wins.
    /// Hp is not checked here, and the result is null when nothing matches.
    /// </summary>
    public AI GetAIByPositionCode(int PositionCode)
    {
        AI tempAi = null;
        for (int i = 0; i < MonoSingleton<LevelManager>.instance.PlayerAIs.Length; i++)
        {
            AI temp = MonoSingleton<LevelManager>.instance.PlayerAIs[i];
            if (temp != null && temp._aniCtrl.PositionCode == PositionCode)
            {
                tempAi = temp;

            }
        }
        return tempAi;
    }



    /// <summary>
    /// The gates run in order, and any failing gate drops the cast silently. The checks are: game
    /// not paused, the skill usable, and for skills that neither heal nor purify, a target inside
    /// that skill's range. These are followed by the SkillManager's heal, invincible and shield
    /// conditions, a block on slot 1 while IsReachTarget is set, and a purify skill only being cast
    /// when some player needs purifying.
    /// </summary>
    private void Doskill(int skillIndex, AI currentAI)
    {
        if (Time.timeScale <= 0 || currentAI == null)
        {
            return;
        }
        SkillManager skillManager = currentAI._skillManager;
        if (!skillManager)
        {
            return;
        }
        if (!currentAI._skillManager.IsUseable(skillIndex))
        {
            return;
        }

        if (!skillManager.GetIsAddBlood(skillIndex) && !skillManager.GetIsPurify(skillIndex))//加血技能不判断距离
        {

            // The index is bounds-checked against skillList before the range is read. A missing
            // target makes a damage skill return here rather than throw.
            if (currentAI._targetObject != null && skillManager.skillList.Length - 1 >= skillIndex && currentAI.GetRootGameObject() != null && currentAI._skillManager != null)
            {
                if (!currentAI.CheckTargetDistance(currentAI._skillManager.skillList[skillIndex].range, currentAI._targetObject))
                {
                    return;
                }
            }
            else
            {
                return;
            }

        }
        if (!skillManager.IsCanAutoHeal(skillIndex))
        {
            return;
        }
        if (!skillManager.IsCanAutoInvincible(skillIndex))
        {
            return;
        }
        if (!skillManager.IsCanAutoShield(skillIndex))
        {
            return;
        }
        if ((currentAI._aniCtrl.PositionCode == 1) && currentAI.IsReachTarget)//主角施法位置为1，单机加血打断。
        {
            return;
        }
        if (skillManager.GetIsPurify(skillIndex) && !IsNeedPurify())//当前是否需要净化
        {
            return;
        }
        currentAI.UseSkill(skillIndex);
    }

    /// <summary>
    /// 当前是否需要净化
    /// </summary>
    /// <returns></returns>
    bool IsNeedPurify()
    {
        bool isNeed = false;
        GameObject[] players = MonoSingleton<LevelManager>.instance.Players;
        int injuredCount = 0;
        for (int i = 0; i < players.Length; i++)
        {
            if (players[i].GetComponentInChildren<AI>().RecordInjuryAI != null)
            {
                injuredCount++;
            }
        }
        if (injuredCount > 0)
        {
            isNeed = true;
        }
        else
        {
            isNeed = false;
        }
        return isNeed;
    }
}
