/*
 * Spawns copies of BrushGO at random points around this object on a timer, for a limited time.
 * Update first waits WaitTime, spawns one copy at once, and then spawns one every CreateRate
 * seconds until CreatorHoldOnTime has passed. Each copy gets a ControllerHoldTime carrying
 * DestroyEffect and ObjectHoldOnTime so it expires on its own, and copies tagged Monster make
 * LevelManager refresh its roles. GetPosition picks the spot and retries points that are off the
 * NavMesh. Game over clears StartOn, and BeginEvent sets it again.
 */
using UnityEngine;

public class CreateSceneObject : EventBase
{
    public float AreaRadiusL;//怪物产生范围
    public GameObject BrushGO;//刷新怪物
    public GameObject DestroyEffect;
    public float CreateRate;//产生的速度
    public float WaitTime = 0;//第一次攻方的延迟 
    private float TempTime;
    public float CreatorHoldOnTime;//刷怪物器的时间
    public float ObjectHoldOnTime;//被刷出时间
    private float TempTimeHoldOn;
    private LevelManager lm;
    private float TempWTime;
    private int CarryOnNumber = 0;
    /// <summary>
    /// Starts true, so spawning runs without BeginEvent ever being called.
    /// </summary>
    private bool StartOn = true;
    private void Start()
    {
        lm = LevelManager.instance;
    }


    private void Update()
    {

        if (lm.IsGameOvers)
        {
            StartOn = false;
        }

        // This lifetime clock runs every frame, even while StartOn is false, so time spent stopped
        // still uses up CreatorHoldOnTime. Example: WaitTime 2, CreateRate 5 and CreatorHoldOnTime
        // 20 spawn at about 2, 7, 12 and 17 seconds, and spawning stops after 20.
        TempTimeHoldOn += Time.deltaTime;
        if (TempTimeHoldOn <= CreatorHoldOnTime && StartOn)
        {
            TempWTime += Time.deltaTime;
            if (TempWTime <= WaitTime)
            {
                return;
            }
            // CarryOnNumber acts only as a first-spawn flag. The first spawn happens right after
            // the wait, and later ones each need CreateRate more seconds.
            if (CarryOnNumber == 0)
            {
                CarryOnNumber++;
                TempTime = 0;
                Vector3 temp = GetPosition(gameObject.transform.position);
                GameObject BrushGameObjects = Instantiate(BrushGO, temp, BrushGO.transform.rotation) as GameObject;
                ControllerHoldTime CH = null;
                // A ControllerHoldTime already on the prefab is reused, so the copy never gets two
                // timers. An ObjectHoldOnTime of 0 leaves the copy alive indefinitely.
                if (BrushGameObjects.GetComponent<ControllerHoldTime>() == null)
                {
                    CH = BrushGameObjects.AddComponent<ControllerHoldTime>();
                }
                else
                {
                    CH = BrushGameObjects.GetComponent<ControllerHoldTime>();
                }
                CH.DestroyEffect = DestroyEffect;
                CH.ObjectHoldOnTime = ObjectHoldOnTime;
                if (BrushGameObjects.tag == "Monster")
                {
                    LevelManager.instance.RefreshRoles();
                }
            }
            else
            {
                TempTime += Time.deltaTime;
                if (TempTime >= CreateRate)
                {
                    TempTime = 0;
                    Vector3 temp = GetPosition(gameObject.transform.position);
                    GameObject BrushGameObjects = Instantiate(BrushGO, temp, BrushGO.transform.rotation) as GameObject;
                    ControllerHoldTime CH = null;
                    if (BrushGameObjects.GetComponent<ControllerHoldTime>() == null)
                    {
                        CH = BrushGameObjects.AddComponent<ControllerHoldTime>();
                    }
                    else
                    {
                        CH = BrushGameObjects.GetComponent<ControllerHoldTime>();
                    }
                    CH.DestroyEffect = DestroyEffect;
                    CH.ObjectHoldOnTime = ObjectHoldOnTime;
                    if (BrushGameObjects.tag == "Monster")
                    {
                        LevelManager.instance.RefreshRoles();
                    }
                }
            }
        }
    }

    /// <summary>
    /// 开始刷怪
    /// </summary>
    public override void BeginEvent()
    {
        StartOn = true;
    }
    /// <summary>
    /// 获得生成怪物的坐标
    /// </summary>
    /// <param name="currentPosition"></param>
    /// <returns></returns>
    private Vector3 GetPosition(Vector3 currentPosition, int tries = 10)
    {
        //随机范围AreaRadiusL以内的坐标
        Vector3 PositionV3 = Vector3.zero;
        // Random.Range with int arguments excludes the upper bound, so the distance is a whole
        // number from 0 to the integer part of AreaRadiusL. For example, AreaRadiusL 3.5 gives
        // (int)4.5 = 4, so distances run from 0 to 3.
        float PositionDistance = Random.Range(0, (int)(AreaRadiusL + 1)) * 1.0f;
        // The angle is a whole number of degrees from 0 to 359. Each quadrant branch below folds
        // it into 0–90 and sets the signs by hand, which gives the same point as cos and sin of
        // the full angle: 120 becomes 60 with x negated, since cos 120 = -cos 60. Only one branch
        // runs, and y stays at the spawner's height.
        int Rq = UnityEngine.Random.Range(0, 360);
        //0---90
        if (Rq >= 0 && Rq < 90)
        {
            PositionV3 = new Vector3(currentPosition.x + PositionDistance * (float)System.Math.Cos(Rq * System.Math.PI / 180),
          currentPosition.y, currentPosition.z + PositionDistance * (float)System.Math.Sin(Rq * System.Math.PI / 180));
        }
        //90---------180
        if (Rq >= 90 && Rq < 180)
        {
            Rq = 180 - Rq;
            PositionV3 = new Vector3(currentPosition.x - PositionDistance * (float)System.Math.Cos(Rq * System.Math.PI / 180),
                currentPosition.y, currentPosition.z + PositionDistance * (float)System.Math.Sin(Rq * System.Math.PI / 180));

        }
        //--180---------270
        if (Rq >= 180 && Rq < 270)
        {
            Rq = Rq - 180;
            PositionV3 = new Vector3(currentPosition.x - PositionDistance * (float)System.Math.Cos(Rq * System.Math.PI / 180),
                currentPosition.y, currentPosition.z - PositionDistance * (float)System.Math.Sin(Rq * System.Math.PI / 180));
        }
        //270----360
        if (Rq >= 270 && Rq < 360)
        {
            Rq = 360 - Rq;
            PositionV3 = new Vector3(currentPosition.x + PositionDistance * (float)System.Math.Cos(Rq * System.Math.PI / 180),
          currentPosition.y, currentPosition.z - PositionDistance * (float)System.Math.Sin(Rq * System.Math.PI / 180));
        }

        NavMeshHit NavMeshHit1;
        // A point with no NavMesh within 1 unit in area mask 1 leads to a retry, at most 10 times;
        // if the area has no NavMesh at all the last point is kept.
        if (!NavMesh.SamplePosition(PositionV3, out NavMeshHit1, 1.0f, 1) && tries > 0)
        {
            PositionV3 = GetPosition(currentPosition, tries - 1);
        }
        return PositionV3;
    }
}
