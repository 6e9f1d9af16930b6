/*
 * Runs the activity detail page. Each time the page comes in, it copies the chosen activity into
 * this view, fills five difficulty slots from the activity and scene tables, and centres the
 * scroll list on the last slot the player's level has opened. OnCenterDifficultItem takes one
 * slot, marks it selected, fills missionInfoCtx from it and rebuilds the reward slots. The fight
 * checks, the reward tooltip and the team page opened on the "GotoActivityFb" message all read
 * missionInfoCtx, not the slots. Context is fetched from MainPageMgr in Awake, and every handler
 * here reads it.
 */
using System.Collections.Generic;
using UnityEngine;
using EZData;

public class PageActivityInfo : MonoBehaviour
{
    /// <summary>
    /// Shared page state fetched from MainPageMgr in Awake. The level slots, reward slots,
    /// missionInfoCtx and the page-level activity item all live here, not on this component.
    /// </summary>
    PageActivityInfoContext Context;
    public UICenterOnChild centerOnChild;
    public UIPlayTween fightButtonTween;
    public PageActivityItemContext pageActivityItemCtx;
    public UIScrollView levelScrollView;

    /// <summary>
    /// Holds the last object that onCenter reported, and OnFinished uses it once the centring
    /// motion ends. It is never cleared, so each later onFinished notifies the same object again.
    /// </summary>
    GameObject toCenterObject;

    void Awake()
    {
        Context = MonoSingleton<MainPageMgr>.instance.Context.pageActivityCtx.infoCxt;
        // These subscriptions are undone one for one in OnDestroy, so the callbacks stop once the
        // page is destroyed.
        centerOnChild.onCenter += OnCenter;
        centerOnChild.onFinished += OnFinished;
        Messenger.AddListener("GotoActivityFb", GotoActivityFb);
    }

    void OnDestroy()
    {
        centerOnChild.onCenter -= OnCenter;
        centerOnChild.onFinished -= OnFinished;
        Messenger.RemoveListener("GotoActivityFb", GotoActivityFb);
    }

    void OnCenter(GameObject centerObject)
    {
        toCenterObject = centerObject;
    }

    void OnFinished()
    {
        // OnFinished acts here rather than in OnCenter, so the centred item's binding is told only
        // after the motion has ended.
        if(toCenterObject != null)
        {
            toCenterObject.GetComponentInChildren<NguiCenterOnChildBinding>().OnCenterChild();
        }
    }

    public void OnPreBringIn()
    {
        // Order matters: RefreshMissionInfo fills the level slots, and CenterOnAvaliableItem then
        // reads their IsOpen.
        RefreshMissionInfo();
        CenterOnAvaliableItem();
        int moduleType = MonoSingleton<MainPageMgr>.instance.Context.pageActivity.moduleType;
        // The key is per module type, such as "FirstPageActivityInfo&1" for type 1. The tween
        // plays only the first time that type's page is shown on this device; on later visits the
        // tween's object is deactivated.
        if (!PlayerPrefs.HasKey("FirstPageActivityInfo&"+ moduleType))
        {
            NGUITools.SetActive(fightButtonTween.gameObject, true);
            fightButtonTween.Play(true);
            PlayerPrefs.SetInt("FirstPageActivityInfo&"+ moduleType, 1);
            // Save writes the flag to disk right away instead of waiting for Unity to save prefs
            // on quit.
            PlayerPrefs.Save();
        }
        else
        {
            NGUITools.SetActive(fightButtonTween.gameObject, false);
        }
    }

    /// <summary>
    /// Picks the last open slot, not the first. With slots 0–2 open and 3–4 closed, the loop ends
    /// with index 2. If no slot is open, the index stays 0.
    /// </summary>
    void CenterOnAvaliableItem()
    {
        int needCenterIndex = 0;
        for (int i=0;i < Context.LevelCollection.Count; i++)
        {
            PageActivityLevelItemContext itemContext = Context.LevelCollection.GetItem(i);
            if (itemContext.IsOpen)
            {
                needCenterIndex = i;
            }
        }
        CenterOnItem(needCenterIndex);
    }

    void CenterOnItem(int index)
    {
        // Assumes the children of centerOnChild are in the same order as LevelCollection, so child
        // i is level slot i.
        Transform childT = centerOnChild.transform.GetChild(index);
        UICenterOnClick uiCenterOnclick = childT.GetComponentInChildren<UICenterOnClick>();
        // Sending OnClick to the UICenterOnClick object reuses its click handling to centre that
        // child.
        uiCenterOnclick.gameObject.SendMessage("OnClick");

        // The slot's context is told directly as well, apart from the scroll view.
        Context.LevelCollection.GetItem(index).OnCenter();
    }

