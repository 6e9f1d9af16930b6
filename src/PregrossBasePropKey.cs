/// <summary>
/// Base property fields for progress, fifteen stats from hpBase 0 to hit 14.
/// </summary>
public enum PregrossBasePropKey
{
    hpBase,
    attBase,
    defBase,
    wisBase,
    evaBase,
    cri,
    breakArm,
    harmReduce,
    suckBlood,
    cureAdd,
    attSpe,
    magicStr,
	penetrate,
	defCri,
	hit,
}
