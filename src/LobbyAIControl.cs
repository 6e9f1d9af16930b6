/*
 * LobbyAIData is a serializable record of one lobby player, and LobbyAIControl makes that player
 * wander the lobby. InitHero stores the data and builds the model only when on screen and the
 * world control allows it. Each Update returns the model and info object to the world control's
 * pools when off screen and rebuilds them when back in view. Meanwhile the AI alternates between
 * running to a random nav-mesh point near a waypoint and idling under five seconds, with running
 * limited through the shared RunPlayers list on MainPageMgr.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Random = UnityEngine.Random;
using System;

[Serializable]
public class LobbyAIData
{
    public string uid;

    public int lv;

    public string nickname;

    public string titleId;

    public int vip;

    public string guildName;

    public string model;
}

public class LobbyAIControl : LobbyHeroControlBase
{
    public Transform targetParent;

    public LobbyAIData lobbyAiData;

    /// <summary>
    /// Waypoints are the children of targetParent in child order; at least one is needed, since
    /// GetRandomTarget indexes this list.
    /// </summary>
    private List<Transform> targets = new List<Transform>();

    private int currentTargetIndex = 0;

    /// <summary>
    /// Upper bound in seconds for the random idle time drawn after each arrival.
    /// </summary>
    private float standTime = 5.0f;

    private float randomStandTime = 0.0f;

    private float startIdleTime = 0.0f;

    private LobbyWorldControl worldControl;

    private Camera worldCamera;

    public GameObject infoObj;
    /// <summary>
    /// AI 加载
    /// </summary>

    // Use this for initialization
    void Awake()
    {
        startIdleTime = Time.time;

        for (int i = 0; i < targetParent.childCount; i++)
        {
            targets.Add(targetParent.GetChild(i));
        }

        // Requires a LobbyWorldControl above this object and a Camera under it.
        worldControl = transform.GetComponentInParent<LobbyWorldControl>();
        worldCamera = worldControl.transform.GetComponentInChildren<Camera>();
        InitComp();
    }

    //判断是否在摄像机视野中，
    //AI增多时循环使用AI 池
    public void InitHero(LobbyAIData lobbyAiData)
    {
        this.lobbyAiData = lobbyAiData;

        if (IsInView() && worldControl.CanAddModel())
        {
            GenerateHero(lobbyAiData.model);
            worldControl.InitInfo(lobbyAiData, this);
        }
        else
        {
            cc.enabled = false;
        }
    }

    IEnumerator Start()
    {
        targetPosition = GetRandomTarget();
        // Picks the first target at once; the random wait, a whole number of seconds from 0 to 9,
        // comes after it.
        yield return new WaitForSeconds(Random.Range(0, 10));
    }

    void Update()
    {
        // Without data or a model name the AI neither pools nor moves.
        if (lobbyAiData == null || string.IsNullOrEmpty(lobbyAiData.model))
        {
            return;
        }

        if (modelObj)
        {
            // Going off screen hands the model and info object to the world control's pools and
            // drops both references, so the next in-view frame builds them afresh.
            if (!IsInView())
            {
                worldControl.AddPoorModel(modelObj, lobbyAiData.model);
                cc.enabled = false;
                modelObj = null;
                if (infoObj == null)
                {
                    Debuger.LogError("info 错误！");
                }
                worldControl.AddPoorInfo(infoObj);
                infoObj = null;
            }
        }
        else
        {
            if (IsInView() && worldControl.CanAddModel())
            {
                GenerateHero(lobbyAiData.model);
                worldControl.InitInfo(lobbyAiData, this);
            }
        }

        // Movement runs whether or not the model is shown.
        if (isRunning)
        {
            if (IsReach(targetPosition, 0.04f))
            {
                startIdleTime = Time.time;
                StopRun();

                if (MonoSingleton<MainPageMgr>.instance.RunPlayers.Contains(gameObject))
                {
                    MonoSingleton<MainPageMgr>.instance.RunPlayers.Remove(gameObject);
                }

                // The float overload of Random.Range gives an idle time from 0 to 5 seconds.
                randomStandTime = UnityEngine.Random.Range(0, standTime);
            }
            else
            {
                RunTo(targetPosition);
            }
        }
        else
        {
            if (Time.time - startIdleTime > randomStandTime)
            {
                // The test is <=, so with runPlayerNumber 3 an AI may still start running when
                // three are already listed.
                if (MonoSingleton<MainPageMgr>.instance.RunPlayers.Count <= MonoSingleton<MainPageMgr>.instance.runPlayerNumber)
                {
                    targetPosition = GetRandomTarget();
                    RunTo(targetPosition);
                    if (!MonoSingleton<MainPageMgr>.instance.RunPlayers.Contains(gameObject))
                    {
                        MonoSingleton<MainPageMgr>.instance.RunPlayers.Add(gameObject);
                    }
                }
                else
                {
                    StopRun();
                    if (MonoSingleton<MainPageMgr>.instance.RunPlayers.Contains(gameObject))
                    {
                        MonoSingleton<MainPageMgr>.instance.RunPlayers.Remove(gameObject);
                    }
                }
            }
            else
            {
                StopRun();
                if (MonoSingleton<MainPageMgr>.instance.RunPlayers.Contains(gameObject))
                {
                    MonoSingleton<MainPageMgr>.instance.RunPlayers.Remove(gameObject);
                }
            }
        }
    }

    Vector3 GetRandomTarget()
    {
        currentTargetIndex = UnityEngine.Random.Range(0, targets.Count);
        var targetPosition = GetRandomOffsest(targets[currentTargetIndex].position);

        return targetPosition;
    }

    Vector3 GetRandomOffsest(Vector3 targetPosition)
    {
        Vector3 position = targetPosition;

        var d = 3.0f;
        // Shifts the point up to 3 units on x and z, then snaps it to the nearest nav-mesh point
        // within 10000 units in area mask 1; if none is found, the unshifted waypoint position is
        // returned.
        position.x += UnityEngine.Random.Range(-d, d);
        position.z += UnityEngine.Random.Range(-d, d);

        NavMeshHit hit;
        if (!NavMesh.SamplePosition(position, out hit, 10000.0f, 1))
        {
            return targetPosition;
        }
        position = hit.position;
        return position;
    }

    bool IsInView()
    {
        return Tools.IsTargetInCamera(gameObject, worldCamera);
    }
}
