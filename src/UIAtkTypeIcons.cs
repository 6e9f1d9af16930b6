using UnityEngine;

/// <summary>
/// Shows the icon of a character's attack type; icons are ordered as AttackType.
/// </summary>
public class UIAtkTypeIcons : MonoBehaviour
{
	public GameObject[] icons;
	private AttackType attackType_;

	public AttackType attackType
	{
		get { return attackType_; }
		set
		{
			attackType_ = value;
			for (int i = 0; i < icons.Length; i++)
			{
				icons[i].SetActive(i == (int)value);
			}
		}
	}
}
