using UnityEngine;

/// <summary>
/// A skill button of the fight UI with its own data context, and the rings that light up around
/// it when the skill (or the second awakening) is ready.
/// </summary>
public class SkillBtn : MonoBehaviour
{
	public GameObject skillRing;
	public GameObject secondSkillRing;

	private SkillBtnContext context;

	/// <summary>
	/// Made on first use, so UI_Fight can fill a button that has not been shown yet.
	/// </summary>
	public SkillBtnContext Context
	{
		get
		{
			if (context == null)
			{
				context = new SkillBtnContext();
			}
			return context;
		}
	}

	void Awake()
	{
		NguiRootContext root = GetComponent<NguiRootContext>();
		if (root == null)
		{
			root = gameObject.AddComponent<NguiRootContext>();
		}
		root.SetContext(Context);
	}

	public void SetSkillRing(bool isShow)
	{
		if (skillRing != null && skillRing.activeSelf != isShow)
		{
			skillRing.SetActive(isShow);
		}
	}

	public void SetSecondSkillRing(bool isShow)
	{
		if (secondSkillRing != null && secondSkillRing.activeSelf != isShow)
		{
			secondSkillRing.SetActive(isShow);
		}
	}
}
