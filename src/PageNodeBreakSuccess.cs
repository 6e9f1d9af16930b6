/*
 * Fills the result screen shown after a hero's node breakthrough: head icon and frame, two names
 * and star levels, a tip with the total node count, and one line per attribute bonus.
 * NodeBreakSuccessContext and NodePropertyInfor are binding contexts built from Property wrappers
 * and a Collection. On every bring-in, BindData reads the current hero id from the hero page's
 * context and fetches skin, config id, star level, node and progress from UserRolesMgr. It then
 * reads node config from RoleMgr. Whether the last node is complete decides which pair of nodes
 * the two sides describe.
 */
using EZData;
using System;
using UnityEngine;

public class NodeBreakSuccessContext : EZData.Context
{
    /// <summary>
    /// Each private Property backs the public string of the same name; the Property accessor
    /// exposes the wrapper for binding.
    /// </summary>
    private readonly Property<string> _privateLeftHeroNameProperty = new Property<string>();
    private readonly Property<string> _privateRightHeroNameProperty = new Property<string>();
    private readonly Property<string> _privateLeftStarLvProperty = new Property<string>();
    private readonly Property<string> _privateRightStarLvProperty = new Property<string>();
    private readonly Property<string> _privateHeroHeadBoxProperty = new Property<string>();
    private readonly Property<string> _privateLeftHeroHeadBoxProperty = new Property<string>();

    private readonly Property<string> _privateHeroHeadBgProperty = new Property<string>();
    private readonly Property<string> _privateHeroHeadIconProperty = new Property<string>();

    private readonly Property<string> _privateBreakNumberInforProperty = new Property<string>();

    /// <summary>
    /// Rebuilt by BindData: cleared, then one entry per bonus pair.
    /// </summary>
    private readonly Collection<NodePropertyInfor> _privateProNameList = new Collection<NodePropertyInfor>();

    private readonly Property<string> _privateTipInforProperty = new Property<string>();
    public Property<string> LeftHeroNameProperty
    {
        get
        {
            return this._privateLeftHeroNameProperty;
        }
    }

    /// <summary>
    /// 左边武将名称
    /// </summary>
    public string LeftHeroName
    {
        get
        {
            return this.LeftHeroNameProperty.GetValue();
        }
        set
        {
            this.LeftHeroNameProperty.SetValue(value);
        }
    }

    public Property<string> RightHeroNameProperty
    {
        get
        {
            return this._privateRightHeroNameProperty;
        }
    }

    /// <summary>
    /// 右边武将名称
    /// </summary>
    public string RightHeroName
    {
        get
        {
            return this.RightHeroNameProperty.GetValue();
        }
        set
        {
            this.RightHeroNameProperty.SetValue(value);
        }
    }

    public Property<string> LeftStarLvProperty
    {
        get
        {
            return this._privateLeftStarLvProperty;
        }
    }

    /// <summary>
    /// 左边武将星阶
    /// </summary>
    public string LeftStarLv
    {
        get
        {
            return this.LeftStarLvProperty.GetValue();
        }
        set
        {
            this.LeftStarLvProperty.SetValue(value);
        }
    }

    public Property<string> RightStarLvProperty
    {
        get
        {
            return this._privateRightStarLvProperty;
        }
    }

    /// <summary>
    /// 右边武将星阶
    /// </summary>
    public string RightStarLv
    {
        get
        {
            return this.RightStarLvProperty.GetValue();
        }
        set
        {
            this.RightStarLvProperty.SetValue(value);
        }
    }

    public Property<string> HeroHeadBoxProperty
    {
        get
        {
            return _privateHeroHeadBoxProperty;
        }
    }

    /// <summary>
    /// 主页面上的武将头框
    /// </summary>
    public string HeroHeadBox
    {
        get
        {
            return HeroHeadBoxProperty.GetValue();
        }
        set
        {
            HeroHeadBoxProperty.SetValue(value);
        }
    }

    public Property<string> LeftHeroHeadBoxProperty
    {
        get
        {
            return this._privateLeftHeroHeadBoxProperty;
        }
    }

    /// <summary>
    /// 左边武将头框
    /// </summary>
    public string LeftHeroHeadBox
    {
        get
        {
            return this.LeftHeroHeadBoxProperty.GetValue();
        }
        set
        {
            this.LeftHeroHeadBoxProperty.SetValue(value);
        }
    }

