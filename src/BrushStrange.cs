/*
 * Spawns copies of BrushMonster at every Positons point once BeginEvent has started a WaitTime
 * countdown. When IsOften is set, it spawns further waves every IsOften_TimeSpan seconds. Update
 * moves through three flags in order: IsWait counts the delay, ControllerCreate triggers one spawn
 * pass, and ControllerOften arms the repeat timer. Each spawned object is renamed to MonsterName
 * if one is given, broadcast as "BrushStrangeGameObject", played in its "born" animation, and
 * followed by a LevelManager role refresh. Every instance listens for that broadcast and keeps any
 * object named IsLifeValue_RoleName in BloadGo.
 */
using UnityEngine;

/// <summary>
/// 刷出怪物配置脚本
/// </summary>
public class BrushStrange : EventBase
{
    //到达目标指定玩家
    public string IsReach_PlayerName = string.Empty;
    //到达的目的地名称
    public string IsReach_TargetName = string.Empty;
    //是否到达
    public bool IsReach;
    //是否血量刷新
    public bool IsLifeValue;
    /// <summary>
    /// 玩家浏览
    /// </summary>
    public string IsLifeValue_RoleName = string.Empty;
    /// <summary>
    /// 血量值
    /// </summary>
    public float IsLifeValue_Percentage;
    /// <summary>
    /// 是否角色死亡刷新
    /// </summary>
    public bool IsRoleDie;
    /// <summary>
    /// 角色死亡刷新怪物的角色名称
    /// </summary>
    public string IsRoleDie_RoleName = string.Empty;

    /// <summary>
    /// 角色宿命数量
    /// </summary>
    public int IsRoleDie_Number;

    /// <summary>
    /// 如果大于初始状态将不变 每次归零只会这样 
    /// </summary>
    [HideInInspector]
    public int IsRoleDie_ChangeNumber;
    /// <summary>
    /// 刷出的怪物
    /// </summary>
    public GameObject BrushMonster;
    /// <summary>
    /// 刷出的位置
    /// </summary>
    public GameObject[] Positons;
    /// <summary>
    /// 怪物的名称
    /// </summary>
    public string MonsterName = string.Empty;
    /// <summary>
    /// 刷出的特效
    /// </summary>
    public GameObject CreateEffect;

    /// <summary>
    /// 是否会频繁刷怪
    /// </summary>
    public bool IsOften;
    /// <summary>
    /// 频繁刷怪的时间
    /// </summary>
    public float IsOften_TimeSpan;
    /// <summary>
    /// 频繁刷怪的数量
    /// </summary>
    public int IsOften_Number;

    /// <summary>
    /// This is set when the wait ends or the repeat interval elapses. The next Update consumes it
    /// in one spawn pass and clears it.
    /// </summary>
    private bool ControllerCreate;

    /// <summary>
    /// 文本数据到达条件对象数组
    /// </summary>
    private GameObject[] players;
    /// <summary>
    /// 文本数据对象名字数组
    /// </summary>
    private string[] playerNames;

    /// <summary>
    /// GameObject.Find runs once in Start and returns null when no active object has that name.
    /// </summary>
    private GameObject ReachTarget;
    /// <summary>
    /// This starts as the Find result in Start. BloodGameObject replaces it whenever a broadcast
    /// object carries the watched name.
    /// </summary>
    private GameObject BloadGo;

    /// <summary>
    /// This reads LevelManager's MonsterAIs in Start; later spawns call RefreshRoles rather than
    /// updating this field.
    /// </summary>
    private AI[] MonsterAIList;


    /// <summary>
    /// 控制是否刷怪的控制器
    /// </summary>
    private bool ControllerOften;
    /// <summary>
    /// 临时时间
    /// </summary>
    private float TempTime;
    /// <summary>
    /// 临时时间
    /// </summary>
    private float TempWaitTime;
    /// <summary>
    /// 等待时间
    /// </summary>
    public float WaitTime;
    /// <summary>
    /// 是否等待中
    /// </summary>
    private bool IsWait;

    private LevelManager lm;

