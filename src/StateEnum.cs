/// <summary>
/// State of a hero skin card (BaseSkinContext).
/// </summary>
public enum StateEnum
{
	UnactiveState = 0,  //碎片不足
	UnlockState = 1,    //碎片足够，可解锁
	HaveState = 2,      //已拥有
	ConductState = 3,   //穿戴中
	VisitState = 4,     //英雄等阶不足
}
