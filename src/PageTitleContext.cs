/*
 * Runs a title selection page. PageTitle builds TitleItem rows from TitleMgr config, filters and
 * sorts them, and copies them into the data-bound PageTitleContext that the UI reads. When the
 * page is shown, InitData reads the worn title and the obtained-title list, then
 * LoadAllTitleListData rebuilds the rows and selects the first one. Selecting a row fills the
 * detail fields and sets TitleState, which the context's wear button turns into request "4011".
 * The "RefreshWearTitle" message makes the page re-read the worn title. The page and its context
 * reach each other through MainPageMgr's context, which InitContext sets in Awake.
 */
using System;
using System.Collections.Generic;
using EZData;
using UnityEngine;

    /// <summary>
    /// Each value is an EZData Property wrapped by a plain getter and setter, so code can write
    /// TitleState = 2 while UI bindings use TitleStateProperty.
    /// </summary>
    public class PageTitleContext : EZData.Context
    {
        /// <summary>
        /// Refilled by PageTitle through Tools.CopyContextList after every sort; the false
        /// constructor argument goes to EZData's Collection as given.
        /// </summary>
        private readonly Collection<TitleItem> _privateTitleItemList = new Collection<TitleItem>(false);
        public Collection<TitleItem>  TitleItemList
        { 
             get { return _privateTitleItemList;}
        }
        /// <summary>
        /// Set by PageTitle.RefreshTitleStateData: 1 means the selected title is obtained but not
        /// worn, 2 means it is the worn one, and 3 means it is not obtained. The default 0 applies
        /// before any selection.
        /// </summary>
        private readonly Property<int> _privateTitleStateProperty = new Property<int>();
        public Property<int> TitleStateProperty
        {
            get {return _privateTitleStateProperty;  }
        }
        public int TitleState
        {
            get {return TitleStateProperty.GetValue();}
            set {TitleStateProperty.SetValue(value); }
        }
        private readonly Property<string> _privateGetWayDesProperty = new Property<string>();
        public Property<string> GetWayDesProperty
        {
            get { return _privateGetWayDesProperty; }
        }
        public string GetWayDes
        {
            get { return GetWayDesProperty.GetValue(); }
            set { GetWayDesProperty.SetValue(value); }
        }
        private readonly Property<string> _privateLimitTimeProperty = new Property<string>();
        public Property<string> LimitTimeProperty
        {
            get { return _privateLimitTimeProperty; }
        }
        public string LimitTime
        {
            get { return LimitTimeProperty.GetValue(); }
            set { LimitTimeProperty.SetValue(value); }
        }
        private readonly Property<string> _privateTitleProperty = new Property<string>();
        public Property<string> TitleProperty
        {
            get { return _privateTitleProperty; }
        }
        public string Title
        {
            get { return TitleProperty.GetValue(); }
            set { TitleProperty.SetValue(value); }
        }
        private readonly Property<string> _privateHeroModelProperty = new Property<string>();
        public Property<string> HeroModelProperty
        {
            get { return _privateHeroModelProperty; }
        }
        public string HeroModel
        {
            get { return HeroModelProperty.GetValue(); }
            set { HeroModelProperty.SetValue(value); }
        }

        /// <summary>
        /// Reads the selected id from the page, not from this context, and sends request "4011"
        /// with wear equal to TitleState. State 1 sends wear 1 and state 2 sends wear 2; states 0
        /// and 3 send nothing. CurWearTitleId is not changed here; the page re-reads it only when
        /// "RefreshWearTitle" is broadcast.
        /// </summary>
        public void OnClickWearTitle()
        {
            Debuger.Log("OnClickWearTitle : " + TitleState);
            if (TitleState == 1)
            {
                string titleId = MonoSingleton<MainPageMgr>.instance.Context.pageTitle.CurSelectTitleId;
                Dictionary<string, object> dataDic = new Dictionary<string, object>();
                dataDic.Add("titleId", titleId);
                dataDic.Add("wear", 1);
                MonoSingleton<HttpRequestControl>.instance.SendRequest("4011", dataDic, true);
            }
            if (TitleState == 2)
            {
                string titleId = MonoSingleton<MainPageMgr>.instance.Context.pageTitle.CurSelectTitleId;
                Dictionary<string, object> dataDic = new Dictionary<string, object>();
                dataDic.Add("titleId", titleId);
                dataDic.Add("wear", 2);
                MonoSingleton<HttpRequestControl>.instance.SendRequest("4011", dataDic, true);
            }
        }

        public void OnClickClosePageTitle()
        {
            MonoSingleton<MainPageMgr>.instance.BringPageTitle(false);
        }
    }
    /// <summary>
    /// One row of the title list. Rows are created by PageTitle.LoadAllTitleListData and then
    /// re-flagged in place by the type filters.
    /// </summary>
    public class TitleItem : BaseUnitContext
    {
        /// <summary>
        /// Numeric resource value parsed from the title config. It stays -1 until
        /// LoadAllTitleListData sets it, and TitleCompare puts higher values first.
        /// </summary>
        public int resouse=-1;
        private readonly Property<string> _privateTitleIdProperty = new Property<string>();
        public Property<string> TitleIdProperty
        {
            get { return _privateTitleIdProperty; }
        }
        public string TitleId
        {
            get { return TitleIdProperty.GetValue(); }
            set { TitleIdProperty.SetValue(value); }
        }
        private readonly Property<string> _privateTitleNameProperty = new Property<string>();
        public Property<string> TitleNameProperty
        {
            get { return _privateTitleNameProperty; }
        }
        public string TitleName
        {
            get { return TitleNameProperty.GetValue(); }
            set { TitleNameProperty.SetValue(value); }
        }
        private readonly Property<ColorList> _privateTitleColorProperty = new Property<ColorList>();
        public Property<ColorList> TitleColorProperty
        {
            get { return _privateTitleColorProperty; }
        }
        public ColorList TitleColor
        {
            get { return TitleColorProperty.GetValue(); }
            set { TitleColorProperty.SetValue(value); }
        }
        private readonly Property<string> _privateTitleTypeProperty = new Property<string>();
        public Property<string> TitleTypeProperty
        {
            get { return _privateTitleTypeProperty; }
        }
        public string TitleType
        {
            get { return TitleTypeProperty.GetValue(); }
            set { TitleTypeProperty.SetValue(value); }
        }
        private readonly Property<bool> _privateIsSelectProperty = new Property<bool>();
        public Property<bool> IsSelectProperty
        {
            get { return _privateIsSelectProperty; }
        }
        public bool IsSelect
        {
            get { return IsSelectProperty.GetValue(); }
            set { IsSelectProperty.SetValue(value); }
        }
        private readonly Property<bool> _privateIsActiveProperty = new Property<bool>();
        public Property<bool> IsActiveProperty
        {
            get { return _privateIsActiveProperty; }
        }
        public bool IsActive
        {
            get { return IsActiveProperty.GetValue(); }
            set { IsActiveProperty.SetValue(value); }
        }
        private readonly Property<bool> _privateIsWearProperty = new Property<bool>();
        public Property<bool> IsWearProperty
        {
            get { return _privateIsWearProperty; }
        }
        public bool IsWear
        {
            get { return IsWearProperty.GetValue(); }
            set { IsWearProperty.SetValue(value); }
        }

        /// <summary>
        /// Copies the base fields first, then each title field. The cast throws
        /// InvalidCastException if source is another BaseUnitContext subtype.
        /// </summary>
        public override void Copy(BaseUnitContext source)
        {
            base.Copy(source);
            TitleItem ti = (TitleItem)source;
            TitleId = ti.TitleId;
            TitleName = ti.TitleName;
            IsSelect = ti.IsSelect;
            IsWear = ti.IsWear;
            IsActive = ti.IsActive;
            TitleType = ti.TitleType;
            TitleColor = ti.TitleColor;
            resouse = ti.resouse;
        }

        /// <summary>
        /// Hands the click to the page, which sets IsSelect on every row of the bound list and
        /// refreshes the detail panel for this id.
        /// </summary>
        public void SelectTitleItem()
        {
            MonoSingleton<MainPageMgr>.instance.Context.pageTitle.SelectTitleItem(TitleId);
        }
    }
