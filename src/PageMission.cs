/*
 * Drives the mission map page: on being shown it picks a mission type, builds the chapter list
 * with open and lock states into the shared PageMissionContext, moves the 3D map to a mission and
 * refreshes its points. OnClickNormal is the hub; OnPreBringIn, the delayed type switch and
 * Context.WorldIndex for SetHardButtons all go through it. The page also moves a chapter strip by
 * page index, shows a star-reward panel whose three boxes are rebuilt from scene-reward tables,
 * and sends the claim request. Reward refresh comes back through the OnGetMissionChapterReward
 * message. PageMissionInfoContext, MissionRewardItem and MissionStarItem are EZData binding
 * contexts whose buttons forward to pageMissionInfo or the tips page.
 */
using UnityEngine;
using System.Collections;

public class PageMission : TweenPage
{
    /// <summary>
    /// Localization keys indexed by Context.CurPage, so the paging methods must keep CurPage
    /// between 0 and 3.
    /// </summary>
    private string[] chapterNames = { "第一章节", "第二章节", "第三章节", "第四章节" };
    /// <summary>
    /// Horizontal distance per chapter page; page n sits at x = -moveWidth * n.
    /// </summary>
    public int moveWidth = 1400;
    public TweenPosition moveTP;   
    public GameObject missionPointInfoPrefab;
    private PageMissionContext Context;
    public UIScrollView uv;

    public UIPlayTween chapterTween;
    public bool isShowChapters = false;

    public MissionHand missionHand;

    public MainGUIFollow mgf;
    /// <summary>
    /// Mission the page should open on; when set, OnPreBringIn switches to its mission type, and
    /// OnClickNormal focuses it only when that type matches.
    /// </summary>
    public string defaultId;
    public bool isShowHand;

    private GameObject map;
    private MissionMapControl missionMapControl;

    public UIPlayTween rewardTween;
    public bool isBringRewardPanel;

    /// <summary>
    /// Mission type shown last; OnClickNormal sets it, and reward ids, point refresh and the chest
    /// broadcast read it.
    /// </summary>
    public MissionType missionType = MissionType.Normal;
    /// <summary>
    /// Scene-reward id of the open reward panel, set to null when the panel is hidden;
    /// OnGetMissionChapterReward rebuilds the boxes from it.
    /// </summary>
    public string chapterId = string.Empty;

    /// <summary>
    /// Runtime copy of the mgf template made by WaitorShowCurrentPoint; OnPreBringOut destroys it.
    /// </summary>
    private GameObject MGF;

    /// <summary>
    /// Waits one frame, then moves the scroll view by CurPage + 1, using CurPage as it stands at
    /// that moment.
    /// </summary>
    IEnumerator SetScollView()
    {
        yield return null;
        if (uv != null)
        {
            Tools.UIScrollViewMoveRelative(uv, Context.CurPage + 1, 1f, false);
        }
    }

    /// <summary>
    /// Returns 2 when the enum name contains the character '2' and 1 otherwise; a value named
    /// "Normal" gives 1, a name such as "Normal2" gives 2.
    /// </summary>
    public int GetWorldIndex(MissionType missionType)
    {
        int result = 1;
        if(missionType.ToString().Contains("2"))
        {
            return 2;
        }
        return result;
    }

    /// <summary>
    /// Registers this page into the main context and takes the shared page context; both must exist
    /// before Start and OnPreBringIn use them.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        MonoSingleton<MainPageMgr>.instance.Context.pageMission = this;
        Context = MonoSingleton<MainPageMgr>.instance.Context.pageMissionCtx;
        // Subscribed here and removed in OnDestroy, so the handler never outlives the page.
        Messenger.AddListener("OnGetMissionChapterReward", OnGetMissionChapterReward);

