/*
 * Runs the hunting result page: it reveals earned rewards one by one and animates up to three
 * mission stars. A HuntingSettlement message, subscribed in Awake and removed in OnRelease, starts
 * a coroutine that turns each reward string into a HuntingGoodInfor in the shared context and then
 * unlocks BackMainGUI. Separately, Update waits for LevelManager's IsSettleDateBack flag, brings
 * the page in and calls BindStar to count achieved missions and order the star texts. Each later
 * frame advances a timer that plays the tweens, sounds and achieved sprites for as many stars as
 * were earned, each step once.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using EZData;

public class PageHuntingSuccess : MonoSingleton<PageHuntingSuccess>
{
    /// <summary>
    /// Tweens and effects are indexed by slot; slot N lights up only when at least N missions were
    /// achieved, because BindStar puts achieved missions in the first slots.
    /// </summary>
    public UIPlayTween Star1Tween;
    public UIPlayTween Star2Tween;
    public UIPlayTween Star3Tween;

    public GameObject StarEffect1;
    public GameObject StarEffect2;
    public GameObject StarEffect3;

    public NguiRootContext view;
    public HuntingSuccessContext Context;
    public UIPlayTween tween;

    /// <summary>
    /// Seconds since the star sequence began; it grows every frame once BeginStar is cleared and is
    /// never reset, so each threshold in Update is crossed once.
    /// </summary>
    private float PlayStarTime = 0f;
    /// <summary>
    /// Set to true when the last earned star receives its achieved look, or after half a second
    /// when none was earned.
    /// </summary>
    private bool PlayMiddle = false;

    /// <summary>
    /// One-shot guards: PlayStarN starts slot N's tween, sound and effect, PlayStarEffectN swaps
    /// its sprites; each is cleared after acting so later frames skip it.
    /// </summary>
    private bool PlayStar1 = true;
    private bool PlayStarEffect1 = true;
    private bool PlayStar2 = true;
    private bool PlayStarEffect2 = true;
    private bool PlayStar3 = true;
    private bool PlayStarEffect3 = true;
    /// <summary>
    /// Keeps the star sequence idle until the settlement block in Update has run and filled
    /// taskInfor.
    /// </summary>
    private bool BeginStar = true;
    /// <summary>
    /// Stays false until the reward coroutine finishes, which blocks BackMainGUI during the reveal.
    /// </summary>
    private bool canClickGUI = false;

    /// <summary>
    /// One entry per achieved mission; its Count, 0 to 3 after one BindStar call, picks the
    /// animation branch in Update.
    /// </summary>
    List<TaskFinishInforModel> taskInfor = new List<TaskFinishInforModel>();


    /// <summary>
    /// Creates and binds the context before subscribing, so a settlement message always finds
    /// Context ready.
    /// </summary>
    void Awake()
    {
        Context = new HuntingSuccessContext();
        view.SetContext(Context);
        Messenger<List<object>>.AddListener("HuntingSettlement", HuntingSettlement);

        canClickGUI = false;
    }
    protected override void OnRelease()
    {
        base.OnRelease();
        Messenger<List<object>>.RemoveListener("HuntingSettlement", HuntingSettlement);
    }

    /// <summary>
    /// Called on press and on release of a reward; both overwrite the tip text, and ShowRe decides
    /// whether the tip is visible.
    /// </summary>
    public void ShowTips(HuntingGoodInfor Hgi, bool ShowRe)
    {
        Context.ShowTip = ShowRe;
        Context.EquipName = Hgi.GoodName;
        Context.EquipDescript = Hgi.Descript;
    }

    public void HuntingSettlement(List<object> RewardDatas)
    {
        StartCoroutine(HuntingSettlement_Ienum(RewardDatas));
    }

    /// <summary>
    /// Each entry's ToString must read as id&amp;count: the part before '&amp;' selects the lookup,
    /// the part after becomes GoodNumber, so "id&amp;5" shows 5. An entry without '&amp;' makes
    /// index 1 throw for the three handled types.
    /// </summary>
    public IEnumerator HuntingSettlement_Ienum(List<object> RewardDatas)
    {
        // Clearing first means a new settlement replaces the list rather than adding to it.
        Context.SettlementGood.Clear();
        for (int i = 0; i < RewardDatas.Count; i++)
        {
            string DataId = RewardDatas[i].ToString().Split('&')[0];
            DataIdType dataType = Tools.GetDataIdType(RewardDatas[i].ToString().Split('&')[0]);
            HuntingGoodInfor hgi = new HuntingGoodInfor();
            // Money ids take their name from Tools and description and icon from ResourcesMgr;
            // props, stones and equipment use their own managers below, each with its own key
            // names for the same fields.
            if (dataType == DataIdType.Money)
            {
                hgi.Name = Tools.GetGoodNameByID(RewardDatas[i].ToString().Split('&')[0]);
                hgi.GoodName = Tools.GetGoodNameByID(RewardDatas[i].ToString().Split('&')[0]);
                hgi.Descript = DataSingleton<ResourcesMgr>.instance._GetValueByPropertyName(DataId, ResourcesKey.describe.ToString());
                hgi.GoodIcon = DataSingleton<ResourcesMgr>.instance._GetValueByPropertyName(DataId, ResourcesKey.icon.ToString());
                hgi.GoodNumber = RewardDatas[i].ToString().Split('&')[1];

                Context.SettlementGood.Add(hgi);
            }
            else if (dataType == DataIdType.Prop || dataType == DataIdType.Stone)
            {
                hgi.Name = DataSingleton<ItemMgr>.instance._GetValueByPropertyName(DataId, ItemKey.name.ToString());
                hgi.GoodName = DataSingleton<ItemMgr>.instance._GetValueByPropertyName(DataId, ItemKey.name.ToString());
                hgi.Descript = DataSingleton<ItemMgr>.instance._GetValueByPropertyName(DataId, ItemKey.describe.ToString());
                hgi.GoodIcon = DataSingleton<ItemMgr>.instance._GetValueByPropertyName(DataId, ItemKey.image.ToString());
                hgi.GoodNumber = RewardDatas[i].ToString().Split('&')[1];

                Context.SettlementGood.Add(hgi);
            }
            else if (dataType == DataIdType.Equip)
            {
                hgi.Name = DataSingleton<EquipMgr>.instance._GetValueByPropertyName(DataId, EquipKey.name.ToString());
                hgi.GoodName = DataSingleton<EquipMgr>.instance._GetValueByPropertyName(DataId, EquipKey.name.ToString());
                hgi.Descript = DataSingleton<EquipMgr>.instance._GetValueByPropertyName(DataId, EquipKey.descp.ToString());
                hgi.GoodIcon = DataSingleton<EquipMgr>.instance._GetValueByPropertyName(DataId, EquipKey.icon.ToString());
                hgi.GoodNumber = RewardDatas[i].ToString().Split('&')[1];

                Context.SettlementGood.Add(hgi);
            }
            // An id of any other type is never added to the list, yet Effect is still set and the
            // 0.7 second wait still happens.
            hgi.Effect = "1";
            // Spaces rewards out: with three rewards the last appears at 1.4 seconds and clicks
            // unlock at about 2.1 seconds; with an empty list the loop is skipped and canClickGUI
            // is set at once.
            yield return new WaitForSeconds(0.7f);
        }

        canClickGUI = true;
    }

    void Start()
    {

    }

    /// <summary>
    /// The delay counts from the frame the star's tween starts.
    /// </summary>
    IEnumerator PlayGetStarSound(float WaitorTime = 0.31f)
    {
        yield return new WaitForSeconds(WaitorTime);
        Messenger<string>.Broadcast("PlayGameSound", "4");
    }

    void Update()
    {
        // IsSettleDateBack is a one-shot signal from LevelManager: this block hides the fight UI,
        // moves the page to its parent's origin, plays the entrance tween and binds the stars,
        // then clears the flag so it runs once.
        if (MonoSingleton<LevelManager>.instance.IsSettleDateBack)
        {
            MonoSingleton<UI_Fight>.instance.Hide(true);
            MonoSingleton<UI_Mission>.instance.Hide(true);
            gameObject.transform.localPosition = Vector3.zero;
            tween.Play(true);
            BindStar();

            Messenger<string>.Broadcast("PlayGameSound", "5");
            MonoSingleton<LevelManager>.instance.IsSettleDateBack = false;
            // Lets the star sequence start in this same frame, since the check below now passes.
            BeginStar = false;
        }

        if (BeginStar)
            return;

        if (taskInfor.Count == 0)
        {
            PlayStarTime += Time.deltaTime;
            if (PlayStarTime >= 0.5f && PlayMiddle == false)
                PlayMiddle = true;
        }

        // One star: slot 1 starts its tween at once and gets the achieved sprites after 0.5
        // seconds.
        if (taskInfor.Count == 1)
        {
            PlayStarTime += Time.deltaTime;
            if (PlayStar1)
            {
                Star1Tween.Play(true);
                StartCoroutine(PlayGetStarSound(0.76f));
                PlayStar1 = false;
                StarEffect1.SetActive(true);
            }
            if (PlayStarTime > 0.5f)
            {
                if (PlayStarEffect1)
                {
                    Context.Star1.SettlementStar = "star01";
                    Context.Star1.TaskColor = new Color(0.576f, 0.969f, 0.227f, 1);
                    Context.Star1.TaskIcon = "mission_01";
                    PlayMiddle = true;
                    PlayStarEffect1 = false;
                }

            }
        }

        // Two stars: slot 1 starts at once and gets its sprites after 0.3 seconds, when slot 2
        // starts; slot 2 gets its sprites after 0.5 seconds.
        if (taskInfor.Count == 2)
        {
            PlayStarTime += Time.deltaTime;
            if (PlayStar1)
            {
                Star1Tween.Play(true);
                StartCoroutine(PlayGetStarSound(0.76f));
                PlayStar1 = false;
                StarEffect1.SetActive(true);
            }

            if (PlayStarTime > 0.3f)
            {
                if (PlayStarEffect1)
                {
                    Context.Star1.SettlementStar = "star01";
                    Context.Star1.TaskIcon = "mission_01";
                    Context.Star1.TaskColor = new Color(0.576f, 0.969f, 0.227f, 1);
                    PlayStarEffect1 = false;
                }

                if (PlayStar2)
                {
                    Star2Tween.Play(true);
                    StartCoroutine(PlayGetStarSound(0.86f));
                    StarEffect2.SetActive(true);
                    PlayStar2 = false;
                }

            }

            if (PlayStarTime > 0.5f)
            {
                if (PlayStarEffect2)
                {
                    Context.Star2.SettlementStar = "star01";
                    Context.Star2.TaskIcon = "mission_01";
                    Context.Star2.TaskColor = new Color(0.576f, 0.969f, 0.227f, 1);
                    PlayMiddle = true;
                    PlayStarEffect2 = false;
                }
            }
        }

        // Three stars extend the same stagger: tweens start at 0, 0.3 and 0.5 seconds, sprites
        // switch at 0.3, 0.5 and 0.7 seconds, and sounds follow each tween start by 0.76, 0.86 and
        // 1.06 seconds.
        if (taskInfor.Count == 3)
        {
            PlayStarTime += Time.deltaTime;
            if (PlayStar1)
            {
                Star1Tween.Play(true);
                StartCoroutine(PlayGetStarSound(0.76f));
                StarEffect1.SetActive(true);
                PlayStar1 = false;
            }

            if (PlayStarTime > 0.3f)
            {
                if (PlayStarEffect1)
                {
                    Context.Star1.SettlementStar = "star01";
                    Context.Star1.TaskIcon = "mission_01";
                    Context.Star1.TaskColor = new Color(0.576f, 0.969f, 0.227f, 1);
                    PlayStarEffect1 = false;
                }

                if (PlayStar2)
                {
                    Star2Tween.Play(true);
                    StartCoroutine(PlayGetStarSound(0.86f));
                    StarEffect2.SetActive(true);
                    PlayStar2 = false;
                }

            }

            if (PlayStarTime > 0.5f)
            {
                if (PlayStarEffect2)
                {
                    Context.Star2.SettlementStar = "star01";
                    Context.Star2.TaskIcon = "mission_01";
                    Context.Star2.TaskColor = new Color(0.576f, 0.969f, 0.227f, 1);
                    PlayStarEffect2 = false;
                }

                if (PlayStar3)
                {
                    Star3Tween.Play(true);
                    StartCoroutine(PlayGetStarSound(1.06f));
                    StarEffect3.SetActive(true);
                    PlayStar3 = false;
                }
            }

            if (PlayStarTime > 0.7f)
            {
                if (PlayStarEffect3)
                {
                    Context.Star3.SettlementStar = "star01";
                    Context.Star3.TaskIcon = "mission_01";
                    Context.Star3.TaskColor = new Color(0.576f, 0.969f, 0.227f, 1);
                    PlayMiddle = true;
                    PlayStarEffect3 = false;
                }
            }
        }
    }

    //点击返回主界面
    public void BackMainGUI()
    {
        // Ignores clicks until the reward coroutine has shown every reward.
        if (!canClickGUI)
            return;

        // Writes Hunting into GameControl's mainPageKey before the MainGUI load begins.
        MonoSingleton<GameControl>.instance.mainPageKey = MainPageKey.Hunting;

        MonoSingleton<LoadLevelManager>.instance.LoadLevelAsync("MainGUI");
    }

    /// <summary>
    /// Reads the three mission flags from StarCondision, appends a taskInfor entry per achieved
    /// mission, resets every slot's look, then writes mission texts so achieved ones come first.
    /// </summary>
    private void BindStar()
    {
        //邦定星级，先显示达成的，再显示没达成
        StarCondision SC = MonoSingleton<StarCondision>.instance;

        if (SC.FirstStar)
        {
            TaskFinishInforModel infor = new TaskFinishInforModel();
            infor.TaskName = SC.missionText1;
            infor.IsFinishTask = true;
            taskInfor.Add(infor);
        }

        if (SC.SecondStar)
        {
            TaskFinishInforModel infor = new TaskFinishInforModel();
            infor.TaskName = SC.missionText2;
            infor.IsFinishTask = true;
            taskInfor.Add(infor);
        }

        if (SC.ThirdStar)
        {
            TaskFinishInforModel infor = new TaskFinishInforModel();
            infor.TaskName = SC.missionText3;
            infor.IsFinishTask = true;
            taskInfor.Add(infor);
        }

        // Every slot starts unachieved; Update later switches the first taskInfor.Count slots to
        // the achieved sprites and colour.
        Context.Star1.TaskColor = new Color(0.741f, 0.706f, 0.667f, 1);
        Context.Star2.TaskColor = new Color(0.741f, 0.706f, 0.667f, 1);
        Context.Star3.TaskColor = new Color(0.741f, 0.706f, 0.667f, 1);

        Context.Star1.TaskIcon = "mission_02";
        Context.Star2.TaskIcon = "mission_02";
        Context.Star3.TaskIcon = "mission_02";

        Context.Star1.SettlementStar = "star02";
        Context.Star2.SettlementStar = "star02";
        Context.Star3.SettlementStar = "star02";

        // With none or all achieved, the natural order already fits.
        if (taskInfor.Count == 0)
        {
            Context.Star1.TaskInfor = SC.missionText1;
            Context.Star2.TaskInfor = SC.missionText2;
            Context.Star3.TaskInfor = SC.missionText3;
        }

        // With one achieved mission exactly one check below is true; its text moves to slot 1 and
        // the other two keep their order. For only SecondStar: slot 1 text2, slot 2 text1, slot 3
        // text3.
        if (taskInfor.Count == 1)
        {
            if (SC.FirstStar)
            {
                Context.Star1.TaskInfor = SC.missionText1;
                Context.Star2.TaskInfor = SC.missionText2;
                Context.Star3.TaskInfor = SC.missionText3;
            }
            if (SC.SecondStar)
            {
                Context.Star1.TaskInfor = SC.missionText2;
                Context.Star2.TaskInfor = SC.missionText1;
                Context.Star3.TaskInfor = SC.missionText3;
            }
            if (SC.ThirdStar)

            {
                Context.Star1.TaskInfor = SC.missionText3;
                Context.Star2.TaskInfor = SC.missionText1;
                Context.Star3.TaskInfor = SC.missionText2;
            }
        }

        // With two achieved, exactly one flag is false and that mission's text goes last while the
        // others keep order. If FirstStar is missing: text2, text3, text1.
        if (taskInfor.Count == 2)
        {
            if (!SC.FirstStar)
            {
                Context.Star1.TaskInfor = SC.missionText2;
                Context.Star2.TaskInfor = SC.missionText3;
                Context.Star3.TaskInfor = SC.missionText1;
            }
            if (!SC.SecondStar)
            {
                Context.Star1.TaskInfor = SC.missionText1;
                Context.Star2.TaskInfor = SC.missionText3;
                Context.Star3.TaskInfor = SC.missionText2;
            }
            if (!SC.ThirdStar)
            {
                Context.Star1.TaskInfor = SC.missionText1;
                Context.Star2.TaskInfor = SC.missionText2;
                Context.Star3.TaskInfor = SC.missionText3;
            }
        }
        if (taskInfor.Count == 3)
        {
            Context.Star1.TaskInfor = SC.missionText1;
            Context.Star2.TaskInfor = SC.missionText2;
            Context.Star3.TaskInfor = SC.missionText3;
        }
    }
}
