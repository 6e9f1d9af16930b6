/// <summary>
/// State of an exchange-activity task row.
/// </summary>
public enum TaskItemState
{
	inComplete = 0,
	canReceive = 1,
	receive = 2,
}
