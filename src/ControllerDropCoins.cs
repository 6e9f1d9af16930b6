/*
 * Animates one dropped coin or equipment item and hands its reward on when it settles. Update does
 * nothing unless the level's CurrentMapArea equals CurrentScenceName. Otherwise it advances
 * TempTime and picks a phase from it: an arc toward TargetPostion up to 0.5 s, a one-time sound
 * step, two small bounces until 0.8 s, then AllocationInformation once player one is within 1 unit
 * or TempTime reaches 4. A "DeatroyCoinsAndEquipment" broadcast marks the drop, which is destroyed
 * on its next active Update. MoveToPlayer, MoveToGUI and MoveToPosition fly EffectGO's trail to a
 * target and push the reward on arrival.
 */
using UnityEngine;
using System;


public class ControllerDropCoins : MonoBehaviour
{
    public bool cont = true;
    //gold目标点
    public Vector3 TargetPostion;
    /// <summary>
    /// Elapsed seconds that select the phase in Update. It is public, so it can start above zero,
    /// and it is set to 7 when player one picks the drop up.
    /// </summary>
    public float TempTime;
    private float MoveTime;
    public GameObject EffectGO;
    private LevelManager lm;
    /// <summary>
    /// While this differs from CurrentMapArea the drop freezes entirely, including its timer and
    /// any destroy request.
    /// </summary>
    public string CurrentScenceName;
    public DropObjectType dropType;
    /// <summary>
    /// Inserted into the localized coin text that MoveToPlayer shows over player one.
    /// </summary>
    public String CoinValues = String.Empty;
    private ParticleSystem[] effectRenderers;
    private Renderer[] goldRenders;
    public DropObjectData dropObjectData;


    /// <summary>
    /// True until the first flight frame, which moves EffectGO onto the drop and enables its
    /// particle and trail renderers once.
    /// </summary>
    public bool ChangePosition = true;
    /// <summary>
    /// Start position captured in Start; it is the origin of the arc.
    /// </summary>
    private Vector3 CurrentV = Vector3.zero;
    /// <summary>
    /// Set by the first MoveToGUI call, so the gold renderers are hidden only on that call.
    /// </summary>
    private bool isMoving = false;


    //专用于第二个阶段的撒金币
    public bool DestroyObject = true;
    /// <summary>
    /// Separate clocks for the two bounces; each counts only the frames inside its own window.
    /// </summary>
    private float TempShakeTime = 0;
    private float TempShakeTime1 = 0;
    private Vector3 ShakePosition = Vector3.zero;
    private bool IsDestroyObject = false;    //主要用于删除临时出来的金币

    private bool IsPlayGoldCoinSound = true;
    void Awake()
    {
        Messenger.AddListener("DeatroyCoinsAndEquipment",DeatroyCoinsAndEquipment);
    }
    void OnDestroy()
    {
        Messenger.RemoveListener("DeatroyCoinsAndEquipment", DeatroyCoinsAndEquipment);
    }

    void DeatroyCoinsAndEquipment()
    {
        // This only flags the drop; Update destroys it, and only while this drop's area is
        // current.
        IsDestroyObject = true;
    }

