/// <summary>
/// Bindable view data for one point in the world fight point list: a state number, name, fight
/// value, camp and the heroes placed there. Copy duplicates another item's values into this one,
/// index included, before the base class copies its own part. The click handlers send the page the
/// point's index together with either its state and whether any hero is shown, or the role ids of
/// the shown heroes. Those calls go to the pageWorldFightPoint object on MainPageMgr's context.
/// </summary>
public class WorldFightPointItem : BaseUnitContext
{
    /// <summary>
    /// Position of this point, sent back with every click; as a plain field it updates no binding
    /// when changed.
    /// </summary>
    public int index;
    private readonly EZData.Property<int> _privateStateProperty = new EZData.Property<int>();
    private readonly EZData.Property<string> _privateNameProperty = new EZData.Property<string>();
    private readonly EZData.Property<string> _privateFightValProperty = new EZData.Property<string>();
    private readonly EZData.Collection<BountyTaskHeroItem> _privateHeros = new EZData.Collection<BountyTaskHeroItem>(false);
    private readonly EZData.Property<bool> _privateHaveHeroProperty = new EZData.Property<bool>();
    private readonly EZData.Property<string> _privateCampProperty = new EZData.Property<string>();

    public WorldFightPointItem()
    {
    }

    public EZData.Property<int> StateProperty
    {
        get
        {
            return _privateStateProperty;
        }
    }

    public int State
    {
        get
        {
            return StateProperty.GetValue();
        }
        set
        {
            StateProperty.SetValue(value);
        }
    }

    public EZData.Property<string> NameProperty
    {
        get
        {
            return _privateNameProperty;
        }
    }

    public string Name
    {
        get
        {
            return NameProperty.GetValue();
        }
        set
        {
            NameProperty.SetValue(value);
        }
    }

    public EZData.Property<string> FightValProperty
    {
        get
        {
            return _privateFightValProperty;
        }
    }

    public string FightVal
    {
        get
        {
            return FightValProperty.GetValue();
        }
        set
        {
            FightValProperty.SetValue(value);
        }
    }

    public EZData.Collection<BountyTaskHeroItem> Heros
    {
        get
        {
            return _privateHeros;
        }
    }

    public EZData.Property<bool> HaveHeroProperty
    {
        get
        {
            return _privateHaveHeroProperty;
        }
    }

    public bool HaveHero
    {
        get
        {
            return HaveHeroProperty.GetValue();
        }
        set
        {
            HaveHeroProperty.SetValue(value);
        }
    }

    public EZData.Property<string> CampProperty
    {
        get
        {
            return _privateCampProperty;
        }
    }

    public string Camp
    {
        get
        {
            return CampProperty.GetValue();
        }
        set
        {
            CampProperty.SetValue(value);
        }
    }

    public override void Copy(BaseUnitContext source)
    {
        // The cast throws InvalidCastException if source is another BaseUnitContext type, and a
        // null source fails on the next line with a NullReferenceException.
        WorldFightPointItem item = (WorldFightPointItem)source;
        State = item.State;
        FightVal = item.FightVal;
        Name = item.Name;
        index = item.index;
        HaveHero = item.HaveHero;
        Camp = item.Camp;
        // Heroes go through Tools.CopyContextList rather than assignment, because Heros is a
        // readonly collection that bound views already hold.
        Tools.CopyContextList<BountyTaskHeroItem>(item.Heros, Heros);
        base.Copy(source);
    }

    /// <summary>
    /// Hold, attack and replace all make the same OnClickAttack call with index, State and
    /// HasHero(); the page can tell them apart only by those values.
    /// </summary>
    public void OnClickHold()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageWorldFightPoint.OnClickAttack(index, State, HasHero());
    }

    public void OnClickAttack()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageWorldFightPoint.OnClickAttack(index, State, HasHero());
    }

    public void OnClickReplace()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageWorldFightPoint.OnClickAttack(index, State, HasHero());
    }

    /// <summary>
    /// Sends the role ids of the shown heroes. A hero whose cid has no match adds an empty string,
    /// so the list length equals the number of shown heroes.
    /// </summary>
    public void OnClickDown()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageWorldFightPoint.OnClickDown(index, GetHeros());
    }

    /// <summary>
    /// Returns true as soon as one hero has IsShow set; an empty Heros, or one where every IsShow
    /// is false, gives false.
    /// </summary>
    private bool HasHero()
    {
        for (int i = 0; i < Heros.Count; i++)
        {
            if (Heros.GetItem(i).IsShow)
            {
                return true;
            }
        }

        return false;
    }

    private System.Collections.Generic.List<string> GetHeros()
    {
        System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();
        for (int i = 0; i < Heros.Count; i++)
        {
            if (Heros.GetItem(i).IsShow)
            {
                list.Add(GetHid(Heros.GetItem(i).id));
            }
        }
        return list;
    }

    /// <summary>
    /// Linear search over every role entry in UserRolesMgr's IdDataDic, returning the id of the
    /// first entry whose cid equals the given one, or string.Empty if none does. Each call is one
    /// pass over all entries, so GetHeros makes one pass per shown hero.
    /// </summary>
    private string GetHid(string cid)
    {
        foreach (System.Collections.Generic.Dictionary<string, string> item in DataSingleton<UserRolesMgr>.instance.IdDataDic.Values)
        {
            // Adding string.Empty turns the UserRolesKey member into the string used as the
            // dictionary key; the indexer throws KeyNotFoundException if an entry lacks that key.
            if (item[UserRolesKey.cid + string.Empty] == cid)
            {
                return item[UserRolesKey.id + string.Empty];
            }
        }

        return string.Empty;
    }
}
