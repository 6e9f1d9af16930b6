/*
 * Runs the after-battle settlement screen. It fills a SettlementExpContext, bound to an NGUI root,
 * with the summoner card, up to five hero cards, the star conditions, the drops and the
 * replay/next buttons, and then animates them. Start caches the managers, shows every card at its
 * pre-battle exp (GetAllInformation) and works out which stars were earned (BindStarInformation).
 * Update waits until LevelManager reports that settlement data is back, runs a one-time setup,
 * then steps through phases on per-frame timers: star tweens, then the middle tween and hero
 * effects, then UpdateSettleData, which animates the exp bars and finally starts
 * DelayShowBackPages. That coroutine shows follow-up pages one after another, then waits for the
 * PlayBottom flag set by Update before it plays the bottom tween.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

/// <summary>
/// Most public fields are scene references. The numbered sets 1 to 5 match the formation positions
/// that GetUserRoleInformationByPositonCode looks up.
/// </summary>
public class PageSettlementExp : MonoSingleton<PageSettlementExp>
{
    /// <summary>
    /// Awake creates Context and hands it to View, so every value the methods below write to
    /// Context is what the bound UI shows.
    /// </summary>
    public NguiRootContext View;
    public SettlementExpContext Context;
    /// <summary>
    /// The level-up markers are hidden in GetAllInformation. They are turned on only in the final
    /// pass of UpdateSettleData, when a recomputed level is greater than the old one.
    /// </summary>
    public GameObject ShowUserLevelUp;
    public GameObject ShowHero1LevelUp;
    public GameObject ShowHero2LevelUp;
    public GameObject ShowHero3LevelUp;
    public GameObject ShowHero4LevelUp;
    public GameObject ShowHero5LevelUp;
	/// <summary>
	/// Hidden in GetAllInformation and turned on by Update at the moment the matching star tween
	/// starts.
	/// </summary>
	public GameObject StarEffect1;
	public GameObject StarEffect2;
	public GameObject StarEffect3;
	/// <summary>
	/// Hidden in Awake and shown only by WaiterGetherEffect.
	/// </summary>
	public GameObject GatherEffect;
    /// <summary>
    /// These may be unassigned: every use checks them for null. Update turns them on at staggered
    /// times, and only for positions that hold a hero.
    /// </summary>
    public GameObject HeroEffect1;
    public GameObject HeroEffect2;
    public GameObject HeroEffect3;
    public GameObject HeroEffect4;
    public GameObject HeroEffect5;
    /// <summary>
    /// Update plays each of these tweens once, guarded by a one-shot flag. DelayShowBackPages plays
    /// BottomTween.
    /// </summary>
    public UIPlayTween Star1Tween;
    public UIPlayTween Star2Tween;
    public UIPlayTween Star3Tween;
    public UIPlayTween MiddleTween;
    public UIPlayTween BottomTween;
    /// <summary>
    /// Cached in Start before GetAllInformation runs, because that method and the exp helpers read
    /// them straight away.
    /// </summary>
    private ExpMgr expMgr;
    private InitPlayer initPlayer;
    private UserRolesMgr Urm;
    private UserMgr userMgr;
    /// <summary>
    /// Levels computed from the pre-battle exp that InitPlayer saved. The hero values are filled in
    /// GetAllInformation, and all of them are recomputed in the final pass of UpdateSettleData
    /// before the level-up comparison.
    /// </summary>
    private int OldUserLevel;
    private int OldHero1Level;
    private int OldHero2Level;
    private int OldHero3Level;
    private int OldHero4Level;
    private int OldHero5Level;
    /// <summary>
    /// The old values are copied from InitPlayer in BindStarInformation. The current values are
    /// parsed from UserMgr in the one-time setup in Update.
    /// </summary>
    private int OldGoldCoin;
    private int OldMagicPower;
    private int CurrentGoldCoin;
    private int CurrentMagicPower;


    /// <summary>
    /// Grows by Time.deltaTime on each UpdateSettleData call. UpdateExpAndLevel uses TempTime / 1.5
    /// as its fill fraction, and once TempTime passes 1.5 the final exp pass runs instead.
    /// </summary>
    private float TempTime;
    /// <summary>
    /// Sorted at the end of Refresh so the grid lays out again after button visibility changes.
    /// </summary>
    public CenterGrid buttonGrid;

    /// <summary>
    /// One-shot flags for the hero effects. Each is cleared after its first check even when the
    /// position is empty, so each position is tested only once.
    /// </summary>
    private bool PlayHeroEffect1 = true;
    private bool PlayHeroEffect2 = true;
    private bool PlayHeroEffect3 = true;
    private bool PlayHeroEffect4 = true;
    private bool PlayHeroEffect5 = true;
    /// <summary>
    /// True until the final exp pass in UpdateSettleData has run; that pass runs once only.
    /// </summary>
    private bool ControllerOneTime = true;
    private bool OpenBoxCollider = true;
    /// <summary>
    /// Set to true when the summoner or any hero gains at least one level.
    /// </summary>
    private bool IsAnyUp = false;

    /// <summary>
    /// Runs before Start, so Context already exists when Start and Update write to it.
    /// </summary>
    void Awake()
    {
        Context = new SettlementExpContext();
        View.SetContext(Context);
		GatherEffect.SetActive (false);
    }

    void OnDestroy()
    {
    }


    /// <summary>
    /// Holds one entry for each earned star, filled in BindStarInformation. Its Count, from 0 to 3,
    /// picks the star animation branch in Update and the order of the task texts.
    /// </summary>
    List<TaskFinishInforModel> taskInfor = new List<TaskFinishInforModel>();
    /// <summary>
    /// The managers must be cached before GetAllInformation, which uses expMgr, initPlayer and
    /// userMgr. BindStarInformation then fills taskInfor, which Update reads once settlement data
    /// arrives.
    /// </summary>
    void Start()
    {
        Context.ShowSettlementExpPlane = true;
        expMgr = DataSingleton<ExpMgr>.instance;
        initPlayer = MonoSingleton<InitPlayer>.instance;
        Urm = DataSingleton<UserRolesMgr>.instance;
        userMgr = DataSingleton<UserMgr>.instance; 
        GetAllInformation();
        BindStarInformation();
    }
    /// <summary>
    /// True until the first frame after the settlement data comes back. Clearing it keeps Update's
    /// setup block, including Refresh, to a single run.
    /// </summary>
    private bool IsBackData = true;
    /// <summary>
    /// Hides both buttons first, then turns them back on from mission progress, but only for PVE
    /// and not for the two activity game types. Replay shows when the current mission is not
    /// IsCloseByWin. Next shows when a next mission id exists and that mission is not IsCloseByWin.
    /// In every other case both buttons stay hidden.
    /// </summary>
    void Refresh()
    {
        Context.ShowRePlay = false;
        Context.IsShowNextLevelBtn = false;
        
        if (Tools.IsPVE() && MonoSingleton<GameControl>.instance.gameType != GameType.Activity && MonoSingleton<GameControl>.instance.gameType != GameType.Activity1)
        {
        	Context.IsPve = true;
            // Progress record of the mission just played.
            var info = DataSingleton<UserMgr>.instance.GetMissionInfo(MonoSingleton<GameControl>.instance.missionId);
			if (info.IsCloseByWin ()) {
				Context.ShowRePlay = false;
			} else {
				Context.ShowRePlay = true;
			}
			
			// An empty or null id means there is no next mission, and the Next button stays
			// hidden.
			string nextMissionid = DataSingleton<SceneTypeMgr>.instance.GetNextMissionId(MonoSingleton<GameControl>.instance.missionId);
            if (!string.IsNullOrEmpty(nextMissionid))
            {
				info = DataSingleton<UserMgr>.instance.GetMissionInfo (nextMissionid);
				if (info.IsCloseByWin ()) {
					Context.IsShowNextLevelBtn = false;
				} else {
					Context.IsShowNextLevelBtn = true;
					// The label is the localized prefix followed by the next mission's fightVal
					// from the scene table.
					Context.NextFightValue =DataSingleton<LocalizationMgr>.instance.GetValue("推荐战力：") + DataSingleton<SceneTypeMgr>.instance.GetScenceTypeValueByPropetyName(nextMissionid, SceneTypeKey.fightVal);
				}
            }						
        }
        else
        {
           
        }
        // Sorting after the flags change lets the grid close the gap left by any hidden button.
        buttonGrid.Sort();
    }

    /// <summary>
    /// Picks either the star header or the plain header. It then adds a taskInfor entry for each
    /// earned star, gives all three rows the unearned look, and orders the condition texts so the
    /// earned ones come first. Update later lights rows Star1, Star2 and Star3 in that order, as
    /// many as taskInfor.Count, so the lit rows always carry earned conditions.
    /// </summary>
    void BindStarInformation()
    {
        Tools tools = new Tools();
        // The finish time comes from the seconds InitPlayer recorded, formatted by Tools.
        Context.FinishTime = tools.GetTimesBySecond(MonoSingleton<InitPlayer>.instance.TempTime, false);
        // Activity modes never show the star header.
        if (MonoSingleton<GameControl>.instance.gameType == GameType.Activity || MonoSingleton<GameControl>.instance.gameType == GameType.Activity1)
        {
            Context.StarTop = false;
            Context.NoStartTop = true;
        }
        else if (MonoSingleton<GameControl>.instance.gameType == GameType.Guard ||
                 MonoSingleton<GameControl>.instance.gameType == GameType.Hide ||
                 MonoSingleton<GameControl>.instance.gameType == GameType.Level ||
                 MonoSingleton<GameControl>.instance.gameType == GameType.Run)
        {
            // Scene table values are looked up by the mission id string.
            var chapterid = DataSingleton<SceneTypeMgr>.instance._GetValueByPropertyName(MonoSingleton<GameControl>.instance.missionId.ToString(), SceneTypeKey.checkpoint.ToString());
            var starmissionid = MonoSingleton<GameControl>.instance.missionId;
            var isStar = DataSingleton<SceneTypeMgr>.instance._GetValueByPropertyName(starmissionid, SceneTypeKey.isStar.ToString());

            // Only the exact table string "1" turns the star header on. Game types outside both
            // branches keep whatever StarTop and NoStartTop values Context already has.
            if (isStar == "1")
            {
                Context.StarTop = true;
                Context.NoStartTop = false;
            }
            else
            {
                Context.StarTop = false;
                Context.NoStartTop = true;
            }
        }
        

        OldGoldCoin = initPlayer.OldGoldCoin;
        OldMagicPower = initPlayer.OldMagicPower;
        // taskInfor is filled only when the star header is shown. Otherwise it stays empty and
        // Update takes its zero-star branch.
        if (Context.StarTop == true)
        {
            StarCondision starCondition = MonoSingleton<StarCondision>.instance;
            if (starCondition.FirstStar == true)
            {
                TaskFinishInforModel firstStarTask = new TaskFinishInforModel();
                firstStarTask.TaskName = starCondition.missionText1;
                firstStarTask.IsFinishTask = true;
                taskInfor.Add(firstStarTask);
            }
            if (starCondition.SecondStar == true)
            {
                TaskFinishInforModel secondStarTask = new TaskFinishInforModel();
                secondStarTask.TaskName = starCondition.missionText2;
                secondStarTask.IsFinishTask = true;
                taskInfor.Add(secondStarTask);
            }
            if (starCondition.ThirdStar == true)
            {
                TaskFinishInforModel thirdStarTask = new TaskFinishInforModel();
                thirdStarTask.TaskName = starCondition.missionText3;
                thirdStarTask.IsFinishTask = true;
                taskInfor.Add(thirdStarTask);
            }
            // All three rows are first given the unearned look: the same grey, "mission_02" and
            // "star02". Update later switches earned rows to "star01", "mission_01" and green.
            Context.Star1.TaskColor = new Color(0.741f, 0.706f, 0.667f, 1f);
            Context.Star2.TaskColor = new Color(0.741f, 0.706f, 0.667f, 1f);
            Context.Star3.TaskColor = new Color(0.741f, 0.706f, 0.667f, 1f);
            Context.Star1.TaskIcon = "mission_02";
            Context.Star2.TaskIcon = "mission_02";
            Context.Star3.TaskIcon = "mission_02";
            Context.Star1.SettlementStar = "star02";
            Context.Star2.SettlementStar = "star02";
            Context.Star3.SettlementStar = "star02";
            if (taskInfor.Count == 0)
            {
                Context.Star1.TaskInfor = starCondition.missionText1;
                Context.Star2.TaskInfor = starCondition.missionText2;
                Context.Star3.TaskInfor = starCondition.missionText3;
            }
            // With one star earned exactly one flag is true, so exactly one block below runs. Its
            // text moves to Star1 and the other two keep their relative order; for example,
            // SecondStar alone gives texts 2, 1, 3.
            if (taskInfor.Count == 1)
            {
                if (starCondition.FirstStar == true)
                {
                    Context.Star1.TaskInfor = starCondition.missionText1;
                    Context.Star2.TaskInfor = starCondition.missionText2;
                    Context.Star3.TaskInfor = starCondition.missionText3;
                }
                if (starCondition.SecondStar == true)
                {
                    Context.Star1.TaskInfor = starCondition.missionText2;
                    Context.Star2.TaskInfor = starCondition.missionText1;
                    Context.Star3.TaskInfor = starCondition.missionText3;
                }
                if (starCondition.ThirdStar == true)
                {
                    Context.Star1.TaskInfor = starCondition.missionText3;
                    Context.Star2.TaskInfor = starCondition.missionText1;
                    Context.Star3.TaskInfor = starCondition.missionText2;
                }
            }
            // With two stars earned exactly one flag is false, and that condition's text moves to
            // Star3. For example, FirstStar false gives texts 2, 3, 1, and SecondStar false gives
            // 1, 3, 2.
            if (taskInfor.Count == 2)
            {
                if (starCondition.FirstStar == false)
                {
                    Context.Star1.TaskInfor = starCondition.missionText2;
                    Context.Star2.TaskInfor = starCondition.missionText3;
                    Context.Star3.TaskInfor = starCondition.missionText1;
                }
                if (starCondition.SecondStar == false)
                {
                    Context.Star1.TaskInfor = starCondition.missionText1;
                    Context.Star2.TaskInfor = starCondition.missionText3;
                    Context.Star3.TaskInfor = starCondition.missionText2;
                }
                if (starCondition.ThirdStar == false)
                {
                    Context.Star1.TaskInfor = starCondition.missionText1;
                    Context.Star2.TaskInfor = starCondition.missionText2;
                    Context.Star3.TaskInfor = starCondition.missionText3;
                }
            }
            // When all three stars are earned the texts keep their natural order.
            if (taskInfor.Count == 3)
            {
                Context.Star1.TaskInfor = starCondition.missionText1;
                Context.Star2.TaskInfor = starCondition.missionText2;
                Context.Star3.TaskInfor = starCondition.missionText3;
            }
        }
    }

	/// <summary>
	/// Waits, then asks the sound handler for sound "4". Update passes 0.76, 0.86 and 1.06 for
	/// stars 1, 2 and 3, so the sounds follow the star tweens in order.
	/// </summary>
	private IEnumerator PlayGetStarSound(float WaitorTime = 0.31f)
	{
		yield return new WaitForSeconds (WaitorTime);
		Messenger<string>.Broadcast ("PlayGameSound", "4");
	}

	/// <summary>
	/// Started together with the last earned star, so sound "5" follows the star sequence by 1.5 s.
	/// Without the star header, Update broadcasts "5" at once instead.
	/// </summary>
	private IEnumerator PlaySceneMusic()
	{
		yield return new WaitForSeconds (1.5f);
		Messenger<string>.Broadcast ("PlayGameSound", "5");
	}

    /// <summary>
    /// PlayStarN guards the start of each star's tween, sound and effect. PlayStarEffectN guards
    /// the switch of that row to the earned look. PlayMiddle opens the middle phase. PlayBottom is
    /// polled by DelayShowBackPages.
    /// </summary>
    private bool PlayStar1=true;
    private bool PlayStarEffect1 = true;
    private bool PlayStar2 = true;
    private bool PlayStarEffect2 = true;
    private bool PlayStar3 = true;
    private bool PlayStarEffect3 = true;
    private bool PlayMiddle = false;
    private float PlayStarTime = 0;
    private bool PlayMiddleTween = true;
    private float PlayMiddleTime = 0;
    private bool PlayBottom = false;
    private float PlayBottomTime = 0;
    private bool PlayBottomTween = true;
    /// <summary>
    /// Does nothing until LevelManager flags that settlement data is back. After the one-time
    /// setup, every frame advances the star phase chosen by taskInfor.Count and then, once
    /// PlayMiddle is set, the middle phase.
    /// </summary>
    private void Update()
    {
        if (MonoSingleton<LevelManager>.instance.IsSettleDateBack)
        {
            if(IsBackData)
            {
                // Hides the fight and mission UIs and moves this page to its parent's origin.
                MonoSingleton<UI_Fight>.instance.Hide(true);
                MonoSingleton<UI_Mission>.instance.Hide(true);
                this.gameObject.transform.localPosition = new Vector3(0, 0, 0);
                // int.Parse throws if UserMgr returns a value that is not an integer.
                CurrentGoldCoin = int.Parse(DataSingleton<UserMgr>.instance.GetValue((UserKey.gold).ToString()));
                CurrentMagicPower = int.Parse(DataSingleton<UserMgr>.instance.GetValue((UserKey.spar).ToString()));
                // With the star header, sound "5" comes later from PlaySceneMusic, after the star
                // sounds.
                if(!Context.StarTop)
                {
                    Messenger<string>.Broadcast("PlayGameSound", "5");
                }
                IsBackData = false;
                Refresh();

                #region 结算界面 吧掉落本关卡之后重新设置当前关卡
                    // Recomputes the current normal mission now that settlement has been applied.
                    DataSingleton<UserMgr>.instance.CurrentMission = DataSingleton<UserMgr>.instance.DropGetCurrentMission(MissionType.Normal); 
                #endregion

            }
        }
        else
            return;

        // No stars to animate, so the middle phase opens after a 0.5 s pause.
        if(taskInfor.Count == 0)
        {
            PlayStarTime += Time.deltaTime;
            if (PlayStarTime >= 0.5f && PlayMiddle == false)
            {
                PlayMiddle = true;
            }
        }
        // One star: its tween, effect, delayed sound and music start on the first frame. After 0.5
        // s the row turns to the earned look and the middle phase opens.
        if (taskInfor.Count == 1)
        {
            PlayStarTime += Time.deltaTime;
            if (PlayStar1)
            {
                Star1Tween.Play(true);

				StartCoroutine (PlayGetStarSound (0.76f));
                PlayStar1 = false;

				StartCoroutine (PlaySceneMusic ());

				StarEffect1.SetActive(true);
            }
            if(PlayStarTime>0.5f&&PlayStarEffect1)
            {
                Context.Star1.SettlementStar = "star01";
                Context.Star1.TaskColor = new Color(0.576f, 0.969f, 0.227f, 1f);
                Context.Star1.TaskIcon = "mission_01";
                PlayMiddle = true;
                PlayStarEffect1 =false;

            }
        }
        // Two stars: star 1 starts at once. After 0.3 s row 1 lights and star 2 starts, with the
        // music. After 0.5 s row 2 lights and the middle phase opens.
        if (taskInfor.Count == 2)
        {
            PlayStarTime += Time.deltaTime;
            if (PlayStar1)
            {
                Star1Tween.Play(true);

				StartCoroutine (PlayGetStarSound(0.76f));
                PlayStar1 = false;
				StarEffect1.SetActive (true);
            }
            if(PlayStarTime>0.3f)
            {
                if(PlayStarEffect1)
                {
                    Context.Star1.SettlementStar = "star01";
                    Context.Star1.TaskIcon = "mission_01";
                    Context.Star1.TaskColor = new Color(0.576f, 0.969f, 0.227f, 1f);
                    PlayStarEffect1 = false;
                }
                if (PlayStar2)
                {
                    Star2Tween.Play(true);

					StartCoroutine (PlayGetStarSound(0.86f));

					StartCoroutine (PlaySceneMusic ());
					StarEffect2.SetActive (true);
                    PlayStar2 = false;

                }
            }
            if (PlayStarTime > 0.5f && PlayStarEffect2)
            {
                Context.Star2.SettlementStar = "star01";
                Context.Star2.TaskIcon = "mission_01";
                Context.Star2.TaskColor = new Color(0.576f, 0.969f, 0.227f, 1f);
                PlayMiddle = true;
                PlayStarEffect2 = false;

            }

        }
        // Three stars: the same timing as two stars, plus star 3 starting after 0.5 s. Row 3
        // lights and the middle phase opens after 0.7 s, so, for example, the middle tween begins
        // roughly 0.7 s after the data arrives.
        if (taskInfor.Count == 3)
        {
            PlayStarTime += Time.deltaTime;
            if (PlayStar1)
            {
                Star1Tween.Play(true);

				StartCoroutine (PlayGetStarSound(0.76f));
				StarEffect1.SetActive (true);
                PlayStar1 = false;
            }
            if (PlayStarTime > 0.3f)
            {
                if (PlayStarEffect1)
                {
                    Context.Star1.SettlementStar = "star01";
                    Context.Star1.TaskIcon = "mission_01";

                    Context.Star1.TaskColor = new Color(0.576f, 0.969f, 0.227f, 1f);
                    PlayStarEffect1 = false;
                }
                if (PlayStar2)
                {
                    Star2Tween.Play(true);

					StartCoroutine (PlayGetStarSound(0.86f));
					StarEffect2.SetActive (true);
                    PlayStar2 = false;
                }

            }
            if (PlayStarTime > 0.5f)
            {
                if (PlayStarEffect2)
                {
                    Context.Star2.SettlementStar = "star01";
                    Context.Star2.TaskIcon = "mission_01";
                    Context.Star2.TaskColor = new Color(0.576f, 0.969f, 0.227f, 1f);
                    PlayStarEffect2 = false;
                }
                if (PlayStar3)
                {
                    Star3Tween.Play(true);
					StartCoroutine (PlayGetStarSound(1.06f));

					StartCoroutine (PlaySceneMusic ());
					StarEffect3.SetActive (true);
                    PlayStar3 = false;
                }

            }
            if (PlayStarTime > 0.7f && PlayStarEffect3)
            {
                Context.Star3.SettlementStar = "star01";
                Context.Star3.TaskIcon = "mission_01";
                Context.Star3.TaskColor = new Color(0.576f, 0.969f, 0.227f, 1f);
                PlayMiddle = true;
                PlayStarEffect3 = false;

            }

        }
        // The middle tween plays once. Then PlayMiddleTime fires the hero effects at 0.2 s
        // (position 1), 0.4 s (position 2) and 0.6 s (positions 3 to 5). From 0.8 s it drives
        // UpdateSettleData every frame, and past 2.3 s it hands over to the bottom phase.
        if (PlayMiddle)
        {
            if (PlayMiddleTween)
            {
                MiddleTween.Play(true);
                PlayMiddleTween = false;
            }
            PlayMiddleTime += Time.deltaTime;
            if (PlayMiddleTime >= 0.2f && PlayHeroEffect1 && HeroEffect1 != null)
            {
                // An empty id means no hero holds this position, or the mode is Hide or Run and
                // the position is above 1.
                if (!string.IsNullOrEmpty(GetUserRoleInformationByPositonCode(1, UserRolesKey.id + string.Empty)))
                {
                    HeroEffect1.SetActive(true);
                }
                PlayHeroEffect1 = false;

            }
            if (PlayMiddleTime >= 0.4f && PlayHeroEffect2 && HeroEffect2 != null)
            {
                if (!string.IsNullOrEmpty(GetUserRoleInformationByPositonCode(2, UserRolesKey.id + string.Empty)))
                {
                    HeroEffect2.SetActive(true);
                }
                PlayHeroEffect2 = false;
            }
            if (PlayMiddleTime >= 0.6f)
            {
                if (PlayHeroEffect3 && HeroEffect3 != null)
                {
                    if (!string.IsNullOrEmpty(GetUserRoleInformationByPositonCode(3, UserRolesKey.id + string.Empty)))
                    {
                        HeroEffect3.SetActive(true);
                    }
                    PlayHeroEffect3 = false;
                }
                if (PlayHeroEffect4 && HeroEffect4 != null)
                {
                    if (!string.IsNullOrEmpty(GetUserRoleInformationByPositonCode(4, UserRolesKey.id + string.Empty)))
                    {
                        HeroEffect4.SetActive(true);
                    }
                    PlayHeroEffect4 = false;
                }
                if (PlayHeroEffect5 && HeroEffect5 != null)
                {
                    if (!string.IsNullOrEmpty(GetUserRoleInformationByPositonCode(5, UserRolesKey.id + string.Empty)))
                    {
                        HeroEffect5.SetActive(true);
                    }
                    PlayHeroEffect5 = false;
                }
            }
            // TempTime grows only on these frames, so it stays at least PlayMiddleTime minus 0.8.
            // It therefore passes 1.5 no later than the frame in which PlayMiddleTime passes 2.3,
            // and the final exp pass runs before the middle phase stops.
            if (PlayMiddleTime > 0.8f)
            {
                
                UpdateSettleData();
            }
            // Clearing PlayMiddle stops further UpdateSettleData calls. Setting PlayBottom
            // releases the wait in DelayShowBackPages.
            if(PlayMiddleTime>2.3f)
            {
                PlayBottom = true;
                PlayMiddle = false;
            }
        }

    }

    /// <summary>
    /// During the first 1.5 s of TempTime it moves each bar from old exp toward current exp for the
    /// summoner and each occupied position. After that, and only once, it snaps the bars to their
    /// final values, sets the hero red points, compares new levels with old, turns on the level-up
    /// markers and starts DelayShowBackPages.
    /// </summary>
    void UpdateSettleData()
    {
        TempTime += Time.deltaTime;
        if (TempTime <= 1.5f)
        {
          
            // The summoner's current exp is read from UserMgr; heroes' current exp comes from
            // GetHeroTotalExp.
            UpdateExpAndLevel((int)initPlayer.UserOldExp, int.Parse(userMgr.GetValue((UserKey.exp).ToString())), ExpKey.userExp, Context.SummonerInfor);
            if (!string.IsNullOrEmpty(GetUserRoleInformationByPositonCode(1, UserRolesKey.id + string.Empty)))
            {
                UpdateExpAndLevel((int)initPlayer.Player1OldExp, GetHeroTotalExp(1), ExpKey.heroExp, Context.Hero1);
            }
            if (!string.IsNullOrEmpty(GetUserRoleInformationByPositonCode(2, UserRolesKey.id + string.Empty)))
            {
                UpdateExpAndLevel((int)initPlayer.Player2OldExp, GetHeroTotalExp(2), ExpKey.heroExp, Context.Hero2);
            }
            if (!string.IsNullOrEmpty(GetUserRoleInformationByPositonCode(3, UserRolesKey.id + string.Empty)))
            {
                UpdateExpAndLevel((int)initPlayer.Player3OldExp, GetHeroTotalExp(3), ExpKey.heroExp, Context.Hero3);
            }
            if (!string.IsNullOrEmpty(GetUserRoleInformationByPositonCode(4, UserRolesKey.id + string.Empty)))
            {
                UpdateExpAndLevel((int)initPlayer.Player4OldExp, GetHeroTotalExp(4), ExpKey.heroExp, Context.Hero4);
            }
            if (!string.IsNullOrEmpty(GetUserRoleInformationByPositonCode(5, UserRolesKey.id + string.Empty)))
            {
                UpdateExpAndLevel((int)initPlayer.Player5OldExp, GetHeroTotalExp(5), ExpKey.heroExp, Context.Hero5);
            }
        }
        else
        {
            if (ControllerOneTime)
            {
                LastExpAnddLevel((int)initPlayer.UserOldExp, int.Parse(userMgr.GetValue((UserKey.exp).ToString())),
                    ExpKey.userExp, Context.SummonerInfor);
                if (!string.IsNullOrEmpty(GetUserRoleInformationByPositonCode(1, UserRolesKey.id + string.Empty)))
                {
                    LastExpAnddLevel((int)initPlayer.Player1OldExp, GetHeroTotalExp(1), ExpKey.heroExp, Context.Hero1);
                    var id = GetUserRoleInformationByPositonCode(1, UserRolesKey.id + string.Empty);
                    Context.Hero1.IsShowRedPoint = MonoSingleton<RedPointHandle>.instance.IsHeroShowRedPoint(id);

                }
                if (!string.IsNullOrEmpty(GetUserRoleInformationByPositonCode(2, UserRolesKey.id + string.Empty)))
                {
                    LastExpAnddLevel((int)initPlayer.Player2OldExp, GetHeroTotalExp(2), ExpKey.heroExp, Context.Hero2);
                    var id = GetUserRoleInformationByPositonCode(2, UserRolesKey.id + string.Empty);
                    Context.Hero2.IsShowRedPoint = MonoSingleton<RedPointHandle>.instance.IsHeroShowRedPoint(id);
                }
                if (!string.IsNullOrEmpty(GetUserRoleInformationByPositonCode(3, UserRolesKey.id + string.Empty)))
                {
                    LastExpAnddLevel((int)initPlayer.Player3OldExp, GetHeroTotalExp(3), ExpKey.heroExp, Context.Hero3);
                    var id = GetUserRoleInformationByPositonCode(3, UserRolesKey.id + string.Empty);
                    Context.Hero3.IsShowRedPoint = MonoSingleton<RedPointHandle>.instance.IsHeroShowRedPoint(id);
                }
                if (!string.IsNullOrEmpty(GetUserRoleInformationByPositonCode(4, UserRolesKey.id + string.Empty)))
                {
                    LastExpAnddLevel((int)initPlayer.Player4OldExp, GetHeroTotalExp(4), ExpKey.heroExp, Context.Hero4);
                    var id = GetUserRoleInformationByPositonCode(4, UserRolesKey.id + string.Empty);
                    Context.Hero4.IsShowRedPoint = MonoSingleton<RedPointHandle>.instance.IsHeroShowRedPoint(id);
                }
                if (!string.IsNullOrEmpty(GetUserRoleInformationByPositonCode(5, UserRolesKey.id + string.Empty)))
                {
                    LastExpAnddLevel((int)initPlayer.Player5OldExp, GetHeroTotalExp(5), ExpKey.heroExp, Context.Hero5);
                    var id = GetUserRoleInformationByPositonCode(5, UserRolesKey.id + string.Empty);
                    Context.Hero5.IsShowRedPoint = MonoSingleton<RedPointHandle>.instance.IsHeroShowRedPoint(id);
                }
                // Levels from current total exp. An empty position gets exp 0 from
                // GetHeroTotalExp.
                int UserLevel = expMgr.GetLevelByExp(int.Parse(userMgr.GetValue((UserKey.exp).ToString())), ExpKey.userExp);
                int Hero1Level = expMgr.GetLevelByExp(GetHeroTotalExp(1), ExpKey.heroExp);
                int Hero2Level = expMgr.GetLevelByExp(GetHeroTotalExp(2), ExpKey.heroExp);
                int Hero3Level = expMgr.GetLevelByExp(GetHeroTotalExp(3), ExpKey.heroExp);
                int Hero4Level = expMgr.GetLevelByExp(GetHeroTotalExp(4), ExpKey.heroExp);
                int Hero5Level = expMgr.GetLevelByExp(GetHeroTotalExp(5), ExpKey.heroExp);


                // Old levels are recomputed here from the pre-battle exp on InitPlayer. This is
                // where OldUserLevel is first assigned.
                OldUserLevel = expMgr.GetLevelByExp(int.Parse(initPlayer.UserOldExp.ToString()), ExpKey.userExp);
                OldHero1Level = expMgr.GetLevelByExp(int.Parse(initPlayer.Player1OldExp.ToString()), ExpKey.heroExp);
                OldHero2Level = expMgr.GetLevelByExp(int.Parse(initPlayer.Player2OldExp.ToString()), ExpKey.heroExp);
                OldHero3Level = expMgr.GetLevelByExp(int.Parse(initPlayer.Player3OldExp.ToString()), ExpKey.heroExp);
                OldHero4Level = expMgr.GetLevelByExp(int.Parse(initPlayer.Player4OldExp.ToString()), ExpKey.heroExp);
                OldHero5Level = expMgr.GetLevelByExp(int.Parse(initPlayer.Player5OldExp.ToString()), ExpKey.heroExp);
                // Team fight value label: the localized prefix followed by RoleMgr's fight value
                // for the current formation.
                Context.CurrentFightValue = DataSingleton<LocalizationMgr>.instance.GetValue("团队战力：") + DataSingleton<RoleMgr>.instance.GetUserFightVal(PosType.pos);

                // Only a strict increase counts as a level-up, so the same level at higher exp
                // shows no marker.
                if (UserLevel > OldUserLevel)
                {
                    Context.SummonerInfor.LevelUp = true;
                    ShowUserLevelUp.SetActive(true);
                    IsAnyUp = true;
                }
                if (Hero1Level > OldHero1Level)
                {
                    Context.Hero1.LevelUp = true;
                    ShowHero1LevelUp.SetActive(true);
                    IsAnyUp = true;

                }
                if (Hero2Level > OldHero2Level)
                {
                    Context.Hero2.LevelUp = true;
                    ShowHero2LevelUp.SetActive(true);
                    IsAnyUp = true;

                }
                if (Hero3Level > OldHero3Level)
                {
                    Context.Hero3.LevelUp = true;
                    ShowHero3LevelUp.SetActive(true);
                    IsAnyUp = true;

                }
                if (Hero4Level > OldHero4Level)
                {
                    Context.Hero4.LevelUp = true;
                    ShowHero4LevelUp.SetActive(true);
                    IsAnyUp = true;

                }
                if (Hero5Level > OldHero5Level)
                {
                    Context.Hero5.LevelUp = true;
                    ShowHero5LevelUp.SetActive(true);
                    IsAnyUp = true;

                }
                // Later calls only add to TempTime and fall into this branch with the flag
                // cleared, so they do nothing more.
                ControllerOneTime = false;
                // Makes sure the follow-up page sequence starts only once.
                if (!initAllPages)
                {
                    initAllPages = true;
                    StartCoroutine(DelayShowBackPages(initPlayer.UserOldExp.ToString()));
                }
               
            }
        }
    }

	/// <summary>
	/// After 0.2 s, and only when the Next button is showing, shows GatherEffect and replays the
	/// tween on its "ring_start" child. This happens only while the fixed mission id looked up
	/// below has not been won and no tutorial is active.
	/// </summary>
	private IEnumerator WaiterGetherEffect()
	{
		yield return new WaitForSeconds(0.2f);
        if (Context.IsShowNextLevelBtn)
        {
	        UserMissionInfo missionInfo = DataSingleton<UserMgr> .instance.GetMissionInfo("10112");
	        Debuger.Log("TeachManager.instance.IsInTeach : " + MonoSingleton<TeachManager>.instance.IsInTeach() + "    umi.hasWin : " + missionInfo.hasWin);
	        if (missionInfo.hasWin == false && !MonoSingleton<TeachManager>.instance.IsInTeach()) {
		        GatherEffect.SetActive(true);
		        UIPlayTween ringTween =GatherEffect.transform.FindChild ("ring_start").gameObject.GetComponent<UIPlayTween>();
		        ringTween.resetOnPlay = true;
		        ringTween.Play (true);
	        }
        }
	}

    /// <summary>
    /// Prepares the screen at pre-battle values. It hides the markers and effects, fills the
    /// summoner card, sets every bar to its old exp, refreshes the fight value, fills each occupied
    /// hero card and finally starts the drop list coroutine.
    /// </summary>
    private void GetAllInformation()
    {
        ShowUserLevelUp.SetActive(false);
        ShowHero1LevelUp.SetActive(false);
        ShowHero2LevelUp.SetActive(false);
        ShowHero3LevelUp.SetActive(false);
        ShowHero4LevelUp.SetActive(false);
        ShowHero5LevelUp.SetActive(false);

		StarEffect1.SetActive (false);
		StarEffect2.SetActive (false);
		StarEffect3.SetActive (false);

        // Old hero levels are computed here so the hero cards below can show them. The user's old
        // level is computed later, in UpdateSettleData.
        OldHero1Level = expMgr.GetLevelByExp(int.Parse(initPlayer.Player1OldExp.ToString()), ExpKey.heroExp);
        OldHero2Level = expMgr.GetLevelByExp(int.Parse(initPlayer.Player2OldExp.ToString()), ExpKey.heroExp);
        OldHero3Level = expMgr.GetLevelByExp(int.Parse(initPlayer.Player3OldExp.ToString()), ExpKey.heroExp);
        OldHero4Level = expMgr.GetLevelByExp(int.Parse(initPlayer.Player4OldExp.ToString()), ExpKey.heroExp);
        OldHero5Level = expMgr.GetLevelByExp(int.Parse(initPlayer.Player5OldExp.ToString()), ExpKey.heroExp);

        if (HeroEffect1 != null)
        {
            HeroEffect1.SetActive(false);
        }
        if (HeroEffect2 != null)
        {
            HeroEffect2.SetActive(false);
        }
        if (HeroEffect3 != null)
        {
            HeroEffect3.SetActive(false);
        }
        if (HeroEffect4 != null)
        {
            HeroEffect4.SetActive(false);
        }
        if (HeroEffect5 != null)
        {
            HeroEffect5.SetActive(false);
        }
        string SummonerName = userMgr.GetValue((UserKey.nickname).ToString());
        string SummonerOldExp = initPlayer.UserOldExp.ToString();
        var summonerInfo = Context.SummonerInfor;
        summonerInfo.HeroName = SummonerName;
        string SummonerCid = DataSingleton<UserMgr>.instance.GetValue(UserKey.head.ToString());
        // Icon, background and frame of the summoner card all come from the user's head id.
        summonerInfo.HeroIcon =  DataSingleton<UserMgr>.instance.GetHeroIconInfo(SummonerCid,HeroIconInfor.HeroIcon);
        summonerInfo.HeroBg = DataSingleton<UserMgr>.instance.GetHeroIconInfo(SummonerCid, HeroIconInfor.HeroBg);
        summonerInfo.HeroBox = DataSingleton<UserMgr>.instance.GetHeroIconInfo(SummonerCid, HeroIconInfor.HeroBox);
        // OldUserLevel is still its default at this point. The UpdateExpAndLevel call just below
        // overwrites HeroLevel with the level derived from the old exp.
        summonerInfo.HeroLevel = OldUserLevel.ToString();
        // Type 2 reads the "userExp" settlement entry. The hero cards use type 1, so every hero
        // shows the same "heroExp" value.
        summonerInfo.AddHeroExp = "EXP" + "+" + GetHeroEXP(2).ToString();

        // Passing the old exp as both values makes the difference 0, so the bar shows the old exp
        // whatever TempTime is.
        UpdateExpAndLevel((int)(initPlayer.UserOldExp), (int)(initPlayer.UserOldExp), ExpKey.userExp, Context.SummonerInfor);
        if (!string.IsNullOrEmpty(GetUserRoleInformationByPositonCode(1, UserRolesKey.id + string.Empty)))
        {
            UpdateExpAndLevel((int)(initPlayer.Player1OldExp), (int)(initPlayer.Player1OldExp), ExpKey.heroExp, Context.Hero1);
        }
        if (!string.IsNullOrEmpty(GetUserRoleInformationByPositonCode(2, UserRolesKey.id + string.Empty)))
        {
            UpdateExpAndLevel((int)(initPlayer.Player2OldExp), (int)(initPlayer.Player2OldExp), ExpKey.heroExp, Context.Hero2);
        }
        if (!string.IsNullOrEmpty(GetUserRoleInformationByPositonCode(3, UserRolesKey.id + string.Empty)))
        {
            UpdateExpAndLevel((int)(initPlayer.Player3OldExp), (int)(initPlayer.Player3OldExp), ExpKey.heroExp, Context.Hero3);
        }
        if (!string.IsNullOrEmpty(GetUserRoleInformationByPositonCode(4, UserRolesKey.id + string.Empty)))
        {
            UpdateExpAndLevel((int)(initPlayer.Player4OldExp), (int)(initPlayer.Player4OldExp), ExpKey.heroExp, Context.Hero4);
        }
        if (!string.IsNullOrEmpty(GetUserRoleInformationByPositonCode(5, UserRolesKey.id + string.Empty)))
        {
            UpdateExpAndLevel((int)(initPlayer.Player5OldExp), (int)(initPlayer.Player5OldExp), ExpKey.heroExp, Context.Hero5);
        }
        DataSingleton<UserMgr>.instance.SetFightVal();

        if (!string.IsNullOrEmpty(GetUserRoleInformationByPositonCode(1, UserRolesKey.id + string.Empty)))
        {
            Context.Hero1.ShowHeroPlane = true;
            // Type 3 gives the skin icon of the hero's cid.
            Context.Hero1.HeroIcon = GetHeroQuality(1, 3);
            Context.Hero1.HeroName = GetHeroName(1);
            Context.Hero1.HeroLevel = OldHero1Level.ToString();
            Context.Hero1.AddHeroExp = "EXP" + "+" + GetHeroEXP(1);
            // Type 1 is the last character of the cid. It selects the background; for example, a
            // cid ending in 3 gives "head_box03b".
            int tempHeroQuality1 = int.Parse(GetHeroQuality(1, 1));
            int tempHeroQuality = int.Parse(GetHeroQuality(1, 2));
            Context.Hero1.HeroBg = "head_box0" + tempHeroQuality1 + "b";
            // The frame comes from the star level. int.Parse throws if that value is empty.
            Context.Hero1.HeroBox = Tools.GetHeroBoxByStarLv(int.Parse(getHeroStarLv(1)));
            // The star sprite is derived from the quality digit and the role's node value.
            Context.Hero1.HeroStarNumber = Tools.GetHeroStarByQualityAndNode(tempHeroQuality1, int.Parse(GetUserRoleInformationByPositonCode(1, UserRolesKey.node + string.Empty)));
        }
        else
        {
            Context.Hero1.ShowHeroPlane = false;
        }



        if (!string.IsNullOrEmpty(GetUserRoleInformationByPositonCode(2, UserRolesKey.id + string.Empty)))
        {
            Context.Hero2.ShowHeroPlane = true;
            Context.Hero2.HeroIcon = GetHeroQuality(2, 3);
            Context.Hero2.HeroName = GetHeroName(2);
            Context.Hero2.HeroLevel = OldHero2Level.ToString();
            Context.Hero2.AddHeroExp = "EXP" + "+" + GetHeroEXP(1);
            int tempHeroQuality2 = int.Parse(GetHeroQuality(2, 1));
            int tempHeroQuality = int.Parse(GetHeroQuality(2, 2));
            Context.Hero2.HeroBg = "head_box0" + tempHeroQuality2 + "b";
            Context.Hero2.HeroBox = Tools.GetHeroBoxByStarLv(int.Parse(getHeroStarLv(2)));
            Context.Hero2.HeroStarNumber = Tools.GetHeroStarByQualityAndNode(tempHeroQuality2, int.Parse(GetUserRoleInformationByPositonCode(2, UserRolesKey.node + string.Empty)));
        }
        else
        {
            Context.Hero2.ShowHeroPlane = false;
        }


        if (!string.IsNullOrEmpty(GetUserRoleInformationByPositonCode(3, UserRolesKey.id + string.Empty)))
        {
            Context.Hero3.ShowHeroPlane = true;
            Context.Hero3.HeroIcon = GetHeroQuality(3, 3);
            Context.Hero3.HeroName = GetHeroName(3);
            Context.Hero3.HeroLevel = OldHero3Level.ToString();
            Context.Hero3.AddHeroExp = "EXP" + "+" + GetHeroEXP(1);
            int tempHeroQuality3 = int.Parse(GetHeroQuality(3, 1));
            int tempHeroQuality = int.Parse(GetHeroQuality(3, 2));
            Context.Hero3.HeroBg = "head_box0" + tempHeroQuality3 + "b";
            Context.Hero3.HeroBox = Tools.GetHeroBoxByStarLv(int.Parse(getHeroStarLv(3)));
            Context.Hero3.HeroStarNumber = Tools.GetHeroStarByQualityAndNode(tempHeroQuality3, int.Parse(GetUserRoleInformationByPositonCode(3, UserRolesKey.node + string.Empty)));
        }
        else
        {
            Context.Hero3.ShowHeroPlane = false;
        }

        if (!string.IsNullOrEmpty(GetUserRoleInformationByPositonCode(4, UserRolesKey.id + string.Empty)))
        {
            Context.Hero4.ShowHeroPlane = true;
            Context.Hero4.HeroIcon = GetHeroQuality(4, 3);
            Context.Hero4.HeroName = GetHeroName(4);
            Context.Hero4.HeroLevel = OldHero4Level.ToString();
            Context.Hero4.AddHeroExp = "EXP" + "+" + GetHeroEXP(1);
            int tempHeroQuality4 = int.Parse(GetHeroQuality(4, 1));
            int tempHeroQuality = int.Parse(GetHeroQuality(4, 2));
            Context.Hero4.HeroBg = "head_box0" + tempHeroQuality4 + "b";
            Context.Hero4.HeroBox = Tools.GetHeroBoxByStarLv(int.Parse(getHeroStarLv(4)));
            Context.Hero4.HeroStarNumber = Tools.GetHeroStarByQualityAndNode(tempHeroQuality4, int.Parse(GetUserRoleInformationByPositonCode(4, UserRolesKey.node + string.Empty)));
        }
        else
        {
            Context.Hero4.ShowHeroPlane = false;
        }
        if (!string.IsNullOrEmpty(GetUserRoleInformationByPositonCode(5, UserRolesKey.id + string.Empty)))
        {
            Context.Hero5.ShowHeroPlane = true;
            Context.Hero5.HeroIcon = GetHeroQuality(5, 3);
            Context.Hero5.HeroName = GetHeroName(5);
            Context.Hero5.HeroLevel = OldHero5Level.ToString();
            Context.Hero5.AddHeroExp = "EXP" + "+" + GetHeroEXP(1);
            int tempHeroQuality5 = int.Parse(GetHeroQuality(5, 1));
            int tempHeroQuality = int.Parse(GetHeroQuality(5, 2));
            Context.Hero5.HeroBg = "head_box0" + tempHeroQuality5 + "b";
            Context.Hero5.HeroBox = Tools.GetHeroBoxByStarLv(int.Parse(getHeroStarLv(5)));
            Context.Hero5.HeroStarNumber = Tools.GetHeroStarByQualityAndNode(tempHeroQuality5, int.Parse(GetUserRoleInformationByPositonCode(5, UserRolesKey.node + string.Empty)));
        }
        else
        {
            Context.Hero5.ShowHeroPlane = false;
        }
        // The drop list fills in over time, in parallel with the rest of the screen.
        StartCoroutine(DealWithGetEquipment());
    }

    /// <summary>
    /// Builds the drop list from InitPlayer.SettleMentObjects. Item entries are "dropItemN" keys
    /// whose values look like "id|count". Slot 0 is gold, slot 1 is magicstone, and slots from 2 up
    /// are the items. After each slot it waits 0.3 s, so entries appear one at a time. For example,
    /// one item gives EquipLength 1, three slots and about 0.9 s in total.
    /// </summary>
    IEnumerator DealWithGetEquipment()
    {
        int EquipLength = 0;
        List<string> EquipIcons = new List<string>();
        List<string> EquipNumbers = new List<string>();
        List<string> EquipIDs = new List<string>();
        // Clearing first means the list only ever holds the entries added below.
        Context.SettlementGood.Clear();
        Dictionary<string, object> equipDic = new Dictionary<string, object>();
        equipDic = initPlayer.SettleMentObjects;
        // Probes "dropItem0" up to "dropItem(Count-1)", using the dictionary's total key count as
        // the limit. Gaps are skipped and only the keys found add items.
        for (int i = 0; i < equipDic.Count; i++)
        {
            if (equipDic.ContainsKey("dropItem" + i))
            {
                EquipLength++;
                EquipIcons.Add(GetEquipIconbyEquipID(equipDic["dropItem" + i].ToString()));
                // Split('|')[1] needs the "id|count" form; a value without "|" throws
                // IndexOutOfRangeException.
                EquipNumbers.Add(equipDic["dropItem" + i].ToString().Split('|')[1]);
                EquipIDs.Add(equipDic["dropItem" + i].ToString().Split('|')[0]);
            }
        }
        // Two extra iterations leave room for the gold and magicstone slots before the items. Slot
        // i from 2 up maps to item i - 2.
        for (int i = 0; i < EquipLength + 2; i++)
        {
            // Gold is listed only when the key exists and parses to a positive number.
            if (i == 0 && equipDic.ContainsKey("dropGold") && int.Parse(equipDic["dropGold"].ToString()) > 0)
            {
                SettelementGoodInfor SGInforGold = new SettelementGoodInfor();
                // Gold uses resource row "1" for its icon, name and description.
                SGInforGold.cid = "1";
                SGInforGold.GoodIcon = DataSingleton<ResourcesMgr>.instance._GetValueByPropertyName("1", ResourcesKey.icon.ToString()).ToString();
                SGInforGold.Name = DataSingleton<ResourcesMgr>.instance._GetValueByPropertyName("1", ResourcesKey.name.ToString()).ToString();
                SGInforGold.Descript = DataSingleton<ResourcesMgr>.instance._GetValueByPropertyName("1", ResourcesKey.describe.ToString()).ToString();
                SGInforGold.GoodNumber = equipDic["dropGold"].ToString();
                SGInforGold.IsHero = false;
                SGInforGold.Effect = "1";
				Context.SettlementGood.Add(SGInforGold);
            }
            if (i == 1 && equipDic.ContainsKey("magicstone") && int.Parse(equipDic["magicstone"].ToString()) > 0)
            {
                SettelementGoodInfor SGInforMagic = new SettelementGoodInfor();
                // Magicstone uses resource row "3".
                SGInforMagic.cid = "3";
                SGInforMagic.GoodIcon = DataSingleton<ResourcesMgr>.instance._GetValueByPropertyName("3", ResourcesKey.icon.ToString()).ToString();
                SGInforMagic.Name = DataSingleton<ResourcesMgr>.instance._GetValueByPropertyName("3", ResourcesKey.name.ToString()).ToString();
                SGInforMagic.Descript = DataSingleton<ResourcesMgr>.instance._GetValueByPropertyName("3", ResourcesKey.describe.ToString()).ToString();
                SGInforMagic.GoodNumber = equipDic["magicstone"].ToString();
                SGInforMagic.Effect = "1";
                SGInforMagic.IsHero = false;
				Context.SettlementGood.Add(SGInforMagic);
            }
            if (i > 1)
            {
                SettelementGoodInfor SGInfor = new SettelementGoodInfor();
                SGInfor.GoodIcon = EquipIcons[i - 2];
                SGInfor.GoodNumber = EquipNumbers[i - 2];
                SGInfor.cid = EquipIDs[i - 2];
                // The first two characters of the id pick the table: "11" reads EquipMgr, "12"
                // reads ItemMgr, and "10" reads role data. The else belongs only to the "10"
                // check, so every non-"10" id gets IsHero false. Ids with other prefixes keep the
                // icon found earlier and no name.
                if (EquipIDs[i - 2].Substring(0, 2) == "11")
                {
                    SGInfor.Name = DataSingleton<EquipMgr>.instance._GetValueByPropertyName(EquipIDs[i - 2], EquipKey.name.ToString());
                    SGInfor.Descript = DataSingleton<EquipMgr>.instance._GetValueByPropertyName(EquipIDs[i - 2], EquipKey.descp.ToString());
                }
                if (EquipIDs[i - 2].Substring(0, 2) == "12")
                {
                    SGInfor.Name = DataSingleton<ItemMgr>.instance._GetValueByPropertyName(EquipIDs[i - 2], ItemKey.name.ToString());
                    SGInfor.Descript = DataSingleton<ItemMgr>.instance._GetValueByPropertyName(EquipIDs[i - 2], ItemKey.describe.ToString());
                }
                if (EquipIDs[i - 2].Substring(0, 2) == "10")
                {
                    SGInfor.Name = Tools.GetNameByDataId(EquipIDs[i - 2]);
                    SGInfor.Descript = Tools.GetDesByDataId(EquipIDs[i - 2]);
                    SGInfor.StarLv = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(EquipIDs[i - 2], RoleKey.star);
                    // For "10" ids the icon from GetEquipIconbyEquipID is replaced by the role
                    // icon.
                    SGInfor.GoodIcon = Tools.GetIconByDataId(EquipIDs[i - 2]);
                    SGInfor.IsHero = true;
                }
                else
                {
                    SGInfor.IsHero = false;
                }

                SGInfor.Effect = "1";
				Context.SettlementGood.Add(SGInfor);
            }
            // The wait also runs for slots 0 and 1 when gold or magicstone is absent, so the item
            // entries still start after 0.6 s.
            yield return new WaitForSeconds(0.3f);

        }

    }
    /// <summary>
    /// Returns the equipment or item name chosen by the two-character prefix. Any other prefix
    /// gives an empty string. Substring throws on ids shorter than two characters.
    /// </summary>
    string GetGoodNameByEquipID(string ID)
    {
        string GoodName = string.Empty;
        EquipMgr equipMgr = DataSingleton<EquipMgr>.instance;
        ItemMgr itemMgr = DataSingleton<ItemMgr>.instance;
        if (ID.Substring(0, 2) == "11")
        {
            GoodName = equipMgr._GetValueByPropertyName(ID.ToString(), EquipKey.name.ToString());
        }
        if (ID.ToString().Substring(0, 2) == "12")
        {
            GoodName = itemMgr._GetValueByPropertyName(ID.ToString(), ItemKey.name.ToString());
        }
        return GoodName;
    }

    /// <summary>
    /// 通过位置得到当前英雄cid
    /// 爬塔玩法特殊处理；只有1 号位上阵
    /// </summary>
    /// <param name="Pos"></param>
    /// <returns></returns>
    private string GetUserRoleInformationByPositonCode(int Pos, string UserRoleKey)
    {
        if (MonoSingleton<GameControl>.instance.gameType == GameType.Hide ||
            MonoSingleton<GameControl>.instance.gameType == GameType.Run)
        {
            if (Pos == 1)
            {
                return Tools.GetUserRoleInformationByPositonCode(Pos, UserRoleKey);
            }else
            {
                return string.Empty;
            }
        }else
        {
            return Tools.GetUserRoleInformationByPositonCode(Pos, UserRoleKey);
        }
    }

    /// <summary>
    /// Receives the whole "id|count" string: the prefix is checked on it, and only the part before
    /// "|" is looked up. Prefixes other than "11" and "12" give an empty icon.
    /// </summary>
    string GetEquipIconbyEquipID(string equipID)
    {
        string icon = string.Empty;
        EquipMgr equipMgr = DataSingleton<EquipMgr>.instance;
        ItemMgr itemMgr = DataSingleton<ItemMgr>.instance;
        if (equipID.Substring(0, 2) == "11")
        {
            icon = equipMgr._GetValueByPropertyName(equipID.Split('|')[0], EquipKey.icon.ToString());
        }
        if (equipID.Substring(0, 2) == "12")
        {
            icon = itemMgr._GetValueByPropertyName(equipID.Split('|')[0], ItemKey.image.ToString());
        }

        return icon;
    }


    /// <summary>
    /// Interpolates from old exp toward current exp with the fraction TempTime / 1.5. It derives
    /// the level from that exp and fills the bar as (exp - GetTotalExpByType(level)) /
    /// GetExpByLevel(level). Example: old 100, current 400 and TempTime 0.75 give exp 250; if those
    /// lookups return 200 and 100, the fill is 0.5.
    /// </summary>
    void UpdateExpAndLevel(int OldExp, int CurrentExp, ExpKey expKey, HeroInforContext HIC)
    {
        int TotalExp = CurrentExp - OldExp;
        float HeroAddExp = ((float)(TempTime / 1.5)) * TotalExp + OldExp;
        int TempHeroLevel = 0;
        // The level comes from the curve named by expKey. Any other key leaves the level at 0.
        if (expKey == ExpKey.userExp)
        {
            TempHeroLevel = expMgr.GetUserLevel((int)HeroAddExp);
        }
        if (expKey == ExpKey.heroExp)
        {
            TempHeroLevel = expMgr.GetHeroLevel((int)HeroAddExp);
        }
        int TotalExpBylevel = expMgr.GetTotalExpByType(TempHeroLevel, expKey);
        int CurrentLevelExp = expMgr.GetExpByLevel(TempHeroLevel, expKey);
        // At the maximum level the bar is simply full, with no next-level division.
        if (expMgr.GetMaxLevel(expKey) == TempHeroLevel)
        {
            HIC.HeroLevel = TempHeroLevel.ToString();
            HIC.HeroCurrentExp = 1;
        }
        else
        {
            float TempHeroNextLevelExp =
                ((HeroAddExp - TotalExpBylevel) / (CurrentLevelExp * 1f));
            // Values of 0.999 and above snap to a full bar.
            if (TempHeroNextLevelExp >= 0.999f)
            {
                TempHeroNextLevelExp = 1;
            }
            HIC.HeroLevel = TempHeroLevel.ToString();
            HIC.HeroCurrentExp = TempHeroNextLevelExp;
        }

    }

    /// <summary>
    /// The final, non-interpolated form of UpdateExpAndLevel. It uses CurrentExp directly with the
    /// same level lookup, maximum-level rule and fill formula, so the bars end exactly at the
    /// post-battle values.
    /// </summary>
    void LastExpAnddLevel(int OldExp, int CurrentExp, ExpKey expKey, HeroInforContext HIC)
    {
        int TempHeroLevel = 0;
        if (expKey == ExpKey.userExp)
        {
            TempHeroLevel = expMgr.GetUserLevel(CurrentExp);
        }
        if (expKey == ExpKey.heroExp)
        {
            TempHeroLevel = expMgr.GetHeroLevel(CurrentExp);
        }
        int TotalExpBylevel = expMgr.GetTotalExpByType(TempHeroLevel, expKey);
        int CurrentLevelExp = expMgr.GetExpByLevel(TempHeroLevel, expKey);
        if (expMgr.GetMaxLevel(expKey) == TempHeroLevel)
        {
            HIC.HeroLevel = TempHeroLevel.ToString();
            HIC.HeroCurrentExp = 1;
        }
        else
        {
            float TempHeroNextLevelExp =
                ((CurrentExp - TotalExpBylevel) / (CurrentLevelExp * 1f));
            if (TempHeroNextLevelExp >= 0.999f)
            {
                TempHeroNextLevelExp = 1;
            }
            HIC.HeroLevel = TempHeroLevel.ToString();
            HIC.HeroCurrentExp = TempHeroNextLevelExp;

        }
    }

    /// <summary>
    /// Type 1 returns the "heroExp" settlement entry and type 2 returns "userExp". A missing key,
    /// or any other type, gives an empty string, so the label then reads just "EXP+".
    /// </summary>
    string GetHeroEXP(int Types)
    {
        string exp = string.Empty;
        if (Types == 1)
        {
            if (initPlayer.SettleMentObjects.ContainsKey("heroExp"))
            {
                exp = initPlayer.SettleMentObjects["heroExp"].ToString();
            }
        }
        if (Types == 2)
        {
            if (initPlayer.SettleMentObjects.ContainsKey("userExp"))
            {
                exp = initPlayer.SettleMentObjects["userExp"].ToString();
            }
            
        }
        return exp;
    }
    /// <summary>
    /// Returns the cid of the hero at the given position, read from UserRolesMgr by that hero's id.
    /// </summary>
    string GetHeroIcon(int Pos)
    {
        string HeroIcon = string.Empty;
        string hid = string.Empty;


        hid = GetUserRoleInformationByPositonCode(Pos, UserRolesKey.id + string.Empty);

        var cid = Urm._GetValueByPropertyName(hid, UserRolesKey.cid + string.Empty);
        HeroIcon = cid;

        return HeroIcon;
    }
    /// <summary>
    /// Maps position to hero id, then to cid, then reads the name from RoleMgr.
    /// </summary>
    string GetHeroName(int Pos)
    {
        string HeroName = string.Empty;
        string hid = string.Empty;

        hid = GetUserRoleInformationByPositonCode(Pos, UserRolesKey.id + string.Empty);

        var cid = Urm._GetValueByPropertyName(hid, UserRolesKey.cid + string.Empty);
        HeroName = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(cid, RoleKey.name + string.Empty);

        return HeroName;
    }

    /// <summary>
    /// The hero's star level string from UserRolesMgr, or whatever that lookup returns for an empty
    /// position.
    /// </summary>
    public string getHeroStarLv(int Pos)
    {
        var HeroStarLevel = string.Empty;
        string hid = string.Empty;

        hid = GetUserRoleInformationByPositonCode(Pos, UserRolesKey.id + string.Empty);

        HeroStarLevel = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.starlv.ToString());

        return HeroStarLevel;
    }

    /// <summary>
    /// Returns "1" for any type other than 1, 2 or 3. Type 1 takes the last character of the cid,
    /// which throws on an empty cid; callers use it only for occupied positions.
    /// </summary>
    string GetHeroQuality(int pos, int Type)
    {
        string HeroQuality = "1";
        string hid = string.Empty;

        hid = GetUserRoleInformationByPositonCode(pos, UserRolesKey.id + string.Empty);
        if (Type == 1)
        {
            string cid = Urm._GetValueByPropertyName(hid, UserRolesKey.cid.ToString());
            HeroQuality = cid.Substring(cid.Length - 1, 1);
        }
        if (Type == 2)
        {
            HeroQuality = Urm._GetValueByPropertyName(hid, UserRolesKey.starlv.ToString());
        }
        if (Type == 3)
        {
            string cid = Urm._GetValueByPropertyName(hid, UserRolesKey.cid.ToString());
            HeroQuality = DataSingleton<UserRolesMgr>.instance.GetSkinIconByHeroID(cid);
        }

        return HeroQuality;
    }
    /// <summary>
    /// Clears all five quality flags, then sets the one that matches 1 to 5; a value outside that
    /// range leaves all of them false. The star sprite name is "star0" plus the star count, for
    /// example 3 gives "star03".
    /// </summary>
    void UpdateHeroQualityAndStar(HeroInforContext HeroInfor, int HeroQuality, int HeroStar)
    {
        HeroInfor.IsQuality1 = false;
        HeroInfor.IsQuality2 = false;
        HeroInfor.IsQuality3 = false;
        HeroInfor.IsQuality4 = false;
        HeroInfor.IsQuality5 = false;

        if (HeroQuality == 1)
        {
            HeroInfor.IsQuality1 = true;
        }
        else if (HeroQuality == 2)
        {
            HeroInfor.IsQuality2 = true;
        }
        else if (HeroQuality == 3)
        {
            HeroInfor.IsQuality3 = true;
        }
        else if (HeroQuality == 4)
        {
            HeroInfor.IsQuality4 = true;
        }
        else if (HeroQuality == 5)
        {
            HeroInfor.IsQuality5 = true;
        }
        HeroInfor.HeroStarNumber = "star0" + HeroStar;


    }

    /// <summary>
    /// An empty position gives 0. Otherwise the role's exp string is parsed, and int.Parse throws
    /// if it is not an integer.
    /// </summary>
    int GetHeroTotalExp(int pos)
    {
        int TotalExp = 0;
        string hid = string.Empty;

        hid = GetUserRoleInformationByPositonCode(pos, UserRolesKey.id + string.Empty);
        if (!string.IsNullOrEmpty(hid))
        {
            TotalExp = int.Parse(DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.exp + string.Empty));
        }
        return TotalExp;
    }

    /// <summary>
    /// 控制页面的顺序
    /// </summary>
    /// <returns></returns>
    private bool initAllPages = false;
    /// <summary>
    /// Shows the follow-up pages one at a time. Each wait ends when the page reference is null or
    /// IsShow turns false. The order is: first-pass rewards, gift equipment on one fixed mission,
    /// summoner level-up, then the new-module pop-up. After them it starts the gather effect and
    /// waits for PlayBottom from Update before the bottom tween and the tutorial game-over event.
    /// </summary>
    private  IEnumerator DelayShowBackPages(string oldExp)
    {
        // Clears the tutorial's active-button dictionary before any follow-up page opens.
        MonoSingleton<TeachManager>.instance.ClearActiveButtonIdDic();
        TweenPage page = null;
        Debug.Log("misssionid:" + MonoSingleton<GameControl>.instance.missionId);

        // First-pass rewards appear only when the scene allows showing goods, this is the first
        // clear, and the mission is not the excluded fixed id.
        if (DataSingleton<SceneTypeMgr>.instance.IsShowGetGoods() && MonoSingleton<LevelManager>.instance.isFirstFight && MonoSingleton<GameControl>.instance.missionId != "10101")
        {
            MonoSingleton<CommonPageMgr>.instance.BringPageFirstPass(true, MonoSingleton<LevelManager>.instance.firstPassData);
            page = MonoSingleton<CommonPageMgr>.instance.pageFirstPass;
            while (page && page.IsShow) yield return null;
        }
        if (MonoSingleton<GameControl>.instance.missionId == "10212" && MonoSingleton<LevelManager>.instance.isFirstFight)
        {

            Debuger.Log("Game mission Id : " + MonoSingleton<GameControl>.instance.missionId + "  is first Fight : " +
                        MonoSingleton<LevelManager>.instance.isFirstFight);
                MonoSingleton<CommonPageMgr>.instance.BringPageGiftEquipment(true);
            page = MonoSingleton<CommonPageMgr>.instance.pageGiftEquipment;
            while (page && page.IsShow) yield return null;
        }
       
        {
            // Both pages in this block are requested every time. How long each wait lasts depends
            // only on the page's IsShow state.
            MonoSingleton<CommonPageMgr>.instance.BringSummonerLevelUp(true, oldExp);
            page = MonoSingleton<CommonPageMgr>.instance.summonerLevelUp;
            while (page && page.IsShow)
                yield return null;

            // The old level is parsed again from the exp string given at start. The new-module
            // page receives it.
            int oldLevel = DataSingleton<ExpMgr>.instance.GetLevelByExp(int.Parse(oldExp), ExpKey.userExp);

            MonoSingleton<CommonPageMgr>.instance.BringPagePopNewModule(true, oldLevel);
            page = MonoSingleton<CommonPageMgr>.instance.popNewModule;
            while (page && page.IsShow)
                yield return null;
        }

        #region 
        StartCoroutine(WaiterGetherEffect());
        // Polls once per frame until the middle phase in Update passes 2.3 s and sets PlayBottom.
        while (PlayBottom == false)
            yield return null;
       
        if (PlayBottom)
        {
            // Plays the bottom tween once, then tells TeachManager the game is over.
            if (PlayBottomTween)
            {
                BottomTween.Play(true);

                PlayBottomTween = false;
                MonoSingleton<TeachManager>.instance.ReceiveGameOverEvent(true);
            }
            PlayBottomTime += Time.deltaTime;
            if (PlayBottomTime >5)
            {
                PlayBottom = false;
            }
        }


        #endregion

    }
}
