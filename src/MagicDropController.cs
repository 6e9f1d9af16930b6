/*
 * Moves a dropped magic orb from a hit AI toward TargetGo and grants skill points on arrival.
 * Start fixes the point value from BeHitterAI's total magic power split across MagicGoNumber orbs.
 * The first LateUpdate records positions and randomizes flight speeds. Later frames first fling
 * the orb outward along a rotated direction, then pull it to TargetGo; on arrival a sound, a hit
 * effect and the points are applied and the orb destroys itself. A "ChangeModel" message moves
 * TargetGo to the replacing AI, and the orb is destroyed when the target is gone, lacks an AI or
 * has no HP.
 */
using UnityEngine;

public class MagicDropController : MonoBehaviour
{
    public GameObject MagicHit;//掉落物接触效果
    public GameObject TargetGo;//掉落物目标
    public float RandomAngle;
    float TempTime;
    public bool CarryOn = true;
    Vector3 CurrentPosition = Vector3.zero;
    Vector3 TargtetV = Vector3.zero;
    Vector3 BeHitterV = Vector3.zero;
    Vector3 newPos = Vector3.zero;
    bool RecordPostion = true;
    public AI BeHitterAI;
    float WTempTime = 0f;
    float FirstFlyTime = 0.8f;
    AI DieAi;
    float HightSpeed;
    float newAddTime;
    float Va;
    float A0;
    public int MagicGoNumber;
    int SkillPoint;
    float Vy;
    float Vz;

    void Awake()
    {
        Messenger<AI, AI>.AddListener("ChangeModel", ChangeTargeGo);
    }

    void OnDestroy()
    {
        Messenger<AI, AI>.RemoveListener("ChangeModel", ChangeTargeGo);
    }
    /// <summary>
    /// With no TargetGo, any model change adopts the new AI; otherwise only a change of the current
    /// target's AI does.
    /// </summary>
    void ChangeTargeGo(AI NewAI, AI OldAi)
    {
        if (TargetGo == null)
        {
            TargetGo = NewAI.GetRootGameObject();
        }
        else if (OldAi == TargetGo.GetComponentInChildren<AI>())
        {
            TargetGo = NewAI.GetRootGameObject();
        }
    }

    // Use this for initialization
    void Start()
    {
        TempTime = 0f;
        CarryOn = true;
        CurrentPosition = this.transform.position;//掉落物的本身的坐标

        float killGetMagicPower = DataSingleton<ConstantMgr>.instance.GetValue("KillGOGetMagicPower");
        // Example: SelfTotalMagicPower 100 × KillGOGetMagicPower 0.5 / 4 orbs = 12.5, truncated to
        // 12 per orb.
        SkillPoint = (int)(BeHitterAI.SelfTotalMagicPower * killGetMagicPower / (MagicGoNumber * 1.0f));
    }

