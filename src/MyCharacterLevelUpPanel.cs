/*
 * Holds the before and after stat labels and the sound for a level-up panel. When the panel is
 * disabled, it turns touch back on for the UI cameras it switched off.
 */
using UnityEngine;
using System.Collections.Generic;

public class MyCharacterLevelUpPanel : MonoBehaviour {
	public UILabel prevLvLabel;
	public UILabel prevHpLabel;
	public UILabel prevAtkLabel;
	public UILabel prevDefLabel;
	public UILabel afterLvLabel;
	public UILabel afterHpLabel;
	public UILabel afterAtkLabel;
	public UILabel afterDefLabel;
	public UILabel descLabel;
	public AudioClip levelupAudio;
	
	void Awake() {

	}

	void OnDisable ()
	{
		EnableCollision(true);
	}

	private List<UICamera> cameraList_ = new List<UICamera>();
	/// <summary>
	/// With false, it turns off touch on every other UICamera that had it on and records those
	/// cameras. With true, it turns touch back on only for the recorded cameras.
	/// </summary>
	private void EnableCollision( bool enable )
	{
		if ( enable == false )
		{
			UICamera myCamera = GetComponent<UICamera>();
			cameraList_.Clear();
			UICamera[] list = FindObjectsOfType(typeof(UICamera)) as UICamera[];
			foreach ( UICamera each in list )
			{
				if ( each == myCamera )
				{
					continue;	
				}

				if ( each.useTouch == true )
				{
					each.useTouch = false;
					cameraList_.Add(each);					
				}
			}
		}
		else
		{
			foreach ( UICamera camera in cameraList_ )
			{
				camera.useTouch = true;
			}
		}
	}
}
