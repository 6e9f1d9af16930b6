/*
 * Builds the talent page's display state from talent table rows, the player's talent levels and
 * the player's resources, all read through data singletons. The results go into the shared
 * PageTalentContext and its collections. OnPreBringIn resets the view and calls RefreshTalent,
 * which fills main info, every tree leaf, the property rows and the learned-skill rows for the
 * current BranchState. Leaf clicks copy a leaf into talentLeafInfo and move a selection effect.
 * Learn and reset clicks send server requests. The "UpLevelTalentSuccess" and "ResetTalent"
 * messages, subscribed in Awake and removed in OnDestroy, run the refresh again. BranchState 0 is
 * the main tree; 1 to 3 also drive branch contexts.
 */
using System.Collections.Generic;
using UnityEngine;

public class PageTalent : TweenPage
{
    /// <summary>
    /// Taken from MainPageMgr's context in Awake; every value this page computes is written here
    /// rather than to widgets.
    /// </summary>
    public PageTalentContext Context;
    /// <summary>
    /// Stays true through the first RefreshTalent in OnPreBringIn, so leaves that are already
    /// unlocked on first open get no unlock effect; later refreshes can flag new unlocks.
    /// </summary>
    private bool isFirstBringIn = true;
    public GameObject talentItemPrefab;
    public GameObject campRootPrefab;
    public GameObject talentSkillItemPrefab;
    public GameObject talentSecondAwakePrefab;
    /// <summary>
    /// Found among the children in Awake; its "TreeRoot" child holds one node per talent id, and it
    /// also parents the selection effect.
    /// </summary>
    private DragTalentTree dragTalentTree;
    public UIScrollView skillScrollView;
    public UIPlayTween heroModel;
    public GameObject selectEffectPrefab;
    /// <summary>
    /// Created once in Awake and reused; ShowSelectEffect moves it onto the tree node whose name
    /// equals the selected talent id.
    /// </summary>
    private GameObject selectEffect;
    private Transform treeRoot;
    /// <summary>
    /// After each bring-in, 1, 2 or 3 opens the awake-strength, skill or second-awake branch; any
    /// other value stays on the main tree.
    /// </summary>
    public int defaultBranchState;
    public GameObject info1;
    public GameObject info2;
    public GameObject info3;

    protected override void Awake()
    {
        base.Awake();
        // Publishes this page on MainPageMgr's context, then takes the talent context from that
        // same context object.
        MonoSingleton<MainPageMgr>.instance.Context.pageTalent = this;
        Context = MonoSingleton<MainPageMgr>.instance.Context.pageTalentCtx;
        dragTalentTree = GetComponentInChildren<DragTalentTree>();
        // These subscriptions must stay paired with the RemoveListener calls in OnDestroy.
        Messenger.AddListener("UpLevelTalentSuccess", UpLevelTalentSuccess);
        Messenger.AddListener("ResetTalent", ResetTalent);
        // Must exist, because ShowSelectEffect looks up leaf nodes under it by talent id.
        treeRoot = dragTalentTree.transform.Find("TreeRoot");
        selectEffect = Instantiate(selectEffectPrefab) as GameObject;
        // Parented to the drag tree so the effect follows the tree's transform when it is dragged
        // or recentred.
        selectEffect.transform.parent = dragTalentTree.transform;
        ShowSelectEffect(false);
    }

    private void Start()
    {
    }

    private void OnDestroy()
    {
        Messenger.RemoveListener("UpLevelTalentSuccess", UpLevelTalentSuccess);
        Messenger.RemoveListener("ResetTalent", ResetTalent);
    }

    protected override void OnPreBringIn()
    {
        base.OnPreBringIn();
        // Each bring-in returns to a neutral state before refreshing: info panels hidden, tree
        // reset and centred, selection effect hidden, CampState and BranchState at 0.
        HideAllInfo();
        dragTalentTree.Reset();
        ShowSelectEffect(false);
        Context.CampState = 0;
        Context.BranchState = 0;
        dragTalentTree.MoveToCenter();
        // Runs while BranchState is 0, so the property and skill lists are filled for the main
        // tree.
        RefreshTalent();
        Context.IsShowTalentDetail = false;
        // Cleared only after the first refresh, so the next refresh can set UnLockEffect on leaves
        // whose prerequisites became met.
        isFirstBringIn = false;
        Context.branchAwakeStrengthCtx.Refresh();
        Context.branchSkillCtx.Refresh();
        Context.branchSecondAwakeCtx.Refresh();
        // Passes SetResource's filter because BranchState was just set to 0.
        SetResource(UserKey.talpot);
        // The branch jump comes after all refreshes, so the chosen branch context starts from
        // fresh data.
        if (defaultBranchState == 1)
        {
            Context.branchAwakeStrengthCtx.OnClickToBranch();
        }
        else if (defaultBranchState == 2)
        {
            Context.branchSkillCtx.OnClickToBranch();
        }
        else if (defaultBranchState == 3)
        {
            Context.branchSecondAwakeCtx.OnClickToBranch();
        }
        // The fight value is inserted into a localized template through its {0} slot.
        Context.FightVal = DataSingleton<LocalizationMgr>.instance.GetValue("战斗力：{0}", DataSingleton<RoleMgr>.instance.GetUserFightVal(PosType.pos));
    }

