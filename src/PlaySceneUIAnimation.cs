/*
 * Shows a banner animation at battle start, on victory or defeat, and when a player's side is
 * wiped out. Awake subscribes to two Messenger events and binds a new PlaySceneContext to the NGUI
 * view; OnDestroy unsubscribes them. Start and each handler choose a title key and a localized
 * text from GameControl's game type, then run GameStartPlayUIAnimation. That coroutine waits,
 * writes both strings into Context and plays this object's UIPlayTween.
 * LevelManager.isPlayingBeginAnimation is set while the banner waits and plays, and OnAnimFinish
 * clears it when the tween finishes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlaySceneUIAnimation : MonoBehaviour
{
    /// <summary>
    /// Set before Awake runs: Awake calls SetContext on it with no null check.
    /// </summary>
    public NguiRootContext View;
    /// <summary>
    /// Replaced in Awake by a new instance handed to View; GameStartPlayUIAnimation writes
    /// TaskContent and TaskTitle into this same object.
    /// </summary>
    public PlaySceneContext Context;
    //播放人物动画信息
    UIAnimationModel PlayUIAnimationData;
    //延迟播放逻辑锁
    bool DelayPlay;
    //当前图标信息
    string IconInformation = string.Empty;
    //当前播放人物台词
    string ContentInformaiton = string.Empty;
    //自身动画背景
    UIPlayTween playTween;
    //挑战内容
    string StartName = string.Empty;


    /// <summary>
    /// Caches LevelManager.instance.PlayUIAnimationData here, so LevelManager must exist before
    /// this Awake. Start reads GameStartTime from it and the victory path reads GameSuccessTime.
    /// </summary>
    void Awake()
    {
        //监听事件
        Messenger<bool>.AddListener("GameOverPlayUIAnimation", GameOverPlayUIAnimation);
        //监听死亡玩家AI动画事件
        Messenger<string>.AddListener("GameFailPlayerAIAnimation", GameFailPlayerAIAnimation);
        // The context is created before SetContext so the view holds the instance the coroutine
        // later fills.
        Context = new PlaySceneContext();
        View.SetContext(Context);

        //如果副本打开场景动画条
        PlayUIAnimationData = LevelManager.instance.PlayUIAnimationData;

        //获取动画文件
        playTween = GetComponent<UIPlayTween>();
    }

    void OnDestroy()
    {
        // Removes the same event names and methods that Awake registered.
        Messenger<bool>.RemoveListener("GameOverPlayUIAnimation", GameOverPlayUIAnimation);

        Messenger<string>.RemoveListener("GameFailPlayerAIAnimation", GameFailPlayerAIAnimation);
    }

    /// <summary>
    /// Teach battles and New_Pvp return before any banner is built, so Start neither sets
    /// isPlayingBeginAnimation nor starts the coroutine for them.
    /// </summary>
    void Start()
    {
        //引导战斗直接退出动画战斗
        if (Tools.IsTeach() || GameControl.instance.gameType == GameType.New_Pvp)
        {
            return;
        }

        string PlayerName = string.Empty;
        //当前条件下，开始动画
        PlayerName = DataSingleton<SceneTypeMgr>.instance._GetValueByPropertyName(GameControl.instance.missionId,SceneTypeKey.startFightIcon);
        // For these PvP, hunting and Midas types the table value is discarded in favour of a fixed
        // key.
        if(GameControl.instance.gameType == GameType.PVP || 
          GameControl.instance.gameType == GameType.Lord_Pvp ||
          GameControl.instance.gameType == GameType.GuildProtoss||
          GameControl.instance.gameType == GameType.New_Pvp ||
          GameControl.instance.gameType == GameType.RobShip||
          GameControl.instance.gameType == GameType.Monster_Hunting ||
          GameControl.instance.gameType == GameType.Midas_Pve ||
          GameControl.instance.gameType == GameType.Midas_Pvp||
          GameControl.instance.gameType == GameType.Friend_Pvp||
          GameControl.instance.gameType == GameType.WorldBossUserRob
          )
        {
            PlayerName = "label_mission05";
        }
        else
        {
            // Any other type keeps the table value; an empty or null result falls back to
            // "label_mission00".
            PlayerName = !string.IsNullOrEmpty(PlayerName) ? PlayerName : "label_mission00";
        }
        // The text is chosen in order: boss-kill text, defeat-the-lineup text for PvP types, and
        // fixed texts for Lord_Pve, Climb_Tower, Teach_Guild and LightFight. Any other type reads
        // taskName1 for the mission from the scene table.
        if (GameControl.instance.gameType == GameType.Monster_Hunting ||
            GameControl.instance.gameType == GameType.Midas_Pve 
            || GameControl.instance.gameType == GameType.GuildBoss
            || GameControl.instance.gameType == GameType.WorldBoss)
        {
            StartName = DataSingleton<LocalizationMgr>.instance.GetValue("击杀Boss");
        }else
        if (GameControl.instance.gameType == GameType.PVP ||
            GameControl.instance.gameType == GameType.Midas_Pvp 
            || GameControl.instance.gameType== GameType.New_Pvp 
            ||GameControl.instance.gameType == GameType.GuildProtoss
            || GameControl.instance.gameType == GameType.Friend_Pvp 
            || GameControl.instance.gameType == GameType.WorldBossUserRob 
            || GameControl.instance.gameType == GameType.Lord_Pvp  
            )
        {
            StartName = DataSingleton<LocalizationMgr>.instance.GetValue("击败敌方阵容");
        }
        else if (GameControl.instance.gameType == GameType.Lord_Pve)
        {
            StartName = DataSingleton<LocalizationMgr>.instance.GetValue("摧毁敌方水晶");
        }
        else if (GameControl.instance.gameType == GameType.Climb_Tower)
        {
            StartName = DataSingleton<LocalizationMgr>.instance.GetValue("挑战开始！");
        }
        else if (GameControl.instance.gameType == GameType.Teach_Guild)
        {
            StartName = DataSingleton<LocalizationMgr>.instance.GetValue("决胜时刻");
        }
        else if (GameControl.instance.gameType == GameType.LightFight)
        {
            StartName = DataSingleton<LocalizationMgr>.instance.GetValue("决胜时刻");
        }
        else
        {
            StartName = DataSingleton<SceneTypeMgr>.instance._GetValueByPropertyName(GameControl.instance.missionId, SceneTypeKey.taskName1.ToString());
        }
        // StartName is also kept in the field, because the victory handler later wraps it in the
        // success message.
        StartCoroutine(GameStartPlayUIAnimation(PlayUIAnimationData.GameStartTime,PlayerName, StartName));
    }

    //监听游戏结束动画播放
    void GameOverPlayUIAnimation(bool Result)
    {
		// Runs on the GameOverPlayUIAnimation message. A true Result builds the victory banner and
		// false builds the defeat banner.
		UnityEngine.Debug.Log("动画");
        //引导战斗播放完毕直接退出战斗
        if (Tools.IsTeach())
        {
            // Teach battles show no end banner.
            return;
        }

        // StopAllCoroutines below halts a start banner that may still be waiting, so it cannot
        // write its text over the result banner.
        string PlayerName = string.Empty;

        //当停止动画
        StopAllCoroutines();
        //播放胜利条件动画
        if(Result)
        {
            // The victory title key uses the same type list as the start key, plus WorldBoss;
            // every other type gets "label_mission03".
            if (GameControl.instance.gameType == GameType.PVP ||
            GameControl.instance.gameType == GameType.Lord_Pvp ||
            GameControl.instance.gameType == GameType.GuildProtoss ||
            GameControl.instance.gameType == GameType.New_Pvp ||
            GameControl.instance.gameType == GameType.RobShip || 
            GameControl.instance.gameType == GameType.Monster_Hunting ||
            GameControl.instance.gameType == GameType.Midas_Pve ||
            GameControl.instance.gameType == GameType.Midas_Pvp||
            GameControl.instance.gameType == GameType.Friend_Pvp||
            GameControl.instance.gameType == GameType.WorldBossUserRob
            || GameControl.instance.gameType == GameType.WorldBoss
            )
            {
                PlayerName = "label_mission07";
            }else
            {
                PlayerName = "label_mission03";
            }
            // Only GuildBoss and Lord_Pve replace StartName here. Other types keep the text Start
            // chose, e.g. WorldBoss keeps its boss-kill text.
            if (GameControl.instance.gameType == GameType.GuildBoss)
            {
                StartName = DataSingleton<LocalizationMgr>.instance.GetValue("击杀BOSS！");
            }
            if (GameControl.instance.gameType == GameType.Lord_Pve)
            {
                StartName = DataSingleton<LocalizationMgr>.instance.GetValue("完成任务！");
            }
            // The localization key "成功{0}" is formatted with the current StartName as its
            // argument.
            StartName = DataSingleton<LocalizationMgr>.instance.GetValue("成功{0}", StartName);
            // These PvP types, plus Teach_Guild, LightFight and Climb_Tower, discard the formatted
            // text and show a fixed message.
            if (GameControl.instance.gameType == GameType.New_Pvp ||
                GameControl.instance.gameType == GameType.Midas_Pvp 
                || GameControl.instance.gameType == GameType.RobShip 
                || GameControl.instance.gameType == GameType.Friend_Pvp 
                || GameControl.instance.gameType == GameType.WorldBossUserRob 
                || GameControl.instance.gameType == GameType.PVP 
                ||GameControl.instance.gameType == GameType.Lord_Pvp
                 || GameControl.instance.gameType == GameType.GuildProtoss
            )
            {
                StartName = DataSingleton<LocalizationMgr>.instance.GetValue("恭喜您取得胜利！");
            }
            else if (GameControl.instance.gameType == GameType.Teach_Guild)
            {
                StartName = DataSingleton<LocalizationMgr>.instance.GetValue("挑战胜利！");
            }
            else if (GameControl.instance.gameType == GameType.LightFight)
            {
                StartName = DataSingleton<LocalizationMgr>.instance.GetValue("挑战胜利！");
            }
            else if (GameControl.instance.gameType == GameType.Climb_Tower)
            {
                StartName = DataSingleton<LocalizationMgr>.instance.GetValue("击杀敌人！");
            }
            // The victory banner waits GameSuccessTime before it plays.
            StartCoroutine(GameStartPlayUIAnimation(PlayUIAnimationData.GameSuccessTime, PlayerName,StartName));
        }
        //播放失败动画
        else
        {
            // The defeat title key follows the same type list as the start key.
            if (GameControl.instance.gameType == GameType.PVP || 
                GameControl.instance.gameType == GameType.Lord_Pvp ||
                GameControl.instance.gameType == GameType.GuildProtoss||
                GameControl.instance.gameType == GameType.New_Pvp ||
                GameControl.instance.gameType == GameType.RobShip||
                GameControl.instance.gameType == GameType.Monster_Hunting ||
                GameControl.instance.gameType == GameType.Midas_Pve ||
                GameControl.instance.gameType == GameType.Midas_Pvp||
                GameControl.instance.gameType == GameType.Friend_Pvp||
                GameControl.instance.gameType == GameType.WorldBossUserRob
                )
            {
                PlayerName = "label_mission06";
            }
            else
            {
                PlayerName = "label_mission04";
            }

            // These types show the all-heroes-dead text. Lord_Pve, Monster_Hunting and LightFight
            // get their own text, and any other type keeps the StartName left by Start, without
            // the success wrapper.
            if (GameControl.instance.gameType == GameType.GuildBoss || 
                GameControl.instance.gameType == GameType.Midas_Pve ||
                GameControl.instance.gameType == GameType.Midas_Pvp ||
                GameControl.instance.gameType == GameType.Friend_Pvp ||
                GameControl.instance.gameType == GameType.Lord_Pvp ||
                GameControl.instance.gameType == GameType.GuildProtoss ||
                GameControl.instance.gameType == GameType.New_Pvp ||
                GameControl.instance.gameType == GameType.WorldBossUserRob ||
                GameControl.instance.gameType == GameType.RobShip ||
                GameControl.instance.gameType == GameType.Climb_Tower 
                )
            {
                StartName = DataSingleton<LocalizationMgr>.instance.GetValue("惨烈！您的英雄全部阵亡！");
            }
            if(GameControl.instance.gameType == GameType.Lord_Pve || GameControl.instance.gameType == GameType.Monster_Hunting)
            {
                StartName = DataSingleton<LocalizationMgr>.instance.GetValue("很遗憾没有达成目标！");
            }
            else if (GameControl.instance.gameType == GameType.LightFight)
            {
                StartName = DataSingleton<LocalizationMgr>.instance.GetValue("挑战失败！");
            }
            // The defeat banner plays at once and only when Tools.IsPVE() is false. Otherwise
            // nothing plays, but the start banner has still been stopped.
            if (!Tools.IsPVE())
            {
                StartCoroutine(GameStartPlayUIAnimation(0,PlayerName,StartName));
            }
        }
    }

    /// <summary>
    /// 监听游戏死亡动画
    /// </summary>
    void GameFailPlayerAIAnimation(string NameInfor)
    {
        //引导战斗播放完毕直接退出战斗
        if (Tools.IsTeach())
        {
            // Teach battles show no death banner.
            return;
        }
        //播放玩家死亡
        string PlayerName = string.Empty;

        //当停止动画
        StopAllCoroutines();

        // Only these five types use "label_mission06". Every other type, New_Pvp and RobShip
        // included, uses "label_mission04".
        if (GameControl.instance.gameType == GameType.PVP || 
            GameControl.instance.gameType == GameType.GuildProtoss ||
            GameControl.instance.gameType == GameType.Friend_Pvp||
            GameControl.instance.gameType == GameType.WorldBossUserRob 
            || GameControl.instance.gameType == GameType.Lord_Pvp 
            )
        {
            PlayerName = "label_mission06";
        }
        else
        {
            PlayerName = "label_mission04";
        }
        // For GuildBoss the text sent with the message is replaced; every other type shows
        // NameInfor as received.
        if (GameControl.instance.gameType == GameType.GuildBoss)
        {
            NameInfor = DataSingleton<LocalizationMgr>.instance.GetValue("惨烈！您的英雄全部阵亡！");
        }
        // Starts with zero wait. StopAllCoroutines above has already cancelled any earlier banner.
        StartCoroutine(GameStartPlayUIAnimation(0, PlayerName, NameInfor));
    }

    /// <summary>
    /// 开始播放动画
    /// </summary>
    /// <param name="WaitTime"></param>
    /// <returns></returns>
    IEnumerator GameStartPlayUIAnimation(float WaitTime,string Icon,string taskContent)
    {
		//登塔情况下，电影和主场景一起播放
        if (GameControl.instance.gameType == GameType.Climb_Tower)
        {
            // For Climb_Tower the coroutine idles frame by frame until FightStart. Only then is
            // the flag set and WaitTime counted, so the delay runs from the start of the fight.
            while (!LevelManager.instance.FightStart)
            {
                yield return null;
            }
		}

		//播入场特效
        LevelManager.instance.isPlayingBeginAnimation = true;
        // WaitForSeconds counts scaled time, so a timeScale of 0 holds the banner here.
        yield return new WaitForSeconds(WaitTime);

        // After the delay the coroutine still waits out any playing movie, so the banner never
        // starts over a movie.
        while (LevelManager.instance.isPlayMovie)
        {
            yield return null;
        }

        //刷新内容
        Context.TaskContent = taskContent;
        // Icon is a title key string such as "label_mission05", not a sprite.
        Context.TaskTitle = Icon;

        //刷新动画结果
        playTween.resetOnPlay = true;
        // resetOnPlay is set so the tween replays from its start each time a banner is shown.
        playTween.Play(true);
        // The delegate finds OnAnimFinish by name, so renaming that method silently stops the flag
        // from being cleared.
        EventDelegate ed = new EventDelegate();
        ed.target = this;
        ed.methodName = "OnAnimFinish";
        playTween.onFinished.Add(ed);
    }

    /// <summary>
    /// Clears the flag set in GameStartPlayUIAnimation. It is reached only through the onFinished
    /// delegate.
    /// </summary>
    private void OnAnimFinish()
    {
        LevelManager.instance.isPlayingBeginAnimation = false;
    }
}
