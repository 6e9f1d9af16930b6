/*
 * Walks an NPC along the Targets waypoints once BeginEvent opens it, then removes it. ControllerGO
 * holds the NPC. Each frame Update reads its AI and NavMeshAgent, reapplies the speed captured in
 * Start, and follows the route only while the AI has no _targetObject. Reaching a waypoint within
 * 2 units advances the index. After the last waypoint the NPC idles, NPCDestroyEffect is spawned
 * once, and ControllerGO is deactivated after WaitTime more seconds. An NPC whose hp falls to 0 is
 * deactivated straight away.
 */
using UnityEngine;
public class NpcTour : EventBase
{
    public GameObject[] Targets;//NPC准备的路线
    private int TargetCode;

    private bool ControllerPatrol;
    private float TempTime;
    public float WaitTime = 10;//一次动作结束后的等待时间
    public GameObject NPCDestroyEffect;//npc消失的特效
    private bool NPCDestroyEffectController=true;//npc消失的特效开关
    private bool IsLoop=false;//npc是否循环
    private bool ControllerRun = true;//npc如不循环运动，结束后，继续待在目的地，还是消失
    private float speed;
    private bool IsReachTarget;
    /// <summary>
    /// NPC开放
    /// </summary>
    private bool IsOnOpen;
    private float TimeTemp;
    /// <summary>
    /// 场景中所有的怪物
    /// </summary>
    private GameObject[] AllMonsters;
    private string[] targetNames;
    public GameObject ControllerGO;    /// <summary>
    /// 0 所有角色 1当前角色 2 上一个角色 3 下一个角色
    /// </summary>
    [HideInInspector]
    public int IsRoleDie_ChangeNumber;
    private GameObject TourTarget;
    private void Start()
    {
        NPCDestroyEffectController = true;
        if (Targets !=null)
        {
            for (int i = 0; i < Targets.Length; i++)
            {
            }
            ControllerPatrol = true;
        }

        ControllerRun = true;
        NavMeshAgent navAgent = ControllerGO.GetComponentInChildren<NavMeshAgent>();
        // Speed is read once here and written back every Update, so any other change to the
        // agent's speed is undone within a frame.
        speed = navAgent.speed;
    }

    private void Update()
    {
        // These checks run before the IsOnOpen test, so a missing NPC or AI stops Update even
        // before BeginEvent.
        if (ControllerGO == null)
            return;
        AI tempAi = ControllerGO.GetComponentInChildren<AI>();
        if (tempAi == null)
            return;
        AllMonsters = LevelManager.instance.Monsters;
     
        if (IsOnOpen)
        {
            if (tempAi != null && tempAi.status != null && tempAi.status.hp <= 0)
            {
                ControllerGO.SetActive(false);
                return;
            }

            if (tempAi._targetObject !=null)
            {
                tempAi._navAgent.updatePosition = true;
                tempAi._navAgent.updateRotation = true;
            }

            tempAi._navAgent.speed = speed;
            // Patrol follows the AI's target state every frame: having a target suspends the
            // route, and losing it resumes at the same waypoint.
            if (tempAi._targetObject == null)
            {
                ControllerPatrol = true;
            }
            else
            {
                ControllerPatrol = false;
            }

            // This end-of-route block runs before the patrol block. Once TargetCode equals
            // Targets.Length, the patrol block clears TourTarget and returns, so the wait and
            // deactivation only ever happen here.
            if (IsReachTarget && TargetCode == Targets.Length)
            {
                if (NPCDestroyEffectController)
                {                
                    NPCDestroyEffectController = false;
                    GameObject destroyEffect =Instantiate(NPCDestroyEffect, ControllerGO.transform.position, ControllerGO.transform.rotation) as GameObject;
                    destroyEffect.transform.position = ControllerGO.transform.position;
                }
               
                TempTime += Time.deltaTime;
                if (TempTime >= WaitTime)
                {
                    ControllerGO.SetActive(false);
                }
            }


            if (ControllerPatrol)
            {
                if (TargetCode < Targets.Length)
                {
                    // A null waypoint keeps the previous TourTarget, so the NPC heads again for
                    // the last valid point.
                    if (Targets[TargetCode] != null)
                    {
                        TourTarget = Targets[TargetCode];
                    }

                    tempAi._navAgent.SetDestination(TourTarget.transform.position);
                    tempAi._navAgent.updatePosition = true;
                    tempAi._navAgent.updateRotation = true;
                }
                else
                {
                    TourTarget = null;
                }

                if (!TourTarget)
                    return;
                    
                // A squared distance under 4 means the NPC is within 2 units of the waypoint.
                if (Vector3.SqrMagnitude(tempAi.GetPosition() - TourTarget.transform.position) < 4.0f)
                {
                    TargetCode++;
                    // IsLoop is private and never set true in this class, so reaching the final
                    // index always ends the route.
                    if (!IsLoop)
                    {
                        if (TargetCode == Targets.Length)
                        {
                            ControllerPatrol = false;
                            IsReachTarget = true;
                            if (!tempAi._aniCtrl.IsPlaying("idle"))
                            {
                                tempAi._aniCtrl.PlayIdle();
                            }
                        }
                    }
                }
                else
                {
                    // Run is started only when it is not already playing, so the clip isn't
                    // restarted every frame.
                    if (!tempAi._aniCtrl._animation.IsPlaying("run"))
                    {
                        tempAi._aniCtrl.PlayRun();
                    }
                }
            }
        }
    }

    /// <summary>
    /// 激活NPC动作
    /// </summary>
public override void BeginEvent()
    {
        IsOnOpen = true;
    }
}
