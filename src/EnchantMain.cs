using UnityEngine;

/// <summary>
/// Enchant scene: sourceSlot holds the character being enchanted.
/// </summary>
public class EnchantMain : MonoBehaviour
{
	public static EnchantMain instance;

	public CharacterSlotBase sourceSlot;

	void Awake()
	{
		instance = this;
	}

	void OnDestroy()
	{
		if (instance == this)
		{
			instance = null;
		}
	}
}
