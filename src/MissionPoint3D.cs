/*
 * Stands for one mission node on the map, identified by its GameObject name. Awake works out
 * CanElite from the name's suffix. RefreshData, which MissionMapControl.SetMissionType calls on
 * active points, resolves the real mission id for the difficulty through chapterIdDic and then
 * either fills the linked MissionStars3D or swaps the node texture. OnClickPoint checks the type,
 * the closed state, prerequisites and level in that order before opening the mission info page.
 * OnUpdate, driven by MissionMapControl.OnLateUpdate, keeps the stars widget placed over the node.
 */
using UnityEngine;

/// <summary>
/// 用于卡片上每个章节显示的详细数据
/// 挂载于章节模型上，得到真实ID后再将数据刷新到显示上
/// </summary>
public class MissionPoint3D : MonoBehaviour
{
    /// <summary>
    /// 挂接的章节地图ID
    /// 对应模型的名字
    /// </summary>
    private string missionId = string.Empty;

    /// <summary>
    /// 用于判断是否是精英关卡
    /// 根据模型名称结尾数判断
    /// </summary>
    private bool canElite = false;

    /// <summary>
    /// Set by RefreshData. Until then RealMissionId falls back to missionId, which only
    /// OnClickPoint fills, and it is empty if neither has run.
    /// </summary>
    private string realMissionId = string.Empty;

    public string RealMissionId
    {
        get
        {
            if (string.IsNullOrEmpty(realMissionId))
            {
                return missionId;
            }
            else
            {
                return realMissionId;
            }
        }
    }

    public bool CanElite
    {
        get
        {
            return canElite;
        }
    }

    //记录
    public MissionMapControl missionMapControl;

    public GameObject stars;

    void Awake()
    {
        SetCanElite();
    }

	/// <summary>
	/// 实例化错误板页的Stars并赋值与显示
	/// </summary>
	/// <param name="temp3Ds">所有Stars节点</param>
    public void SetStars(MissionStars3D[] temp3Ds)
    {
        // Links the widget named "missionStars_" plus this node's name. If several match, the last
        // one wins. With no match, stars keeps its previous value.
        for (int i = 0; i < temp3Ds.Length; i++)
        {
            if ("missionStars_" + this.gameObject.name == temp3Ds[i].gameObject.name)
            {
                stars = temp3Ds[i].gameObject;
            }
        }
    }

