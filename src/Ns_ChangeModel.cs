/*
 * Turns the hero or monster that `CurrentAI` drives into an awakened model, or, when it is already
 * in a changed form, into its second-awakening model. `BeginEffect` gets the new model either from
 * `GetAwakeModel` or from the second-awakening table, and attaches a `ChangeBackModel` that
 * records the model to return to, the timer, the effects and an HP snapshot. It then moves the old
 * AI's data, properties, HP, skill state and target onto the new AI, and points opponents, the
 * `ChangePosition` player slots and the PVP target marker at the new object. Finally it removes
 * the old model and refreshes the level's role lists.
 */
using UnityEngine;

public class Ns_ChangeModel : MonoBehaviour
{
    public AIData aiData;
    public int CurrentHp;
    public int MaxHp;
    public GameObject BeginEffects;
    public EffectBaseY BeginEffectBaseY;
    public GameObject EndEffect;
    public EffectBaseY EndEffectBaseY;
    public string ChangeModelGameObjectName;
    public bool IsSelf;
    public float ChangerModeTime;
    public string ChangeModelSkillName;
    public float skillPoint_;
    public float ChangeModelMultiPle = 1.1f;
    public AI CurrentAI;
    AI[] TargetAIs;
    GameObject[] TargetGos;
    Transform TargetTransform;
    public int TargetType = 0;
    public GameObject targetGo;
    public GameObject CurrentGo;
    public float SkillRange;
    public Transform TarTransform;
    public string awakeModelName = null;
    public GameObject awakeModel = null;
    public bool awakeModelFromPrefab;
    ChangePosition chPosition;
    public bool BeginEffectIsFollow;
    public bool EndEffectIsFollow;
    void Start()
    {
        chPosition = MonoSingleton<ChangePosition>.instance;
        // Overwrites the 1.1 field initializer with the level's multiplier, so the inspector or
        // default value only lasts until Start runs.
        ChangeModelMultiPle = MonoSingleton<LevelManager>.instance.ChangeModelPropertyMultiple;
    }

    /// <summary>
    /// Builds the first-form awakened model: either a copy of the `awakeModel` prefab placed at the
    /// current root's position and rotation, or whatever `HeroCreator` builds from
    /// `awakeModelName`.
    /// </summary>
    GameObject GetAwakeModel()
    {
        if (awakeModelFromPrefab && awakeModel != null)
        {
            GameObject go = Instantiate(awakeModel, this.CurrentAI.GetRootGameObject().transform.position, this.CurrentAI.GetRootGameObject().transform.rotation) as GameObject;
            // Keeps the old root's name, because later code matches names such as "Player1" to
            // update slots and broadcast effects.
            go.name = this.CurrentAI.GetRootGameObject().name;
            return go;
        }
        else 
            return HeroCreator.CreateAwakeHeroModel(this.CurrentAI ,awakeModelName);
    }