        // Caches the map and its MissionMapControl once; later methods use them without null
        // checks.
        map = MonoSingleton<MainPageMgr>.instance.missionMap;
        missionMapControl = map.GetComponent<MissionMapControl>();
    }

    void OnDestroy()
    {
        Messenger.RemoveListener("OnGetMissionChapterReward", OnGetMissionChapterReward);
    }

    /// <summary>
    /// Runs after Awake, so missionMapControl is already cached when the hand is given the map
    /// camera and the UI camera.
    /// </summary>
    void Start()
    {
        Context.CurChapterName = DataSingleton<LocalizationMgr>.instance.GetValue("第一章节");

        missionHand.targetCamera = missionMapControl.mapCamera;
        missionHand.uiCamera = MonoSingleton<MainPageMgr>.instance.guiCamera;
    }

    public override void OnCloseHigherPage(TweenPage higherPage)
    {
        base.OnCloseHigherPage(higherPage);
        MonoSingleton<HttpRequestControl>.instance.SendHeartBeat(true);
    }

    protected override void OnBringOut()
    {
        base.OnBringOut();
    }

    /// <summary>
    /// Resets the page state and shows the map before choosing a mission type. OnClickNormal runs
    /// before SetHardButtons, so the buttons are computed from the WorldIndex it just set.
    /// </summary>
    protected override void OnPreBringIn()
    {
        base.OnPreBringIn();
        MonoSingleton<MainPageMgr>.instance.Context.pageLobby.OpenOrHideDetail(true, false, false);
        Context.EffectOpenPage = string.Empty;
        Context.EffectOpenPage = "1";

        // The talent button is locked when PageTalent is not reachable at the current level.
        Context.TalentLock = !MonoSingleton<MainPageMgr>.instance.IsPageInLevel("PageTalent", false);
        Context.PTDoubleReward = Tools.IsOpenDoubleReward(1);
        Context.JYDoubleReward = Tools.IsOpenDoubleReward(2);
        Context.EMDoubleReward = Tools.IsOpenDoubleReward(3);
        // Clears the fog flag in case a delayed switch was left mid-way when the page was last
        // closed.
        isPlaySwitchFog = false;
        Context.IsShowAllWorld = false;
        missionHand.target = null;
        MonoSingleton<MainPageMgr>.instance.ShowLobbyPage(false);
        map.SetActive(true);

        if (!string.IsNullOrEmpty(defaultId))
        {
            // Opens on the type of defaultId rather than the normal type, so the map starts in the
            // world that holds that mission.
            MissionType missionType=Tools.GetMissionType(defaultId);
            OnClickNormal(missionType);

            // The hand target is set only after OnClickNormal, because OnClickNormal clears
            // missionHand.target.
            if (isShowHand)
            {
                MissionPoint3D point = missionMapControl.GetPoint(defaultId);
                if (point != null)
                {
                    missionHand.target = point.gameObject;
                }
            }
        }
        else
        {
            OnClickNormal(MissionType.Normal);
        }
        // Climb tower is flagged the inverse of the module check: an open module gives false.
        if (DataSingleton<ModuleMgr>.instance.IsOpenModuleByFightScene("41"))
        {
            Context.IsClimbTower = false;
        }
        else
        {
            Context.IsClimbTower = true;
        }
        missionMapControl.PlayCameraFieldView();
        SetHardButtons();
        // Started last so the current-point ring is placed one frame after the map has moved to
        // its mission.
        StartCoroutine(WaitorShowCurrentPoint());
    }

    /// <summary>
    /// After one frame, puts a ring marker over the current mission point, but only while mission
    /// "10112" is not won and the current mission id, parsed as an integer, is above 10103, or
    /// equals it with no "ShowSceneRingEffect" key in PlayerPrefs. The marker is a clone of mgf,
    /// parented to this page, that follows the point through the map camera and UI camera. The
    /// ring_start child tween is reset and replayed, and the template object is also activated.
    /// </summary>
    IEnumerator WaitorShowCurrentPoint()
    {
        yield return null;
        UserMissionInfo missionInfo = DataSingleton<UserMgr>.instance.GetMissionInfo("10112");
        if (!missionInfo.hasWin)
        {
            // int.Parse throws if CurrentMission is not a plain integer string.
            if (int.Parse(DataSingleton<UserMgr>.instance.CurrentMission) > 10103 || (int.Parse(DataSingleton<UserMgr>.instance.CurrentMission) == 10103 && !PlayerPrefs.HasKey("ShowSceneRingEffect")))
            {
                string PointID = DataSingleton<UserMgr>.instance.GetCurrentMission(missionType);
                MissionPoint3D point = missionMapControl.GetPoint(PointID);
                if (point != null)
                {
                    MGF = Object.Instantiate(mgf.gameObject) as GameObject;
                    MGF.transform.parent = this.gameObject.transform;
                    MGF.transform.position = Vector3.one;
                    MGF.transform.localScale = Vector3.one;
                    MainGUIFollow guiFollow = MGF.GetComponent<MainGUIFollow>();
                    guiFollow.gameCamera = missionMapControl.mapCamera;
                    guiFollow.uiCamera = MonoSingleton<MainPageMgr>.instance.guiCamera;
                    guiFollow.target = point.gameObject.transform;
                    UIPlayTween ringTween = MGF.transform.FindChild("ring_start").gameObject.GetComponent<UIPlayTween>();
                    ringTween.resetOnPlay = true;
                    ringTween.Play(true);
                    if (mgf.gameObject)
                    {
                        mgf.gameObject.SetActive(true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Elite and nightmare lock states are only written in world 1; in other worlds they keep their
    /// previous values.
    /// </summary>
    void SetHardButtons()
    {
        if (Context.WorldIndex == 1)
        {
            bool isEliteOpen = MonoSingleton<MainPageMgr>.instance.IsPageInLevel("PageMissionElite", false);
            Context.IsLockElite = !isEliteOpen;
            bool isNightmareOpen = MonoSingleton<MainPageMgr>.instance.IsPageInLevel("PageMissionNightmare", false);
            Context.IsLockNightmare = !isNightmareOpen;
        }
    }

    protected override void OnBringIn()
    {
        base.OnBringIn();
    }

    /// <summary>
    /// Closes the child info and mop-up pages first, then hides the map, clears the game type and
    /// mission id, and destroys the ring clone so a later bring-in creates a fresh one.
    /// </summary>
    protected override void OnPreBringOut()
    {
        base.OnPreBringOut();
        if (MonoSingleton<MainPageMgr>.instance.IsPageShow(MonoSingleton<MainPageMgr>.instance.missionInfoPage))
        {
            MonoSingleton<MainPageMgr>.instance.BringMissionInfoPage(false, string.Empty);
        }

        if (MonoSingleton<MainPageMgr>.instance.IsPageShow(MonoSingleton<MainPageMgr>.instance.pageMopUp))
        {
            MonoSingleton<MainPageMgr>.instance.BringMopUpPage(false, 0, 0);
        }

        missionHand.target = null;
        MonoSingleton<MainPageMgr>.instance.ShowLobbyPage(true);
        map.SetActive(false);
        MonoSingleton<GameControl>.instance.gameType = GameType.None;
        MonoSingleton<GameControl>.instance.missionId = string.Empty;
        
        if (MGF)
        {
            Destroy(MGF);
        }
        // Broadcast with the type the page was last showing.
        Messenger<MissionType>.Broadcast("PlayerChestAnimation", missionType);
    }

    /// <summary>
    /// Refreshes every map point for the current type, then marks the current mission; the mark
    /// comes after the refresh so it reflects the refreshed points.
    /// </summary>
    void RefreshPoints3D()
    {
        string currentMissionId = DataSingleton<UserMgr>.instance.GetCurrentMission(missionType);

        foreach (MissionPoint3D point in missionMapControl.missionPoints)
        {
            point.RefreshData(missionType);
        }

        missionMapControl.SetCurrentMissionEffect(currentMissionId);
    }

    public override void OnClickBack()
    {
        base.OnClickBack();
        MonoSingleton<MainPageMgr>.instance.BringPageMission(false, null, true);
    }
    
    /// <summary>
    /// Resets the tween before setting from and to, so playing always starts at begin instead of
    /// resuming where it was.
    /// </summary>
    public void MovePositon(TweenPosition pos, float duration, Vector3 begin, Vector3 end)
    {
        pos.ResetToBeginning();
        pos.from = begin;
        pos.to = end;
        pos.duration = duration;
        pos.Play(true);
    }

    /// <summary>
    /// Steps one page left. With moveWidth 1400 and CurPage going from 2 to 1, the strip tweens
    /// from x = -2800 to x = -1400 over 0.3 seconds. CurPage must be at least 1 before the call or
    /// the chapterNames lookup leaves the array.
    /// </summary>
    public void OnClickFrontPage()
    {
        Context.CurPage--;
        Context.CurChapterName = DataSingleton<LocalizationMgr>.instance.GetValue(chapterNames[Context.CurPage]);
        MovePositon(moveTP, 0.3f, new Vector3(-moveWidth * (Context.CurPage + 1), 0, 0), new Vector3(-moveWidth * Context.CurPage, 0, 0));
    }

    /// <summary>
    /// Steps one page right: CurPage 1 to 2 tweens from -1400 to -2800. CurPage must be below 3
    /// before the call for the chapterNames lookup.
    /// </summary>
    public void OnClickBackPage()
    {
        Context.CurPage++;
        Context.CurChapterName = DataSingleton<LocalizationMgr>.instance.GetValue(chapterNames[Context.CurPage]);
        MovePositon(moveTP, 0.3f, new Vector3(-moveWidth * (Context.CurPage - 1), 0, 0), new Vector3(-moveWidth * Context.CurPage, 0, 0));
    }

    /// <summary>
    /// The chapter1 table value is 1-based, so chapter 3 gives CurPage 2 and x = -2800. It snaps
    /// the strip without a tween.
    /// </summary>
    public void GotoMissionPage(string missionId)
    {
        int chapterIndex = int.Parse(DataSingleton<SceneTypeMgr>.instance._GetValueByPropertyName(missionId, SceneTypeKey.chapter1 + ""));
        Context.CurChapterName = DataSingleton<LocalizationMgr>.instance.GetValue(chapterNames[chapterIndex - 1]);
        Context.CurPage = chapterIndex - 1;
        moveTP.transform.localPosition = new Vector3(-moveWidth * Context.CurPage, 0, 0);
    }

    /// <summary>
    /// True while a delayed type switch is waiting; exposed read-only through IsPlaySwitchFog.
    /// </summary>
    bool isPlaySwitchFog=false;
    public bool IsPlaySwitchFog { get { return isPlaySwitchFog; } }
    /// <summary>
    /// Stops any pending delayed switch by name and starts a new one, so rapid clicks restart the
    /// one-second wait and only the last type is applied. SetHardButtons runs now, before
    /// OnClickNormal changes WorldIndex, so it uses the world index from before the switch.
    /// </summary>
    public void OnClickNormalDelay(MissionType missionType)
    {
        StopCoroutine("IEnum_OnClickNormalDelay");
        StartCoroutine("IEnum_OnClickNormalDelay", missionType);
        SetHardButtons();
    }
    /// <summary>
    /// Keeps isPlaySwitchFog true during the one-second wait, then applies the type. It is started
    /// by name so StopCoroutine with the same name can cancel it.
    /// </summary>
    IEnumerator IEnum_OnClickNormalDelay(MissionType missionType)
    {
        isPlaySwitchFog = true;
        yield return new WaitForSeconds(1f);
        OnClickNormal(missionType);
        isPlaySwitchFog = false;
    }
    
    /// <summary>
    /// Rebuilds everything for a mission type. It sets the world index, points the map at the type
    /// and finds the chapter of the first unwon mission. The chapter items go into
    /// Context.Chapters, then CurPage and the type state are set, the map moves to the chosen
    /// mission and the points are refreshed. Finally the chest animation is broadcast and the
    /// scroll view is repositioned one frame later.
    /// </summary>
    public void OnClickNormal(MissionType missionType)
    {
        Context.WorldIndex = GetWorldIndex(missionType);
        missionHand.target = null;
        missionMapControl.SetMissionType(missionType);
        string notWinMissionId = DataSingleton<UserMgr>.instance.GetCurrentNotWinMission(missionType);
        // chapterLength is the 1-based chapter of the first unwon mission; chapters with index i
        // below it count as reached. With chapterLength 2, items 0 and 1 are reached and item 2
        // onward are not.
        int chapterLength = int.Parse(DataSingleton<SceneTypeMgr>.instance._GetValueByPropertyName(notWinMissionId, SceneTypeKey.chapter1.ToString()));
        System.Collections.Generic.List<MissionChapterItem> chaps = new System.Collections.Generic.List<MissionChapterItem>();
        // One item per chapter position on the map, whatever the chapterNames length.
        for (int i = 0; i < missionMapControl.chapterXs.Length; i++)
        {
            MissionChapterItem chap = new MissionChapterItem();
            // CID is 0-based while the displayed name uses i + 1.
            chap.CID = i + string.Empty;
            chap.IsShow = true;
            chap.Name = DataSingleton<LocalizationMgr>.instance.GetValue("第{0}章", i + 1);
            chap.IsOpen = i < chapterLength;
            int stars = DataSingleton<UserCkpotMgr>.instance.GetTotalStarByChapter(((int)missionType).ToString(),string.Empty+(i+1));
            // The star text always uses 15 as the denominator.
            chap.stars = stars + "/15";
            chap.openCondition = string.Empty;
            // Open levels are keyed "type_chapter", for example "1_3" for the third chapter of
            // type value 1; a missing key throws from the dictionary indexer.
            int openLevel = DataSingleton<SceneTypeMgr>.instance.chapterOpenLv[((int)missionType).ToString() + "_" + (i + 1)];
            // Elite chapters need two things: the chapter with the same number passed under type
            // key "1", and chapterLength at least i + 1. The level requirement is not checked on
            // this branch.
            if (missionType == MissionType.Elite)
            {
                if (DataSingleton<UserCkpotMgr>.instance.hasPassChapter(1.ToString(), string.Empty + (i + 1)))
                {
                    if (chapterLength < i + 1)
                    {
                        chap.IsOpen = false;
                        chap.openCondition = "通关精英第" + i + "章开启";
                    }
                    else
                    {
                        chap.IsOpen = true;
                    }
                }
                else
                {
                    chap.IsOpen = false;
                    chap.openCondition = "通关普通第" + (i + 1) + "章开启";
                }
            }
            else if (DataSingleton<UserMgr>.instance.GetLevel() < openLevel)
            {
                chap.openCondition = openLevel + "级开启";
                chap.IsOpen = false;
            }
            else if (i < chapterLength)
            {
                chap.IsOpen = true;
            }
            else
            {
                chap.openCondition = "通关第" + i + "章开启";
                chap.IsOpen = false;
            }
            chaps.Add(chap);
        }
        // CurPage is set to chapterLength - 1, which is the 0-based index of the chapter with
        // the first unwon mission.
        Context.CurPage = chapterLength - 1;
        Tools.CopyContextList(chaps, Context.Chapters);
        this.missionType = missionType;
        // Type values above 3 are folded down by 3, so value 5 becomes 2 and value 2 stays 2.
        int typeState = (int)missionType;
        if (typeState > 3)
        {
            typeState -= 3;
        }
        Context.MissionTypeState = typeState;
        string missionId = string.Empty;
        // defaultId is used only when it belongs to the type being shown; otherwise the map goes
        // to the type's current mission.
        if (string.IsNullOrEmpty(defaultId))
        {
            missionId = DataSingleton<UserMgr>.instance.GetCurrentMission(missionType);
        }
        else
        {
            if (Tools.GetMissionType(defaultId) == missionType)
            {
                missionId = defaultId;
            }
            else
            {
                missionId = DataSingleton<UserMgr>.instance.GetCurrentMission(missionType);
            }
        }
        missionMapControl.StopToMission(missionId);
        RefreshPoints3D();
        Messenger<MissionType>.Broadcast("PlayerChestAnimation", this.missionType);
        StartCoroutine(SetScollView());
    }

    /// <summary>
    /// The map control is updated only while its object is active; the hand updates every frame.
    /// </summary>
    void LateUpdate()
    {
        if (missionMapControl.gameObject.activeSelf)
        {
            missionMapControl.OnLateUpdate();
        }
        missionHand.OnLateUpdate();
    }

    /// <summary>
    /// Builds the reward id as type value, then "0", then chapter: type 1 and chapter 3 give "103",
    /// and chapter 12 gives "1012". Boxes are rebuilt before the panel tween starts. Hiding the
    /// panel clears chapterId.
    /// </summary>
    public void BringRewardPanel(bool isBringIn, int chapter = 0)
    {
        if (isBringIn)
        {
            string prefix = (int)missionType + "0";
            string sceneRewardId = prefix + chapter;
            chapterId = sceneRewardId;
            RefreshRewardBoxes(sceneRewardId);
        }
        else
        {
            chapterId = null;
        }
        // Stops a running panel coroutine by name so a quick open and close cannot apply their
        // flags out of order.
        StopCoroutine("BringRewardPanel_Ienum");
        StartCoroutine("BringRewardPanel_Ienum", isBringIn);
    }

    /// <summary>
    /// The flag is set one frame after the tween starts, so isBringRewardPanel lags the animation
    /// by a frame.
    /// </summary>
    IEnumerator BringRewardPanel_Ienum(bool isBringIn)
    {
        rewardTween.Play(isBringIn);
        yield return null;
        isBringRewardPanel = isBringIn;
    }

    /// <summary>
    /// Fills three box contexts from the scene-reward row: star threshold, reward string and claim
    /// state. The star count is read back from the id, with its first character as type and its
    /// text after the second character as chapter. "103" gives "1" and "3"; "1012" gives "1" and
    /// "12".
    /// </summary>
    void RefreshRewardBoxes(string sceneRewardId)
    {
        Context.MissionRewardBoxCollection.Clear();
        if (Context.MissionRewardBoxCollection.Count == 0)
        {
            for (int i = 1; i <= 3; i++)
            {
                MissionRewardBoxContext boxCtx = new MissionRewardBoxContext();
                Context.MissionRewardBoxCollection.Add(boxCtx);
            }
        }
        for (int i = 1; i <= 3; i++)
        {
            string starKey = "star" + i;
            string rewardKey = "reward" + i;
            string reward = DataSingleton<SceneRewardMgr>.instance._GetValueByPropertyName(sceneRewardId, rewardKey);
            int originalStars = int.Parse(DataSingleton<SceneRewardMgr>.instance._GetValueByPropertyName(sceneRewardId, starKey));
            bool isWin = DataSingleton<UserCkstarRewardMgr>.instance.HasGetReward(sceneRewardId, i);
            bool isEnough = DataSingleton<UserCkpotMgr>.instance.GetStarByChapter(sceneRewardId.Substring(0, 1), sceneRewardId.Substring(2, sceneRewardId.Length - 2)) >= originalStars;
            MissionRewardBoxContext boxCtx = Context.MissionRewardBoxCollection.GetItem(i - 1);
            boxCtx.sceneRewardId = sceneRewardId;
            boxCtx.rewardIndex = i;
            // IsCanGet is 0 when there are enough stars and the box is unclaimed, 2 when claimed,
            // and 1 when stars are short. A claimed box shows 2 whatever the star count.
            if (isEnough && !isWin)
            {
                boxCtx.IsCanGet = 0;
            }
            else if (isWin)
            {
                boxCtx.IsCanGet = 2;
            }
            else
            {
                boxCtx.IsCanGet = 1;
            }
            // The reward is "dataId&count"; for "A&5" the name becomes A's name plus "x5". A value
            // without '&' or with a non-integer count throws.
            string dataId = reward.Split('&')[0];
            int count = int.Parse(reward.Split('&')[1]);
            boxCtx.Name = Tools.GetNameByDataId(dataId) + "x" + count.ToString();
            boxCtx.IconName = Tools.GetIconByDataId(dataId);
            boxCtx.Tips = DataSingleton<LocalizationMgr>.instance.GetValue("本章获得{0}个恶魔印记", Tools.TargetColorText(Constant.newOrange1, originalStars.ToString()));
        }
    }

    /// <summary>
    /// Only sends the claim request; the boxes are refreshed later by OnGetMissionChapterReward.
    /// </summary>
    public void OnClickGetReward(MissionRewardBoxContext mrbc)
    {
        int boxIndex = mrbc.rewardIndex;
        if (string.IsNullOrEmpty(mrbc.sceneRewardId))
        {
            Debuger.LogError("宝箱奖励表ID错误");
            return;
        }

        System.Collections.Generic.Dictionary<string, object> postData = new System.Collections.Generic.Dictionary<string, object>
        {
            {"chapter",mrbc.sceneRewardId},
            {"idx",boxIndex}
        };
        MonoSingleton<HttpRequestControl>.instance.SendRequest("2046", postData, true);
    }

    /// <summary>
    /// Reuses chapterId, so it rebuilds the boxes of the panel opened last.
    /// </summary>
    void OnGetMissionChapterReward()
    {
        RefreshRewardBoxes(chapterId);
    }

    /// <summary>
    /// Plays the chapter list tween, then sets isShowChapters one frame later.
    /// </summary>
    IEnumerator BringChapters(bool isBringIn)
    {
        chapterTween.Play(isBringIn);
        yield return null;
        isShowChapters = isBringIn;
    }

    public void OnClickChapters()
    {
        StartCoroutine(BringChapters(true));
    }

    public void OnClickCloseChapter()
    {
        StartCoroutine(BringChapters(false));
    }

    /// <summary>
    /// Moves the map to the chosen chapter, then closes the list.
    /// </summary>
    public void OnClickChapterItem(int index)
    {
        missionMapControl.StopChapter(index);
        StartCoroutine(BringChapters(false));
    }
}

/// <summary>
/// Binding context for the mission info panel. Each value is stored in a readonly EZData.Property
/// and wrapped by a plain get/set property, and collections are exposed directly. Its button
/// methods forward to pageMissionInfo on the main context.
/// </summary>
public class PageMissionInfoContext:EZData.Context
{
    readonly EZData.Property<string> _privateNameProperty = new EZData.Property<string>();
    readonly EZData.Property<string> _privateDescriptProperty = new EZData.Property<string>();
    readonly EZData.Property<string> _privatePowerProperty = new EZData.Property<string>();
    readonly EZData.Property<string> _privateFightTimeProperty = new EZData.Property<string>();
    readonly EZData.Property<string> _privateFightValProperty = new EZData.Property<string>();
    readonly EZData.Property<bool> _privateIsCanResetEliteProperty = new EZData.Property<bool>();
    readonly EZData.Property<bool> _privateCanSweepProperty = new EZData.Property<bool>();
    readonly EZData.Property<string> _privateMaxSweepTimeProperty = new EZData.Property<string>();
    readonly EZData.Collection<MissionRewardItem> _privateRewardCollection = new EZData.Collection<MissionRewardItem>(false);
    readonly EZData.Collection<MissionStarItem> _privateStars = new EZData.Collection<MissionStarItem>(false);
    readonly EZData.Property<string> _privateGoldProperty = new EZData.Property<string>();
    readonly EZData.Property<string> _privateMagicStoneProperty = new EZData.Property<string>();
    readonly EZData.Property<string> _privateTaskName1Property = new EZData.Property<string>();
    readonly EZData.Property<string> _privateTaskName2Property = new EZData.Property<string>();
    readonly EZData.Property<string> _privateTaskName3Property = new EZData.Property<string>();
    readonly EZData.Collection<MonsterItemContext> _privateMonsterCollection = new EZData.Collection<MonsterItemContext>(false);
    readonly EZData.Property<string> _privateEquipNameProperty = new EZData.Property<string>();
    readonly EZData.Property<string> _privateEquipDescriptProperty = new EZData.Property<string>();
    readonly EZData.Property<bool> _privateIsShowDoubleRewardProperty = new EZData.Property<bool>();
    readonly EZData.Property<string> _privateInfoMonsterNameProperty = new EZData.Property<string>();
    readonly EZData.Property<string> _privateInfoMonsterDescriptProperty = new EZData.Property<string>();
    readonly EZData.Property<bool> _privateIsShowTaskProperty = new EZData.Property<bool>();
    readonly EZData.Property<bool> _privateIsShowStarProperty = new EZData.Property<bool>();
    readonly EZData.Property<string> _privateSweepTimeProperty = new EZData.Property<string>();
    readonly EZData.Collection<HeroBottomCtx> _privateHeroCollection = new EZData.Collection<HeroBottomCtx>(false);
    readonly EZData.Collection<HeroBottomCtx> _privateAssistHeroCollection = new EZData.Collection<HeroBottomCtx>(false);
    readonly EZData.Property<bool> _privateIsLock4Property = new EZData.Property<bool>();
    readonly EZData.Property<string> _privateLockLevel4Property = new EZData.Property<string>();
    readonly EZData.Property<bool> _privateIsLock5Property = new EZData.Property<bool>();
    readonly EZData.Property<string> _privateLockLevel5Property = new EZData.Property<string>();
    readonly EZData.Property<bool> _privateHaveThreeStarProperty = new EZData.Property<bool>();
    readonly EZData.Property<string> _privateNeedFightValProperty = new EZData.Property<string>();

    public EZData.Property<string> NameProperty{ get {return _privateNameProperty;}}
    public string Name
    {
        get
        {
            return NameProperty.GetValue();
        }
        set
        {
            NameProperty.SetValue(value);
        }
    }
    public EZData.Property<string> DescriptProperty{ get {return _privateDescriptProperty;}}
    public string Descript
    {
        get
        {
            return DescriptProperty.GetValue();
        }
        set
        {
            DescriptProperty.SetValue(value);
        }
    }
    public EZData.Property<string> PowerProperty{ get {return _privatePowerProperty;}}
    public string Power
    {
        get
        {
            return PowerProperty.GetValue();
        }
        set
        {
            PowerProperty.SetValue(value);
        }
    }
    public EZData.Property<string> FightTimeProperty{ get {return _privateFightTimeProperty;}}
    public string FightTime
    {
        get
        {
            return FightTimeProperty.GetValue();
        }
        set
        {
            FightTimeProperty.SetValue(value);
        }
    }
    public EZData.Property<string> FightValProperty{ get {return _privateFightValProperty;}}
    public string FightVal
    {
        get
        {
            return FightValProperty.GetValue();
        }
        set
        {
            FightValProperty.SetValue(value);
        }
    }
    public EZData.Property<bool> IsCanResetEliteProperty{ get {return _privateIsCanResetEliteProperty;}}
    public bool IsCanResetElite
    {
        get
        {
            return IsCanResetEliteProperty.GetValue();
        }
        set
        {
            IsCanResetEliteProperty.SetValue(value);
        }
    }
    public EZData.Property<bool> CanSweepProperty{ get {return _privateCanSweepProperty;}}
    public bool CanSweep
    {
        get
        {
            return CanSweepProperty.GetValue();
        }
        set
        {
            CanSweepProperty.SetValue(value);
        }
    }
    public EZData.Property<string> MaxSweepTimeProperty{ get {return _privateMaxSweepTimeProperty;}}
    public string MaxSweepTime
    {
        get
        {
            return MaxSweepTimeProperty.GetValue();
        }
        set
        {
            MaxSweepTimeProperty.SetValue(value);
        }
    }
    public EZData.Collection<MissionRewardItem> RewardCollection{ get {return _privateRewardCollection;}}
    public EZData.Collection<MissionStarItem> Stars{ get {return _privateStars;}}
    public EZData.Property<string> GoldProperty{ get {return _privateGoldProperty;}}
    public string Gold
    {
        get
        {
            return GoldProperty.GetValue();
        }
        set
        {
            GoldProperty.SetValue(value);
        }
    }
    public EZData.Property<string> MagicStoneProperty{ get {return _privateMagicStoneProperty;}}
    public string MagicStone
    {
        get
        {
            return MagicStoneProperty.GetValue();
        }
        set
        {
            MagicStoneProperty.SetValue(value);
        }
    }
    public EZData.Property<string> TaskName1Property{ get {return _privateTaskName1Property;}}
    public string TaskName1
    {
        get
        {
            return TaskName1Property.GetValue();
        }
        set
        {
            TaskName1Property.SetValue(value);
        }
    }
    public EZData.Property<string> TaskName2Property{ get {return _privateTaskName2Property;}}
    public string TaskName2
    {
        get
        {
            return TaskName2Property.GetValue();
        }
        set
        {
            TaskName2Property.SetValue(value);
        }
    }
    public EZData.Property<string> TaskName3Property{ get {return _privateTaskName3Property;}}
    public string TaskName3
    {
        get
        {
            return TaskName3Property.GetValue();
        }
        set
        {
            TaskName3Property.SetValue(value);
        }
    }
    public EZData.Collection<MonsterItemContext> MonsterCollection{ get {return _privateMonsterCollection;}}
    public EZData.Property<string> EquipNameProperty{ get {return _privateEquipNameProperty;}}
    public string EquipName
    {
        get
        {
            return EquipNameProperty.GetValue();
        }
        set
        {
            EquipNameProperty.SetValue(value);
        }
    }
    public EZData.Property<string> EquipDescriptProperty{ get {return _privateEquipDescriptProperty;}}
    public string EquipDescript
    {
        get
        {
            return EquipDescriptProperty.GetValue();
        }
        set
        {
            EquipDescriptProperty.SetValue(value);
        }
    }
    public EZData.Property<bool> IsShowDoubleRewardProperty{ get {return _privateIsShowDoubleRewardProperty;}}
    public bool IsShowDoubleReward
    {
        get
        {
            return IsShowDoubleRewardProperty.GetValue();
        }
        set
        {
            IsShowDoubleRewardProperty.SetValue(value);
        }
    }
    public EZData.Property<string> InfoMonsterNameProperty{ get {return _privateInfoMonsterNameProperty;}}
    public string InfoMonsterName
    {
        get
        {
            return InfoMonsterNameProperty.GetValue();
        }
        set
        {
            InfoMonsterNameProperty.SetValue(value);
        }
    }
    public EZData.Property<string> InfoMonsterDescriptProperty{ get {return _privateInfoMonsterDescriptProperty;}}
    public string InfoMonsterDescript
    {
        get
        {
            return InfoMonsterDescriptProperty.GetValue();
        }
        set
        {
            InfoMonsterDescriptProperty.SetValue(value);
        }
    }
    public EZData.Property<bool> IsShowTaskProperty{ get {return _privateIsShowTaskProperty;}}
    public bool IsShowTask
    {
        get
        {
            return IsShowTaskProperty.GetValue();
        }
        set
        {
            IsShowTaskProperty.SetValue(value);
        }
    }
    public EZData.Property<bool> IsShowStarProperty{ get {return _privateIsShowStarProperty;}}
    public bool IsShowStar
    {
        get
        {
            return IsShowStarProperty.GetValue();
        }
        set
        {
            IsShowStarProperty.SetValue(value);
        }
    }
    public EZData.Property<string> SweepTimeProperty{ get {return _privateSweepTimeProperty;}}
    public string SweepTime
    {
        get
        {
            return SweepTimeProperty.GetValue();
        }
        set
        {
            SweepTimeProperty.SetValue(value);
        }
    }
    public EZData.Collection<HeroBottomCtx> HeroCollection{ get {return _privateHeroCollection;}}
    public EZData.Collection<HeroBottomCtx> AssistHeroCollection{ get {return _privateAssistHeroCollection;}}
    public EZData.Property<bool> IsLock4Property{ get {return _privateIsLock4Property;}}
    public bool IsLock4
    {
        get
        {
            return IsLock4Property.GetValue();
        }
        set
        {
            IsLock4Property.SetValue(value);
        }
    }
    public EZData.Property<string> LockLevel4Property{ get {return _privateLockLevel4Property;}}
    public string LockLevel4
    {
        get
        {
            return LockLevel4Property.GetValue();
        }
        set
        {
            LockLevel4Property.SetValue(value);
        }
    }
    public EZData.Property<bool> IsLock5Property{ get {return _privateIsLock5Property;}}
    public bool IsLock5
    {
        get
        {
            return IsLock5Property.GetValue();
        }
        set
        {
            IsLock5Property.SetValue(value);
        }
    }
    public EZData.Property<string> LockLevel5Property{ get {return _privateLockLevel5Property;}}
    public string LockLevel5
    {
        get
        {
            return LockLevel5Property.GetValue();
        }
        set
        {
            LockLevel5Property.SetValue(value);
        }
    }
    public EZData.Property<bool> HaveThreeStarProperty{ get {return _privateHaveThreeStarProperty;}}
    public bool HaveThreeStar
    {
        get
        {
            return HaveThreeStarProperty.GetValue();
        }
        set
        {
            HaveThreeStarProperty.SetValue(value);
        }
    }
    public EZData.Property<string> NeedFightValProperty{ get {return _privateNeedFightValProperty;}}
    public string NeedFightVal
    {
        get
        {
            return NeedFightValProperty.GetValue();
        }
        set
        {
            NeedFightValProperty.SetValue(value);
        }
    }


		/// <summary>
		/// Each handler forwards to the page registered as pageMissionInfo, so that page must be
		/// registered before these buttons are used.
		/// </summary>
		public void OnClickTeam()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageMissionInfo.OnClickTeam();
    }

    public void OnClickSweep()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageMissionInfo.OnClickSweep(1);
    }

    /// <summary>
    /// Sweeps MaxSweepTime times; the value must hold an integer string or int.Parse throws.
    /// </summary>
    public void OnClickSweepTen()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageMissionInfo.OnClickSweep(int.Parse(MaxSweepTime));
    }

    public void OnClickFight()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageMissionInfo.OnClickFight();
    }

    public void OnClickReset()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageMissionInfo.OnClickReset();
    }
}

