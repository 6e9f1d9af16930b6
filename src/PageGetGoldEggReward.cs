/*
 * Runs the gold egg smashing panel. A set of egg slots is filled from a list of "id&number"
 * strings, the player may smash up to two of them through a server request, and the remaining eggs
 * are then revealed. RefreshEggInfo rebuilds the slots and unlocks smashing 5.5 seconds later.
 * Each accepted click from an egg's SmashEggInfor calls SmashGoldEgg, which sends the request, and
 * the reply comes back as the UpdateSmashGoldEggReword message handled by UpdateSmashGoldEgg.
 * After the first smash Update counts WaitTime down, and whenever the round is open with WaitTime
 * at or below zero it calls OpenOtherReward, which hands the leftover rewards to the unsmashed
 * slots before ToEnd closes the round. SmashEggList, leaveReward and getEggList hold the slot,
 * unclaimed and claimed rewards, while IsCanSmack, isEnd and SmashNumber gate the clicks.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// 砸金蛋面板
/// </summary>
public class PageGetGoldEggReward : TweenPage
{
    /// <summary>
    /// 图片收缩动画
    /// </summary>
    public UIPlayTween IconPlay = null;
    /// <summary>
    /// 蛋收缩动画
    /// </summary>
    public UIPlayTween EggPlay = null;
    /// <summary>
    /// 整体收缩动画
    /// </summary>
    public UIPlayTween EffectPlay = null;

    /// <summary>
    /// Egg slot tweens, indexed by slot: slot i of SmashEggList and of the context's EggList plays
    /// PlayList[i]. Each entry needs children named "01" and "icon", which Awake, InitPosition and
    /// ResetOnPlay look up.
    /// </summary>
    public List<UIPlayTween> PlayList = null;

    /// <summary>
    /// 砸蛋次数
    /// </summary>
    [HideInInspector]
    public int SmashNumber = 0;

    /// <summary>
    /// Data-bound context shared with the page manager; the panel drives its labels, buttons, tips
    /// and effects by writing to it.
    /// </summary>
    private GetGoldEggRewardContext getGoldEggRewardContext;

    /// <summary>
    /// Resting local position of the egg child "01", captured once in Awake from the first slot and
    /// copied to every slot by InitPosition.
    /// </summary>
    private Vector3 EggPosition;

    /// <summary>
    /// Resting local position and scale of the "icon" child, taken from the first slot in the same
    /// way.
    /// </summary>
    private Vector3 IconPosition;

    private Vector3 IconScale;

    /// <summary>
    /// 是否结束
    /// </summary>
    public bool isEnd = false;
    /// <summary>
    /// 砸一次需要花费的钻石
    /// </summary>
    private int CostDimous = 0;

    /// <summary>
    /// 是否可以砸蛋
    /// </summary>
    public bool IsCanSmack = false;
    /// <summary>
    /// 记录是否第一次开始
    /// </summary>
    private bool iSStart = false;

    //类初始化
    protected override void Awake()
    {
       
        base.Awake();

        getGoldEggRewardContext = MonoSingleton<MainPageMgr>.instance.Context.getGoldEggRewardContext;

        // Registers this instance as the manager's pageGetGoldEggReward, which is how ToBack and
        // SmashEggInfor reach this panel.
        MonoSingleton<MainPageMgr>.instance.Context.pageGetGoldEggReward = this;

        // The diamond price is read once here as an int; TrunDiam below holds the same constant as
        // text.
        CostDimous = (int)DataSingleton<ConstantMgr>.instance.GetValue("poundsEgg_expend_diam");

        getGoldEggRewardContext.IsShowTurn = false;

        getGoldEggRewardContext.IsShowSigleBtn = true;

        getGoldEggRewardContext.TrunDiam =DataSingleton<ConstantMgr>.instance.GetValue("poundsEgg_expend_diam")+string.Empty;

        // Both subscriptions are removed in OnDestroy. The server reply to a smash arrives as
        // UpdateSmashGoldEggReword and the slot list arrives as RefreshEggInfo.
        Messenger<Dictionary<string, object>>.AddListener("UpdateSmashGoldEggReword", UpdateSmashGoldEgg);
        Messenger<object>.AddListener("RefreshEggInfo", RefreshEggInfo);

        // Only the first slot is sampled, and InitPosition applies its pose to every slot; with an
        // empty PlayList nothing is sampled and InitPosition has no slots to touch.
        if (PlayList.Count >= 1)
        {
            EggPosition = this.PlayList[0].gameObject.transform.FindChild("01").transform.localPosition;
            IconPosition = this.PlayList[0].gameObject.transform.FindChild("icon").transform.localPosition;
            IconScale = this.PlayList[0].gameObject.transform.FindChild("icon").transform.localScale;
        }
        
       
    }

    /// <summary>
    /// 返回
    /// </summary>
	public void ToBack()
    {
        //当首次抽完游戏都没有退出的时候展示剩下的三个奖励
        if (MonoSingleton<MainPageMgr>.instance.Context.pageGetGoldEggReward.SmashNumber == 1 && MonoSingleton<MainPageMgr>.instance.Context.pageGetGoldEggReward.WaitTime > 0)
        {
            // Backing out while the second-smash window is open (one smash done, timer still
            // running) reveals the rest instead of closing. A second press then finds SmashNumber
            // reset to 0 by ToEnd and takes the else branch.
            MonoSingleton<MainPageMgr>.instance.Context.pageGetGoldEggReward.OpenOtherReward();
        }
        else
        {
            // Closes the panel and parks every egg through ResetOnPlay.
            MonoSingleton<MainPageMgr>.instance.BringPageGetGoldEggReward(false);
            //重置砸蛋界面点击状态为false
            MonoSingleton<MainPageMgr>.instance.Context.pageGetGoldEggReward.ResetOnPlay();
        }
        
    }


    void OnDestroy()
    {
        Messenger<Dictionary<string, object>>.RemoveListener("UpdateSmashGoldEggReword", UpdateSmashGoldEgg);
        Messenger<object>.RemoveListener("RefreshEggInfo", RefreshEggInfo);
    }

    /// <summary>
    /// 界面刷新进入，更新砸蛋界面数据
    /// </summary>
    /// <param name="infos"></param>
    public void RefreshEggInfo(object infos)
    {
        // Expects a List<object> whose items' ToString() gives "id&number"; any other object makes
        // eggData null.
        List<object> eggData = infos as List<object>;
        // Per-round state is cleared on every refresh, so a round starts with no claimed eggs, no
        // smashes and no timer.
        getEggList.Clear();
        //按钮点击组件初始
        IsCanSmack = false;
        //物品组初始
        leaveReward.Clear();
      eggIndex = -1;
      getGoldEggRewardContext.IsShowTurn = false;
      getGoldEggRewardContext.IsShowSigleBtn = true;
      isEnd = false;
      SmashNumber = 0;
      WaitTime = 0;
        //蛋位置重置
        ResetOnPlay();
    
        //砸蛋界面第一次进入
      if (!iSStart)
      {
        // The slot rebuild happens only on the first refresh after OnPreBringIn clears iSStart;
        // later refreshes while the panel stays open only reset state and leave the slots as they
        // are.
        InitPosition();
        SmashEggList.Clear();
        //获取奖励数据
        GetSmashEggData(false, eggData);

        // Length of the second-smash window; Update only spends it while SmashNumber is 1.
        WaitTime = DataSingleton<ConstantMgr>.instance.GetValue("PoundsEgg_time");

        getGoldEggRewardContext.Effect = string.Empty;
        getGoldEggRewardContext.Effect = "1";

        // Smashing stays locked until waiterBegin finishes. It measures Time.realtimeSinceStartup,
        // so Time.timeScale does not affect the 5.5 seconds.
        StartCoroutine(waiterBegin());
        iSStart = true;

      }

    }

    /// <summary>
    /// 砸蛋更新蛋数据
    /// </summary>
    /// <param name="rewardsList"></param>
    private void UpdateSmashGoldEgg(Dictionary<string, object> rewardsList)
    {
        // Reward list converted from the server dictionary. Only its first entry is written into
        // the egg, while DelayShowReward passes the whole list to the reward page.
        List<BaseItemContext> allContext = DataSingleton<UserMgr>.instance.GetRewardList(rewardsList);
        // rand02 is the slot index stored in the model the player clicked; SmashGoldEgg set
        // eggIndex before the request went out.
        int rand02 = SmashEggList[eggIndex].Index;
        PlayList[rand02].resetOnPlay = true;
        PlayList[rand02].Play(true);
        string cid = string.Empty;
        string amount = string.Empty;
            // cid and amount are joined with '&' and split again below, so idNumber.Split('&')[0]
            // is cid and [1] is amount.
            cid = allContext[0].CID;
            amount = allContext[0].Amount;
        string idNumber = cid + "&" + amount;
        getGoldEggRewardContext.EggList.GetItem(rand02).IsHero = Tools.GetDataIdType(idNumber.Split('&')[0],false) == DataIdType.Hero;
        getGoldEggRewardContext.EggList.GetItem(rand02).cid = cid;
        if (getGoldEggRewardContext.EggList.GetItem(rand02).IsHero)
        {
            // Frame sprite names come from the last character of the id: an id ending in 3 gives
            // "head_box03b" and "head_box031a".
            getGoldEggRewardContext.EggList.GetItem(rand02).HeroBg = "head_box" + "0" + idNumber.Split('&')[0].Substring(idNumber.Split('&')[0].Length - 1, 1) + "b";
            getGoldEggRewardContext.EggList.GetItem(rand02).HeroBox = "head_box" + "0" + idNumber.Split('&')[0].Substring(idNumber.Split('&')[0].Length - 1, 1) + "1a";
        }
        getGoldEggRewardContext.EggList.GetItem(rand02).Icon =Tools.GetIconByDataId(idNumber.Split('&')[0]);
        getGoldEggRewardContext.EggList.GetItem(rand02).ItemNumber = idNumber.Split('&')[1];

        // A model with the same id and amount is matched against leaveReward, so OpenOtherReward
        // does not hand the server's item out again.
        LuckyTurntableModel sigleReward = new LuckyTurntableModel();

        sigleReward.EquipId = allContext[0].CID;
        sigleReward.EquipNumber = int.Parse(allContext[0].Amount);

        sigleReward.Index = eggIndex;
        //移除已经展示的内容
        RemoveEgg(sigleReward);

        // After the first smash the back button is relabelled 结束砸蛋 and the diamond cost is shown.
        // After the second smash the remaining eggs open two seconds later.
        if (SmashNumber == 1)
        {
            getGoldEggRewardContext.ShowBack = true;
            //结束砸蛋
            getGoldEggRewardContext.BtnName = DataSingleton<LocalizationMgr>.instance.GetValue("结束砸蛋");

            getGoldEggRewardContext.ShowDiamous = true;
        }
        else if (SmashNumber == 2)
        {
            StartCoroutine(DelayOpenOthers());
        }
        

        // Runs for every smash: one second later the reward page opens, the egg's swirl effect
        // starts and IsCanSmack is restored.
        StartCoroutine(DelayShowReward(allContext, getGoldEggRewardContext.EggList.GetItem(rand02)));

    }

    /// <summary>
    /// 移除已经展示的物品
    /// </summary>
    /// <param name="ltl"></param>
    private void RemoveEgg(LuckyTurntableModel ltl)
    {
        // Removes only the first entry matching both id and amount, so duplicate rewards lose one
        // copy per call; when nothing matches, the list is left unchanged.
        for (int i = 0; i < leaveReward.Count; i++)
        {
            if (ltl.EquipId == leaveReward[i].EquipId &&
                ltl.EquipNumber == leaveReward[i].EquipNumber)
            {
                leaveReward.RemoveAt(i);
                return;
            }
        }
    }


    IEnumerator DelayShowReward(List<BaseItemContext> rewardsList,SmashEggInfor sei)
    {
        // The egg tween started in UpdateSmashGoldEgg gets one second before the reward page
        // opens.
        yield return new WaitForSeconds(1f);

        //弹出奖励界面
        if (rewardsList.Count > 0)
        {
            // An empty reward list skips the page but still re-enables smashing below.
            MonoSingleton<MainPageMgr>.instance.BringPageGetReward(true, rewardsList);
        }
        //漩涡特效开始
        sei.SelectEffect = "1";
        //可以砸蛋
        IsCanSmack = true;

    }

    /// <summary>
    /// 界面打开前执行
    /// </summary>
    protected override void OnPreBringIn()
    {
        base.OnPreBringIn();
        // Clearing iSStart makes the next RefreshEggInfo rebuild the slots.
        iSStart = false;
        getGoldEggRewardContext.ShowBack = false;
    }


    /// <summary>
    /// 延迟5.5秒来执行接下来的动作
    /// </summary>
    /// <returns></returns>
    IEnumerator waiterBegin()
    {
        float BeginTime = Time.realtimeSinceStartup;
        while (Time.realtimeSinceStartup - BeginTime < 5.5f)
        {
            yield return null;
        }
        IsCanSmack = true;

    }
    /// <summary>
    /// 效果恢复
    /// </summary>
    void InitPosition()
    {
        // Copies the first slot's resting pose, captured in Awake, onto every slot's egg and icon.
        for (int i = 0; i < PlayList.Count; i++)
        {
            //蛋坐标恢复
            this.PlayList[i].gameObject.transform.FindChild("01").transform.localPosition = EggPosition;
            //图标恢复
            this.PlayList[i].gameObject.transform.FindChild("icon").transform.localPosition = IconPosition;
            this.PlayList[i].gameObject.transform.FindChild("icon").transform.localScale = IconScale;
        }
    }

    /// <summary>
    /// 玩家点击“砸开“
    /// </summary>
    /// <param name="Index"></param>
    public void SmashGoldEgg(string Index)
    {
        //不让玩家再砸蛋
        IsCanSmack = false;
        //次数统计
        SmashNumber++;
        // Index is the slot number carried in SmashEggInfor.ItemIdAndNumber, for example "2" for
        // the third egg, and a non-numeric string makes int.Parse throw. The clicked model also
        // goes into getEggList, which later keeps OpenOtherReward away from this slot.
        eggIndex = int.Parse(Index);
        //网络请求
        WaitSendData();
        //获取一次以后把奖励拿出来
        getEggList.Add(SmashEggList[int.Parse(Index)]);
        //结束砸蛋按钮不显示
        getGoldEggRewardContext.ShowBack = false;


    }

    /// <summary>
    /// 网络请求
    /// </summary>
    void WaitSendData()
    {
        // The request carries the running smash count, already incremented by the caller, so the
        // first call sends number 1 and the second sends number 2.
        Dictionary<string, object> dict = new Dictionary<string, object>();
        dict.Add("isGet", "2");
        dict.Add("number", SmashNumber);
        MonoSingleton<HttpRequestControl>.instance.SendRequest("8904", dict, true);
    }



    /// <summary>
    /// 重置
    /// </summary>
    public void ResetOnPlay()
    {
        // Moves each egg child "01" to world position (0, 50, 0); InitPosition later puts them
        // back at their resting local position.
        for (int i = 0; i < PlayList.Count; i++)
        {
            this.PlayList[i].transform.FindChild("01").position = Vector3.up * 50;

        }
    }
    /// <summary>
    /// 开启其他宝箱
    /// </summary>
    public void OpenOtherReward()
    {
       
        // isEnd makes the reveal run once per round, even though Update, ToBack and
        // DelayOpenOthers can all call it.
        if (isEnd)
            return;
        IsCanSmack = false;
        //分配物品
        SetRewards();
        // Slots are skipped by position i against getEggList. Each remaining slot shows whatever
        // SetRewards assigned to it, not the item it showed at the start.
        for (int i = 0; i < SmashEggList.Count; i++)
        {
            int rand = i;
            if (IsGetEgg(rand))
                continue;
            PlayList[rand].resetOnPlay = true;
            PlayList[rand].Play(true);
            
            // Uses the same id&number join and split as UpdateSmashGoldEgg.
            string idNumber = SmashEggList[i].EquipId + "&" + SmashEggList[i].EquipNumber;
            getGoldEggRewardContext.EggList.GetItem(rand).IsHero = Tools.GetDataIdType(idNumber.Split('&')[0],false) == DataIdType.Hero;
            getGoldEggRewardContext.EggList.GetItem(rand).cid = SmashEggList[i].EquipId;
            if (getGoldEggRewardContext.EggList.GetItem(rand).IsHero)
            {
                getGoldEggRewardContext.EggList.GetItem(rand).HeroBg = "head_box" + "0" + idNumber.Split('&')[0].Substring(idNumber.Split('&')[0].Length - 1, 1) + "b";
                getGoldEggRewardContext.EggList.GetItem(rand).HeroBox = "head_box" + "0" + idNumber.Split('&')[0].Substring(idNumber.Split('&')[0].Length - 1, 1) + "1a";
            }
            getGoldEggRewardContext.EggList.GetItem(rand).Icon = Tools.GetIconByDataId(idNumber.Split('&')[0]);
            getGoldEggRewardContext.EggList.GetItem(rand).ItemNumber = idNumber.Split('&')[1];
        }
        //进入结束状态
        ToEnd();
    }

    /// <summary>
    /// Resetting SmashNumber to 0 also stops Update's countdown and makes later ToBack calls close
    /// the panel.
    /// </summary>
    void ToEnd()
    {
        isEnd = true;
        SmashNumber = 0;
        getGoldEggRewardContext.ShowBack = true;
        // The remaining-opens text is filled with the store manager's SmashMaxGoldEggNumber.
        getGoldEggRewardContext.LeaveTurnTimes = DataSingleton<LocalizationMgr>.instance.GetValue("今日剩余开启次数：{0}",DataSingleton<StoreMgr>.instance.SmashMaxGoldEggNumber);
        
        getGoldEggRewardContext.BtnName = DataSingleton<LocalizationMgr>.instance.GetValue("返回");
        // The turn button appears 1.1 seconds later, while the single button is hidden at once.
        StartCoroutine(DelayShowEndBtn());
        getGoldEggRewardContext.IsShowSigleBtn = false;
    }

    IEnumerator DelayShowEndBtn()
    {
        yield return new WaitForSeconds(1.1f);
        getGoldEggRewardContext.IsShowTurn = true;
    }

    /// <summary>
    /// 展示其他道具
    /// </summary>
    /// <returns></returns>
    IEnumerator DelayOpenOthers()
    {
        // Started only after the second smash, so it fires one second after that smash's reward
        // page opens.
        yield return new WaitForSeconds(2f);
        OpenOtherReward();
    }


    /// <summary>
    /// 播放效果
    /// </summary>
    /// <returns></returns>
    IEnumerator WaitPlayEffect()
    {
        yield return new WaitForSeconds(1f);
        if (EggPlay)
        {
            EggPlay.resetOnPlay = true;
            EggPlay.Play(true);
        }
        if (IconPlay)
        {
            IconPlay.resetOnPlay = true;
            IconPlay.Play(true);
        }
       getGoldEggRewardContext.Effect = "1";
    }


    /// <summary>
    /// 获取砸蛋奖励数据
    /// </summary>
    /// <returns></returns>
    private void GetSmashEggData(bool UpdateData,List<object> eggData = null)
    {
           
        List<string> listIDandnumber = DataSingleton<RaffleItemMgr>.instance.GetRandomItemsByBags("16");
        //更改引用内存
        getGoldEggRewardContext.IconList.Clear();
        getGoldEggRewardContext.EggList.Clear();
       
        
        // The egg, effect and icon tweens replay from the start; any of them left unassigned is
        // skipped.
        if (EggPlay)
        {
            EggPlay.resetOnPlay = true;
            EggPlay.Play(true);
        }
        if (EffectPlay)
        {
            EffectPlay.resetOnPlay = true;
            EffectPlay.Play(true);
        }
        if (IconPlay)
        {
            IconPlay.resetOnPlay = true;
            IconPlay.Play(true);
        }
       getGoldEggRewardContext.Effect = "1";
        //碎蛋图片
        for (int i = 0; i < eggData.Count; i++)
        {
            // Each item must read "id&number". Without an '&' the [1] lookup throws, and a
            // non-integer count fails int.Parse below.
            string item = eggData[i].ToString();
            SmashEggIconInfor point = new SmashEggIconInfor();
            SmashEggInfor point02 = new SmashEggInfor();
            string idStr = item.Split('&')[0];
            string numStr = item.Split('&')[1];
             point.Icon = Tools.GetIconByDataId(idStr);
             // The display entry shows "X" before the count, for example "X5", while the clickable
             // EggList entry keeps the bare "5".
             point.ItemNumber = "X" + numStr;
             point.IsHero = Tools.GetDataIdType(idStr, false) == DataIdType.Hero;
             string Index = idStr;
             if (point.IsHero)
             {
                 point.HeroBg = "head_box" + "0" + Index.Split('&')[0].Substring(Index.Split('&')[0].Length - 1, 1) + "b";
                 point.HeroBox = "head_box" + "0" + Index.Split('&')[0].Substring(Index.Split('&')[0].Length - 1, 1) + "1a";
             }
             point02.Icon = Tools.GetIconByDataId(idStr);
             point02.ItemNumber = numStr;
             // ItemIdAndNumber holds the slot index, not an id; SmashGoldEgg parses it back into
             // eggIndex.
             point02.ItemIdAndNumber = i+"";
             point02.IsHero = Tools.GetDataIdType(idStr, false) == DataIdType.Hero;
             if (point02.IsHero)
             {
                 point02.HeroBg = "head_box" + "0" + Index.Split('&')[0].Substring(Index.Split('&')[0].Length - 1, 1) + "b";
                 point02.HeroBox = "head_box" + "0" + Index.Split('&')[0].Substring(Index.Split('&')[0].Length - 1, 1) + "1a";  
             }

            getGoldEggRewardContext.IconList.Add(point);
            getGoldEggRewardContext.EggList.Add(point02);

            // One model per slot, with Index equal to its position. The same instance goes into
            // both SmashEggList and leaveReward, so the slots and the unclaimed pool start in the
            // same order.
            LuckyTurntableModel allList = new LuckyTurntableModel();
            allList.Index = i;
            allList.EquipId = idStr;
            allList.EquipNumber = int.Parse(numStr);
            SmashEggList.Add(allList);
            leaveReward.Add(allList);

        }
    }
  


    /// <summary>
    /// 计时拆蛋时间用以作判断
    /// </summary>
    private void Update()
    {
        // The countdown and its tip run only between the first and second smash; at any other time
        // the tip and the diamond cost are hidden.
        if (SmashNumber == 1 && WaitTime > 0)
        {
            WaitTime -= Time.deltaTime;
            // WaitTime is shown through GetTimeFormate, so 12.7 seconds displays as "12".
            getGoldEggRewardContext.TipTimes = DataSingleton<LocalizationMgr>.instance.GetValue("{0}秒内可花费{1}", GetTimeFormate(WaitTime), (int)DataSingleton<ConstantMgr>.instance.GetValue("poundsEgg_cost_diam"));
        }
        else
        {
            getGoldEggRewardContext.TipTimes = string.Empty;
            getGoldEggRewardContext.ShowDiamous = false;
        }

        // Whenever the round is open and WaitTime is at or below zero, the remaining eggs are
        // revealed, and the isEnd set by ToEnd stops this from repeating.
        if (!isEnd)
        {
            if (WaitTime <= 0)
            {
               OpenOtherReward();
            }
        }

    }
    /// <summary>
    /// 时间格式化
    /// </summary>
    /// <param name="Times"></param>
    /// <returns></returns>
    private string GetTimeFormate(float Times)
    {
        string TimeFormate = string.Empty;
        // Truncates, then keeps whole seconds mod 60: 75.9 becomes 75 and then "15".
        int Formate = (int)Times;
        TimeFormate = Formate % 60 + string.Empty;
        return TimeFormate;

    }

    /// <summary>
    /// 计算目前拿到的蛋
    /// </summary>
    private void SetRewards()
    {
        // Each slot not yet claimed takes the next entry of leaveReward, in order. For example,
        // with six slots where slot 2 was smashed and its server item matched pool entry 4, slots
        // 0, 1, 3, 4 and 5 receive pool entries 0, 1, 2, 3 and 5.
        for (int i = 0; i < SmashEggList.Count; i++)
        {
            if (IsGetEgg(SmashEggList[i].Index))
                continue;
            SmashEggList[i] = getRewardSigle();
        }
    }
    /// <summary>
    /// 分配物品
    /// </summary>
    /// <returns></returns>
    private LuckyTurntableModel getRewardSigle()
    {
        // Pops the first unclaimed reward, or returns null once the pool is empty.
        if (leaveReward.Count <= 0)
            return null;

       LuckyTurntableModel  tempModel = leaveReward[0];

        leaveReward.RemoveAt(0);

        return tempModel;
    }
    /// <summary>
    /// 判断是否已经拿到道具
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    private bool IsGetEgg(int index)
    {
        // Linear search of the claimed models by their slot Index.
        for (int i = 0; i < getEggList.Count; i++)
        {
            if (index == getEggList[i].Index)
                return true;

        }
        return false;
    }



    /// <summary>
    /// One model per slot, in slot order. SetRewards overwrites the unclaimed entries at reveal
    /// time, so after that an entry's Index may differ from its position.
    /// </summary>
    private List<LuckyTurntableModel> SmashEggList = new List<LuckyTurntableModel>();

    /// <summary>
    /// 记录砸蛋物品Index
    /// </summary>
    private int eggIndex = -1;
    /// <summary>
    /// 展示过的道具
    /// </summary>
    private List<LuckyTurntableModel> getEggList = new List<LuckyTurntableModel>();
    /// <summary>
    /// 剩余物品分配
    /// </summary>
    public List<LuckyTurntableModel> leaveReward = new List<LuckyTurntableModel>();

    /// <summary>
    /// 等待被点击时间
    /// </summary>
    [HideInInspector]
    public float WaitTime = 0f;
}
