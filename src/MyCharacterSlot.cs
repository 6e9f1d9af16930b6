/*
 * Draws one character in the list. The slot starts hidden and becomes active when SetData gives it
 * data. UpdateUI runs Refresh and the base drawing once, then skips until isInit_ is cleared by
 * SetData or by a level-up event for the same csn. Refresh chooses which markers to show from the
 * current lobby scene. A click clears the new flag and dispatches a click event.
 */
using UnityEngine;


public class MyCharacterSlot : CharacterSlotBase
{
	public UISprite newSprite;
	public GameObject disabledObject;
	public bool isInit_ = false;
	
	/// <summary>
	/// Hides the markers and the slot itself, so the slot stays inactive until SetData activates
	/// it.
	/// </summary>
	protected override void Awake()
	{
		base.Awake();
		newSprite.gameObject.SetActive(false);
		disabledObject.SetActive(false);
		gameObject.SetActive(false);
	}
	
	void Start () 
	{
		SingletonMono<EventManager>.Instance.addEventListener(CustomEventObj.UI_RANDOM_LEVELUP, this.gameObject, "UpdateLevel");
		SingletonMono<EventManager>.Instance.addEventListener(CustomEventObj.UI_SELL_CHARACTER, this.gameObject, "Destroy");
	}
	
	void OnEnable()
	{
		// Skips Refresh when the slot is enabled before it has data.
		if ( data_ == null )
		{
			return;
		}
		
		Refresh();
	}

	void Destroy( CustomEventObj evt )
	{		
		int csn = (int)evt.arguments["csn"];
		// Every slot receives the sell event, and only the slot whose csn matches asks the list to
		// remove its GameObject.
		if ( csn == data_.csn )
		{
			CustomEventObj evt2 = new CustomEventObj(CustomEventObj.UI_REPOSITION_CHARACTERLIST);
			evt2.arguments.Add("objectToDelete", gameObject);
		    SingletonMono<EventManager>.Instance.dispatchEvent (evt2);
		}
	}

	private void Refresh()
	{
		// In Enchant, the label shows a select mark when this character is the source slot's
		// character. The return skips the in-use and new markers.
		if ( LobbySceneBase.IsCurrentScene(LobbyScene.Enchant) )
		{
			bool isCharacterChanged = (EnchantMain.instance.sourceSlot.data != null && EnchantMain.instance.sourceSlot.data.csn == data_.csn );
			var label = labelObject.GetComponent<UISprite>();
			label.spriteName = "ico_select";
			labelObject.SetActive(isCharacterChanged);
			return;
		}

		if ( LobbySceneBase.IsCurrentScene(LobbyScene.UserInfo) )
		{
			var isUsingCharacter = IsUsingCharacter();
			labelObject.SetActive(isUsingCharacter);
			return;		
		}

		{
			var isUsingCharacter = IsUsingCharacter();
			labelObject.SetActive(isUsingCharacter);
            // The disabled overlay is updated only for characters that are not in use.
            if (isUsingCharacter == false)
		    {
			    disabledObject.SetActive(IsDisabledCharacter());
            }

		    newSprite.gameObject.SetActive(data.isNew);
		    return;            
        }
	}
		

	void UpdateLevel( CustomEventObj evt )
	{
		int csn = (int)evt.arguments["csn"];
		// A level-up for this csn clears isInit_, so UpdateUI redraws instead of returning early.
		if ( csn == data_.csn )
		{
			isInit_ = false;
			UpdateUI();
		}
	}
	
	public override void SetData( CharacterData data )
	{
		isInit_ = false;
		data_ = data;
		gameObject.SetActive(true);
	}
	
	void OnVisible( bool visible )
	{
		if ( visible == true )
			UpdateUI();
	}
	
	protected override void UpdateUI()
	{
		// Repeated OnVisible calls cost nothing after the first full draw, until isInit_ is
		// cleared again.
		if ( isInit_ == true )
			return;

		Refresh();		
        base.UpdateUI();		
		isInit_ = true;
	}
	
	private bool IsUsingCharacter()
	{
		return UserInfoMain.instance.GetUsingSlot(data_.csn) != 0;
	}
	
	private bool IsDisabledCharacter()
	{
		return false;
	}
	
	void OnClick()
	{
		data.isNew = false;
		newSprite.gameObject.SetActive(false);
		
		CustomEventObj evt = new CustomEventObj(CustomEventObj.UI_CLICK_CHARACTER);
		evt.arguments.Add("data", data_);
		evt.arguments.Add("scene", LobbySceneBase.GetCurrentScene() );
		SingletonMono<EventManager>.Instance.dispatchEvent (evt);
	}
}
