/*
 * Moves one ship across a lane from minX to maxX over an eight-minute window ending at endTime,
 * placing it by server time and then advancing its own clock each physics step. When the clock
 * reaches endTime or realEndTime, it removes itself from UserRobMgr and returns to
 * RobShipManager's pool. Clicking a ship that is not the player's own sends request 2108 with its
 * id.
 */
using UnityEngine;
using System.Collections.Generic;

public class RobShipControl : MonoBehaviour {
	long beginTime;
	long endTime;
	long realEndTime;
	int totalRes;
	float minX = -100;
	float maxX = 1024;
	float offsetY = 160;
	RobShipManager manager;

	public int id;
	public int way;
	public UISprite icon;
	public UILabel level;
	public UISprite head;
	public UIProgressBar progress;
	public long passTime;

	int offsetMinute = 8;
	void Start () {
		Camera cam = MonoSingleton<MainPageMgr>.IsExist() ? MonoSingleton<MainPageMgr>.instance.guiCamera : GameObject.Find("Camera").GetComponent<Camera>();
		float height = 768.0f; 
		float width = Screen.width / (float)Screen.height * height;
		// The range widens by half the extra width at a height of 768: on 1920x1080 the width is
		// about 1365, so minX becomes about -271 and maxX about 1195.
		minX -= (width - 1024) / 2;
		maxX += (width - 1024) / 2;
	}

	public void Init(ShipControlData data , RobShipManager manager)
	{
		realEndTime = data.realEndTime;
		id = data.id;
		endTime = data.endTime;
		way = data.way;
		icon.spriteName = data.icon;
		icon.MakePixelPerfect();
		head.spriteName = data.head;
		level.text = data.level;
		progress.value = data.curRes / (float)data.totalRes;
		// beginTime lies 480000 ms before endTime; a ship 240000 ms in gets t = 0.5 below and sits
		// halfway across.
		beginTime = endTime - offsetMinute*60000;
		passTime = MonoSingleton<ServerTimeMgr>.instance.ServerTime- beginTime;
		totalRes = data.totalRes;
		this.manager = manager;

		// Lanes stack downward 160 units apart, so way 1 sits at y = -160.
		transform.localPosition = Vector3.Lerp(new Vector3(minX ,-offsetY*way,0),new Vector3(maxX ,-offsetY*way,0), passTime / (float)(endTime - beginTime));
	}

	void FixedUpdate () {
		if(beginTime + passTime >= realEndTime || beginTime + passTime >= endTime)
		{
			Relese();
			return;
		}
		transform.localPosition = Vector3.Lerp(new Vector3(minX ,-offsetY*way,0),new Vector3(maxX ,-offsetY*way,0), passTime / (float)(endTime - beginTime));
		// passTime grows in milliseconds, 20 per step when fixedDeltaTime is 0.02 s.
		passTime += (long)(Time.fixedDeltaTime *1000);
	}

	public void Relese()
	{
		DataSingleton<UserRobMgr>.instance.RemoveShip(id);
		manager.ReleseRob(this);
	}

	void OnClick()
	{
		if(DataSingleton<UserRobMgr>.instance.IsMyShip(id))
		{
			MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("这是自己的飞船！"));
		}
		else
		{
			Dictionary<string, object> request = new Dictionary<string, object>();
			request.Add("shipId", id);
			MonoSingleton<HttpRequestControl>.instance.SendRequest("2108", request, true);
		}
	}

	public void SetRes(int curRes)
	{
		progress.value = curRes / (float)totalRes;
	}

	public bool CanAddRobShip(int minute)
	{
		// True once the ship has run at least the given minutes; 1 needs a passTime of 60000.
		return passTime >= minute * 60000;
	}
}
