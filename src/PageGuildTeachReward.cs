/*
 * Shows the reward window of a guild teaching step. When the "UpdateTeachStep" message arrives, it
 * reads the reward string of TeachManager's last step and builds one item row per comma-separated
 * entry. It then moves the page to the origin, plays its tween and sends the "guideCastellan_8"
 * teaching event. ShowTips fills the tooltip fields from a chosen item.
 */
using UnityEngine;
using EZData;
public class GuildTeachRewardContext : Context
{
	private readonly Collection<HuntingGoodInfor> _privateSettlementGood = new Collection<HuntingGoodInfor>(false);
	public Collection<HuntingGoodInfor> SettlementGood
	{
		get { return _privateSettlementGood; }
	}

	private readonly Property<bool> _privateShowTip = new Property<bool>();
	public Property<bool> ShowTipProperty
	{
		get { return _privateShowTip; }
	}
	public bool ShowTip
	{
		get
		{
			return ShowTipProperty.GetValue();
		}
		set
		{
			ShowTipProperty.SetValue(value);
		}
	}
	
	
	private readonly Property<string> _privateEquipName = new Property<string>();
	public Property<string> EquipNameProperty
	{
        get { return _privateEquipName; }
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
	
	
	private readonly Property<string> _privateEquipDescript = new Property<string>();
	public Property<string> EquipDescriptProperty
	{
        get { return _privateEquipDescript; }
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

    public void BackMainGUI()
    {
        MonoSingleton<LoadLevelManager>.instance.LoadLevelAsync("MainGUI");
    }
}
public class PageGuildTeachReward : MonoSingleton<PageGuildTeachReward> {

    public NguiRootContext view;
    public GuildTeachRewardContext Context;
    public UIPlayTween tween;

    void Awake()
    {
        Context = new GuildTeachRewardContext();
        view.SetContext(Context);

        Messenger<string>.AddListener("UpdateTeachStep", UpdateTeachStep);
    }

    /// <summary>
    /// The listener added in Awake is removed here, when the singleton is released.
    /// </summary>
    protected override void OnRelease()
    {
        base.OnRelease();
        Messenger<string>.RemoveListener("UpdateTeachStep", UpdateTeachStep);
    }

	void UpdateTeachStep(string step)
	{
		//载入奖励。 
		string rewards = string.Empty;
		// The rewards come from lastStepId; the step argument is not read.
		rewards = DataSingleton<TeachMgr>.instance._GetValueByPropertyName(MonoSingleton<TeachManager>.instance.lastStepId,TeachKey.rewards);
        
		Context.SettlementGood.Clear();
        if(!string.IsNullOrEmpty(rewards))
        {
            // Each entry has the form id&count, for example "a&5,b&2", which gives two rows. An
            // entry without "&" would fail at index 1.
            for (int i = 0; i < rewards.Split(',').Length; i++)
            {
                string itemInfo = rewards.Split(',')[i];
                HuntingGoodInfor hgi = new HuntingGoodInfor();
                hgi.Name = Tools.GetGoodNameByID(itemInfo.Split('&')[0]);
                hgi.GoodName = Tools.GetGoodNameByID(itemInfo.Split('&')[0]);
                hgi.Descript = Tools.GetDesByDataId(itemInfo.Split('&')[0]);
                hgi.GoodIcon = Tools.GetIconByDataId(itemInfo.Split('&')[0]);
                hgi.GoodNumber = itemInfo.Split('&')[1];
                Context.SettlementGood.Add(hgi);
            }
        }


		gameObject.transform.localPosition = Vector3.zero;
		tween.Play(true);
        MonoSingleton<TeachManager>.instance.ReceiveEvent("guideCastellan_8");
	}
	
    /// <summary>
    /// ShowRe switches the tip on or off. The name and description are copied either way.
    /// </summary>
    public void ShowTips(HuntingGoodInfor Hgi, bool ShowRe)
    {
        Context.ShowTip = ShowRe;
        Context.EquipName = Hgi.GoodName;
        Context.EquipDescript = Hgi.Descript;
    }
	// Use this for initialization
	void Start () {	
		
	}
	
	// Update is called once per frame
	void Update () {	
		
	}
}
