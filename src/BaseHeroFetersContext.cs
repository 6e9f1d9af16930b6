/*
 * Builds the fetter screen for one hero: a team description, four partner slots, the same slots in
 * sorted order, and stat growth lines. Init picks its source from FettersMgr.identifie: with 0 it
 * reads the player's roles and stone counts, and with 1 it reads partner cid and star from a JSON
 * string in PvpFetterHeroMgr. Any other value does nothing. Each branch builds the slots, copies
 * them into FeterHeroList, and sorts them with Compare into SortFeterHeroList. It then fills Attrs
 * from GetRiseValues and mirrors slot 0 into CurFeterItem before base.Init.
 */
using System.Collections.Generic;
using MiniJSON;
using UnityEngine;

public class BaseHeroFetersContext : BaseUnitContext 
{
    /// <summary>
    /// CurFeterItem must exist before Init, which copies into it; its setter is private, so without
    /// this line Init would throw NullReferenceException.
    /// </summary>
    public BaseHeroFetersContext()
    {
        CurFeterItem = new BaseHeroFeterContext();
    }
    private readonly EZData.Property<string> _privateTeamDescripProperty = new EZData.Property<string>();
    public EZData.Property<string> TeamDescripProperty
    {
        get
        {
            return _privateTeamDescripProperty;
        }
    }
    public string TeamDescrip
    {
        get { return TeamDescripProperty.GetValue(); }
        set { TeamDescripProperty.SetValue(value); }
    }
    /// <summary>
    /// Slots in fetter index order 1 to 4; index 0 is what CurFeterItem mirrors and what Init
    /// selects.
    /// </summary>
    private readonly EZData.Collection<BaseHeroFeterContext> _privateFeterHeroList = new EZData.Collection<BaseHeroFeterContext>(false);
    public EZData.Collection<BaseHeroFeterContext> FeterHeroList
    {
        get
        {
            return _privateFeterHeroList;
        }
    }
    /// <summary>
    /// The same slots ordered by Compare: owned partners first, then by ascending numeric CID.
    /// </summary>
    private readonly EZData.Collection<BaseHeroFeterContext> _privateSortFeterHeroList = new EZData.Collection<BaseHeroFeterContext>(false);
    public EZData.Collection<BaseHeroFeterContext> SortFeterHeroList
    {
        get
        {
            return _privateSortFeterHeroList;
        }
    }
    /// <summary>
    /// One growth line per base stat of the main hero at its current star level.
    /// </summary>
    private readonly EZData.Collection<FeterAttrAdd> _privateAttrs = new EZData.Collection<FeterAttrAdd>(false);
    public EZData.Collection<FeterAttrAdd> Attrs
    {
        get
        {
            return _privateAttrs;
        }
    }
    public BaseHeroFeterContext CurFeterItem { get; private set; }
    private readonly EZData.Property<string> _privateFetterTipProperty = new EZData.Property<string>();
    public EZData.Property<string> FetterTipProperty
    {
        get
        {
            return _privateFetterTipProperty;
        }
    }
    public string FetterTip
    {
        get { return FetterTipProperty.GetValue(); }
        set { FetterTipProperty.SetValue(value); }
    }
    /// <summary>
    /// Maps each of five stat keys to HeroStarMgr's growth value, as a string, for the hero behind
    /// hcid at starLv. The hero id is looked up from hcid first, so hcid must be a role cid and not
    /// a hero id. Init also passes these keys to LocalizationMgr as label keys, so renaming one
    /// here changes the label lookup as well.
    /// </summary>
    private Dictionary<string, string> GetRiseValues(string hcid, string starLv)
    {
        Dictionary<string, string> riseValue = new Dictionary<string, string>();
        Dictionary<string,string> _valuesById = DataSingleton<RoleMgr>.instance.GetValuesById(hcid);

        string[] _nameList = System.Enum.GetNames(typeof (BasePropKey));
        string heroId = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(hcid, RoleKey.heroId.ToString());
        riseValue.Add("attBase", DataSingleton<HeroStarMgr>.instance.GetRoleRiseProperty(heroId, starLv, "attBase").ToString());
        riseValue.Add("hpBase", DataSingleton<HeroStarMgr>.instance.GetRoleRiseProperty(heroId, starLv, "hpBase").ToString());
        riseValue.Add("defBase", DataSingleton<HeroStarMgr>.instance.GetRoleRiseProperty(heroId, starLv, "defBase").ToString());
        riseValue.Add("magicStr", DataSingleton<HeroStarMgr>.instance.GetRoleRiseProperty(heroId, starLv, "magicStr").ToString());
        riseValue.Add("wisBase", DataSingleton<HeroStarMgr>.instance.GetRoleRiseProperty(heroId, starLv, "wisBase").ToString());
        return riseValue;
    }
    