    private void RefreshTalent()
    {
        // Order matters only for the tree: leaves read isFirstBringIn and their previous
        // IsPreTalentAchieve to decide unlock effects.
        RefreshMainInfo();
        RefreshTalentTree();
        RefreshTalentPropertys(Context.BranchState);
        RefreshTalentSkills(Context.BranchState);
        Context.branchSkillCtx.Refresh();
    }

    private void RefreshMainInfo()
    {
        // The remaining talpot count is kept as the raw string stored for the user.
        string remainStar = DataSingleton<UserMgr>.instance.GetValue(UserKey.talpot.ToString() + string.Empty);
        Context.RemainStar = remainStar;
        // Counts the same item id that OnClickReset requires at least one of.
        Context.ResetTime = DataSingleton<LocalizationMgr>.instance.GetValue("剩余遗忘药水：{0}", DataSingleton<UserMgr>.instance.GetItemCtn("121999"));
        // Only branches 0 and 1 set the resource here; for branch 1 the key comes from
        // branchAwakeStrengthCtx, and SetResource drops a key that does not match the branch.
        if (Context.BranchState == 0)
        {
            SetResource(UserKey.talpot);
        }
        else if (Context.BranchState == 1)
        {
            SetResource(Context.branchAwakeStrengthCtx.GetConsumeKey());
        }
    }

    /// <summary>
    /// Reuses rows in TalentPropCollection: it adds rows up to the needed count, hides rows past
    /// it, then fills and shows each needed row. Branch 0 makes one row per HeroShowTalentAttrs
    /// name in enum order; branch 1 makes one row per awake-property key in dictionary order; other
    /// values change nothing. Example: 8 enum names and 10 existing rows hide rows 8 and 9 and
    /// refill rows 0 to 7.
    /// </summary>
    public void RefreshTalentPropertys(int branchState = 0)
    {
        TalentState talentState = DataSingleton<UserMgr>.instance.GetTalentState();

        Dictionary<string, string> propertyDic = new Dictionary<string, string>();
        if (branchState == 0)
        {
            propertyDic = talentState.PropertyValueDic;
            string[] talentAttrs = System.Enum.GetNames(typeof(HeroShowTalentAttrs));
            // A positive difference means rows must be created; a negative one means trailing rows
            // must be hidden.
            int addCtnLen = talentAttrs.Length - Context.TalentPropCollection.Count;
            if (addCtnLen > 0)
            {
                for (int i = 0; i < addCtnLen; i++)
                {
                    Context.TalentPropCollection.Add(new TalentAttrContext());
                }
            }
            else if (addCtnLen < 0)
            {
                for (int i = 0, count = Context.TalentPropCollection.Count; i < count; i++)
                {
                    // Only indexes past the needed count are hidden; lower rows are set visible
                    // again by the fill loop below.
                    if (i >= talentAttrs.Length)
                    {
                        Context.TalentPropCollection.GetItem(i).IsShow = false;
                    }
                }
            }
            for (int i = 0; i < talentAttrs.Length; i++)
            {
                TalentAttrContext attrContext = Context.TalentPropCollection.GetItem(i);
                attrContext.IsShow = true;
                SetTalentProperties(talentAttrs[i], propertyDic, attrContext);
            }
        }
        else if (branchState == 1)
        {
            propertyDic = DataSingleton<TalentMgr>.instance.GetAwakeProperty();
            int addCtnLen = propertyDic.Count - Context.TalentPropCollection.Count;
            if (addCtnLen > 0)
            {
                for (int i = 0; i < addCtnLen; i++)
                {
                    Context.TalentPropCollection.Add(new TalentAttrContext());
                }
            }
            else if (addCtnLen < 0)
            {
                for (int i = 0, count = Context.TalentPropCollection.Count; i < count; i++)
                {
                    if (i >= propertyDic.Count)
                    {
                        Context.TalentPropCollection.GetItem(i).IsShow = false;
                    }
                }
            }
            // k ties each dictionary entry, in enumeration order, to the row with the same
            // position.
            int k = 0;
            foreach (string type in propertyDic.Keys)
            {
                TalentAttrContext attrContext = Context.TalentPropCollection.GetItem(k);
                attrContext.IsShow = true;
                SetTalentAwakeProperties(type, propertyDic, attrContext);
                k++;
            }
        }
    }

    private void SetTalentAwakeProperties(string attrName, Dictionary<string, string> propertyDic, TalentAttrContext talentAttrCtx)
    {
        // The value must split into exactly "amount,flag,name". Any other shape logs an error and
        // leaves the row's earlier text.
        string[] attrValue = propertyDic[attrName].Split(',');

        if (attrValue.Length == 3)
        {
            // Flag "1" shows a whole percent, so "0.12,1,X" gives "+12%". Any other flag shows the
            // amount rounded to two decimals, so "3.456,0,X" gives "+3.46".
            talentAttrCtx.AttrVal = "+" + (attrValue[1] == "1" ? Mathf.Round(float.Parse(attrValue[0]) * 100) + "%" : System.Math.Round(double.Parse(attrValue[0]), 2).ToString());

            talentAttrCtx.AttrName = attrValue[2];
            // Only the exact text "0" counts as zero; it replaces the "+" value with "0" and greys
            // the row.
            if (attrValue[0].Equals("0"))
            {
                talentAttrCtx.AttrVal = "0";
                talentAttrCtx.AttrNameColor = Color.gray;
                talentAttrCtx.AttrValColor = Color.gray;
            }
            else
            {
                talentAttrCtx.AttrValColor = Color.white;
                talentAttrCtx.AttrNameColor = Tools.StringToColor(Constant.newOrange3);
            }
        }
        else
        {
            Debug.LogError("数据格式错误!");
        }
    }

