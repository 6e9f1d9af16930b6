/*
 * Drives the opening tutorial scene. After a delay or a skip, it fades in, loops the scene music
 * and reports step "0_1" to TeachManager. It then reacts to OnCloseStep messages to chain the
 * steps. Closing "0_1" opens the name page as step "0_2"; closing "0_2" hides it and reports
 * "0_3"; closing "0_3" loads the fight scene. The context built in Awake carries the skip button
 * flag and the name form. The Messenger listeners added in Awake are removed one for one in
 * OnDestroy.
 */
using UnityEngine;
using System.Collections;

public class TeachAnimationScene : MonoBehaviour
{
    public AudioSource audioSource;

    public NguiRootContext View;
    public TeachAnimationSceneContext Context;

    public UIPlayTween changeNamePage;
    public CorrectSummonerNameContext correctSummonerNameContext;
    public UIPlayTween blackWorldTween;
    public UITexture backTexture;
    /// <summary>
    /// Seconds, in scaled game time, that Start waits before the story begins on its own.
    /// </summary>
    public float delayTime = 50;

    private string stepUIstory1 = "0_1";
    private string stepChangeName = "0_2";
    private string stepUIstory2 = "0_3";

    void Awake()
    {
        // The context must exist before View.SetContext binds it and before the name context is
        // read from it.
        Context = new TeachAnimationSceneContext(this);
		View.SetContext(Context);
        correctSummonerNameContext = Context.correctSummonerNameContext;
        Context.IsShowSkipButton = true;

		Messenger.AddListener("CorrectSummonerNameSuccess", CorrectSummonerNameSuccess);
        Messenger<string>.AddListener("RandomGetSummonerName", RandomGetSummonerName);
        Messenger.AddListener("StopAnimationAudio", StopAnimationAudio);
        Messenger.AddListener("StopTeachScenceMusc", StopTeachScenceMusc);

        Messenger<string>.AddListener("OnOpenStep", OnOpenStepInner);
        Messenger<string>.AddListener("OnCloseStep", OnCloseStepInner);
    }

    void OnDestroy()
	{
		Messenger.RemoveListener("CorrectSummonerNameSuccess", CorrectSummonerNameSuccess);
        Messenger<string>.RemoveListener("RandomGetSummonerName", RandomGetSummonerName);
        Messenger.RemoveListener("StopAnimationAudio", StopAnimationAudio);
        Messenger.RemoveListener("StopTeachScenceMusc", StopTeachScenceMusc);

        Messenger<string>.RemoveListener("OnOpenStep", OnOpenStepInner);
        Messenger<string>.RemoveListener("OnCloseStep", OnCloseStepInner);
    }

    void StopAnimationAudio()
    {
        audioSource.Stop();
    }

	void Start ()
	{
        // Started by name so that StopCoroutine("YieldBringPage") in the story and skip paths can
        // cancel it; a coroutine started from an IEnumerator value cannot be stopped by its name
        // string.
        StartCoroutine("YieldBringPage");

        if (PlayerPrefs.HasKey("OpenServerRewards"))
        {
            PlayerPrefs.DeleteKey("OpenServerRewards");
        }
	}

    IEnumerator YieldBringPage()
    {
        yield return new WaitForSeconds(delayTime);
        StartUIStory();
    }

    public void StartUIStory()
    {
        StartCoroutine("StartUIStoryIenum");
    }

    /// <summary>
    /// Skip path: the same steps as StartUIStoryIenum but without the two second pause, so the
    /// background appears and step "0_1" is reported at once.
    /// </summary>
    public void SkipStartUIStory()
    {
        StopCoroutine("YieldBringPage");
        Context.IsShowSkipButton = false;
        blackWorldTween.Play(true);
        AudioSource audio = gameObject.GetComponent<AudioSource>();
        if (audio != null && audio.clip != null)
        {
            audio.rolloffMode = AudioRolloffMode.Logarithmic;
            audio.playOnAwake = false;
            audio.loop = true;
            audio.Play();
        }
        backTexture.enabled = true;
        MonoSingleton<TeachManager>.instance.ReceiveEvent(stepUIstory1);
    }

