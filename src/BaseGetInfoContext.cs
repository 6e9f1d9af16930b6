/*
 * Builds the display data for one source entry, chosen by the inherited CID. IDs shorter than five
 * characters are read as modules from ModuleMgr, and longer ones as scenes from SceneTypeMgr. Init
 * fills the bindable properties the UI reads. It also decides IsOpen, from the player's page
 * access for a module or from the win state of a scene's prerequisite points. The base class runs
 * Init whenever ID or CID changes to a non-empty value, and OnClickGet later navigates to GoToPage
 * only while IsOpen is true.
 */
using UnityEngine;
using EZData;
using System.Collections.Generic;

public class BaseGetInfoContext : BaseUnitContext {

    /// <summary>
    /// Each Property below is bound by the UI, and the matching plain property just reads or writes
    /// its value.
    /// </summary>
    private readonly Property<string> _privateNameProperty = new Property<string> ();
    public Property<string> NameProperty { get { return _privateNameProperty; } }
    public string Name {
        get { return NameProperty.GetValue (); }
        set { NameProperty.SetValue (value);}
    }

    private readonly Property<string> _privateGetTypeProperty = new Property<string> ();
    public Property<string> GetTypeProperty { get { return _privateGetTypeProperty; } }
    public string GetType {
        get { return GetTypeProperty.GetValue (); }
        set { GetTypeProperty.SetValue (value);}
    }

    private readonly Property<string> _privateAmountTipProperty = new Property<string> ();
    public Property<string> AmountTipProperty { get { return _privateAmountTipProperty; } }
    public string AmountTip {
        get { return AmountTipProperty.GetValue (); }
        set { AmountTipProperty.SetValue (value);}
    }

    private readonly Property<string> _privateDescriptProperty = new Property<string> ();
    public Property<string> DescriptProperty { get { return _privateDescriptProperty; } }
    public string Descript {
        get { return DescriptProperty.GetValue (); }
        set { DescriptProperty.SetValue (value);}
    }

    /// <summary>
    /// IsOpen gates OnClickGet and is recomputed on every Init.
    /// </summary>
    private readonly Property<bool> _privateIsOpenProperty = new Property<bool> ();
    public Property<bool> IsOpenProperty { get { return _privateIsOpenProperty; } }
    public bool IsOpen {
        get { return IsOpenProperty.GetValue (); }
        set { IsOpenProperty.SetValue (value);}
    }

    private readonly Property<string> _privateIconProperty = new Property<string> ();
    public Property<string> IconProperty { get { return _privateIconProperty; } }
    public string Icon {
        get { return IconProperty.GetValue (); }
        set { IconProperty.SetValue (value);}
    }

    /// <summary>
    /// Module entries take the page name from ModuleMgr, while scene entries get "PageMission&amp;"
    /// followed by the CID, passed as-is to ModuleGuide.GotoPage.
    /// </summary>
    private readonly Property<string> _privateGoToPageProperty = new Property<string> ();
    public Property<string> GoToPageProperty { get { return _privateGoToPageProperty; } }
    public string GoToPage {
        get { return GoToPageProperty.GetValue (); }
        set { GoToPageProperty.SetValue (value);}
    }

