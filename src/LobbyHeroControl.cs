/*
 * Drives the player's hero in the lobby scene: a click on the world layer either picks a point on
 * the navmesh or picks another object tagged "Player", and the hero walks there on a NavMeshAgent
 * while a ground marker or a ring around the chosen player is shown. Each frame Update polls input
 * first, then checks arrival, then hands the hero position to the orbit helper. Arriving at a
 * player sends an info request, guarded by hasOpenHeroPage until the "OnOpenPageLookInfo" message
 * clears it. Walking into a LobbyPageTrigger opens the page it names. The hero model comes from
 * the user's head setting and is swapped through the world control's model pool, and InitComp must
 * run before anything that reads myTransform, worldLayer or targetPosition.
 */
using UnityEngine;
using System.Collections.Generic;
public class LobbyHeroControl : LobbyHeroControlBase
{
    /// <summary>
    /// Model name currently shown; while it is empty no model has been generated yet, so
    /// RefreshHero has nothing to return to the pool.
    /// </summary>
    private string lastModel = string.Empty;
    public Camera currentCamera;
    public OrbitGameObject orbitGameObject;
    /// <summary>
    /// Ground marker instance placed at targetPosition while walking to a clicked point.
    /// </summary>
    GameObject moveTarget;
    /// <summary>
    /// Every LobbyPageTrigger under the sibling "pageTrigger" object, collected once in Awake and
    /// searched by LobbyAutoGoto.
    /// </summary>
    LobbyPageTrigger[] pageTriggers;
    /// <summary>
    /// Player being walked to; while set, arrival is measured against its current position instead
    /// of targetPosition.
    /// </summary>
    private Transform targetTransform;
    
    private LobbyWorldControl worldControl;
    
    private GameObject targetPlayerRing;
    /// <summary>
    /// Makes one arrival send the profile or panda request only once; only OnOpenPageLookInfo
    /// resets it.
    /// </summary>
    private bool hasOpenHeroPage=false;
    /// <summary>
    /// Trigger the hero is standing in, so an auto-goto to that same page can open it without a
    /// fresh OnTriggerEnter.
    /// </summary>
    private LobbyPageTrigger currentPageTrigger;


    private void Awake()
    {
        // Runs first because worldLayer and myTransform are used by the setup below.
        InitComp();

        GameObject ringPrefab = (ResourceManager.instance.Load("Prefabs/MoveTarget02", typeof(GameObject), false, false)) as GameObject;  
        moveTarget = Instantiate(ringPrefab) as GameObject;      
        AssetBundleLoadMgr.instance.Unload("Prefabs/MoveTarget02");
        NGUITools.SetLayer(moveTarget, worldLayer); 
        
        // Both markers start hidden; CheckReach switches them on while the hero runs.
        ShowMoveTarget(false);

	

        GameObject playerRingPrefab = (ResourceManager.instance.Load("Prefabs/e_player_ring02", typeof(GameObject), false, false)) as GameObject;
        targetPlayerRing = Instantiate(playerRingPrefab) as GameObject;
		AssetBundleLoadMgr.instance.Unload("Prefabs/e_player_ring02");
        NGUITools.SetLayer(targetPlayerRing, worldLayer);
        ShowTargetPlayerRing(false);

        worldControl = transform.GetComponentInParent<LobbyWorldControl>();
		 // Triggers added to that object after Awake are not seen by LobbyAutoGoto.
		 pageTriggers=myTransform.parent.Find("pageTrigger").GetComponentsInChildren<LobbyPageTrigger>();
		
		// Both listeners are removed in OnDestroy, keeping the registration tied to this object's
		// lifetime.
		Messenger<string>.AddListener("LobbyAutoGoto",LobbyAutoGoto);
        Messenger.AddListener("OnOpenPageLookInfo", OnOpenPageLookInfo);
    }

    void OnDestroy()
    {
        Messenger<string>.RemoveListener("LobbyAutoGoto", LobbyAutoGoto);
        Messenger.RemoveListener("OnOpenPageLookInfo", OnOpenPageLookInfo);
    }

    void Start()
    {
        // Position is placed before the model is built, so GenerateHero copies the final position
        // and rotation.
        InitHeroPosition();
        RefreshHero();   
    }

