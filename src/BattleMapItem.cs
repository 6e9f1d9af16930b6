using UnityEngine;

/// <summary>
/// A stronghold on the siege map: its live effect and the ruin shown once it is destroyed.
/// </summary>
public class BattleMapItem : MonoBehaviour
{
	public GameObject effect;
	public GameObject broken;

	// A tap on the stronghold opens its detail (7314); the object is named by its type_castellancontest id.
	void OnClick()
	{
		System.Collections.Generic.Dictionary<string, object> dic = new System.Collections.Generic.Dictionary<string, object>();
		dic.Add("id", name);
		MonoSingleton<HttpRequestControl>.instance.SendRequest("7314", dic, true);
	}
}