    private void SetTalentProperties(string attrName, Dictionary<string, string> propertyDic, TalentAttrContext talentAttrCtx)
    {
        // The row label is the localized enum name followed by a full-width colon.
        talentAttrCtx.AttrName = DataSingleton<LocalizationMgr>.instance.GetValue(attrName) + "：";
        // An attribute with no value in the talent state is shown as "0" in grey.
        if (!propertyDic.ContainsKey(attrName))
        {
            talentAttrCtx.AttrVal = "0";
            talentAttrCtx.AttrNameColor = Color.gray;
            talentAttrCtx.AttrValColor = Color.gray;
        }
        else
        {
            talentAttrCtx.AttrVal = System.Math.Round(double.Parse(propertyDic[attrName]), 2).ToString();
            string[] talentAttrs = System.Enum.GetNames(typeof(HeroShowTalentAttrs));
            int index = 0;
            for (int i = 0; i < talentAttrs.Length; i++)
            {
                if (attrName == talentAttrs[i])
                {
                    index = i;
                    break;
                }
            }
            // Label colours alternate by enum position: even positions orange, odd positions blue.
            // For example, the third name (index 2) is orange.
            if (index % 2 == 0)
            {
                talentAttrCtx.AttrNameColor = Tools.StringToColor(Constant.newOrange3);
            }
            else
            {
                talentAttrCtx.AttrNameColor = Tools.StringToColor(Constant.blue3);
            }
            talentAttrCtx.AttrValColor = Color.white;
        }
    }

    /// <summary>
    /// Lists learned talents (level above 0) whose type does not start with "0". Branch 1 keeps
    /// only 3-character ids and branch 0 keeps only other ids; any other value keeps both. Rows are
    /// filled by running index k and created only when k passes the row count.
    /// </summary>
    public void RefreshTalentSkills(int branchState = 0)
    {
        // Resets the scroll view so the rebuilt list is shown from its start.
        skillScrollView.ResetPosition();
        Context.TalentSkillCollection.Clear();
        for (int i = 0; i < Context.TalentSkillCollection.Count; i++)
        {
            Context.TalentSkillCollection.GetItem(i).IsShow = false;
        }
        int k = 0;
        foreach (var id in DataSingleton<TalentMgr>.instance.IdDataDic.Keys)
        {
            int level = DataSingleton<UserTalentMgr>.instance.GetTalentLevel(id);
            string talentType = DataSingleton<TalentMgr>.instance._GetValueByPropertyName(id, TalentKey.type.ToString() + string.Empty);
            if (level > 0 && !talentType.StartsWith("0"))
            {
                int needCamp = int.Parse(DataSingleton<TalentMgr>.instance._GetValueByPropertyName(id, TalentKey.campNeed.ToString() + string.Empty));
                if (branchState == 1 && id.Length != 3)
                {
                    continue;
                }
                if (branchState == 0 && id.Length == 3)
                {
                    continue;
                }
                TalentAttrContext talentSkillCtx = null;
                if (k >= Context.TalentSkillCollection.Count)
                {
                    talentSkillCtx = new TalentAttrContext();
                    Context.TalentSkillCollection.Add(talentSkillCtx);
                }
                else
                {
                    talentSkillCtx = Context.TalentSkillCollection.GetItem(k);
                }
                SetTalentSkill(id, level, talentSkillCtx);
                k++;
            }
        }
    }

    private void SetTalentSkill(string talentId, int level, TalentAttrContext skillCtx)
    {
        skillCtx.IsShow = true;
        skillCtx.AttrName = DataSingleton<TalentMgr>.instance._GetValueByPropertyName(talentId, TalentKey.name.ToString() + string.Empty);
        // The rise field is either "base&perLevel" or a single number; only the first two '&'
        // parts are read.
        string riseValStr = DataSingleton<TalentMgr>.instance._GetValueByPropertyName(talentId, TalentKey.rise.ToString() + string.Empty);
        string[] riseStrs = riseValStr.Split('&');
        float riseVal = 0f;
        if (riseStrs.Length > 1)
        {
            float baseVal = float.Parse(riseStrs[0]);
            float addValPerLevel = float.Parse(riseStrs[1]);
            // Levels 0 and 1 both give the base value. Example: "0.05&0.02" at level 3 gives 0.05
            // + 0.02 × 2 = 0.09.
            riseVal = baseVal + addValPerLevel * Mathf.Max(level - 1, 0);
        }
        else
        {
            riseVal = float.Parse(riseValStr);
        }
        // Skill rows use the short description text.
        skillCtx.AttrVal = GetTalentSkillDescript(talentId, riseVal, true);
        skillCtx.Icon = DataSingleton<TalentMgr>.instance._GetValueByPropertyName(talentId, TalentKey.image.ToString() + string.Empty);
        skillCtx.Level = level.ToString();
    }

