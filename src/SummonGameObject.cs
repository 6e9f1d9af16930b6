/*
 * Spawns a configured number of copies of a prefab around the AI that owns the skill, gives each
 * copy a timed lifetime, and in some cases copies scaled stats from the summoner onto the copy.
 * BeginEffect is the entry point: it finds a spawn centre in front of the summoner, asks
 * GetPosition for a random point on a circle of SummonGoRadius snapped to the NavMesh, and
 * branches on the summoner's root tag, Monster or Player, to create and tag each summon. Stat
 * copying goes through SetAddRiseVals, which reads the PropPercent string via GetPropAddAttrs and
 * writes fields by reflection. Each summon gets a SummonTimeController holding the master AI,
 * lifetime, destroy effect and skill index, and a coroutine then refreshes the level's role list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SummonGameObject : MonoBehaviour
{
    /// <summary>
    /// 指挥官召唤的物件的持续时间
    /// </summary>
    public float SummonGoTime;
    /// <summary>
    /// 召唤物出生时候的特效
    /// </summary>
    public GameObject SummonGoCreateEffect;
    /// <summary>
    /// 召唤物品销毁时候的自爆特效
    /// </summary>
    public GameObject SummonGoDestroyEffect;
    /// <summary>
    /// 召唤物出生时候的半径
    /// </summary>
    public float SummonGoRadius;
    /// <summary>
    /// 召唤物生成个数
    /// </summary>
    public int SummonGoNumber;
    /// <summary>
    /// 召唤物的名称
    /// </summary>
    public string SummonGoName;
    /// <summary>
    /// 召唤物属性百分比
    /// </summary>
    public string PropPercent;
    /// <summary>
    /// 召唤物GameObject
    /// </summary>
    public GameObject SummonGo;


    /// <summary>
    /// AI的MonsterID,创建物件时候用到
    /// 主要用于证明创建的物体属于召唤类
    /// 这个ID是与召唤物的MonsterID一样的
    /// </summary>
    [HideInInspector]
    public string monsterId = string.Empty;

    /// <summary>
    /// 召唤怪物/召唤自身AI
    /// </summary>
    public AI CurrentAi;
    /// <summary>
    /// AI的ModelName,创建物件时候用到
    /// 主要用于证明创建的物体属于召唤类
    /// 这个ID是与召唤物的ModelName一样的
    /// </summary>
    [HideInInspector]
    public string AIModelName = string.Empty;
    /// <summary>
    /// 游戏对象实例
    /// </summary>
    private LevelManager lm;

    /// <summary>
    /// 用于召唤单位标记Csn用于转向
    /// </summary>
    public int SummonCsn = 0;

    /// <summary>
    /// 召唤物品的技能编号(用于摧毁物品)
    /// </summary>
    public int CSkillIndex;
    /// <summary>
    /// 出生中心点距离召唤者的距离
    /// </summary>

    public float CenterDistance;
    private AI[] MonsterAIList;

    #region Level 6
    /// <summary>
    /// 获取召唤物增加属性
    /// </summary>
    /// <returns></returns>
    private Dictionary<string, List<string>> GetPropAddAttrs()
    {
        Dictionary<string, List<string>> dic = new Dictionary<string, List<string>>();
        // PropPercent is read as a comma list whose first entry is an integer wave number and
        // whose other entries are name&a&b&c groups; a missing or non-numeric first entry makes
        // int.Parse throw.
        string[] temp = PropPercent.Split(',');
        int waveId = int.Parse(temp[0]);
        for (int i = 1; i < temp.Length; i++)
        {
            string[] a = temp[i].Split('&');
            List<string> valueAndExpres = new List<string>();

            valueAndExpres.Add(a[1]);
            // Only the middle number is scaled by the wave: the stored text is b times (wave - 1).
            // Example: "3,atk&x&5&y" gives wave 3 and dic["atk"] = ["x", "10", "y"]; at wave 1 the
            // middle entry is always "0".
            valueAndExpres.Add((int.Parse(a[2]) * (waveId - 1)) + string.Empty);
            valueAndExpres.Add(a[3]);
            // Dictionary.Add throws on a repeated field name, and an entry with fewer than four
            // &-separated parts throws when indexed, so each name appears once with all four
            // parts.
            dic.Add(a[0], valueAndExpres);
        }
        return dic;
    }
    #endregion

    /// <summary>
    /// 生产召唤物品
    /// </summary>
    public void BeginEffect()
    {
        //获取召唤物的csn
        if (SummonCsn == 0)
        {
            // Computed once, from the summoner's AnimationController PositionCode: code 2 gives
            // 201. Only player summons use it, taking 201, 202, 203 as they are created, and it is
            // not reset between calls, so numbers keep rising on later casts.
            SummonCsn = (CurrentAi.GetRootGameObject().GetComponentInChildren<AnimationController>().PositionCode * 100) + 1;

        }

        // With no prefab, nothing is created and the role refresh is not started.
        if (SummonGo != null)
        {
            Vector3 currentPosition = CurrentAi.GetRootGameObject().transform.position;
            //设置味出生中心
            Vector3 centerPosition = currentPosition + CurrentAi.GetRootGameObject().transform.forward.normalized * CenterDistance;
            // The centre lies CenterDistance along the summoner's forward direction, and each
            // summon gets its own random point around it; with SummonGoNumber 0 only the refresh
            // coroutine runs.
            for (int i = 0; i < SummonGoNumber; i++)
            {

                Vector3 targetPosition = GetPosition(centerPosition);
                //出现前的特效
                if (SummonGoCreateEffect != null)
                {
                    // The creation effect appears at every point, even when the summoner's tag
                    // matches neither branch below and no summon is made there.
                    GameObject CreateEffect = Instantiate(SummonGoCreateEffect, targetPosition, SummonGoCreateEffect.transform.rotation) as GameObject;
                }

                //怪物召唤类
                if (CurrentAi.GetRootGameObject().tag == "Monster")
                {
                    //普通怪物无法行动
                    GameObject go = Instantiate(SummonGo, targetPosition, SummonGo.transform.rotation) as GameObject;

                    AI ai = go.GetComponentInChildren<AI>();
                    ai.AIModelName = AIModelName;
                    ai.data.monsterId = monsterId;
                    ai.IsSummonerMonster = true;
                    //生成新的不在场景中控制等
                    GameObject CurrentGo = Instantiate(go, targetPosition, SummonGo.transform.rotation) as GameObject;
                    // The first instance is set up and then cloned, and only the clone stays in
                    // the scene; the stat copy, tag and timer below are applied to the clone.
                    Destroy(go);
                    // Monster summons get the summoner's scaled stats only in these game types; in
                    // other modes the clone keeps the prefab's values.
                    if (MonoSingleton<GameControl>.instance.gameType == GameType.Midas_Pvp ||
                        MonoSingleton<GameControl>.instance.gameType == GameType.PVP ||
                        MonoSingleton<GameControl>.instance.gameType == GameType.Friend_Pvp ||
                        MonoSingleton<GameControl>.instance.gameType == GameType.GuildProtoss ||
                        MonoSingleton<GameControl>.instance.gameType == GameType.Lord_Pve ||
                        MonoSingleton<GameControl>.instance.gameType == GameType.Lord_Pvp ||
                        MonoSingleton<GameControl>.instance.gameType == GameType.Teach_Guild)
                    {
                        AI lordai = CurrentGo.GetComponentInChildren<AI>();
                        if (lordai != null)
                        {
                            SetAddRiseVals(CurrentAi, lordai);
                        }
                    }

                    // A prefab whose tag contains Trap keeps a trap variant of the tag; any other
                    // prefab takes the summoner's own tag.
                    if (CurrentGo.tag.Contains("Trap"))
                    {
                        CurrentGo.tag = "Trap_Monster";
                    }
                    else
                    {
                        CurrentGo.tag = "Monster";
                    }
                    //添加召唤管理器
                    SummonTimeController MyTempTimeController = CurrentGo.AddComponent<SummonTimeController>();
                    MyTempTimeController.MasterAI = CurrentAi;
                    MyTempTimeController.NeedTime = SummonGoTime;
                    MyTempTimeController.SummonDestroyEffect = SummonGoDestroyEffect;
                    MyTempTimeController.CSkillIndex = this.CSkillIndex;
                }

                //英雄召唤类
                //玩家召唤类
                if (CurrentAi.GetRootGameObject().tag == "Player")
                {
                    GameObject go = Instantiate(SummonGo, targetPosition, SummonGo.transform.rotation) as GameObject;
                    AI ai = go.GetComponentInChildren<AI>();
                    //获取增加属性的值
                    SetAddRiseVals(CurrentAi, ai);
                    ai.IsSummonObject = true;
                    ai.SummonMasterAI = CurrentAi;
                    // Set after SetAddRiseVals has rewritten MaxHp, so the summon starts at its
                    // scaled full health.
                    ai.status.hp = ai.MaxHp;
                    ai.IsDeadNoPlayAnimation = true;
                    ai.MasterAi = CurrentAi;
                    // Each player summon takes the current number and moves it on by one, so
                    // summons from one cast get consecutive numbers.
                    ai.csn = SummonCsn;
                    SummonCsn++;
                    if (go.tag.Contains("Trap"))
                    {
                        go.tag = "Trap_Player";
                    }
                    else
                    {
                        go.tag = "Player";
                    }
                    //添加召唤管理器
                    SummonTimeController MyTempTimeController = go.AddComponent<SummonTimeController>();
                    MyTempTimeController.MasterAI = CurrentAi;
                    MyTempTimeController.NeedTime = SummonGoTime;
                    MyTempTimeController.SummonDestroyEffect = SummonGoDestroyEffect;
                    MyTempTimeController.CSkillIndex = this.CSkillIndex;

                }
            }
            // Started once per BeginEffect call, after the loop, so RefreshRoles runs when every
            // summon of this cast exists.
            StartCoroutine(WaitRefreshRoles());
        }
    }

    /// <summary>
    /// 增加技能生命值等
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="target"></param>
    private void SetAddRiseVals(AI obj, AI target)
    {
        // Writes the summoner's current MaxHp into its own hpBase first. If hpBase is a listed
        // key, that value is scaled and copied, and the MaxHp line at the end picks it up;
        // otherwise the target's MaxHp comes from the hpBase it already had.
        obj.data.hpBase = obj.MaxHp;
        Dictionary<string, List<string>> dic = GetPropAddAttrs();
        Type type = obj.data.GetType();
        foreach (KeyValuePair<string, List<string>> item in dic)
        {
            // GetField(string) finds only public fields; a name missing from the summoner's data
            // type is logged and skipped.
            if (type.GetField(item.Key) == null)
            {
                Debug.LogError("没有此字段" + item.Key);
            }
            else
            {
                Type t = type.GetField(item.Key).FieldType;
                // The value is read from the summoner, not the target, so the target ends up with
                // the summoner's value after the expressions are applied.
                string value = type.GetField(item.Key).GetValue(obj.data).ToString();

                string expre2 = item.Value[2];
                string expre0 = item.Value[0];
                string expre1 = item.Value[1];

                object val = null;

                val = Tools.CastValue(t, value);
                // Only int and float values go through the expressions; a field of any other type
                // is copied across after being cast from its string form.
                if (val is float || val is int)
                {
                    // The order is ORide with the first part, then Plus with the last part, then
                    // Plus with the wave-scaled middle part; any empty part is skipped.
                    if (!string.IsNullOrEmpty(expre0))
                    {
                        val = Tools.ORide(val, expre0);
                    }
                    if (!string.IsNullOrEmpty(expre2))
                    {
                        val = Tools.Plus(expre2, val);
                    }
                    if (!string.IsNullOrEmpty(expre1))
                    {
                        val = Tools.Plus(expre1, val);
                    }



                    // Converts the result back to the field's own type, so SetValue gets the type
                    // the field declares.
                    val = Tools.CastValue(t, val.ToString());

                }
                // The field is looked up again by the same name on the target's data type.
                target.data.GetType().GetField(item.Key).SetValue(target.data, val);
            }
        }
        // The cast to int drops any fraction of hpBase.
        target.MaxHp = (int)target.data.hpBase;

    }

    IEnumerator WaitRefreshRoles()
    {
        yield return 2f;
        MonoSingleton<LevelManager>.instance.RefreshRoles();
    }

    Vector3 GetPosition(Vector3 currentPosition)
    {
        Vector3 target = Vector3.zero;

        // Random.Range with int arguments returns a whole degree from 0 to 359. Each branch folds
        // the angle into 0..90 and sets the signs by hand, which gives centre + R·(cos v, 0, sin
        // v) on the XZ plane. Example: R 2 and v 120 folds to 60 in the second branch, giving x −
        // 1 and z + 1.73, the same as cos 120 and sin 120. The folded v never fits a later
        // branch's range, so only one branch runs.
        float v = UnityEngine.Random.Range(0, 360);
        if (v >= 0f && v < 90f)
        {
            target = new Vector3(currentPosition.x + (SummonGoRadius * (float)Math.Cos(v * Math.PI / 180.0)), currentPosition.y, currentPosition.z + (SummonGoRadius * (float)Math.Sin(v * Math.PI / 180.0)));
        }
        if (v >= 90f && v < 180f)
        {
            v = 180f - v;
            target = new Vector3(currentPosition.x - (SummonGoRadius * (float)Math.Cos(v * Math.PI / 180.0)), currentPosition.y, currentPosition.z + (SummonGoRadius * (float)Math.Sin(v * Math.PI / 180.0)));
        }
        if (v >= 180f && v < 270f)
        {
            v = v - 180f;
            target = new Vector3(currentPosition.x - (SummonGoRadius * (float)Math.Cos(v * Math.PI / 180.0)), currentPosition.y, currentPosition.z - (SummonGoRadius * (float)Math.Sin(v * Math.PI / 180.0)));
        }
        if (v >= 270f && v < 360f)
        {
            v = 360f - v;
            target = new Vector3(currentPosition.x + (SummonGoRadius * (float)Math.Cos(v * Math.PI / 180.0)), currentPosition.y, currentPosition.z - (SummonGoRadius * (float)Math.Sin(v * Math.PI / 180.0)));
        }
        NavMeshHit hit;
        // The point is kept only if the NavMesh (area mask 1) has a position within 0.1 units of
        // it. Otherwise the closest NavMesh edge to the centre, not to the point, is used, and if
        // that also fails the raw circle point is returned.
        if (!NavMesh.SamplePosition(target, out hit, 0.1f, 1))
        {
            NavMeshHit hiter;
            if (NavMesh.FindClosestEdge(currentPosition, out hiter, 1))
            {
                target = hiter.position;
            }
        }
        else
        {
            target = hit.position;
        }
        return target;
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }
}
