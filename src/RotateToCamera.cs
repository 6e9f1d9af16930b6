using UnityEngine;

/// <summary>
/// Keeps a showcase model turned toward the main camera around its vertical axis.
/// </summary>
public class RotateToCamera : MonoBehaviour
{
	void LateUpdate()
	{
		Camera cam = Camera.main;
		if (cam == null)
		{
			return;
		}
		Vector3 dir = cam.transform.position - transform.position;
		dir.y = 0f;
		if (dir.sqrMagnitude > 0.0001f)
		{
			transform.rotation = Quaternion.LookRotation(dir);
		}
	}
}
