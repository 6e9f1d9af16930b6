//英雄天赋面板展示（pvp和pve）
public enum HeroShowTalentAttrs
{
    /// <summary>
    /// Values run from 0 in declaration order, with hpBase last at 10.
    /// </summary>
    attBase,
    magicStr,
    defBase,
    wisBase,
    breakArm,
    penetrate,
    hit,
    evaBase,
    cri,
    defCri,
    hpBase,
}
