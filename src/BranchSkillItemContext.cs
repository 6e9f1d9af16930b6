/*
 * Bindable data for one skill entry in a talent branch list, plus a nested record for each hero
 * the skill requires. Each XxxProperty getter exposes the EZData property for binding, and the
 * same-named plain property reads or writes its value. The click handlers call into the owning
 * TalentBranchTeamSkillContext. Selecting an item copies it into the branch's shared detail
 * context, and checking toggles the skill by its index. Learning needs every required hero to be
 * owned and the resource check to pass before the base learn runs.
 */
using EZData;
public class BranchSkillItemContext : BranchItemBaseContext
{
    /// <summary>
    /// One required hero. HasGet says whether the player owns it, and both click handlers open the
    /// acquisition info for its Cid with an empty second argument.
    /// </summary>
    public class NeedHeroItem : EZData.Context
    {
        private readonly EZData.Property<string> _privateCidProperty = new EZData.Property<string>();
        private readonly EZData.Property<string> _privateHeroStoneIdProperty = new EZData.Property<string>();
        private readonly EZData.Property<string> _privateIconProperty = new EZData.Property<string>();
        private readonly EZData.Property<string> _privateHeroBgProperty = new EZData.Property<string>();
        private readonly EZData.Property<string> _privateHeroBoxProperty = new EZData.Property<string>();
        private readonly EZData.Property<bool> _privateHasGetProperty = new EZData.Property<bool>();
        public NeedHeroItem()
            : base()
        {
        }
        public EZData.Property<string> CidProperty
        {
            get
            {
                return this._privateCidProperty;
            }
        }
        public string Cid
        {
            get
            {
                return this.CidProperty.GetValue();
            }
            set
            {
                this.CidProperty.SetValue(value);
            }
        }
        public EZData.Property<string> HeroStoneIdProperty
        {
            get
            {
                return this._privateHeroStoneIdProperty;
            }
        }
        public string HeroStoneId
        {
            get
            {
                return this.HeroStoneIdProperty.GetValue();
            }
            set
            {
                this.HeroStoneIdProperty.SetValue(value);
            }
        }
        public EZData.Property<string> IconProperty
        {
            get
            {
                return this._privateIconProperty;
            }
        }
        public string Icon
        {
            get
            {
                return this.IconProperty.GetValue();
            }
            set
            {
                this.IconProperty.SetValue(value);
            }
        }
        public EZData.Property<string> HeroBgProperty
        {
            get
            {
                return this._privateHeroBgProperty;
            }
        }
        public string HeroBg
        {
            get
            {
                return this.HeroBgProperty.GetValue();
            }
            set
            {
                this.HeroBgProperty.SetValue(value);
            }
        }
        public EZData.Property<string> HeroBoxProperty
        {
            get
            {
                return this._privateHeroBoxProperty;
            }
        }
        public string HeroBox
        {
            get
            {
                return this.HeroBoxProperty.GetValue();
            }
            set
            {
                this.HeroBoxProperty.SetValue(value);
            }
        }
        public EZData.Property<bool> HasGetProperty
        {
            get
            {
                return this._privateHasGetProperty;
            }
        }
        public bool HasGet
        {
            get
            {
                return this.HasGetProperty.GetValue();
            }
            set
            {
                this.HasGetProperty.SetValue(value);
            }
        }
        public void OnClickHeroGetInfo()
        {
            MonoSingleton<MainPageMgr>.instance.GotoGetInfo(this.Cid, string.Empty, false);
        }
        public void OnClickGet()
        {
            MonoSingleton<MainPageMgr>.instance.GotoGetInfo(this.Cid, string.Empty, false);
        }
    }
    /// <summary>
    /// Owning branch context, set once by the constructor and used by the click handlers.
    /// </summary>
    private TalentBranchTeamSkillContext branchContext;
    /// <summary>
    /// Position of this entry in the branch, passed to CheckSkill so the branch knows which skill
    /// to toggle.
    /// </summary>
    public int index;
    private readonly EZData.Property<string> _privateNameProperty = new EZData.Property<string>();
    private readonly EZData.Property<string> _privateDescriptProperty = new EZData.Property<string>();
    private readonly EZData.Property<string> _privateShortDescriptProperty = new EZData.Property<string>();
    private readonly EZData.Property<string> _privateNextLevelDescriptProperty = new EZData.Property<string>();
    /// <summary>
    /// Read by OnClickLearn to test whether each required hero is owned.
    /// </summary>
    private readonly EZData.Collection<BranchSkillItemContext.NeedHeroItem> _privateNeedHeroCollection = new EZData.Collection<BranchSkillItemContext.NeedHeroItem>(false);
    private readonly EZData.Property<bool> _privateIsCheckedProperty = new EZData.Property<bool>();
    public BranchSkillItemContext(TalentBranchTeamSkillContext branchContext)
        : base()
    {
        this.branchContext = branchContext;
    }
    public EZData.Property<string> NameProperty
    {
        get
        {
            return this._privateNameProperty;
        }
    }
    public string Name
    {
        get
        {
            return this.NameProperty.GetValue();
        }
        set
        {
            this.NameProperty.SetValue(value);
        }
    }
    public EZData.Property<string> DescriptProperty
    {
        get
        {
            return this._privateDescriptProperty;
        }
    }
    public string Descript
    {
        get
        {
            return this.DescriptProperty.GetValue();
        }
        set
        {
            this.DescriptProperty.SetValue(value);
        }
    }
    public EZData.Property<string> ShortDescriptProperty
    {
        get
        {
            return this._privateShortDescriptProperty;
        }
    }
    public string ShortDescript
    {
        get
        {
            return this.ShortDescriptProperty.GetValue();
        }
        set
        {
            this.ShortDescriptProperty.SetValue(value);
        }
    }
    public EZData.Property<string> NextLevelDescriptProperty
    {
        get
        {
            return this._privateNextLevelDescriptProperty;
        }
    }
    public string NextLevelDescript
    {
        get
        {
            return this.NextLevelDescriptProperty.GetValue();
        }
        set
        {
            this.NextLevelDescriptProperty.SetValue(value);
        }
    }
    public EZData.Collection<BranchSkillItemContext.NeedHeroItem> NeedHeroCollection
    {
        get
        {
            return this._privateNeedHeroCollection;
        }
    }
    public EZData.Property<bool> IsCheckedProperty
    {
        get
        {
            return this._privateIsCheckedProperty;
        }
    }
    public bool IsChecked
    {
        get
        {
            return this.IsCheckedProperty.GetValue();
        }
        set
        {
            this.IsCheckedProperty.SetValue(value);
        }
    }
    /// <summary>
    /// Toggling needs the skill to be open; a closed skill shows a localized tip and nothing
    /// changes. Otherwise the branch is asked for the opposite of the current IsChecked, so true
    /// becomes false and false becomes true.
    /// </summary>
    public void OnCheck()
    {
        if (!this.IsOpen)
        {
            MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("还没有学习该技能"));
            return;
        }
        this.branchContext.CheckSkill(!this.IsChecked, this.index);
    }
    /// <summary>
    /// Order matters: OnClickEmpty on the branch runs before IsSelected is set, so nothing that
    /// call resets can clear this item's selection. After IsShowDetail is turned on, this item's
    /// bound values are copied into the branch's branchSkillItemCtx through Tools.CopyNdataContext.
    /// </summary>
    public override void OnClickItem()
    {
        base.OnClickItem();
        this.branchContext.OnClickEmpty();
        this.branchContext.IsShowDetail = true;
        this.IsSelected = true;
        Debuger.Log("name : " + this.Name + " isSelected : " + this.IsSelected);
        Tools.CopyNdataContext(this.branchContext.branchSkillItemCtx, this);
    }
    /// <summary>
    /// Learning is refused in two stages. First, if any required hero has HasGet false, a localized
    /// tip is shown: with three required heroes of which one is not owned, flag ends true and the
    /// method returns. Second, HasResource is asked about the branch's consume key, and a false
    /// result returns without a tip from this method. Only when both pass does the base learn run.
    /// </summary>
    public override void OnClickLearn()
    {
        bool flag = false;
        // The loop does not stop at the first missing hero, but flag only goes from false to true,
        // so the outcome is the same. An empty collection leaves flag false.
        for (int i = 0; i < this.NeedHeroCollection.Count; i++)
        {
            BranchSkillItemContext.NeedHeroItem item = this.NeedHeroCollection.GetItem(i);
            if (!item.HasGet)
            {
                flag = true;
            }
        }
        if (flag)
        {
            MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("缺少需求的英雄"));
            return;
        }
        if (!this.HasResource(this.branchContext.GetConsumeKey()))
        {
            return;
        }
        base.OnClickLearn();
    }
    /// <summary>
    /// Clears only the selection flag; the context copied into the branch on click is left as it
    /// is.
    /// </summary>
    public void UnSelect()
    {
        this.IsSelected = false;
    }
}
