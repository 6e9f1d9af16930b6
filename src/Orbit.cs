/*
 * Puts the object at Data.Position in its parent's space in every LateUpdate; by default that is
 * one unit along +z.
 */
using UnityEngine;

public class Orbit : MonoBehaviour
{
	public SphericalVector Data = new SphericalVector(0, 0, 1);

	protected virtual void LateUpdate ()
	{
		gameObject.transform.localPosition		= Data.Position;
	}
}