    public void BeginEffect()
    {
        GameObject go = null;

        // Fetched again here rather than relying on Start, so the reference is set even if
        // BeginEffect runs before Start.
        chPosition = MonoSingleton<ChangePosition>.instance;
        string awakeModelName_ = string.Empty;
        // 第二觉醒
        ChangeBackModel backModel = this.CurrentAI.GetRootGameObject().GetComponent<ChangeBackModel>();
        // A `ChangeBackModel` on the current root means the AI is already in a changed form, so
        // this branch performs the second awakening. Its model name is looked up by hero career.
        if(backModel != null)
        {
            awakeModelName_ = DataSingleton<TalentAwakeSecondMgr>.instance.GetAwakeValue(this.CurrentAI.data.heroCareer.ToString(), TalentAwakeSecondKey.model);
            // 禁用
            this.CurrentAI._skillManager.CanAwakeSecond = false;
            GameObject content = MonoSingleton<ResourceManager>.instance.Load("Roles/Players/" + awakeModelName_, typeof(GameObject), false, false) as GameObject;
            go = HeroCreator.CreateAwakeHeroModel(content, this.CurrentAI, awakeModelName_);
            if(content == null)
            {
                return;
            }
        }
        else
        {
            // First transformation: the model comes from the prefab or name set on this component.
            go = GetAwakeModel();

        }

        if (go == null)
        {
            Debug.LogError("觉醒模型加载出错！");
            return;
        }

        // 觉醒成功 移除门 光效
        if (go.name == "Player1" || go.name == "Player2" || go.name == "Player3")
        {
            // Takes the trailing digit of the name as the player index, so "Player2" broadcasts 2.
            Messenger<int>.Broadcast("CloseGuoDuEffect", int.Parse(go.name.Substring(go.name.Length - 1, 1)));
        }

        ChangeBackModel cbm;
        bool isLinkChange = false;

        ChangeBackModel backModel_self = this.CurrentAI.GetRootGameObject().GetComponent<ChangeBackModel>();
        // The same check as the second-awakening branch. When true, the new model inherits the
        // existing `OriginalGo`, so changing back returns to the first model and not to the
        // intermediate form.
        if (backModel_self != null)
        {
            cbm = go.AddComponent<ChangeBackModel>();
            cbm.OriginalGo = backModel_self.OriginalGo;

            // Outside the listed PVP-style modes, the camera or controller target in
            // `ChangePosition` follows the new model and remembers the old one.
            if (MonoSingleton<GameControl>.instance.gameType != GameType.PVP && MonoSingleton<GameControl>.instance.gameType != GameType.GuildProtoss
                && MonoSingleton<GameControl>.instance.gameType != GameType.New_Pvp && MonoSingleton<GameControl>.instance.gameType != GameType.Lord_Pvp 
                && MonoSingleton<GameControl>.instance.gameType != GameType.Friend_Pvp)
            {
                chPosition.ControllerChangeTarget = true;
                chPosition.OldTarget = chPosition.CurrentTarget;
                chPosition.CurrentTarget = go;
            }
            
            // Once the second awakening is used, the root name is taken out of whichever
            // second-awake list holds it.
            if (MonoSingleton<InitPlayer>.instance.MonsterSecondAwake.Contains(CurrentAI.GetRootGameObject().name))
            {
                MonoSingleton<InitPlayer>.instance.MonsterSecondAwake.Remove(CurrentAI.GetRootGameObject().name);
            }
            if (MonoSingleton<InitPlayer>.instance.PlayerSecondAwake.Contains(CurrentAI.GetRootGameObject().name))
            {
                MonoSingleton<InitPlayer>.instance.PlayerSecondAwake.Remove(CurrentAI.GetRootGameObject().name);
            }

            isLinkChange = true;
        }
        else
        {
            cbm = go.AddComponent<ChangeBackModel>(); 
            // First change: the object being replaced becomes the one to restore later. It is only
            // deactivated further below, so it still exists to restore.
            cbm.OriginalGo = CurrentGo;
        }

        cbm.ChangeModelSkillName = ChangeModelSkillName;
        // The effect prefabs and their base offsets are copied only when set, so any defaults on
        // `ChangeBackModel` stay otherwise.
        if (BeginEffects != null)
        {
            cbm.BeginEffects = BeginEffects;
            cbm.BeginEffectBaseY = BeginEffectBaseY;
        }
        if (EndEffect != null)
        {
            cbm.EndEffect = EndEffect;
            cbm.EndEffectBaseY = EndEffectBaseY;
        }

        cbm.ChangeBackModelTime = ChangerModeTime;

        cbm.IsCarryON = true;
        cbm.aiPropertyModel = CurrentAI.aIPropertyModel;
        // Snapshot of the pre-change HP and max HP kept on the back-change component.
        cbm.CurrentHp = CurrentAI.status.hp;
        cbm.MaxHp = CurrentAI.MaxHp;
        cbm.BeginEffectIsFollow = BeginEffectIsFollow;
        cbm.EndEffectIsFollow = EndEffectIsFollow;


        AI[] targetAi = null;
        AI goAi = go.GetComponentInChildren<AI>();
        // Exactly one of the two flags is set: `IsChangeModel` for a first change,
        // `IsChangeModelSecond` for a linked (second) change.
        goAi.IsChangeModel = !isLinkChange;
        goAi.IsChangeModelSecond = isLinkChange;
        // AI的替换事件
        Messenger<AI, AI>.Broadcast("ChangeModel", goAi, CurrentAI);
        goAi.RingValue = CurrentAI.RingValue;
        goAi.toSmallRingWaitTime = CurrentAI.toSmallRingWaitTime;
        goAi.ChangeRingValue = CurrentAI.ChangeRingValue;
        goAi.IsReachTarget = CurrentAI.IsReachTarget;
        
        //上次AI的身高
        float fHeight = goAi.data.height;
        
        //AI数据拷贝
        goAi.data = CurrentAI.data.CloneAIDataByTalent(CurrentAI, true);
        // The cloned data would carry the old model's height. Restoring the value read just before
        // keeps the new model's own height.
        goAi.data.height = fHeight;

        goAi.CurrentSkillCD = CurrentAI.CurrentSkillCD;
        goAi.ReadingSkillState = false;
        goAi.CAwakeSKillState = false;

        //AI属性拷贝
        goAi.aIPropertyModel = CurrentAI.aIPropertyModel.CloneAIPropertyModelByTalent(CurrentAI, true);
        goAi.MaxHp = CurrentAI.MaxHp;
        goAi.status.hp = CurrentAI.status.hp;
        goAi.status.maxhp = CurrentAI.MaxHp;

        // Only a first change grants bonus HP: max HP times the awake strength property, capped at
        // max HP. For example, max 1000, hp 400 and property 0.2 give 600. With hp 900 the sum of
        // 1100 is clamped to 1000.
        if(goAi.IsChangeModelSecond == false)
        {
            int oldHp = goAi.status.hp;
            goAi.status.hp = (int)(goAi.status.hp + goAi.status.maxhp * CurrentAI.data.talentState.GetAwakeStrengthProperty(HeroAllAttrs.hpBase, CurrentAI));
            goAi.status.hp = Mathf.Min(goAi.status.maxhp, goAi.status.hp);

            int addHp = goAi.status.hp - oldHp;
        }

        if (CurrentAI._targetObject != null)
        {
            go.GetComponentInChildren<AI>()._targetObject = CurrentAI._targetObject;
        }

        // Swaps the X-ray specular shader on the new model before it is shown.
        ChangeShader(go);

        //将替换之前的怪 的target设置成替换后的模型
        if (CurrentGo.tag == "Player")
        {
            // A player's opponents are the monster AIs; they are retargeted in the loop below.
            targetAi = MonoSingleton<LevelManager>.instance.MonsterAIs;

            go.GetComponentInChildren<AnimationController>().PositionCode = CurrentGo.GetComponentInChildren<AnimationController>().PositionCode;
            chPosition.SetNavAvoidancePriority();

            go.GetComponentInChildren<AI>().status.skillPoint = skillPoint_;
            int PositionCode_ = CurrentGo.GetComponentInChildren<AnimationController>().PositionCode;
            //射击寒冰自爆 ,为了能让每次范围随机
            go.GetComponentInChildren<AI>().csn = Random.Range(100, 2000);

            // Replaces the matching player slot in `ChangePosition`, so later position logic
            // refers to the new object.
            if (CurrentGo.name == "Player1")
            {
                chPosition.Player1 = go;
            }
            if (CurrentGo.name == "Player2")
            {
                chPosition.Player2 = go;
            }
            if (CurrentGo.name == "Player3")
            {
                chPosition.Player3 = go;
            }

            // Counts transformations per player name, starting at 1 on the first one.
            if (MonoSingleton<LevelManager>.instance.PlayerState.ContainsKey(CurrentGo.name))
            {
                MonoSingleton<LevelManager>.instance.PlayerState[CurrentGo.name]++;
            }
            else
            { 
                MonoSingleton<LevelManager>.instance.PlayerState.Add(CurrentGo.name, 1);
            }
        }
        else if (CurrentGo.tag == "Monster")
        {
            // A monster's opponents are the player AIs. Certain modes also force a fixed position
            // code: 20 in Teach_Guild and 10 in LightFight.
            targetAi = MonoSingleton<LevelManager>.instance.PlayerAIs;
            if (MonoSingleton<GameControl>.instance.gameType == GameType.Teach_Guild)
            {
                go.GetComponentInChildren<AnimationController>().PositionCode = 20;
            }

            if (MonoSingleton<GameControl>.instance.gameType == GameType.LightFight)
            {
                go.GetComponentInChildren<AnimationController>().PositionCode = 10;
            }
        }
        // Any opponent that was targeting the old object now targets the new one. Null entries are
        // skipped.
        for (int i = 0; i < targetAi.Length; i++)
        {
            if (targetAi[i] != null && targetAi[i]._targetObject == CurrentGo)
            {
                targetAi[i]._targetObject = go;
            }
        }

        //切换目标中心Target
        if (MonoSingleton<GameControl>.instance.gameType == GameType.PVP ||
            MonoSingleton<GameControl>.instance.gameType == GameType.Friend_Pvp ||
            MonoSingleton<GameControl>.instance.gameType == GameType.New_Pvp ||
            MonoSingleton<GameControl>.instance.gameType == GameType.Lord_Pvp ||
            MonoSingleton<GameControl>.instance.gameType == GameType.GuildProtoss ||
            (MonoSingleton<GameControl>.instance.gameType == GameType.LightFight && (this.CurrentAI._aniCtrl.PositionCode > 3)) ||
            (MonoSingleton<GameControl>.instance.gameType == GameType.Midas_Pvp && go.CompareTag("Monster")) ||
            (MonoSingleton<GameControl>.instance.gameType == GameType.RobShip && go.CompareTag("Monster")) ||
            (MonoSingleton<GameControl>.instance.gameType == GameType.Lord_Pve && go.CompareTag("Monster")) ||
            (MonoSingleton<GameControl>.instance.gameType == GameType.Teach_Guild && CurrentAI.data.isTeachHero == true ))
        {
            //删除老目标
            Transform oldTarget = goAi.transform.Find("Targeted");
            // The marker left over from the old model is removed first, so the new model ends up
            // with exactly one "Targeted" child.
            if (oldTarget != null)
            {
                DestroyImmediate(oldTarget.gameObject);
            }

            string path = string.Empty;

            path = "AI/Targeted_Pvp";

            // Teach_Guild teach heroes, and LightFight units with position code above 3, use the
            // Gvg marker and keep the old born position. All other listed modes use the Pvp
            // marker.
            if (MonoSingleton<GameControl>.instance.gameType == GameType.Teach_Guild && CurrentAI.data.isTeachHero == true)
            {
                goAi.BornPosition = CurrentAI.BornPosition;
                path = "AI/Targeted_Gvg";
            }

            if (MonoSingleton<GameControl>.instance.gameType == GameType.LightFight && (this.CurrentAI._aniCtrl.PositionCode > 3))
            {
                goAi.BornPosition = CurrentAI.BornPosition;
                path = "AI/Targeted_Gvg";
            }

            GameObject target_ = MonoSingleton<ResourceManager>.instance.Load(path, typeof(GameObject), false, false) as GameObject;
            GameObject target = Instantiate(target_) as GameObject;
            MonoSingleton<AssetBundleLoadMgr>.instance.Unload(path);
            // Named "Targeted" so the `Find` above can locate and replace it on the next change.
            target.name = "Targeted";
            target.transform.parent = goAi.transform;
            target.transform.localPosition = Vector3.zero;
        }

        // 销毁之前的模型

        if (CurrentAI.GetRootGameObject().GetComponent<ChangeBackModel>() != null)
        {
            GameObject.DestroyImmediate(CurrentAI.GetRootGameObject());
        }
        else
        {
            CurrentAI.GetRootGameObject().SetActive(false);
        }

        // The power-bar hint comes from the old AI's "s_attack2" skill data, and is set only when
        // both that skill and the back-change component exist.
        if (goAi.GetRootGameObject().GetComponent<ChangeBackModel>() != null && this.CurrentAI._skillManager.GetSkillData("s_attack2") != null)
        {
            goAi.GetRootGameObject().GetComponent<ChangeBackModel>().isHintPowerBar = this.CurrentAI._skillManager.GetSkillData("s_attack2").IsChangeModelDatas.isHintPowerBar;
            Debug.Log("设置能量是否隐藏:" + this.CurrentAI._skillManager.GetSkillData("s_attack2").IsChangeModelDatas.isHintPowerBar);
        }
        else
        {
            Debug.Log("没有:ChangeBackModel或者没有s_attack2");
        }

        MonoSingleton<LevelManager>.instance.RefreshRoles();

        Messenger.Broadcast("ResetTargetFollowObject");
    }

     /// <summary>
     /// Walks every skinned mesh's materials and replaces the X-ray specular shader variant with
     /// the plain X-ray one. Setting the shader on each array element changes the renderer's
     /// material in place, so the array is not assigned back.
     /// </summary>
     void ChangeShader(GameObject heroObject)
    {
        SkinnedMeshRenderer[] renders = heroObject.GetComponentsInChildren<SkinnedMeshRenderer>();
        foreach (SkinnedMeshRenderer r in renders)
        {
            Material[] mats = r.renderer.materials;
            foreach (Material m in mats)
            {
                if (m.shader.name.Contains("MonsterShader_Alpha_XRay_Specular2"))
                {
                    m.shader = Shader.Find("Monster/MonsterShader_Alpha_XRay");
                }
            }
        }
    }
}
