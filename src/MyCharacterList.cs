/*
 * Keeps a UIGrid of characters. It listens for party changes to refresh the list and for
 * reposition events that remove one slot from the grid.
 */
using UnityEngine;

public class MyCharacterList : MonoBehaviour {
	public GameObject prefab = null;
	public UILabel countLabel;
	
	bool isStarted_ = false;
	bool isSortByLevel_ = true;
	
	void Start () {
		SingletonMono<EventManager>.Instance.addEventListener(CustomEventObj.UI_REPOSITION_CHARACTERLIST, this.gameObject, "Reposition");
		SingletonMono<EventManager>.Instance.addEventListener(CustomEventObj.UI_PARTY_CHANGED, this.gameObject, "UpdateList");

		isStarted_ = true;
		UpdateList();
	}
	
	void OnEnable()
	{
		// Start calls UpdateList itself, so this guard skips the first enable, which comes before
		// Start.
		if ( isStarted_ == false )
			return;	
		
		UpdateList();
	}
	
	void OnDisable()
	{
		GetComponent<UIGrid>().GetChildList().Clear();
	}
	
	void OnBack ()
	{
		isSortByLevel_ = true;
	}
		
	void UpdateList()
	{
	}
	
	void Reposition( CustomEventObj evt )
	{
		// The event must carry the slot GameObject under the key "objectToDelete".
		var targetObject = (GameObject)evt.arguments["objectToDelete"];
		UIGrid grid = GetComponent<UIGrid>();
		grid.RemoveChild(targetObject.transform);
	}
	
	void SortByLevel( bool isActive )
	{
		// Refreshes only when the sort mode actually changes.
		if ( isSortByLevel_ != isActive )
		{
			isSortByLevel_ = isActive;
			UpdateList();
		}
	}
	
	private static int GetUsingSlot(int csn)
	{
		return  0;
	}
}