    private string GetTalentSkillDescript(string talentId, float val, bool isShort = false)
    {
        // isShort picks the short or the full description column.
        string descript = DataSingleton<TalentMgr>.instance._GetValueByPropertyName(talentId, isShort ? TalentKey.shortDescribe.ToString() + string.Empty : TalentKey.describe.ToString() + string.Empty);
        string riseDescript = string.Empty;
        string talentType = DataSingleton<TalentMgr>.instance._GetValueByPropertyName(talentId, TalentKey.type.ToString() + string.Empty);
        string riseType = DataSingleton<TalentMgr>.instance._GetValueByPropertyName(talentId, TalentKey.risetype.ToString() + string.Empty);
        // Risetype "0" means a plain number; any other value formats the number as a percent.
        bool isPercent = riseType != "0";
        if (descript.Contains("{}"))
        {
            // Every "{}" in the description gets the same formatted value; text without "{}" is
            // returned unchanged.
            riseDescript = descript.Replace("{}", GetTalentValStr(val, isPercent));
        }
        else
        {
            riseDescript = descript;
        }
        return riseDescript;
    }

    private void RefreshTalentTree()
    {
        // Leaves are created only when the collection is empty, one per talent id in IdDataDic key
        // order; later calls reuse them and only refresh their contents.
        if (Context.TalentTreeCollection.Count == 0)
        {
            foreach (string talentId in DataSingleton<TalentMgr>.instance.IdDataDic.Keys)
            {
                TalentLeafContext talentLeafCtx = new TalentLeafContext();
                Context.TalentTreeCollection.Add(talentLeafCtx);
                talentLeafCtx.talentId = talentId;
            }
        }
        for (int i = 0; i < Context.TalentTreeCollection.Count; i++)
        {
            SetTalentLeaf(Context.TalentTreeCollection.GetItem(i));
        }
    }