    public Property<string> HeroHeadBgProperty
    {
        get
        {
            return _privateHeroHeadBgProperty;
        }
    }

    /// <summary>
    /// 武将头像背景
    /// </summary>
    public string HeroHeadBg
    {
        get
        {
            return HeroHeadBgProperty.GetValue();
        }
        set
        {
            HeroHeadBgProperty.SetValue(value);
        }
    }

    public Property<string> HeroHeadIconProperty
    {
        get
        {
            return _privateHeroHeadIconProperty;
        }
    }

    /// <summary>
    /// 武将头像
    /// </summary>
    public string HeroHeadIcon
    {
        get
        {
            return HeroHeadIconProperty.GetValue();
        }
        set
        {
            HeroHeadIconProperty.SetValue(value);
        }
    }

    public Property<string> BreakNumberInforProperty
    {
        get
        {
            return _privateBreakNumberInforProperty;
        }
    }

    /// <summary>
    /// 突破次数信息
    /// </summary>
    public string BreakNumberInfor
    {
        get
        {
            return BreakNumberInforProperty.GetValue();
        }
        set
        {
            BreakNumberInforProperty.SetValue(value);
        }
    }

    public Collection<NodePropertyInfor> ProNameList
    {
        get
        {
            return this._privateProNameList;
        }
    }

    public Property<string> TipInforProperty
    {
        get
        {
            return _privateTipInforProperty;
        }
    }

    /// <summary>
    /// tip 信息
    /// </summary>
    public string TipInfor
    {
        get
        {
            return TipInforProperty.GetValue();
        }
        set
        {
            TipInforProperty.SetValue(value);
        }
    }
}

/// <summary>
/// One row of the bonus list: an icon and a "name+value" text.
/// </summary>
public class NodePropertyInfor : Context
{
    private readonly Property<string> _privateProIconProperty = new Property<string>();
    private readonly Property<string> _privateProNameProperty = new Property<string>();

    public Property<string> ProIconProperty
    {
        get
        {
            return this._privateProIconProperty;
        }
    }

    /// <summary>
    /// 属性图标
    /// </summary>
    public string ProIcon
    {
        get
        {
            return this.ProIconProperty.GetValue();
        }
        set
        {
            this.ProIconProperty.SetValue(value);
        }
    }

    public Property<string> ProNameProperty
    {
        get
        {
            return this._privateProNameProperty;
        }
    }

    /// <summary>
    /// 属性名称
    /// </summary>
    public string ProName
    {
        get
        {
            return this.ProNameProperty.GetValue();
        }
        set
        {
            this.ProNameProperty.SetValue(value);
        }
    }
}

public class PageNodeBreakSuccess : TweenPage
{
    /// <summary>
    /// Taken from MainPageMgr in Awake, so it is null until Awake has run.
    /// </summary>
    private NodeBreakSuccessContext context = null;
    protected override void Awake()
    {
        base.Awake();
        context = MonoSingleton<MainPageMgr>.instance.Context.nodeBreakSuccessContext;
        MonoSingleton<MainPageMgr>.instance.Context.pageNodeBreakSuccess = this;
    }

    /// <summary>
    /// BindData runs on every bring-in so the screen always reflects the hero currently selected on
    /// the hero page.
    /// </summary>
    protected override void OnPreBringIn()
    {
        base.OnPreBringIn();
        BindData();
    }

