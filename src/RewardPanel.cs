/*
 * Fills and animates the post-battle result panel from settlement data. When isWin is set, Start
 * caches the manager singletons, fills the mission texts and stars, then shows the player name,
 * levels, hero portraits, gold, magic stone, experience gains and dropped items, read from
 * InitPlayer.SettleMentObjects and the role tables. For the first 1.5 seconds, Update then moves
 * each experience bar and level label from the stored old experience towards the current total.
 * Hero slots are resolved by searching LevelManager's player objects. PlayAgain, BackToMain and
 * WinGame leave the panel by loading a scene or swapping in a fresh reward prefab.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RewardPanel : MonoSingleton<RewardPanel> {
    //经验条进度条
    public UIProgressBar expBar;
    public UIProgressBar playBar1;
    public UIProgressBar playBar2;
    public UIProgressBar playBar3;
    //任务解锁
    public UILabel labelMission1;
    public UILabel labelMission2;
    public UILabel labelMission3;
    //星级
    public UISprite spriteStar1;
    public UISprite spriteStar2;
    public UISprite spriteStar3;
    //玩家图标文本
    public GameObject Player1Icon;
    public GameObject Player2Icon;
    public GameObject Player3Icon;
    //游戏收获
    public UILabel GoldCoin;
    public UILabel MagicStone;
    public UILabel userExp;
    //道具布局
    public UIGrid EquipGrid;
    //3个玩家等级
    public UILabel HeroLevel1;
    public UILabel HeroLevel2;
    public UILabel HeroLevel3;
    public UILabel UserLevel;
    public UILabel UserNameLable;
    public UserMgr userMgr;
    //获取管理类
    ExpMgr expMgr;
    InitPlayer initPlayer;
    UserRolesMgr Urm;
    LevelManager lm;
	// Use this for initialization
	void Start () {
        // Records when the panel appeared; WinGame ignores calls until three seconds after this
        // moment.
        bringInTime = Time.time;
        userMgr = UserMgr.instance;
        initPlayer = InitPlayer.instance;
        expMgr = ExpMgr.instance;
        Urm = UserRolesMgr.instance;
        lm = LevelManager.instance;
        // The managers must be cached before this branch because every helper it calls reads them.
        // With isWin false, nothing is filled here and Update leaves the bars untouched.
        if(isWin) {
            GetStarsNumber();
            GetAllInformation();
        }
    }

   


    /// <summary>
    /// 通过位置码获得乱号实例后引擎的信息，需要英雄id和key从UserRoleMgr获得数据
    /// </summary>
    /// <param name="Pos"></param>
    /// <param name="UserRoleKey"></param>
    /// <returns></returns>
    string GetUserRoleInformationByPositonCode(int Pos,string UserRoleKey)
    {
        string UserRoleInformation = string.Empty;
        string playerName = string.Empty;
        // Positions 1 to 3 map to the object names Player1 to Player3. Any other Pos leaves the
        // name empty, so only a player object with an empty name could match.
        switch (Pos)
        {
            case 1: playerName = "Player1";
                break;
            case 2: playerName = "Player2";
                break;
            case 3: playerName = "Player3";
                break;
        }
        string userroleId = string.Empty;
        // If several objects share the name, the last one wins. When none matches, userroleId
        // stays empty and the method returns an empty string without querying UserRolesMgr;
        // callers use this to test whether a hero occupies a slot.
        for (int i = 0; i < lm.Players.Length; i++)
        {
            if (lm.Players[i].name == playerName)
            {
                userroleId = lm.Players[i].GetComponentInChildren<AI>().data.heroID;
            }
        }
        if (!string.IsNullOrEmpty(userroleId))
        {
            UserRoleInformation = Urm._GetValueByPropertyName(userroleId, UserRoleKey);
        }
        return UserRoleInformation;

    }


    /// <summary>
    /// Seconds accumulated since the panel started updating; UpdateExpAndLevel uses it as the
    /// animation clock.
    /// </summary>
    float TempTime = 0;
    void Update() {
        if (isWin == true)
        {
            TempTime += Time.deltaTime;
            // Bars and level labels change only while TempTime is at most 1.5 seconds; after that,
            // Update stops touching them.
            if (TempTime <= 1.5f)
            {
                // The user's bar runs from UserOldExp to the current exp stored in UserMgr;
                // int.Parse throws if that stored value is not an integer.
                UpdateExpAndLevel((int)initPlayer.UserOldExp, int.Parse(userMgr.GetValue(UserKey.exp.ToString())), ExpKey.userExp, UserLevel, expBar);//用戶経驗

                if (!string.IsNullOrEmpty(GetUserRoleInformationByPositonCode(1, UserRolesKey.id + ""))) { //武將1
                    UpdateExpAndLevel((int)initPlayer.Player1OldExp, GetHeroTotalExp(1), ExpKey.heroExp, HeroLevel1, playBar1);
                }

                // The second slot shows the hero at position 2, or the hero at position 3 when
                // position 2 is empty. The third slot below shows position 3 whenever it is
                // filled, so with only positions 1 and 3 filled, the position-3 hero drives both
                // slots.
                if (!string.IsNullOrEmpty(GetUserRoleInformationByPositonCode(2, UserRolesKey.id + "")) || !string.IsNullOrEmpty(GetUserRoleInformationByPositonCode(3, UserRolesKey.id + ""))) {  //武將2
                    if (!string.IsNullOrEmpty(GetUserRoleInformationByPositonCode(2, UserRolesKey.id + ""))) //位置是2
                    {
                        UpdateExpAndLevel((int)initPlayer.Player2OldExp, GetHeroTotalExp(2), ExpKey.heroExp, HeroLevel2, playBar2);
                    }
                    else//位置是3
                    { UpdateExpAndLevel((int)initPlayer.Player3OldExp, GetHeroTotalExp(3), ExpKey.heroExp, HeroLevel2, playBar2); }
                }

                //武将3还存在

                if (!string.IsNullOrEmpty(GetUserRoleInformationByPositonCode(3, UserRolesKey.id + "")))
                { UpdateExpAndLevel((int)initPlayer.Player3OldExp, GetHeroTotalExp(3), ExpKey.heroExp, HeroLevel3, playBar3); }


            }
        }
    }

    /// <summary>
    /// 将获得的经验加等级更新到文本和经验栏
    /// </summary>
    /// <param name="OldExp"></param>
    /// <param name="CurrentExp"></param>
    /// <param name="ExpKey"></param>
    /// <param name="LevelLable"></param>
    /// <param name="ExpBar"></param>
    void UpdateExpAndLevel(int OldExp, int CurrentExp, ExpKey expKey, UILabel LevelLable, UIProgressBar ExpBar)
    {
      
        // Experience is interpolated linearly over 1.5 seconds. With OldExp 100, CurrentExp 400
        // and TempTime 0.75, TempExp is 0.5 × 300 + 100 = 250.
        int GiveExp = CurrentExp - OldExp;
        float TempExp = TempTime / 1.5f * GiveExp + OldExp;
        int level = 0;
        // The level comes from the interpolated value, so the label can step up mid-animation as
        // TempExp crosses a level boundary.
        if (expKey == ExpKey.userExp)
        { level = expMgr.GetUserLevel((int)TempExp); }
        if (expKey == ExpKey.heroExp)
        { level = expMgr.GetHeroLevel((int)TempExp); }
        // The total returned for the reached level is subtracted to get the experience within that
        // level. The remainder is divided by GetExpByLevel's amount for the level to give the bar
        // fraction. As float division, a zero divisor yields infinity or NaN rather than an
        // exception.
        int TotalexpByLevel = expMgr.GetTotalExpByType(level, expKey);
        int curExp = (int)TempExp - TotalexpByLevel;
        int exp = expMgr.GetExpByLevel(level, expKey);
        float value = curExp / (float)exp;
        LevelLable.text = "LV" + level;
        ExpBar.value = value;
    }

    protected override void OnRelease() {
    }

    



    /// <summary>
    /// 处理收获信息
    /// </summary>
    void GetAllInformation()
    {
        //获取玩家名字
        string nickName = userMgr.GetValue(UserKey.nickname.ToString());
        //获得玩家经验                   
        string userExp = initPlayer.UserOldExp.ToString();
        //玩家名字赋值
        UserNameLable.text = nickName;   
        //获得玩家等级
        UserLevel.text = "LV" + expMgr.GetUserLevel(int.Parse(userExp));


        //武將1
        if (!string.IsNullOrEmpty(GetUserRoleInformationByPositonCode(1, UserRolesKey.id + "")))
        {

            // Each hero card is filled through children named Sprite_head and label_exp. FindChild
            // returns null if either is missing, and the following GetComponent call then throws.
            UISprite headIcon = Player1Icon.transform.FindChild("Sprite_head").GetComponent<UISprite>();
            headIcon.spriteName = GetHeroIcon(1);
            // Levels shown here come from the old experience, so labels start at the pre-battle
            // level and Update animates them forward.
            HeroLevel1.text = "LV" + expMgr.GetHeroLevel((int)initPlayer.Player1OldExp);
            UILabel expLabel = Player1Icon.transform.FindChild("label_exp").GetComponent<UILabel>();
            // The gain text is the settlement's heroExp entry, or empty when that key is absent.
            expLabel.text = "EXP+" + GetHeroEXP(1);
        }
        else
        {
            // A slot with no hero is hidden rather than left blank.
            Player1Icon.SetActive(false);
        }

        //武將2
        if (!string.IsNullOrEmpty(GetUserRoleInformationByPositonCode(2, UserRolesKey.id + ""))
            ||
            !string.IsNullOrEmpty(GetUserRoleInformationByPositonCode(3, UserRolesKey.id + "")))
        {
            //位置2有武将
            if (!string.IsNullOrEmpty(GetUserRoleInformationByPositonCode(2, UserRolesKey.id + "")))
            {
                UISprite headIg = Player2Icon.transform.FindChild("Sprite_head").GetComponent<UISprite>();
                headIg.spriteName = GetHeroIcon(2);
                UILabel expLabel = Player2Icon.transform.FindChild("label_exp").GetComponent<UILabel>();
                HeroLevel2.text = "LV" + expMgr.GetHeroLevel((int)initPlayer.Player2OldExp);
                expLabel.text = "EXP+" + GetHeroEXP(1);
            }
            else
            {
                UISprite headIg = Player2Icon.transform.FindChild("Sprite_head").GetComponent<UISprite>();
                headIg.spriteName = GetHeroIcon(3);
                HeroLevel2.text =   "LV" + expMgr.GetHeroLevel((int)initPlayer.Player3OldExp);
                UILabel expLabel = Player2Icon.transform.FindChild("label_exp").GetComponent<UILabel>();
                expLabel.text = "EXP+" + GetHeroEXP(1);
            }
        }
        else
        {
            Player2Icon.SetActive(false);
        }

        //武將3
        if (!string.IsNullOrEmpty(GetUserRoleInformationByPositonCode(3, UserRolesKey.id + "")))
        {
            UISprite headIg = Player3Icon.transform.FindChild("Sprite_head").GetComponent<UISprite>();
            headIg.spriteName = GetHeroIcon(3);
            HeroLevel3.text = "LV" + expMgr.GetHeroLevel((int)initPlayer.Player3OldExp);
            UILabel expLabel = Player3Icon.transform.FindChild("label_exp").GetComponent<UILabel>();
            expLabel.text = "EXP+" + GetHeroEXP(1);
        }
        else
        {
            Player3Icon.SetActive(false);
        }
        //获得结算信息显示
        if (initPlayer.SettleMentObjects.ContainsKey("dropGold"))
        {
            // Gold and magic stone labels keep their previous text when the settlement lacks these
            // keys.
            GoldCoin.text = initPlayer.SettleMentObjects["dropGold"].ToString();

        }

        //获得结算信息显示
        if (initPlayer.SettleMentObjects.ContainsKey("magicstone"))
        {
            MagicStone.text = initPlayer.SettleMentObjects["magicstone"].ToString();
        }

     
        // The user's gain uses the settlement's userExp entry.
        this.userExp.text = "EXP+" + GetHeroEXP(2);


        DealWithGetEquipment();
    }


    /// <summary>
    /// 道具处理
    /// </summary>
    void DealWithGetEquipment()
    {
        // Up to five drops are read from the keys dropItem0 to dropItem4, in that order. Missing
        // keys are skipped, so later drops move up to close the gap in both lists, which stay
        // index-aligned.
        int iconCount = 0;
        List<string> iconNameList = new List<string>();
        List<string> numberList = new List<string>();
        Dictionary<string, object> dicSement = new Dictionary<string, object>();
        dicSement = initPlayer.SettleMentObjects;
        if (dicSement.ContainsKey("dropItem0"))
        {
            iconCount++;
            iconNameList.Add(GetEquipIconbyEquipID(dicSement["dropItem0"].ToString()));
            // Each value has the form id|count, and the part after the first '|' becomes the
            // count: a value ending in |3 shows X3. A value without '|' makes the [1] index throw.
            numberList.Add(dicSement["dropItem0"].ToString().Split('|')[1]);
        }
        if (dicSement.ContainsKey("dropItem1"))
        {
            iconCount++;
            iconNameList.Add(GetEquipIconbyEquipID(dicSement["dropItem1"].ToString()));
            numberList.Add(dicSement["dropItem1"].ToString().Split('|')[1]);
        }
        if (dicSement.ContainsKey("dropItem2"))
        {
            iconCount++;
            iconNameList.Add(GetEquipIconbyEquipID(dicSement["dropItem2"].ToString()));
            numberList.Add(dicSement["dropItem2"].ToString().Split('|')[1]);
        }
        if (dicSement.ContainsKey("dropItem3"))
        {
            iconCount++;
            iconNameList.Add(GetEquipIconbyEquipID(dicSement["dropItem3"].ToString()));
            numberList.Add(dicSement["dropItem3"].ToString().Split('|')[1]);
        }
        if (dicSement.ContainsKey("dropItem4"))
        {
            iconCount++;
            iconNameList.Add(GetEquipIconbyEquipID(dicSement["dropItem4"].ToString()));
            numberList.Add(dicSement["dropItem4"].ToString().Split('|')[1]);
        }
        // Grid children are paired with drops by index. Children beyond the number of drops are
        // hidden, and drops beyond the number of children are not shown.
        for (int i = 0; i < EquipGrid.GetChildList().Count; i++)
        {
            if (i < iconCount)
            {
                UISprite iconSprite = EquipGrid.GetChildList()[i].gameObject.GetComponent<UISprite>();
                iconSprite.spriteName = iconNameList[i];
                UILabel iconNumber = EquipGrid.GetChildList()[i].GetComponentInChildren<UILabel>();
                iconNumber.text = "X" + numberList[i];
            }
            else
            {
                EquipGrid.GetChildList()[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 传的equipid会带一个|
    /// </summary>
    /// <param name="equipID"></param>
    /// <returns></returns>
    string GetEquipIconbyEquipID(string equipID)
    {
        string str = string.Empty;
        // Only the first two characters choose the table, and Substring throws for ids shorter
        // than two characters. The part before '|' is the lookup key, and ids with any other
        // prefix return an empty string.
        if (equipID.Substring(0, 2) == "11")
        {
            str = EquipMgr.instance._GetValueByPropertyName(equipID.Split('|')[0], EquipKey.icon.ToString());
        }
        if (equipID.Substring(0, 2) == "12")
        {
            str = ItemMgr.instance._GetValueByPropertyName(equipID.Split('|')[0], ItemKey.image.ToString());
        }
        return str;
    }


    /// <summary>
    /// 获得玩家所获得经验
    /// </summary>
    /// <param name="Types"></param>
    /// <returns></returns>
    string GetHeroEXP(int Types)
    {
        string exp = string.Empty;
        // Types 1 returns heroExp and 2 returns userExp from the settlement; any other value, or a
        // missing key, gives an empty string.
        if (Types == 1)
        {
            if (initPlayer.SettleMentObjects.ContainsKey("heroExp"))
            {
                exp = initPlayer.SettleMentObjects["heroExp"].ToString();
            }
        }
        if (Types == 2)
        {
            if (initPlayer.SettleMentObjects.ContainsKey("userExp"))
            {
                exp = initPlayer.SettleMentObjects["userExp"].ToString();
            }
        }          

        return exp;

    }

    /// <summary>
    /// 获得玩家头像
    /// </summary>
    /// <param name="Pos"></param>
    /// <returns></returns>
    string GetHeroIcon(int Pos)
    {

        string iconSpriteName = string.Empty;
        string userroleId = string.Empty;
        for (int i = 0; i < lm.Players.Length; i++)
        {
            // Unlike GetUserRoleInformationByPositonCode, this matches players by the animation
            // controller's PositionCode rather than by object name. The last match wins, and no
            // match passes an empty id to the lookup below.
            if (lm.Players[i].GetComponentInChildren<AI>()._aniCtrl.PositionCode == Pos)
            {
                userroleId = lm.Players[i].GetComponentInChildren<AI>().data.heroID;
            }
        }


        // Two lookups: the role entry's cid is used as the key into RoleMgr, whose icon column
        // names the sprite.
        string EquipId = UserRolesMgr.instance._GetValueByPropertyName(userroleId, UserRolesKey.cid + "");//拿到武将ID
        iconSpriteName = RoleMgr.instance._GetValueByPropertyName(EquipId, RoleKey.icon + "");//武將ID取到图标
        return iconSpriteName;
    }


    int GetHeroTotalExp(int pos)
    {
        int currentExp = 0;
        string userroleId = string.Empty;
        for (int i = 0; i < lm.Players.Length; i++)
        {
            if (lm.Players[i].GetComponentInChildren<AI>()._aniCtrl.PositionCode == pos)
            {
                userroleId = lm.Players[i].GetComponentInChildren<AI>().data.heroID;
            }
        }
        // int.Parse throws if the stored exp value is null or not an integer.
        currentExp = int.Parse(UserRolesMgr.instance._GetValueByPropertyName(userroleId, UserRolesKey.exp + ""));//武将Elo的玩家获取到的经验解析为int
        return currentExp;
    }

    /// <summary>
    /// 进度条
    /// </summary>
    /// <param name="bar"></param>
    /// <param name="from"></param>
    /// <param name="to"></param>
    /// <returns></returns>
	IEnumerator BarValueFromTo(UIProgressBar bar, float from, float to) {
        // Each frame adds (to - from) times the frame time, so the fill takes about one second
        // whatever the range, and the last step can pass to. If to is not above from, the loop
        // body never runs.
        bar.value = from;
        while (bar.value < to) {
            bar.value += Time.deltaTime * (to - from);
            yield return null;
        }
    }


    /// <summary>
    /// 判断星星数量
    /// </summary>
    /// <returns></returns>
    int GetStarsNumber() {

        // Fills the three mission texts from StarCondision and activates one star sprite per met
        // condition. Sprites for unmet conditions are left as they are, and the number of met
        // conditions is returned.
        int starNumber = 0;

        StarCondision starCdition = StarCondision.instance;
        //填写任务信息
        labelMission1.text = starCdition.missionText1;
        labelMission2.text = starCdition.missionText2;
        labelMission3.text = starCdition.missionText3;
        //判断星星数量

        if (starCdition.FirstStar == true)
        {
            spriteStar1.gameObject.SetActive(true);
            starNumber += 1;
        }

        if (starCdition.SecondStar == true)
        {
            spriteStar2.gameObject.SetActive(true);
            starNumber += 1;
        }
        if (starCdition.ThirdStar == true)
        {
            spriteStar3.gameObject.SetActive(true);
            starNumber += 1;
        }


        return starNumber;
    }


    public void PlayAgain()
     {      
        // Reloads the scene whose name GameControl holds, restarting the level.
        Application.LoadLevel(GameControl.instance.sceneName);
     }

    public void BackToMain()
    {
        // Loads the scene named MainGui.
        Application.LoadLevel("MainGui");
    }


    /// <summary>
    /// Read by Start and Update; while false, no result data is filled or animated.
    /// </summary>
    public bool isWin = true;

    float bringInTime;

    /// <summary>
    /// 胜利后游戏设置和游戏内不一样,reward面板位置向下了
    /// </summary>
    public void WinGame() {
        // A call within three seconds of Start has no effect.
        if(Time.time - bringInTime < 3.0f) {
            return;
        }

        // The reward prefab is loaded and instantiated before the UI/UI_reward entry is unloaded,
        // so the new instance already exists when the source is released.
        GameObject obj = MonoSingleton<ResourceManager>.instance.Load("UI/UI_reward", typeof(GameObject), false, false) as GameObject;
        GameObject resultObj = Instantiate(obj, Vector3.zero, obj.transform.rotation) as GameObject;
        MonoSingleton<AssetBundleLoadMgr>.instance.Unload("UI/UI_reward");

        // The instance is attached under the 2D UI camera, and its local position and scale are
        // reset to the origin and unit scale regardless of the prefab's saved values. This panel
        // is then destroyed, leaving the new one in its place.
        resultObj.transform.parent = GameObject.Find("UI Root (2D)/Camera").transform;
        resultObj.transform.localPosition = Vector3.zero;
        resultObj.transform.localScale = Vector3.one;
        resultObj.name = "UI_reward";
        Destroy(this.gameObject);

    }
}


/// <summary>
/// Only holds a reference to a reward label and has no behaviour of its own.
/// </summary>
public class RewardText : MonoBehaviour {
    public UILabel rewardLabel;
}
