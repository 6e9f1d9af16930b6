/*
 * Spawns projectiles for named animation entries in projectileDataList. Create looks the entry up
 * with FindData. A normal attack becomes one homing Projectile. A fixed-point attack either spawns
 * FixedPointGo driven by FixedPointEMove or appends a FixedPointSkillEffect schedule. Update then
 * fires each schedule's volleys on one shared timer. Each volley places fixed-point Projectiles a
 * step further along the hitter's facing, and spent schedules are dropped.
 */
using UnityEngine;

#region 类：ProjectileManager
// 抛射物管理器
public class ProjectileManager : MonoBehaviour
{

    /// <summary>
    /// Projectile的数据列表
    /// </summary>
    public ProjectileData[] projectileDataList;
    /// <summary>
    /// Pending volley schedules. The array is grown by copying into one a slot longer and is set to
    /// null when the last schedule is removed.
    /// </summary>
    private FixedPointSkillEffect[] fixedPontSkillEffects;
    /// <summary>
    /// A single timer shared by every schedule. It resets on any volley, so concurrent schedules
    /// pace each other.
    /// </summary>
    private float TempTime = 0;
    private ProjectileData pd;
    void Start()
    {
    }

    /// <summary>
    /// Returns without effect when hitter, target, the data entry or its prefab is missing. The
    /// prefab is required even on the fixed-point paths, which do not use it.
    /// </summary>
    public void Create(string aniName, HitData hitData, GameObject hitter, GameObject target, bool IsFixedPoint, int skillType = 0)
    {
        if (null == hitter)
        {
            return;
        }

        if (null == target)
        {
            return;
        }

        ProjectileData data = FindData(aniName);
        // Update spawns volleys only while this is non-null. The latest Create with a matching
        // data entry sets it.
        if (data == null)
        {
            return;
        }
        pd = data;

        if (null == data.prefab)
        {
            return;
        }

        if (!IsFixedPoint)
        {
            // The spawn point is base + hitter rotation * pos. For example, a hitter turned 90
            // degrees of yaw with pos (0, 1, 2) gives an offset of (2, 1, 0).
            GameObject newGameObject = new GameObject(data.prefab.name);
            if (data.targetPosition)
            {
                newGameObject.transform.localPosition = target.transform.position + hitter.transform.rotation * data.pos;
            }
            else
            {
                newGameObject.transform.localPosition = hitter.transform.position + hitter.transform.rotation * data.pos;
            }
            newGameObject.transform.localRotation = hitter.transform.rotation;
            Projectile projectile = newGameObject.AddComponent<Projectile>();
            // Init runs after positioning because it records transform.position as the
            // projectile's start.
            projectile.Init(data, hitData, hitter, target, false, Vector3.zero);
        }
        else
        {
            if (data.FixedPointGo != null)
            {
                // Spawned at the hitter plus fpPos rotated by the hitter, keeping the prefab's own
                // rotation. FixedPointEMove receives the data, the hit data, the hitter's forward
                // direction and both characters.
                GameObject FpGameObject = (GameObject)Instantiate(data.FixedPointGo, new Vector3(hitter.transform.position.x, hitter.transform.position.y, hitter.transform.position.z) + hitter.transform.rotation * data.fpPos, data.FixedPointGo.transform.rotation);
                FpGameObject.name = data.FixedPointGo.name;

                FpGameObject.transform.localPosition = hitter.transform.position + hitter.transform.rotation * data.fpPos;
                FixedPointEMove projectile = FpGameObject.AddComponent<FixedPointEMove>();
                projectile.projectileData = data;
                projectile.hitData = hitData;
                projectile.currentDir = hitter.transform.forward;
                projectile.hitter = hitter;
                projectile.target = target;
                projectile.targetPos = Tools.GetTargetPosByRotateAngle(hitter.transform.forward, 0f, FpGameObject.transform.localPosition);
            }
            else
            {
                //新的固定点 可变数组
                FixedPointSkillEffect[] tempfpse = null;
                if (fixedPontSkillEffects == null)
                {
                    // First schedule: a one-element array. BasePoint is where the first volley
                    // steps from.
                    tempfpse = new FixedPointSkillEffect[1];
                    FixedPointSkillEffect fpse = new FixedPointSkillEffect();
                    if (data.targetPosition)
                    {
                        fpse.BasePoint = target.transform.position;
                    }
                    else
                    {
                        fpse.BasePoint = hitter.transform.position;

                    }

                    fpse.EffectName = data.aniName;
                    // The cast truncates. With FixedPointTime 3 and rate 0.5, the schedule fires 6
                    // volleys.
                    fpse.EffectNumber = (int)(data.FixedPointTime / data.FixedPointRate);
                    fpse.FixedPointTime = data.FixedPointTime;
                    fpse.FixedPointRate = data.FixedPointRate;
                    fpse.MyV3 = hitter.transform.position;
                    fpse.TargetV3 = target.transform.position;
                    fpse.FiedPointSpeed = data.FiedPointSpeed;
                    fpse.Pos = data.pos;
                    fpse.targetPosition = data.targetPosition;
                    fpse.MyTr = hitter;
                    fpse.TargetTr = target;
                    fpse.projectileData = data;
                    fpse.hitData = hitData;
                    fpse.projectileAngle = data.projectileAngle;
                    tempfpse[0] = fpse;
                    fixedPontSkillEffects = tempfpse;
                }
                else
                {
                    // Later schedules are appended by copying the existing ones into an array one
                    // slot longer.
                    tempfpse = new FixedPointSkillEffect[fixedPontSkillEffects.Length + 1];
                    for (int i = 0; i < fixedPontSkillEffects.Length; i++)
                    {
                        tempfpse[i] = fixedPontSkillEffects[i];
                    }
                    FixedPointSkillEffect fpse = new FixedPointSkillEffect();
                    if (data.targetPosition)
                    {
                        fpse.BasePoint = target.transform.position;
                    }
                    else
                    {
                        fpse.BasePoint = hitter.transform.position;

                    }

                    fpse.EffectName = data.aniName;
                    fpse.EffectNumber = (int)(data.FixedPointTime / data.FixedPointRate);
                    fpse.FixedPointTime = data.FixedPointTime;
                    fpse.FixedPointRate = data.FixedPointRate;
                    fpse.FiedPointSpeed = data.FiedPointSpeed;
                    fpse.MyV3 = hitter.transform.position;
                    fpse.TargetV3 = target.transform.position;
                    fpse.Pos = data.pos;
                    fpse.targetPosition = data.targetPosition;
                    fpse.MyTr = hitter;
                    fpse.TargetTr = target;
                    fpse.projectileData = data;
                    fpse.projectileAngle = data.projectileAngle;
                    fpse.hitData = hitData;
                    tempfpse[fixedPontSkillEffects.Length] = fpse;
                    fixedPontSkillEffects = tempfpse;
                }
            }

        }
    }

