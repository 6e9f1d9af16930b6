/*
 * Holds the light-battle data types: a config-backed lookup of score exchange entries, two UI
 * panels that slide their tweened children in from beyond the screen edges, and plain models for
 * kill bonuses, heroes and per-user fight records. LightBattleMgr reads its table in InitData and
 * answers queries by entry id. The models carry Copy methods for duplicating records field by
 * field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// 轻量化战斗积分兑换数据
/// </summary>
public class LightBattleMgr : DataSingleton<LightBattleMgr>
{
    public override void InitData()
    {
        base.InitData();
        // Loads the exchange table synchronously, filling idDataDic with one column-to-value map
        // per id.
        LoadDataSyn("type_BattleExchange.txt");
    }

    /// <summary>
    /// Returns a new map holding only the id, score, rewards and limit columns, or null for an
    /// unknown id; a row lacking one of those columns throws.
    /// </summary>
    public Dictionary<string, string> GetItemById(string id)
    {
        if (!idDataDic.ContainsKey(id))
        {
            return null;
        }
        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic.Add(LightBattleKey.id.ToString(), id);
        dic.Add(LightBattleKey.score.ToString(), idDataDic[id][LightBattleKey.score.ToString()]);
        dic.Add(LightBattleKey.rewards.ToString(), idDataDic[id][LightBattleKey.rewards.ToString()]);
        dic.Add(LightBattleKey.limit.ToString(), idDataDic[id][LightBattleKey.limit.ToString()]); 
        return dic;
    }

    /// <summary>
    /// Returns -1 for an unknown id; int.Parse throws if the limit text is not an integer.
    /// </summary>
    public int GetTimes(string id)
    {
        if (!idDataDic.ContainsKey(id))
        {
            return -1;
        }
        return int.Parse(idDataDic[id][LightBattleKey.limit.ToString()].ToString());      
    }

    /// <summary>
    /// Same lookup as GetTimes but on the score column: -1 for an unknown id, and an exception for
    /// non-integer text.
    /// </summary>
    public int GetUsePoint(string id)
    {
        if (!idDataDic.ContainsKey(id))
        {
            return -1;
        }
        return  int.Parse(idDataDic[id][LightBattleKey.score.ToString()].ToString());   
    }

    /// <summary>
    /// 检查是否有无限制的兑换道具
    /// </summary>
    /// <returns></returns>
    public bool HasNotLimit()
    {
        // A limit equal to exactly the string "0" marks an entry as unlimited; the first match
        // returns true.
        foreach (string key in idDataDic.Keys)
        {
            if (idDataDic[key][LightBattleKey.limit.ToString()] =="0")
            {
                return true;
            }
        }
        return false;
    }
}


/// <summary>
/// 轻量化战斗显示，关卡准备流程
/// </summary>
public class LevelPowerUpUIPanel : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    public void Show()
    {
        // Each tween's start and end x are pushed 200 pixels past the screen edge on the side
        // their sign gives: with Screen.width 1280, from.x -50 becomes -1480, while to.x 0 counts
        // as the right side and becomes 1480.
        TweenPosition[] tweens = GetComponentsInChildren<TweenPosition>();
        foreach (TweenPosition tween in tweens)
        {
            if (tween.from.x < 0)
            {
                tween.from.x = -Screen.width - 200;
            }
            else
            {
                tween.from.x = Screen.width + 200;
            }
            if (tween.to.x < 0)
            {
                tween.to.x = -Screen.width - 200;
            }
            else
            {
                tween.to.x = Screen.width + 200;
            }
            // Restarting from the beginning makes a repeat call replay the slide from the new
            // positions.
            tween.ResetToBeginning();
            tween.Play(true);
        }
    }

    /// <summary>
    /// Hides the whole panel object; the tween argument is not used.
    /// </summary>
    void onFineshed(UITweener tween)
    {
        this.gameObject.SetActive(false);
    }
}

/// <summary>
/// 轻量化战斗显示，关卡开始流程
/// </summary>
public class LevelStartUIPanel : MonoBehaviour
{
    public UISprite startSprite;
    // Use this for initialization
    void Start()
    {

    }

    public void Show()
    {
        // Same edge adjustment and replay as LevelPowerUpUIPanel.Show.
        TweenPosition[] tweens = GetComponentsInChildren<TweenPosition>();
        foreach (TweenPosition tween in tweens)
        {
            if (tween.from.x < 0)
            {
                tween.from.x = -Screen.width - 200;
            }
            else
            {
                tween.from.x = Screen.width + 200;
            }
            if (tween.to.x < 0)
            {
                tween.to.x = -Screen.width - 200;
            }
            else
            {
                tween.to.x = Screen.width + 200;
            }
            tween.ResetToBeginning();
            tween.Play(true);
        }
    }
}

/// <summary>
/// 轻量化战斗击杀加成
/// </summary>
[System.Serializable]
public class LightFightAddAtt
{
    public bool IsAdd = false;
    public int ReachKillNumber = 0;
}

/// <summary>
/// 轻量化战斗AI数据
/// </summary>
[System.Serializable]
public class LightFightAIModel
{
    public string belongUserID = string.Empty;
    public string HeroName = string.Empty;
    public string heroID = string.Empty;
    public int pos = 0;

    /// <summary>
    /// Copies all four fields from item.
    /// </summary>
    public void Copy(LightFightAIModel item)
    {
        this.belongUserID = item.belongUserID;
        this.HeroName = item.HeroName;
        this.heroID = item.heroID;
        this.pos = item.pos;
    }
}


/// <summary>
/// 轻量化战斗玩家数据
/// </summary>
public class LightFightUserModel
{
    public string userID = string.Empty;
    public string UserName = string.Empty;
    public int fightCount = 0;
    public int currentIntegral = 0;
    public int dieNumber=0;
    public int killNumber=0;
    public int maxContinuityKillNumber;
    public int ContinuityKillCuttentIntegral;
    public int currentContinuityKillNumber = 0; 
     public int userPos = 0;
     public List<LightFightAIModel> heros = new List<LightFightAIModel>();

     public bool IsPlayer = true;

     public int dieReduceIntegral = 0;
     public bool IsReachLianShaMax = false;
     public int hitIncreaseIntegral = 0;


     public bool getKillMaxIntegral = false;
    /// <summary>
    /// Copies the identity, position and flag fields and refills heros with the same hero objects
    /// as item, so both lists share elements; the kill, death and integral counters keep their
    /// current values.
    /// </summary>
    public void Copy(LightFightUserModel item)
    {
        this.fightCount = item.fightCount;
        this.userID = item.userID;
        this.UserName = item.UserName;
        this.IsPlayer = item.IsPlayer;
        this.userPos = item.userPos;
        this.IsReachLianShaMax = item.IsReachLianShaMax;
        this.dieReduceIntegral = item.dieReduceIntegral;
        // Clearing first stops the list from growing across repeated copies.
        this.heros.Clear();
        for (int i = 0; i < item.heros.Count; i++)
        {
            this.heros.Add(item.heros[i]);
        }
    }
}
