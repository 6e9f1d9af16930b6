/*
 * Pulls one AI toward a gather point at a fixed speed for a limited time, then destroys its own
 * GameObject. GatherMonser creates it and fills its fields after AddComponent. That works because
 * Start, which reads targetAI and MasterAI, runs later than Awake. The gather ends early if the
 * target receives a "ResistAction" or "BePurify" broadcast. Awake subscribes to both, and
 * OnDestroy unsubscribes.
 */
using UnityEngine;

public class GatherAndMove : MonoBehaviour
{
    public float GatherMonsterTime;           //  聚集时间
    public float GatherMonserRadius;          //  怪物有效半径
    public float GatherMonserSpeed;           //  怪物聚集速度
    public AI MasterAI;                       //  释放技能的目标AI
    public AI targetAI;                       //  被聚集的目标AI
    public GameObject TargetGo;               //  目标聚集地
    Vector3 TargetPos;                        //  被聚集目标地
    float TempTime = 0;                       //  时间差
    private float OldY = 0;                   //  AI的初始高度

    void Start()
    {
        // The default gather point lies on the line from the caster to the target,
        // GatherMonserRadius away from the caster. Example: caster (0,0,0), target (10,0,0),
        // radius 2 gives (2,0,0). If the target stands exactly on the caster, the normalized
        // direction is zero and the point is the caster itself.
        Vector3 dir = targetAI.GetRootGameObject().transform.position - MasterAI.GetRootGameObject().transform.position;
        TargetPos = MasterAI.GetRootGameObject().transform.position + dir.normalized * GatherMonserRadius;
        // Stores the starting height so that movement only ever changes X and Z.
        OldY = targetAI.GetRootGameObject().transform.position.y;
    }

    void Awake()
    {
        Messenger<AI>.AddListener("ResistAction", ResistAction);
        Messenger<AI>.AddListener("BePurify", BePurify);
    }

    void ResistAction(AI _ai)
    {
        if (this.targetAI == _ai)
        {
            Destroy(this.gameObject);
        }
    }

    void Update()
    {
        // While the awake effect plays, both the timer and the movement pause.
        if (LevelManager.instance.IsPlayAwakeEffect()) return;
        TempTime += Time.deltaTime;
        // If GatherMonsterTime is zero or negative, the first unpaused frame already exceeds it
        // and the object is destroyed.
        if (TempTime <= GatherMonsterTime)
        {
            ControllerMove();
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

    /// <summary>
    /// 被净化
    /// </summary>
    /// <param name="_ai"></param>
    protected virtual void BePurify(AI _ai)
    {
        if (_ai == targetAI)
        {
            Destroy(this.gameObject);
        }
    }

    protected void OnDestroy()
    {
        Messenger<AI>.RemoveListener("BePurify", BePurify);
        Messenger<AI>.RemoveListener("ResistAction", ResistAction);
    }

    /// <summary>
    /// 聚怪移动
    /// </summary>
    private void ControllerMove()
    {
        // A dead or null target is not moved, but the object still lives until its time runs out.
        if (targetAI != null && !targetAI.IsDead())
        {
            if (TargetGo == null)
            {
                // MoveTowards never overshoots the point. The Y value is then replaced with OldY.
                // Example: a step result of (1, 0.3, 2) with OldY 0 becomes (1, 0, 2).
                Vector3 pos = Vector3.MoveTowards(targetAI.GetRootGameObject().transform.position, TargetPos, GatherMonserSpeed * Time.deltaTime);
                targetAI.GetRootGameObject().transform.position = pos -
                                                                  new Vector3(0, pos.y, 0) +
                                                                  new Vector3(0, OldY, 0);
            }
            else
            {
                // When TargetGo is set, it takes the place of the point computed in Start.
                Vector3 targetPos = Vector3.MoveTowards(targetAI.GetRootGameObject().transform.position, TargetGo.transform.position, GatherMonserSpeed * Time.deltaTime);
                targetAI.GetRootGameObject().transform.position = targetPos -
                                                                  new Vector3(0, targetPos.y, 0) +
                                                                  new Vector3(0, OldY, 0);
            }

        }
    }
}
