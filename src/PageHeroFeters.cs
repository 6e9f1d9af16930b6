/*
 * Fills the fetter page for one hero: it reads the hero's camp, name and fetter-table id, then
 * builds four fetter hero entries. Each entry gets an icon, a navigation id, a coloured bonus
 * text, a next-step hint and a five-star row. HeroID must be set before the page is brought in,
 * since BrushFeterHero runs on every bring-in and, when HeroID is empty, only clears the list.
 * Clicking an entry opens MainPageMgr's get-info view for its Cid.
 */
using UnityEngine;
using System;
using EZData;

/// <summary>
/// Binding root shared through MainPageMgr; PageHeroFeters clears and refills FeterHeroList and
/// overwrites both texts on each bring-in with a non-empty HeroID.
/// </summary>
public class HeroFetersContext : Context
{
    private readonly Property<string> _privateTeamNameProperty = new Property<string>();
    /// <summary>
    /// 羁绊阵营名称
    /// </summary>
    public Property<string> TeamNameProperty
    {
        get { return _privateTeamNameProperty; }
    }
    /// <summary>
    /// 羁绊阵营名称
    /// </summary>
    public string TeamName
    {
        get { return TeamNameProperty.GetValue(); }
        set { TeamNameProperty.SetValue(value); }
    }

    private readonly Property<string> _privateTeamDescripProperty = new Property<string>();
    /// <summary>
    /// 阵营描述
    /// </summary>
    public Property<string> TeamDescripProperty
    {
        get { return _privateTeamDescripProperty; }
    }
    /// <summary>
    /// 羁绊描述
    /// </summary>
    public string TeamDescrip
    {
        get { return TeamDescripProperty.GetValue(); }
        set { TeamDescripProperty.SetValue(value); }
    }
    private readonly Collection<FeterHeroInfor> _privateFeterHeroList = new Collection<FeterHeroInfor>(false);
    /// <summary>
    /// 获得羁绊英雄列表
    /// </summary>
    public Collection<FeterHeroInfor> FeterHeroList
    {
        get { return _privateFeterHeroList; }
    }

}
/// <summary>
/// 获得的羁绊英雄信息
/// </summary>
public class FeterHeroInfor : Context
{
    private readonly Property<string> _privateHeroIconProperty = new Property<string>();
    /// <summary>
    /// 英雄头像
    /// </summary>
    public Property<string> HeroIconProperty
    {
        get { return _privateHeroIconProperty; }
    }
    /// <summary>
    /// 英雄头像
    /// </summary>
    public string HeroIcon
    {
        get { return HeroIconProperty.GetValue(); }
        set { HeroIconProperty.SetValue(value); }
    }

	/// <summary>
	/// The cid.
	/// </summary>
	public string Cid = string.Empty;

    /// <summary>
    /// Holds five entries after BrushFeterHero, one per possible star.
    /// </summary>
    private readonly Collection<FeterStarInfor> _privateStarList = new Collection<FeterStarInfor>(false);
    /// <summary>
    /// 英雄星级
    /// </summary>
    public Collection<FeterStarInfor> StarList
    {
        get { return _privateStarList; }
    }
    private readonly Property<string> _privateEnchanceAttrProperty = new Property<string>();
    /// <summary>
    /// 加成属性
    /// </summary>
    public Property<string> EnchanceAttrProperty
    {
        get { return _privateEnchanceAttrProperty; }
    }
    /// <summary>
    /// 加成属性
    /// </summary>
    public string EnchanceAttr
    {
        get { return EnchanceAttrProperty.GetValue(); }
        set { EnchanceAttrProperty.SetValue(value); }
    }

    private readonly Property<string> _privateAttrDescriptProperty = new Property<string>();
    /// <summary>
    /// 属性描述
    /// </summary>
    public Property<string> AttrDescriptProperty
    {
        get { return _privateAttrDescriptProperty; }
    }
    /// <summary>
    /// 属性描述
    /// </summary>
    public string AttrDescript
    {
        get { return AttrDescriptProperty.GetValue(); }
        set { AttrDescriptProperty.SetValue(value); }
    }

    /// <summary>
    /// Navigates only when Cid is set; BrushFeterHero gives it either the user's cid for the role
    /// or the fallback built from the role id.
    /// </summary>
    public void OnClickItem()
	{
		if (!string.IsNullOrEmpty (Cid)) {
			MonoSingleton<MainPageMgr>.instance.GotoGetInfo(Cid, string.Empty, false);
		}
     
	}
}
/// <summary>
/// 英雄星级
/// </summary>
public class FeterStarInfor : Context
{
    /// <summary>
    /// Holds a sprite name, "star" or "star_gray" as written by BrushFeterHero.
    /// </summary>
    private readonly Property<string> _privateStarIconProperty = new Property<string>();
    public Property<string> StarIconProperty
    {
        get { return _privateStarIconProperty; }
    }
    /// <summary>
    /// 星级
    /// </summary>
    public string StarIcon
    {
        get { return StarIconProperty.GetValue(); }
        set { StarIconProperty.SetValue(value); }
    }
}

/// <summary>
/// Page component; MainPageMgr's context holds the binding data and this instance, and HeroID is
/// written from outside before the page opens.
/// </summary>
public class PageHeroFeters : TweenPage
{
    HeroFetersContext heroFetersContext;
    /// <summary>
    /// 当前英雄的Hid
    /// </summary>
    public string HeroID = string.Empty;

    /// <summary>
    /// Takes the shared context and registers this page with MainPageMgr so other code can set
    /// HeroID.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();