    /// <summary>
    /// Fills one leaf from its talent id: level state, cost, rise previews, prerequisites, unlock
    /// effect and learnability. Level 5 is treated as the maximum throughout this class.
    /// </summary>
    private void SetTalentLeaf(TalentLeafContext talentLeafCtx)
    {
        string talentId = talentLeafCtx.talentId;
        int level = DataSingleton<UserTalentMgr>.instance.GetTalentLevel(talentId);
        string talentType = DataSingleton<TalentMgr>.instance._GetValueByPropertyName(talentId, TalentKey.type.ToString() + string.Empty);
        string riseType = DataSingleton<TalentMgr>.instance._GetValueByPropertyName(talentId, TalentKey.risetype.ToString() + string.Empty);
        bool isPercent = riseType != "0";
        talentLeafCtx.Icon = DataSingleton<TalentMgr>.instance._GetValueByPropertyName(talentId, TalentKey.image.ToString() + string.Empty);
        if (level > 0)
        {
            talentLeafCtx.IsActive = true;
            if (level == 5)
            {
                talentLeafCtx.IsFullLevel = true;
            }
            else
            {
                talentLeafCtx.IsFullLevel = false;
                // Progress is a fraction of 5, so level 2 gives 0.4.
                talentLeafCtx.LevelProgress = level / 5f;
            }
        }
        else
        {
            talentLeafCtx.IsActive = false;
            talentLeafCtx.LevelProgress = 0f;
            talentLeafCtx.IsFullLevel = false;
        }
        // Cost of the next level, used both for the "have/need" text and for the IsStarEnough
        // check.
        int needStar = DataSingleton<TalentMgr>.instance.GetUpLevelNeedStar(talentId);
        talentLeafCtx.Name = DataSingleton<TalentMgr>.instance._GetValueByPropertyName(talentId, TalentKey.name.ToString() + string.Empty);
        string riseValStr = DataSingleton<TalentMgr>.instance._GetValueByPropertyName(talentId, TalentKey.rise.ToString() + string.Empty);
        string[] riseStrs = riseValStr.Split('&');
        float riseVal = 0f;
        float addValPerLevel = 0f;
        if (riseStrs.Length > 1)
        {
            addValPerLevel = float.Parse(riseStrs[1]);
            // Same per-level formula as SetTalentSkill; here the result is then rounded to two
            // decimals before it is shown.
            riseVal = float.Parse(riseStrs[0]) + addValPerLevel * Mathf.Max(level - 1, 0);
        }
        else
        {
            riseVal = float.Parse(riseValStr);
        }
        riseVal = (float)System.Math.Round(riseVal, 2);
        talentLeafCtx.Descript = GetTalentSkillDescript(talentId, riseVal);
        talentLeafCtx.UpLevelDescript = DataSingleton<TalentMgr>.instance._GetValueByPropertyName(talentId, TalentKey.upLevelDescrip.ToString() + string.Empty);
        // At level 0 riseVal already holds the level-1 value, so the preview shows it.
        if (level == 0)
        {
            talentLeafCtx.CurrentRise = CombineDescript(DataSingleton<LocalizationMgr>.instance.GetValue("当前天赋提升："), GetTalentValStr(0, isPercent));
            talentLeafCtx.NextRise = CombineDescript(DataSingleton<LocalizationMgr>.instance.GetValue("1级时天赋提升："), GetTalentValStr(riseVal, isPercent));
        }
        else if (level < 5)
        {
            // The next-level preview adds one more step: 0.09 becomes 0.11 for "0.05&0.02". A
            // single-number rise has no step, so both previews match.
            talentLeafCtx.CurrentRise = CombineDescript(DataSingleton<LocalizationMgr>.instance.GetValue("当前天赋提升："), GetTalentValStr(riseVal, isPercent));
            talentLeafCtx.NextRise = CombineDescript(DataSingleton<LocalizationMgr>.instance.GetValue("下一级天赋提升："), GetTalentValStr(riseVal + addValPerLevel, isPercent));
        }
        else
        {
            // At level 5 there is no next-level preview.
            talentLeafCtx.CurrentRise = CombineDescript(DataSingleton<LocalizationMgr>.instance.GetValue("当前天赋提升："), GetTalentValStr(riseVal, isPercent));
            talentLeafCtx.NextRise = string.Empty;
        }
        UserKey resourceKey = UserKey.talpot;
        bool isAwake = false;
        // A 3-character id marks an awake-strength talent paid with magicka; every other id is
        // paid with talpot. RefreshTalentSkills splits branches by the same length test.
        if (talentId.Length == 3)
        {
            isAwake = true;
            resourceKey = UserKey.magicka;
        }
        talentLeafCtx.IsAwakeStrength = isAwake;
        // The stored amount must parse as an int; int.Parse throws FormatException otherwise.
        int userHave = int.Parse(DataSingleton<UserMgr>.instance.GetValue(resourceKey.ToString()));
        talentLeafCtx.ResourceIcon = DataSingleton<ResourcesMgr>.instance.GetResouceValue(resourceKey, ResourcesKey.icon);
        // Shown as held over needed, for example "12/5".
        talentLeafCtx.ResourceCount = userHave + "/" + needStar;
        talentLeafCtx.ResourceName = DataSingleton<ResourcesMgr>.instance.GetResouceValue(resourceKey, ResourcesKey.name);
        int remain = userHave;
        talentLeafCtx.NeedStar = DataSingleton<LocalizationMgr>.instance.GetValue("需要恶魔印记{0}", needStar);
        talentLeafCtx.LvText = level + "/5";
        talentLeafCtx.needResourceKey = resourceKey;
        talentLeafCtx.needResourceCtn = needStar;
        // An equal amount is enough: 5 held against a cost of 5 sets true.
        if (remain >= needStar)
        {
            talentLeafCtx.IsStarEnough = true;
        }
        else
        {
            talentLeafCtx.IsStarEnough = false;
        }
        // Prerequisite data is rebuilt from scratch each refresh.
        talentLeafCtx.PreTalentInfo = string.Empty;
        talentLeafCtx.PreTalentInfoCollection.Clear();
        string preTalentIds = DataSingleton<TalentMgr>.instance._GetValueByPropertyName(talentId, TalentKey.preId.ToString() + string.Empty);
        // Prerequisite ids are '&'-separated; an empty value or "0" means no prerequisite.
        string[] preTalentIdArr = preTalentIds.Split(new[] { '&' });
        if (!System.String.IsNullOrEmpty(preTalentIds) && preTalentIds != "0")
        {
            // Every listed prerequisite gets an entry in PreTalentInfoCollection.
            talentLeafCtx.HasPreTalent = true;

            for (int i = 0; i < preTalentIdArr.Length; i++)
            {
                PreTalentInfoCtx preTalentCtx = new PreTalentInfoCtx();
                SetPreTalentCtx(preTalentCtx, preTalentIdArr[i]);
                talentLeafCtx.PreTalentInfoCollection.Add(preTalentCtx);
            }
        }
        else
        {
            talentLeafCtx.HasPreTalent = false;
        }
        // Line sprites and the blocking text use only the first two ids. For "3&4" with both below
        // level 5, the two messages are joined by a newline.
        if (preTalentIdArr.Length > 1)
        {
            string preTalentId1 = preTalentIdArr[0];
            string preTalentId2 = preTalentIdArr[1];
            int preTalentLv1 = DataSingleton<UserTalentMgr>.instance.GetTalentLevel(preTalentId1);
            int preTalentLv2 = DataSingleton<UserTalentMgr>.instance.GetTalentLevel(preTalentId2);

            talentLeafCtx.LineSpriteName1 = GetLineName(preTalentLv1);
            talentLeafCtx.LineSpriteName2 = GetLineName(preTalentLv2);
            string preTalentInfo1 = GetPreTalentInfo(preTalentId1, preTalentLv1);
            string preTalentInfo2 = GetPreTalentInfo(preTalentId2, preTalentLv2);
            if (!string.IsNullOrEmpty(preTalentInfo1))
            {
                talentLeafCtx.PreTalentInfo += preTalentInfo1;
            }
            if (!string.IsNullOrEmpty(preTalentInfo2))
            {
                if (!string.IsNullOrEmpty(preTalentInfo1))
                {
                    talentLeafCtx.PreTalentInfo += "\n";
                }
                talentLeafCtx.PreTalentInfo += preTalentInfo2;
            }
        }
        else if (preTalentIds == "0")
        {
            // With no prerequisite, the line is drawn in its maxed style and nothing blocks the
            // leaf.
            talentLeafCtx.PreTalentInfo = string.Empty;
            talentLeafCtx.LineSpriteName1 = GetLineName(5);
        }
        else
        {
            // A single prerequisite id is looked up as a whole.
            int preTalentLv = DataSingleton<UserTalentMgr>.instance.GetTalentLevel(preTalentIds);
            talentLeafCtx.LineSpriteName1 = GetLineName(preTalentLv);
            talentLeafCtx.PreTalentInfo = GetPreTalentInfo(preTalentIds, preTalentLv);
        }
        // Prerequisites count as met when no blocking text was produced, that is, when each
        // prerequisite checked above is at level 5.
        bool achieve = talentLeafCtx.PreTalentInfo == string.Empty;
        // IsPreTalentAchieve still holds the previous refresh's result here, so the effect fires
        // only when prerequisites become met after the first bring-in.
        if (!isFirstBringIn && achieve && !talentLeafCtx.IsPreTalentAchieve)
        {
            talentLeafCtx.UnLockEffect = "1";
        }
        talentLeafCtx.IsPreTalentAchieve = achieve;
        // Unmet prerequisites give false. When they are met and there is enough resource, awake
        // talents also need IsEnableAwakeStrength. When they are met but resource is short, the
        // result is true, so OnClickLearn reaches its cost-limit dialog instead of the "conditions
        // not met" box.
        if (talentLeafCtx.IsStarEnough && achieve)
        {
            if (isAwake)
            {
                talentLeafCtx.IsCanLearn = DataSingleton<UserTalentMgr>.instance.IsEnableAwakeStrength();
            }
            else
            {
                talentLeafCtx.IsCanLearn = true;
            }
        }
        else if (achieve)
        {
            talentLeafCtx.IsCanLearn = true;
        }
        else
        {
            talentLeafCtx.IsCanLearn = false;
        }
    }

