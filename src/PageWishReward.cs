/*
 * Shows wish-pool stones that other players donated to the user. wishRewardInfor holds one donor
 * row, and tapping it can request that donor's details. When brought in, PageshowWishReward walks
 * Datas, a list of dictionaries assigned before showing, and builds a row for each entry of type
 * "2". It also raises the user's owned count of each donated stone and sets the stone icon and
 * total on the page context.
 */
using System;
using System.Collections.Generic;
using EZData;
using UnityEngine;

/// <summary>
/// 许愿池Item的Context
/// </summary>
public class wishRewardInfor : Context {

	private readonly Property<string> _privateUserNameProperty = new Property<string>();

	private readonly Property<string> _privateHeroIconProperty = new Property<string>();

	private readonly Property<string> _privateHeroBoxProperty = new Property<string>();

	private readonly Property<string> _privateHeroBgProperty = new Property<string>();

	private readonly Property<string> _privatePostProperty = new Property<string>();

	private readonly Property<string> _privateVipNameProperty = new Property<string>();

	private readonly Property<string> _privateDonationTimeProperty = new Property<string>();
	/// <summary>
	/// The donor's uid, filled in by BindData and sent by ShowUserInfor.
	/// </summary>
	public string tuid = string.Empty;
	#region 许愿池Item属性定义
	public Property<string> UserNameProperty {
		get {
			return this._privateUserNameProperty;
		}
	}

	public string UserName {
		get {
			return this.UserNameProperty.GetValue();
		}
		set {
			this.UserNameProperty.SetValue(value);
		}
	}

	public Property<string> HeroIconProperty {
		get {
			return this._privateHeroIconProperty;
		}
	}

	public string HeroIcon {
		get {
			return this.HeroIconProperty.GetValue();
		}
		set {
			this.HeroIconProperty.SetValue(value);
		}
	}

	public Property<string> HeroBoxProperty {
		get {
			return this._privateHeroBoxProperty;
		}
	}

	public string HeroBox {
		get {
			return this.HeroBoxProperty.GetValue();
		}
		set {
			this.HeroBoxProperty.SetValue(value);
		}
	}

	public Property<string> HeroBgProperty {
		get {
			return this._privateHeroBgProperty;
		}
	}

	public string HeroBg {
		get {
			return this.HeroBgProperty.GetValue();
		}
		set {
			this.HeroBgProperty.SetValue(value);
		}
	}

	public Property<string> PostProperty {
		get {
			return this._privatePostProperty;
		}
	}

	public string Post {
		get {
			return this.PostProperty.GetValue();
		}
		set {
			this.PostProperty.SetValue(value);
		}
	}

	public Property<string> VipNameProperty {
		get {
			return this._privateVipNameProperty;
		}
	}

	public string VipName {
		get {
			return this.VipNameProperty.GetValue();
		}
		set {
			this.VipNameProperty.SetValue(value);
		}
	}

	public Property<string> DonationTimeProperty {
		get {
			return this._privateDonationTimeProperty;
		}
	}

	public string DonationTime {
		get {
			return this.DonationTimeProperty.GetValue();
		}
		set {
			this.DonationTimeProperty.SetValue(value);
		}
	}
	#endregion

	public void ShowUserInfor()
	{
		// Sends no request when the row belongs to the current user.
		if (tuid != DataSingleton<UserMgr>.instance.GetValue(UserKey.uid))
		{
			Dictionary<string, object> dicReq = new Dictionary<string, object>();
			dicReq.Add("targetUid", tuid);
			MonoSingleton<HttpRequestControl>.instance.SendRequest("7108", dicReq, true);
		}
	}
}
public class PageshowWishReward : TweenPage {
    private showWishRewardContext Context;
    /// <summary>
    /// Must be set before the page is brought in. Each element must be a Dictionary&lt;string,
    /// object&gt; with keys type, ssId, time, tName, recharge, head, job and tuid; a missing key
    /// throws KeyNotFoundException.
    /// </summary>
    public List<object> Datas;
    protected override void Awake() {
        base.Awake();
        Context = MainPageMgr.instance.Context.ShowWishRewardContext;
    }

