/*
 * Drives the bag screen. A grid of 16 bag slots lists equipment for which
 * HeroDataManager.IsHeroHasEquipment returns false. Six slot icons show the gear and stats of the
 * hero selected in BottomPanel. Clicks move a small state machine held in eqpState: a bag item
 * click opens the info panel, the panel button then arms the six hero slots, and a slot click
 * writes the item id into that slot, saves and refreshes both views. Clicking a filled hero slot
 * shows its item with the unload label, and the button then writes "999999" into that slot. The
 * ChangeHeroItem message redraws the hero slots and resets the state to 0.
 */
using UnityEngine;
using System.Collections.Generic;

public class BagPanel : MonoBehaviour
{
    public UIGrid equipmentGrid;

    public UIDraggableCamera dragCamera;

    /// <summary>
    /// The six hero equipment slots. Their GameObject names, icon_01 to icon_06, are parsed in
    /// OnClickHeroEquiptItem to pick the EID1 to EID6 property, so renaming them breaks the slot
    /// mapping.
    /// </summary>
    public UISprite icon_01;
    public UISprite icon_02;
    public UISprite icon_03;
    public UISprite icon_04;
    public UISprite icon_05;
    public UISprite icon_06;
    /// <summary>
    /// Id of the item whose details are shown. SetEquipmentInfo sets it, and the equip step in
    /// OnClickHeroEquiptItem writes it into the clicked hero slot.
    /// </summary>
    private string currentEqpId;
    /// <summary>
    /// Slot number "1" to "6" of the hero slot last opened with a filled item. UnloadEquiptment
    /// reads it to choose which EID property to overwrite.
    /// </summary>
    private string currentHeroEqpId;

    public UIPlayTween equipmentInfoTween;

    public UILabel equipmentInfo;

    public UILabel equipmentName;

    public UILabel equipmentLv;

    public UISprite equipmentIcon;

    public UILabel eqpButtonLabel;

    public UILabel ALabel;
    public UILabel MALabel;

    public UILabel DLabel;
    public UILabel MDLabel;

    public UILabel SpeedLabel;
    public UILabel ASpeedLabel;


    private bool isOnEquipment;

    /// <summary>
    /// Passed back to PageControl.BringBagPanel when the panel closes.
    /// </summary>
    public bool isFromHeroPage;

    private void Awake()
    {
        // Subscribed in Awake and removed in OnDestroy, so the messenger keeps no handler pointing
        // at a destroyed panel.
        Messenger<int>.AddListener("ChangeHeroItem",ChangeHeroItem);
    }

    private void OnDestroy()
    {
        Messenger<int>.RemoveListener("ChangeHeroItem",ChangeHeroItem);
    }

    void Start()
    {
        // Equipment data has to be loaded before the first refresh reads IdDataDic and item
        // properties.
        DataSingleton<EquipmentDataManager>.instance.InitData();
        RefreshEquipmentItems();
        RefreshHeroEquipments();
        // All six slots share one handler, which tells them apart by GameObject name.
        UIEventListener.Get(icon_01.gameObject).onClick = OnClickHeroEquiptItem;
        UIEventListener.Get(icon_02.gameObject).onClick = OnClickHeroEquiptItem;
        UIEventListener.Get(icon_03.gameObject).onClick = OnClickHeroEquiptItem;
        UIEventListener.Get(icon_04.gameObject).onClick = OnClickHeroEquiptItem;
        UIEventListener.Get(icon_05.gameObject).onClick = OnClickHeroEquiptItem;
        UIEventListener.Get(icon_06.gameObject).onClick = OnClickHeroEquiptItem;
    }

    /// <summary>
    /// Called with true when the panel is shown. It hides any open info panel and rebuilds both the
    /// bag list and the hero slots from the current data.
    /// </summary>
    public void OnBringIn(bool isBringIn)
    {
        if (isBringIn)
        {
            equipmentInfoTween.Play(false);
            RefreshEquipmentItems();
            RefreshHeroEquipments();
        }
    }

