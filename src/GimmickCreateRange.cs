/*
 * Holds a rectangle on the X and Z axes, stored as separate min and max floats, with no Y extent.
 */
using UnityEngine;

public struct GimmickCreateRange
{
	public float minX;
	public float minZ;
	public float maxX;
	public float maxZ;
}
