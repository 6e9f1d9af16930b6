/*
 * Runs one projectile through a per-frame state machine in Update: state 0 moves it (homing toward
 * target_, or toward MaxPostions in fixed-point mode), state 1 counts remainTime down and applies
 * the hit through the hitter's skill manager, and state 2 counts down and destroys it. Init must
 * run right after AddComponent. It keeps the hit data, spawns the visual child and sets the
 * destroyTime lifetime. Fixed-point one-hit projectiles register entries in
 * LevelManager.FixedHitData, and UpdateDestroy removes them. Messenger events can force
 * destruction or rebind hitter and target. ProjectileData is the per-animation configuration that
 * Init reads.
 */
using System.Collections.Generic;
using UnityEngine;

#region 类：Projectile
/// <summary>
/// 抛射物
/// </summary>
public class Projectile : MonoBehaviour
{
    #region 变量
    /// <summary>
    /// Result of hitData.Clone() taken in Init. UpdateHit sets its audioClip and passes it to
    /// SkillHit, and Update copies its skillIndex into SkillIndex.
    /// </summary>
    HitData hitData_;
    public GameObject target_;
    /// <summary>
    /// Target position captured in Init. It is used only there, to size the lifetime estimate.
    /// </summary>
    Vector3 targetPosition_;
    ProjectileData data_;
    GameObject hitter_;
    /// <summary>
    /// Measured once in Init with Tools.GetHeight. GetYPosition aims at half this height above the
    /// target's feet.
    /// </summary>
    float targetHeight_;
    /// <summary>
    /// Visual child made by Spawner.Spawn in CreateObject. OnHit hides it when hitDestroy is set,
    /// and OnDestroy hands it back to Spawner.
    /// </summary>
    GameObject projObj_;
    public int SkillIndex = 0;
    /// <summary>
    /// Value 3 is written just before Destroy and matches no case in Update, so nothing runs in the
    /// frames before the object is gone.
    /// </summary>
    public int state = 0;//0移动，1攻击，2销毁
    private AudioSource audioSource_;
    /// <summary>
    /// A countdown shared by several states: the hit delay in state 1 and the destroy delay in
    /// state 2. In arc mode, GetYPosition also uses it as the elapsed flight time, which is why
    /// UpdatePosition resets it to 0 before calling OnHit.
    /// </summary>
    public float remainTime;
    /// <summary>
    /// Lifetime countdown set by Init. When it crosses zero, Update forces either a hit or
    /// destruction.
    /// </summary>
    public float destroyTime;
    private float hitIntervalTime;
    /// <summary>
    /// Recomputed every frame in arc mode, because the target can move and change the flight time.
    /// </summary>
    private float gravity;
    /// <summary>
    /// Spawn position recorded at the end of Init. It is the start of the arc and the origin of the
    /// lifetime range estimate.
    /// </summary>
    private Vector3 initialPosition;
    [HideInInspector]
    public bool IsFixedPoint = false;
    [HideInInspector]
    public bool FixedPointHitOne = false;
    /// <summary>
    /// Fixed-point destination passed to Init. FixedPointMove heads for its x and z and keeps the
    /// projectile's current height.
    /// </summary>
    private Vector3 MaxPostions;
    private float MoveSpeeds = 0;
    private bool WorkFirst = true;
    /// <summary>
    /// Cleared when a hitDestroy fixed-point projectile first finds an enemy in range, so it stops
    /// moving from then on.
    /// </summary>
    private bool DoOneFixedPointMove = true;
    /// <summary>
    /// Counts each time UpdateHit's countdown fires, whether or not damage is applied that time.
    /// </summary>
    private int HitNumber = 0;//击中敌人的个数
    private List<AI> HitAIs;//击中的人
    private GameObject BackPrefab;
    /// <summary>
    /// Delay before a homing projectile may register arrival. UpdateHit resets it to hitDelay after
    /// each firing, which spaces out repeated hits on a target.
    /// </summary>
    private float tempHitDelay=0;
    #endregion
    /// <summary>
    /// Subscribes to the global Messenger events. OnDestroy removes the same three listeners, so a
    /// destroyed projectile stops receiving callbacks.
    /// </summary>
    void Awake()
    {
        Messenger.AddListener("DeatroyCoinsAndEquipment", DeatroyCoinsAndEquipment);
        Messenger.AddListener("ForceDestroySelf", ForceDestroySelf);
        Messenger<AI, AI>.AddListener("ChangeModel", ChangeModel);
    }
    void OnDestroy()
    {
        if (null != projObj_)
        {
            // projObj_ came from Spawner.Spawn, so it is released through Spawner rather than
            // Unity's Destroy.
            Spawner.Destroy(projObj_);
        }
        Messenger.RemoveListener("DeatroyCoinsAndEquipment", DeatroyCoinsAndEquipment);
        Messenger<AI, AI>.RemoveListener("ChangeModel", ChangeModel);
        Messenger.RemoveListener("ForceDestroySelf", ForceDestroySelf);
    }
    /// <summary>
    /// When a character's AI is replaced by a new model, any hitter_ or target_ that still points
    /// at the old AI is rebound to the new AI's root object. Later hits and homing then follow the
    /// new model.
    /// </summary>
    void ChangeModel(AI newAI, AI oldAI)
    {
        if (hitter_ && hitter_.GetComponentInChildren<AI>() && hitter_.GetComponentInChildren<AI>() == oldAI)
        {
            hitter_ = newAI.GetRootGameObject();

        }
        if (target_ && target_.GetComponentInChildren<AI>() == oldAI && target_.GetComponentInChildren<AI>() == oldAI)
        {
            target_ = newAI.GetRootGameObject();

        }
    }
    void DeatroyCoinsAndEquipment()
    {
        // UpdateDestroy removes the object only once remainTime is zero or below, or at once for
        // fixed-point hitDestroy projectiles.
        UpdateDestroy();
    }