/// <summary>
/// Binding context for one reward entry. cid, Name and Descript are plain fields, not EZData
/// properties; the rest are bound properties.
/// </summary>
public class MissionRewardItem:EZData.Context
{
    public string cid;
    public string Name;
    public string Descript;

    readonly EZData.Property<string> _privateIconProperty = new EZData.Property<string>();
    readonly EZData.Property<bool> _privateIsShowProperty = new EZData.Property<bool>();
    readonly EZData.Property<string> _privateCountProperty = new EZData.Property<string>();
    readonly EZData.Property<bool> _privateIsHeroProperty = new EZData.Property<bool>();
    readonly EZData.Property<string> _privateStarLvProperty = new EZData.Property<string>();

    public EZData.Property<string> IconProperty{ get {return _privateIconProperty;}}
    public string Icon
    {
        get
        {
            return IconProperty.GetValue();
        }
        set
        {
            IconProperty.SetValue(value);
        }
    }
    public EZData.Property<bool> IsShowProperty{ get {return _privateIsShowProperty;}}
    public bool IsShow
    {
        get
        {
            return IsShowProperty.GetValue();
        }
        set
        {
            IsShowProperty.SetValue(value);
        }
    }
    public EZData.Property<string> CountProperty{ get {return _privateCountProperty;}}
    public string Count
    {
        get
        {
            return CountProperty.GetValue();
        }
        set
        {
            CountProperty.SetValue(value);
        }
    }
    public EZData.Property<bool> IsHeroProperty{ get {return _privateIsHeroProperty;}}
    public bool IsHero
    {
        get
        {
            return IsHeroProperty.GetValue();
        }
        set
        {
            IsHeroProperty.SetValue(value);
        }
    }
    public EZData.Property<string> StarLvProperty{ get {return _privateStarLvProperty;}}
    public string StarLv
    {
        get
        {
            return StarLvProperty.GetValue();
        }
        set
        {
            StarLvProperty.SetValue(value);
        }
    }


		/// <summary>
		/// Pressing shows a custom tip for cid above the item; releasing hides it with an empty id.
		/// </summary>
		public void OnPressDown()
    {
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(true, cid, PressDirection.Top, PressShowType.Custom, string.Empty);
    }

    public void OnPressUp()
    {
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(false, string.Empty, PressDirection.Top, PressShowType.Custom, string.Empty);
    }
}

/// <summary>
/// Binding context for one star icon with a single visibility flag.
/// </summary>
public class MissionStarItem:EZData.Context
{
    readonly EZData.Property<bool> _privateIsShowProperty = new EZData.Property<bool>();

    public EZData.Property<bool> IsShowProperty{ get {return _privateIsShowProperty;}}
    public bool IsShow
    {
        get
        {
            return IsShowProperty.GetValue();
        }
        set
        {
            IsShowProperty.SetValue(value);
        }
    }
}
