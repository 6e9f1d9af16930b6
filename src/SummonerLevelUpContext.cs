/*
 * Backs the summoner level-up page with four nested old/new pairs (LevelUpData, MaxPowerData,
 * MaxEquipMentData and MaxHeroData) and two gain strings. ClosePlane closes the page and, after
 * the first fight of mission 10101, opens the 30-day hero page.
 */
using EZData;
using UnityEngine;

public class SummonerLevelUpContext : Context
{
    /// <summary>
    /// Filled by PageSummonerLevelUp.SetValues with GetTalpotByLevelUp for the old and new levels.
    /// </summary>
    private readonly Property<string> _privateGetTalpotProperty = new Property<string>();

    private readonly Property<string> _privateGetPowerProperty = new Property<string>();

    /// <summary>
    /// Level Up
    /// </summary>
    public SummonerLevelUpItemInfor LevelUpData { get; private set; }

    public SummonerLevelUpItemInfor MaxPowerData { get; private set; }

    public SummonerLevelUpItemInfor MaxEquipMentData { get; private set; }

    public SummonerLevelUpItemInfor MaxHeroData { get; private set; }

    /// <summary>
    /// All four pairs are created here and their setters are private, so the objects
    /// PageSummonerLevelUp writes into are the same ones the view binds to.
    /// </summary>
    public SummonerLevelUpContext()
    {
        LevelUpData = new SummonerLevelUpItemInfor();
        MaxPowerData = new SummonerLevelUpItemInfor();
        MaxEquipMentData = new SummonerLevelUpItemInfor();
        MaxHeroData = new SummonerLevelUpItemInfor();
    }
    /// <summary>
    ///Get talpot 的 Property
    /// </summary>
    public Property<string> GetTalpotProperty
    {
        get
        {
            return _privateGetTalpotProperty;
        }
    }
    /// <summary>
    ///Get talpot
    /// </summary>
    public string GetTalpot
    {
        get
        {
            return this.GetTalpotProperty.GetValue();
        }
        set
        {
            this.GetTalpotProperty.SetValue(value);
        }
    }
    /// <summary>
    ///Get power 的 Property
    /// </summary>
    public Property<string> GetPowerProperty
    {
        get
        {
            return _privateGetPowerProperty;
        }
    }
    /// <summary>
    ///Get power
    /// </summary>
    public string GetPower
    {
        get
        {
            return this.GetPowerProperty.GetValue();
        }
        set
        {
            this.GetPowerProperty.SetValue(value);
        }
    }

    public void ClosePlane()
    {
        MonoSingleton<CommonPageMgr>.instance.BringSummonerLevelUp(false, string.Empty);

        // Only the first fight of mission "10101" opens BringPage30GetHero, passing the user's
        // fetchDays value; other closes just hide the level-up page.
        if (MonoSingleton<GameControl>.instance.missionId == "10101" && MonoSingleton<LevelManager>.instance.isFirstFight)
        {
            Debug.Log("开启30天英雄");
            MonoSingleton<CommonPageMgr>.instance.BringPage30GetHero(true, DataSingleton<UserMgr>.instance.GetValue(UserKey.fetchDays));
        }
    }
}
