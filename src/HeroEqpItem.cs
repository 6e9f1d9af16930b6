/*
 * Equipment icon slot whose highlight sprite is hidden at start and toggled by ShowClickIcon;
 * SetProperty sets the icon from equipment data.
 */
using UnityEngine;

public class HeroEqpItem : MonoBehaviour
{
    public UISprite icon;
    public UISprite clickIcon;

    void Start()
    {
        clickIcon.enabled = false;
    }

    public void ShowClickIcon(bool isShow)
    {
        clickIcon.enabled = isShow;
    }

    public void SetProperty(string eid)
    {
        icon.spriteName = DataSingleton<EquipmentDataManager>.instance.GetValueByPropertyName(eid, EquipmentPropertyName.Icon);
    }
}
