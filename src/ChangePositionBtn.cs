/*
 * Clicking broadcasts "OnClickChangePosition" with this object's name as argument.
 */
using UnityEngine;

public class ChangePositionBtn : MonoBehaviour 
{
	void OnClick()
	{
		Messenger<string>.Broadcast("OnClickChangePosition", gameObject.name);
	}
}
