using UnityEngine;

/// <summary>
/// The fight camera's orbit. It looks at CurrentPosition (moved by ChangePosition, the PvP camera
/// follow and the lobby hero) raised by TargetOffset, and sits CameraLength away from that point
/// in the direction of CenterOffset; ShakeVal is added on top while ShakeCamera1 shakes it.
/// Setting Target puts the look point on that object at once.
/// </summary>
public class OrbitGameObject : MonoBehaviour
{
	public Vector3 TargetOffset = Vector3.zero;
	public Vector3 CenterOffset = new Vector3(0f, 1f, -1f);
	public float CameraLength = 10f;

	[HideInInspector]
	public Vector3 ShakeVal = Vector3.zero;
	[HideInInspector]
	public Vector3 CurrentPosition = Vector3.zero;

	private GameObject target;

	public GameObject Target
	{
		get
		{
			return target;
		}
		set
		{
			target = value;
			if (target != null)
			{
				CurrentPosition = target.transform.position;
			}
		}
	}

	void LateUpdate()
	{
		Vector3 lookAt = CurrentPosition + TargetOffset;
		Vector3 direction = CenterOffset.sqrMagnitude > 0f ? CenterOffset.normalized : -transform.forward;
		transform.position = lookAt + direction * CameraLength + ShakeVal;
		transform.LookAt(lookAt);
	}
}
