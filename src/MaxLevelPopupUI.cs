/*
 * Shows a popup that steps through a queue of character names, one per close click, and hides once
 * the queue is empty. The static instance getter finds a popup already in the scene or builds one
 * from the UI prefab. Either way the popup starts hidden. AddCharacter fills the queue that
 * ClickClose empties from the front.
 */
using UnityEngine;
using System.Collections.Generic;

public class MaxLevelPopupUI : MonoBehaviour {
	static MaxLevelPopupUI instance_;
	public static MaxLevelPopupUI instance {
		get {
			if (null == instance_)
			{
				instance_ = FindObjectOfType(typeof(MaxLevelPopupUI)) as MaxLevelPopupUI;
				if (null == instance_)
				{
					// Runs only when no popup exists in the scene, so a scene copy takes priority
					// over a new one from the prefab.
					GameObject prefab = ResourceManager.instance.Load("UI/MaxLevelPopupUI", typeof(GameObject), false, false) as GameObject;
					GameObject obj = Instantiate(prefab,Vector3.zero,Quaternion.identity) as GameObject;
					// Instantiate has already made the scene copy, so the loaded prefab entry for
					// this path can be unloaded here.
					AssetBundleLoadMgr.instance.Unload("UI/MaxLevelPopupUI");
					instance_ = obj.GetComponent<MaxLevelPopupUI>();

				}

				// Runs only when the cached reference was null, so later reads of instance leave
				// the active state as it is.
				instance_.gameObject.SetActive(false);
			}
			return instance_;
		}
	}
	
	private List<int> characterList_ = new List<int>();
	
	public UICamera rootCamera;
	public UILabel nameLabel;
	
	void Start () {
	}
	
	void ClickClose()
	{
		// With two names queued, the first two clicks show them in order and the third click hides
		// the popup.
		if ( characterList_.Count == 0 )
		{
			Hide();	
		}
		else
		{
			nameLabel.text = CharacterDataManager.GetCharacterName(characterList_[0]);
			characterList_.RemoveAt(0);
		}
	}
	
	public void AddCharacter( int character )
	{
		characterList_.Add(character);
	}
	
	public void Hide()
	{
		// Returns early on a popup that is already hidden, so EnableCollision is not called again.
		if ( gameObject.activeSelf == false )
			{
				return;
			}
		EnableCollision(true);
		gameObject.SetActive(false);
	}
	
	private List<UICamera> cameraList_ = new List<UICamera>();
	private void EnableCollision( bool enable )
	{
		if ( enable == false )
		{
			cameraList_.Clear();
			UICamera[] list = FindObjectsOfType(typeof(UICamera)) as UICamera[];
			foreach ( UICamera each in list )
			{
				if ( each == rootCamera )
				{
					continue;	
				}
			}
		}
		else
		{
			foreach ( UICamera camera in cameraList_ )
			{
				if ( null != camera )
				{
				}
			}
		}
	}
}