    public void Init(ProjectileData data, HitData hitData, GameObject hitter, GameObject target, bool FixedPoint, Vector3 MaxPositon)
    {
        IsFixedPoint = FixedPoint;
        data_ = data;
        hitData_ = hitData.Clone() as HitData;
        hitter_ = hitter;
        tempHitDelay = data.hitDelay;
        //==========固定点攻击==============
        FixedPointHitOne = data.FixedPointHitOne;
        // Two entries, with Types 0 and 1, both reference this GameObject. UpdateDestroy removes
        // every entry whose EffectGO matches it.
        if (FixedPoint && FixedPointHitOne)
        {
            FixedHitAI nfit = new FixedHitAI();
            nfit.EffectGO = this.gameObject;
            nfit.Types = 0;
            FixedHitAI nfit1 = new FixedHitAI();
            nfit1.EffectGO = this.gameObject;
            nfit1.Types = 1;
            if (MonoSingleton<LevelManager>.instance.FixedHitData != null)
            {
                MonoSingleton<LevelManager>.instance.FixedHitData.Add(nfit);
                MonoSingleton<LevelManager>.instance.FixedHitData.Add(nfit1);
            }
        }
        if (hitter == null || target == null)
        {
            // Unity defers Destroy to the end of the frame, so the rest of Init still runs after
            // this call.
            UpdateDestroy();
        }
        target_ = target;
        MaxPostions = MaxPositon;
        MoveSpeeds = data.MoveSpeend;
        if (hitData.multiTargetType == MultiTargetType.Target)
        {
            // data_ is the same ProjectileData object the caller passed in, not a copy. This write
            // is therefore seen by every projectile that uses that entry.
            data_.range = hitData.multiTargetRange;
        }
        if (null != target)
        {
            targetHeight_ = Tools.GetHeight(target);
            targetPosition_ = target.transform.position;
        }

        if (null != data.prefab)
        {
            this.projObj_ = this.CreateObject(data.prefab);
        }

        if (FixedPoint)
        {
            // This call needs projObj_, which exists only when data.prefab is set.
            projObj_.transform.LookAt(MaxPositon);
        }

        if (null != data_.hitSound)
        {
            audioSource_ = gameObject.AddComponent<AudioSource>();
        }
        initialPosition = transform.position;
        remainTime = 0;

        // With no fixed time and a non-negative speed, the lifetime is 1.5 times the travel time
        // over the larger of the skill range and the distance to the target. For example, range 8,
        // target 10 away and speed 5 give 10 / 5 * 1.5 = 3 seconds.
        if (data_.time == 0 && data.speed >= 0 && hitter_ != null)
        {
            AI hitterAI = hitter_.GetComponentInChildren<AI>();
            float range = hitterAI._skillManager.GetSkillRange(hitData.skillIndex);
            if ((initialPosition - targetPosition_).magnitude > range)
            {
                range = (initialPosition - targetPosition_).magnitude;
            }
            destroyTime = range / data.speed * 1.5f;
        }
        else
        {
            destroyTime = data_.time;
        }
    }



