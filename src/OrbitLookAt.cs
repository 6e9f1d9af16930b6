using UnityEngine;

/// <summary>
/// Orbits around the world point LookAt and keeps facing it.
/// </summary>
public class OrbitLookAt : Orbit
{
	public Vector3 LookAt = Vector3.zero;

    void Start()
    {
        Data.Zenith = -0.3f;
        // A negative length puts the object on the side opposite Direction.
        Data.Length = -6.0f;
    }

	protected override void LateUpdate ()
	{
		base.LateUpdate();
		// Runs after base.LateUpdate, so the orbit offset is shifted by LookAt in world space.
		gameObject.transform.position			+= LookAt;
		gameObject.transform.LookAt (LookAt);
	}
}
