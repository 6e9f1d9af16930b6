/*
 * Holds one character's combat values, each stored in a CSecureVar. Only hp, protected hp, skill
 * point and max hp are exposed as plain properties.
 */
using UnityEngine;
using LitJson;
using RALLARIX;

public class CharacterStatus : MonoBehaviour
{
	public int level = 0;
	
	private CSecureVar<int> hp_ = new CSecureVar<int>(0);
	public int hp {
		get { return hp_.Get(); }
		set { hp_.Set(value); }
	}
	
	private CSecureVar<float> protectHp_ = new CSecureVar<float>(0f);
	public float protectHp {
		get { return protectHp_.Get(); }
		set { protectHp_.Set(value); }
	}
	
	private CSecureVar<float> skillPoint_ = new CSecureVar<float>(0f);
	public float skillPoint {
		get { return skillPoint_.Get(); }
		set { skillPoint_.Set(value); }
	}
	
	private CSecureVar<int> atk_ = new CSecureVar<int>(0);
	
	private CSecureVar<int> def_ = new CSecureVar<int>(0);
	
	private CSecureVar<int> maxhp_ = new CSecureVar<int>(0);
	public int maxhp {
		// Reading maxhp also caches the AI component on first use. The stored int goes through
		// Mathf.RoundToInt, which returns it unchanged.
		get {
			if (null == ai_)
			{
				ai_ = GetComponent<AI>();
			}
			
			return Mathf.RoundToInt(maxhp_.Get());
		}
		set { maxhp_.Set(value); }
	}
	
	private CSecureVar<float> atk_speed_ = new CSecureVar<float>(1f);
	public float atk_delay = 0f;
	
	private CSecureVar<float> move_speed_ = new CSecureVar<float>(1f);
	
	private CSecureVar<float> critical_ = new CSecureVar<float>(0f);

	private AI ai_;
}