    //刷新英雄的装备状态
    void RefreshHeroEquipments()
    {
        // The selected hero index from BottomPanel is used directly as the hero id key in
        // HeroDataManager.
        int heroId = MonoSingleton<BottomPanel>.instance.CurrentHeroIndex;
        string eid1 = DataSingleton<HeroDataManager>.instance.GetValueByPropertyName(heroId.ToString(), HeroPropertyName.EID1);
        string eid2 = DataSingleton<HeroDataManager>.instance.GetValueByPropertyName(heroId.ToString(), HeroPropertyName.EID2);
        string eid3 = DataSingleton<HeroDataManager>.instance.GetValueByPropertyName(heroId.ToString(), HeroPropertyName.EID3);
        string eid4 = DataSingleton<HeroDataManager>.instance.GetValueByPropertyName(heroId.ToString(), HeroPropertyName.EID4);
        string eid5 = DataSingleton<HeroDataManager>.instance.GetValueByPropertyName(heroId.ToString(), HeroPropertyName.EID5);
        string eid6 = DataSingleton<HeroDataManager>.instance.GetValueByPropertyName(heroId.ToString(), HeroPropertyName.EID6);

        // Each slot shows the Icon property of the item id stored in that slot.
        icon_01.spriteName = GetIcon(eid1);
        icon_02.spriteName = GetIcon(eid2);
        icon_03.spriteName = GetIcon(eid3);
        icon_04.spriteName = GetIcon(eid4);
        icon_05.spriteName = GetIcon(eid5);
        icon_06.spriteName = GetIcon(eid6);

        //英雄的属性加成
        ALabel.text = DataSingleton<HeroDataManager>.instance.GetHeroPropertyWithEquip(heroId + string.Empty, HeroPropertyName.PAtk);
        MALabel.text = DataSingleton<HeroDataManager>.instance.GetHeroPropertyWithEquip(heroId + string.Empty, HeroPropertyName.MAtk);
        DLabel.text = DataSingleton<HeroDataManager>.instance.GetHeroPropertyWithEquip(heroId + string.Empty, HeroPropertyName.PDef);
        MDLabel.text = DataSingleton<HeroDataManager>.instance.GetHeroPropertyWithEquip(heroId + string.Empty, HeroPropertyName.MDef);
        ASpeedLabel.text = DataSingleton<HeroDataManager>.instance.GetHeroPropertyWithEquip(heroId + string.Empty, HeroPropertyName.ASpeed);
        SpeedLabel.text = DataSingleton<HeroDataManager>.instance.GetHeroPropertyWithEquip(heroId + string.Empty, HeroPropertyName.WSpeed);
    }

    //更新装备icon
    public void RefreshEquipmentItems()
    {
        // The bag has a fixed 16 slots. Unworn items beyond the sixteenth are not shown, because
        // the fill loop below also stops at list.Count.
        int itemCnt = 16;
        var list = equipmentGrid.GetChildList();

        //创建物品Item
        if (list!=null&&list.Count == 0)
        {
            // Slots are created only when the grid has no children yet, which is on the first
            // refresh; later refreshes reuse them.
            for (int i = 0; i < itemCnt; i++)
            {
                CreateItem(i);
            }
        }

        // Unworn ids are split into two lists. Ids containing "9999" go to unLoadIdList and never
        // reach the grid; the rest fill the bag slots.
        List<string> noEquipedIdList = new List<string>();
        List<string> unLoadIdList = new List<string>();
        //查找未装备的
        foreach(string id in DataSingleton<EquipmentDataManager>.instance.IdDataDic.Keys)
        {
            if (DataSingleton<HeroDataManager>.instance.IsHeroHasEquipment(id) == false)
            {
                // UnloadEquiptment writes "999999" into emptied hero slots, and that value
                // contains "9999".
                if (id.Contains("9999"))
                {
                    unLoadIdList.Add(id);
                }
                else
                {
                    noEquipedIdList.Add(id);
                }
            }
        }

        //重置所有物品icon
        list = equipmentGrid.GetChildList();
        // Every slot is cleared first, so a slot whose item was just equipped does not keep its
        // old icon.
        foreach (Transform item in list)
        {
            EquipmentItem eqpItem = item.GetComponent<EquipmentItem>();
            eqpItem.Reset();
        }

        //设置物品的icon  
        for (int i = 0; i < noEquipedIdList.Count && i < list.Count;i++ )  
        {
            // Items fill slots in the key order of IdDataDic. With 20 unworn items, slots 0 to 15
            // get the first 16 and the other 4 are not shown.
            string id = noEquipedIdList[i];
            string icon = DataSingleton<EquipmentDataManager>.instance.GetValueByPropertyName(id, EquipmentPropertyName.Icon);
            EquipmentItem sprite = list[i].GetComponent<EquipmentItem>();
            sprite.SetProperty(id); 
        }

        // Lays out the grid again after children were added or changed.
        equipmentGrid.Reposition();
    }