        heroFetersContext = MonoSingleton<MainPageMgr>.instance.Context.heroFetersContext;
        MonoSingleton<MainPageMgr>.instance.Context.pageHeroFeters = this;

    }

    protected override void OnPreBringIn()
    {
        base.OnPreBringIn();
        BrushFeterHero();
    }

    /// <summary>
    /// 刷新列表
    /// </summary>
    void BrushFeterHero()
    {
        // Clears the previous hero's entries so the list never mixes two heroes; the Count check
        // only skips clearing an already empty list.
        if (heroFetersContext.FeterHeroList != null && heroFetersContext.FeterHeroList.Count >= 1)
        {
            heroFetersContext.FeterHeroList.Clear();
        }
        if (!string.IsNullOrEmpty(HeroID))
        {
            // HeroID is the key into RoleMgr for camp, name and heroId, and into UserRolesMgr for
            // fetter stars; the heroId value becomes the cid used with the fetter tables.
            string camp = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(HeroID, RoleKey.camp.ToString());
            string name = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(HeroID, RoleKey.name.ToString()); ;
            string cid = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(HeroID, RoleKey.heroId.ToString());

            heroFetersContext.TeamName = Tools.GetCampName(camp);
            string tip = DataSingleton<LocalizationMgr>.instance.GetValue("集齐以下英雄，[FFFFFF]{0}[-]将获得对应的成长提升。",name);
            heroFetersContext.TeamDescrip = tip;

            // Four fetter slots; the FettersKey member is found by name, so slot i reads roleId1
            // to roleId4 in turn.
            for (int i = 1; i <= 4; i++)
            {
                FeterHeroInfor _FeterHeroInfor = new FeterHeroInfor();

                string roleId = DataSingleton<FettersMgr>.instance.GetValueByHeroID(cid, (FettersKey)System.Enum.Parse(typeof(FettersKey), "roleId" + i));
                // A missing star value counts as 0, the not-owned case.
                string _star = DataSingleton<UserRolesMgr>.instance.GetFetterStar(HeroID, i);
                int star = string.IsNullOrEmpty(_star) ? 0 : int.Parse(_star);

                // The icon name wraps the role id, e.g. role id 23 gives "10231"; the same string
                // becomes Cid when the user has no cid for that role.
                _FeterHeroInfor.HeroIcon = "10" + roleId + "1";
				_FeterHeroInfor.Cid = string.IsNullOrEmpty(DataSingleton<UserRolesMgr>.instance.GetCidByRoleID(roleId)) ? ("10"+roleId+"1") : DataSingleton<UserRolesMgr>.instance.GetCidByRoleID(roleId);
				
                // Any star other than 0 and 5 takes this branch: green text joining the slot's
                // GetNameOrValue entry for "0" with the value for the current star, and a hint
                // built from the value at star plus one, e.g. star 3 shows the step-3 value and
                // hints the step-4 one.
                if (star != 0 && star != 5)
                {
                    //绿，小于MAX显示
                    _FeterHeroInfor.EnchanceAttr = "[86e689]" +
										DataSingleton<FettersMgr>.instance.GetNameOrValue(cid, i, "0",1)
                                        + "+" +
										DataSingleton<FettersMgr>.instance.GetNameOrValue(cid, i, "1",star)+ "[-]";

                    _FeterHeroInfor.AttrDescript = DataSingleton<LocalizationMgr>.instance.GetValue("[5071a4]下一星级{0} +{1}[-]",
										DataSingleton<FettersMgr>.instance.GetNameOrValue(cid, i, "0",1),
															DataSingleton<FettersMgr>.instance.GetNameOrValue(cid, i, "1",star+1));
                }
                else if (star == 0)
                {
                    //灰色，未获得
                    _FeterHeroInfor.EnchanceAttr = "[9a9b9f]" +
										DataSingleton<FettersMgr>.instance.GetNameOrValue(cid, i, "0",1)
                                        + "+" +
										DataSingleton<FettersMgr>.instance.GetNameOrValue(cid, i, "1",1) + "[-]";
                    _FeterHeroInfor.AttrDescript = DataSingleton<LocalizationMgr>.instance.GetValue("[9a9b9f]未获得该英雄[-]");
                }
                else if (star == 5)
                {
                    //等级MAX的时候
                    _FeterHeroInfor.EnchanceAttr = "[86e689]" +
										DataSingleton<FettersMgr>.instance.GetNameOrValue(cid, i, "0",1)
                                        + "+" +
										DataSingleton<FettersMgr>.instance.GetNameOrValue(cid, i, "1",star) + "[-]";
                    _FeterHeroInfor.AttrDescript = DataSingleton<LocalizationMgr>.instance.GetValue("[5071a4]该英雄星级MAX[-]");
                }

                _FeterHeroInfor.StarList.Clear();


                // Always five stars: the first star entries are lit and the rest grey, e.g. star 3
                // gives star, star, star, star_gray, star_gray.
                for (int j = 1; j <= 5; j++)
                {
                    FeterStarInfor _FeterStarInfor = new FeterStarInfor();

                    if (j <= star)
                    {
                        _FeterStarInfor.StarIcon = "star";
                    }
                    else
                    {
                        _FeterStarInfor.StarIcon = "star_gray";
                    }

                    _FeterHeroInfor.StarList.Add(_FeterStarInfor);
                }

                heroFetersContext.FeterHeroList.Add(_FeterHeroInfor);
            }
        }
    }


    void Start()
    {

    }


    void Update()
    {

    }
}