    /// <summary>
    /// The split on commas sizes players to the name count. "a,b" gives two slots, and an empty
    /// string still gives one empty name and one slot.
    /// </summary>
    void Start()
    {
        ReachTarget = GameObject.Find(IsReach_TargetName);
        BloadGo = GameObject.Find(IsLifeValue_RoleName);
        MonsterAIList = MonoSingleton<LevelManager>.instance.MonsterAIs;
        lm = MonoSingleton<LevelManager>.instance;
        // The handler is registered here and removed in OnDestroy. Broadcasts from any
        // BrushStrange instance reach every live instance.
        Messenger<GameObject>.AddListener("BrushStrangeGameObject", BloodGameObject);
        //文本数据菜农地那个玩家的名字
        playerNames = IsReach_PlayerName.Split(new char[] { ',' });
        //根据获取到的到达数据分配内存空间
        players = new GameObject[playerNames.Length];
    }

    /// <summary>
    /// Removing the same delegate stops a destroyed component from receiving later spawn
    /// broadcasts.
    /// </summary>
    protected virtual void OnDestroy()
    {
        Messenger<GameObject>.RemoveListener("BrushStrangeGameObject", BloodGameObject);
    }
    

    /// <summary>
    /// 血量更新
    /// </summary>
    /// <param name="go"></param>
    void BloodGameObject(GameObject go)
    {
        // Spawns are renamed before they are broadcast, so a monster named MonsterName matches
        // when that equals IsLifeValue_RoleName.
        if (go.name == IsLifeValue_RoleName)
        {
            BloadGo = go;
        }
    }
    void Update()
    {
        //开始等待点 是否达到等待时间 这样方便关卡设计

        if (IsWait)
        {
            // With a WaitTime of 0, the first Update after BeginEvent already enables spawning.
            TempWaitTime += Time.deltaTime;
            if (TempWaitTime >= WaitTime)
            {
                ControllerCreate = true;
                IsWait = false;
                TempWaitTime = 0;
            }

        }
        // One pass creates one monster per position in the same frame, then hands control to the
        // repeat timer.
        if (ControllerCreate && BrushMonster != null )
        {
            for (int i = 0; i < Positons.Length; i++)
            {
                //添加特效
                if (CreateEffect != null)
                {
                    GameObject.Instantiate(CreateEffect, Positons[i].transform.position, Positons[i].transform.rotation);
                }
                //创建怪物
                GameObject go = GameObject.Instantiate(BrushMonster, Positons[i].transform.position, Positons[i].transform.rotation) as GameObject;

                //给刷出来的怪物进行命名 主要用于方便调试和在会话中处理
                if (!string.IsNullOrEmpty(MonsterName))
                {
                    // The rename happens before the broadcast so listeners can match the monster
                    // by its new name.
                    go.name = MonsterName;
                }
                Messenger<GameObject>.Broadcast("BrushStrangeGameObject", go);
                AnimationController ac = go.GetComponentInChildren<AnimationController>();
                //设置刷怪出现状态
                ac.Play("born", false, true);
                //重置怪物列表
                //怪物刷新后需要刷新 AI列表 不然会导致以下两种结果
                //1,死人假尸体仇恨问题
                //2,1中引发的攻击的人会出现技能停顿
                MonoSingleton<LevelManager>.instance.RefreshRoles();
            }
            ControllerOften = true;
            ControllerCreate = false;
        }

        //检查是否需要频繁刷怪
        if (ControllerOften && IsOften && IsOften_Number > 1)
        {
            TempTime += Time.deltaTime;
            if (TempTime >= IsOften_TimeSpan)
            {
                ControllerCreate = true;
                TempTime = 0;
                // The count includes the first wave. With IsOften_Number 3, repeats fire at 3→2
                // and 2→1, then the > 1 check stops them, for three waves in total.
                IsOften_Number--;
            }
        }
    }

    /// <summary>
    /// 开始事件
    /// </summary>
    public override void BeginEvent()
    {
        // This only starts the countdown; spawning happens in Update after WaitTime seconds.
        IsWait = true;
    }
}