    void CreateItem(int id)
    {
        Object prefab = MonoSingleton<ResourceManager>.instance.Load("UI/bag/eqItem", typeof(GameObject), false, false);

        GameObject go = Object.Instantiate(prefab) as GameObject;
        MonoSingleton<AssetBundleLoadMgr>.instance.Unload("UI/bag/eqItem");

        // Parented under the grid with an identity local transform, so UIGrid.Reposition can place
        // it.
        go.transform.parent = equipmentGrid.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        go.transform.localRotation = Quaternion.identity;
        // The name only carries the index; clicks read the item id from EquipmentItem, not from
        // the name.
        go.name = "equipmentItem"+id; 
        

        // Lets a drag on a slot scroll the bag through the shared draggable camera.
        go.GetComponent<UIDragCamera>().draggableCamera = dragCamera;
        UIEventListener.Get(go).onClick = OnClickBagItem;
    }

    /// <summary>
    /// Selecting a bag item enters state 1 and turns the panel button into the equip action. A
    /// reset slot (id null) closes the info panel and returns to state 0.
    /// </summary>
    void OnClickBagItem(GameObject item)
    {
        // Clears the slot markers in case an earlier equip step left them on.
        ShowHeroEqpClickIcon(false);
        string id = item.GetComponent<EquipmentItem>().id;

        //没有装备的暂时不点击
        if(id == null)
        {
            // Cleared so no earlier selection can be written into a hero slot from this empty
            // click.
            currentEqpId = null;
            equipmentInfoTween.Play(false);
            eqpState = 0;
            return;
        }
        equipmentInfoTween.Play(true);
        SetEquipmentInfo(id);
        eqpState = 1;
        // The same button label is switched between the equip and unload keys, matching the branch
        // OnClickEquipBtn will take.
        eqpButtonLabel.text = DataSingleton<LocalizationMgr>.instance.GetValue("装 备");
    }
    
    /// <summary>
    /// Fills the info panel from the item's properties and records the item as currentEqpId, which
    /// both the equip and unload flows use. Each line is a localization format string with the raw
    /// property value substituted for {0}.
    /// </summary>
    void SetEquipmentInfo(string eid)
    {
        currentEqpId = eid;

        string atk = DataSingleton<LocalizationMgr>.instance.GetValue("生命 +{0}",DataSingleton<EquipmentDataManager>.instance.GetValueByPropertyName(eid, EquipmentPropertyName.Hp));
        atk += DataSingleton<LocalizationMgr>.instance.GetValue("\n攻击速度 +{0}", DataSingleton<EquipmentDataManager>.instance.GetValueByPropertyName(eid, EquipmentPropertyName.ASpeed));
        atk += DataSingleton<LocalizationMgr>.instance.GetValue("\n攻击 +{0}", DataSingleton<EquipmentDataManager>.instance.GetValueByPropertyName(eid, EquipmentPropertyName.PAtk));
        atk += DataSingleton<LocalizationMgr>.instance.GetValue("\n暴击 +{0}", DataSingleton<EquipmentDataManager>.instance.GetValueByPropertyName(eid, EquipmentPropertyName.PCrit));
        atk += DataSingleton<LocalizationMgr>.instance.GetValue("\n防御 +{0}", DataSingleton<EquipmentDataManager>.instance.GetValueByPropertyName(eid, EquipmentPropertyName.PDef));
        atk += DataSingleton<LocalizationMgr>.instance.GetValue("\n闪避 +{0}", DataSingleton<EquipmentDataManager>.instance.GetValueByPropertyName(eid, EquipmentPropertyName.MDodge));
        atk += DataSingleton<LocalizationMgr>.instance.GetValue("\n魔法攻击 +{0}", DataSingleton<EquipmentDataManager>.instance.GetValueByPropertyName(eid, EquipmentPropertyName.MAtk));
        atk += DataSingleton<LocalizationMgr>.instance.GetValue("\n魔法防御 +{0}", DataSingleton<EquipmentDataManager>.instance.GetValueByPropertyName(eid, EquipmentPropertyName.MDef));
        atk += DataSingleton<LocalizationMgr>.instance.GetValue("\n移动速度 +{0}", DataSingleton<EquipmentDataManager>.instance.GetValueByPropertyName(eid, EquipmentPropertyName.WSpeed)); 
        equipmentInfo.text = atk;
        equipmentName.text = DataSingleton<EquipmentDataManager>.instance.GetValueByPropertyName(eid, EquipmentPropertyName.Name);
        equipmentIcon.spriteName = DataSingleton<EquipmentDataManager>.instance.GetValueByPropertyName(eid, EquipmentPropertyName.Icon);
    }

    private string GetIcon(string id)
    {
        return DataSingleton<EquipmentDataManager>.instance.GetValueByPropertyName(id, EquipmentPropertyName.Icon);
    }

