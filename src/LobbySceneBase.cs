/*
 * Runs the lobby by loading every lobby sub-scene additively and showing one root object at a
 * time. SwitchScene hides all roots, activates the one for the requested LobbyScene and pushes the
 * scene being left onto listScenes_. SwitchToPrevScene pops that stack to go back. The static
 * instance set in Awake backs the static queries.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LobbySceneBase : MonoBehaviour
{
	public static LobbySceneBase instance;

	public UITexture bgTexture;

	public GameObject lobbyMain;

	public GameObject dungeonMain;

	public GameObject gameModeMain;

	public GameObject gamesMain;

	public GameObject readyMain;

	public GameObject shopMain;

	public GameObject enchantMain;

	public GameObject manageMain;

	public GameObject friendMain;

	public GameObject userInfoMain;

	public GameObject historyMain;

	private LobbyScene curScene_;

	private LobbyScene prevScene_;

	private List<LobbyScene> listScenes_ = new List<LobbyScene>();

	private float timeStamp_;

	private void Awake()
	{
		instance = this;
		// All ten sub-scenes are loaded additively at startup rather than on demand.
		Application.LoadLevelAdditive("lobby_dungeon");
		Application.LoadLevelAdditive("lobby_gamemode");
		Application.LoadLevelAdditive("lobby_games");
		Application.LoadLevelAdditive("lobby_ready");
		Application.LoadLevelAdditive("lobby_shop");
		Application.LoadLevelAdditive("lobby_enchant");
		Application.LoadLevelAdditive("lobby_manage");
		Application.LoadLevelAdditive("lobby_friend");
		Application.LoadLevelAdditive("lobby_userinfo");
		Application.LoadLevelAdditive("lobby_history");
	}

	private void Start()
	{
		AudioManager.PlayBGM("lobby_bgm", true);
		SwitchScene(LobbyScene.Main);
		StartCoroutine("CheckMissionAlarm");
	}

	private void Update()
	{
		CommonUtil.CheckQuit();
		// Shifts the background texture's u offset by 0.0002 each frame, so the scroll speed
		// depends on frame rate.
		Rect uvRect = bgTexture.uvRect;
		uvRect.x -= 0.0002f;
		bgTexture.uvRect = uvRect;
	}

	private IEnumerator CheckMissionAlarm()
	{
		yield return 0;
	}

	/// <summary>
	/// Goes back one entry. It is ignored when the stack is empty or when called within 0.3 s of
	/// real time after the last accepted call: with the last call at 5.0, a call at 5.2 is ignored
	/// and one at 5.4 proceeds.
	/// </summary>
	public void SwitchToPrevScene()
	{
		int count = listScenes_.Count;
		if (count == 0)
		{
			return;
		}
		float realtimeSinceStartup = Time.realtimeSinceStartup;
		if (realtimeSinceStartup - timeStamp_ < 0.3f && realtimeSinceStartup > timeStamp_)
		{
			return;
		}
		timeStamp_ = realtimeSinceStartup;
		LobbyScene scene = listScenes_[count - 1];
		listScenes_.RemoveAt(count - 1);
		// isBack keeps the scene being left off the stack and sends OnBack to it before it is
		// hidden.
		SwitchScene(scene, true);
	}

	/// <summary>
	/// Switching to the current scene does nothing. On a forward switch the scene being left is
	/// pushed unless it is the enum's zero value, and prevScene_ records it in either case.
	/// </summary>
	public void SwitchScene(LobbyScene scene, bool isBack = false)
	{
		if (curScene_ == scene)
		{
			return;
		}
		if (curScene_ != 0 && !isBack)
		{
			listScenes_.Add(curScene_);
		}
		prevScene_ = curScene_;
		curScene_ = scene;
		InactiveAllScenes(isBack);
		switch (scene)
		{
		case LobbyScene.Main:
			lobbyMain.gameObject.SetActive(true);
			break;
		case LobbyScene.Dungeon:
			dungeonMain.gameObject.SetActive(true);
			break;
		case LobbyScene.Games:
			gamesMain.gameObject.SetActive(true);
			break;
		case LobbyScene.Ready:
			readyMain.gameObject.SetActive(true);
			break;
		case LobbyScene.Shop:
			shopMain.gameObject.SetActive(true);
			break;
		case LobbyScene.Enchant:
			enchantMain.gameObject.SetActive(true);
			break;
		case LobbyScene.Manage:
			manageMain.gameObject.SetActive(true);
			break;
		case LobbyScene.Friend:
			friendMain.gameObject.SetActive(true);
			break;
		case LobbyScene.UserInfo:
			userInfoMain.gameObject.SetActive(true);
			break;
		case LobbyScene.History:
			historyMain.gameObject.SetActive(true);
			break;
		case LobbyScene.GameMode:
			gameModeMain.gameObject.SetActive(true);
			break;
		}
		// A full garbage collection runs on every switch, and any tooltip is hidden.
		GC.Collect();
		TooltipUI.Hide();
	}

	/// <summary>
	/// Adds a back target without switching, so the next SwitchToPrevScene returns to it.
	/// </summary>
	public void PushToSceneStack(LobbyScene scene)
	{
		listScenes_.Add(scene);
	}

	private void InactiveAllScenes(bool isBack)
	{
		InactiveScene(lobbyMain, isBack);
		InactiveScene(gameModeMain, isBack);
		InactiveScene(dungeonMain, isBack);
		InactiveScene(gamesMain, isBack);
		InactiveScene(shopMain, isBack);
		InactiveScene(readyMain, isBack);
		InactiveScene(enchantMain, isBack);
		InactiveScene(manageMain, isBack);
		InactiveScene(friendMain, isBack);
		InactiveScene(userInfoMain, isBack);
		InactiveScene(historyMain, isBack);
	}

	/// <summary>
	/// Null or already inactive roots are skipped, and OnBack needs no receiver.
	/// </summary>
	private void InactiveScene(GameObject scene, bool isBack)
	{
		if (null == scene)
		{
			return;
		}
		if (scene.activeSelf)
		{
			if (isBack)
			{
				scene.SendMessage("OnBack", SendMessageOptions.DontRequireReceiver);
			}
			scene.SetActive(false);
		}
	}

	/// <summary>
	/// The static queries read instance, so they throw a NullReferenceException before Awake has
	/// set it.
	/// </summary>
	public static bool IsCurrentScene(LobbyScene scene)
	{
		return instance.curScene_ == scene;
	}

	public static bool IsPrevScene(LobbyScene scene)
	{
		return instance.prevScene_ == scene;
	}

	public static LobbyScene GetCurrentScene()
	{
		return instance.curScene_;
	}
}
