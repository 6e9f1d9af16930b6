/*
 * Builds the hero side of the screen. It creates a scrollable grid of hero buttons from
 * HeroDataManager, three team models on the scene anchors cu01 to cu03, and one showcase model at
 * bagHeroModel for the selected hero. Clicking a hero button with index 1 to 3 stores it as the
 * current hero, marks it selected, replaces the showcase model and broadcasts ChangeHeroItem,
 * which BagPanel listens for. BringIn switches between the showcase and team views. Prefabs for
 * team models and grid buttons are cached by path in gamePrefabDic.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class BottomPanel : MonoSingleton<BottomPanel>
{
    /// <summary>
    /// Starts at hero 1. BagPanel reads it through CurrentHeroIndex and uses it as the hero id key.
    /// </summary>
    private int currentHeroIndex = 1;

    public UIGrid heroGrid;

    public Camera viewCamera;

    public UIPlayTween playTween;

    public UILabel label_lv;

    public UILabel label_name;

    public GameObject[] stars;

    public UIGrid starGrid;

    public GameObject turnObj;

    //预加载模型
    public Dictionary<string,GameObject> gamePrefabDic = new Dictionary<string,GameObject>();

    /// <summary>
    /// Team models by position, assigned in CopyHero.
    /// </summary>
    private GameObject player1;

    private GameObject player2;

    private GameObject player3;

    public int CurrentHeroIndex
    {
        get
        {
            return currentHeroIndex;
        }
    }

    void Awake()
    {
        // Hero data is loaded in Awake so it is in place before the Start methods that read it.
        DataSingleton<HeroDataManager>.instance.InitData();
    }


    void Start()
    {
        playTween = GetComponent<UIPlayTween>();
        createBagHeroList();
        CreateHeroModel();
    }

    public void CreateHeroModel()
    {
        LoadHeros();
    }
    

    /// <summary>
    /// For team positions 1 to 3, looks up the hero at that position. If there is one, it clones
    /// the hero's model onto anchor cu0N with its name, attack, stars and level. Returns how many
    /// positions had a hero.
    /// </summary>
    private int LoadHeros()
    {
        int loadHerosCount = 0;
        for (int i = 1; i <= 3; i++)
        {
            string pos = i+ string.Empty;
            string id = DataSingleton<HeroDataManager>.instance.GetValueByHPosition(pos, HeroPropertyName.ID);
            if (id != null)
            {
                //去掉末尾".prefab"
                string Names = DataSingleton<HeroDataManager>.instance.GetValueByHPosition(pos,HeroPropertyName.Model).Replace(".prefab", string.Empty);
                // Anchors are found by name, so positions 1 to 3 map to cu01, cu02 and cu03.
                GameObject gos = GameObject.Find("cu0" + i);
                string positons = i+string.Empty;
                String heroName = DataSingleton<HeroDataManager>.instance.GetValueByHPosition(pos, HeroPropertyName.Name);
                String fightnum = DataSingleton<HeroDataManager>.instance.GetValueByHPosition(pos, HeroPropertyName.PAtk);
                String starLev = DataSingleton<HeroDataManager>.instance.GetValueByHPosition(pos, HeroPropertyName.StarL);
                String lv = DataSingleton<HeroDataManager>.instance.GetValueByHPosition(pos, HeroPropertyName.Lv);
                CopyHero(Names, gos, positons, heroName, fightnum, starLev, lv);
                loadHerosCount++;
            }
        }
        return loadHerosCount;
    }

    /// <summary>
    /// Returns the cached prefab for a path, loading and caching it on first use. Whatever the
    /// first load returns is stored, including null.
    /// </summary>
    public GameObject GetPrefab(string path)
    {
        GameObject prefab = null;
        if (gamePrefabDic.ContainsKey(path))
        {
            prefab = gamePrefabDic[path];
        }
        else
        {
            prefab = MonoSingleton<ResourceManager>.instance.Load(path, typeof(GameObject), false, false) as GameObject;
            gamePrefabDic.Add(path, prefab);
        }
        return prefab;
    }

    void CopyHero(string Names, GameObject gos, string positons, string heroName, string fightNum, string starLev, string lv)
    {
        // LoadHeros strips ".prefab" from the model name, and it is added back here to form the
        // load path.
        string modelPath = "Roles/Players/" + Names + ".prefab";

        GameObject prefab = GetPrefab(modelPath);


        if (prefab != null&&gos!=null)
        {
            GameObject model = GameObject.Instantiate(prefab, gos.transform.position, gos.transform.rotation) as GameObject;
            MonoSingleton<AssetBundleLoadMgr>.instance.Unload(modelPath);

            // Every script on the clone is disabled, which keeps the model as a static display.
            // RotateToCamera is added afterwards, so it stays enabled.
            MonoBehaviour[] comps = model.GetComponentsInChildren<MonoBehaviour>();
            for (int i = 0; i < comps.Length; i++)
            {
                comps[i].enabled = false;
            }

             
            
            // The anchor's HeroInfoColor child is pointed at the model and shows the hero's name,
            // attack, stars and level.
            HeroInfoColor heroInfo = gos.GetComponentInChildren<HeroInfoColor>();
            heroInfo.targetModel = model;
            heroInfo.label_heroName.text = heroName;
            heroInfo.label_attack.text = DataSingleton<LocalizationMgr>.instance.GetValue("战斗力") + fightNum;

            // The star level must be an integer string, or int.Parse throws.
            heroInfo.SetStarCnt(int.Parse(starLev));

            heroInfo.label_lv.text = "Lv" + lv;
            model.name = Names;
            
            if (positons == "1")
            {
                player1 = model;
            }
            if (positons == "2")
            {
                player2 = model;
            }
            if (positons == "3")
            {
                player3 = model;
            }
            // Turned 180 degrees about Y, then parented under the anchor at the anchor's position.
            model.transform.eulerAngles = new Vector3(0.0F, 180.0F, 0.0F);//旋转角度
            model.transform.position = gos.transform.position;
            model.transform.parent = gos.transform;
            //加上旋转脚本
            model.AddComponent<RotateToCamera>();
        }
    }

    void createBagHeroList()
    {
        // Creates one button per hero in IdDataDic. The id, star level and position must be
        // integer strings for int.Parse.
        foreach (string id in DataSingleton<HeroDataManager>.instance.IdDataDic.Keys)
        {
            string filepath = "UI/team/bagHeroItem.prefab";
            string icon = DataSingleton<HeroDataManager>.instance.GetValueByPropertyName(id, HeroPropertyName.Icon);
            string heroName = DataSingleton<HeroDataManager>.instance.GetValueByPropertyName(id, HeroPropertyName.Name);
            string atk = DataSingleton<HeroDataManager>.instance.GetValueByPropertyName(id, HeroPropertyName.PAtk);
            string position = DataSingleton<HeroDataManager>.instance.GetValueByPropertyName(id, HeroPropertyName.Positon);
            string starNum = DataSingleton<HeroDataManager>.instance.GetValueByPropertyName(id, HeroPropertyName.StarL);
            createBagHero(filepath, int.Parse(id), icon, int.Parse(starNum), int.Parse(position));
        }

        heroGrid.Reposition();
    }

    void createBagHero(string filePath, int num, string Icons, int StarNumber, int position)
    {
        GameObject prefab = GetPrefab(filePath);
        if (prefab != null)
        {
            GameObject item = GameObject.Instantiate(prefab, prefab.transform.position, prefab.transform.rotation) as GameObject;
            item.transform.parent = heroGrid.transform;
            item.transform.localPosition = Vector3.zero;
            
            // The name carries the hero id, which OnClickHeroItem parses back.
            item.name = "bagHeroItem" + num;

            // Selection markers start hidden; OnClickHeroItem turns one on.
            item.transform.Find("Sprite_select").gameObject.SetActive(false);
            

            UIDragCamera drag = item.GetComponent<UIDragCamera>();
            drag.draggableCamera = viewCamera.GetComponent<UIDraggableCamera>();

            UISprite indexIcon = item.transform.Find("Sprite_heroIcon").GetComponent<UISprite>();
            indexIcon.spriteName = Icons;
            UIEventListener.Get(item).onClick = OnClickHeroItem;
            item.transform.localScale = new Vector3(1, 1, 1);
         

        }
    }

    //获取点击的英雄序列号
    void OnClickHeroItem(GameObject button)
    {
        // "bagHeroItem3" yields 3. Ids above 3 return early, so only heroes 1 to 3 can become
        // current.
        int index = int.Parse(button.name.Replace("bagHeroItem", string.Empty));

        if (index > 3) return;

        currentHeroIndex = index;

        var list = heroGrid.GetChildList();
        
        // All markers are hidden, then only the clicked button's marker is shown.
        foreach (Transform item in list)
        {
            item.Find("Sprite_select").gameObject.SetActive(false);
        }

        button.transform.Find("Sprite_select").gameObject.SetActive(true);

        // The old showcase model is removed before the new one is made. DeleteHeroModel destroys
        // every object tagged Player, whatever created it.
        DeleteHeroModel();
        ShowHeroModel(currentHeroIndex);


        // BagPanel handles this message to redraw its hero slots.
        Messenger<int>.Broadcast("ChangeHeroItem",currentHeroIndex);
    }

    //点击后产生鼠标点击的效果   调用OnClicklHeroItem点击生成英雄预设体
    void ClickHeroItem(int heroId)
    {
        // Simulates a click on the given hero's button. That button must exist in the grid,
        // otherwise Find returns null and reading gameObject throws.
        GameObject go = heroGrid.transform.Find("bagHeroItem" + heroId).gameObject;
        OnClickHeroItem(go);
        Debuger.Log("wo hui lai le ");
    }


    //更新英雄信息
    public void RefreshHeroInfo(string heroId)
    { 
        // Shows level and name, then activates the first StarL entries of stars. With StarL 2,
        // stars[0] and stars[1] are shown and the rest are hidden.
        label_lv.text = "Lv "+DataSingleton<HeroDataManager>.instance.GetValueByPropertyName(heroId, HeroPropertyName.Lv);
        label_name.text = DataSingleton<HeroDataManager>.instance.GetValueByPropertyName(heroId, HeroPropertyName.Name);
        int cnt = int.Parse(DataSingleton<HeroDataManager>.instance.GetValueByPropertyName(heroId, HeroPropertyName.StarL));

        for(int i= 0 ;i< stars.Length;i++)
        {
            if (i < cnt)
            {
                stars[i].SetActive(true);
            }
            else
            {
                stars[i].SetActive(false);
            }
        }
        starGrid.Reposition();

    }

    //右边showRole上展示英雄模型
    void ShowHeroModel(int heroId)
    {
        // Here the Model value keeps its ".prefab" suffix, unlike in LoadHeros, and is loaded
        // directly rather than through GetPrefab.
        string model = DataSingleton<HeroDataManager>.instance.GetValueByPropertyName(heroId+string.Empty, HeroPropertyName.Model);

        GameObject modelPrefab = MonoSingleton<ResourceManager>.instance.Load("Roles/Players/"+model, typeof(GameObject), false, false) as GameObject;
        GameObject tagObj = GameObject.Find("bagHeroModel");

        if (modelPrefab != null && tagObj != null)
        {
            GameObject heroModel = GameObject.Instantiate(modelPrefab, tagObj.transform.position, tagObj.transform.rotation) as GameObject;
            MonoSingleton<AssetBundleLoadMgr>.instance.Unload("Roles/Players/" + model);

            MonoBehaviour[] comps = heroModel.GetComponentsInChildren<MonoBehaviour>();
            for (int i = 0; i < comps.Length; i++)
            {
                comps[i].enabled = false;
            }
            // HeroRotate is added after the scripts are disabled, so it stays active on the
            // showcase model.
            heroModel.name = "ShowGO";
            heroModel.transform.eulerAngles = new Vector3(0.0F, 180.0F, 0.0F);//旋转角度
            heroModel.transform.localScale = Vector3.one;//精灵大小
            heroModel.AddComponent<HeroRotate>();//加上旋转脚本
            // The labels update only when the model loaded and the bagHeroModel anchor exists.
            RefreshHeroInfo(heroId + string.Empty);
        }
    }

    public void DeleteHeroModel()
    {
        GameObject[] players = GameObject.FindGameObjectsWithTag("Player");
        foreach (GameObject going in players)
        {
            GameObject.Destroy(going);
        }        
    }
    /// <summary>
    /// With true, hides turnObj, reselects the current hero to rebuild the showcase, and plays the
    /// tween forward. With false, shows turnObj, plays the tween back, removes all Player-tagged
    /// objects and rebuilds the three team models.
    /// </summary>
    public void BringIn(bool isBring)
    {
        if (isBring)
        {
            turnObj.SetActive(false);
            ClickHeroItem(currentHeroIndex);
            playTween.Play(true);
        }
        else
        {
            turnObj.SetActive(true);
            playTween.Play(false);
            DeleteHeroModel();
            CreateHeroModel();
        }


    }

    void Update()
    {
        // The b and c keys call BringIn(true) and BringIn(false) directly.
        if (Input.GetKeyDown("b"))
        {
            BringIn(true);
        }

        if (Input.GetKeyDown("c"))
        {
            BringIn(false);
        }
    }
}