	/// <summary>
	/// 描述：
	///		选择关卡信息
	/// 使用：
	///		1、先根据关卡进行获取当前关卡在当前难度模式下的关卡ID跟key
	///		2、接着根据用户当前身上的关卡信息信息进行判断，如果没有通关或者为可重新挑战关卡则进行以下操作
	///		3、根据关卡的key获取当前关卡的状态，否则直接返回
	///		3、根据前置关卡是否全部通关进行判断，若未全部通关则根据是否当前模式进行提示未完成
	///	   4、当完成所有前置条件后则根据关卡信息中的消耗体力进行判断，小于消耗体力则跳转至等级不足面板
	///		5、合法时则跳转至任务信息页签
	/// </summary>
	/// <param name="missionType"></param>
    public void OnClickPoint(MissionType missionType)
    {
        // Blocks non-elite nodes in Elite or Nightmare mode, even though SetMissionType normally
        // hides them.
        if (missionType != MissionType.Normal && !CanElite)
        {
            Debuger.LogError("精英模型下点击了非精英关卡 ");
            return;
        }

        //算出当前任务按钮对应的Id
        missionId = GetMissionId(missionType);
        //因为当前存在一些任务无关的点击因此引用当前容器
        string curMissionId = missionId;

        //获取当前可以挑战的关卡信息
        UserMissionInfo info = DataSingleton<UserMgr>.instance.GetMissionInfo(curMissionId);
        //关卡可以挑战或者可以重复挑战则返回
        if (info.IsCloseByWin())
        {
            return;
        }

        //根据当前挑战的关卡id得到其前置关卡ids，根据是否通关得到布尔值
        string[] preMissionIds = DataSingleton<SceneTypeMgr>.instance.GetPrePoints(curMissionId);
        bool hasPassPre = true;
        foreach (var preMissionId in preMissionIds)
        {
            // Entries equal to "0" are skipped and not checked as prerequisites.
            if (preMissionId != "0")
            {
                UserMissionInfo info2 = DataSingleton<UserMgr>.instance.GetMissionInfo(preMissionId);
                if (info2.hasWin == false)
                {
                    // Stops at the first unbeaten prerequisite, which is enough to block the tap.
                    hasPassPre = false;
                    break;
                }
            }
        }

        //如果前置任务没有通关
        if (!hasPassPre)
        {
            if (missionType != MissionType.Normal)
            {
                //在有难度限制下并且有前置未完成条件则提示该难度下的前置关卡未完成信息
                string id = DataSingleton<SceneTypeMgr>.instance._GetValueByPropertyName(curMissionId, SceneTypeKey.chapter1.ToString());
                //如果任务id结尾为0则代表关卡为新章节的第一个关卡，则不需要提示未完成
                if (curMissionId.EndsWith("0"))
                {
                    string difficulty = "普通";
                    switch (missionType)
                    {
                        case MissionType.Normal:
                            difficulty = "普通";
                            break;
                        case MissionType.Elite:
                            difficulty = "精英";
                            break;
                        case MissionType.Nightmare:
                            difficulty = "噩梦";
                            break;
                    }

                    // {0} is filled with the chapter value and {1} with the localized difficulty
                    // name.
                    MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("请先通关{1}难度第{0}章",id, difficulty));
                }
                else
                //不是每个章节开头时则提示未通关
                {
                    MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("请先完成前面的关卡"));
                }
            }
            else//普通信息则提示未通关
            {
                MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("请先完成前面的关卡"));
            }
            return;
        }

        //所有条件都合格才弹出任务信息页签
        int nowLv = int.Parse(DataSingleton<SceneTypeMgr>.instance._GetValueByPropertyName(curMissionId, SceneTypeKey.reqlv.ToString()));
        if (DataSingleton<UserMgr>.instance.GetLevel() < nowLv)
        {
            MonoSingleton<MainPageMgr>.instance.BringPageLevelShortage(true, curMissionId);
            return;
        }

        MonoSingleton<MainPageMgr>.instance.BringMissionInfoPage(true, curMissionId);

    }

	/// <summary>
	/// 描述：
	///		获取起点关卡ID
	/// 使用：
	///		用于保存关卡的相关信息
	/// </summary>
	/// <param name="missionType">章节难度类型</param>
    public string GetMissionId(MissionType missionType)
    {
        //模型名称+类型 = 章节地图对飞映射中的key
        string key = string.Format("{0}_{1}", (int)missionType, this.gameObject.name);
        //判断当前对应难度的关卡id
        return DataSingleton<SceneTypeMgr>.instance.chapterIdDic[key];
    }

    /// <summary>
    /// 根据模型名称判断是否为精英章节
    /// </summary>
    public void SetCanElite()
    {
        // Elite-capable nodes end in _0, _3, _6, _9 or _12. For example, "2_3" is elite-capable
        // and "2_4" is not.
        if (this.gameObject.name.EndsWith("_0") ||
            this.gameObject.name.EndsWith("_3") ||
            this.gameObject.name.EndsWith("_6") ||
            this.gameObject.name.EndsWith("_9") ||
            this.gameObject.name.EndsWith("_12"))
        {
            canElite = true;
        }
        else
        {
            canElite = false;
        }
    }

	//关于关卡信息的是呈现

    /// <summary>
    /// 描述：
    ///		刷新关卡数据
    /// 使用：
    ///		根据难度进行关卡id获取，然后根据id得到该关卡的数据，根据数据判断显示
    /// </summary>
    /// <param name="missionType">在当前难度下的关卡数据</param>
    public void RefreshData(MissionType missionType)
    {
        // Inactive nodes are left untouched, so their realMissionId keeps its earlier value.
        if (!this.gameObject.activeSelf)
        {
            return;
        }

        string id = GetMissionId(missionType);
        UserMissionInfo info = DataSingleton<UserMgr>.instance.GetMissionInfo(id);

        // Stored before display so RealMissionId and SetCurrentMissionEffect see the id for the
        // current difficulty.
        realMissionId = id;

        //如果有stars组件则进行匹配刷新显示
        if (stars)
        {
            MissionStars3D starComp = stars.GetComponent<MissionStars3D>();
            // Stars show only after a win. A value of 0 makes MissionStars3D hide the whole star
            // group.
            if (info.hasWin)
            {
                starComp.SetStar(info.star);
            }
            else
            {
                starComp.SetStar(0);
            }

            starComp.SetFirstData(info);
        }
        else
        {
            //没有星omponent则刷新贴图
            if (!info.canReplay && info.hasWin)
            {
                this.renderer.material.mainTexture = missionMapControl.texture2;
            }
            else
            {
                this.renderer.material.mainTexture = missionMapControl.texture1;
            }
        }
    }

    /// <summary>
    /// 被lateupdate调用来设置位置
    /// </summary>
    public void OnUpdate()
    {
        //无模型设置3d ngui贴图显示
        if (stars)
        {
            // The node is projected to the screen and back at depth 15, so the widget sits over
            // the node at a fixed distance from the camera. The x rotation cancels the camera
            // pitch.
            Camera cam = missionMapControl.mapCamera;
            Vector3 screenPos = cam.WorldToScreenPoint(transform.position);
            Vector3 worldPos = cam.ScreenToWorldPoint(new Vector3(screenPos.x, screenPos.y, 15));
            stars.transform.position = worldPos;
            stars.transform.localEulerAngles = new Vector3(-missionMapControl.mapCamera.transform.localEulerAngles.x, 0, 0);
        }
    }
}