    // Update is called once per frame
    void LateUpdate()
    {
        // While an awake effect plays, the orb freezes and its timers do not advance.
        if (MonoSingleton<LevelManager>.instance.IsPlayAwakeEffect())
        {
            return;
        }

        if (TargetGo == null || (TargetGo != null && TargetGo.GetComponentInChildren<AI>() == null) ||
            (TargetGo != null && TargetGo.GetComponentInChildren<AI>() != null && TargetGo.GetComponentInChildren<AI>().status.hp <= 0))
        {
            Destroy(this.gameObject);
            return;
        }
        // Runs once on the first unpaused frame, so the positions are taken then rather than at
        // Start.
        if (RecordPostion)
        {
            if (TargetGo) TargtetV = TargetGo.transform.position;//目标物的坐标
            if (BeHitterAI) BeHitterV = BeHitterAI.GetRootGameObject().transform.position;//被攻击物的坐标
            HightSpeed = UnityEngine.Random.Range(2f, 4f);
            Va = UnityEngine.Random.Range(4f, 5f);
            A0 = UnityEngine.Random.Range(2f, 3f);

            // Va 4–5 over A0 2–3 gives 1.33–2.5 s. Example: 4.5 / 3 = 1.5 s, so the outward phase
            // lasts until 1.19 s.
            FirstFlyTime = Va / A0;
            Quaternion tempQ = Quaternion.Euler(RandomAngle, 90, 90);
            Tools.NormalizeQuaternion(ref tempQ);

            //定向赋值一个坐标，该坐标为目标物坐标取反坐标，通过该坐标的抛物运动死亡掉落物的飞散方向
            newPos = tempQ * (BeHitterV - TargtetV);
            RecordPostion = false;
        }

        TempTime += Time.deltaTime;
        if (TempTime <= FirstFlyTime - 0.31f) //远距离的抛物运动的公式
        {
        
            // x follows Va·t − A0·t², which returns to zero at t = Va/A0; y uses the absolute
            // component so it always rises; z uses 8t − t²/FirstFlyTime. Example: t 0.5, Va 4.5,
            // A0 3 gives an x factor of 1.5.
            Vector3 tempP = new Vector3(BeHitterV.x + newPos.normalized.x * (Va * TempTime - A0 * TempTime * TempTime), 
                                     BeHitterV.y + System.Math.Abs(newPos.normalized.y) * (2.6f * TempTime - 1f * TempTime * TempTime/FirstFlyTime),
                                     BeHitterV.z + newPos.normalized.z * (8f * TempTime - 1f * TempTime * TempTime/FirstFlyTime));

            // Each step is capped at 1.2 × TempTime, so the orb trails the curve and moves faster
            // as time grows.
            Vector3 newTempPs = Vector3.MoveTowards(this.transform.position,tempP,1.2f * TempTime);
            this.transform.position = newTempPs;
        } 
        else
        {
            // This timer starts from zero when the homing phase begins, so the pull starts gently
            // and speeds up.
            newAddTime += Time.deltaTime;

            Vector3 newSs = Vector3.MoveTowards(this.transform.position, TargetGo.transform.position, 1.2f * newAddTime);
            this.transform.position = newSs;

            // A squared distance of 0.5 means about 0.71 units. CarryOn makes sure the arrival
            // effects run once.
            if (Vector3.SqrMagnitude(this.transform.position - TargetGo.transform.position) <= 0.5f && CarryOn == true)//当掉落物与目标物的距离小于一定的数值时，掉落物消失，同时生成掉落物碰撞效果
            {
                AudioSource ACompoennt = TargetGo.GetComponentInChildren<AudioSource>();

                if (!MonoSingleton<LevelManager>.instance.isPlayMovie && ACompoennt!=null && MonoSingleton<InitPlayer>.instance.MagicPowerSound != null)
                {
                    if (string.IsNullOrEmpty(PlayerPrefs.GetString("SystemAudio")) || 
                        (!string.IsNullOrEmpty(PlayerPrefs.GetString("SystemAudio")) && PlayerPrefs.GetString("SystemAudio") == "1")){
                        ACompoennt.clip = MonoSingleton<InitPlayer>.instance.MagicPowerSound;
                        ACompoennt.rolloffMode = AudioRolloffMode.Custom;
                        ACompoennt.playOnAwake = false;
                        ACompoennt.Play();
                    }
                }

                // Reuses a DestroyDropEffect on the spawned effect or adds one, then hands it the
                // target and a 2-second TempTime.
                GameObject MyParticleDestroy = Spawner.Spawn(MagicHit, TargetGo.transform.position, TargetGo.transform.rotation);
                MyParticleDestroy.transform.position = TargetGo.transform.position;
                MyParticleDestroy.transform.localScale = Vector3.one;
                DestroyDropEffect gD = null;
                
                if (MyParticleDestroy.GetComponent<DestroyDropEffect>() == null)
                {
                    gD = MyParticleDestroy.AddComponent<DestroyDropEffect>();
                }
                else
                {
                    gD = MyParticleDestroy.GetComponent<DestroyDropEffect>();
                }
                gD.TargetGO = TargetGo;
                gD.TempTime = 2f;

                if (TargetGo.GetComponentInChildren<AI>())
                {
                    TargetGo.GetComponentInChildren<AI>().AddSkillPoint(SkillPoint, true);
                }
                CarryOn = false;
                Destroy(this.gameObject);
            }
        }
    }
    


}
