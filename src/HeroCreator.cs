    /*
     * Builds hero GameObjects for battle and for display screens from table data held in the
     * singleton managers. Each battle factory looks up a role's attribute dictionary and skin
     * model name, then calls CreateInGameHeroModel to instantiate the skin and, when one exists,
     * the base prefab the skin is nested under. It then swaps in a fresh "Targeted" marker child
     * under the AI's transform. The attribute dictionary may first go through AssemblyHalo for
     * team halo bonuses, and AssemblyAttr then parses each string value into the AI's fields;
     * SetTalentState and a max magic power lookup finish most setups. Display heroes go through
     * CreateShowHero_Inner instead, which strips navigation and readies the model for an NGUI
     * panel.
     */
    using System;
    using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// Holds only static members. The battle factories return null when the skin prefab can't be
/// loaded, and otherwise return the root object that holds the AI.
/// </summary>
public class HeroCreator
{
    //得到英雄的白名单
    private static Dictionary<string,int> WhiteListDic;
    /// <summary>
    /// Creates the local player's hero for id hid. The AI component is read without a null check,
    /// so the model must carry one. The steps run in a fixed order: marker replacement, halo merge
    /// into a new dictionary, attribute parse, talent state, then max magic power. AssemblyAttr
    /// must receive the halo-adjusted copy, or the bonuses are lost.
    /// </summary>
    public static GameObject CreatePlayerHero(string hid, bool isPvp = false)
    {
        // Unlike CreateEnemyPvpHero, this call passes false and no pvp user id.
        Dictionary<string, string> heroData = DataSingleton<RoleMgr>.instance.GetHeroDataWithAll(hid, false);
        string model = DataSingleton<HeroSkinMgr>.instance.GetHeroSkinModel(hid, true, false);

        // Null when the skin prefab can't be loaded; the factory then returns null as well.
        GameObject hero = CreateInGameHeroModel(model, isPvp);
        if (hero != null) 
        {
            AI ai = hero.GetComponentInChildren<AI>();
            ai.data.heroID = hid;
            // Any marker already on the prefab is destroyed at once rather than at frame end, so
            // the new child named "Targeted" added below is the only one a later Find returns.
            Transform targeted = ai.transform.Find("Targeted");
            if (targeted != null)
            {
                GameObject.DestroyImmediate(targeted.gameObject);
            }
            
            //镖车模式不需要添加逆向箭头
            if (MonoSingleton<GameControl>.instance.gameType != GameType.Guild_Pvp)
            {
                // Pvp heroes get the pvp marker prefab and all others get the player one. In
                // Guild_Pvp mode the old marker is still removed but none is added, so the hero
                // ends up with no "Targeted" child.
                string tPath = string.Empty;
                if (isPvp)
                {
                    tPath = "AI/Targeted_Pvp";
                }
                else
                {
                    tPath = "AI/Targeted_Player";
                }
                GameObject tPrefab = MonoSingleton<ResourceManager>.instance.Load(tPath, typeof(GameObject), false, false) as GameObject;
                // The clone is created before Unload releases the bundle path.
                GameObject targetedObject = GameObject.Instantiate(tPrefab) as GameObject;
                MonoSingleton<AssetBundleLoadMgr>.instance.Unload(tPath);
                targetedObject.name = "Targeted";
                // Parenting under the AI transform with a zero local position makes the marker
                // follow the AI at its origin.
                targetedObject.transform.parent = ai.transform;
                targetedObject.transform.localPosition = Vector3.zero;
                
            }

            // false picks the friendly halo table. AssemblyHalo returns a new dictionary, so
            // heroData keeps the values RoleMgr returned; the one exception is when no
            // HaloDataManager exists, in which case the same instance comes back.
            Dictionary<string, string> newHeroData = AssemblyHalo(heroData, false);
            AssemblyAttr(ai, newHeroData);
            SetTalentState(ai, false);
            string cid = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.cid);
            // Takes three characters starting at index 2 of the cid as the HeroStarMgr key. For a
            // cid "ab305cd" the key is "305". A cid shorter than five characters makes Substring
            // throw ArgumentOutOfRangeException.
            string starNum = cid.Substring(2, 3);
            // The table value is a string; float.Parse throws FormatException if it isn't a
            // number.
            ai.SelfTotalMagicPower = float.Parse(DataSingleton<HeroStarMgr>.instance._GetValueByPropertyName(starNum, HeroStarKey.PlayerMaxMagicPower));
            return hero;
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Creates the opposing player's hero in pvp, with data from RoleMgr and PvpUserRolesMgr for
    /// GameControl.pvpUserId. It is tagged "Monster" and flagged as a pvp enemy with IsPlayBorn
    /// set. LevelManager.RefreshRoles is called only after the hero is fully set up.
    /// </summary>
    public static GameObject CreateEnemyPvpHero(string hid)
    {
        Dictionary<string, string> heroData = DataSingleton<RoleMgr>.instance.GetHeroDataWithAll(hid, true, MonoSingleton<GameControl>.instance.pvpUserId);
        string model = DataSingleton<HeroSkinMgr>.instance.GetHeroSkinModel(hid, true, true);

        // isPvp true keeps the CharacterController enabled in CreateInGameHeroModel.
        GameObject hero = CreateInGameHeroModel(model, true);
        if (hero != null)
        {
            hero.tag = "Monster";
            AI ai = hero.GetComponentInChildren<AI>();
            ai.data.heroID = hid;
            ai.data.isPvpEnemy = true;
            ai.IsPlayBorn = true;
            Transform targeted = ai.transform.Find("Targeted");
            if (targeted != null)
            {
                GameObject.DestroyImmediate(targeted.gameObject);
            }
            GameObject tRes = MonoSingleton<ResourceManager>.instance.Load("AI/Targeted_Pvp", typeof(GameObject), false, false) as GameObject;
            GameObject targetedObject = GameObject.Instantiate(tRes) as GameObject;
            MonoSingleton<AssetBundleLoadMgr>.instance.Unload("AI/Targeted_Pvp");
            targetedObject.name = "Targeted";
            targetedObject.transform.parent = ai.transform;
            targetedObject.transform.localPosition = Vector3.zero;
            // true selects TeamHaloDic_Enemy, so the enemy team's halos are applied rather than
            // the player's.
            Dictionary<string, string> newHeroData = AssemblyHalo(heroData, true);
            
            AssemblyAttr(ai, newHeroData);
            // Talent state is read from PvpUserMgr by the pvp user id. If that id is empty or
            // unknown, an error is logged and talentState keeps its prior value.
            SetTalentState(ai, true);

            string cid = DataSingleton<PvpUserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.cid);
            // This uses the same cid slice as CreatePlayerHero, but the cid comes from
            // PvpUserRolesMgr and the star table value goes through int.Parse before being stored.
            ai.SelfTotalMagicPower = int.Parse(DataSingleton<HeroStarMgr>.instance._GetValueByPropertyName(cid.Substring(2, 3), HeroStarKey.PlayerMaxMagicPower));
            MonoSingleton<LevelManager>.instance.RefreshRoles();

            return hero;
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Creates a guild pvp combatant on either side. _id indexes enemyDic or playerDic directly, so
    /// an id missing from the chosen dictionary throws KeyNotFoundException. The cid read back
    /// through GetHeroDataByEnum picks the skin and, through its slice at index 2, the HeroStarMgr
    /// row. heroID is set to _id, not to the cid.
    /// </summary>
    public static GameObject CreateGuildPvpPlayer(string _id,bool _isEnemy)
    {
        Dictionary<string, string> _heroData = _isEnemy ? DataSingleton<GuildPvpMgr>.instance.enemyDic[_id] : DataSingleton<GuildPvpMgr>.instance.playerDic[_id];
        string hid = DataSingleton<GuildPvpMgr>.instance.GetHeroDataByEnum(_id, UserRolesKey.cid, _isEnemy);
        string model = DataSingleton<HeroSkinMgr>.instance.GetHeroSkinModel(hid, false, false);

        // Always built as pvp, so the CharacterController stays enabled for both sides.
        GameObject hero = CreateInGameHeroModel(model, true);
        if (hero != null)
        {
            // The tag alone marks the side here; no pvp enemy flag is set on the AI data.
            hero.tag = _isEnemy ? "Monster" : "Player";
            AI ai = hero.GetComponentInChildren<AI>();
            ai.data.heroID = _id;
            Transform targeted = ai.transform.Find("Targeted");
            if (targeted != null)
            {
                GameObject.DestroyImmediate(targeted.gameObject);
            }
            GameObject tRes = MonoSingleton<ResourceManager>.instance.Load("AI/Targeted_Pvp", typeof(GameObject), false, false) as GameObject;
            GameObject targetedObject = GameObject.Instantiate(tRes) as GameObject;
            MonoSingleton<AssetBundleLoadMgr>.instance.Unload("AI/Targeted_Pvp");
            targetedObject.name = "Targeted";
            targetedObject.transform.parent = ai.transform;
            targetedObject.transform.localPosition = Vector3.zero;

            Dictionary<string, string> newHeroData = AssemblyHalo(_heroData, false);
            AssemblyAttr(ai, newHeroData);
            // Passing false means both sides take the local user's talent state from UserMgr.
            SetTalentState(ai, false);

            // For an hid "ab305cd" the HeroStarMgr key is "305".
            string starNum = hid.Substring(2, 3);
            ai.SelfTotalMagicPower = float.Parse(DataSingleton<HeroStarMgr>.instance._GetValueByPropertyName(starNum, HeroStarKey.PlayerMaxMagicPower));

            return hero;
        }
        else
        {
            return null;
        }
    }
    /// <summary>
    /// Instantiates the skin prefab at Roles/Players/&lt;model&gt;, then tries to build its base
    /// prefab, whose name is the model minus its last two characters: "xyz0A" gives "xyz". If the
    /// base prefab loads, the base instance is returned; otherwise the bare skin instance is. A
    /// model shorter than two characters makes Substring throw. When the skin prefab is missing, an
    /// error is logged and null is returned before the base is tried.
    /// </summary>
    private static GameObject CreateInGameHeroModel(string model, bool isPvp)
    {
        GameObject playerPrefab = null;
        // Stays true unless a base instance is created, and picks the return value at the end.
        bool isForTeach = true;

        GameObject heroModel = MonoSingleton<ResourceManager>.instance.Load("Roles/Players/" + model, typeof(GameObject), false, false) as GameObject;
        if (heroModel != null)
        {
            playerPrefab = GameObject.Instantiate(heroModel) as GameObject;
            MonoSingleton<AssetBundleLoadMgr>.instance.Unload("Roles/Players/" + model);
            // Every material on each SkinnedMeshRenderer gets the XRay alpha shader, except in
            // models whose name contains "flashman0A". Reading .materials gives the renderer its
            // own material instances, so the shared material assets are left unchanged.
            if (!model.Contains("flashman0A"))
            {
                SkinnedMeshRenderer[] meshRenders = playerPrefab.GetComponentsInChildren<SkinnedMeshRenderer>();
                foreach (SkinnedMeshRenderer meshRender in meshRenders)
                {
                    foreach (Material material in meshRender.renderer.materials)
                    {
                        material.shader = Shader.Find("Monster/MonsterShader_Alpha_XRay");
                    }
                }
            }
        }
        else
        {
            Debuger.LogError("生成英雄错误，找不到英雄模型：" + model);
            return null;
        }
        GameObject heroObj = null;
        string heroPath = model.Substring(0, model.Length - 2);
        GameObject heroRes = MonoSingleton<ResourceManager>.instance.Load("Roles/Players/" + heroPath, typeof(GameObject), false, false) as GameObject;
        if (heroRes != null)
        {
            // Placed at the world origin with the prefab's own rotation.
            heroObj = GameObject.Instantiate(heroRes, Vector3.zero, heroRes.transform.rotation) as GameObject;
            if (heroObj != null)
            {
                isForTeach = false;
                // The base prefab must contain an AI somewhere below it, since isConfigPrefab is
                // read from the result.
                AI _ai = heroObj.GetComponentInChildren<AI>();
                // Only config prefabs adopt the skin. It is moved under the base with zero local
                // position and unit scale, and InitHero runs after that parenting, once the skin
                // is in place.
                if (_ai.isConfigPrefab)
                {
                    playerPrefab.transform.parent = heroObj.transform;
                    playerPrefab.transform.localPosition = Vector3.zero;
                    playerPrefab.transform.localScale = Vector3.one;

                    _ai.InitHero();

                }
                // Outside pvp the CharacterController is disabled, while pvp heroes keep it on.
                // The base must contain a CharacterController, or this step throws
                // NullReferenceException.
                if (!isPvp) {
                    CharacterController _cc = heroObj.GetComponentInChildren<CharacterController>();
                    _cc.enabled = false;
                }
            }

        }
        // If the base prefab did not load, the skin instance is returned alone.
        return isForTeach ? playerPrefab : heroObj;
    }

    /// <summary>
    /// Creates a replacement hero model from prefab at the old root object's position and rotation,
    /// and copies that root's tag and name onto it. The old object is left in place. prefabName is
    /// used only to unload Roles/Players/&lt;prefabName&gt; after instantiation.
    /// </summary>
    public static GameObject CreateAwakeHeroModel(GameObject prefab, AI oldAI, string prefabName)
    {
        GameObject heroObj = GameObject.Instantiate(prefab, oldAI.GetRootGameObject().transform.position, oldAI.GetRootGameObject().transform.rotation) as GameObject;
        MonoSingleton<AssetBundleLoadMgr>.instance.Unload("Roles/Players/" + prefabName);
        heroObj.tag = oldAI.GetRootGameObject().tag;

        heroObj.name = oldAI.GetRootGameObject().name;
        return heroObj;
    }

    public static GameObject CreateAwakeHeroModel(AI oldAI, string prefabName)
    {
        // Loads Roles/Players/<prefabName> and hands it to the overload, which unloads that same
        // path once the instance exists.
        GameObject heroPre = MonoSingleton<ResourceManager>.instance.Load("Roles/Players/" + prefabName, typeof(GameObject), false, false) as GameObject;
        return CreateAwakeHeroModel(heroPre, oldAI, prefabName);

    }

    /// <summary>
    /// Builds a display hero from the skin model for hcid by loading
    /// Roles/ShowPlayers/show_&lt;model&gt;. The true passed on is the isDestroyScript argument.
    /// </summary>
    public static GameObject CreateShowHero(string hcid, int renderQueue = 0, UIPanel parentPanel = null)
    {
        string model = DataSingleton<HeroSkinMgr>.instance.GetHeroSkinModel(hcid, false, false);
        GameObject hero = MonoSingleton<ResourceManager>.instance.Load("Roles/ShowPlayers/show_" + model, typeof(GameObject), false, false) as GameObject;
        return CreateShowHero_Inner("Roles/ShowPlayers/show_" + model, hero, true, renderQueue, parentPanel);
    }

    /// <summary>
    /// 通过英雄的Model名字创建一个摆位英雄（BUG：查看英雄， 主要是麦哲伦，弟弟那个英雄， 由cid传进来的拿到Model名称是错误的）
    /// </summary>
    public static GameObject CreateShowHeroByModelName(string modelName, int renderQueue = 0, UIPanel parentPanel = null)
    {
        // The model name is taken directly rather than resolved from a cid. When show_<modelName>
        // doesn't load, null is returned here instead of being passed on.
        GameObject hero = MonoSingleton<ResourceManager>.instance.Load("Roles/ShowPlayers/show_" + modelName, typeof(GameObject), false, false) as GameObject;
        if (hero == null)
        {
            return null;
        }
        return CreateShowHero_Inner("Roles/ShowPlayers/show_" + modelName, hero, true, renderQueue, parentPanel);
    }

    public static GameObject CreateShowHeroByModelNameWithScript(string modelName, int renderQueue = 0, UIPanel parentPanel = null)
    {
        // Loads from Roles/Players rather than ShowPlayers, and passes false for isDestroyScript.
        GameObject hero = MonoSingleton<ResourceManager>.instance.Load("Roles/Players/" + modelName, typeof(GameObject), false, false) as GameObject;
        return CreateShowHero_Inner("Roles/Players/" + modelName, hero, false, renderQueue, parentPanel);
    }

    /// <summary>
    /// Instantiates prefab, unloads path, and readies the clone for UI display. The
    /// CharacterController radius is set to 1, the NavMeshAgent is removed, and an NguiParticle is
    /// ensured and pointed at parentPanel. The prefab must have a CharacterController in its
    /// hierarchy, or setting the radius throws NullReferenceException.
    /// </summary>
    private static GameObject CreateShowHero_Inner(string path, GameObject prefab, bool isDestroyScript, int renderQueue = 0, UIPanel parentPanel = null)
    {
        GameObject hero = GameObject.Instantiate(prefab) as GameObject;
        MonoSingleton<AssetBundleLoadMgr>.instance.Unload(path);

        MonoBehaviour[] renders = hero.GetComponentsInChildren<MonoBehaviour>();

        CharacterController cc = hero.GetComponentInChildren<CharacterController>();
        cc.radius = 1f;

        // Destroy is deferred to the end of the frame, so the agent still exists for the rest of
        // this call.
        GameObject.Destroy(hero.GetComponent<NavMeshAgent>());

        // Reuses an NguiParticle already on the root or adds one, so repeated setup never stacks
        // two.
        NguiParticle nguiParticle = hero.gameObject.GetComponent<NguiParticle>() == null ? hero.gameObject.AddComponent<NguiParticle>() : hero.gameObject.GetComponent<NguiParticle>();
        // The default null parentPanel is stored as is.
        nguiParticle.parentPanel = parentPanel;

        return hero;
    }

    /// <summary>
    /// 组装光环
    /// </summary>
    private static Dictionary<string, string> AssemblyHalo(Dictionary<string, string> heroData, bool isEnemy)
    {
        // Adds team halo bonuses to each attribute that has an entry in the friend or enemy halo
        // table. Without a HaloDataManager it logs an error and returns the input dictionary
        // itself, not a copy.
        if (!MonoSingleton<HaloDataManager>.IsExist())
        {
            Debuger.LogError("no halo data manager");
            return heroData;
        }
        Dictionary<string, float> dic = null;
        if (!isEnemy)
        {
            dic = MonoSingleton<HaloDataManager>.instance.TeamHaloDic_Friend;
        }
        else
        {
            dic = MonoSingleton<HaloDataManager>.instance.TeamHaloDic_Enemy;
        }
        // A new dictionary is filled, so the caller's data keeps its original values. Every key is
        // copied, whether or not it has a halo.
        Dictionary<string, string> newHeroData = new Dictionary<string, string>();
        foreach (var pair in heroData)
        {
            if (dic.ContainsKey(pair.Key))
            {
                // PropertyMgr.IsAdd decides between a flat and a percent bonus. With value "100"
                // and halo 0.2, a flat attribute becomes 100.2 and a percent one becomes 100 * (1
                // + 0.2) = 120. Only keys in the halo table are parsed, so a non-numeric value
                // there throws FormatException.
                bool isAdd = DataSingleton<PropertyMgr>.instance.IsAdd(pair.Key);
                //是百分比还是附加
                float add = isAdd ? float.Parse(pair.Value) + dic[pair.Key] : float.Parse(pair.Value) * (1 + dic[pair.Key]);
                // The result is written back as text with float.ToString, and AssemblyAttr parses
                // it again.
                newHeroData.Add(pair.Key, add.ToString());
            }
            else
            {
                newHeroData.Add(pair.Key, pair.Value);
            }
        }
        return newHeroData;
    }

    /// <summary>
    /// Parses role data strings into ai.data and a few AI fields. Every key is optional, and a
    /// missing key leaves its field unchanged. Some fields treat an empty string as 0; the others
    /// call float.Parse directly and throw on empty or non-numeric text. isHeroOrMonster true reads
    /// the hero-only career, camp and skill ratio keys. false reads the monster keys, but only when
    /// immueType is present.
    /// </summary>
    public static void AssemblyAttr(AI ai, Dictionary<string, string> roleData, bool isHeroOrMonster = true)
    {
        AIData data = ai.data;
        if (data == null)
        {
            data = new AIData();
        }
        // Presence is checked with a HeroAllAttrs name but the value is read with a RoleKey name,
        // so each pair must produce the same string or the indexer throws KeyNotFoundException.
        // Max HP is truncated toward zero: "1234.9" gives 1234.
        if (roleData.ContainsKey(HeroAllAttrs.hpBase.ToString()))
        {
            ai.MaxHp = (int)float.Parse(roleData[RoleKey.hpBase + string.Empty]);
        }
        if (roleData.ContainsKey(HeroAllAttrs.attBase.ToString()))
        {
			data.attBase = float.Parse(roleData[RoleKey.attBase + string.Empty]);
        }
        if (roleData.ContainsKey(HeroAllAttrs.defBase.ToString()))
        {
			data.defBase = float.Parse(roleData[RoleKey.defBase + string.Empty]);
        }
        if (roleData.ContainsKey(HeroAllAttrs.wisBase.ToString()))
        {
			data.wisBase = float.Parse(roleData[RoleKey.wisBase + string.Empty]);
        }
        if (roleData.ContainsKey(HeroAllAttrs.evaBase.ToString()))
        {
			data.evaBase = float.Parse(roleData[RoleKey.evaBase + string.Empty]);
        }
        if (roleData.ContainsKey(HeroAllAttrs.evaBaseProp.ToString()))
        {
			data.evaBaseProp = string.IsNullOrEmpty(roleData[HeroAllAttrs.evaBaseProp.ToString()]) ? 0 : float.Parse(roleData[HeroAllAttrs.evaBaseProp.ToString()]);
        }
        if (roleData.ContainsKey(HeroAllAttrs.hit.ToString()))
        {
			data.hit = string.IsNullOrEmpty(roleData[HeroAllAttrs.hit.ToString()]) ? 0 : float.Parse(roleData[HeroAllAttrs.hit.ToString()]);
        }
        if (roleData.ContainsKey(HeroAllAttrs.hitProp.ToString()))
        {
			data.hitProp = string.IsNullOrEmpty(roleData[HeroAllAttrs.hitProp.ToString()]) ? 0 : float.Parse(roleData[HeroAllAttrs.hitProp.ToString()]);
        }
        if (roleData.ContainsKey(HeroAllAttrs.cri.ToString()))
        {
			data.cri = float.Parse(roleData[RoleKey.cri + string.Empty]);
        }
        if (roleData.ContainsKey(HeroAllAttrs.redControllTime.ToString()))
        {
			data.redControllTime = string.IsNullOrEmpty(roleData[HeroAllAttrs.redControllTime.ToString()]) ? 0 : float.Parse(roleData[HeroAllAttrs.redControllTime.ToString()]);
        }
        if (roleData.ContainsKey(HeroAllAttrs.redControllProp.ToString()))
        {
			data.redControllProp = string.IsNullOrEmpty(roleData[HeroAllAttrs.redControllProp.ToString()]) ? 0 : float.Parse(roleData[HeroAllAttrs.redControllProp.ToString()]);
        }
        if (roleData.ContainsKey(HeroAllAttrs.cureEffectAdd.ToString()))
        {
			data.cureEffectAdd = string.IsNullOrEmpty(roleData[HeroAllAttrs.cureEffectAdd.ToString()]) ? 0 : float.Parse(roleData[HeroAllAttrs.cureEffectAdd.ToString()]);
        }

        // attSpeProp, harmReduceProp, suckBloodProp and cureAddtion are first parsed into locals
        // that default to 0, then stored on data.
        float attSpeProp = 0;
        if (roleData.ContainsKey(HeroAllAttrs.attSpeProp.ToString()))
        {
            attSpeProp = string.IsNullOrEmpty(roleData[HeroAllAttrs.attSpeProp.ToString()]) ? 0 : float.Parse(roleData[HeroAllAttrs.attSpeProp.ToString()]);
			data.attSpeProp = attSpeProp;
        }
        if (roleData.ContainsKey(HeroAllAttrs.attSpe.ToString()))
        {
			data.attSpe = float.Parse(roleData[RoleKey.attSpe + string.Empty]);
        }
        if (roleData.ContainsKey(HeroAllAttrs.spe.ToString()))
        {
			data.spe = float.Parse(roleData[RoleKey.spe + string.Empty]);
        }
        if (roleData.ContainsKey(HeroAllAttrs.magicStr.ToString()))
        {
			data.magicStr = float.Parse(roleData[RoleKey.magicStr + string.Empty]);
        }
        if (roleData.ContainsKey(HeroAllAttrs.breakArm.ToString()))
        {
			data.breakArm = float.Parse(roleData[RoleKey.breakArm + string.Empty]);
        }
        if (roleData.ContainsKey(HeroAllAttrs.breakArmProp.ToString()))
        {
			data.breakArmProp = string.IsNullOrEmpty(roleData[HeroAllAttrs.breakArmProp.ToString()]) ? 0 : float.Parse(roleData[HeroAllAttrs.breakArmProp.ToString()]);
        }
        if (roleData.ContainsKey(HeroAllAttrs.penetrate.ToString()))
        {
			data.penetrate = string.IsNullOrEmpty(roleData[HeroAllAttrs.penetrate.ToString()]) ? 0 : float.Parse(roleData[HeroAllAttrs.penetrate.ToString()]);
        }
        if (roleData.ContainsKey(HeroAllAttrs.penetrateProp.ToString()))
        {
			data.penetrateProp = string.IsNullOrEmpty(roleData[HeroAllAttrs.penetrateProp.ToString()]) ? 0 : float.Parse(roleData[HeroAllAttrs.penetrateProp.ToString()]);
        }
        if (roleData.ContainsKey(HeroAllAttrs.criProp.ToString()))
        {
			data.criProp = string.IsNullOrEmpty(roleData[HeroAllAttrs.criProp.ToString()]) ? 0 : float.Parse(roleData[HeroAllAttrs.criProp.ToString()]);
        }
        if (roleData.ContainsKey(HeroAllAttrs.defCri.ToString()))
        {
			data.defCri = string.IsNullOrEmpty(roleData[HeroAllAttrs.defCri.ToString()]) ? 0 : float.Parse(roleData[HeroAllAttrs.defCri.ToString()]);
        }
        if (roleData.ContainsKey(HeroAllAttrs.defcriProp.ToString()))
        {
			data.defcriProp = string.IsNullOrEmpty(roleData[HeroAllAttrs.defcriProp.ToString()]) ? 0 : float.Parse(roleData[HeroAllAttrs.defcriProp.ToString()]);
        }
        if (roleData.ContainsKey(HeroAllAttrs.criHurtAdd.ToString()))
        {
			data.criHurtAdd = string.IsNullOrEmpty(roleData[HeroAllAttrs.criHurtAdd.ToString()]) ? 0 : float.Parse(roleData[HeroAllAttrs.criHurtAdd.ToString()]);
        }
        float harmReduceProp = 0;
        if (roleData.ContainsKey(HeroAllAttrs.harmReduceProp.ToString()))
        {
            harmReduceProp = string.IsNullOrEmpty(roleData[HeroAllAttrs.harmReduceProp.ToString()]) ? 0 : float.Parse(roleData[HeroAllAttrs.harmReduceProp.ToString()]);
			data.harmReduceProp = harmReduceProp;
        }
        if (roleData.ContainsKey(HeroAllAttrs.harmReduce.ToString()))
        {
			data.harmReduce = float.Parse(roleData[RoleKey.harmReduce + string.Empty]);
        }
        float suckBloodProp = 0;
        if (roleData.ContainsKey(HeroAllAttrs.suckBloodProp.ToString()))
        {
            suckBloodProp = string.IsNullOrEmpty(roleData[HeroAllAttrs.suckBloodProp.ToString()]) ? 0 : float.Parse(roleData[HeroAllAttrs.suckBloodProp.ToString()]);

			data.suckBloodProp = suckBloodProp;
        }
        if (roleData.ContainsKey(HeroAllAttrs.suckBlood.ToString()))
        {
			data.suckBlood = float.Parse(roleData[RoleKey.suckBlood + string.Empty]);
        }
        float cureAddtion = 0;
        if (roleData.ContainsKey(HeroAllAttrs.cureAddtion.ToString()))
        {
            cureAddtion = string.IsNullOrEmpty(roleData[HeroAllAttrs.cureAddtion.ToString()]) ? 0 : float.Parse(roleData[HeroAllAttrs.cureAddtion.ToString()]);
			data.cureAddtion = cureAddtion;
        }
        if (roleData.ContainsKey(HeroAllAttrs.cureAdd.ToString()))
        {
			data.cureAdd = float.Parse(roleData[RoleKey.cureAdd + string.Empty]);
        }

		if (isHeroOrMonster) {
			// career and camp go through int.Parse, so text like "2.0" throws FormatException.
			if (roleData.ContainsKey (RoleKey.harmSkillRatio.ToString ())) {
				data.HarmSkillRatio = float.Parse (roleData [RoleKey.harmSkillRatio + string.Empty]);
			}
			if (roleData.ContainsKey (RoleKey.career.ToString ())) {
				data.heroCareer = int.Parse (roleData [RoleKey.career + string.Empty]);
			}
			if (roleData.ContainsKey (RoleKey.camp.ToString ())) {
				data.heroCamp = int.Parse (roleData [RoleKey.camp + string.Empty]);
			}

		}

        // Monster fields load only when isHeroOrMonster is false and immueType is present.
        // Otherwise none of the keys below are read, not even the monster magic power.
        if (!isHeroOrMonster && roleData.ContainsKey(MonsterKey.immueType.ToString()))
        {
            if(roleData.ContainsKey(MonsterKey.MonsterMaxMagicPower.ToString()))
            {
                ai.SelfTotalMagicPower =float.Parse(roleData[MonsterKey.MonsterMaxMagicPower.ToString()]);
            }

            string type = roleData[MonsterKey.immueType.ToString()];
            // immueType "1" means physical immunity, "2" magic, and "3" both. Any other value,
            // including an empty one, clears both.
            if (type == "1")
            {
				data.isPhysicImmune = true;
				data.isMagicImuune = false;
            }
            else if (type == "2")
            {
				data.isPhysicImmune = false;
				data.isMagicImuune = true;
            }
            else if (type == "3")
            {
				data.isPhysicImmune = true;
				data.isMagicImuune = true;
            }
            else 
            {
				data.isPhysicImmune = false;
				data.isMagicImuune = false;
            }
            if (roleData.ContainsKey(MonsterKey.height.ToString()))
            {
				data.height = float.Parse(roleData[MonsterKey.height.ToString()]);
            }
            if (roleData.ContainsKey(MonsterKey.scale.ToString()))
            {
				data.scale = float.Parse(roleData[MonsterKey.scale.ToString()]);
            }
            if (roleData.ContainsKey(MonsterKey.mass.ToString()))
            {
				data.mass = float.Parse(roleData[MonsterKey.mass.ToString()]);
            }
            // isHit codes map through GetBeHittedTypeByNumber, and unknown codes give
            // BeHittedType.None.
            if (roleData.ContainsKey(MonsterKey.isHit.ToString()))
            {
				data.IsHit = GetBeHittedTypeByNumber(roleData[MonsterKey.isHit.ToString()]);
            }
            if (roleData.ContainsKey(MonsterKey.atkDelay.ToString()))
            {
				data.atkDelay = float.Parse(roleData[MonsterKey.atkDelay.ToString()]);
            }
            if (roleData.ContainsKey(MonsterKey.atkBack.ToString()))
            {
				// Only the exact string "1" turns atkBack on; anything else sets it false.
				data.atkBack = roleData[MonsterKey.atkBack.ToString()] == "1";
            }
            if (roleData.ContainsKey(MonsterKey.protectHp.ToString()))
            {
                // TryParse writes 0 into the out field when the text doesn't parse, so a bad value
                // resets MaxProtectHp rather than keeping its old value. The same holds for
                // ProtectHpRecoverSpeed below.
                float.TryParse(roleData[MonsterKey.protectHp.ToString()],out ai.MaxProtectHp);               
            }
            if (roleData.ContainsKey(MonsterKey.protectHpRecover.ToString()))
            {
                float.TryParse(roleData[MonsterKey.protectHpRecover.ToString()],out ai.ProtectHpRecoverSpeed);            
            }

            if (roleData.ContainsKey(MonsterKey.immunityBuffType.ToString()))
            {
                string buffTypeCode = roleData[MonsterKey.immunityBuffType.ToString()];
                // An empty value or "0" leaves immunityBuffType as it was. Otherwise "3,5" becomes
                // a two-element array holding the values cast from 3 and 5.
                if (!string.IsNullOrEmpty(buffTypeCode) && buffTypeCode != "0")
                {
                    string[] buffCodes = buffTypeCode.Split(',');
                    data.immunityBuffType = new ImmunityBuffType[buffCodes.Length];
                    for(int i=0;i<buffCodes.Length;i++)
                    {
                        int code;
                        // At the first code that isn't an integer, an error is logged and the
                        // method returns. The rest of the array keeps its default value, 0 cast to
                        // ImmunityBuffType.
                        if (!int.TryParse(buffCodes[i], out code))
                        {
                            Debuger.LogError("护盾免疫类型数据错误:" + buffTypeCode);
                            return;
                        }
                        data.immunityBuffType[i] = (ImmunityBuffType)code;
                    }
                }
            }
        }
    }

    /// <summary>
    /// 返回和策划确定的用于被击打逻辑的类型
    /// </summary>
    private static BeHittedType GetBeHittedTypeByNumber(string Numbers)
    {
        // Code "0" maps to NormalAndKnockBack, "1" to None, "2" to KnockBack and "3" to Normal.
        // Any other string, including null, leaves the result at None.
        BeHittedType _type = BeHittedType.None;
        switch (Numbers)
        {
            case "0":
                _type = BeHittedType.NormalAndKnockBack;
                break;
            case "1":
                _type = BeHittedType.None;
                break;
            case "2":
                _type = BeHittedType.KnockBack;
                break;
            case "3":
                _type = BeHittedType.Normal;
                break;
        }

        return _type;
    }

    /// <summary>
    /// Copies a talent state onto ai.data. It uses the local user's state from UserMgr, or for a
    /// pvp enemy the entry in PvpUserMgr.talentStateDic keyed by GameControl.pvpUserId. A destroyed
    /// or null AI, or null data, is skipped silently. A missing pvp id or entry logs an error and
    /// leaves talentState unchanged.
    /// </summary>
    private static void SetTalentState(AI ai, bool isPvpEnemy)
    {
		if (ai && ai.data != null) {
			if (!isPvpEnemy) {
				ai.data.talentState = DataSingleton<UserMgr>.instance.talentState;
			} else {
				string pvpUid = MonoSingleton<GameControl>.instance.pvpUserId;
				if (string.IsNullOrEmpty(pvpUid)) {
					Debuger.LogError("pvpUid is null");
					return;
				}
				if (!DataSingleton<PvpUserMgr>.instance.talentStateDic.ContainsKey(pvpUid)) {
					Debuger.LogError("talentStateDic pvpUid is null:" + pvpUid);
					return;
				}
				ai.data.talentState = DataSingleton<PvpUserMgr>.instance.talentStateDic[pvpUid];
			}
		}
    }

    /// <summary>
    /// Builds a hero for a guild scene from TeachSceneMgr row id. The row's hcid selects the
    /// RoleMgr row, which is copied so the five stat overrides don't alter the dictionary RoleMgr
    /// returned. No halo or talent state is applied, and max magic power comes from the teach row
    /// rather than from HeroStarMgr.
    /// </summary>
    public static GameObject CreateGuildPlayerHero(string id, bool IsPlayer)
    {
        string cid = DataSingleton<TeachSceneMgr>.instance._GetValueByPropertyName(id, TeachSceneKey.hcid.ToString());
        Dictionary<string, string> roleData = DataSingleton<RoleMgr>.instance.GetValuesById(cid);
        Dictionary<string, string> newRoleData = new Dictionary<string, string>(roleData);
		// Indexer assignment adds or replaces, so these keys exist afterwards even if the role row
		// lacked them. The TeachSceneKey names must match the names AssemblyAttr checks, or the
		// overrides are ignored.
		newRoleData [TeachSceneKey.hpBase.ToString ()] = DataSingleton<TeachSceneMgr>.instance._GetValueByPropertyName (id, TeachSceneKey.hpBase.ToString ());
        newRoleData[TeachSceneKey.attBase.ToString()] = DataSingleton<TeachSceneMgr>.instance._GetValueByPropertyName(id, TeachSceneKey.attBase.ToString());
        newRoleData[TeachSceneKey.defBase.ToString()] = DataSingleton<TeachSceneMgr>.instance._GetValueByPropertyName(id, TeachSceneKey.defBase.ToString());
        newRoleData[TeachSceneKey.magicStr.ToString()] = DataSingleton<TeachSceneMgr>.instance._GetValueByPropertyName(id, TeachSceneKey.magicStr.ToString());
        newRoleData[TeachSceneKey.wisBase.ToString()] = DataSingleton<TeachSceneMgr>.instance._GetValueByPropertyName(id, TeachSceneKey.wisBase.ToString());

        string model = DataSingleton<HeroSkinMgr>.instance.GetHeroSkinModel(newRoleData[RoleKey.id + string.Empty], false, false);

        // !IsPlayer is passed as isPvp, so the player's CharacterController is disabled and the
        // opponent's stays on.
        GameObject hero = CreateInGameHeroModel(model, !IsPlayer);
        if (hero != null)
        {
            AI ai = hero.GetComponentInChildren<AI>();
            ai.data.isTeachHero = true;
			ai.data.heroID = cid;
			string starNum = ai.data.heroID.Substring(2, 3);
			ai.SelfTotalMagicPower = float.Parse(DataSingleton<TeachSceneMgr>.instance._GetValueByPropertyName(id, TeachSceneKey.PlayerMaxMagicPower.ToString()));
            ai.AIModelName = string.Empty;//玩家手动战斗（电子机械师反重力开启模式），主要用于电子机械师切换指向对象的显示特效
            ai.isDie = false;
            Transform targeted = ai.transform.Find("Targeted");
            if (targeted != null)
            {
                GameObject.DestroyImmediate(targeted.gameObject);
            }

            string tPath = string.Empty;
            ai._aniCtrl.PositionCode = 10;
            // Only the opponent is retagged; the player keeps the prefab's tag.
            if (!IsPlayer)
            {
                hero.tag = "Monster";
            }
            
            // Both sides get the Gvg marker, whereas the pvp factories choose the marker by side
            // or mode.
            tPath = "AI/Targeted_Gvg";
            GameObject tRes = MonoSingleton<ResourceManager>.instance.Load(tPath, typeof(GameObject), false, false) as GameObject;
            GameObject targetedObject = GameObject.Instantiate(tRes) as GameObject;
            MonoSingleton<AssetBundleLoadMgr>.instance.Unload(tPath);
            targetedObject.name = "Targeted";
            targetedObject.transform.parent = ai.transform;
            targetedObject.transform.localPosition = Vector3.zero;
            AssemblyAttr(ai, newRoleData);

            return hero;
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Builds a hero from one user's roster. The cid comes from PvpUserRolesMgr for id, and the
    /// attributes come from GetHeroDataWithAll for cUserId. The enemy halo table is applied on both
    /// sides, and IsPlayer only decides the tag and whether the CharacterController stays on. Max
    /// magic power uses the cid slice at index 2 as the HeroStarMgr key.
    /// </summary>
    public static GameObject CreateLightBattleHero(string id,string cUserId, bool IsPlayer)
    {
        string cid = DataSingleton<PvpUserRolesMgr>.instance._GetValueByPropertyName(id, PvpUserRolesKey.cid.ToString());
        Dictionary<string, string> roleData = DataSingleton<RoleMgr>.instance.GetValuesById(cid);
		Dictionary<string, string> newRoleData = DataSingleton<RoleMgr>.instance.GetHeroDataWithAll(id, true, cUserId);

        // The skin is chosen from the id field of the fetched data, which must contain that key or
        // the indexer throws.
        string model = DataSingleton<HeroSkinMgr>.instance.GetHeroSkinModel(newRoleData[RoleKey.id + string.Empty], false, false);
       
        GameObject hero = CreateInGameHeroModel(model, !IsPlayer);
        if (hero != null)
        {
            AI ai = hero.GetComponentInChildren<AI>();
            ai.data.isTeachHero = false;
			ai.data.heroID = id;
			string star = cid.Substring(2, 3);
			ai.SelfTotalMagicPower = float.Parse(DataSingleton<HeroStarMgr>.instance._GetValueByPropertyName(star, HeroStarKey.PlayerMaxMagicPower));
			ai.AIModelName = string.Empty;
            ai.isDie = false;
            Transform targeted = ai.transform.Find("Targeted");
            if (targeted != null)
            {
                GameObject.DestroyImmediate(targeted.gameObject);
            }

            string tPath = string.Empty;
            ai._aniCtrl.PositionCode = 10;
            if (!IsPlayer)
            {
                hero.tag = "Monster";
            }

            tPath = "AI/Targeted_Gvg";
            GameObject tRes = MonoSingleton<ResourceManager>.instance.Load(tPath, typeof(GameObject), false, false) as GameObject;
            GameObject targetedObject = GameObject.Instantiate(tRes) as GameObject;
            MonoSingleton<AssetBundleLoadMgr>.instance.Unload(tPath);
            targetedObject.name = "Targeted";
            targetedObject.transform.parent = ai.transform;
            targetedObject.transform.localPosition = Vector3.zero;
            Dictionary<string, string> newHeroData = AssemblyHalo(newRoleData, true);
            AssemblyAttr(ai, newHeroData);

            return hero;
        }
        else
        {
            return null;
        }
    }


    /// <summary>
    /// Builds the player's hero for a teach scene row id, with the same RoleMgr copy and five stat
    /// overrides as CreateGuildPlayerHero. It uses the player marker, keeps the CharacterController
    /// disabled, and stores the teach row id as heroID rather than the cid. No halo, talent state
    /// or max magic power is set here.
    /// </summary>
    public static GameObject CreateTeachPlayerHero(string id)
    {
        string cid = DataSingleton<TeachSceneMgr>.instance._GetValueByPropertyName(id, TeachSceneKey.hcid.ToString());
        Dictionary<string, string> roleData = DataSingleton<RoleMgr>.instance.GetValuesById(cid);
        Dictionary<string, string> newRoleData = new Dictionary<string, string>(roleData);
        newRoleData[TeachSceneKey.hpBase.ToString()] = DataSingleton<TeachSceneMgr>.instance._GetValueByPropertyName(id, TeachSceneKey.hpBase.ToString());
        newRoleData[TeachSceneKey.attBase.ToString()] = DataSingleton<TeachSceneMgr>.instance._GetValueByPropertyName(id, TeachSceneKey.attBase.ToString());
        newRoleData[TeachSceneKey.defBase.ToString()] = DataSingleton<TeachSceneMgr>.instance._GetValueByPropertyName(id, TeachSceneKey.defBase.ToString());
        newRoleData[TeachSceneKey.magicStr.ToString()] = DataSingleton<TeachSceneMgr>.instance._GetValueByPropertyName(id, TeachSceneKey.magicStr.ToString());
        newRoleData[TeachSceneKey.wisBase.ToString()] = DataSingleton<TeachSceneMgr>.instance._GetValueByPropertyName(id, TeachSceneKey.wisBase.ToString());

        string model = DataSingleton<HeroSkinMgr>.instance.GetHeroSkinModel(newRoleData[RoleKey.id + string.Empty], false, false);

        GameObject hero = CreateInGameHeroModel(model, false);
        if (hero != null)
        {
            AI ai = hero.GetComponentInChildren<AI>();
            ai.data.isTeachHero = true;
			ai.data.heroID = id;
            Transform targeted = ai.transform.Find("Targeted");
            if (targeted != null)
            {
                GameObject.DestroyImmediate(targeted.gameObject);
            }

            string tPath = string.Empty;
            tPath = "AI/Targeted_Player";
            GameObject tRes = MonoSingleton<ResourceManager>.instance.Load(tPath, typeof(GameObject), false, false) as GameObject;
            GameObject targetedObject = GameObject.Instantiate(tRes) as GameObject;
            MonoSingleton<AssetBundleLoadMgr>.instance.Unload(tPath);
            targetedObject.name = "Targeted";
            targetedObject.transform.parent = ai.transform;
            targetedObject.transform.localPosition = Vector3.zero;
            // Attributes are parsed straight from the overridden copy, with no halo pass first.
            AssemblyAttr(ai, newRoleData);

            return hero;
        }
        else
        {
            return null;
        }

    }
}
