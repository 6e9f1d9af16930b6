// Stand-in for the MeleeWeaponTrail component: the trail shows only while Emit is on (nothing is drawn here).
using UnityEngine;

public class MeleeWeaponTrail : MonoBehaviour
{
	public bool Emit = true;
}
