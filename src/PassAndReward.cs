/*
 * Runs the end-of-level screens. On the success panel it lights one star sprite per earned star in
 * half-second steps and fills three experience sliders; on the fail panel it fills them less. On
 * the reward panel it lets the player flip one card, then turns the rest and shows the retry and
 * back buttons. Every object is found by fixed hierarchy paths under "UI Root (2D)/Camera" each
 * frame, so panels can be created or destroyed while it runs. Clicks go through a physics raycast
 * from the UI camera, and clicking "Button" or calling ClickPassSuccess replaces the success panel
 * with the reward panel.
 */
using UnityEngine;
using System.Collections;

public class PassAndReward : MonoBehaviour {

	/// <summary>
	/// Temps counts the initial one-second delay; Temps01 is the slider fill added on top of 0.2.
	/// The success and fail branches share both.
	/// </summary>
	float Temps = 0;
	float Temps01 = 0;

	bool WaitTime = true;
	/// <summary>
	/// Set once a card is picked; starts the one-second countdown before the buttons appear.
	/// </summary>
	bool IsDoRegard = false;

	GameObject Button_again;
	GameObject Button_back;
	float temps02 = 0;
	/// <summary>
	/// Empty until a card is picked; a non-empty value blocks any further pick.
	/// </summary>
	string CardName = string.Empty;
	/// <summary>
	/// Cleared when the experience fill completes, which stops both fill branches.
	/// </summary>
	bool holdOnTime = true;
	
	void Start () {
		Button_again = GameObject.Find("UI Root (2D)/Camera/UI_reward/Button_again");
		Button_back = GameObject.Find("UI Root (2D)/Camera/UI_reward/Button_back");
		if(Button_again != null)
		{
			Button_again.SetActive(false);
		}
		if(Button_back != null)
		{
			Button_back.SetActive(false);
		}
	}
	
