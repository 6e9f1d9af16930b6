/*
 * A chapter treasure box that reacts to the "PlayerChestAnimation" message, which carries a
 * difficulty. For each of the three reward slots it compares the user's chapter stars with the
 * slot's threshold and checks whether the slot was claimed. It then hides itself when all three
 * are claimed, plays a looping "action" when any can be claimed, and otherwise plays "idle".
 * MissionMapControl reads chapter when the box is tapped.
 */
using UnityEngine;

/// <summary>
/// 描述：
///		该模型用于初始判断当前地图是否可以领取奖励
/// 使用：
///		当该模型被激活后则播放对应关卡的动画，如果
/// </summary>
public class MissionReward3D : MonoBehaviour
{
    public int chapter;

    public Animation boxAnim;

    /// <summary>
    /// 用于显示宝箱剩余多少个奖励未领取
    /// </summary>
    [HideInInspector]
    public int UserGetNumber = 0;

    /// <summary>
    /// 用于显示宝藏是否有奖励
    /// </summary>
    public bool BoxHasReward = false;
	/// <summary>
	/// 描述：
	///		动画触发控制
	/// 使用：
	///		根据3个不同状态的判断进行播放不同动画
	/// </summary>
    public void PlayIdle()
    {
        Play("idle");
    }

    public void PlayAction()
    {
        Play("action");
    }

    public void PlayOpen()
    {
        Play("open");
    }

    void Awake()
    {
        // Subscribed in Awake and removed in OnDestroy, so the box keeps reacting while inactive
        // and can reactivate itself.
        Messenger<MissionType>.AddListener("PlayerChestAnimation", PlayerChestAnimation);
    }

    void OnDestroy()
    {
        Messenger<MissionType>.RemoveListener("PlayerChestAnimation", PlayerChestAnimation);
    }

	/// <summary>
	/// 描述：
	///		宝箱动画播放
	/// 使用：
	///		限制后续设计范围，使关卡章节宝箱只可是为3种状态中间过程动画（1：idle ,2:action, 3:close），其他状态得到状态后隐藏模型
	/// </summary>
	/// <param name="missionType">章节难度类型</param>
    private void PlayerChestAnimation(MissionType missionType)
    {
        //根据章节跟当前难度获取一个mission
        string strKey;
        {
            // The key is the type number, then "0", then the chapter. For type 1, chapter 4 gives
            // "104" and chapter 12 gives "1012".
            string mt = ((int)missionType) + "0";
            strKey = mt + chapter;
        }

        int hasgetNum = 0;
        //默认宝箱无奖励
        bool boxHasReward = false;
        int noGetNum=0;
        //遍历3个宝箱
        for (int i = 1; i <= 3; i++)
        {
            string starkey = "star" + i;
            string rewardkey = "reward" + i;
			//1.根据章节跟当前难度获取一个mission2.获取关卡宝箱中奖励星星数3.通过章节跟当前难度获取渠道
            string reward = DataSingleton<SceneRewardMgr>.instance._GetValueByPropertyName(strKey, rewardkey);
            // int.Parse throws if the star threshold field is not numeric.
            int star =int.Parse( DataSingleton<SceneRewardMgr>.instance._GetValueByPropertyName(strKey, starkey));
			//4获取是否获取过该奖励
            bool hasGetReward = DataSingleton<UserCkstarRewardMgr>.instance.HasGetReward(strKey, i);
			//5.通过章节跟当前难度获取难度系数通过章节获取当前任务章节在当前难度下的star
            bool hasStar = DataSingleton<UserCkpotMgr>.instance.GetStarByChapter(((int)missionType).ToString(), chapter.ToString()) >= star;
           //判断该宝箱是否有奖励
            if (hasStar && !hasGetReward)
            {
                boxHasReward = true;//认为赋值成true之后其他方法执行不会赋值为false
            }
           //持续进行统计可领奖励
            else if (hasGetReward)
            {
                hasgetNum++;
            }
            else
            {
                noGetNum++;
            }
        }
        UserGetNumber = hasgetNum;
		BoxHasReward = boxHasReward;
		//当3个奖励都已领取时隐藏模型
		if (hasgetNum == 3)
        {
            this.gameObject.SetActive(false);
        }
		//是否有未领取到的奖励，有则播放动画
		else if (boxHasReward)
		{
			this.gameObject.SetActive(true);
			PlayAction();
		}
		//否则认为无奖励
		else
		{
			this.gameObject.SetActive(true);
			PlayIdle();
		}
    }

	/// <summary>
	/// 动画播放
	/// </summary>
	/// <param name="animName">动画名称</param>
    void Play(string animName)
	{
        // The animation starts only if it is not already playing, so repeated messages do not
        // restart it. Every clip played here loops.
        if (!boxAnim.IsPlaying(animName))
        {
			//指定播放该动画
			boxAnim.Play(animName);
			//指定该动画的播放方式为循环。
			boxAnim[animName].wrapMode = WrapMode.Loop;
        }
    }


}
