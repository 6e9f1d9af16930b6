/*
 * Shows the icon for an equipment id looked up in the equipment data; Reset clears the id and
 * hides the icon.
 */
using UnityEngine;

public class EquipmentItem : MonoBehaviour
{
	public UISprite icon; 
	public string id;

    public void SetProperty(string eid)
	{
		icon.enabled = true;
		id = eid;
        icon.spriteName = DataSingleton<EquipmentDataManager>.instance.GetValueByPropertyName(eid, EquipmentPropertyName.Icon);
	}
	
	public void Reset()
	{ 
		id = null;
		icon.enabled = false; 
	} 
}
