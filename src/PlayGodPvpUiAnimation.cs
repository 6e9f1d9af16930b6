/*
 * Plays god PvP round start and end animations in response to Messenger events, sharing state with
 * LevelManager flags. The start animation waits out isPlayMovie, shows the task text and, when
 * startTween finishes, sets FightStart. The end animation picks a win or loss tween group, then
 * chains into the alphaTween black screen. That black screen holds isPlayMovie true until it
 * finishes, which delays the next start or end animation.
 */
using EZData;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class PlayGodPvpUiAnimation : MonoBehaviour
{
    public NguiRootContext View;

    public PlaySceneContext Context;

    private bool DelayPlay = false;

    public UIPlayTween startTween;

    public UIPlayTween resultTween;

    public UIPlayTween alphaTween;

    public UISprite blackScreen;

    public ParticleSystem light;

    private string IconInformation = string.Empty;

    private string ContentInformaiton = string.Empty;

    private string StartName = string.Empty;

    private void Awake()
    {
        Messenger.AddListener("GodPvpRoundStartBlackScreen", GodPvpRoundStartBlackScreen);
        Messenger.AddListener("GodPvpRoundStartAnim", GodPvpRoundStartAnim);
        Messenger.AddListener("GodPvpRoundBlackScreen", GodPvpRoundBlackScreen);
        Messenger<bool>.AddListener("GodPvpRoundOverAnim", GodPvpRoundOverAnim);
        this.Context = new PlaySceneContext();
        this.View.SetContext(this.Context);
    }

    private void OnDestroy()
    {
        Messenger.RemoveListener("GodPvpRoundStartBlackScreen", GodPvpRoundStartBlackScreen);
        Messenger.RemoveListener("GodPvpRoundStartAnim", GodPvpRoundStartAnim);
        Messenger.RemoveListener("GodPvpRoundBlackScreen", GodPvpRoundBlackScreen);
        Messenger<bool>.RemoveListener("GodPvpRoundOverAnim", GodPvpRoundOverAnim);
    }

    void Start()
    {
        GodPvpRoundStartAnim();
    }


    #region 播放开始表现相关函数
    private void GodPvpRoundStartAnim()
    {
        Debug.Log("动画开始");
        // During the tutorial nothing plays and FightStart is left unchanged.
        if (Tools.IsTeach())//新手引导中不播放
        {
            return;
        }

        // Fighting is held off until OnStartAnimFinish sets FightStart back.
        MonoSingleton<LevelManager>.instance.FightStart = false;

        string modelTypeStart = string.Empty;
        modelTypeStart = DataSingleton<SceneTypeMgr>.instance._GetValueByPropertyName(MonoSingleton<GameControl>.instance.missionId, SceneTypeKey.startFightIcon);

        string icon = string.Empty;
        icon = "label_mission05";
        StartName = DataSingleton<LocalizationMgr>.instance.GetValue("击败敌方阵容");

        StartCoroutine(GameStartPlayUIAnimation(0, icon, StartName));
    }

    /// <summary>
    /// isPlayingBeginAnimation stays true from here until OnStartAnimFinish; the loop below waits
    /// frame by frame while a black screen holds isPlayMovie.
    /// </summary>
    private IEnumerator GameStartPlayUIAnimation(float WaitTime, string Icon, string taskContent)
    {
        MonoSingleton<LevelManager>.instance.isPlayingBeginAnimation = true;//正在播放动画

        yield return new WaitForSeconds(WaitTime);

        while (MonoSingleton<LevelManager>.instance.isPlayMovie)
        {
            yield return null;
        }

        this.Context.TaskContent = taskContent;//设置name
        this.Context.TaskTitle = Icon;//设置tab

        // EventDelegate finds the handler by method name, so renaming OnStartAnimFinish silently
        // unhooks it.
        EventDelegate ed = new EventDelegate();
        ed.target = this;
        ed.methodName = "OnStartAnimFinish";

        // Added only when the list is empty, so repeated rounds don't add a second call of
        // OnStartAnimFinish.
        if (this.startTween.onFinished.Count == 0)
        {
            this.startTween.onFinished.Add(ed);
            Debug.Log("添加事件:OnStartAnimFinish");
        }
        startTween.Play(true);
    }
    #endregion

    private void OnStartAnimFinish()
    {
        MonoSingleton<LevelManager>.instance.isPlayingBeginAnimation = false;//播放动画结束
        MonoSingleton<LevelManager>.instance.IsGodPvpRoundStart = true;
        MonoSingleton<LevelManager>.instance.FightStart = true;
        Debug.Log("开始动画");
    }

    private void GodPvpRoundOverAnim(bool isWin)
    {
        StartCoroutine(GameOverPlayUIAnimation(isWin));
    }

    private IEnumerator GameOverPlayUIAnimation(bool isWin)
    {
        MonoSingleton<LevelManager>.instance.IsPlayGodPvpOverAnim = true;
        MonoSingleton<LevelManager>.instance.FightStart = false;

        while (MonoSingleton<LevelManager>.instance.isPlayMovie)
        {
            yield return null;
        }
        // Group 2 plays the win tweens on resultTween and group 3 the loss tweens; UIPlayTween
        // plays only tweens in the chosen group.
        if (isWin)
        {
            this.resultTween.tweenGroup = 2;
        }
        else
        {
            this.resultTween.tweenGroup = 3;
        }
        this.light.Play(true);//平台发光 
        EventDelegate ed = new EventDelegate();
        ed.target = this;
        ed.methodName = "OnOverAnimFinish";
        if (this.resultTween.onFinished.Count == 0)
        {
            this.resultTween.onFinished.Add(ed);
        }
        yield return new WaitForSeconds(0.5f);
        resultTween.Play(true);

    }

    /// <summary>
    /// Plays alphaTween in reverse without changing its finish handler, so whatever handler was
    /// last set there runs when it ends.
    /// </summary>
    private void GodPvpRoundStartBlackScreen()
    {
        this.alphaTween.Play(false);
    }



    private void GodPvpRoundBlackScreen()
    {
        this.blackScreen.enabled = true;
        StartCoroutine(PlayBlackScreen());
    }

    private IEnumerator PlayBlackScreen()
    {

        // Waits frame by frame until any of the three round flags is set before starting the black
        // screen.
        while (!MonoSingleton<LevelManager>.instance.IsGodPvpRound1 && !MonoSingleton<LevelManager>.instance.IsGodPvpRound2 && !MonoSingleton<LevelManager>.instance.IsGodPvpRound3)
        {
            yield return null;
        }
        // Set true here and cleared by OnBlackScreenFinish; the start and end animations wait on
        // it.
        MonoSingleton<LevelManager>.instance.isPlayMovie = true;
        Debuger.Log("blackScreen is play");
        EventDelegate ed = new EventDelegate();
        ed.target = this;
        ed.methodName = "OnBlackScreenFinish";
        // Clearing first leaves OnBlackScreenFinish as the only finish handler, replacing
        // OnBlackScreenStartOver set in OnOverAnimFinish.
        alphaTween.onFinished.Clear();
        if (alphaTween.onFinished.Count == 0)
        {
            alphaTween.onFinished.Add(ed);
        }

        this.alphaTween.Play(true);
    }


    #region 关卡开始扭曲黑屏收尾
    private void OnBlackScreenFinish()
    {
        Debuger.Log("OnBlackScreenFinish");
        MonoSingleton<LevelManager>.instance.isPlayMovie = false;

    }
    #endregion

    #region 结束扭曲黑屏收尾
    /// <summary>
    /// After the result tween, plays alphaTween in reverse with OnBlackScreenStartOver as its only
    /// finish handler. That handler then clears IsPlayGodPvpOverAnim and starts the black screen
    /// for the next round.
    /// </summary>
    private void OnOverAnimFinish()
    {
        EventDelegate bscdcd = new EventDelegate();
        bscdcd.target = this;
        bscdcd.methodName = "OnBlackScreenStartOver";
        alphaTween.onFinished.Clear();
        if (alphaTween.onFinished.Count == 0)
        {
            alphaTween.onFinished.Add(bscdcd);
        }
        this.alphaTween.Play(false);
    }

    private void OnBlackScreenStartOver()
    {
        MonoSingleton<LevelManager>.instance.IsPlayGodPvpOverAnim = false;
        GodPvpRoundBlackScreen();
    }
    #endregion

}