    /// <summary>
    /// Parents the spawned visual to this object at local origin, reusing the prefab's own rotation
    /// and scale as local values.
    /// </summary>
    private GameObject CreateObject(GameObject prefab)
    {
        GameObject obj = Spawner.Spawn(prefab, Vector3.zero, Quaternion.identity);
        obj.transform.parent = transform;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localRotation = prefab.transform.rotation;
        obj.transform.localScale = prefab.transform.localScale;
        return obj;
    }

    void Update()
    {
        SkillIndex = hitData_.skillIndex;
        // FixedPointMove runs every frame while the lifetime is positive, but it returns at once
        // for projectiles that are not fixed-point.
        if (destroyTime > 0)
        {
            destroyTime -= Time.deltaTime;
            FixedPointMove();
            if (destroyTime <= 0)
            {
                // A projectile that is not fixed-point goes to state 2 here, so the state == 0
                // test below fails and it is destroyed. Only a fixed-point projectile still in
                // state 0, with time 0, takes the OnHit branch.
                if (!IsFixedPoint)
                {
                    state = 2;
                }
                if (data_.time == 0 && data_.speed >= 0 && state == 0)
                {
                    OnHit();
                }
                else
                {
                    state = 2;
                }
            }
        }

        switch (state)
        {
            case 0:
                if (!IsFixedPoint)
                {
                    UpdatePosition();
                }
                else
                {
                    // A fixed-point projectile without hitDestroy calls OnHit whenever it is back
                    // in state 0. It therefore re-enters state 1 and hits again after each delay
                    // until its lifetime ends.
                    if (!data_.hitDestroy)
                    {
                        OnHit();
                    }
                }
                break;
            case 1:
                // Hits are paused while the level reports game over. The projectile stays in state
                // 1 during that time.
                if (!MonoSingleton<LevelManager>.instance.IsGameOvers)
                    UpdateHit();
                break;
            case 2:
                UpdateDestroy();
                break;
        }
    }


