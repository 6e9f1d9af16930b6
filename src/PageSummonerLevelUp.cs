/*
 * Fills a summoner level-up panel. Awake runs the TweenPage setup and binds a new
 * SummonerLevelUpContext to the view. SetValues, called after OldLevelUp and NewLevelUp are set,
 * looks each before and after value up in ExpMgr and writes the pairs and the gains into the
 * context.
 */
using EZData;
using UnityEngine;

public class PageSummonerLevelUp : TweenPage
{

    public NguiRootContext View;

    public SummonerLevelUpContext Context;

    /// <summary>
    /// Level numbers as strings; SetValues parses both with int.Parse, so they must hold integers
    /// or it throws FormatException.
    /// </summary>
    [HideInInspector]
    public string OldLevelUp = string.Empty;

    [HideInInspector]
    public string NewLevelUp = string.Empty;

    private string OldHeroLevel = string.Empty;

    private string NewHeroLevel = string.Empty;

    private string OldMaxPower = string.Empty;

    private string NewMaxPower = string.Empty;

    private string OldMaxEquipment = string.Empty;

    private string NewMaxEquipment = string.Empty;

    protected override void Awake()
    {
        base.Awake();
        this.Context = new SummonerLevelUpContext();
        this.View.SetContext(this.Context);
    }

    public void SetValues()
    {
        this.Context.LevelUpData.OldData = OldLevelUp;
        this.Context.LevelUpData.NewData = NewLevelUp;
        // The old equipment cap is looked up for OldLevelUp, but the new one comes from
        // GetEquipUpLimit with no level, so NewLevelUp doesn't feed it.
        this.Context.MaxEquipMentData.OldData = DataSingleton<ExpMgr>.instance.GetEquipUpLimitBylevel(int.Parse(this.OldLevelUp)).ToString();
        this.Context.MaxEquipMentData.NewData = DataSingleton<ExpMgr>.instance.GetEquipUpLimit().ToString();
        this.Context.MaxHeroData.OldData = DataSingleton<ExpMgr>.instance._GetValueByPropertyName(this.OldLevelUp, ExpKey.heroMaxLevel.ToString());
        this.Context.MaxHeroData.NewData = DataSingleton<ExpMgr>.instance._GetValueByPropertyName(this.NewLevelUp, ExpKey.heroMaxLevel.ToString());
        this.Context.MaxPowerData.OldData = DataSingleton<ExpMgr>.instance._GetValueByPropertyName(this.OldLevelUp, ExpKey.manual.ToString());
        this.Context.MaxPowerData.NewData = DataSingleton<ExpMgr>.instance._GetValueByPropertyName(this.NewLevelUp, ExpKey.manual.ToString());
        this.Context.GetPower = DataSingleton<ExpMgr>.instance.GetPowerByLevelUp(int.Parse(this.OldLevelUp), int.Parse(this.NewLevelUp)).ToString();
        this.Context.GetTalpot = DataSingleton<ExpMgr>.instance.GetTalpotByLevelUp(int.Parse(this.OldLevelUp), int.Parse(this.NewLevelUp)).ToString();
        // Both calls happen only when the server setting's Operator is the string "3"; for any
        // other value SetValues only fills the context.
        if (MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.Operator == "3")
        {
            MonoSingleton<VellatroManager_iOS>.instance.XQuploadGameData();
        }
        if (MonoSingleton<AssetBundleLoadMgr>.instance.serverSetting.Operator == "3")
        {
            MonoSingleton<VellatroManager_iOS>.instance.CXsubmitRoleInforWithServerid();
        }

    }

    private void Start()
    {
    }

    private void Update()
    {

    }
}
