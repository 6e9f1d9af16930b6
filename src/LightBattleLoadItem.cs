/*
 * Summary of one side: its summed fight power as text and one GuildFightInfor per player.
 * PageBattleLoad adds three players and sets FightPower to their total.
 */
using EZData;

public class LightBattleLoadItem : Context {
    private readonly Property<string> _privateFightPowerProperty = new Property<string>();

    public Property<string> FightPowerProperty {
        get { return _privateFightPowerProperty; }
    }

    public string FightPower {
        get { return FightPowerProperty.GetValue(); }
        set { FightPowerProperty.SetValue(value); }
    }

    private readonly Collection<GuildFightInfor> _privatePlayers = new Collection<GuildFightInfor>(false);

    public Collection<GuildFightInfor> Players {
        get { return _privatePlayers; }
    }

    public LightBattleLoadItem() {
    }
}
