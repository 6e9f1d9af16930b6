using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 用于战斗视角下寻路
/// </summary>
public class SetFightDistanceData : EventBase
{
    public List<SignDataModel> SignDataList;

    public GameObject BeginPoint;
    public GameObject EndPoint;
    public bool StartOn = true;
    public float WaitorTime;

    public SetFightDistanceData (){
    }

	// Use this for initialization
	void Start () {

	}

	// Update is called once per frame
	void Update () {

	}

    /// <summary>
    /// 开始事件
    /// </summary>
    public override void BeginEvent()
    {
        Messenger<SetFightDistanceData>.Broadcast("StartFightDestance", this);
    }
}
