/*
 * Animates the per-hero mode-switch controls for three player slots. Messenger events carry a slot
 * number from 1 to 3 that selects button tweens A, B or C, a transition effect, an awakening
 * button with its effect, and a skill icon. ChangeModelUIBtn plays a slot's two tweens forward or
 * back, CloseGuoDuEffect hides the slot's transition effect, and InitAwakeBtn resets its awakening
 * button and effect. Any other slot number does nothing.
 */
using UnityEngine;

public class ControllerChangeModelUI : MonoBehaviour
{


	public UIPlayTween btnA1,btnA2,btnB1,btnB2,btnC1,btnC2;

	public GameObject GuoDu1,GuoDu2,GuoDu3;
	
	public GameObject AwakeBtn1;
	public GameObject AwakeBtn2;
	public GameObject AwakeBtn3;


	public GameObject AwakeEffect1;
	public GameObject AwakeEffect2;
	public GameObject AwakeEffect3;

	public UISprite SkillIcon1;
	public UISprite SkillIcon2;
	public UISprite SkillIcon3;
	
		// Use this for initialization
		void Awake ()
		{
		// Listeners are added here and removed in OnDestroy so Messenger never calls a destroyed
		// instance.
		Messenger<int, bool>.AddListener ("ChangeModelUIBtn", ChangeModelUIBtn);
		Messenger<int>.AddListener ("CloseGuoDuEffect", CloseGuoDuEffect);
		Messenger<int>.AddListener ("InitAwakeBtnScale", InitAwakeBtn);

	}

	void OnDestroy ()
	{
		Messenger<int, bool>.RemoveListener ("ChangeModelUIBtn", ChangeModelUIBtn);
		Messenger<int>.RemoveListener ("CloseGuoDuEffect", CloseGuoDuEffect);
		Messenger<int>.RemoveListener ("InitAwakeBtnScale", InitAwakeBtn);
	}



	void InitAwakeBtn(int PlayerIndex)
	{
		 
		switch(PlayerIndex)
		{
		  case 1:  if(AwakeBtn1)
			       {
					// Restores the button and its effect to unit scale and moves the effect back
					// to its parent's origin.
					AwakeBtn1.transform.localScale=Vector3.one;
					AwakeEffect1.transform.localPosition=Vector3.zero;
			    	AwakeEffect1.transform.localScale=Vector3.one;
			       }
				   break;
		
		  case 2:  if(AwakeBtn2)
			       {AwakeBtn2.transform.localScale=Vector3.one;
					AwakeEffect2.transform.localPosition=Vector3.zero;
			     	AwakeEffect2.transform.localScale=Vector3.one;
			       }
				    break;
		
		  case 3:  if(AwakeBtn3)
			       {AwakeBtn3.transform.localScale=Vector3.one;
					AwakeEffect3.transform.localPosition=Vector3.zero;
			     	AwakeEffect3.transform.localScale=Vector3.one;
			       }
				     break;
		
		}
	}

	
	void CloseGuoDuEffect(int PlayerIndex)
	{
		switch(PlayerIndex)
		{
			
			case 1:if(GuoDu1!=null)
				   {
					GuoDu1.SetActive(false);
					
				   }
				   break;
			
			case 2:if(GuoDu2!=null)
				   {
					GuoDu2.SetActive(false);
				   }
				   break;
			
			case 3:if(GuoDu3!=null)
				   {
					GuoDu3.SetActive(false);
				   }
				   break;
			
		}
	}

	public string GetSkillIcon(int PlayerIndex)
	{
		string skillIcon = string.Empty;
		string playerString = "Player" + PlayerIndex;
		string cid = string.Empty;
		// Looks for the AI whose root object is named "Player" plus the slot number, such as
		// "Player2". The loop does not stop at a match, so the last match wins.
		for (int i = 0; i < LevelManager.instance.PlayerAIs.Length; i++)
		{
			AI player = LevelManager.instance.PlayerAIs[i];
			if (player.GetRootGameObject().name == playerString)
			{
				cid = player.data.heroID;
				// For teaching heroes, heroID is resolved through the teach-scene table, otherwise
				// through the user's role records; either path yields the role id used with
				// RoleMgr.
				if (player.data.isTeachHero)
				{
					//cid	教学层对应的英雄id
					cid = DataSingleton<TeachSceneMgr>.instance._GetValueByPropertyName(cid, TeachSceneKey.hcid.ToString());
				}
				else
				{
					cid = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(cid, UserRolesKey.cid.ToString());
				}
			}
		}

		// The icon comes from the role's skill2 entry, looked up in the skill table.
		string skillId = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(cid, RoleKey.skill2.ToString());
		skillIcon = DataSingleton<SkillDataMgr>.instance._GetValueByPropertyName(skillId, SkillDataKey.icon.ToString());
		return skillIcon;
	}

	void ChangeModelUIBtn(int PlayerIndex,bool PlayState)
	{

		switch(PlayerIndex)
		{
		case 1:
			// Playing forward also sets the slot's skill icon and shows its transition effect.
			// Playing back leaves the effect as it is, because CloseGuoDuEffect hides it
			// separately.
			if(PlayState)
			{

				btnA1.Play(true);
				btnA2.Play(true);

				SkillIcon1.spriteName = GetSkillIcon(1);
				
				if(GuoDu1!=null)
				{

					GuoDu1.SetActive(true);
					
				}
				
			}
			else
			{
				btnA1.Play(false);
				btnA2.Play(false);
				



			}
			break;
			
		case 2:
			if(PlayState)
			{
				
				btnB1.Play(true);
				btnB2.Play(true);

				SkillIcon2.spriteName = GetSkillIcon(2);

				if(GuoDu2!=null)
				{
					GuoDu2.SetActive(true);
				}
				
			}
			else
			{
				
 
				btnB1.Play(false);
				btnB2.Play(false);


			}
			break;
			
		case 3:
			if(PlayState)
			{
				
				btnC1.Play(true);
				btnC2.Play(true);

				SkillIcon3.spriteName = GetSkillIcon(3);

				if(GuoDu3!=null)
				{
					GuoDu3.SetActive(true);
				}
				
			}
			else
			{
				
				btnC1.Play(false);
				btnC2.Play(false);
				


			}
			break;
		}
		
		
	}
	
	// Use this for initialization
	void Start ()
	{

		//关闭过度特效
		if(GuoDu1!=null)
		{
			// Transition effects start hidden and appear only when a slot switches forward.
			GuoDu1.SetActive(false);

		}
		
		if(GuoDu2!=null)
		{
			GuoDu2.SetActive(false);
		}
		
		if(GuoDu3!=null)
		{
			GuoDu3.SetActive(false);
		}

	}

	void Update ()
	{

	}


}