    // Use this for initialization
    void Start()
    {
        CurrentV = gameObject.transform.position;
        lm = MonoSingleton<LevelManager>.instance;
    }
    // Update is called once per frame
    void Update()
    {
        //如果不是当前窗口，什么也不执行         



        if (CurrentScenceName != MonoSingleton<LevelManager>.instance.CurrentMapArea)
        {
            return;
        }


        //用于清除撒出去的金币

        if (IsDestroyObject)
        {
            // Destroy is deferred to the end of the frame, so the rest of this Update still runs
            // once.
            Destroy(this.gameObject);
        }



        TempTime += Time.deltaTime;
        // A frame that jumps past 0.5 leaves the coin at its last arc point. Nothing snaps it onto
        // TargetPostion, and the bounces start from there.
        if (TempTime <= 0.5f)
        {
            // Worked numbers: at TempTime 0.25 the height offset is 16*0.25 - 32*0.0625 = 2, the
            // peak; at 0.5 it is 8 - 8 = 0, so the coin lands back at the start height. X and Z
            // run from CurrentV (at 0) to TargetPostion (at 0.5).
            gameObject.transform.position = new Vector3(CurrentV.x + (TargetPostion.x - CurrentV.x) * TempTime / 0.5f, CurrentV.y + 16f * TempTime - 32 * TempTime * TempTime, CurrentV.z + (TargetPostion.z - CurrentV.z) * TempTime / 0.5f);


        }
        if (TempTime > 0.5f && TempTime <= 1)
        {
            if (DestroyObject)
            {
                if (!MonoSingleton<LevelManager>.instance.isPlayMovie)
                {
                    // Only coins (no EquipId) make a sound, and none does while a movie plays;
                    // ShakePosition is stored either way.
                    if (string.IsNullOrEmpty(dropObjectData.EquipId))
                    {
                        AudioSource coinAudio = gameObject.AddComponent<AudioSource>();
                        if (coinAudio != null && MonoSingleton<InitPlayer>.instance.GoldCoinDropSound != null)
                        {
                            // An unset "SystemAudio" preference counts as sound on; any value
                            // other than "1" keeps the drop silent.
                            if (string.IsNullOrEmpty(PlayerPrefs.GetString("SystemAudio")) || (!string.IsNullOrEmpty(PlayerPrefs.GetString("SystemAudio")) && PlayerPrefs.GetString("SystemAudio") == "1"))
                            {
                                coinAudio.clip = MonoSingleton<InitPlayer>.instance.GoldCoinDropSound;
                                coinAudio.rolloffMode = AudioRolloffMode.Custom;
                                coinAudio.playOnAwake = false;
                                coinAudio.Play();
                            }
                        }
                    }
                }
                // Stored before the bounce block below, which reads ShakePosition in the same
                // first frame past 0.5.
                ShakePosition = gameObject.transform.position;
                DestroyObject = false;
            }
        }

        if (TempTime > 0.5f && TempTime <= 0.7)
        {
            TempShakeTime += Time.deltaTime;
            // Worked numbers: the height 10t - 50t² peaks at t 0.1 at 0.5 and returns to 0 at t
            // 0.2, about the length of this window.
            gameObject.transform.position = ShakePosition + new Vector3(0, 10f * TempShakeTime - 50f * TempShakeTime * TempShakeTime, 0);
        }

        if (TempTime > 0.7f && TempTime <= 0.8f)
        {
            TempShakeTime1 += Time.deltaTime;
            // Second, smaller bounce: 10t - 100t² peaks at t 0.05 at 0.25 and is back at 0 by t
            // 0.1, matching this 0.1 s window.
            gameObject.transform.position = ShakePosition + new Vector3(0, 10f * TempShakeTime1 - 100f * TempShakeTime1 * TempShakeTime1, 0);
        }

        if (TempTime > 0.8f)
        {
            //动画结束通知系统结算
            if (lm.PosOnePlayer && Vector3.SqrMagnitude(lm.PosOnePlayer.transform.position - gameObject.transform.position) <= 1.0f)
            {
                TempTime = 7;
                AllocationInformation();
            }
            else
            {
                if (TempTime >= 4)
                {
                    AllocationInformation();
                }
            }
        }

    }