    private string CombineDescript(string left, string right)
    {
        // The label is coloured orange4 and the value gray3 through Tools colour markup.
        string ret = Tools.TargetColorText(Constant.orange4, left) + Tools.TargetColorText(Constant.gray3, right);
        return ret;
    }

    private string GetTalentValStr(float val, bool isPercent)
    {
        if (isPercent)
        {
            // Percent values are scaled by 100 and rounded to two decimals, so 0.125 gives
            // "12.5%". Plain values use the float's default text.
            float percent = val * 100;
            double round = System.Math.Round(percent, 2);
            return round + "%";
        }
        else
        {
            return val + string.Empty;
        }
    }

    private string GetPreTalentInfo(string talentId, int level)
    {
        string name = DataSingleton<TalentMgr>.instance._GetValueByPropertyName(talentId, TalentKey.name.ToString() + string.Empty);
        // The blocking message appears only below level 5; the empty result at level 5 is what
        // SetTalentLeaf treats as met.
        if (level < 5)
        {
            return DataSingleton<LocalizationMgr>.instance.GetValue("前置天赋{0}5级", name);
        }
        return string.Empty;
    }

    public void SetPreTalentCtx(PreTalentInfoCtx ptic, string talentId)
    {
        ptic.Icon = DataSingleton<TalentMgr>.instance._GetValueByPropertyName(talentId, TalentKey.image.ToString() + string.Empty);
        ptic.Descript = DataSingleton<LocalizationMgr>.instance.GetValue("{0}达到  LV5", DataSingleton<TalentMgr>.instance._GetValueByPropertyName(talentId, TalentKey.name.ToString() + string.Empty));
        // A prerequisite counts as full only at exactly level 5.
        ptic.IsFullTalentLevel = DataSingleton<UserTalentMgr>.instance.GetTalentLevel(talentId) == 5;
    }

    private bool IsLeafMaxLevel(string talentId, List<int> levelList)
    {
        int index = int.Parse(talentId) - 1;
        return IsLeafMaxLevel(levelList[index]);
    }

    private Color GetLineColor(int parentLevel)
    {
        bool isMaxLevel = IsLeafMaxLevel(parentLevel);
        Color color = Color.white;
        if (!isMaxLevel)
        {
            color.a = 0.2f;
        }
        return color;
    }

    private string GetLineName(int parentLevel)
    {
        // Chooses the connector sprite: one name for a prerequisite at level 5, the other for any
        // lower level.
        bool isMaxLevel = IsLeafMaxLevel(parentLevel);
        if (isMaxLevel)
        {
            return "progress_11";
        }
        else
        {
            return "progress_12";
        }
    }

    private bool IsLeafMaxLevel(int parentLevel)
    {
        return parentLevel == 5;
    }

    public override void OnClickBack()
    {
        base.OnClickBack();
        // Hands closing to MainPageMgr after the base back handling.
        MonoSingleton<MainPageMgr>.instance.BringPageTalent(false, 0);
    }

    public void OnClickLeaf(TalentLeafContext talentLeafCtx)
    {
        // The detail panel binds to talentLeafInfo, so the leaf's values are copied into it rather
        // than referenced.
        Tools.CopyNdataContext(Context.talentLeafInfo, talentLeafCtx);
        Context.IsShowTalentDetail = true;
        SelectTalentTreeCollection(talentLeafCtx);
        // Needs a node under TreeRoot named exactly as the talent id; Find returns null otherwise.
        ShowSelectEffect(true, talentLeafCtx.talentId);
    }

