/*
 * Spawns a random pickup at this object's position after a delay while the fight runs. When the
 * first living player hero with PositionCode 1 comes within range, it destroys the pickup and
 * applies one of three effects to every counted living player hero: a heal, an attack boost or a
 * magic boost. The index chosen in AddEffect is kept in RandomIndex, so AddBloodFunction applies
 * the matching effect. Boosts are recorded in a shared list that Update later walks to divide the
 * stats back. A model-change message keeps that list's hero references current.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class AddAtrrModelInLightFight
{
    /// <summary>
    /// 1 for an attack boost and 2 for a magic boost, matching RandomIndex; heals are never stored
    /// here.
    /// </summary>
    public int AtrrType = 0;
    /// <summary>
    /// Heroes that received the boost, whose stats must be divided back when it expires.
    /// </summary>
    public List<AI> ais = null;
    /// <summary>
    /// Taken from Time.realtimeSinceStartup, so expiry ignores the time scale.
    /// </summary>
    public float CurrentAddTime = 0;
    public float HoldOnTime = 0;
}

public class AddBloodByEffect : MonoBehaviour
{
    /// <summary>
    /// Seconds of scaled time, accumulated from Time.deltaTime, between a collected pickup and the
    /// next spawn.
    /// </summary>
    public float TimeSpan = 1;
    /// <summary>
    /// Pickup radius, compared in squared form, so 0.5 means a squared distance below 0.25.
    /// </summary>
    public float distance = 0.5f;
    public float AddBloodPercentage = 0.1f;
    public float AddWGPercentage = 0.1f;
    public float AddFQPercentage = 0.1f;
    public float AddWGTime = 1f;
    public float AddFQTime = 1f;
    public GameObject AddBloodEffect;
    public GameObject AddWGEffect;
    public GameObject AddFQEffect;
    public GameObject AddBloodGo;
    public GameObject AddWGGo;
    public GameObject AddFQGo;

    private List<AddAtrrModelInLightFight> atrrs = new List<AddAtrrModelInLightFight>();
    /// <summary>
    /// True while a pickup is on the field; Update switches between counting down to a spawn and
    /// waiting for a pickup.
    /// </summary>
    private bool isShow = false;
    private float tempTime = 0;

    private GameObject CurrentGo;
    /// <summary>
    /// Chosen effect (0 heal, 1 attack, 2 magic), set when the pickup spawns and read later by
    /// AddBloodFunction.
    /// </summary>
    private int RandomIndex = 0;
    // Use this for initialization
    void Awake()
    {
        // Registered here and removed in OnDestroy, so the handler does not outlive this
        // component.
        Messenger<AI, AI>.AddListener("ChangeModel", ChangeHitDataAI);
    }
    void OnDestroy()
    {
        Messenger<AI, AI>.RemoveListener("ChangeModel", ChangeHitDataAI);
    }

    /// <summary>
    /// Replaces every pending-boost reference to OldAI with newAi, so the later revert divides the
    /// stats of the model now in use.
    /// </summary>
    void ChangeHitDataAI(AI newAi,AI OldAI)
    {
        for (int i = 0; i < atrrs.Count; i++)
        {
            AddAtrrModelInLightFight model = atrrs[i];
            for (int j = 0; j < model.ais.Count; j++)
            {
                if (model.ais[j] == OldAI)
                {
                    model.ais[j] = newAi;
                }
            }
        }
    }

    void Start()
    {
    }

    void AddEffect()
    {
        // Integer Random.Range excludes the upper bound, giving 0, 1 or 2 with equal chance.
        RandomIndex = Random.Range(0, 3);
        switch (RandomIndex)
        {
            case 0:
                CurrentGo = Instantiate(AddBloodGo, transform.position, transform.rotation) as GameObject;
                break;
            case 1:
                CurrentGo = Instantiate(AddWGGo, transform.position, transform.rotation) as GameObject;
                break;
            case 2:
                CurrentGo = Instantiate(AddFQGo, transform.position, transform.rotation) as GameObject;
                break;
        }
    }

    /// <summary>
    /// 是否到达指定地点
    /// </summary>
    /// <returns></returns>
    bool isReachTarget()
    {
        // Returns false during game over or when no living player hero has PositionCode 1; only
        // the first such hero is measured.
        bool isReach = false;
        if (!MonoSingleton<LevelManager>.instance.IsGameOvers)
        {
            GameObject go = null;
            for (int i = 0; i < MonoSingleton<LevelManager>.instance.PlayerAIs.Length; i++)
            {
                AI temp = MonoSingleton<LevelManager>.instance.PlayerAIs[i];
                if (temp != null && !temp.IsDead() && temp._aniCtrl.PositionCode == 1)
                {
                    go = temp.GetRootGameObject();
                    break;
                }
            }
            if (go != null&&Vector3.SqrMagnitude(transform.position - go.transform.position) < distance * distance)
            {
                isReach = true;
            }
        }
        return isReach;
    }

    /// <summary>
    /// 加血处理
    /// </summary>
    void AddBloodFunction()
    {
        // Collects every hero that received the effect, so a boost can be reverted on each one.
        List<AI> AIs = new List<AI>();
        // Set by the last processed hero's case; the same duration is used for every hero's effect
        // and for the stored boost.
        float holdOnTime = 0;
        for (int i = 0; i < MonoSingleton<LevelManager>.instance.PlayerAIs.Length; i++)
        {
            AI temp = MonoSingleton<LevelManager>.instance.PlayerAIs[i];
            if (temp && !temp.IsDead() && MonoSingleton<LightFightStatistics>.instance.IsStatisticsHero(temp))
            {
                AIs.Add(temp);
                GameObject go = null;
                
                switch (RandomIndex)
                {
                    case 0:
                        //加血逻辑
                        float BloodSpan = temp.MaxHp * AddBloodPercentage;
                        if (temp.status.hp <= temp.status.maxhp)
                        {
                            // Clamps at maxhp: hp 950 of 1000 plus 100 becomes 1000.
                            temp.status.hp = temp.status.hp + (int)BloodSpan >= temp.status.maxhp ? temp.status.maxhp : temp.status.hp + (int)BloodSpan;
                        }
                        if (temp.status.hp + (int)BloodSpan < temp.status.maxhp)
                        {
                            temp.ShowReduceBlood(DataSingleton<LocalizationMgr>.instance.GetValue("hint_heal") + " " + ((int)BloodSpan).ToString(), Color.white, Constant.colHeal_T, Constant.colHeal_B, 0.1f);
                        }
                        go = AddBloodEffect;
                        holdOnTime = 2;
                        break;
                    case 1:
                        // With a percentage of 0.1, both stats are multiplied by 1.1, so 100
                        // becomes 110; Update divides by the same factor when the boost expires.
                        temp.data.attBase *=(1+ AddWGPercentage);
                        temp.aIPropertyModel.ConstAttBase *=(1+AddWGPercentage);
                        go = AddWGEffect;
                        holdOnTime = AddWGTime;
                        break;
                    case 2:
                        temp.data.magicStr *=(1+ AddFQPercentage);
                        temp.aIPropertyModel.ConstMagicStr *=(1+AddFQPercentage);
                        go = AddFQEffect;
                        holdOnTime = AddFQTime;
                        break;       
                }
                if (go != null)
                {
                    GameObject temGo = Spawner.Spawn(go, temp.GetRootGameObject().transform.position, temp.GetRootGameObject().transform.rotation);
                    Debug.Log("特效名称："+temGo.name);
                    // Makes the spawned effect track the hero for holdOnTime seconds.
                    HitEffectFollow follow = temGo.AddComponent<HitEffectFollow>();
                    follow.TargetAI = temp;
                    follow.baseY = EffectBaseY.Center;
                    follow.FollowTime = holdOnTime;
                }
            }
        }
        // Heals stay applied, so only boosts are recorded for later reversal.
        if (RandomIndex != 0)
        {
            AddAtrrModelInLightFight m = new AddAtrrModelInLightFight();
            m.ais = AIs;
            m.AtrrType = RandomIndex;
            m.CurrentAddTime = Time.realtimeSinceStartup;
            m.HoldOnTime = holdOnTime;
            atrrs.Add(m);
        }
    }


    // Update is called once per frame
    void Update()
    {
        if (MonoSingleton<LevelManager>.instance.FightStart)
        {
            for (int i = 0; i < atrrs.Count; i++)
            {
                // For an expired boost, each stat is divided by the factor it was multiplied with;
                // this relies on the percentage fields not changing in the meantime.
                if (Time.realtimeSinceStartup - atrrs[i].CurrentAddTime > atrrs[i].HoldOnTime)
                {
                    for (int j = 0; j < atrrs[i].ais.Count; j++)
                    {
                        if (atrrs[i].ais[j] != null)
                        {
                            switch (atrrs[i].AtrrType)
                            {
                                case 1:
                                    atrrs[i].ais[j].data.attBase /= (1 + AddWGPercentage);
                                    atrrs[i].ais[j].aIPropertyModel.ConstAttBase /=(1+ AddWGPercentage);
                                    break;
                                case 2:
                                    atrrs[i].ais[j].data.magicStr /= (1 + AddFQPercentage);
                                    atrrs[i].ais[j].aIPropertyModel.ConstMagicStr /=(1+ AddFQPercentage);
                                    break;
                            }
                        }
                    }
                    // Removing during the forward loop and then breaking means at most one expired
                    // boost is reverted per frame; the rest wait for later frames.
                    atrrs.RemoveAt(i);
                    break;
                }
            }
            if (!isShow)
            {
                tempTime += Time.deltaTime;
                // tempTime resets to 0 after spawning, so the next delay starts from zero.
                if (tempTime > TimeSpan)
                {
                    isShow = true;
                    AddEffect();
                    tempTime = 0;
                }
            }
            else
            {
                // Clearing isShow and destroying the pickup before applying the effect restarts
                // the spawn countdown.
                if (isReachTarget())
                {
                    isShow = false;
                    if (CurrentGo)
                    {
                        Destroy(CurrentGo);
                    }
                    AddBloodFunction();
                }
            }
        }
    }
}