    /// <summary>
    /// With speed 0 or below, the projectile hits as soon as any living enemy is inside
    /// data_.range. Otherwise it slides toward the target on the horizontal plane and takes its
    /// height from GetYPosition.
    /// </summary>
    private void UpdatePosition()
    {



        hitIntervalTime -= Time.deltaTime;
        tempHitDelay -= Time.deltaTime;
        if (hitIntervalTime > 0)
        {
            return;
        }
        if (data_.speed <= 0)
        {
            if (IsInRange(data_.range))
            {
                OnHit();
            }
        }
        else
        {
            // Update position
            if (null != target_)
            {
                Vector3 position = transform.position;
                Vector3 targetPosition = target_.transform.position;
                targetPosition.y = position.y;
                Vector3 newPos = Vector3.MoveTowards(position, targetPosition, data_.speed * Time.deltaTime);
                newPos.y = GetYPosition();
                transform.position = newPos;

                if (tempHitDelay <= 0)
                {
                    // The arrival test uses the position from before this frame's move and a
                    // target flattened to the projectile's height, so it measures horizontal
                    // distance. A squared distance under 0.05 is about 0.22 units.
                    if ((targetPosition - position).sqrMagnitude < 0.05f)
                    {
                        if (data_.BeHitedEffect != null)
                        {
                            GameObject sGo = Instantiate(data_.BeHitedEffect, transform.position, transform.rotation) as GameObject;
                            sGo.transform.position = transform.position;
                            sGo.name = data_.BeHitedEffect.name;
                            sGo.transform.localScale = Vector3.one;
                            DestroyDropEffect dropEffect = sGo.AddComponent<DestroyDropEffect>();
                            dropEffect.TempTime = 6f;
                        }

                        remainTime = 0;
                        OnHit();
                        return;
                    }
                }

                //Update rotation
                targetPosition.y += targetHeight_ * 0.5f;
                // The projectile faces its horizontal step direction. The step is skipped when it
                // did not move, because LookRotation of a zero vector gives no usable direction.
                if (newPos - position != Vector3.zero)
                {
                    transform.rotation = Quaternion.LookRotation(new Vector3(newPos.x, 0, newPos.z) - new Vector3(position.x, 0, position.z));
                }
            }
            else//目标位置消失
            {
                // The target is gone, so the projectile is destroyed at once without any hit.
                state = 3;
                Destroy(gameObject);
                return;
            }
        }
    }
    /// <summary>
    /// Moves a fixed-point projectile toward MaxPostions at MoveSpeend. When any enemy comes within
    /// multiTargetRange, it switches to state 1, and Update's switch applies that state in the same
    /// frame.
    /// </summary>
    void FixedPointMove()
    {
        //==============固定点移动
        if (!DoOneFixedPointMove)
            return;
        if (null != target_ && data_.MoveSpeend > 0 && IsFixedPoint)
        {
            // Update position
            Vector3 position = transform.position;
            Vector3 targetPosition = MaxPostions;
            targetPosition.y = position.y;
            Vector3 newPos = Vector3.MoveTowards(position, targetPosition, data_.MoveSpeend * Time.deltaTime);
            transform.position = newPos;
            if (data_.hitDestroy)
            {
                if (IsInRange(hitData_.multiTargetRange))
                {
                    // remainTime 0 makes the first UpdateHit fire at once. Clearing
                    // DoOneFixedPointMove keeps the projectile where it struck.
                    state = 1; remainTime = 0f;
                    DoOneFixedPointMove = false;
                }
            }
            else
            {
                if (IsInRange(hitData_.multiTargetRange))
                {
                    state = 1;
                }
            }
        }
    }

    /// <summary>
    /// Same height rule as GetYPosition, but it aims at the target's feet, because the height
    /// offset is multiplied by 0.
    /// </summary>
    float FixedPointGetYPosition()
    {
        if (target_ == null)
        {
            Destroy(gameObject);
        }
        if (Mathf.Abs(data_.speed) <= 0.0001f)
        {
            Vector3 targetPos = target_.transform.position;
            return targetPos.y + targetHeight_ * 0;
        }
        Vector3 initialPos = initialPosition;
        Vector3 currPosition = target_.transform.position;
        initialPos.y = currPosition.y = 0;
        float totleTime = (currPosition - initialPos).magnitude / data_.speed;
        float currY;
        if (data_.yVelocity <= 0)
        {
            float targetY = target_.transform.position.y + targetHeight_ * 0;
            if (totleTime <= 0)
            {
                currY = targetY;
            }
            else
            {
                currY = transform.position.y + (targetY - transform.position.y) / totleTime * Time.deltaTime;
            }
        }
        else
        {
            float initialHeight = initialPosition.y;
            float targetHeight = target_.transform.position.y + targetHeight_ * 0;
            gravity = (data_.yVelocity * totleTime - (targetHeight - initialHeight)) / (totleTime * totleTime);
            remainTime += Time.deltaTime;
            currY = initialPosition.y + (data_.yVelocity * remainTime - gravity * remainTime * remainTime);
        }
        return currY;
    }