    IEnumerator StartUIStoryIenum()
    {
        // Cancels the pending delayed start, so calling StartUIStory directly does not start the
        // story a second time when delayTime runs out.
        StopCoroutine("YieldBringPage");
        Context.IsShowSkipButton = false;
        blackWorldTween.Play(true);
        // Music plays only if this object has an AudioSource with a clip; it loops until
        // StopTeachScenceMusc stops it.
        AudioSource audio = gameObject.GetComponent<AudioSource>();
        if (audio != null && audio.clip != null)
        {
            audio.rolloffMode = AudioRolloffMode.Logarithmic;
            audio.playOnAwake = false;
            audio.loop = true;
            audio.Play();
        }
        // Lets the black tween run for two seconds before the background texture appears and the
        // step is reported.
        yield return new WaitForSeconds(2);
        backTexture.enabled = true;
        MonoSingleton<TeachManager>.instance.ReceiveEvent(stepUIstory1);
    }

    void StopTeachScenceMusc()
    {
        AudioSource audio = gameObject.GetComponent<AudioSource>();
        if (audio != null && audio.clip != null)
            audio.Stop();
    }
	
	public void BringCorrectSummonerNamePage()
	{
        MonoSingleton<TeachManager>.instance.OpenStep(stepChangeName);
		changeNamePage.Play(true);
	}

	private void CorrectSummonerNameSuccess()
	{
        // Plays the task success sound, then closes step "0_2"; an OnCloseStep message for that id
        // makes OnCloseStepInner continue the chain.
        Messenger<LobbyAudioType, bool>.Broadcast("PlayLobbyAudio", LobbyAudioType.TaskSuccess, true);
        MonoSingleton<TeachManager>.instance.CloseStep(stepChangeName);
	}

    void RandomGetSummonerName(string SName)
    {
        correctSummonerNameContext.SummonerName = SName;
    }
	
	void LoadTeachScene () {
		//增加删除之前保存的自动战斗状态
        if (PlayerPrefs.HasKey("AutoFightState" + DataSingleton<UserMgr>.instance.account))
        {
            // The saved state key includes the account, so only the current account's auto fight
            // state is cleared and reset to manual.
            PlayerPrefs.DeleteKey("AutoFightState" + DataSingleton<UserMgr>.instance.account);
            MonoSingleton<GameControl>.instance.autoFightState = AutoFightState.manual;
        }

        MonoSingleton<GameControl>.instance.gameType = GameType.Teach;

        string missionId = "1";
		MonoSingleton<GameControl>.instance.missionId = missionId;
        MonoSingleton<GameControl>.instance.sceneName = "teach0.0";
        // The terrain name is looked up for mission id "1" in SceneTypeMgr and is the level loaded
        // asynchronously.
        string terName = DataSingleton<SceneTypeMgr>.instance._GetValueByPropertyName(missionId, SceneTypeKey.terrain.ToString());
		MonoSingleton<GameControl>.instance.terrainName = terName;
		MonoSingleton<LoadLevelManager>.instance.LoadLevelAsync (MonoSingleton<GameControl>.instance.terrainName);
	}

    void OnOpenStepInner(string stepId)
    {
    }

    /// <summary>
    /// Every OnCloseStep message reaches here, and ids other than the three story steps are
    /// ignored. Example: closing "0_2" plays the name page tween in reverse and reports "0_3".
    /// </summary>
    void OnCloseStepInner(string stepId)
    {
        if (stepId == stepUIstory1)
        {
            BringCorrectSummonerNamePage();
        }
        else if (stepId == stepChangeName)
        {
            changeNamePage.Play(false);
            MonoSingleton<TeachManager>.instance.ReceiveEvent(stepUIstory2);
        }
        else if (stepId == stepUIstory2)
        {
            LoadTeachScene();
        }
    }
}