    public void RefreshHero()
    {
        // The head value is read as '&'-separated parts with the skin id second: exactly three
        // parts pick the skin's awake model, any other count picks its normal model, and no '&'
        // leaves the model name empty. Example: "x&s1&y" gives the awakeModel of skin "s1".
        string playerHeadIconString = DataSingleton<UserMgr>.instance.GetValue(UserKey.head.ToString());
        string headValue=string.Empty;
        if (playerHeadIconString.Contains("&"))
        {
            if (playerHeadIconString.Split('&').Length == 3)
            {
                headValue = DataSingleton<HeroSkinMgr>.instance._GetValueByPropertyName(playerHeadIconString.Split('&')[1], HeroSkinKey.awakeModel);
            }
            else
            {
                headValue = DataSingleton<HeroSkinMgr>.instance._GetValueByPropertyName(playerHeadIconString.Split('&')[1], HeroSkinKey.model);
            }
        }
        string model = headValue;
        // An unchanged model needs no rebuild; on the first call an empty model name also returns
        // here, because lastModel starts empty.
        if (model == lastModel)
        {
            return;
        }

        if (!string.IsNullOrEmpty(lastModel))
        {
            // The old model object goes back to the world control's pool under its name, where
            // GenerateHero can later reuse it.
            this.worldControl.AddPoorModel(modelObj, lastModel);
        }
        GenerateHero(model);
        lastModel = model;
    }

    void InitHeroPosition()
    {
        // If the game type matches none of the branches, the hero keeps its current spot.
        Vector3 posVec = myTransform.position;
        // The type of the mode last played picks which page marker the hero stands at when the
        // lobby loads.
        if (MonoSingleton<GameControl>.instance.gameType == GameType.Level)
        {
            posVec = worldControl.pageMissionPos.transform.position;
        }
        else if (MonoSingleton<GameControl>.instance.gameType == GameType.PVP || MonoSingleton<GameControl>.instance.gameType == GameType.New_Pvp
            || MonoSingleton<GameControl>.instance.gameType == GameType.Lord_Pve || MonoSingleton<GameControl>.instance.gameType == GameType.Lord_Pvp) {
            posVec = worldControl.pagePvpPos.transform.position;
        }
        else if (MonoSingleton<GameControl>.instance.gameType == GameType.Midas_Pve || MonoSingleton<GameControl>.instance.gameType == GameType.Lord_Pve
            || MonoSingleton<GameControl>.instance.gameType == GameType.Midas_Pvp || MonoSingleton<GameControl>.instance.gameType == GameType.Monster_Hunting ||
            MonoSingleton<GameControl>.instance.gameType == GameType.Activity || MonoSingleton<GameControl>.instance.gameType == GameType.Activity1
            || MonoSingleton<GameControl>.instance.gameType == GameType.RobShip) {
               
            posVec = worldControl.pageActivityPos.transform.position;
        }

        //采样
        NavMeshHit tempHit;
        // Snaps to the nearest navmesh point within 1000 units (area mask 1) so the agent starts
        // on the mesh; if none is found the raw position is kept.
        if(NavMesh.SamplePosition(posVec, out tempHit, 1000, 1))
        {
            posVec = tempHit.position;
        }
        myTransform.position = posVec;
    }

    void Update()
    {
        // Input goes first so a new target set this frame is already used by the arrival check.
        this.CheckClick();
        this.CheckReach();

        orbitGameObject.CurrentPosition = myTransform.position;
    }

    void CheckClick()
    {
        bool isClickDown = Input.GetMouseButtonDown(0);
        bool isClicking = Input.GetMouseButton(0);
        // Clicks only count while the lobby is the top page, so taps on other pages never move the
        // hero.
        if (MonoSingleton<MainPageMgr>.instance.GetCurLayerPage() != MonoSingleton<MainPageMgr>.instance.pageLobby)
        {
            return;
        }
        // Holding the button re-targets every frame, so dragging steers the hero.
        if (isClickDown || isClicking)
        {
            
            if (this.OnClickFloor())
            {                
                // A manual click hides the navigation hint that LobbyAutoGoto shows.
                ShowNavigation(false);
                RunTo(targetPosition);
            }
        }
    }