    /// <summary>
    /// Returns this frame's height. With speed near 0 it snaps to mid-target height. With yVelocity
    /// 0 or below, each frame closes a gap-over-flight-time fraction of the vertical gap. With
    /// yVelocity above 0, it follows y = y0 + v*t - g*t*t, where g is chosen so that y reaches
    /// mid-target height at t = flight time.
    /// </summary>
    private float GetYPosition()
    {
        if (Mathf.Abs(data_.speed) <= 0.0001f)
        {
            Vector3 targetPos = target_.transform.position;
            return targetPos.y + targetHeight_ * 0.5f;
        }
        Vector3 initialPos = initialPosition;
        Vector3 currPosition = target_.transform.position;
        initialPos.y = currPosition.y = 0;
        // Flight time is the horizontal distance from the spawn point to the target's current
        // position, not the distance still to go.
        float totleTime = (currPosition - initialPos).magnitude / data_.speed;
        float currY;
        if (data_.yVelocity <= 0)
        {
            float targetY = target_.transform.position.y + targetHeight_ * 0.5f;
            if (totleTime <= 0)
            {
                currY = targetY;
            }
            else
            {
                currY = transform.position.y + (targetY - transform.position.y) / totleTime * Time.deltaTime;
            }
        }
        else
        {
            float initialHeight = initialPosition.y;
            float targetHeight = target_.transform.position.y + targetHeight_ * 0.5f;
            // For example, v = 10, flight time 2 and a target 1 unit above the start give g = (20
            // - 1) / 4 = 4.75, and at t = 2 the height is 20 - 19 = 1 above the start.
            gravity = (data_.yVelocity * totleTime - (targetHeight - initialHeight)) / (totleTime * totleTime);
            remainTime += Time.deltaTime;
            currY = initialPosition.y + (data_.yVelocity * remainTime - gravity * remainTime * remainTime);
        }
        return currY;
    }

    /// <summary>
    /// Enters state 1 and sets the delay before UpdateHit fires. A one-hit fixed-point projectile
    /// waits 0.001 seconds and other fixed-point ones wait hitDelay. A projectile that is not
    /// fixed-point has its delay overridden to 0, so it fires on the next UpdateHit.
    /// </summary>
    private void OnHit()
    {
        state = 1;
        if (data_.hitDestroy && projObj_ != null)
        {
            projObj_.SetActive(false);
        }

        if (IsFixedPoint && data_.FixedPointHitOne)
        {
            remainTime = 0.001f;
        }
        else
        {
            remainTime = data_.hitDelay;
        }



        if (!IsFixedPoint)
        {
            remainTime = 0;
        }
    }
    /// <summary>
    /// 基础伤害
    /// </summary>
    void UpdateHit()
    {
        // Without a hitter AI, the method returns and the projectile stays in state 1.
        AI hitterAI;
        if (hitter_ != null && hitter_.GetComponentInChildren<AI>() != null)
            hitterAI = hitter_.GetComponentInChildren<AI>();
        else
            return;
        // If the skill index is outside the hitter's skill list, nothing fires and the state does
        // not change.
        if (hitterAI._skillManager.skillList.Length <= hitData_.skillIndex)
        { return; }
        MultiTargetType multi = hitterAI._skillManager.skillList[hitData_.skillIndex].multiTargetType;
        remainTime -= Time.deltaTime;
        if (remainTime <= 0)
        {
            HitNumber++;//击中的次数加1
            // A homing projectile goes back to moving and must wait hitDelay before its next
            // arrival can count.
            if (!IsFixedPoint)
            {
                tempHitDelay = data_.hitDelay;
                state = 0;
            }

            // The checks below run in order, and later ones override earlier ones. The result: a
            // non-fixed projectile with hitDestroy is destroyed, and one without goes back to
            // state 0 after hitDelay. A fixed-point projectile with hitDestroy is destroyed with
            // no delay. One without stays in state 1 when hitDelay is above 0 and is destroyed
            // otherwise.
            if (hitData_.hitInterval >= 1)
            {
                if (data_.hitDelay > 0)
                {
                    remainTime = data_.hitDelay;
                }
                else
                {
                    state = 2;
                }
                if (!IsFixedPoint && data_.hitDestroy)
                {
                    state = 2;
                }
                if (!IsFixedPoint && !data_.hitDestroy)
                {
                    remainTime = data_.hitDelay;
                    state = 0;
                }
                if (IsFixedPoint && data_.hitDestroy)
                {
                    state = 2; remainTime = 0;
                }
            }
            else
            {

                if (IsFixedPoint && data_.hitDestroy)
                {
                    state = 2; remainTime = 0;
                }

                if (data_.hitDestroy)
                {
                    state = 2;
                }
                else
                {
                    // From the second firing on, this path returns before SkillHit, so only the
                    // first firing in this branch applies damage.
                    if (HitNumber >= 2)
                    {
                        state = 0;
                        return;
                    }
                    state = 0;
                }
            }
            if (null != hitterAI)
            {
                if (data_.hitSound)
                {
                    // The sound is attached only when the "SystemAudio" preference is unset or
                    // equals "1".
                    if (string.IsNullOrEmpty(PlayerPrefs.GetString("SystemAudio")) || (!string.IsNullOrEmpty(PlayerPrefs.GetString("SystemAudio")) && PlayerPrefs.GetString("SystemAudio") == "1"))
                    {
                        hitData_.audioClip = data_.hitSound;
                    }
                }
                if (target_ != null)
                {
                    // The skill's multi-target type decides which object SkillHit receives:
                    // target_ for None, this projectile for Target, and the hitter for Player.
                    if (multi == MultiTargetType.None)
                    {
                        hitterAI._skillManager.SkillHit(hitData_, target_, true);
                    }
                    else if (multi == MultiTargetType.Target)
                    {
                        hitterAI._skillManager.SkillHit(hitData_, gameObject, true);
                    }
                    else if (multi == MultiTargetType.Player)
                    {
                        hitterAI._skillManager.SkillHit(hitData_, hitter_, true);
                    }
                }

                //===============对象受击效果
                if (IsFixedPoint)
                {
                    // Fixed-point projectiles spawn the impact effect on each firing. Homing ones
                    // spawn it on arrival in UpdatePosition instead.
                    if (data_.BeHitedEffect != null)
                    {
                        GameObject sGo = Instantiate(data_.BeHitedEffect, transform.position, transform.rotation) as GameObject;
                        sGo.transform.position = transform.position;
                        sGo.name = data_.BeHitedEffect.name;
                        sGo.transform.localScale = Vector3.one;
                        DestroyDropEffect dropEffect = sGo.AddComponent<DestroyDropEffect>();
                        dropEffect.TempTime = 6f;
                    }
                }
            }

            if (hitData_.isMagicCritical || hitData_.isPhysicalCritical)
            {
                if (string.IsNullOrEmpty(PlayerPrefs.GetString("SystemAudio")) || (!string.IsNullOrEmpty(PlayerPrefs.GetString("SystemAudio")) && PlayerPrefs.GetString("SystemAudio") == "1"))
                {
                    hitterAI._aniCtrl.SendSoundSignal("hit");
                }
            }

            if (string.IsNullOrEmpty(PlayerPrefs.GetString("SystemAudio")) || (!string.IsNullOrEmpty(PlayerPrefs.GetString("SystemAudio")) && PlayerPrefs.GetString("SystemAudio") == "1"))
            {
                // audioSource_ exists only when Init found a hitSound.
                AudioManager.PlaySFX(audioSource_, data_.hitSound);
            }
        }
    }

