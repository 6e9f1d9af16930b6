/*
 * Shows the star result once a level is settled. Awake binds a new PageSettlementStarContext to
 * the view, and Start hides all six star objects and fills the pass-time text. Update polls
 * LevelManager until its settle data is back, then runs GetStarInfor once. GetStarInfor copies the
 * three condition texts and flags into the context, blocks clicks for 2.5 seconds, and lights big
 * stars by count, with two coroutines handling the timed effects.
 */
using EZData;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PageSettlementStar : MonoSingleton<UI_Mission>
{

    public NguiRootContext View;

    /// <summary>
    /// Created in Awake and bound to View there; Start, Update and GetStarInfor all write through
    /// it, so it must exist before they run.
    /// </summary>
    public PageSettlementStarContext Context;
    /// <summary>
    /// 星级条件信息管理
    /// </summary>
    private StarCondision sc;

	private InitPlayer initPlayer;

    public GameObject StarEffect1;

    public GameObject StarEffect2;

    public GameObject StarEffect3;

    public GameObject BigStar1;

    public GameObject BigStar2;

    public GameObject BigStar3;

    private BoxCollider boxColloder;

    /// <summary>
    /// Stays true until settle data has been handled, so Update calls GetStarInfor at most once.
    /// </summary>
    private bool IsBackData = true;


    private void Awake()
    {
        this.Context = new PageSettlementStarContext();
        this.View.SetContext(this.Context);
        this.initPlayer = MonoSingleton<InitPlayer>.instance;
        this.sc = MonoSingleton<StarCondision>.instance;
    }

    /// <summary>
    /// Hides every star and effect so none shows before Update sees the settle data, then turns the
    /// page on and formats the pass time from the player's TempTime.
    /// </summary>
    private void Start()
    {
        this.StarEffect1.SetActive(false);
        this.StarEffect2.SetActive(false);
        this.StarEffect3.SetActive(false);
        this.BigStar1.SetActive(false);
        this.BigStar2.SetActive(false);
        this.BigStar3.SetActive(false);
        this.Context.ShowSettlementStar = true;
        Tools s = new Tools();
        this.Context.PassTime = DataSingleton<LocalizationMgr>.instance.GetValue("通关时间：{0}", new object[]{s.GetTimesBySecond(initPlayer.TempTime,false)});

    }

    /// <summary>
    /// Per condition, a met flag gives sprite star01 and green text and adds one to initCount; an
    /// unmet one gives star02 and white text. The big stars then go by that count, not by which
    /// conditions were met.
    /// </summary>
    private void GetStarInfor()
    {
        StarCondision instance = MonoSingleton<StarCondision>.instance;
        this.Context.StarTask1 = instance.missionText1;
        this.Context.StarTask2 = instance.missionText2;
        this.Context.StarTask3 = instance.missionText3;
        // Clicks on every child collider stay off until WaiterOpenBoxCollider turns them back on
        // 2.5 seconds later, while the stars animate.
        BoxCollider[] boxCollider = this.gameObject.GetComponentsInChildren<BoxCollider>();
        for (int i = 0; i < boxCollider.Length; i++)
        {
            boxCollider[i].enabled = false;
        }
        StartCoroutine(WaiterOpenBoxCollider());
        int initCount = 0;
        if (instance.FirstStar)
        {
            this.Context.SettlementStar1 = "star01";
            this.Context.TaskColor1 = Color.green;
            initCount++;
        }
        else
        {
            this.Context.SettlementStar1 = "star02";
            this.Context.TaskColor1 = Color.white;
        }
        if (instance.SecondStar)
        {
            this.Context.SettlementStar2 = "star01";
            this.Context.TaskColor2 = Color.green;
            initCount++;
        }
        else
        {
            this.Context.SettlementStar2 = "star02";
            this.Context.TaskColor2 = Color.white;
        }
        if (instance.ThirdStar)
        {
            this.Context.SettlementStar3 = "star01";
            this.Context.TaskColor3 = Color.green;
            initCount++;
        }
        else
        {
            this.Context.SettlementStar3 = "star02";
            this.Context.TaskColor3 = Color.white;
        }
        // Big star n is lit when at least n conditions were met. FirstStar false with SecondStar
        // and ThirdStar true gives initCount 2, so big stars 1 and 2 show star01 and big star 3
        // shows star02. Each big star is activated either way; only a lit star that has both tween
        // components animates and schedules its effect.
        UIPlayTween uiPlayTween1 = BigStar1.GetComponent<UIPlayTween>();
        TweenScale twenScale1 = BigStar1.GetComponent<TweenScale>();
        if (initCount >= 1)
        {
            BigStar1.SetActive(true);
            Context.SettlementBigStar1 = "star01";
            if (uiPlayTween1 != null && twenScale1 != null)
            {
                uiPlayTween1.Play(true);
                StartCoroutine(WaiterTimePlayEffect(twenScale1.delay + twenScale1.duration, StarEffect1));
            }
        }
        else
        {
            BigStar1.SetActive(true);
            Context.SettlementBigStar1 = "star02";
        }

        if (initCount >= 2)
        {
            BigStar2.SetActive(true);
            Context.SettlementBigStar2 = "star01";
            UIPlayTween uiPlayTween2 = BigStar2.GetComponent<UIPlayTween>();
            TweenScale twenScale2 = BigStar2.GetComponent<TweenScale>();
            if (uiPlayTween2 != null && twenScale2 != null)
            {
                uiPlayTween2.Play(true);
                StartCoroutine(WaiterTimePlayEffect(twenScale2.delay + twenScale2.duration, StarEffect2));
            }
        }
        else
        {
            BigStar2.SetActive(true);
            Context.SettlementBigStar2 = "star02";
        }

        if (initCount >= 3)
        {
            BigStar3.SetActive(true);
            Context.SettlementBigStar3 = "star01";
            UIPlayTween uiPlayTween3 = BigStar3.GetComponent<UIPlayTween>();
            TweenScale twenScale3 = BigStar3.GetComponent<TweenScale>();
            if (uiPlayTween3 != null && twenScale3 != null)
            {
                uiPlayTween3.Play(true);
                StartCoroutine(WaiterTimePlayEffect(twenScale3.delay + twenScale3.duration, StarEffect3));
            }
        }
        else
        {
            BigStar3.SetActive(true);
            Context.SettlementBigStar3 = "star02";
        }


    }

    /// <summary>
    /// Shows EffectGo after the star's tween time less 0.4 seconds, then less 0.4 again in the
    /// wait. For example, delay 0.5 plus duration 0.5 gives 1.0, which is reduced to 0.6, then a
    /// 0.2-second wait. Inputs under 0.4 are set to 0 before the second subtraction.
    /// </summary>
    IEnumerator WaiterTimePlayEffect(float WaitTime,GameObject EffectGo)
    {
        if (WaitTime >= 0.4f)
        {
            WaitTime = WaitTime - 0.4f;
        }
        else
        {
            WaitTime = 0f;
        }
        yield return new WaitForSeconds(WaitTime - 0.4f);
        EffectGo.SetActive(true);
    }

    IEnumerator WaiterOpenBoxCollider()
    {
        yield return new WaitForSeconds(2.5f);
        BoxCollider[] boxCollider = gameObject.GetComponentsInChildren<BoxCollider>();
        for (int i = 0; i < boxCollider.Length; i++)
        {
            boxCollider[i].enabled = true;
        }
    }

    private void Update()
    {
        // Runs once. Both other windows are hidden, the page is moved to its parent's origin to
        // show it, and IsBackData is cleared after GetStarInfor.
        if (MonoSingleton<LevelManager>.instance.IsSettleDateBack && IsBackData)//判断是否关闭其他窗口 
        {
            MonoSingleton<UI_Fight>.instance.Hide(true);
            MonoSingleton<UI_Mission>.instance.Hide(true);
            this.gameObject.transform.localPosition = new Vector3(0f, 0f, 0f);
            GetStarInfor();
            IsBackData = false;
        }
    }

}
