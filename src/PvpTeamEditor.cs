using UnityEngine;

public class PvpTeamEditor : MonoBehaviour
{
	public GameObject[] positions;

	public float width = 3.0f;
	public bool isLeft = true;
	
	/// <summary>
	/// Lays out 9 slots on a 3x3 grid centred on this transform; positions must hold at least 9
	/// objects.
	/// </summary>
	public void SetTeam()
	{ 
		int slotNumber = 1;
		for (int i = 1; i <= 3; ++i)
		{
			for (int j = 1; j <= 3; ++j)
			{
				// Offsets are -width, 0 and +width on each axis for i and j from 1 to 3.
				Vector3 pos =  new Vector3(i*width - 2*width, 0, j*width - 2*width);
				GameObject go = positions[slotNumber-1] ;
				if (isLeft)
				{
					go.name = slotNumber + string.Empty;
				}
				else
				{ 
					// On the right side the numbering is reversed (10 - slotNumber), then columns are
					// mirrored by swapping 1<->3, 4<->6 and 7<->9. For example, slotNumber 1 gives 9,
					// then 7.
					go.name = (10 - slotNumber) + string.Empty;
					if (go.name == "1" || go.name == "4" || go.name == "7")
					{
						go.name = (10 - slotNumber + 2) + string.Empty;
					}
					else if (go.name == "3" || go.name == "6" || go.name == "9")
					{
						go.name = (10 - slotNumber - 2) + string.Empty;
					}
				} 
				go.transform.parent = this.transform;
				go.transform.localPosition = pos;
				go.transform.localRotation = Quaternion.identity; 
				slotNumber++;
			}	 
		}
	}
}