    private void Update()
    {
        // The timer runs even with no schedules, so a new schedule can fire its first volley on
        // the next frame if TempTime already exceeds its rate.
        TempTime += Time.deltaTime;
        if (pd != null && fixedPontSkillEffects != null && fixedPontSkillEffects.Length > 0)
        {
            for (int i = 0; i < fixedPontSkillEffects.Length; i++)
            {
                AI HitterAI = fixedPontSkillEffects[i].MyTr != null ? fixedPontSkillEffects[i].MyTr.GetComponentInChildren<AI>() : null;
                // A schedule whose hitter is gone falls through to removal. One whose hitter
                // exists but has no living AI is left untouched: it neither fires nor is removed.
                if (fixedPontSkillEffects[i].MyTr == null || (HitterAI != null && HitterAI.status != null && HitterAI.status.hp > 0))
                {
                    if (fixedPontSkillEffects[i].MyTr != null && fixedPontSkillEffects[i].EffectNumber >= 1)
                    {
                        FixedPointSkillEffect fpe = fixedPontSkillEffects[i];
                        if (TempTime >= fpe.FixedPointRate)
                        {
                            Vector3 vv3 = Vector3.zero;
                            //2d坐标系
                            Vector2 vV3 = (new Vector2(fpe.TargetV3.x - fpe.MyV3.x, fpe.TargetV3.z - fpe.MyV3.z).normalized * fpe.FiedPointSpeed) * fpe.FixedPointRate;
                            // The volley step is the hitter's horizontal forward direction *
                            // FiedPointSpeed * FixedPointRate. For example, speed 4 and rate 0.5
                            // place each volley 2 units past BasePoint.
                            vV3 = (new Vector2(HitterAI.GetRootGameObject().transform.forward.x, HitterAI.GetRootGameObject().transform.forward.z).normalized * fpe.FiedPointSpeed) * fpe.FixedPointRate;
                            if (fpe.projectileAngle.Length > 0)
                            {
                                for (int a = 0; a < fpe.projectileAngle.Length; a++)
                                {
                                    // Each angle entry turns the hitter's forward direction by its
                                    // yaw. MaxPosition lies 1000 units from BasePoint that way, at
                                    // BasePoint's height, and is the far point the fixed-point
                                    // projectile moves toward.
                                    Quaternion qua = Quaternion.Euler(0, fpe.projectileAngle[a].Angle, 0);
                                    Vector3 v3 = qua * (fpe.TargetV3 - fpe.MyV3);

                                    v3 = qua * HitterAI.GetRootGameObject().transform.forward;

                                    Vector3 MaxPosition = new Vector3(fpe.BasePoint.x + (v3.normalized * 1000).x, fpe.BasePoint.y, fpe.BasePoint.z + (v3.normalized * 1000).z);

                                    GameObject newGameObject = new GameObject(fpe.EffectName);
                                    vv3 = new Vector3(fpe.BasePoint.x + vV3.x, fpe.BasePoint.y, fpe.BasePoint.z + vV3.y);
                                    newGameObject.transform.localPosition = vv3 + fpe.MyTr.transform.rotation * fpe.projectileData.pos;
                                    // The spawn point is jittered within FixedRandomRadius by
                                    // Tools.GetRangePosition.
                                    newGameObject.transform.localPosition = Tools.GetRangePosition(newGameObject.transform.localPosition, fpe.projectileData.FixedRandomRadius);
                                    Projectile projectile = newGameObject.AddComponent<Projectile>();
                                    projectile.Init(fpe.projectileData, fpe.hitData, fpe.MyTr, fpe.TargetTr, true, MaxPosition);
                                }
                            }
                            else
                            {
                                Vector2 v3 = (new Vector2(fpe.TargetV3.x - fpe.MyV3.x, fpe.TargetV3.z - fpe.MyV3.z).normalized * 1000);
                                // With no angle entries, one projectile heads straight along the
                                // hitter's forward direction.
                                v3 = (new Vector2(HitterAI.GetRootGameObject().transform.forward.x, HitterAI.GetRootGameObject().transform.forward.z).normalized * 1000);
                                GameObject newGameObject = new GameObject(fpe.EffectName);
                                Vector3 MaxPosition = new Vector3(fpe.BasePoint.x + v3.x, fpe.BasePoint.y, fpe.BasePoint.z + v3.y);
                                vv3 = new Vector3(fpe.BasePoint.x + vV3.x, fpe.BasePoint.y, fpe.BasePoint.z + vV3.y);
                                newGameObject.transform.localPosition = vv3 + fpe.MyTr.transform.rotation * fpe.projectileData.pos;
                                newGameObject.transform.localPosition = Tools.GetRangePosition(newGameObject.transform.localPosition, fpe.projectileData.FixedRandomRadius);
                                Projectile projectile = newGameObject.AddComponent<Projectile>();
                                projectile.Init(fpe.projectileData, fpe.hitData, fpe.MyTr, fpe.TargetTr, true, MaxPosition);
                            }
                            // Any volley resets the shared timer. Moving BasePoint to this
                            // volley's point makes the next volley step further. For example, 6
                            // volleys with a step of 2 land 2, 4, up to 12 units out.
                            TempTime = 0;
                            fixedPontSkillEffects[i].EffectNumber -= 1;
                            if (fixedPontSkillEffects[i].EffectNumber > 0)
                            {
                                fixedPontSkillEffects[i].BasePoint = vv3;
                            }
                        }
                    }
                    else
                    {
                        FixedPointSkillEffect[] tempfpse = fixedPontSkillEffects;
                        int a = 0;
                        // Builds an array one slot shorter that holds every element not equal to
                        // element i. When only one schedule exists, the array becomes null and
                        // Update returns.
                        FixedPointSkillEffect[] tempfpse1 = new FixedPointSkillEffect[tempfpse.Length - 1];
                        if (tempfpse.Length == 1)
                        {
                            tempfpse1 = null;
                            fixedPontSkillEffects = tempfpse1;
                            return;
                        }
                        for (int t = 0; t < tempfpse.Length; t++)
                        {
                            if (tempfpse[t] != tempfpse[i])
                            {
                                tempfpse1[a] = tempfpse[t];
                                a++;
                            }
                        }
                        fixedPontSkillEffects = tempfpse1;

                    }
                }

            }
        }
    }

    // Find effect by name
    public ProjectileData FindData(string aniName)
    {
        // Linear scan that returns the first entry whose aniName equals the argument, or null when
        // none does.
        for (int i = 0; i < projectileDataList.Length; ++i)
        {
            if (projectileDataList[i].aniName == aniName)
            {
                return projectileDataList[i];
            }
        }

        return null;
    }
}
#endregion 类：ProjectileManager
