/*
 * Backs the guild boss screen with bindable text and flags for the material and reward panel, the
 * boss list, the left and right paging buttons, and handlers for those controls. Paging state is
 * not kept here but in the PageNumber of the pageFightBoss page on the main page manager. Each
 * arrow handler changes that number and then asks the page to redraw its guild boss data. Reward
 * details are visible only while the pointer is held down, because press down sets
 * IsShowRewardInfo and press up clears it.
 */
using EZData;
public class FightBossContext : Context
{
    private readonly Property<string> _privateGuildMaterialProperty = new Property<string>();
    public Property<string> GuildMaterialProperty
    {
        get
        {
            return _privateGuildMaterialProperty;
        }
    }
    public string GuildMaterial
    {
        get
        {
            return GuildMaterialProperty.GetValue();
        }
        set
        {
            GuildMaterialProperty.SetValue(value);
        }
    }

    private readonly Property<bool> _privateIsShowRewardInfoProperty = new Property<bool>();
    public Property<bool> IsShowRewardInfoProperty
    {
        get
        {
            return _privateIsShowRewardInfoProperty;
        }
    }
    public bool IsShowRewardInfo
    {
        get
        {
            return IsShowRewardInfoProperty.GetValue();
        }
        set
        {
            IsShowRewardInfoProperty.SetValue(value);
        }
    }

    private readonly Property<string> _privateEquipNameProperty = new Property<string>();
    public Property<string> EquipNameProperty
    {
        get
        {
            return _privateEquipNameProperty;
        }
    }
    public string EquipName
    {
        get
        {
            return EquipNameProperty.GetValue();
        }
        set
        {
            EquipNameProperty.SetValue(value);
        }
    }

    private readonly Property<string> _privateEquipDescriptProperty = new Property<string>();
    public Property<string> EquipDescriptProperty
    {
        get
        {
            return _privateEquipDescriptProperty;
        }
    }
    public string EquipDescript
    {
        get
        {
            return EquipDescriptProperty.GetValue();
        }
        set
        {
            EquipDescriptProperty.SetValue(value);
        }
    }

    private readonly Property<string> _privateMaterialInforProperty = new Property<string>();
    public Property<string> MaterialInforProperty
    {
        get
        {
            return _privateMaterialInforProperty;
        }
    }
    public string MaterialInfor
    {
        get
        {
            return MaterialInforProperty.GetValue();
        }
        set
        {
            MaterialInforProperty.SetValue(value);
        }
    }

    /// <summary>
    /// Items are added and removed elsewhere; this context only owns the collection instance, which
    /// stays the same for its lifetime because the field is readonly.
    /// </summary>
    private readonly Collection<BossSceneInfor> _privateBossList = new Collection<BossSceneInfor>(false);
    public Collection<BossSceneInfor> BossList
    {
        get
        {
            return _privateBossList;
        }
    }

    /// <summary>
    /// LeftBtn and RightBtn are bound values, but the arrow handlers here test the page number
    /// directly and do not read them.
    /// </summary>
    private readonly Property<bool> _privateLeftBtnProperty = new Property<bool>();
    public Property<bool> LeftBtnProperty
    {
        get
        {
            return _privateLeftBtnProperty;
        }
    }
    public bool LeftBtn
    {
        get
        {
            return LeftBtnProperty.GetValue();
        }
        set
        {
            LeftBtnProperty.SetValue(value);
        }
    }

    private readonly Property<bool> _privateRightBtnProperty = new Property<bool>();
    public Property<bool> RightBtnProperty
    {
        get
        {
            return _privateRightBtnProperty;
        }
    }
    public bool RightBtn
    {
        get
        {
            return RightBtnProperty.GetValue();
        }
        set
        {
            RightBtnProperty.SetValue(value);
        }
    }

    public void OnPressUpM()
    {
        // Hides the reward panel that OnPressDownM showed.
        IsShowRewardInfo = false;
    }

    public void OnLeftBtn()
    {
        // Stops at page 0, so a click on the first page leaves the number unchanged and skips the
        // redraw.
        if (MonoSingleton<MainPageMgr>.instance.Context.pageFightBoss.PageNumber > 0)
        {
            MonoSingleton<MainPageMgr>.instance.Context.pageFightBoss.PageNumber--;
            // The redraw runs only after the page number has changed, so the page reads the new
            // value.
            MonoSingleton<MainPageMgr>.instance.Context.pageFightBoss.BrushGuildBossData();
        }
    }

    public void OnRightBtn()
    {
        // Moves on while 3 × (page + 1) is below the boss count, e.g. with 7 bosses pages 0 and 1 can
        // step forward, reaching page 2.
        if (3 * (MonoSingleton<MainPageMgr>.instance.Context.pageFightBoss.PageNumber + 1) < DataSingleton<TypeGuildfbMgr>.instance.IdDataDic.Count)
        {
            // The page size is 3, matching the multiplier in the check, and the total comes from
            // the entry count of TypeGuildfbMgr's IdDataDic rather than from BossList.
            MonoSingleton<MainPageMgr>.instance.Context.pageFightBoss.PageNumber++;
            MonoSingleton<MainPageMgr>.instance.Context.pageFightBoss.BrushGuildBossData();
        }
    }

    public void OnPressDownM()
    {
        IsShowRewardInfo = true;
    }

    public void OpenGuildRule()
    {
        // Asks the main page manager to show the guild rule page.
        MonoSingleton<MainPageMgr>.instance.BringPageGuildRule(true);
    }
}