    public override void Init ()
    {
        // Length picks the data source: "29" has two characters and takes the module branch, while
        // an ID of five or more characters is looked up as a scene.
        if (CID.Length < 5){//模块
            int level = DataSingleton<UserMgr>.instance.GetLevel ();
            Descript = DataSingleton<ModuleMgr>.instance._GetValueByPropertyName (CID, ModuleKey.descript + "");
            Name = DataSingleton<ModuleMgr>.instance._GetValueByPropertyName (CID, ModuleKey.name + "");
            // Module entries have no type or remaining-count text, so both are cleared and nothing
            // from an earlier Init stays on screen.
            GetType = string.Empty;
            AmountTip = string.Empty;
            Icon = DataSingleton<ModuleMgr>.instance._GetValueByPropertyName (CID, ModuleKey.icon + "");
            GoToPage = DataSingleton<ModuleMgr>.instance._GetValueByPropertyName (CID, ModuleKey.pageName + "");
            // The entry is open only when a MainPageMgr instance exists and its IsPageInLevel
            // check passes for GoToPage; without that instance the entry is closed.
            IsOpen = MonoSingleton<MainPageMgr>.IsExist()? MonoSingleton<MainPageMgr>.instance.IsPageInLevel (GoToPage,false):false;
            // Modules "23" and "24" are always closed here, and "29" is closed while the user's
            // guild name is empty.
            if((CID == "23" || CID == "24") || (CID == "29" && string.IsNullOrEmpty(DataSingleton<UserMgr>.instance.GetValue(UserKey.guildName.ToString ())))){
                IsOpen = false;
            }
        }else{//副本类型
            // attrDic holds the scene's columns keyed by SceneTypeKey names, and a CID missing
            // from the table is logged.
            Dictionary<string,string> attrDic = DataSingleton<SceneTypeMgr>.instance.GetValuesById (CID);
            if(attrDic == null){
                Debuger.LogError ("获取途径中填了不存在关卡ID：" + CID);
            }
            Name = attrDic [SceneTypeKey.chapterName.ToString ()];
            // The raw scenetype value is only a fallback, since the mission-type branches below
            // replace it with a localized label for Normal, Elite and Nightmare.
            GetType = attrDic [SceneTypeKey.scenetype.ToString ()];
            Icon = attrDic [SceneTypeKey.image.ToString ()];
            Descript = attrDic [SceneTypeKey.name.ToString ()];
            // prePoints lists the scene IDs whose hasWin flag decides IsOpen below.
            string[] prePoints = DataSingleton<SceneTypeMgr>.instance.GetPrePoints (CID);
            UserMissionInfo missionInfo = DataSingleton<UserMgr>.instance.GetMissionInfo (CID);
            AmountTip = string.Empty;
            IsOpen = false;
			MissionType missionType = Tools.GetMissionType(CID);
            if (missionType == MissionType.Normal) {
                GetType = DataSingleton<LocalizationMgr>.instance.GetValue ("普通");
            } else if (missionType == MissionType.Elite) {
                // Elite and Nightmare show remaining attempts as left/max: with times 3 in the
                // table and fightTime 1 in the user's mission info, AmountTip becomes "（2/3）".
                int fightTimeMax = int.Parse (DataSingleton<SceneTypeMgr>.instance._GetValueByPropertyName (CID, SceneTypeKey.times + ""));
                AmountTip = string.Format ("（{0}/{1}）",fightTimeMax - missionInfo.fightTime,fightTimeMax);
                GetType = DataSingleton<LocalizationMgr>.instance.GetValue ("精英");
            } else if (missionType == MissionType.Nightmare) {
                int fightTimeMax = int.Parse (DataSingleton<SceneTypeMgr>.instance._GetValueByPropertyName (CID, SceneTypeKey.times + ""));
                AmountTip = string.Format ("（{0}/{1}）",fightTimeMax - missionInfo.fightTime,fightTimeMax);
                GetType = DataSingleton<LocalizationMgr>.instance.GetValue ("噩梦");
            }
            // The scene opens when every prerequisite except "0" entries has hasWin set. An empty
            // list, or one holding only "0", leaves it open, and the first point not yet won ends
            // the scan.
            bool isAllPass = true;
            for(int i = 0;i < prePoints.Length;i++){
                UserMissionInfo preMissionInfo = DataSingleton<UserMgr>.instance.GetMissionInfo (prePoints [i]);
                if(prePoints[i] == "0")
                    continue;
                if (!preMissionInfo.hasWin){
                    isAllPass = false;
                    break;
                }
            }
            IsOpen = isAllPass;
            GoToPage = "PageMission&"+CID;
        }
        // base.Init sets IsShow to true after all fields are filled.
        base.Init ();
    }

    /// <summary>
    /// Clicks on a closed entry do nothing; otherwise ModuleGuide receives the page string built by
    /// Init.
    /// </summary>
    public void OnClickGet(){
        if (!IsOpen)
            return;
        MonoSingleton<ModuleGuide>.instance.GotoPage (GoToPage);
    }

}
