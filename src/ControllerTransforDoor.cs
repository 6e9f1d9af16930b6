/*
 * Shows a portal once every monster entry of the current map area is down to its threshold, and
 * moves the party to the next entry of LevelManager.MapAreas when the lead player walks onto it.
 * Start and ChangeScence both find the area whose ScenceName equals LevelManager.CurrentMapArea,
 * then take its monster list and its portal position. Update polls the monster counts while
 * OnStart is set. Once the portal shows, Update checks the lead player's distance each frame
 * through GoreachChuansong. Entering starts a two-second fade on a UI sprite. About one second in,
 * WaitChangeScence runs ChangeScence at full opacity to teleport the players and re-arm the portal
 * for the new area.
 */
using System;
using System.Collections;
using UnityEngine;

public class ControllerTransforDoor : MonoSingleton<ControllerTransforDoor>
{
    /// <summary>
    /// Monster entries of the current area. The portal appears only when every entry's MonserNumber
    /// is at or below its ChangeMonserNumber. The list is replaced from LevelManager whenever the
    /// area changes.
    /// </summary>
    public MonsterModers[] MonsterLists;

    private GameObject ChangeBlackGo;

    /// <summary>
    /// Seconds since the fade began: from 0 to 1 the overlay fades in, from 1 to 2 it fades out,
    /// and above 2 the fade ends.
    /// </summary>
    private float TempTimeChangeScence = 0;

    /// <summary>
    /// Set by GoreachChuansong so that Update runs the fade. Cleared once the timer passes 2
    /// seconds.
    /// </summary>
    private bool ControllerChangeScence = false;

    /// <summary>
    /// Set when the portal first appears. This class never clears it, not even after an area
    /// change.
    /// </summary>
    [HideInInspector]
    public bool IsShow;

    /// <summary>
    /// While true, Update keeps checking whether the portal may appear. ChangeScence sets it again
    /// for the new area.
    /// </summary>
    bool OnStart = true;

    /// <summary>
    /// True while the portal is visible and waiting for the lead player. It is cleared on entry, so
    /// the transition starts only once per portal.
    /// </summary>
    bool OneDoChangeScence = false;

    /// <summary>
    /// Radius of the circle on which GetPosition places a summon. It is copied from the summon's
    /// SummonTimeController just before each call, because GetPosition reads this field rather than
    /// taking a parameter.
    /// </summary>
    float SummonGoRadius = 0f;

    private InitPlayer initPlayer;

    void Start()
    {
        // Looked up by object name. Its UISprite is the overlay whose alpha Update animates during
        // the fade.
        ChangeBlackGo = GameObject.Find("Sprite (blood01)");
        // The portal starts hidden by disabling every child renderer. Update enables them again
        // once the monster condition holds.
        Renderer[] mr = this.transform.gameObject.GetComponentsInChildren<Renderer>();

        for (int j = 0; j < mr.Length; j++)
        {
            mr[j].enabled = false;
        }

        // With duplicate area names, the last match wins. With no match, MonsterLists keeps its
        // Inspector value and the portal stays where it is.
        for (int i = 0; i < MonoSingleton<LevelManager>.instance.MapAreas.Length; i++)
        {
            if (MonoSingleton<LevelManager>.instance.CurrentMapArea == MonoSingleton<LevelManager>.instance.MapAreas[i].ScenceName)
            {
                MonsterLists = MonoSingleton<LevelManager>.instance.MapAreas[i].MonsterLists;

                this.gameObject.transform.position = MonoSingleton<LevelManager>.instance.MapAreas[i].ThePortalCoordinate.transform.position;
            }
        }

        initPlayer = FindObjectOfType<InitPlayer>();

        // Filling LevelManager.Maps is deferred to a coroutine rather than done in Start.
        StartCoroutine(CreateMaps());
    }

    IEnumerator CreateMaps()
    {
        // Waits 0.1 seconds before the scene objects are looked up by name.
        yield return new WaitForSeconds(0.1f);

        MonoSingleton<LevelManager>.instance.Maps = new GameObject[MonoSingleton<LevelManager>.instance.MapAreas.Length];//创建场景数组

        for (int i = 0; i < MonoSingleton<LevelManager>.instance.MapAreas.Length; i++)
        {
            // Each slot holds the scene object named after its area, or null when GameObject.Find
            // finds nothing.
            MonoSingleton<LevelManager>.instance.Maps[i] = GameObject.Find(MonoSingleton<LevelManager>.instance.MapAreas[i].ScenceName);
        }

        MonoSingleton<LevelManager>.instance.ControllerMap(MonoSingleton<LevelManager>.instance.CurrentMapArea);
    }

