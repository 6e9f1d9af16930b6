/*
 * Keeps the active ships in ships and the inactive ones in a reuse pool. Every 20 seconds of real
 * time, Update picks lane 0 or 1 at random and, if that lane has room, sends request 2111.
 * AddRobShip(data) then shows the ship, reusing a pooled object or instantiating the prefab. Ships
 * go back to the pool through ReleseRob when they finish or are replaced by the same id.
 */
using UnityEngine;
using System.Collections.Generic;

public class RobShipManager : MonoBehaviour {
	float lastSendTime;

	public List<RobShipControl> ships = new List<RobShipControl>();
	List<RobShipControl> unUseShips = new List<RobShipControl>();
	// Use this for initialization
	void Start () {
		lastSendTime = Time.realtimeSinceStartup;
	}

	public void AddRobShip(ShipControlData data)
	{
		// Releasing any ship with the same id first keeps each id in ships at most once.
		ReleseRob(data.id);
		GameObject newShip = null;
		if(unUseShips.Count == 0)
		{
			GameObject obj = MonoSingleton<ResourceManager>.instance.Load("UI/RobShipItem", typeof(GameObject), false, false) as GameObject; 
			newShip = Instantiate(obj) as GameObject;
			MonoSingleton<AssetBundleLoadMgr>.instance.Unload("UI/RobShipItem");
			newShip.name = "RobShipItem";
			newShip.transform.parent = transform;
			newShip.transform.localScale = Vector3.one;
			newShip.transform.localPosition = new Vector3(0,0,0);
		}
		else
		{
			newShip = unUseShips[0].gameObject;
			unUseShips.RemoveAt(0);
		}

		newShip.SetActive(true);
		RobShipControl newShipC = newShip.GetComponent<RobShipControl>();
		newShipC.Init(data,this);
		ships.Add(newShipC);
	}

	/// <summary>
	/// Deactivates the ship, drops it from ships and adds it to the pool only once, so repeated
	/// calls leave a single pool entry.
	/// </summary>
	public void ReleseRob(RobShipControl rsc)
	{
		rsc.gameObject.SetActive(false);
		if(ships.Contains(rsc))
		{
			ships.Remove(rsc);
		}

		if(!unUseShips.Contains(rsc))
		{
			unUseShips.Add(rsc);	
		}
	}

	public void ReleseRob(int id)
	{
		if(ships.Count == 0)
			return;
		// Walks backward because ReleseRob removes entries from ships during the loop.
		for(int i = ships.Count -1;i>=0 ;-- i)
		{
			if(ships[i].id == id)
			{
				ReleseRob(ships[i]);
			}
		}
	}

	// Update is called once per frame
	void Update () {
		if(Time.realtimeSinceStartup - lastSendTime > 20)
		{
			lastSendTime = Time.realtimeSinceStartup;
			AddRobShip();
		}
	}

	public void AddRobShip(){
		// Integer Random.Range excludes its upper bound, so way is 0 or 1.
		int way = UnityEngine.Random.Range(0,2);
		if(!CanAddRobShip(way))
			return;
		Dictionary<string, object> request = new Dictionary<string,object>();
        request.Add("line", way);
		MonoSingleton<HttpRequestControl>.instance.SendRequest("2111", request, true);
	}

	bool CanAddRobShip(int way)
	{
		int num = 0;
		for(int i = 0; i < ships.Count; i++)
		{
			if(ships[i].way == way)
			{
				num ++;
			}
		}

		// An empty lane always accepts a ship; otherwise num is above 0, so GetLeftShip finds a
		// ship on that lane.
		if(num == 0)
			return true;
		// The lane's newest ship, the one with the smallest passTime, must have run for one minute
		// before another is requested.
		return GetLeftShip(way).CanAddRobShip(1);
	}

	RobShipControl GetLeftShip(int way)
	{
		long max = long.MaxValue;
		int index = -1;
		for(int i = 0; i < ships.Count;i ++)
		{
			if(ships[i].way == way && ships[i].passTime <max)
			{
				index = i;
				max = ships[i].passTime;
			}
		}

		return ships[index];
	}
}