    //用于装备英雄装备的状态，装备的状态的时候点击是直接装备的
    // 0 英雄装备无物品 1 没装备的物品，准备装备  2 英雄装备已有物品，准备装上物品 
    // 3 英雄装备里有物品，点击让该物品进入物品状态
    private int eqpState = 0;
    /// <summary>
    /// Handles a click on one of the six hero slots. In state 2 it writes currentEqpId into the
    /// clicked slot, saves, returns to state 0 and redraws; for example, clicking icon_04 sets EID4
    /// to the chosen bag item. In any other state it reads the item in that slot, and either closes
    /// the panel for an empty slot or shows the item and enters state 3.
    /// </summary>
    public void OnClickHeroEquiptItem(GameObject item)
    {
        ShowHeroEqpClickIcon(false);

        int heroId = MonoSingleton<BottomPanel>.instance.CurrentHeroIndex;

        string clickEqpId = item.name;
        // Turns icon_04 into "4", the slot number used by the switch below and kept for unloading.
        string clickheroEqpNum = clickEqpId.Replace("icon_0", string.Empty);
        if (eqpState == 2)
        {
            if (clickEqpId == "icon_01")
            {
                DataSingleton<HeroDataManager>.instance.SetPropertyValue(heroId.ToString(), HeroPropertyName.EID1, currentEqpId);
            }
            else if (clickEqpId == "icon_02")
            {
                DataSingleton<HeroDataManager>.instance.SetPropertyValue(heroId.ToString(), HeroPropertyName.EID2, currentEqpId);
            }
            else if (clickEqpId == "icon_03")
            {
                DataSingleton<HeroDataManager>.instance.SetPropertyValue(heroId.ToString(), HeroPropertyName.EID3, currentEqpId);
           }
            else if (clickEqpId == "icon_04")
            {
                DataSingleton<HeroDataManager>.instance.SetPropertyValue(heroId.ToString(), HeroPropertyName.EID4, currentEqpId);
            }
            else if (clickEqpId == "icon_05")
            {
                DataSingleton<HeroDataManager>.instance.SetPropertyValue(heroId.ToString(), HeroPropertyName.EID5, currentEqpId);
            }
            else if (clickEqpId == "icon_06")
            {
                DataSingleton<HeroDataManager>.instance.SetPropertyValue(heroId.ToString(), HeroPropertyName.EID6, currentEqpId);

            }

            // Persists the new assignment, then closes the panel and redraws the bag (the item
            // leaves it) and the hero slots and stats.
            DataSingleton<HeroDataManager>.instance.SaveData();
            equipmentInfoTween.Play(false);
            eqpState = 0;
            RefreshEquipmentItems();
            RefreshHeroEquipments();
        }
        else if (eqpState == 0 || eqpState == 1 || eqpState == 3)
        {
            // Keeps "0" if the name matches no case, and "0" is treated as an empty slot below.
            string eqpid   = "0";
            switch (clickheroEqpNum)
            {
                case "1":
                    eqpid = DataSingleton<HeroDataManager>.instance.GetValueByPropertyName(heroId + string.Empty, HeroPropertyName.EID1);
                    break;
                case "2":
                    eqpid = DataSingleton<HeroDataManager>.instance.GetValueByPropertyName(heroId + string.Empty, HeroPropertyName.EID2);
                    break;
                case "3":
                    eqpid = DataSingleton<HeroDataManager>.instance.GetValueByPropertyName(heroId + string.Empty, HeroPropertyName.EID3);
                    break;
                case "4":
                    eqpid = DataSingleton<HeroDataManager>.instance.GetValueByPropertyName(heroId + string.Empty, HeroPropertyName.EID4);
                    break;
                case "5":
                    eqpid = DataSingleton<HeroDataManager>.instance.GetValueByPropertyName(heroId + string.Empty, HeroPropertyName.EID5);
                    break;
                case "6":
                    eqpid = DataSingleton<HeroDataManager>.instance.GetValueByPropertyName(heroId + string.Empty, HeroPropertyName.EID6);
                    break;
            }

            // A null, empty or "0" id, or the "999999" written by UnloadEquiptment, means nothing
            // can be shown, so the panel closes.
            if (string.IsNullOrEmpty(eqpid) || eqpid == "0" || eqpid.Contains("9999"))
            {
                equipmentInfoTween.Play(false);
                eqpState = 0;
                return;
            }

            // The button now reads as unload, and state 3 makes OnClickEquipBtn call
            // UnloadEquiptment.
            eqpButtonLabel.text = DataSingleton<LocalizationMgr>.instance.GetValue("卸 下");
            SetEquipmentInfo(eqpid);
            equipmentInfoTween.Play(true);
            eqpState = 3;
            currentHeroEqpId = clickheroEqpNum;
        }

        
    }