    /// <summary>
    /// Rebuilds all lists on every call; for identifie values other than 0 and 1 nothing runs,
    /// base.Init included, and the context keeps its previous state.
    /// </summary>
    public override void Init()
    {

        if (DataSingleton<FettersMgr>.instance.identifie == 0)
        {
            // With an ID, the cid comes from the player's role record; without one, the CID
            // already on the context is kept, so one of the two must be set before Init.
            CID = !string.IsNullOrEmpty(ID) ? 
                DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(ID, UserRolesKey.cid) : CID;
            string _cid = CID;
            // A missing node value falls back to "1", so the int.Parse for StarCount below still
            // gets a number.
            string _nodeValue = string.IsNullOrEmpty(
                DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(ID, UserRolesKey.node.ToString())) ?"1": 
                DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(ID, UserRolesKey.node.ToString()); 
                
            string _heroCamp = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(_cid, RoleKey.camp.ToString());
            string _heroName = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(_cid, RoleKey.name.ToString());
            string _heroId = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(_cid, RoleKey.heroId.ToString());
           
            // The hero name is the only argument of the localized team description template.
            string _teamDescripStr = DataSingleton<LocalizationMgr>.instance.GetValue("集齐以下英雄，[FFFFFF]{0}[-]将获得属性提升。", _heroName);
            TeamDescrip = _teamDescripStr;
            List<BaseHeroFeterContext> beftList = new List<BaseHeroFeterContext>();
            // There are always exactly four slots, numbered 1 to 4 to match the roleId fetter
            // keys.
            for (int i = 1; i <= 4; i++)
            {
                BaseHeroFeterContext _feterHero = new BaseHeroFeterContext();
                // The key name is built from "roleId" plus i, so FettersKey needs members roleId1
                // to roleId4, or Enum.Parse throws ArgumentException.
                string _hcidKey = DataSingleton<FettersMgr>.instance.GetValueByHeroID(_heroId, (FettersKey)System.Enum.Parse(typeof(FettersKey),
                                                                          "roleId" + i));
                string _starLevel = DataSingleton<UserRolesMgr>.instance.GetFetterStar(_cid, i, string.Empty);
                // An empty star value means level 0, the unowned case; any other non-numeric text
                // makes int.Parse throw FormatException.
                int _starLv = string.IsNullOrEmpty(_starLevel) ? 0 : int.Parse(_starLevel);
                // The id ending in "1" is only used to read the partner's base star. The id is
                // then rebuilt with that star, e.g. partner key 205 with star 3 goes from 102051
                // to 102053, and the rebuilt id selects the skin icon.
                string _tempCid = "10" + _hcidKey + "1";
                string _starCount = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(_tempCid, RoleKey.star + string.Empty);
                _tempCid = "10" + _hcidKey + _starCount;
                _feterHero.HeroIcon = DataSingleton<HeroSkinMgr>.instance.GetSkinIcon(_tempCid);
                _feterHero.HeroBg = "head_box0" + DataSingleton<UserRolesMgr>.instance.GetHeroQuByRoleId(_hcidKey)  + "b";
                _feterHero.HeroBox = Tools.GetHeroBoxByStarLv(_starLv);
                // The arguments are the last digit of the main hero's cid and its node, e.g. a cid
                // ending in 3 with node 2 gives (3, 2). Neither depends on i, so all four slots
                // get the same text.
                _feterHero.StarCount = Tools.GetHeroStarByQualityAndNode(int.Parse(_cid.Substring(_cid.Length-1,1)),int.Parse(_nodeValue));
                // NewStar uses the partner's base star rather than _starLv: at level 6 or more it
                // is the base star minus 5, e.g. 7 gives 2, and below 6 it is empty. NewStarPic
                // stops at icon_bs05 and otherwise appends the level, e.g. 3 gives icon_bs03.
                _feterHero.NewStar = _starLv >= 6 ? (int.Parse(_starCount) - 5).ToString() : string.Empty;
                _feterHero.NewStarPic = _starLv >= 6 ? "icon_bs05" : "icon_bs0" + _starLv;
                // Partner stones are counted under "122" plus the partner key, the same key shape
                // OnClickGet opens.
                string _hcidKeyHeadKey = "122" + _hcidKey;
                int _itemCount = DataSingleton<UserMgr>.instance.GetItemCtn(_hcidKeyHeadKey);
                // Below the maximum star, the need is the stone value of the next level's row; at
                // the maximum, it is the current row's. For example, level 2 with a maximum of 5
                // reads row 3. At level 0 the value is then replaced by GetNeedStone of the
                // partner's base star.
                int _needCount = _starLv < DataSingleton<UserRolesMgr>.instance.MaxHeroStar() ? int.Parse(DataSingleton<RoleStarMgr>.instance._GetValueByPropertyName((_starLv + 1) + string.Empty,
                    RoleStarKey.stone + string.Empty)) : int.Parse(DataSingleton<RoleStarMgr>.instance._GetValueByPropertyName(_starLv + string.Empty,RoleStarKey.stone + string.Empty));
                    if(_starLv == 0)
                    {
                    	_needCount = DataSingleton<RoleStarMgr>.instance.GetNeedStone(int.Parse(_starCount));
                    }
                    // The float cast keeps the division fractional: 30 owned of 50 needed gives
                    // 0.6 and StoneText 30/50.
                    _feterHero.StarBarVal = _itemCount / (float)_needCount;
                    _feterHero.StoneText = _itemCount + "/" +_needCount;
                
                _feterHero.IsFullStar = _starLv == DataSingleton<UserRolesMgr>.instance.MaxHeroStar();
                
                // The player's own cid for this partner is used when there is one; otherwise the
                // rebuilt id is used. Either way CID is non-empty for the click handlers and for
                // Compare.
                string _realCidValue = DataSingleton<UserRolesMgr>.instance.GetCidByRoleID(_hcidKey);

                _feterHero.CID = string.IsNullOrEmpty(_realCidValue) ? _tempCid : _realCidValue;
                
                // Together the branches cover every level: level 0, the maximum, or any other
                // level, which lands here. So IsHave ends up false only at level 0.
                if (_starLv != 0 && _starLv != DataSingleton<UserRolesMgr>.instance.MaxHeroStar())
                {
                    // Joins the "0" lookup at level 1 and the "1" lookup at the current level with
                    // "+", then wraps the result in a [rrggbb]...[-] colour tag.
                    string _enchanceAttr = DataSingleton<FettersMgr>.instance.GetNameOrValue(_heroId, i, "0", 1) + "+" +
                             DataSingleton<FettersMgr>.instance.GetNameOrValue(_heroId, i, "1", _starLv);
                    _feterHero.EnchanceAttr = string.Format("[26e22c]{0}[-]", _enchanceAttr);
                    // The preview uses _starLv + 1, the next tier's value.
                    _feterHero.AttrDescript = DataSingleton<LocalizationMgr>.instance.GetValue("下一品阶{0}",
                                              DataSingleton<FettersMgr>.instance.GetNameOrValue(_heroId, i, "0", 1) + " +" +
                                              DataSingleton<FettersMgr>.instance.GetNameOrValue(_heroId, i, "1", _starLv + 1));
                    _feterHero.Descript = _feterHero.EnchanceAttr;
                    _feterHero.NewAttr = DataSingleton<LocalizationMgr>.instance.GetValue("[26e22c]{0}阶 {1} 加成：{2}[-]", _starLv, DataSingleton<RoleMgr>.instance._GetValueByPropertyName(_feterHero.CID, RoleKey.name),_feterHero.EnchanceAttr);
                    _feterHero.IsHave = true;
                }
                else if (_starLv == 0)
                {
                    // An unowned partner shows its value at its base star rather than at level 0,
                    // and without a colour tag.
                    string _enchanceAttr = DataSingleton<FettersMgr>.instance.GetNameOrValue(_heroId, i, "0", 1) + "+" +
                             DataSingleton<FettersMgr>.instance.GetNameOrValue(_heroId, i, "1", int.Parse(_starCount));
                    _feterHero.EnchanceAttr = string.Format("{0}", _enchanceAttr);
                    _feterHero.AttrDescript = DataSingleton<LocalizationMgr>.instance.GetValue("[9a9b9f]点击头像查看获取途径[-]");
                    _feterHero.Descript = _feterHero.EnchanceAttr;
                    _feterHero.NewAttr = DataSingleton<LocalizationMgr>.instance.GetValue("[9a9b9f]{0}阶 {1} 加成：{2}[-]", _starLv, DataSingleton<RoleMgr>.instance._GetValueByPropertyName(_feterHero.CID, RoleKey.name), _feterHero.EnchanceAttr);
                    string _hcidKeyHeroKey = "122" + DataSingleton<RoleMgr>.instance._GetValueByPropertyName(_feterHero.CID,
                                                  RoleKey.heroId + string.Empty);
                    int _nowCountValue = DataSingleton<UserMgr>.instance.GetItemCtn(_hcidKeyHeroKey);
                    int _needCountValue = DataSingleton<RoleStarMgr>.instance.GetNeedStone(int.Parse(_starCount));
                    // Enough stones for the base star sets CanCall and clears the hint text; fewer
                    // sets CanGet and keeps the localized hint.
                    if (_nowCountValue >= _needCountValue)
                    {
                        _feterHero.CanCall = true;
                        _feterHero.AttrDescript = string.Empty;
                    }
                    else
                    {
                        _feterHero.CanGet = true;
                    }
                }
                else if (_starLv == DataSingleton<UserRolesMgr>.instance.MaxHeroStar())
                {
                    // At the maximum star there is no next tier, so AttrDescript shows the
                    // hero_quality_max text instead.
                    string _enchanceAttr = DataSingleton<FettersMgr>.instance.GetNameOrValue(_heroId, i, "0", 1) + "+" +
                             DataSingleton<FettersMgr>.instance.GetNameOrValue(_heroId, i, "1", _starLv);
                    _feterHero.EnchanceAttr = string.Format("[26e22c]{0}[-]", _enchanceAttr);
                    _feterHero.AttrDescript = DataSingleton<LocalizationMgr>.instance.GetValue("hero_quality_max");
                    _feterHero.Descript = _feterHero.EnchanceAttr;
                    _feterHero.NewAttr = DataSingleton<LocalizationMgr>.instance.GetValue("[26e22c]{0}阶 {1} 加成：{2}[-]", _starLv, DataSingleton<RoleMgr>.instance._GetValueByPropertyName(_feterHero.CID, RoleKey.name), _feterHero.EnchanceAttr);
                    _feterHero.IsHave = true;
                }
                // Only level-0 slots reach this line, and it sets their star picture to icon_bs00.
                if (!_feterHero.IsHave)
                {
                    _feterHero.NewStarPic = "icon_bs00";
                }
                beftList.Add(_feterHero);
            }
            // FeterHeroList is filled before sorting, so it keeps slot order; the in-place sort of
            // beftList only shapes SortFeterHeroList.
            Tools.CopyContextList<BaseHeroFeterContext>(beftList, FeterHeroList);
            beftList.Sort(Compare);
            Tools.CopyContextList<BaseHeroFeterContext>(beftList, SortFeterHeroList);
            // With an ID, the main hero's level comes from the player's role record; without one,
            // it comes from the role table entry for CID.
            string _starLvStr = !string.IsNullOrEmpty(ID) ? 
                DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(ID, UserRolesKey.starlv) : DataSingleton<RoleMgr>.instance._GetValueByPropertyName(CID, RoleKey.star);
            Dictionary<string, string> _riseValue = GetRiseValues(_cid, _starLvStr);
            List<FeterAttrAdd> FetterAttrList = new List<FeterAttrAdd>();
            // Each line fills the localized template with the localized stat label as {0} and its
            // growth value as {1}.
            foreach (KeyValuePair<string, string> _value in _riseValue)
            {
                FeterAttrAdd _attrAdd = new FeterAttrAdd();
                _attrAdd.Attr = DataSingleton<LocalizationMgr>.instance.GetValue("{0}成长 {1}", DataSingleton<LocalizationMgr>.instance.GetValue(_value.Key), _value.Value);
                FetterAttrList.Add(_attrAdd);
            }
            Tools.CopyContextList<FeterAttrAdd>(FetterAttrList, Attrs);
            // The first unsorted slot, fetter index 1, becomes the current item and is selected,
            // so the screen opens on that partner.
            CurFeterItem.Copy(FeterHeroList.GetItem(0));
            FeterHeroList.SelectItem(0);
            // base.Init runs only after every list is filled.
            base.Init();
        }
        else if (DataSingleton<FettersMgr>.instance.identifie == 1)
        {
            // PVP path: the main hero's cid comes from PvpFetterHeroMgr by ID, while the node
            // value is still read from UserRolesMgr with the same ID and defaults to "1".
            CID = !string.IsNullOrEmpty(ID) ? 
                DataSingleton<PvpFetterHeroMgr>.instance._GetValueByPropertyName(ID, PvpFetterHeroKey.cid) : CID;
            string _cid = CID;
            string _nodeValue = string.IsNullOrEmpty(
                DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(ID, UserRolesKey.node.ToString())) ?"1": 
                DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(ID, UserRolesKey.node.ToString()); 
                
            string _heroCamp = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(_cid, RoleKey.camp.ToString());
            string _heroName = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(_cid, RoleKey.name.ToString());
            string _heroId = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(_cid, RoleKey.heroId.ToString());
           
            string _teamDescripStr = DataSingleton<LocalizationMgr>.instance.GetValue("集齐以下英雄，[FFFFFF]{0}[-]将获得属性提升。", _heroName);
            TeamDescrip = _teamDescripStr;
            // fetterStarInfos must be a JSON array of at least four objects, each with cid and
            // star. A shorter array, a missing key, or a non-array result throws inside the loop.
            string _fetterStarInfos = DataSingleton<PvpFetterHeroMgr>.instance._GetValueByPropertyName(ID, PvpFetterHeroKey.fetterStarInfos);
            List<object> list = Json.Deserialize(_fetterStarInfos) as List<object>;
            
            List<BaseHeroFeterContext> beftList = new List<BaseHeroFeterContext>();
            for (int i = 1; i <= 4; i++)
            {
                // Entry i - 1 feeds slot i, so the array order decides which fetter value each
                // partner is paired with.
                Dictionary<string, object> dict = list[i - 1] as Dictionary<string, object>;
                string _hcidKey = dict["cid"].ToString();
                BaseHeroFeterContext _feterHero = new BaseHeroFeterContext();
                // The star value goes through ToString, so a JSON number such as 3 arrives as "3"
                // and parses back to 3.
                string _starLevel = dict["star"].ToString();
                int _starLv = string.IsNullOrEmpty(_starLevel) ? 0 : int.Parse(_starLevel);
                string _tempCid = "10" + _hcidKey + "1";
                string _starCount = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(_tempCid, RoleKey.star + string.Empty);
                _tempCid = "10" + _hcidKey + _starCount;
                _feterHero.HeroIcon = DataSingleton<HeroSkinMgr>.instance.GetSkinIcon(_tempCid);
                _feterHero.HeroBg = "head_box0" + DataSingleton<UserRolesMgr>.instance.GetHeroQuByRoleId(_hcidKey) + "b";
                _feterHero.HeroBox = Tools.GetHeroBoxByStarLv(_starLv);
                _feterHero.StarCount = Tools.GetHeroStarByQualityAndNode(int.Parse(_cid.Substring(_cid.Length - 1, 1)), int.Parse(_nodeValue));
                _feterHero.NewStar = _starLv >= 6 ? (int.Parse(_starCount) - 5).ToString() : string.Empty;
                _feterHero.NewStarPic = _starLv >= 6 ? "icon_bs05" : "icon_bs0" + _starLv;

                string _realCidValue = DataSingleton<UserRolesMgr>.instance.GetCidByRoleID(_hcidKey);

                _feterHero.CID = string.IsNullOrEmpty(_realCidValue) ? _tempCid : _realCidValue;

                // Branch selection is the same as in the own-roster path: level 0, the maximum, or
                // any other level.
                if (_starLv != 0 && _starLv != DataSingleton<UserRolesMgr>.instance.MaxHeroStar())
                {
                    string _enchanceAttr = DataSingleton<FettersMgr>.instance.GetNameOrValue(_heroId, i, "0", 1) + "+" +
                             DataSingleton<FettersMgr>.instance.GetNameOrValue(_heroId, i, "1", _starLv);
                    _feterHero.EnchanceAttr = string.Format("[26e22c]{0}[-]", _enchanceAttr);
                    _feterHero.AttrDescript = DataSingleton<LocalizationMgr>.instance.GetValue("下一品阶{0}",
                                              DataSingleton<FettersMgr>.instance.GetNameOrValue(_heroId, i, "0", 1) + " +" +
                                              DataSingleton<FettersMgr>.instance.GetNameOrValue(_heroId, i, "1", _starLv + 1));
                    _feterHero.Descript = _feterHero.EnchanceAttr;
                    _feterHero.NewAttr = DataSingleton<LocalizationMgr>.instance.GetValue("[26e22c]{0}阶 {1} 加成：{2}[-]", _starLv, DataSingleton<RoleMgr>.instance._GetValueByPropertyName(_feterHero.CID, RoleKey.name), _feterHero.EnchanceAttr);
                    _feterHero.IsHave = true;
                }
                else if (_starLv == 0)
                {
                    string _enchanceAttr = DataSingleton<FettersMgr>.instance.GetNameOrValue(_heroId, i, "0", 1) + "+" +
                             DataSingleton<FettersMgr>.instance.GetNameOrValue(_heroId, i, "1", int.Parse(_starCount));
                    // In this path the unowned text gets a [rrggbb]...[-] colour tag, and NewAttr
                    // below shows the base star as its tier number.
                    _feterHero.EnchanceAttr = string.Format("[9a9b9f]{0}[-]", _enchanceAttr);
                    _feterHero.AttrDescript = DataSingleton<LocalizationMgr>.instance.GetValue("[9a9b9f]点击头像查看获取途径[-]");
                    _feterHero.Descript = _feterHero.EnchanceAttr;
                    _feterHero.NewAttr = DataSingleton<LocalizationMgr>.instance.GetValue("[9a9b9f]{0}阶 {1} 加成：{2}[-]", _starCount, DataSingleton<RoleMgr>.instance._GetValueByPropertyName(_feterHero.CID, RoleKey.name), _feterHero.EnchanceAttr);
                    string _hcidKeyHeroKey = "122" + DataSingleton<RoleMgr>.instance._GetValueByPropertyName(_feterHero.CID,
                                                  RoleKey.heroId + string.Empty);
                    // The stones counted here are the player's own, under "122" plus the hero id
                    // of the slot's CID.
                    int _nowCountValue = DataSingleton<UserMgr>.instance.GetItemCtn(_hcidKeyHeroKey);
                    int _needCountValue = DataSingleton<RoleStarMgr>.instance.GetNeedStone(int.Parse(_starCount));
                    if (_nowCountValue >= _needCountValue)
                    {
                        _feterHero.CanCall = true;
                    }
                    else
                    {
                        _feterHero.CanGet = true;
                    }
                }
                else if (_starLv == DataSingleton<UserRolesMgr>.instance.MaxHeroStar())
                {
                    string _enchanceAttr = DataSingleton<FettersMgr>.instance.GetNameOrValue(_heroId, i, "0", 1) + "+" +
                             DataSingleton<FettersMgr>.instance.GetNameOrValue(_heroId, i, "1", _starLv);
                    _feterHero.EnchanceAttr = string.Format("[26e22c]{0}[-]", _enchanceAttr);
                    _feterHero.AttrDescript = DataSingleton<LocalizationMgr>.instance.GetValue("hero_quality_max");
                    _feterHero.Descript = _feterHero.EnchanceAttr;
                    _feterHero.NewAttr = DataSingleton<LocalizationMgr>.instance.GetValue("[26e22c]{0}阶 {1} 加成：{2}[-]", _starCount, DataSingleton<RoleMgr>.instance._GetValueByPropertyName(_feterHero.CID, RoleKey.name), _feterHero.EnchanceAttr);
                    _feterHero.IsHave = true;
                }
                beftList.Add(_feterHero);
            }
            Tools.CopyContextList<BaseHeroFeterContext>(beftList, FeterHeroList);
            beftList.Sort(Compare);
            Tools.CopyContextList<BaseHeroFeterContext>(beftList, SortFeterHeroList);
            // With an ID, the main hero's level is read from the PVP record's star field.
            string _starLvStr = !string.IsNullOrEmpty(ID)
                ? DataSingleton<PvpFetterHeroMgr>.instance._GetValueByPropertyName(ID, "star")
                : DataSingleton<RoleMgr>.instance._GetValueByPropertyName(CID, RoleKey.star);
            Dictionary<string, string> _riseValue = GetRiseValues(_cid, _starLvStr);
            List<FeterAttrAdd> FetterAttrList = new List<FeterAttrAdd>();
            foreach (KeyValuePair<string, string> _value in _riseValue)
            {
                FeterAttrAdd _attrAdd = new FeterAttrAdd();
                _attrAdd.Attr = DataSingleton<LocalizationMgr>.instance.GetValue("{0}成长 {1}", DataSingleton<LocalizationMgr>.instance.GetValue(_value.Key), _value.Value);
                FetterAttrList.Add(_attrAdd);
            }
            Tools.CopyContextList<FeterAttrAdd>(FetterAttrList, Attrs);
            // As in the other branch, slot 0 of the unsorted list becomes the current, selected
            // item.
            CurFeterItem.Copy(FeterHeroList.GetItem(0));
            FeterHeroList.SelectItem(0);                
            base.Init();
        }
    }
    /// <summary>
    /// Puts owned slots (IsHave) before unowned ones, then orders by ascending numeric CID. For
    /// example, owned slots with CIDs 101011 and 102053 compare as -1, so 101011 comes first. CID
    /// must parse as an int, or int.Parse throws. Equal keys return 0, and List.Sort is not stable,
    /// so such slots may swap places.
    /// </summary>
    private int Compare(BaseHeroFeterContext bhfc1, BaseHeroFeterContext bhfc2)
    {
        if (bhfc1.IsHave && !bhfc2.IsHave)
        {
            return -1;
        }
        else if (!bhfc1.IsHave && bhfc2.IsHave)
        {
            return 1;
        }
        else if (int.Parse(bhfc1.CID) < int.Parse(bhfc2.CID))
        {
            return -1;
        }
        else if (int.Parse(bhfc1.CID) > int.Parse(bhfc2.CID))
        {
            return 1;
        }
        return 0;
    }
}
