/*
 * Defines EZData binding contexts for a tips view. One holds a name and a description, one holds a
 * reward item list with a height, and a top-level one holds an integer show type plus one
 * sub-context for each kind of content. Each public value is read and written through a Property
 * object, so the plain accessors and any binding on that Property share one stored value.
 */
using EZData;

public class PressShowBaseContext : Context
{
    /// <summary>
    /// 名字属性
    /// </summary>
    private readonly Property<string> _privateNameProperty = new Property<string>();


    /// <summary>
    /// 描述属性
    /// </summary>
    private readonly Property<string> _privateDescriptProperty = new Property<string>();



    /// <summary>
    /// 名字属性
    /// </summary>
    public Property<string> NameProperty
    {
        get
        {
            return _privateNameProperty;
        }
    }

    /// <summary>
    /// 名字
    /// </summary>
    public string Name
    {
        get
        {
            // Reads from NameProperty rather than a separate field, so a value set through either
            // route is seen by the other.
            return NameProperty.GetValue();
        }
        set
        {
            NameProperty.SetValue(value);
        }
    }

    /// <summary>
    /// 描述属性
    /// </summary>
    public Property<string> DescriptProperty
    {
        get
        {
            return _privateDescriptProperty;
        }
    }

    /// <summary>
    /// 描述
    /// </summary>
    public string Descript
    {
        get
        {
            return DescriptProperty.GetValue();
        }
        set
        {
            DescriptProperty.SetValue(value);
        }
    }
}

/// <summary>
/// Height is kept as a string, not a number, alongside the reward list.
/// </summary>
public class PressShowRewards : Context
{
    /// <summary>
    /// 奖励
    /// </summary>
    private readonly Collection<BaseItemContext> _privateRewards = new Collection<BaseItemContext>(false);

    /// <summary>
    /// 高度属性
    /// </summary>
    private readonly Property<string> _privateHeightProperty = new Property<string>();


    /// <summary>
    /// 奖励属性
    /// </summary>
    public Collection<BaseItemContext> Rewards
    {
        get
        {
            // The field is readonly, so this always returns the same collection; callers change
            // rewards by filling it in place, not by replacing it.
            return _privateRewards;
        }
    }

    /// <summary>
    /// 高度属性
    /// </summary>
    public Property<string> HeightProperty
    {
        get
        {
            return _privateHeightProperty;
        }
    }

    /// <summary>
    ///  高度
    /// </summary>
    public string Height
    {
        get
        {
            return HeightProperty.GetValue();
        }
        set
        {
            // Stores the value through HeightProperty.SetValue so it lands in the same Property
            // that views bind to.
            HeightProperty.SetValue(value);
        }
    }
}

/// <summary>
/// Top-level tips context; ShowType is an int, unlike the string-valued properties above.
/// </summary>
public class PagePressShowTipsContext : Context
{
    /// <summary>
    /// 显示类型
    /// </summary>
    private readonly Property<int> _privateShowTypeProperty = new Property<int>();

    /// <summary>
    /// Every sub-context is created here, and their setters are private and used nowhere else in
    /// the class, so each reference is non-null and fixed for the life of the object; views can
    /// bind to them once.
    /// </summary>
    public PagePressShowTipsContext()
    {
        customData=new BaseItemContext();
        equipData=new BaseEquipContext();
        skillData=new BaseSkillContext();
        suitTicketData = new BaseItemContext();
        showReward = new PressShowRewards();
        simple = new PressShowBaseContext();
        feters = new BaseHeroFetersContext();
    }

   
    /// <summary>
    /// 显示类型
    /// </summary>
    public Property<int> ShowTypeProperty
    {
        get
        {
            return _privateShowTypeProperty;
        }
    }

    /// <summary>
    /// 显示类型
    /// </summary>
    public int ShowType
    {
        get
        {
            return ShowTypeProperty.GetValue();
        }
        set
        {
            // Like the other wrappers, the setter writes into ShowTypeProperty rather than a
            // backing field of its own.
            ShowTypeProperty.SetValue(value);
        }
    }

    /// <summary>
    /// 个性化数据
    /// </summary>
    public BaseItemContext customData
    {
        get;
        private set;
    }

    /// <summary>
    /// 装备数据
    /// </summary>
    public BaseEquipContext equipData
    {
        get;
        private set;
    }

    /// <summary>
    /// 技能数据
    /// </summary>
    public BaseSkillContext skillData
    {
        get;
        private set;
    }

    /// <summary>
    /// 套装装备碎片拥有的套装数量
    /// </summary>
    public BaseItemContext suitTicketData
    {
        get;
        private set;
    }

    /// <summary>
    /// 奖励数据
    /// </summary>
    public PressShowRewards showReward
    {
        get;
        private set;
    }

    /// <summary>
    /// 简单数据
    /// </summary>
    public PressShowBaseContext simple
    {
        get;
        private set;
    }

    /// <summary>
    /// 主角羁绊状态
    /// </summary>
    public BaseHeroFetersContext feters
    {
        get;
        private set;
    }
}