    void CheckReach()
    {
        if (!isRunning)
        {
            return;
        }

        if (targetTransform)
        {
            // A player target can move, so the destination is refreshed from it every frame while
            // running.
            targetPosition = targetTransform.position;
            ShowTargetPlayerRing(true);
        }

        if (IsReachPositionOrHero())
        {
            // arrived
            ShowMoveTarget(false);
            ShowNavigation(false);
            ShowTargetPlayerRing(false);
            StopRun();

            // Only a player target opens something on arrival; a ground point just stops the hero.
            if (targetTransform)
            {
                OpenHeroPage(targetTransform);
            }
            // Clearing the target leaves the hero idle at its own position until the next click.
            targetPosition = myTransform.position;
            targetTransform = null;
        }
        else
        {
            // run
            if (targetTransform)
            {
                ShowTargetPlayerRing(true);
                ShowMoveTarget(false);
            }
            else
            {
                ShowTargetPlayerRing(false);
                ShowMoveTarget(true);
            }
            // Called every frame so the agent's destination tracks targetPosition; PlayRun does
            // not restart a run clip that is already playing.
            RunTo(targetPosition);
        }
    }

    bool IsReachPositionOrHero()
    {
        if (targetTransform)
        {
            // 2.25 is a squared distance, so the hero stops within 1.5 units of a player: an
            // offset of (1, 1) on x and z gives 2 < 2.25 and counts as reached.
            return IsReach(targetTransform.position, 2.25f);
        }
        else
        {
            return IsReach(targetPosition);
        }
    }

    void OpenHeroPage(Transform targetHero)
    {
        // Already sent for this arrival; waits for OnOpenPageLookInfo.
        if(hasOpenHeroPage){
             return;
        }
        LobbyAIControl lobbyAI = targetHero.GetComponent<LobbyAIControl>();
        // Only a target with LobbyAI data and a non-empty uid gets the info request.
        if (lobbyAI != null && lobbyAI.lobbyAiData != null && !string.IsNullOrEmpty(lobbyAI.lobbyAiData.uid))
        {
           
            Dictionary<string, object> temp = new Dictionary<string, object>();
            temp.Add("targetUid", lobbyAI.lobbyAiData.uid);
            temp.Add("title", DataSingleton<LocalizationMgr>.instance.GetValue("玩家信息"));
            //2-玩家个人信息弹框
            temp.Add("pos", 2);
            MonoSingleton<HttpRequestControl>.instance.SendRequest("7108", temp, true);
            hasOpenHeroPage = true;
        }

        //吉祥物领取体力
        if (targetHero.gameObject.name == "panda" && IsReachPositionOrHero())
        {
            // An object named "panda" sends a separate request with isGet "0" and a channel id
            // read from ConstantMgr; the arrival test is repeated here before sending.
            Dictionary<string, object> temp = new Dictionary<string, object>();
            temp.Add("isGet", "0");
            temp.Add("channelId", DataSingleton<ConstantMgr>.instance.GetValue("MeiZuChannelId").ToString());
            MonoSingleton<HttpRequestControl>.instance.SendRequest("8933", temp, true);

            hasOpenHeroPage = true;
        }
    }

    void OnOpenPageLookInfo()
    {
        // Lets the next arrival at a player send its request again.
        hasOpenHeroPage = false;
    }

    bool OnClickFloor()
    {
        Ray ray = currentCamera.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        // Only colliders on the world layer can be clicked.
        if (Physics.Raycast(ray, out hit, Mathf.Infinity, 1 << worldLayer))
        {
            if (MonoSingleton<MainPageMgr>.IsExist())
            {
                //添加 如果点击到界面部分则不跑动
                Ray ui_ray = MonoSingleton<MainPageMgr>.instance.guiCamera.ScreenPointToRay(Input.mousePosition);
                RaycastHit ui_hit;
                // A hit by the GUI camera's ray on layer 10, 14 or 17 means the tap landed on the
                // interface, so the hero stays put.
                int uiLayer=10;
                int NGUILayer=14;
                int layerMask= 1<<uiLayer | 1 << NGUILayer | 1 << 17;
                if (Physics.Raycast(ui_ray, out ui_hit, Mathf.Infinity, layerMask))
                {
                    return false;
                }
            }
            // Any valid world click drops an earlier player target, so a ground click stops
            // following.
            targetTransform = null;
            GameObject collGameObject = hit.collider.gameObject;
            // Another "Player"-tagged object becomes the target; if it is already within reach the
            // page opens at once and false is returned, so no run starts.
            if (collGameObject.CompareTag("Player") && collGameObject != base.gameObject)
            {
                targetTransform = collGameObject.transform;

                if (IsReachPositionOrHero())
                {
                    OpenHeroPage(targetTransform);
                    return false;
                }
                return true;
            }

            //采样
            NavMeshHit tempHit;
            // The ground hit is snapped onto the navmesh within 10000 units (area mask 1); a click
            // with no navmesh point nearby is ignored.
            if(!NavMesh.SamplePosition(hit.point, out tempHit, 10000, 1))
            {
                return false;
            }
            targetPosition = tempHit.position;

            return true;
        }
        return false;
    }

