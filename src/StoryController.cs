/*
 * Runs a dialogue scene on a shared story UI when a message or tutorial step triggers it. Lines
 * come from the inspector array, or, when UIStoryID is set, are rebuilt in Awake from the story
 * table. BeginEvent only arms a flag; Update then counts WaiterTime down, pauses game time, hides
 * the mission and fight UI, and starts PlayStory. PlayStory shows each line on its side, waits for
 * a click or a timeout, restores time and UI, broadcasts UIStoryFinish and chains the next
 * tutorial step. Click and trigger messages carry a GameObject name and are ignored unless it
 * matches this object's name.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System;

public class StoryController : EventBase
{
    /// <summary>
    /// Turns on the check in IsCanOpen that blocks the story in PVE once the matching elite mission
    /// has been won.
    /// </summary>
    public bool IsOneTime;
    public StoryStructure[] storyStructures;
    private int StoryIndex;
    public string UIStoryID = string.Empty;

    GameObject ReachTarget;
    GameObject BloadGo;

    GameObject[] players;
    public bool IsMovieEvent;

    /// <summary>
    /// Seconds between BeginEvent and the start of the story. Update counts it down in place, so a
    /// later trigger on the same object finds it already at or below zero and starts on the next
    /// frame.
    /// </summary>
    public float WaiterTime;

    bool StartStory;
    float TempTime;

    int CurrentStoryNumber;

    float UpBannerTime;
    float DownBannerTime;

    GameObject DownBanner;
    GameObject DownInnerBanner;
    GameObject LeftRole;
    GameObject LeftTalk;
    GameObject UpBanner;
    GameObject RightTalk;
    GameObject RightRole;

    float LeftRoleTime;

    GameObject ClickGO;
    BoxCollider clickCollider;

    bool LeftIsHasGO;
    bool RightIsHasGO;

    /// <summary>
    /// Set by PrintTip when a click message names this object. WaitForTime clears it on every exit,
    /// including timeouts, so a click during a wait that cannot be skipped is dropped rather than
    /// carried into the next line's wait.
    /// </summary>
    bool IsActiveClick;

    GameObject Backgrounds;


    public Transform UI_StoryTra;
    private UI_Story UI_story;

    /// <summary>
    /// Invoked once near the end of PlayStory, after time scale, UI and tutorial steps are restored
    /// but before the story panel is hidden.
    /// </summary>
    public Action OnFinish;

    private string[] playerNames;
    private bool isBringByCameraEvent;
    private string LeftIconName = string.Empty;
    private string RightIconName = string.Empty;

    /// <summary>
    /// Listeners added here are removed in OnDestroy with the same handlers. Table data is bound
    /// here so it is in place before Start and before any trigger arrives.
    /// </summary>
    private void Awake()
    {
		Messenger<string>.AddListener("MovieEvent", MovieEvent);
		Messenger<string>.AddListener("UIStoryClick", PrintTip);
        Messenger<string>.AddListener("OnOpenStep", OnOpenStep);

		BindUIStoryData();
    }

	private void BindUIStoryData()
    {
		if (!string.IsNullOrEmpty(UIStoryID))
        {
			var uiStoryList = DataSingleton<UIStoryMgr>.instance.GetUIStoryData(UIStoryID);
			// A UIStoryID with no rows sets storyStructures to null, and then Update never starts
			// the story.
			if (uiStoryList != null && uiStoryList.Count >= 1)
            {
				StoryStructure[] structArray = new StoryStructure[uiStoryList.Count];
                for (int i = 0; i < uiStoryList.Count; i++)
                {
					Dictionary<string, string> dict = uiStoryList[i];
					StoryStructure story = new StoryStructure();
                    // Each row must contain every key read below, or the dictionary indexer
                    // throws. ModelSize must also parse as a float.
                    story.roleName = dict[UIStoryKey.HeroName.ToString()];
                    story.TalkContent = dict[UIStoryKey.TalkContent.ToString()];
                    story.modelName = dict[UIStoryKey.HeroModel.ToString()];
                    story.modelScale = float.Parse(dict[UIStoryKey.ModelSize.ToString()]);
                    story.animationName = dict[UIStoryKey.AnimateName.ToString()];
                    // Any side value other than exactly "left" puts the line on the right.
                    story.dirctionType = dict[UIStoryKey.LeftOrRight.ToString()] == "left" ? DirctionType.Left : DirctionType.Right;
					structArray[i] = story;
                }
				storyStructures = structArray;
            }
            else
            {
				storyStructures = null;
            }
        }
    }

    private void OnDestroy()
    {
		Messenger<string>.RemoveListener("MovieEvent", MovieEvent);
		Messenger<string>.RemoveListener("UIStoryClick", PrintTip);
        Messenger<string>.RemoveListener("OnOpenStep", OnOpenStep);
    }

    void Start()
    {
        // Without an assigned transform, the UI root is looked up by the name UI_story. The parts
        // cached below must be set before PlayStory runs.
        if (UI_StoryTra == null)
        {
            UI_StoryTra = GameObject.Find("UI_story").transform;
        }
        UI_story = UI_StoryTra.GetComponent<UI_Story>();

        DownBanner = UI_story.DownBanner;
        DownInnerBanner = UI_story.DownInnerBanner;
        LeftRole = UI_story.LeftRole;
        LeftTalk = UI_story.LeftTalk;
        UpBanner = UI_story.UpBanner;
        RightRole = UI_story.RightRole;
        RightTalk = UI_story.RightTalk;
        clickCollider = UI_story.clickCollider;
        Backgrounds = UI_story.Backgrounds;
    }

    void Update()
    {
        if (StartStory)
        {
            if (storyStructures != null && storyStructures.Length >= 1)
            {
                // Time.deltaTime is scaled game time, so this countdown stalls while the game is
                // already paused.
                WaiterTime -= Time.deltaTime;
                if (WaiterTime <= 0f)
                {
                    UI_story.storyName = this.gameObject.name;
                    if (MonoSingleton<UI_Mission>.IsExist() && MonoSingleton<UI_Fight>.IsExist())
                    {
                        MonoSingleton<UI_Mission>.instance.Hide(true);
                        MonoSingleton<UI_Fight>.instance.Hide(true);
                    }

                    // Game time is frozen with this controller as the key, and PlayStory restores
                    // scale 1 with the same key at its end.
                    MonoSingleton<TimeManager>.instance.SetTimeScale(this, 0f);

                    StoryIndex = 1;
                    // StartStory is cleared later in this same block, so one trigger starts the
                    // coroutine only once.
                    StartCoroutine("PlayStory");
                    // Tutorial audio that is playing when the story begins is paused and marked
                    // with IsPausePlay. At the end, only that flag and IsPlayUIStory are cleared.
                    if (MonoSingleton<TeachLobbyControl>.instance.IsPlayingAudion)
                    {
                        MonoSingleton<TeachLobbyControl>.instance.PauseAudio();
                        MonoSingleton<TeachLobbyControl>.instance.IsPausePlay = true;
                    }
                    MonoSingleton<TeachLobbyControl>.instance.IsPlayUIStory = true;
                    StartStory = false;
                }
            }
        }
    }

    public override void BeginEvent()
    {
        if (!IsCanOpen())
        {
            return;
        }

        StartStory = true;
    }

    IEnumerator PlayStory()
    {
        UI_story.ShowPanel(true);

        Backgrounds.GetComponent<UISprite>().enabled = true;

        UIPlayTween UpBannerUI = UpBanner.GetComponent<UIPlayTween>();
        UpBannerUI.Play(true);

        UIPlayTween DownInnerBannerUI = DownInnerBanner.GetComponent<UIPlayTween>();
        DownInnerBannerUI.Play(true);

        UIPlayTween DownBannerUI = DownBanner.GetComponent<UIPlayTween>();
        DownBannerUI.Play(true);

        UI_story.HideText();


        UIPanel storyPanel = UI_StoryTra.GetComponent<UIPanel>();
        // One frame passes after the banners start playing before the panel is marked dirty, so
        // its rebuild includes the newly shown widgets.
        yield return null;
        storyPanel.SetDirty();

        foreach (StoryStructure storyStructure in storyStructures)
        {
            UI_story.HideText();
            // The two BlackHeroModel calls pass opposite flags for the two sides, and the flags
            // are swapped between the left and right branches.
            if (storyStructure.dirctionType == DirctionType.Left)
            {
                UI_story.HideText();

                clickCollider.enabled = true;
                UI_story.BlackHeroModel(true, false);
                UI_story.BlackHeroModel(false, true);
                UI_story.SetRoleName(true, storyStructure.roleName);

                string lastModelName = UI_story.GetModelName(true);
                // When this side's model name changes, the old role is taken out and given 0.1 s
                // before the new model is generated. When the name is the same, the role stays in
                // place.
                if (lastModelName != storyStructure.modelName)
                {
                    UI_story.BringInRole(true, false);
                    yield return StartCoroutine(WaitForTime(0.1f, false));
                }

                UI_story.GenerateRoleModel(true, storyStructure.modelName, storyStructure.modelScale);
                UI_story.PlayAnimation(true, storyStructure.animationName);

                UI_story.BringInRole(true, true);
                yield return StartCoroutine(WaitForTime(0.25f, false));

                UI_story.ShowText(true, storyStructure.TalkContent);
                // Each line stays up for at most 5 s of real time, and a click on this object ends
                // the wait early.
                yield return StartCoroutine(WaitForTime(5f, true));
            }
            else
            {
                UI_story.HideText();
                clickCollider.enabled = true;
                UI_story.BlackHeroModel(true, true);
                UI_story.BlackHeroModel(false, false);
                UI_story.SetRoleName(false, storyStructure.roleName);

                string lastModelName = UI_story.GetModelName(false);
                if (lastModelName != storyStructure.modelName)
                {
                    UI_story.BringInRole(false, false);
                    yield return StartCoroutine(WaitForTime(0.1f, false));
                }

                UI_story.GenerateRoleModel(false, storyStructure.modelName, storyStructure.modelScale);
                UI_story.PlayAnimation(false, storyStructure.animationName);

                UI_story.BringInRole(false, true);
                UI_story.ShowText(false, storyStructure.TalkContent);

                // The right side shows its text together with the role, then waits 0.5 s that a
                // click cannot skip. The left side instead waits 0.25 s before showing its text.
                yield return StartCoroutine(WaitForTime(0.5f, false));
                yield return StartCoroutine(WaitForTime(5f, true));
            }
        }

        clickCollider.enabled = false;
        UI_story.BringInRole(true, false);
        UI_story.BringInRole(false, false);
        UI_story.HideText();
        UI_story.DestroyRoles();

        UpBannerUI.Play(false);
        DownInnerBannerUI.Play(false);
        DownBannerUI.Play(false);
        Backgrounds.GetComponent<UISprite>().enabled = false;

        MonoSingleton<TimeManager>.instance.SetTimeScale(this, 1f);

        // A story started through MovieEvent leaves the mission and fight UI hidden when it ends.
        if (!isBringByCameraEvent)
        {
            if (MonoSingleton<UI_Mission>.IsExist() && MonoSingleton<UI_Fight>.IsExist())
            {
                MonoSingleton<UI_Mission>.instance.Hide(false);
                MonoSingleton<UI_Fight>.instance.Hide(false);
            }
        }

        Messenger<string>.Broadcast("UIStoryFinish", this.gameObject.name);
        if (MonoSingleton<TeachLobbyControl>.instance.IsPausePlay)
        {
            MonoSingleton<TeachLobbyControl>.instance.IsPausePlay = false;
        }
        MonoSingleton<TeachLobbyControl>.instance.IsPlayUIStory = false;

        if (isInStep)
        {
            MonoSingleton<TeachManager>.instance.CloseStep(stepId);
            isInStep = false;
        }

        // The next step opens only while the current mission is neither won nor elite. A step
        // whose type is "3" is sent to ReceiveEvent instead of OpenStep.
        if (!string.IsNullOrEmpty(nextStepId))
        {
			var umi = DataSingleton<UserMgr>.instance.GetMissionInfo(MonoSingleton<GameControl>.instance.missionId);
			if (!umi.hasWin && !umi.IsElite())
            {
				string type = DataSingleton<TeachMgr>.instance._GetValueByPropertyName(nextStepId, TeachKey.type);
                if (type == "3")
                {
                    MonoSingleton<TeachManager>.instance.ReceiveEvent(nextStepId);
                }
                else
                {
                    MonoSingleton<TeachManager>.instance.OpenStep(nextStepId);
                }
            }
        }

        if (OnFinish != null)
           OnFinish();

        // The panel is hidden last, after OnFinish has run.
        UI_story.ShowPanel(false);
    }


    void SetUITextureSize(UITexture ut)
    {
        if (ut.mainTexture != null)
        {
            ut.width = ut.mainTexture.width;
            ut.height = ut.mainTexture.height;
        }
    }

    Texture2D GetTexutre(string picName)
    {
        return MonoSingleton<ResourceManager>.instance.Load("ui_story/" + picName, typeof(Texture2D), false, true) as Texture2D;
    }

    IEnumerator SetTalkConten(bool Dirction, string TalkContent)
    {
        float beginT = Time.realtimeSinceStartup;
        int TaskLenght = Tools.GetListStrByStr(TalkContent).Count;

        string Contents = string.Empty;
        int CurrentTaskLenght = TaskLenght;

        while (CurrentTaskLenght > 0)
        {
            if(IsActiveClick)
            {
                IsActiveClick = false;

                UI_story.ShowText(Dirction, TalkContent);
                break;
            }

            if (Time.realtimeSinceStartup - beginT > 0.1f)
            {
                beginT = Time.realtimeSinceStartup;
                Contents += Tools.GetListStrByStr(TalkContent)[TaskLenght - CurrentTaskLenght];
                UI_story.ShowText(Dirction, Contents);
                CurrentTaskLenght -= 1;
            }
            yield return null;
        }
    }

    IEnumerator WaitForTime(float time, bool canClick)
    {
        float beginT = Time.realtimeSinceStartup;
        // Real time is used because the story runs at time scale 0, where a wait on scaled time
        // would never finish.
        while (Time.realtimeSinceStartup - beginT < time)
        {
            if (IsActiveClick && canClick)
            {
                break;
            }
            yield return null;
        }

        IsActiveClick = false;
    }

	public void PrintTip(string storyName)
	{
		if (storyName != this.gameObject.name)
        {
			return;
		}
		IsActiveClick = true;
	}

	private void MovieEvent(string objName)
	{
		if (objName == this.gameObject.name)
        {
			isBringByCameraEvent = true;
			BeginEvent();
		}
	}

    private bool isInStep = false;
    public string stepId = string.Empty;
    public string nextStepId = string.Empty;

    /// <summary>
    /// A step whose id equals stepId starts the story and sets isInStep, so PlayStory closes that
    /// step when it ends. Null or empty ids are ignored.
    /// </summary>
    private void OnOpenStep(string stepID)
    {
        if (string.IsNullOrEmpty(stepID))
        {
            return;
        }
        if(stepId != stepID)
        {
            return;
        }

        BeginEvent();
        isInStep = true;
    }


    private bool IsCanOpen()
    {
        // Only one-time stories in PVE are checked, and an empty or "0" mission id allows opening.
        if (IsOneTime && Tools.IsPVE())
        {
            string missionId = MonoSingleton<GameControl>.instance.missionId;
            if (string.IsNullOrEmpty(missionId) || missionId == "0")
            {
                return true;
            }

            // The first character of the mission id is replaced with 1, so "2015" becomes "1015".
            // If that mission has been won, the story is blocked.
            string eliteMissionId = "1" + missionId.Substring(1);
            UserMissionInfo missionInfo = DataSingleton<UserMgr>.instance.GetMissionInfo(eliteMissionId);
            if (missionInfo.hasWin)
            {
                return false;
            }
        }

        return true;
    }
    
}
