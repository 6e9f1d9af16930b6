/*
 * Static game helpers that read config and runtime singletons to answer lookups and battle checks.
 * The id lookups (color, name, description, category label, acquisition routes) first classify a
 * config id with GetDataIdType. They then read one column from the matching DataSingleton manager,
 * so each id type maps to a fixed manager and key. The battle helpers work on Unity positions,
 * NavMeshAgent radii and the AI arrays of LevelManager.instance, while the mode predicates read
 * GameControl.instance. The rest converts or formats values, computes a fight score and sums
 * weekly activity counts from server time.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using Object = UnityEngine.Object;
using System.Reflection;
using EZData;

/// <summary>
/// 存放游戏数据的辅助工具
/// </summary>
public partial class Tools
{
	/// <summary>
	/// Classifies cid with GetDataIdType(cid, true), then parses the color column of the matching
	/// manager as an int. Prop and Stone both read ItemMgr's colour column. int.Parse throws when
	/// that column is empty or not an integer.
	/// </summary>
	public static int GetColorByDataId( string cid)
	{
        DataIdType dataIdtype = GetDataIdType(cid, true);
        // Default for every id type without a case below, such as Package or Money: those ids
        // report color 1.
        int color = 1;

        switch (dataIdtype)
        {
            case DataIdType.Equip:
                return int.Parse(DataSingleton<EquipMgr>.instance._GetValueByPropertyName(cid, EquipKey.color));
            case DataIdType.Hero:
                return int.Parse(DataSingleton<RoleMgr>.instance._GetValueByPropertyName(cid, RoleKey.quality));
            case DataIdType.Prop:
                return int.Parse(DataSingleton<ItemMgr>.instance._GetValueByPropertyName(cid, ItemKey.colour));
            case DataIdType.Stone:
                return int.Parse(DataSingleton<ItemMgr>.instance._GetValueByPropertyName(cid, ItemKey.colour));
        }
        return color;
	}

    /// <summary>
    /// Equip, Hero, Prop and Stone names go through the manager's GetColorName together with cid.
    /// Package, Money and HeroSkin return the raw name column. Any other type returns the empty
    /// string.
    /// </summary>
    public static string GetNameByDataId(string cid)
    {
        DataIdType dataIdtype = GetDataIdType(cid, true);
        string name = string.Empty;
        switch (dataIdtype)
        {
            case DataIdType.Equip:
                return DataSingleton<EquipMgr>.instance.GetColorName(cid, DataSingleton<EquipMgr>.instance._GetValueByPropertyName(cid, EquipKey.name));
            case DataIdType.Hero:
                return DataSingleton<RoleMgr>.instance.GetColorName(cid, DataSingleton<RoleMgr>.instance._GetValueByPropertyName(cid, RoleKey.name));
            case DataIdType.Prop:
                return DataSingleton<ItemMgr>.instance.GetColorName(cid, DataSingleton<ItemMgr>.instance._GetValueByPropertyName(cid, ItemKey.name));
            case DataIdType.Stone:
                return DataSingleton<ItemMgr>.instance.GetColorName(cid, DataSingleton<ItemMgr>.instance._GetValueByPropertyName(cid, ItemKey.name));
            case DataIdType.Package:
                return DataSingleton<PackageMgr>.instance._GetValueByPropertyName(cid, PackageKey.name);
            case DataIdType.Money:
                return DataSingleton<ResourcesMgr>.instance._GetValueByPropertyName(cid, ResourcesKey.name);
            case DataIdType.HeroSkin:
                return DataSingleton<HeroSkinMgr>.instance._GetValueByPropertyName(cid, HeroSkinKey.name);
            case DataIdType.HeroSpecify:
                // Builds a role id from the three characters at index 2 of cid, wrapped as "10" +
                // slice + "1": "xx123yy" becomes "101231". Substring throws when cid has fewer
                // than five characters.
                string heroIndex10 = string.Format("10{0}1", cid.Substring(2, 3));
                return DataSingleton<RoleMgr>.instance.GetColorName(heroIndex10, DataSingleton<RoleMgr>.instance._GetValueByPropertyName(heroIndex10, RoleKey.name));
        }
        return name;
    }
    /// <summary>
    /// Returns the description column for the classified id type, or the empty string for types
    /// with no case here.
    /// </summary>
    public static string GetDesByDataId(string cid)
    {
        DataIdType dataIdtype = GetDataIdType(cid, true);
        string desc = string.Empty;
        switch (dataIdtype)
        {
            case DataIdType.Equip:
                return DataSingleton<EquipMgr>.instance._GetValueByPropertyName(cid, EquipKey.descp);
            case DataIdType.Prop:
                return DataSingleton<ItemMgr>.instance._GetValueByPropertyName(cid, ItemKey.describe);
            case DataIdType.Stone:
                return DataSingleton<ItemMgr>.instance._GetValueByPropertyName(cid, ItemKey.describe);
            case DataIdType.Package:
                return DataSingleton<PackageMgr>.instance._GetValueByPropertyName(cid, PackageKey.describe);
            case DataIdType.Money:
                return DataSingleton<ResourcesMgr>.instance._GetValueByPropertyName(cid, ResourcesKey.describe);
            case DataIdType.Hero:
                // A hero's description is found indirectly: the role's heroId column is the key
                // into HeroAbilityMgr. Every '|' in herodesc then becomes a line break.
                // HeroSpecify below uses the three-character slice as the key directly and does
                // not replace '|'.
                string index10 = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(cid, RoleKey.heroId);
                return DataSingleton<HeroAbilityMgr>.instance._GetValueByPropertyName(index10, HeroAbilityKey.herodesc).Replace('|', '\n');
            case DataIdType.HeroSkin:
                return DataSingleton<HeroSkinMgr>.instance._GetValueByPropertyName(cid, HeroSkinKey.describe);
            case DataIdType.HeroSpecify:
                string heroIndex = cid.Substring(2, 3);
                return DataSingleton<HeroAbilityMgr>.instance._GetValueByPropertyName(heroIndex, HeroAbilityKey.herodesc);
        }
        return desc;
    }
    /// <summary>
    /// Equip gives "component type(career)", built from the localization keys "equipType"+component
    /// and "career"+profNeed. Prop and Stone give fixed localized labels. Every other type gives
    /// the empty string.
    /// </summary>
    public static string GetCareerByDataId(string cid)
    {
       
        DataIdType dataIdtype = GetDataIdType(cid, true);
        string career = string.Empty;

        switch (dataIdtype)
        {
            case DataIdType.Equip:
                return string.Format("{0}({1})", GetEquipmentTypeName(DataSingleton<EquipMgr>.instance._GetValueByPropertyName(cid, EquipKey.component)), GetCareerName(DataSingleton<EquipMgr>.instance._GetValueByPropertyName(cid, EquipKey.profNeed)));
            case DataIdType.Prop:
                return DataSingleton<LocalizationMgr>.instance.GetValue("材料");
            case DataIdType.Stone:
                return DataSingleton<LocalizationMgr>.instance.GetValue("魂石");
            
        }
        return career;
    }

    /// <summary>
    /// Reads the ';'-separated drop guide, or the getWay column for HeroSkin, of the classified id.
    /// It wraps each entry that is not "0" in a BaseGetInfoContext whose CID is the entry, then
    /// passes the list and collection to CopyContextList. Example: "1001;0;2003" yields two
    /// contexts with CIDs "1001" and "2003". An empty column splits into one empty entry, which
    /// still yields one context with an empty CID.
    /// </summary>
    public static void GetGetInfosByDataId(string cid, EZData.Collection<BaseGetInfoContext> collection)
    {
        DataIdType dataIdtype = GetDataIdType(cid, true);

        List<BaseGetInfoContext> context = new List<BaseGetInfoContext>();

        string[] infosArray = null;

        switch (dataIdtype)
        {
            case DataIdType.Equip:
                infosArray = DataSingleton<EquipMgr>.instance._GetValueByPropertyName(cid, EquipKey.dropguide).Split(new char[] { ';' });
                break;
            case DataIdType.Prop:
                infosArray = DataSingleton<ItemMgr>.instance._GetValueByPropertyName(cid, ItemKey.dropguide).Split(new char[] { ';' });
                break;
            case DataIdType.Stone:
                infosArray = DataSingleton<ItemMgr>.instance._GetValueByPropertyName(cid, ItemKey.dropguide).Split(new char[] { ';' });
                break;
            case DataIdType.Money:
                infosArray = DataSingleton<ResourcesMgr>.instance._GetValueByPropertyName(cid, ResourcesKey.dropguide).Split(new char[] { ';' });
                break;
            case DataIdType.HeroSkin:
                infosArray = DataSingleton<HeroSkinMgr>.instance._GetValueByPropertyName(cid, HeroSkinKey.getWay).Split(new char[] { ';' });
                break;
        }

        // Hero, Package, HeroSpecify and unknown types leave infosArray null, so collection is not
        // touched for them.
        if(infosArray != null)
        {

            string getInfos = string.Empty;
            for (int i = 0; i < infosArray.Length; i++)
            {
                if (infosArray[i] == "0")
                {
                    continue;
                }
                BaseGetInfoContext baseGetInfoContext = new BaseGetInfoContext();
                baseGetInfoContext.CID = infosArray[i];
                context.Add(baseGetInfoContext);
                getInfos += infosArray[i];
            }
            CopyContextList(context, collection);
        }
    }


    /// <summary>
    ///获取掉落物体的地面点坐标
    /// </summary>
    /// <param name="TargetPositon"></param>
    /// <param name="Targets"></param>
    /// <returns></returns>
    public static Vector3 GetDropedPositon(Vector3 TargetPositon, GameObject Targets)
    {
        // Places the drop on a circle in the xz plane around TargetPositon, with a radius of the
        // NavMeshAgent radius plus 1. GetComponent returns null when Targets has no agent, so that
        // case throws. The integer overload of Random.Range gives whole degrees 0 to 359.
        Vector3 dropedPosition = Vector3.zero;
        float radius = Targets.GetComponent<UnityEngine.NavMeshAgent>().radius + 1;
        float randomPoint = UnityEngine.Random.Range(0, 360);
        if (randomPoint >= 0 && randomPoint < 90)
        {
            dropedPosition = new Vector3(TargetPositon.x + radius * (float)Math.Cos(randomPoint * Math.PI / 180), TargetPositon.y, TargetPositon.z + radius * (float)Math.Sin(randomPoint * Math.PI / 180));
        }
        // Each quadrant branch folds the angle into 0 to 90 and sets the signs of x and z. The
        // result equals (cos a, sin a) of the unfolded angle: for 120 the fold gives 60, so x =
        // -r·cos60 and z = +r·sin60.
        if (randomPoint >= 90 && randomPoint < 180)
        {
            // The folded value is at most 90, so none of the later quadrant tests can match it
            // again after this reassignment. The same holds for the folds at 174 and 179.
            randomPoint = 180 - randomPoint;
            dropedPosition = new Vector3(TargetPositon.x - radius * (float)Math.Cos(randomPoint * Math.PI / 180), TargetPositon.y, TargetPositon.z + radius * (float)Math.Sin(randomPoint * Math.PI / 180));
        }
        if (randomPoint >= 180 && randomPoint < 270)
        {
            randomPoint = randomPoint - 180;
            dropedPosition = new Vector3(TargetPositon.x - radius * (float)Math.Cos(randomPoint * Math.PI / 180), TargetPositon.y, TargetPositon.z - radius * (float)Math.Sin(randomPoint * Math.PI / 180));
        }
        if (randomPoint >= 270 && randomPoint < 360)
        {
            randomPoint = 360 - randomPoint;
            dropedPosition = new Vector3(TargetPositon.x + radius * (float)Math.Cos(randomPoint * Math.PI / 180), TargetPositon.y, TargetPositon.z - radius * (float)Math.Sin(randomPoint * Math.PI / 180));
        }
        NavMeshHit hit;
        // The sample searches within 1 unit, on area mask 1 only. On a miss the drop falls back
        // to the target's own position.
        if (!NavMesh.SamplePosition(dropedPosition, out hit, 1f, 1))
        {
            // When the sample succeeds, the computed circle point itself is returned; the sampled
            // hit position is not used.
            dropedPosition = TargetPositon;
        }
        return dropedPosition;
    }

    /// <summary>
    /// Returns null for a null currentAI or when NoBuffForever is set. It searches the array of the
    /// same side as currentAI: PlayerAIs when the root object is tagged "Player", otherwise
    /// MonsterAIs. A candidate must be non-null, have status set, be alive and lie within Range.
    /// </summary>
    public static AI FindClosetAI(AI currentAI, float Range, List<GameObject> gos, bool NoIn)
    {
        if (currentAI == null)
        {
            return null;
        }
        if (currentAI.NoBuffForever)
        {
            return null;
        }
        AI[] ais;
        if (currentAI.GetRootGameObject().CompareTag("Player"))
        {
            ais = LevelManager.instance.PlayerAIs;
        }
        else
        {
            ais = LevelManager.instance.MonsterAIs;
        }
        List<AI> listAi = new List<AI>();
        foreach (AI ai in ais)
        {
            if (ai != null)
            {
                if (ai.status && !ai.IsDead())
                {
                    // The comparison uses squared distances and a strict inequality, so an AI
                    // exactly at Range is excluded and a Range of 0 excludes every AI.
                    if (Vector3.SqrMagnitude(ai.GetPosition() - currentAI.GetPosition()) < Range * Range)
                    {
                        // With NoIn set, any AI whose root GameObject appears in gos is excluded.
                        // A null gos excludes nothing.
                        if (NoIn)
                        {
                            bool IsFind = true;
                            if (gos != null)
                            {
                                for (int i = 0; i < gos.Count; i++)
                                {
                                    if (ai.GetRootGameObject() == gos[i])
                                    {
                                        IsFind = false;
                                    }
                                }
                            }
                            if (IsFind)
                            {
                                listAi.Add(ai);
                            }
                        }
                        else
                        {
                            listAi.Add(ai);
                        }

                    }
                }
            }
        }

        if (listAi.Count > 0)
        {
            AI firstTarget = listAi[0];
            float nearestSqrDistance = float.MaxValue;
            foreach (AI ai in listAi)
            {
                float disTo = Vector3.SqrMagnitude(ai.GetPosition() - currentAI.GetPosition());
                // The strict comparison keeps the earlier AI in list order when two candidates are
                // equally near.
                if (disTo < nearestSqrDistance)
                {
                    firstTarget = ai;
                    nearestSqrDistance = disTo;
                }
            }
            return firstTarget;
        }
        return null;
    }

    /// <summary>
    /// Reads the role cid, star level, empowered node and empowered exp for hid from the PvP or the
    /// PvE user-role manager. The returned value is the RoleMgr name of that cid, colored by
    /// GetColorHeroName with the star level parsed as an int. An empty star level makes int.Parse
    /// throw.
    /// </summary>
    public static string GetHeroInjectName(string hid, bool IsPvp)
    {

        string heroName = string.Empty;
        string roleId = string.Empty;
        string quality = string.Empty;
        int currentEmpoweredExp = 0;
        int currentEmpoweredNode = 1;
        string emnoweredNode = string.Empty;
        if (IsPvp)
        {//pvp

            roleId = DataSingleton<PvpUserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.cid);
            quality = DataSingleton<PvpUserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.starlv);
            string nodeText = DataSingleton<PvpUserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.node + string.Empty);
            // A missing or empty node column counts as node 1. The node picks the RoleMgr column
            // "pointPro"+node.
            currentEmpoweredNode = string.IsNullOrEmpty(DataSingleton<PvpUserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.node + string.Empty)) ? 1 : int.Parse(DataSingleton<PvpUserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.node + string.Empty));
            emnoweredNode = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(roleId, "pointPro" + currentEmpoweredNode);
            if (!string.IsNullOrEmpty(DataSingleton<PvpUserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.proexp)))
            {
                currentEmpoweredExp = int.Parse(DataSingleton<PvpUserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.proexp));
            }
        }
        else
        {
            //pve

            currentEmpoweredNode = string.IsNullOrEmpty(DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.node + string.Empty)) ? 1 : int.Parse(DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.node + string.Empty));
            roleId = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.cid);
            quality = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.starlv);
            emnoweredNode = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(roleId, "pointPro" + currentEmpoweredNode);
            if (!string.IsNullOrEmpty(DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.proexp)))
            {
                currentEmpoweredExp = int.Parse(DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.proexp));
            }
        }


        int maxCanEmpoweredNode = DataSingleton<RoleMgr>.instance.GetCurrentTotalPoint(roleId);


        heroName = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(roleId, RoleKey.name);
        // The "pointPro" value must have at least two ';' fields, or the index throws. The second
        // field is parsed as the node's exp cap.
        int maxEmoweredExp = int.Parse(emnoweredNode.Split(new char[] { ';' })[1]);

        // Traced: node 3 with a max of 3 and exp 500 against a cap of 500 becomes 4, then 3. Any
        // other case just drops by one, so 3 becomes 2.
        if (currentEmpoweredNode == maxCanEmpoweredNode && currentEmpoweredExp >= maxEmoweredExp)
        {
            currentEmpoweredNode += 1;
        }
        currentEmpoweredNode -= 1;

        heroName = GetColorHeroName(int.Parse(quality), heroName);

        return heroName;

    }

    /// <summary>
    /// An infinite distance returns true before the null check, even for a null target. Otherwise
    /// the target's NavMeshAgent radius is added, so range reaches the edge of the agent. Example:
    /// distance 3 and radius 0.5 give 3.5, compared as a squared value of 12.25, inclusive.
    /// </summary>
    public static bool SKillTargetDistance(float distance, Vector3 SelfV, GameObject targetObject)
    {
        if (distance == float.PositiveInfinity)
        {
            return true;
        }
        if (null == targetObject)
        {
            return false;
        }

        NavMeshAgent nav = targetObject.GetComponent<NavMeshAgent>();
        if (null != nav)
        {
            distance += nav.radius;
        }

        return (SelfV - targetObject.transform.position).sqrMagnitude <= distance * distance;
    }

    /// <summary>
    /// Compares the hero level with the first ';' field of the RoleMgr column "pointPro"+node.
    /// Empty exp counts as 0 and an empty node counts as "1". With "pointPro2" = "30;800", only a
    /// hero of level 30 or above returns true. A non-integer first field throws.
    /// </summary>
    public static bool HeroCanInjectExp(string hid)
    {
        bool HeroCanInject = false;
        int currentExp = string.IsNullOrEmpty(DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.exp)) ? 0 : int.Parse(DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.exp));
        int heroLevel = DataSingleton<ExpMgr>.instance.GetHeroLevel(currentExp);
        string panelNode = string.IsNullOrEmpty(DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.node)) ? "1" : DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.node);
        string cid = DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, UserRolesKey.cid);
        string pointInfo = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(cid, "pointPro" + panelNode);
        int requireLevel = int.Parse(pointInfo.Split(new char[] { ';' })[0]);
        if (heroLevel >= requireLevel)
        {
            HeroCanInject = true;
        }
        else
        {
            HeroCanInject = false;
        }
        return HeroCanInject;
    }

    /// <summary>
    /// 自定义的扇形算法
    /// </summary>
    /// <param name="distance">搜索距离</param>
    /// <param name="Angles">搜索面积</param>
    /// <param name="OffsetAngle"></param>
    /// <param name="CurrentGo"></param>
    /// <param name="targetObject"></param>
    /// <param name="SelfP"></param>
    /// <param name="types"></param>
    /// <returns></returns>
    public static bool InSectorArea(float distance, float Angles, float OffsetAngle, GameObject CurrentGo, GameObject targetObject, Vector3 SelfP, MultiTargetType types = MultiTargetType.Player)
    {
        // A null target is outside, and CurrentGo equal to the target is always inside. The radius
        // is widened by the target's NavMeshAgent radius before any test.
        bool IsInSectorArea = false;
        if (null == targetObject)
        {
            return false;
        }
        if (CurrentGo != null && CurrentGo == targetObject)
        {
            return true;
        }
        NavMeshAgent nav = targetObject.GetComponent<NavMeshAgent>();
        if (null != nav)
        {
            distance += nav.radius;
        }

        // For Player with a non-zero angle, the sector is built around CurrentGo's position and
        // forward, not around SelfP. CurrentGo must then be non-null. Every other case is a plain
        // circle around SelfP, boundary included.
        if (types == MultiTargetType.Player)
        {
            //pve中的扇形检查
            if (Angles == 0)
            {
                IsInSectorArea = (SelfP - targetObject.transform.position).sqrMagnitude <= distance * distance;
            }
            else
            {
                IsInSectorArea = IsInShanXingArea(Angles, OffsetAngle, CurrentGo, targetObject.transform.position, distance);
            }
        }
        else
        {
            //pvp中的范围检查.
            IsInSectorArea = (SelfP - targetObject.transform.position).sqrMagnitude <= distance * distance;
        }
        return IsInSectorArea;
    }

    /// <summary>
    /// 检测target是否在自身的攻击范围内
    /// </summary>
    /// <param name="Angles"></param>
    /// <param name="Radius"></param>
    /// <param name="CurrentGo"></param>
    /// <param name="TargetVector"></param>
    /// <returns></returns>
    public static bool IsInShanXingArea(float Angles, float OffsetAngle, GameObject CurrentGo, Vector3 TargetVector, float Radius)
    {
        bool IsInShanXing = false;
        // Angles is the full sector width; halving it gives the allowed deviation on each side of
        // the axis.
        Angles /= 2;
        Quaternion tempQua = Quaternion.Euler(0, Angles + OffsetAngle, 0);
        Quaternion tempQua1 = Quaternion.Euler(0, -Angles + OffsetAngle, 0);

        Vector3 finalDir = Vector3.one;
        finalDir = tempQua * CurrentGo.transform.forward;
        Vector3 finalDir1 = Vector3.one;
        finalDir1 = tempQua1 * CurrentGo.transform.forward;


        Vector3 targetV1 = new Vector3(finalDir.x, 0, finalDir.z).normalized;
        Vector3 targetV2 = new Vector3(finalDir1.x, 0, finalDir1.z).normalized;

        Vector3 AttackV1 = CurrentGo.transform.position + targetV1 * Radius;
        Vector3 AttackV2 = CurrentGo.transform.position + targetV2 * Radius;

        // The sector axis is CurrentGo's forward turned by OffsetAngle degrees about the y axis.
        Quaternion target_tempQua = Quaternion.Euler(0, OffsetAngle, 0);

        Vector3 target_CurrentGoVec = UnityEngine.Vector3.one;
        target_CurrentGoVec = target_tempQua * CurrentGo.transform.forward;
        // The target must first be within Radius of CurrentGo, boundary included.
        if (Vector3.SqrMagnitude(CurrentGo.transform.position - TargetVector) <= Radius * Radius)
        {
            // Vector3.Angle measures in 3D and returns 0 to 180. With Angles 90 and offset 0 the
            // half-width is 45, so a level target 30 degrees off forward passes and one at 50
            // fails. Height differences also add to this angle.
            float angleInTarget = Vector3.Angle((TargetVector - CurrentGo.transform.position), target_CurrentGoVec);
            if (angleInTarget <= Angles)
            {
                IsInShanXing = true;
            }
        }
        return IsInShanXing;
    }

    /// <summary>
    /// Direction from v1 to v2 in the xz plane, in degrees from -180 to 180, measured from +x
    /// toward +z. Example: v1 at the origin and v2 = (0,0,1) give 90.
    /// </summary>
    private static double GetAngle(Vector3 v1, Vector3 v2)
    {

        return Math.Atan2(v2.z - v1.z, v2.x - v1.x) * 180 / Math.PI;
    }


    /// <summary>
    /// group 4的角色控制行为检测，是否到达指定的位置
    /// </summary>
    /// <param name="isReachTargetNames">要检测的对象名</param>
    /// <param name="isReachDestination">目标点</param>
    /// <param name="isReachRange">到达目标点的范围</param>

    public static bool isReach(string isReachTargetNames, GameObject isReachDestination, float isReachRange)
    {
        // Splits the comma list of names and replaces any "player" entry, in any case, with
        // "Player1,Player2,Player3". It then rejoins and re-splits, so "player,Boss" becomes four
        // names.
        GameObject[] targetGo = null;
        string[] targetNames = null;
        if (targetNames == null)
        {

            string[] nameParts = isReachTargetNames.Split(new char[] { ',' });
            for (int i = 0; i < nameParts.Length; i++)
            {
                if (nameParts[i].ToLower() == "player")
                {
                    nameParts[i] = "Player1,Player2,Player3";
                }
            }
            string tempIsReachTargetNames = string.Empty;
            for (int j = 0; j < nameParts.Length; j++)
            {
                if (j == nameParts.Length - 1)
                {
                    tempIsReachTargetNames += nameParts[j];
                }
                else
                {
                    tempIsReachTargetNames += nameParts[j] + ",";
                }
            }
            isReachTargetNames = tempIsReachTargetNames;
            if (isReachTargetNames.ToLower() == "player")
            {
                targetNames = new string[3] { "Player1", "Player2", "Player3" };
            }
            else
            {
                targetNames = isReachTargetNames.Split(new char[] { ',' });
            }
        }
        // Both arrays are locals created on each call, so every name is looked up again through
        // LevelManager.FindTarget.
        if (targetGo == null && targetNames.Length > 0)
        {
            targetGo = new GameObject[targetNames.Length];
        }
        if (targetGo != null)
        {
            for (int i = 0; i < targetGo.Length; i++)
            {
                if (targetGo[i] == null || !targetGo[i].activeInHierarchy)
                {
                    targetGo[i] = LevelManager.instance.FindTarget(targetNames[i]);
                }
                if (targetGo[i] != null)
                {

                    // A null destination logs and returns false, but only once some target was
                    // found; if no name resolves, the method returns false without logging.
                    if (isReachDestination == null)
                    {
                        Debuger.LogError("no reach destination");
                        return false;
                    }
                    float distance = Vector3.SqrMagnitude(targetGo[i].transform.position - isReachDestination.transform.position);
                    // Returns on the first found object strictly inside isReachRange, so one match
                    // among several names is enough.
                    if (distance < isReachRange * isReachRange)
                    {
                        return true;
                    }

                }
            }
        }
        return false;
    }

    /// <summary>
    /// 获取道具类型
    /// </summary>
    /// <param name="cid"></param>
    /// <returns></returns>
    public static ItemType GetItemType(string cid)
    {
        // Only ids classified as Prop are typed, by their third character: "1" is Material, "2" is
        // SoulStone and anything else stays None. Example: "xx2…" is SoulStone.
        ItemType itemType = ItemType.None;
        DataIdType dataIdtype = GetDataIdType(cid, false);
        if (dataIdtype == DataIdType.Prop)
        {
            string tag = cid.Substring(2, 1);
            if (tag == "1")
            {
                itemType = ItemType.Material;
            }
            else if (tag == "2")
            {
                itemType = ItemType.SoulStone;
            }
        }

        return itemType;
    }
    public static bool IsPVE()
    {
        // True for six modes: Activity, Activity1, Guard, Hide, Level and Run. Climb_Tower is not
        // among them.
        if (GameControl.instance.gameType == GameType.Activity
            || GameControl.instance.gameType == GameType.Activity1
            || GameControl.instance.gameType == GameType.Guard
            || GameControl.instance.gameType == GameType.Hide
            || GameControl.instance.gameType == GameType.Level
            || GameControl.instance.gameType == GameType.Run)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 辅助PVE的情况
    /// </summary>
    /// <returns></returns>
    public static bool IsAssistPve()
    {
        // Shares Level, Guard and Activity with IsPVE and adds Climb_Tower. Activity1, Hide and
        // Run return false here.
        if (GameControl.instance.gameType == GameType.Level
            || GameControl.instance.gameType == GameType.Guard || GameControl.instance.gameType == GameType.Activity
            || GameControl.instance.gameType == GameType.Climb_Tower)
        {
            return true;
        }
        return false;
    }

    public static bool IsTeach()
    {
        if (GameControl.instance.gameType == GameType.Teach)
        {
            return true;
        }
        return false;
    }

    public static bool IsInTeachForceMission()
    {
        // Linear scan of forceMissionId for the current mission id; an empty array gives false.
        for (int i = 0; i < forceMissionId.Length; i++)
        {
            if (GameControl.instance.missionId == forceMissionId[i])
            {
                return true;
            }
        }
        return false;

    }

    /// <summary>
    /// True when the kill list is non-empty and an entry is non-null with PlayerNumber 0. The first
    /// such entry ends the scan.
    /// </summary>
    public static bool IsGameFail()
    {
        bool gameFail = false;

        bool isNOTPlayer = false;
        if (LevelManager.instance.killPlayerModels != null)
        {
            // Trace: entries with PlayerNumber 2 and then 0 set the flag true, then false and
            // stop, so the result is true. Only null or nonzero entries leave the flag true and
            // give false.
            for (int i = 0; i < LevelManager.instance.killPlayerModels.Length; i++)
            {
                if (LevelManager.instance.killPlayerModels[i] != null && LevelManager.instance.killPlayerModels[i].PlayerNumber == 0)
                {
                    isNOTPlayer = false;
                    break;
                }
                else
                {
                    isNOTPlayer = true;
                }
            }
        }
        if ((LevelManager.instance.killPlayerModels != null && LevelManager.instance.killPlayerModels.Length > 0 && !isNOTPlayer))
        {

            gameFail = true;

        }
        return gameFail;
    }

    /// <summary>
    /// Reads the mission's GameFail column as ';'-separated "type,text" pairs. Every pair whose
    /// type equals FailType overwrites failInfo, so the last match wins. Example: "1,Time
    /// over;2,All dead" with FailType "2" yields "All dead". A matching pair without a comma throws
    /// when its second field is read.
    /// </summary>
    public static string GetGameFailInfor(string FailType, string LocalType)
    {
        string failInfo = string.Empty;
        if (!string.IsNullOrEmpty(DataSingleton<SceneTypeMgr>.instance._GetValueByPropertyName(GameControl.instance.missionId, SceneTypeKey.GameFail.ToString())))
        {
            string GameFailType = DataSingleton<SceneTypeMgr>.instance._GetValueByPropertyName(GameControl.instance.missionId, SceneTypeKey.GameFail.ToString());

            string[] failEntries = GameFailType.Split(new char[] { ';' });
            for (int i = 0; i < failEntries.Length; i++)
            {
                if (failEntries[i].Split(new char[] { ',' })[0] == FailType)
                {
                    failInfo = failEntries[i].Split(new char[] { ',' })[1];
                }
            }

        }
        // If the column is empty or nothing matched, the localized LocalType text is used instead.
        if (string.IsNullOrEmpty(failInfo))
        {
            failInfo = DataSingleton<LocalizationMgr>.instance.GetValue(LocalType);
        }
        return failInfo;
    }
	
	
    /// <summary>
    /// Formats seconds as zero-padded mm:ss. Minutes are not capped at 59, so 3725 gives "62:05".
    /// </summary>
    public static string FormatSecond(int second)
    {
        string result = "00:00";
        string minute = "00", ss = "00";

        int m = second / 60;
        if (m >= 10)
        {
            minute = m + "";
        }
        else
        {
            minute = "0" + m;
        }

        int s = second % 60;
        if(s >= 10)
        {
            ss = s + "";
        }
        else
        {
            ss = "0" + s;
        }
        result = minute + ":" + ss;

        return result;
    }
    /// <summary>
    /// Null or empty input returns null. Enum types take sourceVal as an integer index into
    /// Enum.GetNames, which lists names in order of their underlying values. So for {A=0,B=5,C=10},
    /// "1" yields B. A non-integer index or an out-of-range index throws.
    /// </summary>
    public static object CastValue(Type type, string sourceVal)
    {
        if (string.IsNullOrEmpty(sourceVal))
        {
            return null;
        }

        float parsedNumber = 0;
        if (!float.TryParse(sourceVal, out parsedNumber) &&
            Enum.IsDefined(typeof(HeroAllAttrs), sourceVal))
        {
            sourceVal = ((HeroAllAttrs)Enum.Parse(typeof(HeroAllAttrs), sourceVal)).ToString();
        }

        object result = null;

        if (type.IsEnum)
        {
            string[] enumValues = Enum.GetNames(type);
            int index = int.Parse(sourceVal + string.Empty);
            string enumName = enumValues[index];
            result = Enum.Parse(type, enumName);
        }
        else if (type == typeof(bool))
        {
            // Only the exact text "1" is true; "true" and "0" both give false.
            result = sourceVal == "1";
        }
        else
        {
            // Every other type goes through Convert.ChangeType, which parses with the current
            // culture and throws when the text does not fit the type.
            result = Convert.ChangeType(sourceVal, type);
        }

        return result;
    }

    /// <summary>
    /// Parses both arguments' ToString() as floats and returns their boxed float sum. A null
    /// argument or non-numeric text throws. ORide below does the same but multiplies.
    /// </summary>
    public static object Plus(object obj1, object obj2)
    {
        string str1 = obj1.ToString();
        string str2 = obj2.ToString();
        return float.Parse(str1) + float.Parse(str2);
    }

    public static object ORide(object obj1, object obj2)
    {
        string str1 = obj1.ToString();
        string str2 = obj2.ToString();
        return float.Parse(str1) * float.Parse(str2);
    }


    /// <summary>
    /// 得到装备类型名字
    /// </summary>
    /// <param name="typeIndex"></param>
    /// <returns></returns>
    public static string GetEquipmentTypeName(string typeIndex)
    {
        // Localization key is "equipType" followed by the index; GetCareerName and GetCampName
        // build "career" and "camp" keys the same way.
        return DataSingleton<LocalizationMgr>.instance.GetValue("equipType" + typeIndex);
    }

    /// <summary>
    /// 得到职业名
    /// </summary>
    /// <param name="careerIndex"></param>
    /// <returns></returns>
    public static string GetCareerName(string careerIndex)
    {
        return DataSingleton<LocalizationMgr>.instance.GetValue("career" + careerIndex);
    }


    public static string GetCampName(string campIndex)
    {
        return DataSingleton<LocalizationMgr>.instance.GetValue("camp" + campIndex);
    }


    /// <summary>
    /// Prefers a positive configured AI height. Otherwise it returns the tallest
    /// SkinnedMeshRenderer bounds height, which is twice extents.y, so 0.9 gives 1.8. It falls back
    /// to 1 when there are no renderers or every height is 0.
    /// </summary>
    public static float GetHeight(GameObject obj)
    {
        AI ai = obj.GetComponentInChildren<AI>();
        if (null != ai && ai.data.height > 0)
        {
            return ai.data.height;
        }

        float max = 0;
        SkinnedMeshRenderer[] skinnedMeshRenderer = obj.GetComponentsInChildren<SkinnedMeshRenderer>();
        for (int i = 0; i < skinnedMeshRenderer.Length; i++)
        {
            max = Mathf.Max(max, skinnedMeshRenderer[i].bounds.extents.y * 2.0f);
        }
        if (max <= 0)
        {
            return 1;
        }
        return max;
    }

    public static void CopyNdataContext(EZData.Context targetCtx, EZData.Context sourceCtx)
    {
        // Reflects over the source's runtime type, so targetCtx must be of that type or derived
        // from it.
        Type type = sourceCtx.GetType();
        PropertyInfo[] proInfos = type.GetProperties();
        foreach (PropertyInfo pro in proInfos)
        {
            MethodInfo method = pro.GetSetMethod();
            object value = pro.GetValue(sourceCtx, null);
            if (value is Property)
            {
                // 属性需要方法事件绑定,先忽略
                continue;
            }
            // Collections are handled even without a setter because the target's existing
            // collection instance is cleared and refilled rather than replaced. That target
            // collection must be non-null.
            if (method == null && !(value is Collection))
            {
                continue;
            }
            if (value is Collection)
            {
                Collection fromCol = value as Collection;
                Collection toCol = (Collection)pro.GetValue(targetCtx, null);
                int count = fromCol.ItemsCount;
                toCol.BaseClear();

                for (int i = 0; i < count; i++)
                {
                    Context item = fromCol.GetBaseItem(i);
                    // Each source item is handed to AddItem in index order, keeping the source
                    // order.
                    toCol.AddItem(item);
                }
            }
            else
            {
                pro.SetValue(targetCtx, value, null);
            }
        }

        //Filed
        FieldInfo[] fieldInfos = type.GetFields();
        // Public fields are copied afterwards, value by value, with no skipping.
        foreach (FieldInfo field in fieldInfos)
        {
            object value = field.GetValue(sourceCtx);
            field.SetValue(targetCtx, value);
        }
    }

    /// <summary>
    /// 得到英雄的战力
    /// </summary>
    /// <param name="propertyDataDic"></param>
    /// <returns></returns>
    public static int GetFightVal(Dictionary<string, string> propertyDataDic)
    {
        // Every one of the twelve keys must be present and numeric, or the lookup or float.Parse
        // throws. The coefficient names do not match the stats they weight, so read the pairings
        // from the formulas below.
        float k2 = 1;
        float k1 = 10;
        float k3defBase = 0.005f;
        float k3wisBase = 0.005f;
        float k3elseBase = 0.002f;
        float k3cri = 0.012f;
        float k3harmReduce = 0.100f;
        float k3breakArm = 0.002f;
        float k3evaBase = 0.002f;
        float k3suckBlood = 0.001f;
        float k3cureAdd = 0.002f;
        float k3AttSpe = 1;

        float hpBase = float.Parse(propertyDataDic[BasePropKey.hpBase + string.Empty]);
        float attBase = float.Parse(propertyDataDic[BasePropKey.attBase + string.Empty]);
        float magicStr = float.Parse(propertyDataDic[BasePropKey.magicStr + string.Empty]);
        float defBase = float.Parse(propertyDataDic[BasePropKey.defBase + string.Empty]);
        float wisBase = float.Parse(propertyDataDic[BasePropKey.wisBase + string.Empty]);
        float cri = float.Parse(propertyDataDic[BasePropKey.cri + string.Empty]);
        float breakArm = float.Parse(propertyDataDic[BasePropKey.breakArm + string.Empty]);
        float harmReduce = float.Parse(propertyDataDic[BasePropKey.harmReduce + string.Empty]);
        float evaBase = float.Parse(propertyDataDic[BasePropKey.evaBase + string.Empty]);
        float suckBlood = float.Parse(propertyDataDic[BasePropKey.suckBlood + string.Empty]);
        float cureAdd = float.Parse(propertyDataDic[BasePropKey.cureAdd + string.Empty]);
        float attSpe = float.Parse(propertyDataDic[BasePropKey.attSpe + string.Empty]);

        // Attack part is the average of attBase and magicStr, times 10, times (1 + cri·0.002 +
        // breakArm·0.012 + attSpe·0.002). Example: 100 and 60 give 800, and with cri 10 the
        // multiplier is 1.02, giving 816.
        float attackPart = ((attBase + magicStr) / 2) * k1 * (1 + cri * k3elseBase + breakArm * k3cri + attSpe * k3cureAdd);
        // HP part is hpBase times (1 + 0.005 each for wisBase and defBase, 0.1·harmReduce, 0.002
        // each for evaBase and suckBlood, 0.001·cureAdd). With hpBase 1000 and the rest 0 it is
        // 1000, so the example totals 1816 after the cast truncates.
        float hpPart = hpBase * (1 + wisBase * k3defBase + defBase * k3wisBase + harmReduce * k3harmReduce + evaBase * k3breakArm + suckBlood * k3evaBase + cureAdd * k3suckBlood);
        float result = (attackPart + hpPart) * k3AttSpe;
        return (int)result;
    }

    public static int GetWeekDay()
    {

        DateTime TargetDate = GetServerDateTime();
        // 0 is Sunday through 6 for Saturday, taken from the server time as returned, without
        // ToLocalTime.
        int WeekDay = (int)TargetDate.DayOfWeek; //获取周几
        return WeekDay;
    }
    /// <summary>
    /// 获取通天塔毕空战斗次数
    /// </summary>
    /// <param name="missionId">若为空则取出总的最大次数</param>
    /// <returns></returns>
    public static int GetStarTrekMaxNumber(string missionId = "")
    {
        int Number = 0;
        int weekIndex = 1;
        DateTime TargetDate = GetServerDateTime();
        int WeekDay = (int)TargetDate.DayOfWeek; //获取周几
        

        // Seconds elapsed in the day, from the local-time hour, minute and second.
        float dayOverTime = GetServerDateTime().ToLocalTime().Hour * 3600 + GetServerDateTime().ToLocalTime().Minute * 60 + GetServerDateTime().ToLocalTime().Second * 1; //获取当天已过的秒数
        // Maps weekday to 1 for Monday through 7 for Sunday, with the day switching at 05:00. Up
        // to exactly 05:00:00 the previous day is used. Example: Monday at 03:00 gives 7 and
        // Monday at 06:00 gives 1.
        switch (WeekDay)
        {
            case 0: //在星期天
                if (5*3600 - dayOverTime >= 0)
                {
                    weekIndex = 6;
                }
                else
                {
                    weekIndex = 7;
                }
                break;
            case 1:
                if (5*3600 - dayOverTime >= 0)
                {
                    weekIndex = 7;
                }
                else
                {
                    weekIndex = 1;
                }
                break;
            case 2:
                if (5*3600 - dayOverTime >= 0)
                {
                    weekIndex = 1;
                }
                else
                {
                    weekIndex = 2;
                }
                break;
            case 3:
                if (5*3600 - dayOverTime >= 0)
                {
                    weekIndex = 2;
                }
                else
                {
                    weekIndex = 3;
                }
                break;
            case 4:
                if (5*3600 - dayOverTime >= 0)
                {
                    weekIndex = 3;
                }
                else
                {
                    weekIndex = 4;
                }
                break;
            case 5:
                if (5*3600 - dayOverTime >= 0)
                {
                    weekIndex = 4;
                }
                else
                {
                    weekIndex = 5;
                }
                break;
            case 6:
                if (5*3600 - dayOverTime >= 0)
                {
                    weekIndex = 5;
                }
                else
                {
                    weekIndex = 6;
                }
                break;
        }

        // Without a mission id, it sums times over module "2" entries whose opendate text contains
        // the weekIndex digit. This is a substring test, so "1,3,5" matches day 3. With a mission
        // id, it sums module "2" entries with that id on any day. Missing keys or non-integer
        // times throw.
        if (string.IsNullOrEmpty(missionId))
        {
            foreach (KeyValuePair<string, Dictionary<string, string>> kv in DataSingleton<ActivityFbMgr>.instance.IdDataDic)
            {
                if (kv.Value[ActivityFbKey.module.ToString()] == "2" && kv.Value[ActivityFbKey.opendate.ToString()].Contains(weekIndex.ToString()))
                {
                    Number += int.Parse(kv.Value[ActivityFbKey.times.ToString()]);
                }
            }
        }
        else
        {
            foreach (KeyValuePair<string, Dictionary<string, string>> kv in DataSingleton<ActivityFbMgr>.instance.IdDataDic)
            {
                if (kv.Value[ActivityFbKey.module.ToString()] == "2" && kv.Value[ActivityFbKey.id.ToString()] == missionId)
                {
                    Number += int.Parse(kv.Value[ActivityFbKey.times.ToString()]);
                }
            }
        }

        return Number;

    }

    /// <summary>
    /// 格式化获取时间
    /// </summary>
    /// <returns></returns>
    public static string GetProtossOverTime()
    {
        string curTime = string.Empty;
        // Appends a fixed text suffix to GetProtossTime(); the suffix is not passed through
        // LocalizationMgr.
        curTime = GetProtossTime() + "积分争夺结束";
        return curTime;

    }
}