    /// <summary>
    /// Counts down remainTime, except for fixed-point hitDestroy projectiles, which are removed at
    /// once. Before Destroy, it walks FixedHitData backwards, so removing an entry does not shift
    /// the entries not yet checked.
    /// </summary>
    void UpdateDestroy()
    {
        remainTime -= Time.deltaTime;
        if (IsFixedPoint && data_.hitDestroy)
        {
            remainTime = 0;
        }

        if (remainTime <= 0)
        {
            state = 3;
            if (MonoSingleton<LevelManager>.instance.FixedHitData != null)
            {
                for (int i = MonoSingleton<LevelManager>.instance.FixedHitData.Count - 1; i >= 0; i--)
                {
                    FixedHitAI HitObj = MonoSingleton<LevelManager>.instance.FixedHitData[i];
                    if (MonoSingleton<LevelManager>.instance.FixedHitData[i].EffectGO == this.gameObject)
                    {
                        MonoSingleton<LevelManager>.instance.FixedHitData.Remove(HitObj);
                    }
                }
            }
            Destroy(gameObject);
        }
    }
    /// <summary>
    /// Deactivates and destroys the object only when it is active in the hierarchy. It bypasses
    /// UpdateDestroy, so FixedHitData entries are not removed here.
    /// </summary>
    void ForceDestroySelf()
    {
        Debuger.Log("ForceDestroySelf1");
        if (this.gameObject.activeInHierarchy)
        {
            Debuger.Log("ForceDestroySelf2");
            this.gameObject.SetActive(false);
            Destroy(gameObject);
        }
    }
    /// <summary>
    /// Returns true for the first living enemy of the hitter's tag that is within range on the
    /// horizontal plane. It compares squared distances, so range 3 is checked against 9. When
    /// multiTargetRange is 0 or below, that enemy also becomes target_. It is the first match in
    /// list order, not necessarily the nearest.
    /// </summary>
    public bool IsInRange(float range)
    {
        if (null == hitter_)
        {
            return false;
        }

        AI hitterAI = hitter_.GetComponentInChildren<AI>();
        if (null == hitterAI)
        {
            return false;
        }

        AI[] enemies = null;
        enemies = MonoSingleton<LevelManager>.instance.GetEnemyAIsByTag(hitter_.tag, false);
        if (enemies == null)
        {
            return false;
        }

        for (int i = 0; i < enemies.Length; i++)
        {
            AI enemy = enemies[i];
            if (null != enemy && !enemy.IsDead())
            {
                float sqrMagnitude = Tools.Get2DSqrMagnitude(GetPosition(), enemy.GetPosition());
                if (sqrMagnitude <= range * range)
                {
                    if (hitData_.multiTargetRange <= 0)
                    {
                        target_ = enemy.gameObject;
                    }
                    return true;
                }
            }
        }

        return false;
    }