    //点击blank处状态总置0
    public void OnClickBlank()
    {
        equipmentInfoTween.Play(false);
        ShowHeroEqpClickIcon(false);
        eqpState = 0;
    }

    /// <summary>
    /// The panel's single button acts by state. From state 1 it arms the hero slots for equipping
    /// (state 2) and shows their click markers. From state 3 it unloads the shown item. In states 0
    /// and 2 it does nothing.
    /// </summary>
    public void OnClickEquipBtn()
    {
        //现在是没有装备的物品的状态,此时点击装备就准备装备到英雄装备栏位
        if (eqpState == 1)
        {
            eqpState = 2;
            ShowHeroEqpClickIcon(true);
        }
            //英雄装备里有物品,此时点击卸下装备
        else if (eqpState == 3)
        {
            // The state is reset before unloading, so a second button press does nothing.
            eqpState = 0;
            //卸载装备
            UnloadEquiptment();
        }
    }

    //点击卸下装备
    void UnloadEquiptment()
    {
        // Writes "999999" into the slot named by currentHeroEqpId. The panel treats that value as
        // empty both in the bag split and in slot clicks. Afterwards it saves, rebuilds the bag
        // and hero views, and closes the info panel.
        Debuger.Log("currentHeroEqpId:"+currentHeroEqpId);
        Debuger.Log("currentEqpId:" + currentEqpId);
        string heroId = MonoSingleton<BottomPanel>.instance.CurrentHeroIndex + string.Empty;
        Debuger.Log("heroId:"+heroId);
        if (currentHeroEqpId == "1")
        {
            DataSingleton<HeroDataManager>.instance.SetPropertyValue(heroId, HeroPropertyName.EID1, "999999");
        }
        else if (currentHeroEqpId == "2")
        {
            DataSingleton<HeroDataManager>.instance.SetPropertyValue(heroId, HeroPropertyName.EID2, "999999");
        }
        else if (currentHeroEqpId == "3")
        {
            DataSingleton<HeroDataManager>.instance.SetPropertyValue(heroId, HeroPropertyName.EID3, "999999");
        }
        else if (currentHeroEqpId == "4")
        {
            DataSingleton<HeroDataManager>.instance.SetPropertyValue(heroId, HeroPropertyName.EID4, "999999");
        }
        else if (currentHeroEqpId == "5")
        {
            DataSingleton<HeroDataManager>.instance.SetPropertyValue(heroId, HeroPropertyName.EID5, "999999");
        }
        else if (currentHeroEqpId == "6")
        {
            DataSingleton<HeroDataManager>.instance.SetPropertyValue(heroId, HeroPropertyName.EID6, "999999");
        }
        // Saved before the redraw, so the data on disk matches what the views show.
        DataSingleton<HeroDataManager>.instance.SaveData();
        RefreshEquipmentItems();
        RefreshHeroEquipments();
        equipmentInfoTween.Play(false);
    }

    //显示右方出现的英雄装备icon的点击icon图片
    void ShowHeroEqpClickIcon(bool isShow)
    {
        // Each slot icon carries a HeroEqpItem that draws its own click marker.
        icon_01.GetComponent<HeroEqpItem>().ShowClickIcon(isShow);
        icon_02.GetComponent<HeroEqpItem>().ShowClickIcon(isShow);
        icon_03.GetComponent<HeroEqpItem>().ShowClickIcon(isShow);
        icon_04.GetComponent<HeroEqpItem>().ShowClickIcon(isShow);
        icon_05.GetComponent<HeroEqpItem>().ShowClickIcon(isShow);
        icon_06.GetComponent<HeroEqpItem>().ShowClickIcon(isShow);
    }

    /// <summary>
    /// Closes the bag through PageControl, passing whether it was opened from the hero page.
    /// </summary>
    public void OnClickBack()
    {
        Debuger.Log("isFromHeroPage");
        MonoSingleton<PageControl>.instance.BringBagPanel(false,isFromHeroPage);
    }

    /// <summary>
    /// Runs when BottomPanel broadcasts a new hero. It redraws only the hero slots and stats, and
    /// drops any pending equip or unload step so it cannot apply to the new hero.
    /// </summary>
    private void ChangeHeroItem(int heroId)
    {
        RefreshHeroEquipments();
        equipmentInfoTween.Play(false);
        eqpState = 0;
    }
}