    void RefreshMissionInfo()
    {
        // Fills this component's pageActivityItemCtx from the shared context before its activityId
        // is read.
        Tools.CopyNdataContext(Context.pageActivityItemCtx, pageActivityItemCtx);
        string activityId = pageActivityItemCtx.activityId;
        RefreshMissionItems(activityId);
    }

    void RefreshMissionItems(string activityId)
    {
        Context.MissionTitle = DataSingleton<ActivityFbMgr>.instance._GetValueByPropertyName(activityId, ActivityFbKey.name);
        // Fixed at five, which matches the 1–5 range that SetLevelItemContext accepts and the five
        // cases in GetDifficultDescript.
        int levelNumber = 5;

        // Slots are created only on the first refresh. Later refreshes rewrite the same five
        // objects in place.
        if(Context.LevelCollection.Count == 0)
        {
            for(int i = 0; i < levelNumber; i++)
            {
                Context.LevelCollection.Add(new PageActivityLevelItemContext());
            }
        }

        for(int i=0;i<levelNumber;i++)
        {
            // Slots are zero-based and difficulties one-based: slot 0 gets difficulty 1 and slot 4
            // gets difficulty 5.
            int index = i + 1;
            PageActivityLevelItemContext levelItemContext = Context.LevelCollection.GetItem(i);
            SetLevelItemContext(activityId, index, levelItemContext);
        }
    }

    /// <summary>
    /// Fills one slot from the activity's "scene"+difficulty column and from that scene's row.
    /// Example: difficulty 3 gives icon "difficulty_03" and reads column "scene3". If that scene
    /// needs level 20 and the player is level 18, IsOpen is false and NeedLevelDescrip is formatted
    /// with 20.
    /// </summary>
    void SetLevelItemContext(string activityId, int difficultLevel, PageActivityLevelItemContext palic)
    {
        // A difficulty out of range logs an error and leaves the slot untouched.
        if((difficultLevel<1)||(difficultLevel>5))
        {
            Debuger.LogError("活动关卡难度序号错误");
            return;
        }
        string icon = "difficulty_0" + difficultLevel;
        string levelId = DataSingleton<ActivityFbMgr>.instance._GetValueByPropertyName(activityId, "scene" + difficultLevel);
        // A levelId of "0" marks a difficulty this activity lacks. The slot is closed then and its
        // activity, scene and cost are cleared, so centring it leaves nothing to fight.
        if (levelId != "0")
        {
            // int.Parse throws if the reqlv cell is empty or not a number.
            int needLevel = int.Parse(DataSingleton<SceneTypeMgr>.instance._GetValueByPropertyName(levelId, SceneTypeKey.reqlv + string.Empty)); //获取开启所需等级
            bool isOpen = (needLevel <= DataSingleton<UserMgr>.instance.GetLevel()); //是否开启
            string missionDescript = DataSingleton<SceneTypeMgr>.instance._GetValueByPropertyName(levelId, SceneTypeKey.descript + string.Empty);
            string costPower = DataSingleton<SceneTypeMgr>.instance._GetValueByPropertyName(levelId, SceneTypeKey.cost + string.Empty);
            palic.activityId = activityId;
            palic.Icon = icon;
            palic.DifficultDescript = GetDifficultDescript(difficultLevel);
            palic.IsOpen = isOpen;
            palic.needLevel = needLevel;
            palic.levelId = levelId;
            palic.MissionDescript = missionDescript;
            palic.CostPower = costPower;
            // rewardType is read from the activity row, not the scene, so all five slots of one
            // activity share it. RefreshRewardItems and OnPressEquipIcon branch on it.
            palic.rewardType = DataSingleton<ActivityFbMgr>.instance._GetValueByPropertyName(activityId, ActivityFbKey.rewardtype + string.Empty);
            palic.difficultLevel = difficultLevel;

            if (!isOpen)
            {
                palic.NeedLevelDescrip = DataSingleton<LocalizationMgr>.instance.GetValue("{0}级开启", needLevel);
            }
        }
        else
        {
            palic.IsOpen = false;
            palic.activityId = string.Empty;
            palic.levelId = levelId;
            palic.CostPower = string.Empty;
        }
    }

    /// <summary>
    /// Maps difficulties 1–5 to localized labels. Any other value logs an error and returns an
    /// empty string.
    /// </summary>
    string GetDifficultDescript(int index)
    {
        switch (index)
        {
            case 1:
                return DataSingleton<LocalizationMgr>.instance.GetValue("难度I");
            case 2:
                return DataSingleton<LocalizationMgr>.instance.GetValue("难度II");
            case 3:
                return DataSingleton<LocalizationMgr>.instance.GetValue("难度III");
            case 4:
                return DataSingleton<LocalizationMgr>.instance.GetValue("难度IV");
            case 5:
                return DataSingleton<LocalizationMgr>.instance.GetValue("难度V");
        }
        Debuger.LogError("难度序号错误");
        return string.Empty;
    }

