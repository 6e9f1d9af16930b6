/*
 * Drives the guild wish page. It owns a GuildWishContext and rebuilds the wish list from server
 * dictionaries received with the "BrushGuildWishData" message. It patches single entries when
 * "UpdateGuildWishData" arrives. BindData sets the put-out flag, may open the reward page, and
 * then hands off to BindDataList. BindDataList turns each prayInfo row into a WishMagicStoreInfor
 * with icons, a VIP tag, a stone count, progress, a WishState and background flags, and a
 * coroutine copies the finished rows into Context.WishLists. ShowReward is a coroutine that tips
 * and counts donations one by one before rebuilding the list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PageGuildWish : ChildTweenPage
{
    #region .CS File

    /// <summary>
    /// Optional scroll view, reset to its start each time the page is brought in.
    /// </summary>
    public UIScrollView usv1;

    private GuildWishContext Context = null;

    /// <summary>
    /// The context must exist before the listeners are added, because both handlers dereference
    /// Context.
    /// </summary>
    public override void OnAwake()
    {
        base.OnAwake();
        Context = new GuildWishContext();
        itemData.SetContext(Context);

        Messenger<Dictionary<string, object>>.AddListener("BrushGuildWishData", BindData);
        Messenger<Dictionary<string, object>>.AddListener("UpdateGuildWishData", UpdateGuildWishData);
    }

    /// <summary>
    /// Removes the same two handlers that OnAwake added, so the static Messenger stops calling this
    /// page once it is destroyed.
    /// </summary>
    void OnDestroy()
    {
        Messenger<Dictionary<string, object>>.RemoveListener("BrushGuildWishData", BindData);
        Messenger<Dictionary<string, object>>.RemoveListener("UpdateGuildWishData", UpdateGuildWishData);
    }

    public override void OnPreBringIn()
    {
        base.OnPreBringIn();
        if (usv1 != null)
        {
            usv1.ResetPosition();
        }
    }

    /// <summary>
    /// Applies a single wish change. A payload without "uid" is ignored; otherwise "progress" and
    /// "ssId" must also be present. The entry whose tUid matches gets WishState 2 and fresh
    /// progress values, and every entry, matched or not, has its owned-stone text refreshed.
    /// </summary>
    void UpdateGuildWishData(Dictionary<string, object> dics)
    {
        if (dics.ContainsKey("uid"))
        {
            string uid = dics["uid"].ToString();
            string progress = dics["progress"].ToString();
            string ssId = dics["ssId"].ToString();

            int has = DataSingleton<UserMgr>.instance.GetItemCtn(ssId);

            for (int i = 0; i < Context.WishLists.Count; i++)
            {
                WishMagicStoreInfor infoNode = Context.WishLists.GetItem(i);

                if (infoNode.tUid == uid)
                {
                    infoNode.WishState = 2;

                    int maxProgress = (int)DataSingleton<ConstantMgr>.instance.GetValue(
                        "soul_pray_max_progress");

                    // Progress is a fraction of the soul_pray_max_progress constant and can exceed
                    // 1. For example, progress "45" with a max of 50 gives 0.9 and the text
                    // "45/50".
                    infoNode.Progress = float.Parse(progress) / (maxProgress * 1.0f);
                    infoNode.ProgressDis = float.Parse(progress) + "/" + maxProgress;

                    // Only a full bar (a fraction of 1 or more) gets the dark background here, and
                    // this step does not treat the player's own wish differently.
                    if (infoNode.Progress >= 1)
                    {
                        infoNode.BlackBg = true;
                    }
                    else
                    {
                        infoNode.BlackBg = false;
                    }
                }

                // MagicStoneIcon holds the stone's item id, so it also serves as the key for the
                // current item count.
                int hasNumber = DataSingleton<UserMgr>.instance.GetItemCtn(infoNode.MagicStoneIcon);

                infoNode.MagicStoneNumber = DataSingleton<LocalizationMgr>.instance.GetValue("拥有：{0}",
                    hasNumber.ToString());
            }
        }
    }



	void BindData(Dictionary<string, object> dic)
    {
        if (dic.ContainsKey("canPray"))
        {
            // Put-out is enabled only when "canPray" is the string "1"; a missing key or any other
            // value disables it.
            Context.CanPutOut = dic["canPray"].ToString() == "1";
        }
        else
        {
            Context.CanPutOut = false;
        }

        if (dic.ContainsKey("recRecordInfo"))
        {
            List<object> rewardList = dic["recRecordInfo"] as List<object>;
            // An empty record list opens nothing; one or more entries open the reward page with
            // the raw list.
            if (rewardList.Count >= 1)
            {
                //打开奖励展示界面
                MonoSingleton<MainPageMgr>.instance.BringPageshowWishReward(true, rewardList);
            }
        }

        BindDataList(dic);
    }

    /// <summary>
    /// Without "prayInfo", the method only sets the no-data state and leaves WishLists as it was.
    /// </summary>
    void BindDataList(Dictionary<string, object> dic)
    {
        if (dic.ContainsKey("prayInfo"))
        {
            List<object> dataList = dic["prayInfo"] as List<object>;
            // Rows are reordered by Tools.GetWishMoreOrderList on the "progress" and "prayTime"
            // fields before they are built, so the displayed order comes from that helper, not
            // from the server.
            dataList = Tools.GetWishMoreOrderList(dataList, "progress", "prayTime");

            List<WishMagicStoreInfor> tempList = new List<WishMagicStoreInfor>();

            for (int i = 0; i < dataList.Count; i++)
            {
                WishMagicStoreInfor tempContext = new WishMagicStoreInfor();
                Dictionary<string, object> tempData = dataList[i] as Dictionary<string, object>;
                //获取英雄头像Icon
                string headIndex = tempData["head"].ToString();
                tempContext.HeroHIcon = DataSingleton<UserMgr>.instance.GetHeroIconInfo(headIndex, HeroIconInfor.HeroIcon);
                tempContext.HeroBg = DataSingleton<UserMgr>.instance.GetHeroIconInfo(headIndex, HeroIconInfor.HeroBg);
                tempContext.HeroBox = DataSingleton<UserMgr>.instance.GetHeroIconInfo(headIndex, HeroIconInfor.HeroBox);

                tempContext.SummonerName = tempData["nickname"].ToString();
                tempContext.GuildPost = Tools.GetGuildPostName(int.Parse(tempData["job"].ToString()));

                int recharge = int.Parse(tempData["recharge"].ToString());
                int vipLevel = DataSingleton<VipMgr>.instance.GetVipLevelByRecharge(recharge);

                // The VIP tag is zero-padded to two digits: level 5 gives "vip05", level 12 gives
                // "vip12", and level 0 gives "VIPNo".
                if (vipLevel != 0)
                {
                    if (vipLevel <= 9)
                    {
                        tempContext.VipLevel = "vip0" + vipLevel;
                    }
                    else
                    {
                        tempContext.VipLevel = "vip" + vipLevel;
                    }
                }
                else
                {
                    tempContext.VipLevel = "VIPNo";
                }

                string tempUid = tempData["uid"].ToString();

                string ssId = tempData["ssId"].ToString();
                int hasNumber = DataSingleton<UserMgr>.instance.GetItemCtn(ssId);

                // The stone's item id is stored in MagicStoneIcon, and UpdateGuildWishData later
                // reads it back to recount owned stones.
                tempContext.MagicStoneIcon = ssId;

                tempContext.MagicStoneNumber = DataSingleton<LocalizationMgr>.instance.GetValue("拥有：{0}",
                hasNumber.ToString());
                int maxProgress = (int)DataSingleton<ConstantMgr>.instance.GetValue(
                    "soul_pray_max_progress");
                tempContext.Progress = float.Parse(tempData["progress"].ToString()) / (maxProgress * 1.0f);

                tempContext.ProgressDis = int.Parse(tempData["progress"].ToString()) + "/" + maxProgress;

                tempContext.tUid = tempUid;

                // The player's own wish is always state 3 with SelfRedBg set. For other members, a
                // "hasDonate" key gives 2. Otherwise a full bar gives 4, and a bar below full
                // gives 1 when the player owns at least one of the stone or 3 when the player owns
                // none.
                if (tempData.ContainsKey("hasDonate"))
                {
                    if (tempUid == DataSingleton<UserMgr>.instance.GetValue(UserKey.uid))
                    {
                        tempContext.WishState = 3;
                        tempContext.SelfRedBg = true;
                    }
                    else
                    {
                        tempContext.WishState = 2;
                    }
                }
                else
                {
                    if (tempUid == DataSingleton<UserMgr>.instance.GetValue(UserKey.uid))
                    {

                        tempContext.SelfRedBg = true;
                        tempContext.WishState = 3;
                    }
                    else
                    {
                        if (hasNumber > 0)
                        {
                            if (tempContext.Progress >= 1)
                            {
                                tempContext.WishState = 4;
                            }
                            else
                            {
                                tempContext.WishState = 1;
                            }
                        }
                        else
                        {
                            if (tempContext.Progress >= 1)
                            {
                                tempContext.WishState = 4;
                            }
                            else
                            {
                                tempContext.WishState = 3;
                            }
                        }
                    }
                }
                // The dark background marks full bars on other members' wishes only; the player's
                // own wish does not get it, even at full progress.
                if (tempContext.Progress >= 1)
                {
                    if (tempUid == DataSingleton<UserMgr>.instance.GetValue(UserKey.uid))
                    {
                        tempContext.BlackBg = false;
                    }
                    else
                    {
                        tempContext.BlackBg = true;
                    }
                }
                else
                {
                    tempContext.BlackBg = false;
                }

                tempList.Add(tempContext);
            }

            // The copy into the bound collection is handed to a coroutine started here, and NoData
            // below is set without waiting for it.
            StartCoroutine(Tools.DelayCopyContextList(tempList, Context.WishLists, 0));

            if (dataList.Count >= 1)
            {
                Context.NoData = false;
            }
            else
            {
                Context.NoData = true;
            }
        }
        else
        {
            Context.NoData = true;
        }
    }

    /// <summary>
    /// Walks the donation records in order. Each record of type "2" shows a tip built from its
    /// time, donor name and item name, and adds one to a running count for its stone id, seeded
    /// from the count the player already holds. After all tips, the counts go to
    /// UpdateAndShowRewards under "res" and the list is rebuilt from dic.
    /// </summary>
    IEnumerator ShowReward(List<object> dataList, Dictionary<string, object> dic)
    {
        Dictionary<string, object> rewards = new Dictionary<string, object>();
        Dictionary<string, object> res = new Dictionary<string, object>();

        for (int num = 0; num < dataList.Count; num++)
        {
            Dictionary<string, object> TempDic = dataList[num] as Dictionary<string, object>;
            // Records of any other type add no tip and no count.
            if (TempDic["type"].ToString() == "2")
            {
                string Tips = string.Empty;

                Tips = Tools.GetTimeFormatByTimePoint(long.Parse(TempDic["time"].ToString())) + "，" + TempDic["tName"]
                    + "给您捐赠了1X"
                    + DataSingleton<ItemMgr>.instance._GetValueByPropertyName(TempDic["ssId"].ToString(),
                    ItemKey.name);

                MonoSingleton<CommonPageMgr>.instance.BringTextTip(Tips);                
                if (res.ContainsKey(TempDic["ssId"].ToString()) == true)
                {
                    res[TempDic["ssId"].ToString()] = int.Parse(res[TempDic["ssId"].ToString()].ToString()) + 1;
                }
                else
                {
                   // A stone's first donation starts from the owned count plus one. For example,
                   // owning 2 and receiving two donations of that stone ends at 4.
                   int stoneCtn = DataSingleton<UserMgr>.instance.GetItemCtn(TempDic["ssId"].ToString());
                    res.Add(TempDic["ssId"].ToString(), stoneCtn + 1);
                }
                // Yielding after each donation spreads the tips over successive frames instead of
                // showing them all at once.
                yield return 3;
            }
        }

        rewards.Add("res", res);
        yield return null;
        DataSingleton<UserMgr>.instance.UpdateAndShowRewards(rewards);
        BindDataList(dic);

    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    #endregion
}
