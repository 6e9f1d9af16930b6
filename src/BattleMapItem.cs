using UnityEngine;

/// <summary>
/// A stronghold on the siege map: its live effect and the ruin shown once it is destroyed.
/// </summary>
public class BattleMapItem : MonoBehaviour
{
	public GameObject effect;
	public GameObject broken;
}