    public void OnCenterDifficultItem(PageActivityLevelItemContext palic)
    {
        // Exactly one slot ends with IsSelect set to true: every slot is cleared first, then palic
        // is set.
        for(int i = 0; i < Context.LevelCollection.Count; i++)
        {
            Context.LevelCollection.GetItem(i).IsSelect = false;
        }
        palic.IsSelect = true;
        string levelId = palic.levelId;
        // OnClickFight, GotoActivityFb and OnPressEquipIcon read missionInfoCtx, which is filled
        // here, rather than the slot itself.
        Tools.CopyNdataContext(Context.missionInfoCtx, palic);
        // Mirrors the chosen level's cost onto the page-level activity item.
        Context.pageActivityItemCtx.CostPower = Context.missionInfoCtx.CostPower;
        RefreshRewardItems(palic);
    }

    /// <summary>
    /// Six reward slots are made once, and all of them are hidden on every call, so nothing from
    /// the previous level stays visible. Reward type "1" shows the scene's dropGold in slot 0, and
    /// type "3" shows its magicstone there. Any other type fills slots from the scene's dropItem
    /// cells.
    /// </summary>
    void RefreshRewardItems(PageActivityLevelItemContext palic)
    {
        string levelId = palic.levelId;
        string rewardType = palic.rewardType;
        if (Context.RewardCollection.Count == 0)
        {
            for (int i = 0; i < 6; i++)
            {
                Context.RewardCollection.Add(new ActiveRewardItemContext());
            }
        }

        for (int i = 0; i < Context.RewardCollection.Count; i++)
        {
            Context.RewardCollection.GetItem(i).IsShow = false;
            Context.RewardCollection.GetItem(i).IsShowCount = false;
        }

        if (rewardType == "1")
        {
            ActiveRewardItemContext aric = Context.RewardCollection.GetItem(0);
            string goldNum = DataSingleton<SceneTypeMgr>.instance._GetValueByPropertyName(levelId, SceneTypeKey.dropGold + string.Empty);
            aric.Count = goldNum;
            aric.IsShowCount = true;
            aric.Icon = "icon_jb";
            aric.IsShow = true;
        }
        else if (rewardType == "3")
        {
            ActiveRewardItemContext aric = Context.RewardCollection.GetItem(0);
            string magicNum = DataSingleton<SceneTypeMgr>.instance._GetValueByPropertyName(levelId, SceneTypeKey.magicstone + string.Empty);
            aric.Count = magicNum;
            aric.IsShowCount = true;
            aric.Icon = "icon_mj";
            aric.IsShow = true;
        }
        else
        {
            // Maps dropItem1 to dropItem5 onto slots 0–4. The else branch adds a slot only when
            // fewer than five exist.
            for (int i = 0; i < 5; i++)
            {
                ActiveRewardItemContext aric;
                if (i<Context.RewardCollection.Count)
                {
                    aric = Context.RewardCollection.GetItem(i);
                }
                else
                {
                    aric = new ActiveRewardItemContext();
                    Context.RewardCollection.Add(aric);
                }
                string key = "dropItem" + (i + 1);
                // A missing cell becomes an empty string, so Split yields an empty id and the slot
                // is hidden. Cells split on '&', with the id in field 0 and the count in field 2:
                // "a&b&3" gives id "a" and count 3.
                string value = DataSingleton<SceneTypeMgr>.instance._GetValueByPropertyName(levelId, key) ?? string.Empty;
                string id = value.Split('&')[0];
                if(string.IsNullOrEmpty(id))
                {
                    aric.IsShow = false;
                    continue;
                }
                // A non-empty id with fewer than three fields makes this index throw.
                int count = int.Parse(value.Split('&')[2]);
                DataIdType dataType = Tools.GetDataIdType(id);
                string icon = string.Empty;
                // An id that is neither Prop nor Equip gets an empty icon, and its Name and
                // Descript stay as they were, yet the slot is still shown with its count.
                if (dataType == DataIdType.Prop)
                {
                    icon = DataSingleton<ItemMgr>.instance._GetValueByPropertyName(id, ItemKey.image + string.Empty);
                    aric.Name = DataSingleton<ItemMgr>.instance._GetValueByPropertyName(id, ItemKey.name + string.Empty);
                    aric.Descript = DataSingleton<ItemMgr>.instance._GetValueByPropertyName(id, ItemKey.describe + string.Empty);
                }
                else if (dataType == DataIdType.Equip)
                {
                    icon = DataSingleton<EquipMgr>.instance._GetValueByPropertyName(id, EquipKey.icon + string.Empty);
                    aric.Name = DataSingleton<EquipMgr>.instance._GetValueByPropertyName(id, EquipKey.name + string.Empty);
                    aric.Descript = DataSingleton<EquipMgr>.instance._GetValueByPropertyName(id, EquipKey.descp + string.Empty);
                }
                aric.Count = count + string.Empty;
                aric.IsShowCount = true;
                aric.Icon = icon;
                aric.IsShow = true;
            }
        }
    }

