/*
 * Drives an on-screen distance bar that shows how far a tracked object and other marked characters
 * are from an end point. A SetFightDistanceData object supplies the start and end points and a
 * list of sign entries. That data is found at Start when its StartOn is set, or delivered later
 * through the StartFightDestance message. After InitData opens the bar, Update waits one second
 * and builds LinkData once, resolving each entry to a scene object, a UI sprite and an optional
 * marker effect. From then on it refreshes positions every frame. Sprites and effects of dead or
 * missing characters are hidden, and the whole object switches itself off when the tracked object
 * comes within 2.5 units of the end.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

#region Public Class

/// <summary>
/// 标志数据
/// </summary>
[System.Serializable]
public class SignDataModel
{
    /// <summary>
    /// Chooses the UI sprite that stands for the entry: boss, NPC, player or hinder.
    /// </summary>
    public SignType CurrentType;
    /// <summary>
    /// Marks the entry whose object drives the distance label and the bar fill. If several entries
    /// are marked and found, the last one wins.
    /// </summary>
    public bool IsCurrenSlide;
    /// <summary>
    /// Looked up with GameObject.Find, then with LevelManager.FindTrapGo. A player entry must still
    /// resolve by name, although PosOnePlayer is the object actually used.
    /// </summary>
    public string RoleName = string.Empty;
    /// <summary>
    /// Requests a marker effect above a boss or NPC object that is alive when LinkData is built.
    /// </summary>
    public bool IsHasEffect;
}

/// <summary>
/// Runtime link between one sign entry's UI sprite, its scene object, its optional effect and its
/// type. Links are rebuilt by InitPosition(true).
/// </summary>
[System.Serializable]
public class SpriteLinkGO
{
    public UISprite Uis;
    public GameObject Gos;
    /// <summary>
    /// A shared instance: every boss link points at the same BossE, and every NPC link at the same
    /// NPCE.
    /// </summary>
    public GameObject Effect;
    public SignType sightType;
}
#endregion

public class FightDistance : MonoBehaviour {
    public List<SignDataModel> SignDataList;//标志数据集合，标志规则按照顺序来

    public GameObject BeginPoint;           //起始点坐标
    public GameObject EndPoint;             //终点坐标
    public GameObject Boss_Effect;          //BossSprite特效
    public GameObject Npc_Effect;           //NpcSprite特效

    /// <summary>
    /// Set by InitData. Until then, Update and ResetTargetFollowObject do nothing.
    /// </summary>
    private bool IsOpen=false;              //是否启动FightDistance

    public UISprite Npc_Sprite;             //Npc头像
    public UISprite Boss_Sprite;           //Boss头像
    public UISprite Player_Sprite;          //玩家头像
    public UISprite Hinder_Sprite;          //阻碍源头像
    public UISprite DistanceSlide;          //倒计时Slide

    public UILabel CurrentDistance;         //当前标签的距离值
    public UILabel TotalDistance;           //总距离的值

    private float CDistance=0;               //当前距离
    private float TDistance=0;               //总距离

    /// <summary>
    /// Object of the entry marked IsCurrenSlide. It is reassigned only during a rebuild, so it
    /// keeps its old value when no marked entry resolves.
    /// </summary>
    private GameObject CurrentGO;           //当前Game
    /// <summary>
    /// Both effects are created once and reused by later rebuilds for as long as the reference is
    /// alive.
    /// </summary>
    private GameObject NPCE=null;            //NPC特效
    private GameObject BossE=null;           //Boss特效
    /// <summary>
    /// Counts time from when the bar opens and is never reset, so after the first second Update
    /// acts on every frame.
    /// </summary>
    private float TempTime = 0;             //计时器
    private float WaitTime = 0;             //等待时间

    private SetFightDistanceData sfd;
    /// <summary>
    /// Child named Anchor. It is hidden at Start, shown on the first rebuild, and hidden again when
    /// a boss dies or the game is over.
    /// </summary>
    private GameObject AnchorGo;            //Boss机械声源物体

    /// <summary>
    /// True until the first rebuild, so LinkData is built once and later frames only refresh it.
    /// </summary>
    private bool IsCarryOnFirst = true;

    private List<SpriteLinkGO> LinkData = new List<SpriteLinkGO>();

    void OnDestroy()
    {
        // Removes the same handlers that Awake added, so the Messenger keeps no reference to a
        // destroyed component.
        Messenger<SetFightDistanceData>.RemoveListener("StartFightDestance", StartFightDestance);
        Messenger.RemoveListener("ResetTargetFollowObject", ResetTargetFollowObject);
    }

    void Awake()
    {
        Messenger<SetFightDistanceData>.AddListener("StartFightDestance", StartFightDestance);
        Messenger.AddListener("ResetTargetFollowObject", ResetTargetFollowObject);
    }

    /// <summary>
    /// 重新设置目标
    /// </summary>
    void ResetTargetFollowObject()
    {
        // Rebuilds the links only after InitData has opened the bar, since a rebuild needs
        // EndPoint and SignDataList.
        if (IsOpen)
        {
            InitPosition(true);
        }
    }

    /// <summary>
    /// 开始FightDistance
    /// </summary>
    void StartFightDestance(SetFightDistanceData Sfd)
    {
        Debug.Log("开始战斗");
        // The message's data replaces any data found at Start.
        sfd = Sfd;
        StartCoroutine(StartFightDistance(sfd.WaitorTime));
    }

    void Start()
    {
        // A child named Anchor is required. FindChild returns null otherwise, and reading
        // gameObject from it throws.
        AnchorGo = gameObject.transform.FindChild("Anchor").gameObject;

        // If the scene's data has StartOn set, the bar opens at once. Otherwise it waits for the
        // StartFightDestance message.
        sfd = FindObjectOfType<SetFightDistanceData>();

        if (sfd != null)
        {
            if (sfd.StartOn)
            {
                InitData();
            }
        }

        AnchorGo.SetActive(false);
    }

    IEnumerator StartFightDistance(float Ttime)
    {
        // Waits sfd.WaitorTime seconds before opening the bar.
        yield return new WaitForSeconds(Ttime);

        if (sfd != null)
        {
            InitData();
        }
    }

    void InitData()
    {
        // Only opens the bar and reads the track. LinkData is built later by Update, once a second
        // has passed.
        IsOpen = true;

        BeginPoint = sfd.BeginPoint;

        EndPoint = sfd.EndPoint;

        SignDataList = sfd.SignDataList;

        // Total length of the track. Every progress value below is a ratio against it.
        TDistance = Vector3.Distance(this.BeginPoint.transform.position, this.EndPoint.transform.position);

        // Keeps the integer part by splitting on the period, so 37.82 becomes 37M.
        TotalDistance.text = TDistance.ToString().Split('.')[0] + "M";
    }

    /// <summary>
    /// 初始化赋值操作
    /// </summary>
    void InitPosition(bool isStart=false)
    {
        // A rebuild clears LinkData and resolves every sign entry again. Without isStart, only the
        // per-frame refresh below runs, on the existing links.
        if (isStart)
        {
            Debug.Log("可以使用");

            LinkData.Clear();

            int Boss_Num = 0;
            int Npc_Num = 0;
            int Player_Num = 0;

            // Marked and unmarked entries are built alike, with two differences. Marked entries
            // set CurrentGO and refill a boss only when its hp is exactly 0. Unmarked bosses are
            // set to MaxHp on every rebuild.
            for (int i = 0; i < SignDataList.Count; i++)
            {
                if (this.SignDataList[i].IsCurrenSlide)
                {
                    // Falls back to LevelManager.FindTrapGo. An entry found by neither lookup gets
                    // no link.
                    CurrentGO = GameObject.Find(this.SignDataList[i].RoleName);

                    if (CurrentGO == null)
                    {
                        CurrentGO = MonoSingleton<LevelManager>.instance.FindTrapGo(this.SignDataList[i].RoleName);
                    }

                    if (CurrentGO != null)
                    {
                        SpriteLinkGO SLG = new SpriteLinkGO();

                        if (this.SignDataList[i].CurrentType == SignType.SignBoss)
                        {
                            SLG.Uis = Boss_Sprite;

                            // The effect is spawned only for a living boss, raised above it by
                            // Tools.GetHeight. One BossE instance is shared by all boss entries.
                            if (this.SignDataList[i].IsHasEffect)
                            {
                                AI tempAi = MonoSingleton<LevelManager>.instance.FindTargetAI(this.SignDataList[i].RoleName);

                                if (tempAi != null)
                                {
                                    if (tempAi.status&&tempAi.status.hp > 0)
                                    {
                                        if (BossE == null)
                                        {
                                            this.BossE = Instantiate(this.Boss_Effect, CurrentGO.transform.position + new Vector3(0, Tools.GetHeight(CurrentGO), 0), CurrentGO.transform.rotation) as GameObject;

                                            this.BossE.name = "Boss_effect";

                                            this.BossE.transform.localScale = Vector3.one;

                                            this.BossE.transform.position = CurrentGO.transform.position + new Vector3(0, Tools.GetHeight(CurrentGO), 0);

                                            SLG.Effect = this.BossE;
                                        }
                                        else
                                        {
                                            SLG.Effect = this.BossE;
                                        }
                                    }
                                }
                            }

                            Boss_Num++;
                        }

                        if (this.SignDataList[i].CurrentType == SignType.SignNpc)
                        {
                            SLG.Uis = Npc_Sprite;

                            if (this.SignDataList[i].IsHasEffect)
                            {
                                AI tempAi = MonoSingleton<LevelManager>.instance.FindTargetAI(this.SignDataList[i].RoleName);

                                if (tempAi != null)
                                {
                                    if (tempAi.status && tempAi.status.hp > 0)
                                    {
                                        if (NPCE == null)
                                        {
                                            this.NPCE = Instantiate(this.Npc_Effect, CurrentGO.transform.position + new Vector3(0, Tools.GetHeight(CurrentGO), 0), CurrentGO.transform.rotation) as GameObject;

                                            this.NPCE.name = "Npc_effect";

                                            this.NPCE.transform.localScale = Vector3.one;

                                            this.NPCE.transform.position = CurrentGO.transform.position + new Vector3(0, Tools.GetHeight(CurrentGO), 0);

                                            SLG.Effect = this.NPCE;
                                        }
                                        else
                                        {
                                            SLG.Effect = this.NPCE;
                                        }
                                    }
                                }
                            }

                            Npc_Num++;
                        }

                        // Player entries point at LevelManager.PosOnePlayer instead of the object
                        // found by name.
                        if (this.SignDataList[i].CurrentType == SignType.SignPlayer)
                        {
                            SLG.Uis = Player_Sprite;
                            CurrentGO = MonoSingleton<LevelManager>.instance.PosOnePlayer;

                            Player_Num++;
                        }

                        if (this.SignDataList[i].CurrentType == SignType.SignHinder)
                        {
                            // Each hinder entry gets its own clone of Hinder_Sprite, named with
                            // the entry index. A later rebuild finds that clone by name and reuses
                            // it instead of cloning again.
                            if (GameObject.Find("Hinder_Sprite" + i) == null)
                            {

                                GameObject Hind = Instantiate(this.Hinder_Sprite.gameObject,
                                                                Hinder_Sprite.gameObject.transform.position, Hinder_Sprite.gameObject.transform.rotation) as GameObject;

                                Hind.transform.position = Hinder_Sprite.gameObject.transform.position;
                                // The clone is scaled by 1/384 and placed under the template's
                                // parent.
                                Hind.transform.localScale = Vector3.one / 384f;
                                Hind.transform.parent = Hinder_Sprite.transform.parent;

                                Hind.name = "Hinder_Sprite" + i;

                                SLG.Uis = Hind.GetComponent<UISprite>();
                            }
                            else
                            {
                                SLG.Uis = GameObject.Find("Hinder_Sprite" + i).gameObject.GetComponent<UISprite>();
                            }
                        }
                        SLG.sightType = this.SignDataList[i].CurrentType;

                        SLG.Gos = CurrentGO;

                        // Only a marked boss whose hp is exactly 0 is refilled to MaxHp.
                        if (SLG.Gos != null && SLG.Gos.GetComponentInChildren<AI>() != null && SLG.Gos.GetComponentInChildren<AI>().status.hp == 0)
                        {
                            if (SLG.sightType == SignType.SignBoss)
                            {
                                SLG.Gos.GetComponentInChildren<AI>().status.hp = SLG.Gos.GetComponentInChildren<AI>().MaxHp;
                            }
                        }

                        LinkData.Add(SLG);
                    }
                }
                else
                {
                    GameObject Cgo = GameObject.Find(this.SignDataList[i].RoleName);

                    if (Cgo == null)
                    {
                        Cgo = MonoSingleton<LevelManager>.instance.FindTrapGo(this.SignDataList[i].RoleName);
                    }

                    if (Cgo != null)
                    {
                        SpriteLinkGO SLG = new SpriteLinkGO();

                        if (this.SignDataList[i].CurrentType == SignType.SignBoss)
                        {
                            SLG.Uis = Boss_Sprite;

                            if (this.SignDataList[i].IsHasEffect)
                            {
                                AI tempAi = MonoSingleton<LevelManager>.instance.FindTargetAI(this.SignDataList[i].RoleName);

                                if (tempAi != null)
                                {
                                    if (tempAi.status && tempAi.status.hp > 0)
                                    {
                                        if (BossE == null)
                                        {
                                            this.BossE = Instantiate(this.Boss_Effect, Cgo.transform.position + new Vector3(0, Tools.GetHeight(Cgo), 0), Cgo.transform.rotation) as GameObject;

                                            this.BossE.name = "Boss_effect";

                                            this.BossE.transform.localScale = Vector3.one;

                                            this.BossE.transform.position = Cgo.transform.position + new Vector3(0, Tools.GetHeight(Cgo), 0);

                                            SLG.Effect = this.BossE;
                                        }
                                        else
                                        {
                                            SLG.Effect = this.BossE;
                                        }
                                    }
                                }
                            }

                            Boss_Num++;
                        }

                        if (this.SignDataList[i].CurrentType == SignType.SignNpc)
                        {
                            SLG.Uis = Npc_Sprite;

                            if (this.SignDataList[i].IsHasEffect)
                            {
                                AI tempAi = MonoSingleton<LevelManager>.instance.FindTargetAI(this.SignDataList[i].RoleName);

                                if (tempAi != null)
                                {
                                    if (tempAi.status && tempAi.status.hp > 0)
                                    {
                                        if (NPCE == null)
                                        {
                                            this.NPCE = Instantiate(this.Npc_Effect, Cgo.transform.position + new Vector3(0, Tools.GetHeight(Cgo), 0), Cgo.transform.rotation) as GameObject;

                                            this.NPCE.name = "Npc_effect";

                                            this.NPCE.transform.localScale = Vector3.one;

                                            SLG.Effect = this.NPCE;
                                        }
                                        else
                                        {
                                            SLG.Effect = this.NPCE;
                                        }
                                    }
                                }
                            }

                            Npc_Num++;
                        }

                        if (this.SignDataList[i].CurrentType == SignType.SignPlayer)
                        {
                            SLG.Uis = Player_Sprite;
                            Cgo = MonoSingleton<LevelManager>.instance.PosOnePlayer;

                            Player_Num++;
                        }

                        if (this.SignDataList[i].CurrentType == SignType.SignHinder)
                        {
                            if (GameObject.Find("Hinder_Sprite" + i) == null)
                            {

                                GameObject Hind = Instantiate(this.Hinder_Sprite.gameObject,
                                                                Hinder_Sprite.gameObject.transform.position, Hinder_Sprite.gameObject.transform.rotation) as GameObject;

                                Hind.transform.position = Hinder_Sprite.gameObject.transform.position;
                                Hind.transform.localScale = Vector3.one / 384f;
                                Hind.name = "Hinder_Sprite" + i;
                                Hind.transform.parent = Hinder_Sprite.transform.parent;

                                SLG.Uis = Hind.GetComponent<UISprite>();
                            }
                            else
                            {
                                SLG.Uis = GameObject.Find("Hinder_Sprite" + i).gameObject.GetComponent<UISprite>();
                            }
                        }
                        SLG.sightType = this.SignDataList[i].CurrentType;

                        SLG.Gos = Cgo;

                        // Unmarked bosses are set to MaxHp whenever LinkData is rebuilt, whatever
                        // their hp. This needs an AI component under the object.
                        if (SLG.sightType == SignType.SignBoss)
                        {
                            SLG.Gos.GetComponentInChildren<AI>().status.hp = SLG.Gos.GetComponentInChildren<AI>().MaxHp;
                        }

                        LinkData.Add(SLG);
                    }
                }
            }


            // Each of the boss, NPC and player sprites is shown only if at least one entry of its
            // type resolved.
            if (Boss_Num == 0)
            {
                this.Boss_Sprite.gameObject.SetActive(false);
            }
            else
            {
                this.Boss_Sprite.gameObject.SetActive(true);
            }

            if (Npc_Num == 0)
            {
                this.Npc_Sprite.gameObject.SetActive(false);
            }
            else
            {
                this.Npc_Sprite.gameObject.SetActive(true);
            }

            if (Player_Num == 0)
            {
                this.Player_Sprite.gameObject.SetActive(false);
            }
            else
            {
                this.Player_Sprite.gameObject.SetActive(true);
            }

            // The hinder template stays hidden; only its clones are positioned.
            this.Hinder_Sprite.gameObject.SetActive(false);
        }

        // Per-frame refresh over every link. It also runs on rebuild frames, right after the links
        // are built.
        for (int i = 0; i < LinkData.Count; i++)
        {
            if (LinkData[i].Gos == CurrentGO&&CurrentGO!=null)
            {
                // The tracked object's distance to EndPoint drives the label, its own sprite and
                // the fill.
                CDistance = Vector3.Distance(CurrentGO.transform.position, this.EndPoint.transform.position);

                CurrentDistance.text = ((int)CDistance) + "M";

                Vector3 temp = CurrentDistance.gameObject.transform.localPosition;

                // Progress is 1 minus the distance ratio, with the ratio clamped at 1. With
                // TDistance 100 and CDistance 25, progress is 0.75. An object farther away than
                // the total length gives 0.
                float TempNum = CDistance / TDistance;

                if (TempNum > 1)
                {
                    TempNum = 1;
                }

                TempNum = 1 - TempNum;

                // Progress maps to local x from -272 at 0 to 286 at 1, a span of 558, so 0.75
                // gives 146.5.
                CurrentDistance.gameObject.transform.localPosition = new Vector3(-272 + TempNum * (272 + 286), temp.y, temp.z);


                if (LinkData[i].Uis)
                {
                    temp = LinkData[i].Uis.gameObject.transform.localPosition;

                    LinkData[i].Uis.gameObject.transform.localPosition = new Vector3(-272 + TempNum * (272 + 286), temp.y, temp.z);
                }


                DistanceSlide.fillAmount = (TempNum);

                // Within 2.5 units of the end, every link's effect is hidden and this object is
                // deactivated, which also stops Update.
                if (CDistance <= 2.5f)
                {
                    for (int j = 0; j < LinkData.Count; j++)
                    {
                        if (LinkData[j].Effect != null)
                        {
                            LinkData[j].Effect.SetActive(false);
                        }
                    }

                    if (this.gameObject != null)
                    {
                        this.gameObject.SetActive(false);
                    }
                }
            }
            else if (LinkData[i].Gos != CurrentGO&&CurrentGO!=null&&LinkData[i].Gos!=null)
            {
                // Other linked objects move only their own sprite along the same x mapping. The
                // label and fill follow the tracked object alone.
                Vector3 temp = LinkData[i].Gos.gameObject.transform.position;

                float DistanceNum = 0;

                DistanceNum = Vector3.Distance(temp, EndPoint.transform.position);

                float TempNum = DistanceNum / TDistance;

                if (TempNum > 1)
                {
                    TempNum = 1;
                }
                TempNum = 1 - TempNum;

                if (LinkData[i].Uis != null)
                {
                    LinkData[i].Uis.gameObject.transform.localPosition = new Vector3(-272 + TempNum * (272 + 286), temp.y, temp.z);
                }
            }

            // A character at or below 0 hp loses its sprite and effect. A dead boss also hides the
            // Anchor object.
            if (LinkData[i].Gos != null)
            {
                if (LinkData[i].Gos.GetComponentInChildren<AI>())
                {
                    if (LinkData[i].Gos.GetComponentInChildren<AI>().status.hp <= 0)
                    {
                        if (LinkData[i].Uis != null)
                        {
                            LinkData[i].Uis.gameObject.SetActive(false);
                        }
                        if (LinkData[i].Effect != null)
                        {
                            LinkData[i].Effect.SetActive(false);
                        }

                        if (LinkData[i].sightType == SignType.SignBoss)
                        {
                            if (AnchorGo != null)
                            {
                                AnchorGo.SetActive(false);
                            }
                        }
                    }
                }
            }

            // Links whose object is gone, or carries no AI, also hide their sprite and effect.
            if (LinkData[i].Gos == null || LinkData[i].Gos.GetComponentInChildren<AI>() == null)
            {
                if (LinkData[i].Uis != null)
                {
                    LinkData[i].Uis.gameObject.SetActive(false);
                }
                if (LinkData[i].Effect != null)
                {
                    LinkData[i].Effect.SetActive(false);
                }
            }

            // While LevelManager reports game over, effects and the Anchor are hidden on every
            // refresh.
            if (MonoSingleton<LevelManager>.instance.IsGameOvers)
            {
                if (LinkData[i].Effect != null)
                {
                    LinkData[i].Effect.SetActive(false);
                }

                if (AnchorGo != null)
                {
                    AnchorGo.SetActive(false);
                }
            }

            // Effects of living characters follow them each frame, raised by Tools.GetHeight.
            if (LinkData[i].Gos != null)
            {
                if (LinkData[i].Gos.GetComponentInChildren<AI>())
                {
                    if (LinkData[i].Gos.GetComponentInChildren<AI>().status.hp > 0)
                    {
                        if (LinkData[i].Effect != null)
                        {
                            LinkData[i].Effect.transform.position = LinkData[i].Gos.transform.position + new Vector3(0, Tools.GetHeight(LinkData[i].Gos), 0);
                        }
                    }
                }
            }
        }
    }

    void Update()
    {
        if (IsOpen)
        {
            TempTime += Time.deltaTime;

            // Nothing happens during the first second after opening. The first frame after that
            // builds LinkData and shows the Anchor. Later frames only refresh, unless
            // ResetTargetFollowObject forces a rebuild.
            if (TempTime >= 1)
            {
                if (IsCarryOnFirst)
                {
                    if (AnchorGo != null)
                    {
                        AnchorGo.SetActive(true);
                    }

                    this.InitPosition(true);

                    IsCarryOnFirst = false;
                }
                else
                {
                    this.InitPosition();
                }
            }
        }
    }
}