    void BindData()
    {
        // id is the user's role record id; intkid below is the role's config id used with RoleMgr.
        string id = MonoSingleton<MainPageMgr>.instance.Context.pageHero.Context.CurHeroId;
        string skinId = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(id, UserRolesKey.skinId.ToString(), false);
        string icon = DataSingleton<HeroSkinMgr>.instance._GetValueByPropertyName(skinId, HeroSkinKey.icon);
        string intkid = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(id, UserRolesKey.cid.ToString());
        string starLv = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(id, UserRolesKey.starlv.ToString());
        string nodeString = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(id, UserRolesKey.node + string.Empty);
        // An empty node value counts as node 1.
        int node = string.IsNullOrEmpty(nodeString) ? 1 : int.Parse(nodeString);
        context.HeroHeadIcon = icon;
        // The last character of the config id picks the background. For example, a config id
        // ending in "3" gives "head_box03b". The same digit is parsed as the quality for the star
        // levels.
        context.HeroHeadBg = ("head_box0" + intkid.Substring(intkid.Length - 1, 1) + "b");
        // Config for the current node, split on ';'. Field [1] is the point total that proexp is
        // compared with.
        string litkid = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(intkid, "pointPro" + node);
        int proexp = int.Parse(DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(id, UserRolesKey.proexp + string.Empty));
        int pointTotal = int.Parse(litkid.Split(';')[1]);
        // proexp is capped at pointTotal, so the later "proexp >= pointTotal" tests hold only when
        // progress is exactly full.
        if (proexp >= pointTotal)
        {
            proexp = pointTotal;
        }
        // totalPoint is the node count from RoleMgr. It is both shown in the tip and compared with
        // node to spot the last node.
        int totalPoint = DataSingleton<RoleMgr>.instance.GetCurrentTotalPoint(intkid);
        context.TipInfor = DataSingleton<LocalizationMgr>.instance.GetValue("节点突破{0}次可升星", totalPoint.ToString());
        string name1 = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(intkid, RoleKey.name);
        string name2 = name1;
        UnityEngine.Debug.Log("ln:"+node);
        context.LeftHeroHeadBox = Tools.GetHeroBoxById(intkid);
        context.HeroHeadBox = Tools.GetHeroBoxById(intkid);
        // On a complete last node, the sides show node and node + 1; otherwise they show node - 1
        // and node. Example with totalPoint 5: node 5 at full progress gives 5 and 6, and node 3
        // gives 2 and 3.
        if (node == totalPoint && proexp >= pointTotal)
        {
            context.LeftStarLv = Tools.GetHeroStarByQualityAndNode(int.Parse(intkid.Substring(intkid.Length - 1, 1)), node);
            context.RightStarLv = Tools.GetHeroStarByQualityAndNode(int.Parse(intkid.Substring(intkid.Length - 1, 1)), node + 1);
        }
        else
        {
            context.LeftStarLv = Tools.GetHeroStarByQualityAndNode(int.Parse(intkid.Substring(intkid.Length - 1, 1)), node - 1);
            context.RightStarLv = Tools.GetHeroStarByQualityAndNode(int.Parse(intkid.Substring(intkid.Length - 1, 1)), node);
        }

        // Suffix on the left name: node 1 gets none, and a complete last node gets "+(node-1)".
        // Otherwise node 2 gets none and node n gets "+(n-2)". Example: node 4 not complete gives
        // "+2"; node 5 complete with totalPoint 5 gives "+4".
        if ((node - 1) != 0)
        {
            if (node == totalPoint && proexp>=pointTotal)
            {
                name2 = name2 + "+" + (node - 1);
            }else
            {
                if (node!= 2)
                {
                    name2 = name2 + "+" + (node - 2);
                }                
            }
        }
        // Both names are colored by the same star level; only the left one carries the suffix.
        context.RightHeroName = Tools.GetColorHeroName(int.Parse(starLv), name1);
        context.LeftHeroName = Tools.GetColorHeroName(int.Parse(starLv), name2);

        // The bonuses come from the node just completed (node on a full last node, else node-1). Field [2] is a ','-separated
        // list of attr&value pairs. For example, "atk&50,hp&200" gives two lines. Field [2] must
        // exist, or the indexing throws.
        string str = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(intkid, "pointPro" + ((node == totalPoint && proexp >= pointTotal) ? node : node - 1));
        string bonus = str.Split(';')[2];
        context.ProNameList.Clear();
        // Each comma item must contain '&', or indexing [1] throws. The attribute key is localized
        // and joined to its value with "+".
        for (int i = 0; i < bonus.Split(',').Length; i ++)
        {
            string temp = bonus.Split(',')[i];
            NodePropertyInfor tempPropertyInfor = new NodePropertyInfor();
            // Every row uses the same icon.
            tempPropertyInfor.ProIcon = "pp7";
            tempPropertyInfor.ProName = DataSingleton<LocalizationMgr>.instance.GetValue(temp.Split('&')[0]) + "+" + temp.Split('&')[1];
            context.ProNameList.Add(tempPropertyInfor);
        }
    }

    private void Start ()
    {

    }

    private void Update ()
    {

    }
}
