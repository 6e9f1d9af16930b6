using UnityEngine;

public class ShipControlData
{
	public int id;
	public long endTime;
	public int way;
	public string icon;
	public string head;
	public string level;
	public int curRes;
	public int totalRes;
	/// <summary>
	/// RobShipControl releases the ship at whichever of endTime and realEndTime comes first, both
	/// in server milliseconds.
	/// </summary>
	public long realEndTime;
}
