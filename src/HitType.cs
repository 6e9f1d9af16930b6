/*
 * Hit strengths: Weak 0, Normal 1, KnockBack 2.
 */
using UnityEngine;

public enum HitType
{
	Weak,
	Normal,
	KnockBack,
}
