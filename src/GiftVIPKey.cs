/// <summary>
/// Field keys for a VIP gift record: reward and money types, needs and rewards, button labels and
/// position, purchase id, then background textures, positions and scales and the panel element
/// positions.
/// </summary>
public enum GiftVIPKey
{
    id,
    activityId,
    reward_type,
    money_type,
    needs,
    rewards,
    buttonname,
    buttonpos,
    buttondes,
    iapId,
    BgTexture,
    BgPos,
    Bg1Texture,
    Bg1Pos,
    BgScale,
    Bg1Scale,
    TimeDownPos,
    ChargePos,
    RewardPos,
    TabPos,
    ClosePos,
    DesPos,
}