    void Update()
    {
        if (OnStart)
        {
            if (MonsterLists != null)
            {
                // Counts entries already at or below their threshold. For example, entries with 3
                // of 5 and 7 of 5 give a count of 1 out of 2, so the portal stays hidden.
                int OnlyNumber = 0;

                for (int i = 0; i < MonsterLists.Length; i++)
                {
                    if (MonsterLists[i].MonserNumber <= MonsterLists[i].ChangeMonserNumber)
                    {
                        OnlyNumber++;
                    }
                }

                // An empty monster list never shows the portal, since the check needs at least one
                // entry.
                if (MonsterLists.Length != 0)
                {
                    if (OnlyNumber == MonsterLists.Length)
                    {
                        IsShow = true;

                        Renderer[] mr = this.transform.gameObject.GetComponentsInChildren<Renderer>();

                        for (int i = 0; i < mr.Length; i++)
                        {
                            mr[i].enabled = true;
                        }
                        OnStart = false;

                        MonoSingleton<LevelManager>.instance.DoorIsShow = true;

                        OneDoChangeScence = true;
                    }
                }
            }
        }

        if (ControllerChangeScence)//控制是否进入下一关
        {
            UISprite SB = ChangeBlackGo.GetComponent<UISprite>();

            TempTimeChangeScence += Time.deltaTime;

            // Alpha rises with the timer on a white tint, so 0.4 seconds gives alpha 0.4.
            if (TempTimeChangeScence <= 1)
            {

                SB.color = new Color(1, 1, 1, 0) + new Color(0, 0, 0, TempTimeChangeScence);
            }
            else if (TempTimeChangeScence > 1 && TempTimeChangeScence <= 2)
            {
                // Fade-out alpha is 2 minus the timer, so 1.25 seconds gives 0.75. If MapAreas is
                // null or empty, the overlay simply holds its last alpha until the end.
                if (MonoSingleton<LevelManager>.instance.MapAreas != null)
                {
                    if (MonoSingleton<LevelManager>.instance.MapAreas.Length > 0)
                    {
                        SB.color = new Color(1, 1, 1, 0) + new Color(0, 0, 0, 2 - TempTimeChangeScence);
                    }
                }
            }
            // Past 2 seconds the overlay is cleared to alpha 0 and the fade stops. A long frame
            // can jump from the fade-in range straight to this branch.
            if (TempTimeChangeScence > 2)
            {
                SB.color = new Color(1, 1, 1, 0) + new Color(0, 0, 0, 0);
                ControllerChangeScence = false;
            }
        }

        if (OneDoChangeScence)
        {
            GoreachChuansong();
        }
    }

    public void GoreachChuansong()
    {
        GameObject theoneId = null;
        theoneId = MonoSingleton<LevelManager>.instance.PosOnePlayer;

        // A squared distance under 4 means the lead player is within 2 units of the portal, with
        // no square root needed. PosOnePlayer must be set, or reading its transform throws.
        if (MonoSingleton<LevelManager>.instance.DoorIsShow && Vector3.SqrMagnitude(theoneId.transform.position - this.gameObject.transform.position) < 4f)
        {
            if (MonoSingleton<LevelManager>.instance.MapAreas != null)
            {
                // With fewer than two areas no area change is scheduled, but the fade below still
                // plays and the portal stops waiting.
                if (MonoSingleton<LevelManager>.instance.MapAreas.Length >= 2)
                {
                    // The 1 second delay lands at about the moment the fade reaches full alpha, so
                    // the teleport happens behind an opaque overlay.
                    StartCoroutine(WaitChangeScence(1f));
                }
            }

            ControllerChangeScence = true;

            TempTimeChangeScence = 0;

            OneDoChangeScence = false;
        }
    }

    /// <summary>
    /// Waits WaitTime seconds, then loads a Unity scene by name through Application.LoadLevel.
    /// </summary>
    IEnumerator WaitLoadScence(string ScenceName, float WaitTime)
    {
        yield return new WaitForSeconds(WaitTime);
        Application.LoadLevel(ScenceName);
    }