    void OnTriggerEnter(Collider other)
    {
        LobbyPageTrigger eventTrigger = other.GetComponent<LobbyPageTrigger>();
        // Stored even when null, so entering a collider without a trigger clears the remembered
        // one.
        currentPageTrigger = eventTrigger;
        if (eventTrigger != null)
        {
            OpenPageByTriggerPageName(eventTrigger.pageName);
        }
    }

    void OnTriggerExit(Collider other)
    {
        // Any exit clears the stored trigger, including leaving a collider that has no trigger.
        currentPageTrigger = null;
    }

    void OpenPageByTriggerPageName(string pageName)
    {
        // Pages only open while the lobby is the top page.
        if (!(MonoSingleton<MainPageMgr>.instance.GetCurLayerPage() is PageLobby))
        {
            return;
        }

        if (pageName == "PageMission")
        {
            MonoSingleton<MainPageMgr>.instance.BringPageMission(true);
        }
        else if(pageName == "PageAllPvp")
        {
            // PvP opens only during a teaching step or when the "PagePvp" level check passes.
            if (!MonoSingleton<TeachManager>.instance.isTeachStep && !MonoSingleton<MainPageMgr>.instance.IsPageInLevel("PagePvp"))
            {
                return;
            }
            MonoSingleton<MainPageMgr>.instance.BringPageAllPvp(true);
        }
        else if(pageName == "PageAllActivity")
        {
            // Activities open only when the "PageStarTrek" level check passes.
            if (!MonoSingleton<MainPageMgr>.instance.IsPageInLevel("PageStarTrek"))
            {
                return;
            }
            MonoSingleton<MainPageMgr>.instance.BringPageAllActivity(true);
        }
        else
        {
            // Any other page name is handed to ModuleGuide.
            MonoSingleton<ModuleGuide>.instance.GotoPage(pageName);
        }

        //关闭英雄头标的显示
        Messenger.Broadcast("OnNavigateOpenPage");
    }

    void ShowMoveTarget(bool isShow)
    {
        if (isShow)
        {
            // Placed at the current targetPosition, so calling this every frame keeps the marker
            // on the destination.
            moveTarget.transform.position = targetPosition;
        }
        moveTarget.SetActive(isShow);
    }

    void ShowTargetPlayerRing(bool isShow)
    {
        // The ring is moved only when a player target exists; hiding it needs no target.
        if (isShow && targetTransform)
        {
            targetPlayerRing.transform.position = targetTransform.position;
        }
        targetPlayerRing.SetActive(isShow);
    }

    void ShowNavigation(bool isShow)
    {
        // Uses Unity's null check so nothing happens while the lobby page is missing.
        if (MonoSingleton<MainPageMgr>.instance.Context.pageLobby)
        {
            MonoSingleton<MainPageMgr>.instance.Context.pageLobby.ShowNavigation(isShow);
        }
    }

	 public void LobbyAutoGoto(string pageName)
	 {

	 		// The first trigger whose pageName matches wins; with no match nothing happens.
	 		for(int i=0;i<pageTriggers.Length;i++)
	 		{
				if(pageTriggers[i].pageName==pageName)
				{
					targetPosition = pageTriggers[i].transform.position;
					RunTo(targetPosition);
        			// Shows the navigation hint; a manual click or arrival hides it.
        			ShowNavigation(true);

                    //用于自动导航时英雄头标不显示 BUG——20718
                    if (currentPageTrigger != null && currentPageTrigger.pageName == pageTriggers[i].pageName)
                    {
                        // Already inside the requested trigger, no enter event will fire, so the
                        // page is opened directly.
                        OpenPageByTriggerPageName(currentPageTrigger.pageName);
                    }
					return;
				}
	 		}
 	}
}