public class PageTitle : TweenPage
{
    private PageTitleContext Context;
    private List<TitleItem> titleList;
    /// <summary>
    /// "0" means no title is worn. Ids are compared as strings throughout, so "0" never equals a
    /// real numeric id string.
    /// </summary>
    public string CurWearTitleId = "0";
    public string CurSelectTitleId = "0";
    public UIGrid grid;
    public UIScrollView scrollView;
    public UILabel titleLabel;
    /// <summary>
    /// Title type codes that match the TitleKey.type config values tested by the Load*TitleListData
    /// filters.
    /// </summary>
    private string RankType = "1";
    private string AdventureType = "2";
    private string EspecialType = "3";
    /// <summary>
    /// Obtained title ids as strings, filled by InitData. Membership decides which rows are kept
    /// and whether a selection gets TitleState 1 or 3.
    /// </summary>
    private List<string> titleStrList;

    /// <summary>
    /// Awake registers this page and fetches Context before OnPreBringIn, because InitData and the
    /// list loaders write to Context.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        Messenger.AddListener("RefreshWearTitle", new Action(this.RefreshWearTitle));
        this.InitContext();
    }
    /// <summary>
    /// Runs on every bring-in, so data is re-read, rows are rebuilt, and the selection resets to
    /// the first sorted row each time the page opens.
    /// </summary>
    protected override void OnPreBringIn()
    {
        base.OnPreBringIn();
        this.InitData();
        this.LoadAllTitleListData();
    }
    private void OnDestroy()
    {
        // A new delegate with the same target and method compares equal to the one added in Awake,
        // so the listener is removed.
        Messenger.RemoveListener("RefreshWearTitle", new Action(this.RefreshWearTitle));
    }

    private void InitContext()
    {
        // Registers this page so click handlers can call it through MainPageMgr, then takes the
        // shared context instance from the same place.
        MonoSingleton<MainPageMgr>.instance.Context.pageTitle = this;
        Context = MonoSingleton<MainPageMgr>.instance.Context.pageTitleCtx;
    }
    private void InitData()
    {
        string head = DataSingleton<UserMgr>.instance.GetValue(UserKey.head.ToString());
        // A head with a skin ("head&skinId") selects the hero model by the skin id after '&'; a head
        // without one (UserMgr.GetHeroIconInfo's other form) selects none.
        string skinId = head.Split(new char[] { '&' })[head.Contains("&") ? 1 : 0];
        Context.HeroModel = DataSingleton<HeroSkinMgr>.instance._GetValueByPropertyName(skinId, HeroSkinKey.model);
        CurWearTitleId = DataSingleton<TitleMgr>.instance.CurTitle;
        // ObtainTitleList must hold a JSON array; any other value leaves obtainedTitles null and
        // the foreach throws. MiniJSON returns integers as long, so [101, 102] becomes "101" and
        // "102", which match config ids.
        List<object> obtainedTitles = MiniJSON.Json.Deserialize(DataSingleton<TitleMgr>.instance.ObtainTitleList) as List<object>; titleStrList = new List<string>();
        foreach (var item in obtainedTitles)
        {
            titleStrList.Add(item.ToString());
        }

        this.RefreshRightTitleName();
    }
    /// <summary>
    /// Shows the worn title's name. When CurWearTitleId is "0", it shows the text for a fixed
    /// localization key instead.
    /// </summary>
    private void RefreshRightTitleName()
    {
        if (this.CurWearTitleId == "0")
        {
            Context.Title = DataSingleton<LocalizationMgr>.instance.GetValue("未佩戴称号");
        }
        else
        {
            Context.Title = DataSingleton<TitleMgr>.instance._GetValueByPropertyName(CurWearTitleId, TitleKey.name);
        }
    }

    /// <summary>
    /// Keeps only config titles found in titleStrList, so every kept row has IsActive true. IsShow
    /// comes from visible == "1", and IsWear from comparing against the worn id. After sorting, the
    /// rows are copied into the bound collection, the first one is selected, and the scroll view
    /// resets. The list loaders below reuse this titleList and need it built first.
    /// </summary>
    public void LoadAllTitleListData()
    {
        this.titleList = new List<TitleItem>();
        foreach (Dictionary<string, string> titleConfig in DataSingleton<TitleMgr>.instance.IdDataDic.Values)
        {
            TitleItem titleItem = new TitleItem();
            titleItem.TitleId = titleConfig[TitleKey.id.ToString()].ToString();
            titleItem.TitleName = titleConfig[TitleKey.name.ToString()].ToString();
            titleItem.TitleType = titleConfig[TitleKey.type.ToString()].ToString();
            titleItem.TitleColor = Tools.GetTitleColorListByTitleId(titleItem.TitleId);
            // int.Parse throws FormatException if the resource value is not an integer string.
            titleItem.resouse= int.Parse(DataSingleton<TitleMgr>.instance._GetValueByPropertyName(titleItem.TitleId, TitleKey.resource));
            titleItem.IsShow = (titleConfig[TitleKey.visible.ToString()].ToString() == "1");
            titleItem.IsWear = (titleItem.TitleId == this.CurWearTitleId);
            if (titleStrList.Contains(titleItem.TitleId))
            {
                titleItem.IsActive = true;
                titleList.Add(titleItem);
            }
        }
        // Order matters because row 0 becomes the default selection.
        this.titleList.Sort(TitleCompare);
        Tools.CopyContextList<TitleItem>(this.titleList, this.Context.TitleItemList);
        if (this.Context.TitleItemList.Count > 0)
        {
            this.Context.TitleItemList.GetItem(0).SelectTitleItem();
        }
        this.scrollView.ResetPosition();
    }
    /// <summary>
    /// Filters titleList in place rather than rebuilding it. Type "1" rows are shown and the rest
    /// hidden, and a visible value of "0" hides any row. Hidden rows stay in the list and sort to
    /// the end. If no row is shown, row 0 is a hidden one and is still selected.
    /// </summary>
    public void LoadRankTitleListData()
    {
        TitleItem titleItem = null;
        List<TitleItem> list = new List<TitleItem>();
        for (int i = 0; i < this.titleList.Count; i++)
        {
            titleItem = this.titleList[i];
            titleItem.IsWear = false;
            if (titleItem.TitleType == "1")
            {
                titleItem.IsShow = true;
                if (titleItem.TitleId == this.CurWearTitleId)
                {
                    titleItem.IsWear = true;
                }
            }
            else
            {
                titleItem.IsShow = false;
            }
            if (DataSingleton<TitleMgr>.instance._GetValueByPropertyName(titleItem.TitleId, TitleKey.visible) == "0")
            {
                titleItem.IsShow = false;
            }
        }
        this.titleList.Sort(TitleCompare);
        Tools.CopyContextList<TitleItem>(this.titleList, this.Context.TitleItemList);
        if (this.Context.TitleItemList.Count > 0)
        {
            this.Context.TitleItemList.GetItem(0).SelectTitleItem();
        }
        this.scrollView.ResetPosition();
    }
    /// <summary>
    /// Same in-place filter as the rank view, but it shows type "2" rows; visible "0" still hides a
    /// row.
    /// </summary>
    public void LoadAdventureTitleListData()
    {
        Debuger.Log("LoadAdventureTitleListData");
        TitleItem titleItem = null;
        for (int i = 0; i < this.titleList.Count; i++)
        {
            titleItem = this.titleList[i];
            titleItem.IsWear = false;
            Debuger.Log(titleItem.TitleType);
            if (titleItem.TitleType == "2")
            {
                titleItem.IsShow = true;
                if (titleItem.TitleId == this.CurWearTitleId)
                {
                    titleItem.IsWear = true;
                }
            }
            else
            {
                titleItem.IsShow = false;
            }
            if (DataSingleton<TitleMgr>.instance._GetValueByPropertyName(titleItem.TitleId, TitleKey.visible) == "0")
            {
                titleItem.IsShow = false;
            }
        }
        this.titleList.Sort(TitleCompare);
        Tools.CopyContextList<TitleItem>(this.titleList, this.Context.TitleItemList);
        if (this.Context.TitleItemList.Count > 0)
        {
            this.Context.TitleItemList.GetItem(0).SelectTitleItem();
        }
        this.scrollView.ResetPosition();
    }
    /// <summary>
    /// Same in-place filter, showing only type "3" rows.
    /// </summary>
    public void LoadEspecialTitleListData()
    {
        Debuger.Log("LoadEspecialTitleListData");
        List<TitleItem> list = new List<TitleItem>();
        TitleItem titleItem = null;
        for (int i = 0; i < this.titleList.Count; i++)
        {
            titleItem = this.titleList[i];
            titleItem.IsWear = false;
            if (titleItem.TitleType == "3")
            {
                titleItem.IsShow = true;
                if (titleItem.TitleId == this.CurWearTitleId)
                {
                    titleItem.IsWear = true;
                }
            }
            else
            {
                titleItem.IsShow = false;
            }
            if (DataSingleton<TitleMgr>.instance._GetValueByPropertyName(titleItem.TitleId, TitleKey.visible) == "0")
            {
                titleItem.IsShow = false;
            }
        }
        this.titleList.Sort(TitleCompare);
        Tools.CopyContextList<TitleItem>(this.titleList, this.Context.TitleItemList);
        if (this.Context.TitleItemList.Count > 0)
        {
            this.Context.TitleItemList.GetItem(0).SelectTitleItem();
        }
        this.scrollView.ResetPosition();
    }
    /// <summary>
    /// Sort keys, in order: shown before hidden, active before inactive, higher resouse first, then
    /// smaller numeric TitleId. For example, with both rows shown and active and resouse 3, ids
    /// "12" and "5" compare as numbers, so "5" comes first. Ids must parse as integers.
    /// </summary>
    private int TitleCompare(TitleItem ti1, TitleItem ti2)
    {
        if (ti1.IsShow && !ti2.IsShow)
        {
            return -1;
        }
        if (!ti1.IsShow && ti2.IsShow)
        {
            return 1;
        }
        if (ti1.IsActive && !ti2.IsActive)
        {
            return -1;
        }
        if (!ti1.IsActive && ti2.IsActive)
        {
            return 1;
        }
        if (ti1.resouse > ti2.resouse)
        {
            return -1;
        }
        if (ti1.resouse < ti2.resouse)
        {
            return 1;
        }
        if (int.Parse(ti1.TitleId) < int.Parse(ti2.TitleId))
        {
            return -1;
        }
        if (int.Parse(ti1.TitleId) > int.Parse(ti2.TitleId))
        {
            return 1;
        }
        return 0;
    }

    /// <summary>
    /// CurSelectTitleId changes even if no row matches, but the detail panel then stays as it was.
    /// Each matching row triggers a refresh.
    /// </summary>
    public void SelectTitleItem(string TitleId)
    {
        Debuger.Log("SelectTitleItem : " + TitleId);
        this.CurSelectTitleId = TitleId;
        for (int i = 0; i < this.Context.TitleItemList.Count; i++)
        {
            TitleItem item = this.Context.TitleItemList.GetItem(i);
            if (item.TitleId == TitleId)
            {
                item.IsSelect = true;
                this.RefreshTitleStateData(item.TitleId);
            }
            else
            {
                item.IsSelect = false;
            }
        }
    }
    /// <summary>
    /// Fills the detail fields from config. Context.Title becomes the selected title's name,
    /// replacing the worn-title text. The state check uses CurSelectTitleId rather than titleId, so
    /// SelectTitleItem must store the id before calling this.
    /// </summary>
    private void RefreshTitleStateData(string titleId)
    {
        string getWayDesc = DataSingleton<TitleMgr>.instance._GetValueByPropertyName(titleId, TitleKey.desc);
        string validType = DataSingleton<TitleMgr>.instance._GetValueByPropertyName(titleId, TitleKey.valideType);
        string resource = DataSingleton<TitleMgr>.instance._GetValueByPropertyName(titleId, TitleKey.resource);
        string titleName = DataSingleton<TitleMgr>.instance._GetValueByPropertyName(titleId, TitleKey.name);
        this.Context.Title = titleName;
        // Passed by ref, so the callee can assign the titleLabel field itself.
        Tools.SetTitleColor(resource, ref this.titleLabel);
        this.Context.GetWayDes = getWayDesc;
        this.JudgeLimitTime(validType);
        if (this.CurSelectTitleId == this.CurWearTitleId)
        {
            this.Context.TitleState = 2;
        }
        else
        {
            if (titleStrList.Contains(titleId))
            {
                this.Context.TitleState = 1;
            }
            else
            {
                this.Context.TitleState = 3;
            }
        }
    }

    /// <summary>
    /// Maps the validity types "0" to "4" to localized text. Any other value leaves the previous
    /// LimitTime shown.
    /// </summary>
    private void JudgeLimitTime(string limitType)
    {
        switch (limitType)
        {
            case "0":
                Context.LimitTime = DataSingleton<LocalizationMgr>.instance.GetValue("永久");
                break;
            case "1":
                Context.LimitTime = DataSingleton<LocalizationMgr>.instance.GetValue("永久");
                break;
            case "2":
                Context.LimitTime = DataSingleton<LocalizationMgr>.instance.GetValue("永久");
                break;
            case "3":
                Context.LimitTime = DataSingleton<LocalizationMgr>.instance.GetValue("永久");
                break;
            case "4":
                Context.LimitTime = DataSingleton<LocalizationMgr>.instance.GetValue("永久");
                break;
        }
    }
    /// <summary>
    /// Updates IsWear on the bound rows and recomputes TitleState for the current selection.
    /// RefreshRightTitleName runs last, so Context.Title ends up as the worn title's name. For
    /// example, if the worn id becomes "7" while "7" is selected, TitleState becomes 2.
    /// </summary>
    public void RefreshWearTitle()
    {
        this.CurWearTitleId = DataSingleton<TitleMgr>.instance.CurTitle;
        for (int i = 0; i < this.Context.TitleItemList.Count; i++)
        {
            TitleItem item = this.Context.TitleItemList.GetItem(i);
            Debuger.Log("Cur Wear Titleid: " + this.CurWearTitleId + "   Id : " + item.TitleId);
            item.IsWear = (this.CurWearTitleId == item.TitleId);
        }
        this.RefreshTitleStateData(this.CurSelectTitleId);
        this.RefreshRightTitleName();
    }
}