    /// <summary>
    /// Delays ChangeScence by the given number of seconds. Inside this method, the parameter name
    /// hides UnityEngine.Time.
    /// </summary>
    IEnumerator WaitChangeScence(float Time)
    {
        yield return new WaitForSeconds(Time);
        ChangeScence();
    }

    /// <summary>
    /// Moves the party from the current area to the next entry of MapAreas. When the current area
    /// is the last one or is not found, CurrenRoom stays null and nothing else happens.
    /// </summary>
    void ChangeScence()
    {
        string cas = string.Empty;

        InScenceAreaList[] Isla = MonoSingleton<LevelManager>.instance.MapAreas;

        InScenceAreaList CurrenRoom = null;

        string CurrentName = MonoSingleton<LevelManager>.instance.CurrentMapArea;

        for (int i = 0; i < Isla.Length; i++)
        {
            // The i + 1 bound stops the last area from indexing past the end of the array.
            if (Isla[i].ScenceName == CurrentName && i + 1 < Isla.Length)
            {
                cas = Isla[i + 1].ScenceName;

                MonoSingleton<LevelManager>.instance.ControllerMap(cas);

                CurrenRoom = Isla[i + 1];
            }
        }

        if (CurrenRoom != null)
        {
            // The object named Axis is moved to the new room's PlayerCoordinate before the players
            // are placed by their PositionCode.
            GameObject targetAxis = GameObject.Find("Axis");

            targetAxis.transform.position = CurrenRoom.PlayerCoordinate.transform.position;
            targetAxis.transform.rotation = CurrenRoom.PlayerCoordinate.transform.rotation;

            Messenger.Broadcast("StopPlayerNavmeshAgent");

            GameObject[] TransPlays = MonoSingleton<LevelManager>.instance.Players;

            for (int i = 0; i < TransPlays.Length; i++)
            {
                if (TransPlays[i] != null)
                {
                    if (TransPlays[i].GetComponentInChildren<AI>() != null)
                    {
                        GameObject PlayerGo = TransPlays[i];
                        AI PlayAIs = PlayerGo.GetComponentInChildren<AI>();

                        // Only living players with an AI component are moved. Dead players stay
                        // where they are.
                        if (PlayAIs.status.hp > 0)
                        {
                            // The NavMeshAgent is disabled while the transform is set directly and
                            // enabled again afterwards. This keeps the agent from holding the
                            // object to its old spot on the NavMesh.
                            PlayerGo.GetComponent<NavMeshAgent>().enabled = false;
                            int pCode = PlayerGo.GetComponentInChildren<AnimationController>().PositionCode;

                            // PositionCode 1, 2 and 3 map to the scene objects BAxis, DAxis and
                            // FAxis. Codes above 3 are handled as summons below. Any other code
                            // leaves the player in place.
                            switch (pCode)
                            {
                                case 1:
                                    PlayerGo.transform.position = GameObject.Find("BAxis").transform.position;
                                    PlayerGo.transform.rotation = GameObject.Find("BAxis").transform.rotation;
                                    break;
                                case 2:
                                    PlayerGo.transform.position = GameObject.Find("DAxis").transform.position;
                                    PlayerGo.transform.rotation = GameObject.Find("DAxis").transform.rotation;
                                    break;
                                case 3:
                                    PlayerGo.transform.position = GameObject.Find("FAxis").transform.position;
                                    PlayerGo.transform.rotation = GameObject.Find("FAxis").transform.rotation;
                                    break;
                            }

                            // A summon is put at a random point on a circle around its master's
                            // root object, using the summon's own radius. A summon without
                            // SummonTimeController is not moved.
                            if (pCode>3)
                            {
                                if (PlayerGo.GetComponent<SummonTimeController>() != null)
                                {
                                    SummonTimeController ste = PlayerGo.GetComponent<SummonTimeController>();

                                    SummonGoRadius = ste.SummonGoRadius;

                                    PlayerGo.transform.position = GetPosition(ste.MasterAI.GetRootGameObject().transform.position);
                                }
                                
                            }

                            PlayerGo.GetComponent<NavMeshAgent>().enabled = true;
                        }
                    }
                }
            }
            MonoSingleton<LevelManager>.instance.DoorIsShow = false;

            GameObject[] Monsters =  MonoSingleton<LevelManager>.instance.Monsters;

            // Living monsters of the old area are deactivated. Dead ones, or those without an AI
            // status, are left as they are.
            for (int i = 0; i < Monsters.Length; i++)
            {
                if (Monsters[i] != null && Monsters[i].GetComponentInChildren<AI>() != null &&
                    Monsters[i].GetComponentInChildren<AI>().status != null && Monsters[i].GetComponentInChildren<AI>().status.hp > 0)
                {
                    Monsters[i].SetActive(false);
                }
            }

            // From here the portal re-arms for the new area. It loads that area's monsters and
            // position, hides its renderers, and sets OnStart again so Update resumes the monster
            // check.
            MonoSingleton<LevelManager>.instance.CurrentMapArea = CurrenRoom.ScenceName;

            InScenceAreaList[] ISA1 = MonoSingleton<LevelManager>.instance.MapAreas;

            for (int i = 0; i < ISA1.Length; i++)
            {
                if (MonoSingleton<LevelManager>.instance.CurrentMapArea == ISA1[i].ScenceName)
                {
                    MonsterLists = ISA1[i].MonsterLists;

                    this.gameObject.transform.position = ISA1[i].ThePortalCoordinate.transform.position;
                }
            }

            OnStart = true;

            this.gameObject.transform.position = CurrenRoom.ThePortalCoordinate.transform.position;

            Renderer[] mr = this.gameObject.GetComponentsInChildren<Renderer>();

            for (int i = 0; i < mr.Length; i++)
            {
                mr[i].enabled = false;
            }

            MonoSingleton<LevelManager>.instance.DoorIsShow = false;
        }
    }
    /// <summary>
    /// Returns a point SummonGoRadius away from currentPosition in the XZ plane, at a random
    /// whole-degree angle from 0 to 359, with y unchanged.
    /// </summary>
    private Vector3 GetPosition(Vector3 currentPosition, int tries = 10)
    {
        Vector3 pos = Vector3.zero;
        int angle = UnityEngine.Random.Range(0, 360);

        // Each branch folds the angle into 0 to 90 and sets the signs for its quadrant, which
        // gives cos and sin of the full angle. For example, 210 becomes 30 and yields x minus
        // r·cos30 and z minus r·sin30. A folded angle never passes a later branch's test.
        if (angle >= 0 && angle < 90)
        {
            pos = new Vector3(currentPosition.x + SummonGoRadius * (float)Math.Cos(angle * Math.PI / 180), currentPosition.y, currentPosition.z + SummonGoRadius * (float)Math.Sin(angle * Math.PI / 180));
        }
        if (angle >= 90 && angle < 180)
        {
            angle = 180 - angle;
            pos = new Vector3(currentPosition.x - SummonGoRadius * (float)Math.Cos(angle * Math.PI / 180), currentPosition.y, currentPosition.z + SummonGoRadius * (float)Math.Sin(angle * Math.PI / 180));
        }
        if (angle >= 180 && angle < 270)
        {
            angle -= 180;
            pos = new Vector3(currentPosition.x - SummonGoRadius * (float)Math.Cos(angle * Math.PI / 180), currentPosition.y, currentPosition.z - SummonGoRadius * (float)Math.Sin(angle * Math.PI / 180));
        }
        if (angle >= 270 && angle < 360)
        {
            angle = 360 - angle;
            pos = new Vector3(currentPosition.x + SummonGoRadius * (float)Math.Cos(angle * Math.PI / 180), currentPosition.y, currentPosition.z - SummonGoRadius * (float)Math.Sin(angle * Math.PI / 180));
        }
        NavMeshHit hit;
        // The point is kept only if the NavMesh has a surface within 2 units of it using area mask
        // 1. Otherwise a new random angle is tried by recursion, at most 10 times.
        bool isOk = NavMesh.SamplePosition(pos, out hit, 2f, 1);
        // hit.position is not used; the circle point itself is returned. If the final retry also
        // fails, its point is returned without a check.
        if (!isOk && tries > 0)
        {
            pos = GetPosition(currentPosition, tries - 1);
        }

        return pos;
    }

    /// <summary>
    /// Empty override of the MonoSingleton release hook.
    /// </summary>
    protected override void OnRelease()
    {

    }
}