/// <summary>
/// Shared plumbing for lobby heroes: InitComp caches components and layers, GenerateHero builds or
/// reuses the model, and RunTo/StopRun switch a NavMeshAgent together with looping run and idle
/// clips.
/// </summary>
public class LobbyHeroControlBase : MonoBehaviour
{
    protected LobbyWorldControl lobbyWorldControl;
    /// <summary>
    /// World-space destination; derived classes update it before calling RunTo.
    /// </summary>
    protected Vector3 targetPosition;
    protected NavMeshAgent _navAgent;
    public Animation _anim;
    protected int worldLayer;
    public Transform model;
    public GameObject guiPivot;
    /// <summary>
    /// True from RunTo until StopRun; CheckReach only tests arrival while it is set.
    /// </summary>
    protected bool isRunning;
    /// <summary>
    /// Current model instance; PlayRun and PlayIdle do nothing until one exists.
    /// </summary>
    protected GameObject modelObj;
    protected Transform myTransform;
    public CharacterController cc;

    protected void InitComp()
    {
        myTransform = transform;
        lobbyWorldControl = NGUITools.FindInParents<LobbyWorldControl>(this.gameObject);
        worldLayer = LayerMask.NameToLayer("World");
        targetPosition = transform.position;
        _navAgent = GetComponent<NavMeshAgent>();
        // Anchor 3 units above the hero; it replaces any guiPivot assigned in the inspector.
        guiPivot = new GameObject("guiPivot");
        guiPivot.transform.parent = transform;
        cc = GetComponent<CharacterController>();
        guiPivot.transform.localPosition = new Vector3(0, 3, 0);
    }
  
    protected void GenerateHero(string modelName)
    {
        // A pooled instance is reused when the world control returns one; otherwise a new hero is
        // created from the model name.
        GameObject temp = lobbyWorldControl.PoorModel(modelName);
        GameObject go = temp ? temp : HeroCreator.CreateShowHeroByModelName(modelName);
        go.transform.position = transform.position;
        go.transform.rotation = transform.rotation;
        // The world pose is copied before parenting under model, so the model sits exactly on the
        // hero.
        go.transform.parent = model;
        cc.enabled = true;
        go.SetActive(true);
        // Animation is taken from the new model; IsPlaying reports false while it is null.
        _anim = go.transform.GetComponentInChildren<Animation>();
        NGUITools.SetLayer(go, worldLayer);
        modelObj = go;
    }

    protected void RunTo(Vector3 targetPosition)
    {
        _navAgent.SetDestination(targetPosition);
        // The agent moves the transform only while running; StopRun turns this off so an idle hero
        // is not moved.
        _navAgent.updatePosition = _navAgent.updateRotation = true;
        PlayRun();
        _navAgent.speed = 6;
        isRunning = true;
    }

    protected void StopRun()
    {
        // Destination set to the hero's own position so the agent has nowhere left to go.
        _navAgent.SetDestination(transform.position);
        _navAgent.updatePosition = _navAgent.updateRotation = false;
        PlayIdle();
        isRunning = false;
    }
    protected void PlayRun()
    {
        if (!(modelObj))
        {
            return;
        }
        if (_anim["run"] == null)
        {
            return;
        }
        // RunTo is called every frame, so the clip is started only when it is not already playing.
        if (!IsPlaying("run"))
        {
            _anim["run"].wrapMode = WrapMode.Loop;
            _anim.Play("run");
        }
    }

    protected void PlayIdle()
    {
        if (!(modelObj))
        {
            return;
        }
        if (_anim["pose_1"] == null)
        {
            return;
        }
        if (!IsPlaying("pose_1"))
        {
            _anim["pose_1"].wrapMode = WrapMode.Loop;
            // Fades into the idle pose over 0.2 seconds instead of cutting from the run.
            _anim.CrossFade("pose_1", 0.2f);
        }
    }

    protected bool IsReach(Vector3 targetPosition, float disSqr = 0.04f)
    {
        // Compares only x and z, so height is ignored: with the hero at (0, 5, 0) and the target
        // at (0.1, 0, 0.1) the squared distance is 0.02 < 0.04, which counts as reached; the
        // default means within 0.2 units.
        return Vector2.SqrMagnitude(new Vector2(targetPosition.x, targetPosition.z) - new Vector2(transform.position.x, transform.position.z)) < disSqr;
    }

    protected bool IsPlaying(string animation = null)
    {
        if (null == _anim)
        {
            return false;
        }
        // A null name asks whether any clip is playing.
        if (animation == null)
        {
            return _anim.isPlaying;
        }
        else
        {
            return _anim.IsPlaying(animation);
        }
    }


}