    public void OnDragItem()
    {
        // Dragging clears every selection, and the next OnCenterDifficultItem sets one again.
        for (int i = 0; i < Context.LevelCollection.Count; i++)
        {
            Context.LevelCollection.GetItem(i).IsSelect = false;
        }
    }

    public void OnClickFight()
    {        
        // The checks run in order and stop at the first failure: a level chosen, player level,
        // remaining plays, power, then bag space. Request "2032" is sent with the activity id and
        // difficulty only when all of them pass.
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        // An empty activityId means no level has been centred yet, since missionInfoCtx is filled
        // only by OnCenterDifficultItem, or that the centred one is a difficulty the activity lacks.
        if (string.IsNullOrEmpty(Context.missionInfoCtx.activityId))
        {
            Debuger.LogError("没选择关卡");
            return;
        }
        if(DataSingleton<UserMgr>.instance.GetLevel() < Context.missionInfoCtx.needLevel)
        {
            MonoSingleton<CommonPageMgr>.instance.BringMsgBoxPageOne(DataSingleton<LocalizationMgr>.instance.GetValue("提示"), DataSingleton<LocalizationMgr>.instance.GetValue("玩家等级不够"), null, "确定", true, true);
            return;
        }

        // RemainPlayTime is a string parsed here, so a non-numeric value throws.
        if (int.Parse(Context.pageActivityItemCtx.RemainPlayTime) <= 0)
        {
            MonoSingleton<CommonPageMgr>.instance.BringMsgBoxPageOne(DataSingleton<LocalizationMgr>.instance.GetValue("提示"), DataSingleton<LocalizationMgr>.instance.GetValue("挑战次数不足"), null, "确定", true, true);
            return;
        }

        #region  耐力不够弹出框
        // CostPower is empty for a difficulty the activity lacks, but the activityId check above
        // returns before this parse is reached.
        int lessPower = int.Parse(Context.missionInfoCtx.CostPower);
        int myPower = DataSingleton<UserMgr>.instance.GetPower();
        //验证自己拥有耐力是否足够
        if (myPower < lessPower)
        {
            MonoSingleton<CommonPageMgr>.instance.BringCostLimit(CommonPageMgr.CostLimitType.powerLimit, lessPower);
            return;
        }
        #endregion

        #region 袋子满了不能获得装备
        //验证是否满了
        int exp = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.exp.ToString()));
        string level = DataSingleton<ExpMgr>.instance.GetUserLevel(exp) + "";
        int max = DataSingleton<ExpMgr>.instance.GetEquipUpLimit();
        int UserNum = DataSingleton<UserEquipMgr>.instance.GetBagEquipmentNumber();
        // Blocks only when the bag count is strictly above the limit; a count equal to the limit
        // passes.
        if (UserNum > max)
        {
            MonoSingleton<CommonPageMgr>.instance.BringBagFullAlert();
            return;
        }
        #endregion

        Debuger.Log("activityId:" + Context.missionInfoCtx.activityId);
        parameters.Add("aid", Context.missionInfoCtx.activityId);
        parameters.Add("dif", Context.missionInfoCtx.difficultLevel);
        
        MonoSingleton<HttpRequestControl>.instance.SendRequest("2032", parameters, true);

        Debuger.Log("OnClickFight");
    }

    void GotoActivityFb()
    {
        // Runs on the "GotoActivityFb" message registered in Awake and opens the team page for the
        // level and activity held in missionInfoCtx.
        MonoSingleton<MainPageMgr>.instance.BringPagePveTeam(true, Context.missionInfoCtx.levelId, Context.missionInfoCtx.activityId);
    }

    public void OnPressEquipIcon(ActiveRewardItemContext aric, bool isPress)
    {
        // Reward types 1, 2, 3 and 6 get no tooltip. For the others, a press shows the slot's name
        // and description and a release hides them.
        if (Context.missionInfoCtx.rewardType == "1"|| Context.missionInfoCtx.rewardType == "2"
            || Context.missionInfoCtx.rewardType == "3" || Context.missionInfoCtx.rewardType == "6")          {
            return;
        }
        if (isPress)
        {
            Context.IsShowRewardInfo = true;
            Context.EquipName = aric.Name;
            Context.EquipDescript = aric.Descript;
        }
        else
        {
            Context.IsShowRewardInfo = false;
        }
    }
}