    //把金币或者装备飞到玩家身上
    private void MoveToPlayer()
    {
        // Hides the drop's mesh and flies EffectGO at 12 units per second toward a point 0.5 above
        // player one. On arrival it parents a drop_money effect to the player, shows the coin text
        // and destroys both EffectGO and this drop.
        GetComponentInChildren<Renderer>().enabled = false;
        if (ChangePosition)
        {
            EffectGO.transform.position = gameObject.transform.position;
            for (int i = 0; i < effectRenderers.Length; i++)
            {
                effectRenderers[i].renderer.enabled = true;
            }
            EffectGO.GetComponentInChildren<TrailRenderer>().enabled = true;
            ChangePosition = false;
        }

        Vector3 TempPostion = Vector3.MoveTowards(EffectGO.transform.position, lm.PosOnePlayer.transform.position + new Vector3(0, 0.5f, 0), 12f * Time.deltaTime);
        EffectGO.transform.position = TempPostion;
        // The check measures to the player's own position, not to the raised target: on arrival
        // that squared distance is 0.25, within the 0.5 limit.
        if (Vector3.SqrMagnitude(lm.PosOnePlayer.transform.position - EffectGO.transform.position) <= 0.5f)
        {
            GameObject DropMoneyPrefab = MonoSingleton<ResourceManager>.instance.Load("Prefabs/drop_money", typeof(GameObject), false, false) as GameObject;
            GameObject DropTripGo = Instantiate(DropMoneyPrefab, lm.PosOnePlayer.transform.position + new Vector3(0, 1f, 0), DropMoneyPrefab.transform.rotation) as GameObject;
            MonoSingleton<AssetBundleLoadMgr>.instance.Unload("Prefabs/drop_money");
            DropTripGo.transform.parent = lm.PosOnePlayer.transform;
            DropTripGo.AddComponent<DestroyDropEffect>();
            lm.PosOnePlayerAI._damageText.hudText.Add(DataSingleton<LocalizationMgr>.instance.GetValue("金币+{0}", CoinValues), Color.white, new Color(1f, 0.96f, 0.36f, 1f), new Color(1f, 0.96f, 0.36f, 1f), 0.1f);
            Destroy(EffectGO);
            Destroy(this.gameObject);
        }

    }
    //当掉落装备时飞到GUI部分
    private void MoveToGUI()
    {
        if (!isMoving)
        {
            foreach (Renderer childRender in goldRenders)
            {
                childRender.enabled = false;
            }

        }
        // The reward anchor's world position goes to viewport space through the UI camera, gets
        // depth 20, and comes back through the game camera. The result is a point 20 units in
        // front of that camera, right where the anchor shows on screen.
        Vector3 screenPos = MonoSingleton<UI_Mission>.instance.rewardPos.transform.position;
        Vector3 middlePos = UICamera.currentCamera.WorldToViewportPoint(screenPos);
        middlePos.z = 20;
        Vector3 targetScreenPos = MonoSingleton<CameraManager>.instance.CurrentCamera.ViewportToWorldPoint(middlePos);
        MoveToPosition(targetScreenPos);
        isMoving = true;
    }
    //分配金币或者物品信息
    private void AllocationInformation()
    {
        // Only Level, Activity, Activity1 and Climb_Tower drops give a reward here; in any other
        // game type the drop is just destroyed.
        if (MonoSingleton<GameControl>.instance.gameType == GameType.Level || MonoSingleton<GameControl>.instance.gameType == GameType.Activity || MonoSingleton<GameControl>.instance.gameType == GameType.Activity1 || MonoSingleton<GameControl>.instance.gameType == GameType.Climb_Tower)
        {
            if (MonoSingleton<GameControl>.instance.gameType == GameType.Climb_Tower)
            {
                Messenger.Broadcast("ClimbDropGoods");
            }
            // An empty EquipId means a coin: it gets a settle popup with icon_jb and CoinsValue,
            // plus the gold effect.
            if (string.IsNullOrEmpty(dropObjectData.EquipId))
            {
                CreateSettleGoodsTrip(0f, "icon_jb", dropObjectData.CoinsValue);
                CreateEffectAndDestroyEffect(MonoSingleton<InitPlayer>.instance.GoldCoinsEffect, "Prefabs/drop_gold02");
            }
            else
            {
                string equipDropId = dropObjectData.EquipId;
                string equipIconName = null;
                CreateEffectAndDestroyEffect(MonoSingleton<InitPlayer>.instance.EquipmentEffect,"Prefabs/drop_chest02");

                // The id prefix picks the table: "11" reads the equipment icon and "12" the item
                // image; any other id leaves the name null.
                if (equipDropId.IndexOf("11") == 0)
                {
                    equipIconName = DataSingleton<EquipMgr>.instance._GetValueByPropertyName(equipDropId, EquipKey.icon + string.Empty);
                }
                else if (equipDropId.IndexOf("12") == 0)
                {
                    equipIconName = DataSingleton<ItemMgr>.instance._GetValueByPropertyName(equipDropId, ItemKey.image + string.Empty);
                }
                // Only EquipId is carried into the pushed record; the other fields of
                // dropObjectData are not.
                DropObjectData tempDropObjectData = new DropObjectData();
                tempDropObjectData.EquipId = equipDropId;                            
                MonoSingleton<UI_Mission>.instance.PushDropData(tempDropObjectData);
            }
        }
        Destroy(this.gameObject);
    }
    //创建战后弹出物品的弹幕
    private void CreateSettleGoodsTrip(float WaitTime, string SettleIcon, string SettleInformation)
    {
        //WaitTime 等待的时间，
        //SettleIcon  需要结算动画的图标名字
        //当drop类型为金币的时候 则结算的是金币  SettleInformation保存金币数量   此时SettleIcon 固定为 "icon_jb"
        //当drop类型为装备的时候 则结算的是装备  SettleInformation保存装备Id   此时SettleIcon 为配置表中的装备图标名字
        GameObject GoodsTripGo = MonoSingleton<ResourceManager>.instance.Load("Prefabs/ShowChestAndCoins", typeof(GameObject), false, false) as GameObject;
        // TalkPoPos must exist at this path. The popup is created at z -1000 and parented under it
        // at 0.4 scale; its ShowSettleInformation, if present, gets the wait, icon, text and this
        // drop's world position.
        GameObject TalkPoint = GameObject.Find("UI Root (2D)/Camera/UI_fight/TalkPoPos");
        GameObject BrapeInformationObject = Instantiate(GoodsTripGo, new Vector3(0f, 0f, -1000f), GoodsTripGo.transform.rotation) as GameObject;

        MonoSingleton<AssetBundleLoadMgr>.instance.Unload("Prefabs/ShowChestAndCoins");
        BrapeInformationObject.transform.parent = TalkPoint.transform;
        BrapeInformationObject.transform.localScale = Vector3.one * 0.4f;
        ShowSettleInformation TempInformation = BrapeInformationObject.GetComponent<ShowSettleInformation>();
        if (TempInformation)
        {
            TempInformation.WaitTime = WaitTime;
            TempInformation.SettleIcon = SettleIcon;
            TempInformation.SettleInformation = SettleInformation;
            TempInformation.FoodsPosition = gameObject.transform.position;
        }

    }
    //根据传入的参数  创建除彩虹和闪光的对象   创建单次特效
    private void CreateEffectAndDestroyEffect(GameObject Effect,string path)
    {
        // A null effect returns before the bundle at path is unloaded.
        if(Effect == null)
        {
            return;
        }
        GameObject TempEffect = Instantiate(Effect, this.transform.position, this.transform.rotation) as GameObject;
        MonoSingleton<AssetBundleLoadMgr>.instance.Unload(path);
        TempEffect.transform.position = this.transform.position;
        TempEffect.transform.localScale = Vector3.one;
        DestroyDropEffect TempDestroy = null;
        // An existing DestroyDropEffect is reused rather than duplicated; either way its TempTime
        // becomes 2.
        if (TempEffect.GetComponent<DestroyDropEffect>() == null)
        {
            TempDestroy = TempEffect.AddComponent<DestroyDropEffect>();
        }
        else
        {
            TempDestroy = TempEffect.GetComponent<DestroyDropEffect>();
        }

        TempDestroy.TempTime = 2;
    }