    /// <summary>
    /// Checks run in this order: learnability first, then resource amount, then the level-up
    /// request 2028 carrying the talent id.
    /// </summary>
    public void OnClickLearn(TalentLeafContext talentLeafCtx)
    {
        if (!talentLeafCtx.IsCanLearn)
        {
            MonoSingleton<CommonPageMgr>.instance.BringMsgBoxPageOne(string.Empty, DataSingleton<LocalizationMgr>.instance.GetValue("不满足学习条件"), null, "确定", true, true);
            return;
        }
        if (!talentLeafCtx.IsStarEnough)
        {
            UserKey costType = talentLeafCtx.needResourceKey;
            int needCount = talentLeafCtx.needResourceCtn;
            int costHave = int.Parse(DataSingleton<UserMgr>.instance.GetValue(costType));
            // The resource key's name must match a CostLimitType member; Enum.Parse throws
            // ArgumentException otherwise.
            CommonPageMgr.CostLimitType limitType = (CommonPageMgr.CostLimitType)System.Enum.Parse(typeof(CommonPageMgr.CostLimitType), costType.ToString());
            MonoSingleton<CommonPageMgr>.instance.BringCostLimit(limitType, needCount);
            return;
        }

        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("id", talentLeafCtx.talentId);
        MonoSingleton<HttpRequestControl>.instance.SendRequest("2028", dic, true);
    }

    public override void OnCloseHigherPage(TweenPage higherPage)
    {
        base.OnCloseHigherPage(higherPage);
        // Closing a PageRob page above this one runs the same refresh as a successful level-up.
        if (higherPage is PageRob)
        {
            UpLevelTalentSuccess();
        }
    }

    private void UpLevelTalentSuccess()
    {
        // The UI is refreshed only while the page is shown, but the fight value below is
        // recomputed every time.
        if (IsShow)
        {
            if (Context.BranchState == 0 || Context.BranchState == 1)
            {
                RefreshTalent();
                // Re-clicking the selected leaf reloads the detail panel from the freshly
                // refreshed leaf.
                RefreshLeafDetailInfo();
                Context.talentLeafInfo.LevelUpEffect = string.Empty;
                // Clearing and then setting "1" makes the bound value change even when it already
                // held "1".
                Context.talentLeafInfo.LevelUpEffect = "1";
            }
            else if (Context.BranchState == 2)
            {
                Context.branchSkillCtx.OnUpLevel();
            }
            else if (Context.BranchState == 3)
            {
                Context.branchSecondAwakeCtx.OnUpLevel();
            }
        }
        DataSingleton<UserMgr>.instance.SetFightVal();
        Context.FightVal = DataSingleton<LocalizationMgr>.instance.GetValue("战斗力：{0}", DataSingleton<RoleMgr>.instance.GetUserFightVal(PosType.pos));
    }

