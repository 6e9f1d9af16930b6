/*
 * Drives the page that shows another player's profile. In Awake it registers itself on the main
 * page context and takes its PageLookInfoContext from there. It then refills that context whenever
 * the page is brought in or a GetFriendsData message arrives, reading from
 * UserFriendMgr.lookInfoData. Hero slots are reused across refills: every slot is first hidden and
 * cleared, then the player's roles are written into Heros and, when open fight is on, also into
 * SuperHeros, and a collection grows only when it runs short. The button handlers build request
 * parameters from context.ID and send them through HttpRequestControl, or open the chat or fight
 * pages.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 查看好友信息
/// </summary>
public class PageLookInfo:TweenPage
{
    /// <summary>
    /// This is the same object as MainPageMgr's Context.lookInfoCtx. This page writes into it, and
    /// the context's buttons call back into this page.
    /// </summary>
    PageLookInfoContext context;
    public PageLookInfo()
    {
        
    }

    protected override void Awake()
    {
        base.Awake();
        // Registering this page on the main context is what lets PageLookInfoContext's click
        // handlers reach it through pageLookInfo.
        MonoSingleton<MainPageMgr>.instance.Context.pageLookInfo = this;
        context = MonoSingleton<MainPageMgr>.instance.Context.lookInfoCtx;
        // Each GetFriendsData message rebuilds the page from the stored lookInfoData.
        Messenger<int, bool>.AddListener("GetFriendsData", new Action<int, bool>(this.LookFriendDetailInfo));
        Messenger.AddListener("CloseLookInfo", new Action(this.CloseLookInfo));
    }

    private void OnDestroy()
    {
        // New delegates are built for removal. They compare equal to the ones added in Awake
        // because they wrap the same method on the same instance.
        Messenger<int, bool>.RemoveListener("GetFriendsData", new Action<int, bool>(this.LookFriendDetailInfo));
        Messenger.RemoveListener("CloseLookInfo", new Action(this.CloseLookInfo));
    }

    private void CloseLookInfo()
    {
        MonoSingleton<MainPageMgr>.instance.BringPageLookInfo(false);
    }

    /// <summary>
    /// The refill runs before the page comes in, so the page shows the currently stored
    /// lookInfoData and not the previous player's.
    /// </summary>
    protected override void OnPreBringIn()
    {
        base.OnPreBringIn();
        this.LookFriendDetailInfo();
    }
    /// <summary>
    /// 获取查看好友信息
    /// </summary>
    private void LookFriendDetailInfo(int index = 0,bool bo=true)
    {
        //重置HERO头像
        for (int counter = 0; counter < context.Heros.Count; counter++)
        {
            // Slots are hidden and their hid cleared rather than removed. A player with fewer
            // roles than the last one leaves the extra slots hidden, and
            // PageLookInfoHeroBottomCtx.OnClick ignores a slot whose hid is empty.
            context.Heros.GetItem(counter).IsShow = false;
            context.Heros.GetItem(counter).hid = string.Empty;
        }
        for (int counter = 0; counter < context.SuperHeros.Count; counter++)
        {
            context.SuperHeros.GetItem(counter).IsShow = false;
            context.SuperHeros.GetItem(counter).hid = string.Empty;
        }

        // lookInfoData must be a dictionary whose "data" entry is itself a dictionary. A missing
        // key in the lookups below throws KeyNotFoundException and stops the refill partway.
        Dictionary<string, object> lookInfo = DataSingleton<UserFriendMgr>.instance.lookInfoData as Dictionary<string, object>;
        Dictionary<string, object> friendData = lookInfo["data"] as Dictionary<string, object>;

        // Keys are enum values turned into their names by adding string.Empty. ID is set first
        // because GetFriendState looks up the friend state by it.
        context.ID = friendData[UserFriendKey.uid + string.Empty].ToString();
        context.State = DataSingleton<UserFriendMgr>.instance.GetFriendState(context.ID);
        context.Title = friendData[UserFriendKey.title + string.Empty].ToString();
        context.Socaity = friendData[UserFriendKey.guildName + string.Empty].ToString();
        // This is a direct cast, so the stored value must be a boxed bool or an
        // InvalidCastException is thrown.
        context.IsOpenFight = (bool)friendData[UserFriendKey.openFight + string.Empty];
        string head = friendData[UserFriendKey.head + string.Empty].ToString();
        // One head value yields three images, by asking for the HeroIcon, HeroBg and HeroBox parts
        // in turn.
        context.Icon = DataSingleton<UserMgr>.instance.GetHeroIconInfo(head, HeroIconInfor.HeroIcon);
        context.HeroBg = DataSingleton<UserMgr>.instance.GetHeroIconInfo(head, HeroIconInfor.HeroBg);
        context.HeroBox = DataSingleton<UserMgr>.instance.GetHeroIconInfo(head, HeroIconInfor.HeroBox);
        //vip
        int chargeVip = DataSingleton<VipMgr>.instance.VipLevel(friendData[UserFriendKey.recharge + string.Empty].ToString());
        // VIP level 0 maps to the sprite name VIPNo.
        if (chargeVip==0)
        {
            context.Vip = "VIPNo";
        }
        else
        {
            // Levels up to 9 are zero-padded to two digits: level 7 gives vip07, and level 12
            // gives vip12.
            context.Vip = (chargeVip <= 9) ? string.Format("vip0{0}", chargeVip) : string.Format("vip{0}", chargeVip);
        }
        
        context.PvpRank = friendData[UserFriendKey.rank + string.Empty].ToString();
        context.FightVal = friendData[UserFriendKey.curSword + string.Empty].ToString();
        context.UserName = friendData[UserFriendKey.nickname + string.Empty].ToString();        
        // exp must parse as an int, or int.Parse throws. The level from ExpMgr is shown as, for
        // example, LV35.
        context.Level = string.Format("LV{0}", DataSingleton<ExpMgr>.instance.GetUserLevel(int.Parse(friendData[UserFriendKey.exp + string.Empty].ToString())));
        
        //titlecolor
        string titleid = friendData[UserFriendKey.userTitle + string.Empty].ToString();
        // A titleid of "0" leaves the title text empty and skips the colour lookup.
        if (titleid != "0")
        {
            context.title = DataSingleton<TitleMgr>.instance._GetValueByPropertyName(titleid, TitleKey.name);
            Debug.Log("titleid:" + titleid);
            context.TitleColor = Tools.GetTitleColorListByTitleId(titleid);
        }
        else
        {
            context.title = string.Empty;
        }
        
        // Each role supplies a defpos and a hero id. roles must be a list, or reading Count below
        // throws.
        List<object> roles = friendData["roles"] as List<object>;
        //排除主力旗下的英雄
        int heroCounter = 0;
        //副将index
        int supercounter = 0;  
        // Without open fight, every role fills Heros in list order, whatever its defpos. With open
        // fight, defpos 1 to 3 go to Heros and every other defpos, 0 included, goes to SuperHeros.
        // Example with open fight and defpos 0, 2, 1, 3: the first role becomes SuperHeros[0], and
        // the next three become Heros[0], Heros[1] and Heros[2] in list order, not in defpos
        // order.
        for (int counter = 0; counter < roles.Count; counter++)
        {
            Dictionary<string, object> role = roles[counter] as Dictionary<string, object>;
            int pos = int.Parse(role["defpos"].ToString());
            PageLookInfoHeroBottomCtx herobottomClient = null;
            //未开启pvp约战，按原逻辑排除武将0，武将index为该英雄的pos
            //开启pvp约战，0为副将，武将index为1-3，需要排除主将数据。
            if (!context.IsOpenFight)
            {
                if (heroCounter < context.Heros.Count)
                {
                    herobottomClient = context.Heros.GetItem(heroCounter);
                }
                else
                {
                    // A slot is added only when the reused ones run out, so each collection grows
                    // to the largest role count seen and is never trimmed here.
                    herobottomClient = new PageLookInfoHeroBottomCtx();
                    context.Heros.Add(herobottomClient);
                }
                heroCounter++;
            }
            else
            {
                //这三个为上阵主将数据
                if(pos>0&&pos<4)
                {
                     if (heroCounter < context.Heros.Count)
                     {
                         herobottomClient = context.Heros.GetItem(heroCounter);
                     }
                     else
                     {
                         herobottomClient = new PageLookInfoHeroBottomCtx();
                         context.Heros.Add(herobottomClient);
                     }
                     heroCounter++;
                }
                else//这是在我旗下的主力
                {                    
                    if (supercounter < context.SuperHeros.Count)
                    {
                        herobottomClient = context.SuperHeros.GetItem(supercounter);
                    }
                    else
                    {
                        herobottomClient = new PageLookInfoHeroBottomCtx();
                        context.SuperHeros.Add(herobottomClient);
                    }
                    supercounter++;
                }
                
            }
            string hid = role["id"].ToString();
            // Every slot reached here gets its hero data and is shown; slots not reached stay
            // hidden from the reset above.
            herobottomClient.SetHeroInfo(hid, true);
            herobottomClient.IsShow = true;
        }
    }
    //-------------------------method
    //删除黑名单
    public void OnClickRemoveBlackList()
    {
        // This uses request code 7105, the same as OnClickToBlackList; only type differs, 2 here
        // and 1 there.
        Dictionary<string, object> requestParams = new Dictionary<string, object>();
        requestParams.Add("targetUid", context.ID);
        requestParams.Add("type", "2");
        MonoSingleton<HttpRequestControl>.instance.SendRequest("7105", requestParams, true);
    }
    //私聊
    public void OnClickPrivateChat()
    {
        // The profile page closes only when BringPageChat reports that the chat page came in;
        // otherwise it stays open.
        bool isBringIn = MonoSingleton<MainPageMgr>.instance.BringPageChat(true, "4", context.UserName, context.ID,context.Icon, context.Level);
        if (isBringIn)
        {
            MonoSingleton<MainPageMgr>.instance.BringPageLookInfo(false);
        }
    }
    //删除好友
    public void OnClickDeleteFriend()
    {
        Dictionary<string, object> requestParams = new Dictionary<string, object>();
        requestParams.Add("targetUid", context.ID);
        MonoSingleton<HttpRequestControl>.instance.SendRequest("7109", requestParams, true);
    }
    //黑名单
    public void OnClickToBlackList()
    {
        Dictionary<string, object> requestParams = new Dictionary<string, object>();
        requestParams.Add("targetUid", context.ID);
        requestParams.Add("type", "1");
        MonoSingleton<HttpRequestControl>.instance.SendRequest("7105", requestParams, true);
    }

    //添加好友
    public void OnClickAddFriend()
    {
        Dictionary<string, object> requestParams = new Dictionary<string, object>();
        // The player's ID is sent as searchText, not as targetUid like the other requests.
        requestParams.Add("searchText", context.ID);
        MonoSingleton<HttpRequestControl>.instance.SendRequest("7102", requestParams, true);
    }

    //约战
    public void OnClickFight()
    {
        // Opens the fight page against context.ID with PosType.defpos and GameType.Friend_Pvp,
        // passing "0" as the last argument.
        MonoSingleton<MainPageMgr>.instance.BringPvpFightPage(true, PosType.defpos, GameType.Friend_Pvp, context.ID, "0");
    }
}