    //掉落物平滑移动向targetPosition
    private void MoveToPosition(Vector3 targetPosition)
    {
        // Flies EffectGO like MoveToPlayer but to a fixed point, stopping within squared distance
        // 0.2 (about 0.45 units), then records the reward by game type.
        GetComponentInChildren<Renderer>().enabled = false;
        if (ChangePosition)
        {
            EffectGO.transform.position = gameObject.transform.position;
            for (int i = 0; i < effectRenderers.Length; i++)
            {
                effectRenderers[i].renderer.enabled = true;
            }
            EffectGO.GetComponentInChildren<TrailRenderer>().enabled = true;
            ChangePosition = false;
        }
        Vector3 TempPostion = Vector3.MoveTowards(EffectGO.transform.position, targetPosition, 12f * Time.deltaTime);
        EffectGO.transform.position = TempPostion;
        if (Vector3.SqrMagnitude(targetPosition - EffectGO.transform.position) <= 0.2f)
        {
            GameObject DropMoneyPrefab = MonoSingleton<ResourceManager>.instance.Load("Prefabs/drop_money", typeof(GameObject), false, false) as GameObject;
            GameObject DropTripGo = Instantiate(DropMoneyPrefab, targetPosition, DropMoneyPrefab.transform.rotation) as GameObject;
            MonoSingleton<AssetBundleLoadMgr>.instance.Unload("Prefabs/drop_money");
            DropTripGo.transform.parent =MonoSingleton<UI_Mission>.instance.rewardPos.transform;
            DropTripGo.AddComponent<DestroyDropEffect>();
            Destroy(EffectGO);
            // Destroy is deferred, so the reward pushes below still run in this frame.
            Destroy(this.gameObject);
            if (MonoSingleton<GameControl>.instance.gameType == GameType.Level || MonoSingleton<GameControl>.instance.gameType == GameType.Climb_Tower)
            {
                // Level and Climb_Tower push the drop data unchanged; Hide, Guard and Run build
                // new records instead.
                MonoSingleton<UI_Mission>.instance.PushDropData(dropObjectData);
            }
            if (MonoSingleton<GameControl>.instance.gameType == GameType.Hide || MonoSingleton<GameControl>.instance.gameType == GameType.Guard || MonoSingleton<GameControl>.instance.gameType == GameType.Run)
            {
                // A zero dropType pushes one gold record whose text is "Gold+" followed by
                // GoldCoinValue.
                if (dropType == 0)
                {
                    DropObjectData TempdropObjectData = new DropObjectData();
                    TempdropObjectData.CoinsValue = "Gold+" + dropObjectData.HideLevel_DropCoinInfor.GoldCoinValue;
                    MonoSingleton<UI_Mission>.instance.PushDropData(TempdropObjectData);

                }
                if (dropType == DropObjectType.Equipment)
                {
                    // Each entry gets one record holding its EquipId and a text made of name, "x"
                    // and count, so an item named Blade with EquipNumber 3 reads "Bladex3".
                    for (int i = 0; i < dropObjectData.HideLevel_DropEquipInfor.Count; i++)
                    {
                        DropObjectData TempdropObjectData = new DropObjectData();
                        TempdropObjectData.EquipId = dropObjectData.HideLevel_DropEquipInfor[i].EquipID;
                        TempdropObjectData.CoinsValue = DataSingleton<EquipMgr>.instance._GetValueByPropertyName(dropObjectData.HideLevel_DropEquipInfor[i].EquipID, EquipKey.name.ToString()) + "x" + dropObjectData.HideLevel_DropEquipInfor[i].EquipNumber;
                        MonoSingleton<UI_Mission>.instance.PushDropData(TempdropObjectData);

                    }
                }
            }
        }
    }


}