    private void ResetTalent()
    {
        if (IsShow)
        {
            // Shown only while the page is visible; afterwards every branch context also drops its
            // selection.
            MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("重置天赋成功"));
            RefreshTalent();
            RefreshLeafDetailInfo();
            Context.branchAwakeStrengthCtx.OnClickEmpty();
            Context.branchSkillCtx.OnClickEmpty();
            Context.branchSecondAwakeCtx.OnClickEmpty();
        }
        DataSingleton<UserMgr>.instance.SetFightVal();
        Context.FightVal = DataSingleton<LocalizationMgr>.instance.GetValue("战斗力：{0}", DataSingleton<RoleMgr>.instance.GetUserFightVal(PosType.pos));
    }

    /// <summary>
    /// Re-clicks the first selected leaf; when none is selected, nothing happens.
    /// </summary>
    private void RefreshLeafDetailInfo()
    {
        for (int i = 0; i < Context.TalentTreeCollection.Count; i++)
        {
            TalentLeafContext leafCtx = Context.TalentTreeCollection.GetItem(i);
            if (leafCtx.IsSelect)
            {
                leafCtx.OnClickLeaf();
                break;
            }
        }
    }

    /// <summary>
    /// Always clears the main tree's detail and selection, then clears the selection of whichever
    /// branch context is active.
    /// </summary>
    public void OnClickEmpty()
    {
        Context.IsShowTalentDetail = false;
        ShowSelectEffect(false);
        SelectTalentTreeCollection(null);
        if (Context.BranchState == 1)
        {
            Context.branchAwakeStrengthCtx.OnClickEmpty();
        }
        if (Context.BranchState == 2)
        {
            Context.branchSkillCtx.OnClickEmpty();
        }
        if (Context.BranchState == 3)
        {
            Context.branchSecondAwakeCtx.OnClickEmpty();
        }
    }

    private void ShowSelectEffect(bool isShow, string talentId = "")
    {
        if (!isShow)
        {
            // talentId is read only when showing, so the empty default is fine when hiding.
            selectEffect.SetActive(false);
        }
        else
        {
            selectEffect.SetActive(true);
            selectEffect.transform.position = treeRoot.Find(talentId).position;
        }
    }

    /// <summary>
    /// Marks leaves whose id equals the given leaf's id and unmarks the rest; null unmarks every
    /// leaf.
    /// </summary>
    private void SelectTalentTreeCollection(TalentLeafContext talentLeafCtx)
    {
        for (int i = 0; i < Context.TalentTreeCollection.Count; i++)
        {
            TalentLeafContext fromLeafCtx = Context.TalentTreeCollection.GetItem(i);
            if (talentLeafCtx != null)
            {
                if (fromLeafCtx.talentId == talentLeafCtx.talentId)
                {
                    fromLeafCtx.IsSelect = true;
                }
                else
                {
                    fromLeafCtx.IsSelect = false;
                }
            }
            else
            {
                fromLeafCtx.IsSelect = false;
            }
        }
    }

    /// <summary>
    /// Requires at least one of item 121999 and a non-empty learned-talent dictionary. Request 2031
    /// is sent only when the confirm button is pressed.
    /// </summary>
    public void OnClickReset()
    {
        int itemCount = DataSingleton<UserMgr>.instance.GetItemCtn("121999");
        if (itemCount < 1)
        {
            MonoSingleton<CommonPageMgr>.instance.BringMsgBoxPageOne(string.Empty, DataSingleton<LocalizationMgr>.instance.GetValue("天赋药水不足"), null, "确定", true, true);
            return;
        }
        bool noTalent = true;
        if (DataSingleton<UserTalentMgr>.instance.IdDataDic.Count > 0)
        {
            noTalent = false;
        }
        if (noTalent)
        {
            MonoSingleton<CommonPageMgr>.instance.BringMsgBoxPageOne(string.Empty, DataSingleton<LocalizationMgr>.instance.GetValue("没有学习天赋，无法重置"), null, "确定", true, true);
            return;
        }
        MonoSingleton<CommonPageMgr>.instance.BringMsgBoxPageTwo(DataSingleton<LocalizationMgr>.instance.GetValue("重置天赋"), DataSingleton<LocalizationMgr>.instance.GetValue("是否重置天赋?\n消耗遗忘药水1")
            , delegate
            {
                MonoSingleton<HttpRequestControl>.instance.SendRequest("2031");
            }
            , DataSingleton<LocalizationMgr>.instance.GetValue("确定"), null, "取消");
    }

    public void OnClickShowAwake(string model)
    {
        // The model name is set before the tween plays forward; OnClickHideAwakeHero plays it
        // back.
        Context.AwakeSecondHeroModel = model;
        heroModel.Play(true);
    }

    public void OnClickHideAwakeHero()
    {
        heroModel.Play(false);
    }

    public void OnClickToBranch(int index)
    {
        dragTalentTree.MoveToBranch(index);
    }

    public void OnClickToCenter()
    {
        Context.MainInfoTitle = DataSingleton<LocalizationMgr>.instance.GetValue("队伍潜能");
        // BranchState is reset before refreshing, so properties and skills are rebuilt for the
        // main tree and SetResource accepts talpot.
        Context.BranchState = 0;
        RefreshTalentPropertys();
        RefreshTalentSkills();
        dragTalentTree.MoveToCenter();
        OnClickEmpty();
        SetResource(UserKey.talpot);
    }

    private static HeroCamp GetCampByIndex(int i)
    {
        HeroCamp camp = HeroCamp.HZBT;
        if (i == 1)
        {
            camp = HeroCamp.HZBT;
        }
        if (i == 2)
        {
            camp = HeroCamp.HYJZ;
        }
        if (i == 3)
        {
            camp = HeroCamp.LZBL;
        }
        if (i == 4)
        {
            camp = HeroCamp.JDXH;
        }
        if (i == 5)
        {
            camp = HeroCamp.FBYX;
        }
        if (i == 6)
        {
            camp = HeroCamp.MMLM;
        }
        return camp;
    }

    /// <summary>
    /// Accepts only the key that matches the branch: 0 talpot, 1 magicka, 2 glamour, 3 elixir.
    /// Mismatched calls are ignored, and a BranchState outside 0 to 3 accepts any key.
    /// </summary>
    public void SetResource(UserKey userKey)
    {
        if (Context.BranchState == 0 && userKey != UserKey.talpot)
        {
            return;
        }
        if (Context.BranchState == 1 && userKey != UserKey.magicka)
        {
            return;
        }
        if (Context.BranchState == 2 && userKey != UserKey.glamour)
        {
            return;
        }
        if (Context.BranchState == 3 && userKey != UserKey.elixir)
        {
            return;
        }
        Context.ResourceIcon = DataSingleton<ResourcesMgr>.instance.GetResouceValue(userKey, ResourcesKey.icon);
        Context.ResourceRemain = DataSingleton<LocalizationMgr>.instance.GetValue("拥有:{0}", DataSingleton<UserMgr>.instance.GetValue(userKey));
        Context.needResourceKey = userKey;
    }

    public void HideAllInfo()
    {
        NGUITools.SetActive(info1, false);
        NGUITools.SetActive(info2, false);
        NGUITools.SetActive(info3, false);
    }

    public void OnClickInfomation(bool isShow)
    {
        // On the main tree, opening info only sends the teaching event "talent_2"; branches 1 to 3
        // toggle their own panels.
        if (isShow && Context.BranchState == 0)
        {
            MonoSingleton<TeachManager>.instance.ReceiveEvent("talent_2");
        }
        if (Context.BranchState == 1)
        {
            NGUITools.SetActive(info1, isShow);
        }
        if (Context.BranchState == 2)
        {
            NGUITools.SetActive(info2, isShow);
        }
        if (Context.BranchState == 3)
        {
            NGUITools.SetActive(info3, isShow);
        }
    }
}