    protected override void OnPreBringIn() {
        base.OnPreBringIn();
        //绑定信息
        BindData();
    }

    //绑定许愿池领取信息
    private void BindData() {
        // When several stones are donated, the icon of the last type-2 entry is the one shown.
        string IconName = string.Empty;
        int StoneNubmer = 0;
        Context.RewardList.Clear();
        Dictionary<string, object> ResDic = new Dictionary<string, object>();
        Dictionary<string, object> SelfResDic = new Dictionary<string, object>();
        //处理Datas
        for (int i = 0; i < Datas.Count; i++) {
            Dictionary<string, object> Itemdic = Datas[i] as Dictionary<string, object>;
            // Entries of any other type add no row and change no counts.
            if (Itemdic["type"].ToString() == "2") {
                IconName = Tools.GetIconByDataId(Itemdic["ssId"].ToString());
                StoneNubmer++;
                wishRewardInfor wishinfor = new wishRewardInfor();
                // time is in milliseconds and is shown as year/month/day, three spaces, then
                // hours:minutes.
                wishinfor.DonationTime = String.Format("{0:yyyy/MM/dd   HH:mm}", Tools.GetDateTimeByMilliseconds(long.Parse(Itemdic["time"].ToString())));
                wishinfor.UserName = Itemdic["tName"].ToString();
                int VipValue = int.Parse(Itemdic["recharge"].ToString());
                int VipLevel = DataSingleton<VipMgr>.instance.GetVipLevelByRecharge(VipValue);
                if (VipLevel != 0) {
                    // Levels 1 to 9 are zero-padded, so 5 gives vip05 and 12 gives vip12; level 0
                    // shows VIPNo.
                    wishinfor.VipName = VipLevel <= 9 ? "vip0" + VipLevel.ToString() : "vip" + VipLevel.ToString();
                }
                else {
                    wishinfor.VipName = "VIPNo";
                }
                string HeroId = Itemdic["head"].ToString();
                wishinfor.HeroIcon = DataSingleton<UserMgr>.instance.GetHeroIconInfo(HeroId, HeroIconInfor.HeroIcon);
                wishinfor.HeroBox = DataSingleton<UserMgr>.instance.GetHeroIconInfo(HeroId, HeroIconInfor.HeroBox);
                wishinfor.HeroBg = DataSingleton<UserMgr>.instance.GetHeroIconInfo(HeroId, HeroIconInfor.HeroBg);
                wishinfor.Post = Tools.GetGuildPostName(int.Parse(Itemdic["job"].ToString()));
                wishinfor.tuid = Itemdic["tuid"].ToString();
                Context.RewardList.Add(wishinfor);
                // Maps stone id to the new owned count. The first donation of an id takes the
                // current count plus one and each later one adds one, so owning 4 with two
                // donations gives 6.
                if (SelfResDic.ContainsKey(Itemdic["ssId"].ToString())) {
                    SelfResDic[Itemdic["ssId"].ToString()] = int.Parse(SelfResDic[Itemdic["ssId"].ToString()].ToString()) + 1;
                }
                else {
                    int ItemCount = DataSingleton<UserMgr>.instance.GetItemCtn(Itemdic["ssId"].ToString());
                    SelfResDic.Add(Itemdic["ssId"].ToString(), ItemCount + 1);

                }

            }
        }

        // UpdateUserProperty receives the counts under the key "res"; it is called even when no
        // stones were found.
        ResDic.Add("res", SelfResDic);
        DataSingleton<UserMgr>.instance.UpdateUserProperty(ResDic);

        Context.StoneIcon = IconName;
        Context.StoneNumber = StoneNubmer.ToString();
    }

    private void Start() {

    }

    private void Update() {

    }
}
