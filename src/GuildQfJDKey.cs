/// <summary>
/// Field keys for a staged reward record: stages 1 to 4 each followed by their reward, with stage5
/// last and no reward after it.
/// </summary>
public enum GuildQfJDKey
{
    id,
    stage1,
    reward1,
    stage2,
    reward2,
    stage3,
    reward3,
    stage4,
    reward4,
    stage5,
}