    private Vector3 GetPosition()
    {
        return transform.position;
    }
}
#endregion 类：Projectile


#region 类：ProjectileData
/// <summary>
/// 抛射物数据
/// </summary>
[System.Serializable]
public class ProjectileData
{
    /// <summary>
    /// ProjectileManager.FindData matches this name exactly and returns the first entry that
    /// matches.
    /// </summary>
    public string aniName;
    /// <summary>
    /// Rotated by the hitter's rotation and added to the spawn base.
    /// </summary>
    public Vector3 pos;//局部位置
    public GameObject prefab; //Projectile的预设
    /// <summary>
    /// When set, the manager spawns this object with FixedPointEMove instead of scheduling
    /// fixed-point volleys.
    /// </summary>
    public GameObject FixedPointGo;//技能固定点攻击
    public Vector3 fpPos;
    public string prefabName;//Projectile的预设
    public GameObject BeHitedEffect; //被击中的预设
    public string beHitedEffectName;
    /// <summary>
    /// 抛射物的移动速度，如果为0表示瞬间到达
    /// </summary>
    public float speed = 10;
    /// <summary>
    /// 抛射物击中目标的距离，如果为0那么就击中目标
    /// </summary>
    public float range;
    /// <summary>
    /// 抛射物Y轴速度，如果为0那么就根据speed计算出
    /// </summary>
    public float yVelocity;
    /// <summary>
    /// 抛射物击中后延迟多久效果触发，如果为0，那么立即触发
    /// </summary>
    public float hitDelay;
    /// <summary>
    /// 击中表现后将表现提前销毁
    /// </summary>
    public bool hitDestroy = true;
    /// <summary>
    /// When true, spawns start from the target's position instead of the hitter's.
    /// </summary>
    public bool targetPosition = false;
    public bool FixedPointHitOne = false;  //技能是一次还是多次伤害
    /// <summary>
    /// 如果为0表示持续到命中物体然后销毁，如果大于0表示多久后销毁
    /// </summary>
    public float time;
    public AudioClip hitSound;
    //固定点的时间，移动速度
    public float FixedPointTime;
    public float FixedPointRate; //固定点出技能的时间频率
    public float FiedPointSpeed;//每次滚动的移动速度
    public float FixedRandomRadius;//随机一个半径范围
    /// <summary>
    /// Fixed-point projectiles move toward MaxPostions only when this is above 0.
    /// </summary>
    public float MoveSpeend; //固点移动速度
    /// <summary>
    /// The manager spawns one projectile per entry, turned by the entry's Angle in degrees of yaw
    /// from the hitter's forward direction.
    /// </summary>
    public ProjectileAngle[] projectileAngle;//角度出现  可出现1个以上技能
}
#endregion 类：ProjectileData
