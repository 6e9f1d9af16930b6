/*
 * Drives scene changes behind a loading overlay. LoadLevelAsync clears resources, passes through
 * the "Empty" scene and then loads the target. When the target is the terrain scene, it chains
 * LoadLevelAdditiveAsync, which preloads a camera and hero models and then adds the gameplay scene
 * on top. curLoadLevel rejects a repeat request for a level whose load is still running.
 * BeginLoading and EndLoading toggle the overlay and the flags that decide whether Update or the
 * coroutines write the progress bar. Each scene's asset bundle is loaded before the Unity load
 * call and released once it completes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LoadLevelManager : MonoSingleton<LoadLevelManager>
{
    public GameObject loadingObj;

    /// <summary>
    /// Current Unity load operation; it is non-null only while a load is running, which is what
    /// Update checks before touching the bar.
    /// </summary>
    private AsyncOperation async = null;

    public UIProgressBar progressBar;

    public UILabel versionLabel;

    public UILabel hintLabel;

    public UILabel tipLabel;

    public Transform loadPrefab;

    public GameObject tipsObject;

    /// <summary>
    /// True from BeginLoading until EndLoading; while it is already true, BeginLoading skips
    /// choosing a new tip and background.
    /// </summary>
    private bool isLoading = false;

    /// <summary>
    /// Name of the level whose coroutine is running; it is reset to empty when that coroutine
    /// finishes or hands off.
    /// </summary>
    string curLoadLevel;

    UIAnchor tipAnchor;

    /// <summary>
    /// Set by BeginLoading and cleared by EndLoading; Update drives the bar only while it is set.
    /// </summary>
    bool isUpdateBar;

    /// <summary>
    /// When false, the coroutines own the bar and Update leaves it alone. It is cleared for main
    /// menu and terrain loads and restored by EndLoading.
    /// </summary>
    bool isAutoUpdateProgressBar = true;

    /// <summary>
    /// Cached count of loadTip keys; zero means not yet counted or none found, so ShowTip counts
    /// again.
    /// </summary>
    int tipCount;

    /// <summary>
    /// Background instance from the last ShowBg, destroyed before the next one is created.
    /// </summary>
    GameObject LoadObj;

    public string nextLevel = string.Empty;

    public bool IsLoading
    {
        get
        {
            return isLoading;
        }
    }

    void Start()
    {

        // Reads the release version from AssetBundleLoadMgr's server settings, so those must exist
        // before this Start runs.
        versionLabel.text = MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.releaseVersion;
        hintLabel.text = string.Empty;
        // Expects a child named Anchor under tipsObject; ShowTip refreshes it after changing the
        // tip text.
        tipAnchor = tipsObject.transform.Find("Anchor").GetComponent<UIAnchor>();
    }

    /// <summary>
    /// 异步加载关卡
    /// </summary>
    public void LoadLevelAsync(string levelName)
    {
        if (string.IsNullOrEmpty(levelName))
        {
            Debuger.Log("LevelName 不能为空 : " + levelName);
            return;
        }
        StartCoroutine(LoadAsync_Ienm(levelName));
    }

    IEnumerator LoadAsync_Ienm(string levelName)
    {
        // A request for the level already being loaded returns here without touching the overlay.
        if (curLoadLevel == levelName)
        {
            Debuger.LogError("重复载入关卡 LoadAsync_Ienm,levelname:" + levelName);
            yield break;
        }
        curLoadLevel = levelName;
        BeginLoading();
        // Resources are cleared and the Empty scene is loaded synchronously first, so the previous
        // scene is gone before the target starts loading.
        yield return StartCoroutine(ResourceManager.instance.Clear());
        Application.LoadLevel("Empty");
        // For the main menu and the terrain scene, this coroutine writes the bar itself, so
        // Update's automatic driving is switched off.
        if (levelName == "MainGUI")
        {
            isAutoUpdateProgressBar = false;
            hintLabel.text = string.Empty;
        }
        else if (levelName == GameControl.instance.terrainName)
        {
            isAutoUpdateProgressBar = false;
        }
        Debuger.Log("levelname : " + levelName);
        MonoSingleton<AssetBundleLoadMgr>.instance.LoadScene(levelName);
        async = Application.LoadLevelAsync(levelName);
        while (!async.isDone)
        {
            // Maps load progress to a slice of the bar: terrain fills 0 to 0.5 and the main menu 0
            // to 0.3; for example, progress 0.6 shows 0.3 for terrain and 0.18 for the main menu.
            if (levelName == GameControl.instance.terrainName)
            {
                progressBar.value = 0.5f * async.progress;
            }
            else if (levelName == "MainGUI")
            {
                progressBar.value = 0.3f * async.progress;
            }
            yield return new WaitForEndOfFrame();
        }
        async = null;
        MonoSingleton<AssetBundleLoadMgr>.instance.UnLoadScene(levelName);
        yield return StartCoroutine(ResourceManager.instance.Unload());

        // Terrain is only the first stage: curLoadLevel is cleared so the additive load is not
        // rejected, and EndLoading is left to that load, so the overlay stays up in between.
        if (levelName == GameControl.instance.terrainName)
        {
            curLoadLevel = string.Empty;
            LoadLevelAdditiveAsync(GameControl.instance.sceneName);
            yield break;
        }

        if (levelName == "MainGUI")
        {
            // Waits for the main page manager to exist and report it has finished, easing the bar
            // toward 1 each frame; for example, bar 0.3 with loadingProgress 0.5 becomes 0.65.
            while (!MainPageMgr.IsExist())
            {
                yield return null;
            }
            while (!MainPageMgr.instance.isLoadOver)
            {
                progressBar.value = Mathf.Lerp(progressBar.value, 1, MainPageMgr.instance.loadingProgress);
                yield return null;
            }
            isAutoUpdateProgressBar = true;
        }
        progressBar.value = 1;
        Debuger.Log("EndLoading " + Time.realtimeSinceStartup);
        EndLoading();
        // EndLoading listeners run after the overlay is hidden; SignInInit is broadcast only when
        // SignIn30DayMgr.CanGet returns true.
        Messenger.Broadcast("EndLoading");
        if (DataSingleton<SignIn30DayMgr>.instance.CanGet())
        {
            Messenger.Broadcast("SignInInit");
        }
        curLoadLevel = string.Empty;
    }

    /// <summary>
    /// Adds a scene on top of the current one; the terrain branch of LoadAsync_Ienm calls it with
    /// the gameplay scene name.
    /// </summary>
    public void LoadLevelAdditiveAsync(string levelName)
    {
        StartCoroutine(LoadAdditiveAsync_Ienm(levelName));
    }

    IEnumerator LoadAdditiveAsync_Ienm(string levelName)
    {
        if (curLoadLevel == levelName)
        {
            Debuger.LogError("重复载入关卡 LoadAdditiveAsync_Ienm,levelname:" + levelName);
            yield break;
        }

        curLoadLevel = levelName;
        BeginLoading();

        // Only the gameplay scene gets the camera and hero-model preload; any other additive scene
        // goes straight to the scene load.
        if (levelName == GameControl.instance.sceneName)
        {
            AysnResource aysnRes = null;
            // The six listed game types load the PvpCamera prefab; every other type loads the
            // standard camera.
            if (GameControl.instance.gameType != GameType.PVP &&
                GameControl.instance.gameType != GameType.GuildProtoss &&
                GameControl.instance.gameType != GameType.Friend_Pvp &&
                GameControl.instance.gameType != GameType.Lord_Pvp &&
                GameControl.instance.gameType != GameType.New_Pvp &&
                GameControl.instance.gameType != GameType.WorldBossUserRob)
            {
                aysnRes = ResourceManager.instance.LoadAysnc("UI/Camera", typeof(GameObject));
            }
            else
            {
                aysnRes = ResourceManager.instance.LoadAysnc("UI/PvpCamera", typeof(GameObject));
            }

            // Camera loading fills the bar from 0.5 to 0.8; for example, progress 0.5 shows 0.65.
            while (!aysnRes.isDone)
            {
                progressBar.value = 0.5f + aysnRes.progress * 0.3f;
                yield return null;
            }

            // Each model load is followed by a one-frame yield, so the preloads are spread one per
            // frame.
            if (GameControl.instance.gameType == GameType.New_Pvp)
            {
                // The player's heroes are resolved to a skin model by hero id, while enemies are
                // resolved directly by skin id.
                for (int i = 0; i < GameControl.instance.godPvpPlayers.Count; i++)
                {
                    string hid = GameControl.instance.godPvpPlayers[i];
                    string hcid = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.cid.ToString());
                    ResourceManager.instance.Load("Roles/Players/" + DataSingleton<HeroSkinMgr>.instance.GetHeroSkinModel(hid, true, false), typeof(GameObject));
                    yield return null;
                }

                for (int i = 0; i < GameControl.instance.godPvpEnemysSkinIds.Count; i++)
                {
                    ResourceManager.instance.Load("Roles/Players/" + DataSingleton<HeroSkinMgr>.instance.GetHeroSkinModelBySkinId(GameControl.instance.godPvpEnemysSkinIds[i]), typeof(GameObject));
                    yield return null;
                }
            }

            if (GameControl.instance.gameType == GameType.Teach_Guild)
            {
                for (int i = 0; i < GameControl.instance.guildCZList.Count; i++)
                {
                    string Heroid = GameControl.instance.guildCZList[i].HeroId;
                    string hcid = DataSingleton<TeachSceneMgr>.instance._GetValueByPropertyName(Heroid, TeachSceneKey.hcid.ToString());
                    string model = DataSingleton<HeroSkinMgr>.instance.GetHeroSkinModel(hcid, false, false);
                    ResourceManager.instance.Load("Roles/Players/" + model, typeof(GameObject));
                    yield return null;
                }
            }

            // Entries with no cid or no resolved model are skipped, and only actual loads cost a
            // frame.
            if (GameControl.instance.gameType == GameType.LightFight)
            {
                foreach (KeyValuePair<string, Dictionary<string, string>> kvp in DataSingleton<PvpUserRolesMgr>.instance.IdDataDic)
                {
                    string hcid = kvp.Value[UserRolesKey.cid.ToString()];
                    if (!string.IsNullOrEmpty(hcid))
                    {
                        string model = DataSingleton<HeroSkinMgr>.instance.GetHeroSkinModel(hcid, false, false);
                        if (!string.IsNullOrEmpty(model))
                        {
                            ResourceManager.instance.Load("Roles/Players/" + model, typeof(GameObject));
                            yield return null;
                        }
                    }
                }
            }
            // Checks relic positions 1 through 6, skipping empty slots and preloading the skin
            // model of each occupied slot's hero.
            if(GameControl.instance.gameType == GameType.Midas_Pve||GameControl.instance.gameType==GameType.Midas_Pvp)
			{
                for (int i = 1; i <= 6; i++)
                {
					if(!string.IsNullOrEmpty(DataSingleton<UserRolesMgr>.instance.GetValueByRelicPos(i,UserRolesKey.id.ToString())))
					{
						string Hcid=DataSingleton<UserRolesMgr>.instance.GetValueByRelicPos(i,UserRolesKey.id.ToString());
						string heroId=DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(Hcid,UserRolesKey.cid);
						string model = DataSingleton<HeroSkinMgr>.instance.GetHeroSkinModel(heroId, false, false);
                        ResourceManager.instance.Load("Roles/Players/" + model, typeof(GameObject));
                      yield return null;
					}
				}
			}
            #region 赠送英雄 资源预加载
            if (Tools.IsAssistPve())
            {
                // Walks the position range from MAINB to WINGB inclusive, preloading the model for
                // each occupied position.
                for (int i = (int)PositionEnum.MAINB; i <= (int)PositionEnum.WINGB; i++)
                {
                    string tempHeroId = DataSingleton<UserRolesMgr>.instance.GetValueByPos(i, UserRolesKey.id + string.Empty, PosType.pos);
                    if (!string.IsNullOrEmpty(tempHeroId))
                    {
                        string heroId = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(tempHeroId, UserRolesKey.cid);
                        string model = DataSingleton<HeroSkinMgr>.instance.GetHeroSkinModel(heroId, false, false);
                        ResourceManager.instance.Load("Roles/Players/" + model, typeof(GameObject));
                        yield return null;
                    }
                }
            }
            #endregion
        }
        // The bundle and the scene are looked up by the lower-cased name, while the comparisons
        // above use the name as given.
        MonoSingleton<AssetBundleLoadMgr>.instance.LoadScene(levelName.ToLower());
        Debuger.Log("levelName=" + levelName);
        async = Application.LoadLevelAdditiveAsync(levelName.ToLower());
        // The final stage fills 0.8 to 1.0 for the gameplay scene; for example, progress 0.5 shows
        // 0.9. Other additive scenes leave the bar to Update.
        while (!async.isDone)
        {
            if (levelName == GameControl.instance.sceneName)
            {
                progressBar.value = 0.8f + async.progress * 0.2f;
            }
            yield return null;
        }
        progressBar.value = 1;
        async = null;
        MonoSingleton<AssetBundleLoadMgr>.instance.UnLoadScene(levelName.ToLower());
        yield return StartCoroutine(ResourceManager.instance.Unload());

        if (levelName == GameControl.instance.sceneName)
        {
            progressBar.value = 1.0f;
        }
        // This EndLoading also closes the overlay opened by the terrain stage of LoadAsync_Ienm.
        EndLoading();
        curLoadLevel = string.Empty;
    }

    /// <summary>
    /// Default bar driver for loads without their own mapping: it shows the overlay and raises
    /// progress below 0.25 to 0.25; for example, 0.1 shows 0.25 and 0.6 shows 0.6.
    /// </summary>
    void Update()
    {
        if (!isAutoUpdateProgressBar)
        {
            return;
        }

        if (!isUpdateBar)
        {
            return;
        }
        if (async != null)
        {
            loadingObj.SetActive(true);
            if (async.progress < 0.25f)
            {
                progressBar.value = 0.25f;
            } 
            else
            {
                progressBar.value = async.progress;
            }
        }
    }

    void BeginLoading()
    {
        // Audio is stopped and the overlay shown on every call, but the tip and background are
        // picked only when no overlay is already up, so the chained terrain-then-scene load keeps
        // one background.
        MonoSingleton<TeachLobbyControl>.instance.StopAudio();
        loadingObj.SetActive(true);
        if (!isLoading)
        {
            ShowTip();
            ShowBg();
        }
        isLoading = true;
        // The bar is reset to 0 only when Update drives it, so the additive stage continues from
        // where the terrain stage stopped.
        if (isAutoUpdateProgressBar)
        {
            progressBar.value = 0;
        }
        isUpdateBar = true;
        hintLabel.text = string.Empty;
    }

    void EndLoading()
    {
        isLoading = false;
        loadingObj.SetActive(false);
        isUpdateBar = false;
        isAutoUpdateProgressBar = true;
    }

    void ShowTip()
    {
        // Tip keys are counted once and cached; N is then drawn from 1 to the count inclusive, so
        // a count of 5 yields loadTip1 to loadTip5.
        if (tipCount == 0)
        {
            tipCount = GetTipCount();
        }

        if (tipCount == 0)
        {
            return;
        }
        int tipId = UnityEngine.Random.Range(1, tipCount + 1);
        string tipKey = "loadTip" + tipId;
        tipLabel.text = DataSingleton<LocalizationMgr>.instance.GetValue(tipKey);
        tipAnchor.Update();
    }

    int GetTipCount()
    {
        int count = 0;
        // Counts every localization key containing loadTip, so ShowTip relies on those keys being
        // numbered from 1 without gaps.
        Dictionary<string, Dictionary<string, string>>.KeyCollection keyCollection = DataSingleton<LocalizationMgr>.instance.IdDataDic.Keys;
        foreach (string key in keyCollection)
        {
            if (key.Contains("loadTip"))
            {
                count++;
            }
        }
        return count;
    }

    void ShowBg()
    {
        if (LoadObj != null)
        {
            Destroy(LoadObj);
        }
        // Picks one of load0 to load10, since the integer Range excludes its upper bound; the
        // story and battle prefabs below may replace it.
        int bgId = UnityEngine.Random.Range(0, 11);
        string prefab = "LoadPrefab/load" + bgId;
        //新手引导判断
        bool isTeach = false;
        // For this mission id, the second teach background is used until the mission's info
        // reports a win.
        if (GameControl.instance.missionId == "10100")
        {
            UserMissionInfo missionInfo = DataSingleton<UserMgr>.instance.GetMissionInfo(GameControl.instance.missionId);
            isTeach = !missionInfo.hasWin;
        }
        if (Tools.IsTeach())
        {
            prefab = "UIStorys/loadteach1";
            tipsObject.SetActive(false);
        }
        else if (isTeach)
        {
            prefab = "UIStorys/loadteach2";
            tipsObject.SetActive(false);
        }
        else
        {
            tipsObject.SetActive(true);

        }
        // In LightFight the flag alternates on each overlay. When it was false, the battle-load
        // prefab is shown and the flag is set. Otherwise only the flag is cleared and the earlier
        // prefab choice stands.
        if (GameControl.instance.gameType == GameType.LightFight)
        {
            if (!GameControl.instance.isFightLightBattle)
            {
                prefab = "LoadPrefab/PageBattleLoad";
                tipsObject.SetActive(false);
                GameControl.instance.isFightLightBattle = true;
            }
            else
            {
                GameControl.instance.isFightLightBattle = false;
            }
        }
        // The prefab is instantiated and its bundle unloaded right away. The copy is then parented
        // under loadPrefab and reset to zero position, unit scale and no rotation.
        GameObject root = ResourceManager.instance.Load(prefab, typeof(GameObject)) as GameObject;
        GameObject go = Instantiate(root) as GameObject;
        MonoSingleton<AssetBundleLoadMgr>.instance.Unload(prefab);
        go.transform.parent = loadPrefab;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        go.transform.localRotation = Quaternion.identity;
        LoadObj = go;
    }
}
