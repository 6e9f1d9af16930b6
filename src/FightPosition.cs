/// <summary>
/// AnimationController.PositionCode of the three team heroes: 1 leader (BAxis), 2 left (DAxis),
/// 3 right front (FAxis).
/// </summary>
public enum FightPosition
{
	rightBack = 1,
	left = 2,
	rightFront = 3,
}