	// Update is called once per frame
	float ControllerStar = 0;
	void Update () {
		if(GameObject.Find("UI Root (2D)/Camera/UI_reward") != null)
		{
			// The reward panel is instantiated later, so its buttons are looked up again and
			// hidden as soon as they exist.
			if(Button_again == null)
			{
				Button_again = GameObject.Find("UI Root (2D)/Camera/UI_reward/Button_again");
				if(Button_again != null)
				{
					Button_again.SetActive(false);
				}
			}
			if(Button_back == null)
			{
				Button_back = GameObject.Find("UI Root (2D)/Camera/UI_reward/Button_back");
				if(Button_back != null)
				{
					Button_back.SetActive(false);
				}
			}
			if(IsDoRegard)
			{
				temps02 += Time.deltaTime;
				if(temps02 >= 1.0f)
				{
					if(Button_again != null)
					{
						Button_again.SetActive(true);
					}
					if(Button_back != null)
					{
						Button_back.SetActive(true);
					}
				}
			}
		}
		
		if(GameObject.Find("UI Root (2D)/Camera/UI_over _success") != null)
		{
			ControllerStar += Time.deltaTime;
			// With two stars, star 01 lights at 0.5 s and star 02 at 1.0 s; unearned stars keep
			// their sprite.
			if(GetStarsNumber() == 1)
			{
				if(ControllerStar >= 0.5f)
				{
					UISprite spriteStar = GameObject.Find("UI Root (2D)/Camera/UI_over _success/Sprite(star)01").GetComponent<UISprite>();
					spriteStar.spriteName = "star01";
				}
			}
			if(GetStarsNumber() == 2)
			{
				if(ControllerStar >= 0.5f)
				{
					UISprite spriteStar = GameObject.Find("UI Root (2D)/Camera/UI_over _success/Sprite(star)01").GetComponent<UISprite>();
					spriteStar.spriteName = "star01";
				}
				
				if(ControllerStar >= 1.0f)
				{
					UISprite spriteStar = GameObject.Find("UI Root (2D)/Camera/UI_over _success/Sprite(star)02").GetComponent<UISprite>();
					spriteStar.spriteName = "star01";
				}
			}
			
			if(GetStarsNumber() == 3)
			{
				if(ControllerStar >= 0.5f)
				{
					UISprite spriteStar = GameObject.Find("UI Root (2D)/Camera/UI_over _success/Sprite(star)01").GetComponent<UISprite>();
					spriteStar.spriteName = "star01";
				}
				
				if(ControllerStar >= 1.0f)
				{
					UISprite spriteStar = GameObject.Find("UI Root (2D)/Camera/UI_over _success/Sprite(star)02").GetComponent<UISprite>();
					spriteStar.spriteName = "star01";
				}
				
				if(ControllerStar >= 1.5f)
				{
					UISprite spriteStar = GameObject.Find("UI Root (2D)/Camera/UI_over _success/Sprite(star)03").GetComponent<UISprite>();
					spriteStar.spriteName = "star01";
				}
			}
			if(holdOnTime){
				Temps += Time.deltaTime;
				if(Temps > 1.0f && WaitTime)
				{
					Temps = 0;
					WaitTime = false;
				}
				if(!WaitTime)
				{	Temps01 += Time.deltaTime/1.5f*0.8f;
					if(GameObject.Find("UI Root (2D)/Camera/UI_over _success/exp_player01/BLOOD").GetComponent<UISlider>() != null)
					{
						GameObject.Find("UI Root (2D)/Camera/UI_over _success/exp_player01/BLOOD").GetComponent<UISlider>().value = 0.2f + Temps01;
					}
					
					if(GameObject.Find("UI Root (2D)/Camera/UI_over _success/exp_player02/BLOOD").GetComponent<UISlider>() != null)
					{
						GameObject.Find("UI Root (2D)/Camera/UI_over _success/exp_player02/BLOOD").GetComponent<UISlider>().value = 0.2f + Temps01;
					}
					
					if(GameObject.Find("UI Root (2D)/Camera/UI_over _success/exp_player03/BLOOD").GetComponent<UISlider>() != null)
					{
						GameObject.Find("UI Root (2D)/Camera/UI_over _success/exp_player03/BLOOD").GetComponent<UISlider>().value = 0.2f + Temps01;
					}
					if(Temps01 >= 0.8f){
						holdOnTime = false;
					}
				}
			}
		}
		if(GameObject.Find("UI Root (2D)/Camera/UI_over _fail") != null && holdOnTime)
		{
			Temps += Time.deltaTime;
			if(Temps > 1.0f && WaitTime)
			{
				Temps = 0;
				WaitTime = false;
			}
			if(!WaitTime)
			{	Temps01 += Time.deltaTime/1.5f*0.4f;
				if(GameObject.Find("UI Root (2D)/Camera/UI_over _fail/exp_player01/BLOOD").GetComponent<UISlider>() != null)
				{
					GameObject.Find("UI Root (2D)/Camera/UI_over _fail/exp_player01/BLOOD").GetComponent<UISlider>().value = 0.2f + Temps01;
				}
				
				if(GameObject.Find("UI Root (2D)/Camera/UI_over _fail/exp_player02/BLOOD").GetComponent<UISlider>() != null)
				{
					GameObject.Find("UI Root (2D)/Camera/UI_over _fail/exp_player02/BLOOD").GetComponent<UISlider>().value = 0.2f + Temps01;
				}
				
				if(GameObject.Find("UI Root (2D)/Camera/UI_over _fail/exp_player03/BLOOD").GetComponent<UISlider>() != null)
				{
					GameObject.Find("UI Root (2D)/Camera/UI_over _fail/exp_player03/BLOOD").GetComponent<UISlider>().value = 0.2f + Temps01;
				}
				if(Temps01 >= 0.4f){
					holdOnTime = false;
				}
			}
		}
		if(Input.GetMouseButtonDown(0))
		{
			Camera rayCam = GameObject.Find("UI Root (2D)/Camera").GetComponent<Camera>();
			Ray ray = rayCam.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if (Physics.Raycast(ray, out hit, Mathf.Infinity))
			{
				// Same replacement as ClickPassSuccess: destroys the success panel and
				// instantiates UI_reward under the camera, renamed so the path lookups above find
				// it.
				if(hit.collider.name == "Button" && GameObject.Find("UI Root (2D)/Camera/UI_over _success") != null)
				{
					GameObject.Destroy(GameObject.Find("UI Root (2D)/Camera/UI_over _success"));
					GameObject temp = ResourceManager.instance.Load("UI/UI_reward",typeof (GameObject)) as GameObject;
					GameObject newTemp = GameObject.Instantiate(temp, Vector3.zero,temp.transform.rotation) as GameObject;
					MonoSingleton<AssetBundleLoadMgr>.instance.Unload("UI/UI_reward");
					newTemp.transform.parent = GameObject.Find("UI Root (2D)/Camera").transform;
					newTemp.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
					newTemp.transform.localPosition = new Vector3(0,0,0);
					newTemp.name = "UI_reward";
				}
				// Any collider whose name contains "card0" counts as a card; the first pick flips
				// to "card03", and the other cards are turned after a delay.
				if(hit.collider.name.Contains("card0") == true && CardName == string.Empty)
				{
					IsDoRegard = true;
					Debuger.Log(hit.collider.name + "<<<hit.collider.name");
					UISprite sprite =  hit.collider.gameObject.GetComponentInChildren<UISprite>();
					sprite.spriteName = "card03";
					CardName = hit.collider.name ;
					StartCoroutine(BackCard());
				}
			}
		}
	}
	
