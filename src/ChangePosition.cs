/*
 * Keeps track of which of three player characters leads the party, and keeps the orbit camera's
 * focus point on that leader. Each frame, Update places a ring effect under the position-one
 * player and syncs CurrentState from that player's name. FirstRoleClick then either moves the
 * camera focus from OldTarget to CurrentTarget over 0.35 seconds while ControllerChangeTarget is
 * set, or snaps it to CurrentTarget. A switch comes through OnClickChangePosition, reached by
 * message, by button index or by OnPlayerDead. It swaps PositionCode values between the chosen
 * player and the current position-one AI, then refreshes roles and avoidance priorities.
 * AwakeUpEffect messages add an overlay camera and mask plane, hide HUD panels and slow time while
 * the effect plays, then undo all of it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ChangePosition : MonoSingleton<ChangePosition>
{
    /// <summary>
    /// Index from 1 to 3 of the chosen leader. Past level 1 it is loaded from save data.
    /// ChangeOnePositionRing and OnClickChangePosition write it, and the switch in
    /// OnClickChangePosition reads it.
    /// </summary>
    public int CurrentState = 1;
    /// <summary>
    /// While true, FirstRoleClick runs the ChangePositions transition instead of snapping, and
    /// Update skips its own focus assignment. ChangePositions clears it once 0.35 seconds have
    /// passed.
    /// </summary>
    public bool ControllerChangeTarget;
    /// <summary>
    /// Start point for the transition when OldTarget is null. It is used only when it differs from
    /// Vector3.zero.
    /// </summary>
    public Vector3 OldPositon = Vector3.zero;
    public GameObject CurrentTarget;
    public GameObject OldTarget;
    /// <summary>
    /// Seconds elapsed in the current camera transition. ChangePositions adds to it each frame and
    /// resets it to 0 when the transition ends.
    /// </summary>
    private float TempTime = 0f;

    private OrbitGameObject OGO;
    public GameObject RingEffect;
    private GameObject CameraObj;
    private InitPlayer initPlayer;
    private Vector3 OldScale;
    private GameObject HUDRoot;
    private GameObject CameraGo;
    private GameObject MaskPlane;
    public Camera UiCamera;
    private Camera MainCamera;
    private float MainCamerafieldOfView;
    private Camera MaskCamera;
    private bool ChangeCamerafieldOfView;
    private bool CamerFarOrNear;
    private float CtempTime;
    public GameObject Player1;
    public GameObject Player2;
    public GameObject Player3;
    private GameObject UI_fight;

    private int lastPlayer1HP = -1;
    private int lastPlayer2HP = -1;
    private int lastPlayer3HP = -1;

    /// <summary>
    /// AI components of the three players, cached by GetPlayers. Update calls GetPlayers again on
    /// every frame while any of them is null.
    /// </summary>
    private AI LiAi;
    private AI DarkAi;
    private AI BufferFlyAi;

    /// <summary>
    /// SmoothDamp velocity shared by both field-of-view branches in Update. It has to persist
    /// between frames for the easing to stay continuous.
    /// </summary>
    private float cameraMoveVec;
    private GameObject showGo;

    void Start()
    {
        // HUDRoot's child panels are faded out and back in by CreateAwakeMask and
        // DestroyAwakeMask.
        HUDRoot = GameObject.Find("UI Root (2D)/Camera/UI_fight/HUDRoot");

        OGO = GameObject.FindObjectOfType<OrbitGameObject>();
        CameraObj = GameObject.Find("UI Root (2D)/Camera");

        initPlayer = GameObject.FindObjectOfType<InitPlayer>();
        // Level 1 keeps the default state of 1. Other levels need a scene object named SaveData
        // that carries a SaveLevelData component.
        if (initPlayer.LevelNumber != 1)
        {
            GameObject SaveSo = GameObject.Find("SaveData");
            SaveLevelData LevelData = SaveSo.GetComponent<SaveLevelData>();
            CurrentState = LevelData.CurrentPlayerState;
        }

        MainCamera = MonoSingleton<CameraManager>.instance.mainCamera;
        // The prefab is instantiated before its bundle is unloaded, so the ring instance stays in
        // the scene after the unload.
        GameObject obj = MonoSingleton<ResourceManager>.instance.Load("Prefabs/e_player_ring01", typeof(GameObject), false, false) as GameObject;
        RingEffect = GameObject.Instantiate(obj) as GameObject;
        MonoSingleton<AssetBundleLoadMgr>.instance.Unload("Prefabs/e_player_ring01");
        // The fixed name lets DestroyRing find this instance with GameObject.Find.
        RingEffect.name = "e_player_ring01";

        InitGUI();
    }

    void Awake()
    {
        // Listeners are registered in Awake so they exist before any Start runs. OnRelease removes
        // the same message and delegate pairs.
        Messenger<string>.AddListener("OnClickChangePosition", OnClickChangePosition);
        Messenger<AI, bool>.AddListener("AwakeUpEffect", AwakeUpEffect);
    }

    protected override void OnRelease()
    {
        base.OnRelease();

        Messenger<string>.RemoveListener("OnClickChangePosition", OnClickChangePosition);
        Messenger<AI, bool>.RemoveListener("AwakeUpEffect", AwakeUpEffect);
    }

    private void CreateAwakeMask(AI CuAI)
    {
        GameObject obj = MonoSingleton<ResourceManager>.instance.Load("Prefabs/AwakeEffectCamera", typeof(GameObject), false, false) as GameObject;
        // The overlay camera is created at the current camera's pose, then parented to it with
        // zero local offsets so it follows every camera move.
        CameraGo = GameObject.Instantiate(obj, MonoSingleton<CameraManager>.instance.CurrentCamera.gameObject.transform.position, MonoSingleton<CameraManager>.instance.CurrentCamera.gameObject.transform.rotation) as GameObject;
        MonoSingleton<AssetBundleLoadMgr>.instance.Unload("Prefabs/AwakeEffectCamera");
        CameraGo.name = "AwakeEffectCamera";
        CameraGo.transform.parent = MonoSingleton<CameraManager>.instance.CurrentCamera.gameObject.transform;
        CameraGo.transform.localPosition = Vector3.zero;
        CameraGo.transform.localRotation = Quaternion.identity;
        MaskCamera = CameraGo.GetComponent<Camera>();
        CamerFarOrNear = true;
        ChangeCamerafieldOfView = true;
        GameObject Temp = MonoSingleton<ResourceManager>.instance.Load("UI/AwakeMaskPlane", typeof(GameObject), false, false) as GameObject;
        MaskPlane = GameObject.Instantiate(Temp) as GameObject;
        MonoSingleton<AssetBundleLoadMgr>.instance.Unload("UI/AwakeMaskPlane");
        MaskPlane.transform.parent = MonoSingleton<CameraManager>.instance.CurrentCamera.gameObject.transform;
        MaskPlane.transform.localScale = Vector3.one;
        MaskPlane.name = "AwakeMaskPlane";
        // The mask plane is parented to the current camera one unit in front of it along local z,
        // so it stays in view as the camera moves.
        MaskPlane.transform.localPosition = new Vector3(0, 0, 1.0f);
        MaskPlane.transform.localRotation = Quaternion.identity;

        if (MainCamera != null)
        {
            MainCamerafieldOfView = MainCamera.fieldOfView;
        }
        if (HUDRoot != null)
        {
            // Every HUD panel goes to alpha 0 while the effect plays. DestroyAwakeMask sets the
            // same panels back to 1.
            int childCount = HUDRoot.transform.childCount;
            for (int i = 0; i < childCount; i++)
            {
                UIPanel panel = HUDRoot.transform.GetChild(i).GetComponent<UIPanel>();
                if (panel != null)
                {
                    panel.alpha = 0f;
                }
            }
        }
        if (CuAI != null)
        {
            // The awakening AI's whole hierarchy moves to layer 12, and DestroyAwakeMask returns
            // it to layer 0.
            NGUITools.SetLayer(CuAI.GetRootGameObject(), 12);
        }
    }

    private void DestroyAwakeMask(AI CuAI)
    {
        if (CameraGo != null)
        {
            GameObject.Destroy(CameraGo);
        }
        if (MaskPlane != null)
        {
            GameObject.Destroy(MaskPlane);
        }
        // The model-change effect held by LevelManager is also returned to layer 0, and the
        // reference is cleared so this happens only once.
        if (MonoSingleton<LevelManager>.instance.AmodelChangeModelEfect != null)
        {
            NGUITools.SetLayer(MonoSingleton<LevelManager>.instance.AmodelChangeModelEfect, 0);
            MonoSingleton<LevelManager>.instance.AmodelChangeModelEfect = null;
        }

        CamerFarOrNear = false;
        ChangeCamerafieldOfView = true;

        if (HUDRoot != null)
        {
            int childCount = HUDRoot.transform.childCount;
            for (int i = 0; i < childCount; i++)
            {
                UIPanel panel = HUDRoot.transform.GetChild(i).GetComponent<UIPanel>();
                if (panel != null)
                {
                    panel.alpha = 1f;
                }
            }
        }
        if (CuAI != null)
        {
            NGUITools.SetLayer(CuAI.GetRootGameObject(), 0);
        }
    }

    private void AwakeUpEffect(AI CurrentAI, bool IsPlayResult)
    {
        // At the start, a non-leader's awakening first points the camera at that AI, then adds the
        // mask and sets time scale to 0.7 with this component as owner. At the end, the order runs
        // in reverse and the camera returns to the position-one AI.
        if (IsPlayResult)
        {
            if (CurrentAI != MonoSingleton<LevelManager>.instance.PosOnePlayerAI)
            {
                OnClikChangeCamera(CurrentAI);
            }

            CreateAwakeMask(CurrentAI);
            MonoSingleton<TimeManager>.instance.SetTimeScale(this, 0.7f);
        }
        else
        {
            MonoSingleton<TimeManager>.instance.SetTimeScale(this, 1f);
            DestroyAwakeMask(CurrentAI);
            if (CurrentAI != MonoSingleton<LevelManager>.instance.PosOnePlayerAI)
            {
                OnClikChangeCamera(MonoSingleton<LevelManager>.instance.PosOnePlayerAI);
            }
        }
    }

    public void SetFirstRoleObjects()
    {
        AI[] PlayerAIs = MonoSingleton<LevelManager>.instance.PlayerAIs;
        GameObject obj = null;
        // Every living AI is checked, so the last one in array order with PositionCode 1 wins. If
        // none matches, CurrentTarget becomes null.
        for (int i = 0; i < PlayerAIs.Length; i++)
        {
            if (PlayerAIs[i].status != null &&PlayerAIs[i].status.hp > 0 && PlayerAIs[i].GetRootGameObject().GetComponentInChildren<AnimationController>().PositionCode == 1)
            {
                obj = PlayerAIs[i].GetRootGameObject();
            }
        }
        CurrentTarget = obj;
    }

    public void SetGodPvpRoleObjects()
    {
        AI[] PlayerAIs = MonoSingleton<LevelManager>.instance.PlayerAIs;

        // Each element is tested for codes 1, 2 and 3 before the next element is looked at. So
        // array order decides, not position. For example, if element 0 is alive with code 3 and
        // element 1 is alive with code 1, element 0 is picked. If no AI is alive, CurrentTarget
        // stays as it was.
        for (int i = 0; i < PlayerAIs.Length; i++)
        {
            if (PlayerAIs[i].status != null && PlayerAIs[i].status.hp > 0 && PlayerAIs[i].GetRootGameObject().GetComponentInChildren<AnimationController>().PositionCode ==1)
            {
                CurrentTarget = PlayerAIs[i].GetRootGameObject();
                return;
            }

            if (PlayerAIs[i].status != null && PlayerAIs[i].status.hp > 0 && PlayerAIs[i].GetRootGameObject().GetComponentInChildren<AnimationController>().PositionCode == 2)
            {
                CurrentTarget = PlayerAIs[i].GetRootGameObject();
                return;
            }
            if (PlayerAIs[i].status != null && PlayerAIs[i].status.hp > 0 && PlayerAIs[i].GetRootGameObject().GetComponentInChildren<AnimationController>().PositionCode == 3)
            {
                CurrentTarget = PlayerAIs[i].GetRootGameObject();
                return;
            }
        }
    }

    /// <summary>
    /// 初始化游戏界面
    /// </summary>
    public void InitGUI()
    {
        // Scene lookups by name. GetPlayers later replaces these with the objects in
        // LevelManager.Players.
        UI_fight = GameObject.Find("UI_fight");
        Player1 = GameObject.Find("Player1");
        Player2 = GameObject.Find("Player2");
        Player3 = GameObject.Find("Player3");
    }

    public void GetPlayers()
    {
        if (MonoSingleton<LevelManager>.instance.Players != null)
        {
            // Only the exact names Player1 to Player3 are matched. Any other object in Players is
            // ignored.
            foreach (GameObject obj in MonoSingleton<LevelManager>.instance.Players)
            {
                if (obj.name == "Player1")
                {
                    Player1 = obj;
                    LiAi = Player1.GetComponentInChildren<AI>();
                }
                else if (obj.name == "Player2")
                {
                    Player2 = obj;
                    DarkAi = Player2.GetComponentInChildren<AI>();
                }
                else if (obj.name == "Player3")
                {
                    Player3 = obj;
                    BufferFlyAi = Player3.GetComponentInChildren<AI>();
                }
            }
        }
    }


    private void ChangeOnePositionRing()
    {
        if (GetOnePosition() != null)
        {
            // The ring shows only outside the listed PVP-style modes, and only while the
            // position-one AI is alive. It sits 0.1 units above that player.
            if(MonoSingleton<GameControl>.instance.gameType != GameType.PVP && MonoSingleton<GameControl>.instance.gameType != GameType.GuildProtoss && MonoSingleton<GameControl>.instance.gameType != GameType.Lord_Pvp && MonoSingleton<GameControl>.instance.gameType != GameType.Friend_Pvp && MonoSingleton<GameControl>.instance.gameType != GameType.WorldBossUserRob)
            {
                if (MonoSingleton<LevelManager>.instance.PosOnePlayerAI && MonoSingleton<LevelManager>.instance.PosOnePlayerAI.status.hp > 0)
                {
                    RingEffect.transform.position = GetOnePosition().transform.position + new Vector3(0, 0.1f, 0);
                    RingEffect.SetActive(true);
                }
                else
                {
                    RingEffect.SetActive(false);
                }
            }
            else
            {
                RingEffect.SetActive(false);
            }
            
            // Player3 maps to state 3 only on level 1. On other levels that case leaves
            // CurrentState unchanged, while Player1 and Player2 always map.
            if (initPlayer.LevelNumber == 1 && GetOnePosition().name == "Player3")
            {
                CurrentState = 3;
            }
            if (GetOnePosition().name == "Player1")
            {
                CurrentState = 1;
            }
            if (GetOnePosition().name == "Player2")
            {
                CurrentState = 2;
            }
        }
    }

    void Update()
    {
        // The ring update and camera follow still run after game over. The early return stops only
        // the steps below it.
        ChangeOnePositionRing();

        FirstRoleClick();

        if (IsGameOver())
        {
            return;
        }

        // This list also excludes New_Pvp. Outside the awakening effect, if the camera target is
        // not the position-one player and no transition is running, this overwrites the focus that
        // FirstRoleClick set earlier in the same frame.
        if (!MonoSingleton<LevelManager>.instance.IsPlayAwakeEffect() && MonoSingleton<GameControl>.instance.gameType != GameType.PVP && MonoSingleton<GameControl>.instance.gameType != GameType.GuildProtoss && MonoSingleton<GameControl>.instance.gameType != GameType.Lord_Pvp && MonoSingleton<GameControl>.instance.gameType != GameType.Friend_Pvp && MonoSingleton<GameControl>.instance.gameType != GameType.New_Pvp && MonoSingleton<GameControl>.instance.gameType != GameType.WorldBossUserRob && CurrentTarget != MonoSingleton<LevelManager>.instance.PosOnePlayer && !ControllerChangeTarget)
        {
            OGO.CurrentPosition = MonoSingleton<LevelManager>.instance.PosOnePlayer.transform.position;
        }
        if (MonoSingleton<LevelManager>.instance.IsPlayAwakeEffect())
        {
            // Eases toward 25 degrees with a 0.2-second smooth time. The mask camera copies the
            // result so the overlay lines up with the main view.
            MainCamera.fieldOfView = Mathf.SmoothDamp(MainCamera.fieldOfView, 25f, ref cameraMoveVec, 0.2f);
            if (MaskCamera)
            {
                MaskCamera.fieldOfView = MainCamera.fieldOfView;
            }
        }
        else if (!MonoSingleton<LevelManager>.instance.SetfieldOfView)
        {
            // When LevelManager.SetfieldOfView is false, the view eases back to the area's field
            // of view instead.
            MainCamera.fieldOfView = Mathf.SmoothDamp(MainCamera.fieldOfView, MonoSingleton<LevelManager>.instance.areaFieldView, ref cameraMoveVec, 0.2f);
            if (MaskCamera)
            {
                MaskCamera.fieldOfView = MainCamera.fieldOfView;
            }
        }
        if (Player1 == null || Player2 == null || Player3 == null || LiAi == null || DarkAi == null || BufferFlyAi == null)
        {
            GetPlayers();
        }
    }

    private IEnumerator DestroyRing()
    {
        // After 0.09 seconds, the ring is destroyed, found by name, but only if no position-one
        // player exists by then.
        yield return new WaitForSeconds(0.09f);
        GameObject RingEffect = GameObject.Find("e_player_ring01");
        if (GetOnePosition() == null && RingEffect != null)
        {
            GameObject.Destroy(RingEffect);
        }
    }


    /// <summary>
    /// 更新信息
    /// </summary>
    public void UpdateShowInformation()
    {
        if (showGo == null)
        {
            // The label is looked up once and then reused.
            showGo = GameObject.Find("UI Root (2D)/Camera/UI_Mission/name/Label");
        }
        UILabel showLabel = showGo.GetComponent<UILabel>();
        // A localized format string whose {0} is filled with the level number.
        showLabel.text = DataSingleton<LocalizationMgr>.instance.GetValue("幽暗之森   {0}/3", initPlayer.LevelNumber.ToString());
    }

    ///<summary>
    ///当前靠前的物体位置。
    ///</summary>
    private GameObject GetOnePosition()
    {
        return MonoSingleton<LevelManager>.instance.PosOnePlayer;
    }

    /// <summary>
    /// 检查icon_player0X对应的物体是否死亡或是否存在
    /// </summary>
    private bool IsHitGameObjectDieByPicName(string HitName)
    {
        // Returns true only for the three icon names, and only when the matching player's AI has 0
        // hp or less. Any other name gives false.
        bool isTrue = false;
        if (HitName == "icon_player01" && Player1.GetComponentInChildren<AI>().status.hp <= 0)
        {
            isTrue = true;
        }
        if (HitName == "icon_player02" && Player2.GetComponentInChildren<AI>().status.hp <= 0)
        {
            isTrue = true;
        }
        if (HitName == "icon_player03" && Player3.GetComponentInChildren<AI>().status.hp <= 0)
        {
            isTrue = true;
        }
        return isTrue;
    }

    public void OnPlayerDead(AI deadAI)
    {
        // Acts only when the dead AI held position 1. The dead AI has no hp left, so the first
        // living Player1 to Player3 in PlayerAIs order becomes the new leader.
        if (deadAI._aniCtrl.PositionCode == 1)
        {
            foreach (AI playerAI in MonoSingleton<LevelManager>.instance.PlayerAIs)
            {
                if (playerAI.GetRootGameObject().name == "Player1" || playerAI.GetRootGameObject().name == "Player2" ||
                    playerAI.GetRootGameObject().name == "Player3")
                {
                    if (playerAI.status.hp > 0)
                    {
                        string name = playerAI.GetRootGameObject().name;
                        // For example, "Player2" becomes "player02", the button name that
                        // OnClickChangePosition accepts.
                        string strName = "player0" + name.Substring(name.Length - 1);
                        OnClickChangePosition(strName);
                        return;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Moves only the camera target, starting a transition from the old target. PositionCode values
    /// are not touched, and a null AI is ignored.
    /// </summary>
    public void OnClikChangeCamera(AI CurrentAI)
    {
        if (CurrentAI != null)
        {
            ControllerChangeTarget = true;
            OldTarget = CurrentTarget;
            CurrentTarget = CurrentAI.GetRootGameObject();
        }
    }

    public void ClickChangePosition(int index)
    {
        // For example, index 2 produces "player02".
        OnClickChangePosition("player0"+index);
    }

    public void OnClickChangePosition(string btnName)
    {
        // Ignored while the awakening effect plays, so roles cannot change under the mask.
        if (MonoSingleton<LevelManager>.instance.IsPlayAwakeEffect())
        {
            return;
        }
        if (btnName == "player01" || btnName == "player02" || btnName == "player03")
        {
            if (!IsHitGameObjectDieByPicName(btnName))
            {
                //切换跟踪主角
                ControllerChangeTarget = true;
                // OldTarget is saved before anything changes, so the transition starts from the
                // previous target's live position.
                OldTarget = CurrentTarget;

                string substring = btnName.Substring(btnName.Length - 1);
                // For example, "player03" parses to 3. Only the three accepted names reach this
                // point, so n is always from 1 to 3.
                int n = int.Parse(substring);
                if (n <= 3 && n >= 1)
                {
                    string name = "Player" + n;
                    GameObject go = GameObject.Find(name);
                    if (go != null)
                    {
                        AI ai = go.GetComponentInChildren<AI>();
                        // CurrentState changes only if the chosen player is found and alive.
                        // Otherwise the switch below acts on the previous state.
                        if (!ai.IsDead())
                        {
                            CurrentState = n;
                        }
                    }
                }
                else
                {
                    return;
                }

                // The chosen player and the current leader swap codes. For example, if Player2
                // holds code 3, the old leader gets 3 and Player2 gets 1. If the chosen player
                // already holds 1, nothing changes and CurrentTarget stays as it was.
                switch (CurrentState)
                {
                    case 1:
                        //当前主角是李
                        if (Player1 && Player1.GetComponentInChildren<AnimationController>().PositionCode != 1&& Player1.GetComponentInChildren<AI>().status.hp>0)
                        {
                            MonoSingleton<LevelManager>.instance.PosOnePlayerAI._aniCtrl.PositionCode = Player1.GetComponentInChildren<AnimationController>().PositionCode;
                            Player1.GetComponentInChildren<AnimationController>().PositionCode = 1;
                            CurrentTarget = Player1;
                        }
                        break;
                    case 2:
                        //当前主角是魅影
                        if (Player2 && Player2.GetComponentInChildren<AnimationController>().PositionCode != 1 && Player2.GetComponentInChildren<AI>().status.hp>0)
                        {
                            MonoSingleton<LevelManager>.instance.PosOnePlayerAI._aniCtrl.PositionCode = Player2.GetComponentInChildren<AnimationController>().PositionCode;
                            Player2.GetComponentInChildren<AnimationController>().PositionCode = 1;
                            CurrentTarget = Player2;
                        }
                        break;
                    case 3:
                        //当前主角是浮游
                        if (Player3 && Player3.GetComponentInChildren<AnimationController>().PositionCode != 1 && Player3.GetComponentInChildren<AI>().status.hp>0)
                        {
                            MonoSingleton<LevelManager>.instance.PosOnePlayerAI._aniCtrl.PositionCode = Player3.GetComponentInChildren<AnimationController>().PositionCode;
                            Player3.GetComponentInChildren<AnimationController>().PositionCode = 1;
                            CurrentTarget = Player3;
                        }
                        break;
                }
                // These run after the codes are rewritten. RefreshRoles and the avoidance
                // priorities both depend on the new PositionCode values.
                MonoSingleton<LevelManager>.instance.RefreshRoles();

                Messenger.Broadcast("ResetTargetFollowObject");
                SetNavAvoidancePriority();
            }
        }
    }

    //切换主角情况下，当前镜头直接切换
    public void FirstRoleClick()
    {
        // In the listed PVP-style modes, this component leaves the camera focus alone.
        if (MonoSingleton<GameControl>.instance.gameType == GameType.PVP || MonoSingleton<GameControl>.instance.gameType == GameType.GuildProtoss || MonoSingleton<GameControl>.instance.gameType == GameType.Lord_Pvp || MonoSingleton<GameControl>.instance.gameType== GameType.Friend_Pvp|| MonoSingleton<GameControl>.instance.gameType == GameType.WorldBossUserRob)
        {
            return;
        }
        // CurrentTarget is filled lazily from the living position-one player. If it is still null,
        // nothing can be followed this frame.
        if (CurrentTarget == null)
        {
            SetFirstRoleObjects();
        }
        if (CurrentTarget == null)
        {
            return;
        }
        if (ControllerChangeTarget)
        {
            // Both endpoints are read from live transforms every frame, so the transition follows
            // targets that are moving.
            if (OldTarget != null && CurrentTarget != null)
            {
                ChangePositions(OldTarget.transform.position, CurrentTarget.transform.position);
            }
            if (OldTarget == null && CurrentTarget != null && OldPositon != Vector3.zero)
            {
                ChangePositions(OldPositon, CurrentTarget.transform.position);
            }
        }
        else if (MonoSingleton<GameSuccessShow>.IsExist())
        {
            if (!MonoSingleton<GameSuccessShow>.instance.IsOpended)
            {
                OGO.CurrentPosition = CurrentTarget.transform.position;
            }
        }
        else
        {
            OGO.CurrentPosition = CurrentTarget.transform.position;
        }
    }

    private bool IsGameOver()
    {
        bool isGameOver = false;
        if (MonoSingleton<LevelManager>.instance.IsGameOvers)
        {
            isGameOver = true;
        }
        return isGameOver;
    }

    //切换位置
    private void ChangePositions(Vector3 OldPositions, Vector3 CurrentPosition)
    {
        // Interpolates linearly over 0.35 seconds of scaled time. For example, at TempTime 0.175
        // the focus is halfway. It uses Time.deltaTime, so a 0.7 time scale stretches the
        // transition.
        float x_Cha = CurrentPosition.x - OldPositions.x;
        float y_Cha = CurrentPosition.y - OldPositions.y;
        float z_Cha = CurrentPosition.z - OldPositions.z;

        TempTime += Time.deltaTime;
        if (TempTime <= 0.35f)
        {
            OGO.CurrentPosition = new Vector3(OldPositions.x + (x_Cha) * TempTime / 0.35f,
                OldPositions.y + (y_Cha) * TempTime / 0.35f, OldPositions.z + (z_Cha) * TempTime / 0.35f);
        }
        else
        {
            // The frame that passes 0.35 seconds writes no position. It only ends the transition,
            // and later frames snap to CurrentTarget.
            ControllerChangeTarget = false;
            TempTime = 0;
        }
    }

    public void SetNavAvoidancePriority()
    {
        GameObject[] goArr = GameObject.FindGameObjectsWithTag("Player");
        // Priority is 44 plus PositionCode. For example, the leader gets 45 and code 3 gets 47. In
        // Unity a lower avoidance priority matters more, so the leader gives way least.
        int initPriority = 44;
        foreach (GameObject go in goArr)
        {
            AnimationController ani = go.GetComponentInChildren<AnimationController>();
            NavMeshAgent navAgent = go.GetComponentInChildren<NavMeshAgent>();
            // Player-tagged objects missing either component are skipped.
            if (ani != null && navAgent != null)
            {
                navAgent.avoidancePriority = ani.PositionCode + initPriority;
            }
        }
    }

}
