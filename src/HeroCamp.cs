/// <summary>
/// Hero camps numbered 1 to 6; default(HeroCamp) is 0, which matches no camp.
/// </summary>
public enum HeroCamp
{
    HYJZ = 1,
    HZBT,
    LZBL,
    FBYX,
    MMLM,
    JDXH
}