	/// <summary>
	/// After one second, sets the "Sprite (card01)" child of each card from card01 to card06,
	/// except the picked one, to "card02"; missing cards are skipped.
	/// </summary>
	IEnumerator BackCard ()
	{
		yield return new WaitForSeconds(1.0f);
		for(int i = 0; i < 6; i++)
		{
			if(CardName != "card0" + (i+1).ToString())
			{
				if(GameObject.Find("UI Root (2D)/Camera/UI_reward/card0" + (i+1).ToString() + "/Sprite (card01)") != null )
				{
					GameObject.Find("UI Root (2D)/Camera/UI_reward/card0" + (i+1).ToString() + "/Sprite (card01)").GetComponent<UISprite>().spriteName = "card02";
				}
			}
		}
	}
	
	public void ClickPassSuccess ()
	{
		if(GameObject.Find("UI Root (2D)/Camera/UI_over _success") != null)
		{
			GameObject.Destroy(GameObject.Find("UI Root (2D)/Camera/UI_over _success"));
			GameObject temp = ResourceManager.instance.Load("UI/UI_reward",typeof (GameObject)) as GameObject;
			GameObject newTemp = GameObject.Instantiate(temp, Vector3.zero,temp.transform.rotation) as GameObject;
			MonoSingleton<AssetBundleLoadMgr>.instance.Unload("UI/UI_reward");
			newTemp.transform.parent = GameObject.Find("UI Root (2D)/Camera").transform;
			newTemp.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
			newTemp.transform.localPosition = new Vector3(0,0,0);
			newTemp.name = "UI_reward";
		}
	}
	
	int GetStarsNumber()
	{
		int StarNumber =  0;
		
		// Counts the true flags among FirstStar, SecondStar and ThirdStar, giving 0 to 3.
		StarCondision starCondition = GameObject.Find("LevelManager").GetComponent<StarCondision>();

		if(starCondition.FirstStar)
		{
			StarNumber++;
		}
		if(starCondition.SecondStar)
		{
			StarNumber++;
		}
		if(starCondition.ThirdStar)
		{
			StarNumber++;
		}
		return StarNumber;
	}
	
	public void ClickPlayAgain()
	{
		// Reloads the scene named by GameControl, which restarts the level.
		Application.LoadLevel(MonoSingleton<GameControl>.instance.sceneName);
	}
	public void ClickBack()
	{
		Application.LoadLevel("MainGui");
	}
}
