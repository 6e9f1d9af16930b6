//英雄面板展示
public enum HeroShowAttrs
{
    /// <summary>
    /// Declaration order sets each value: attBase is 0, hpBase to wisBase are 1 to 5, cri to
    /// evaBase 6 to 9, suckBlood and cureAdd 10 and 11.
    /// </summary>
    attBase,

    hpBase,
    attSpe,
    defBase,
    magicStr,
    wisBase,

    cri,
    harmReduce,
    breakArm,
    evaBase,

    suckBlood,
    cureAdd,
}
