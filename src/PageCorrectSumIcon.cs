/*
 * Fills and updates the summoner icon picker whose state lives in CorrectSumIconContext. The saved
 * choice comes from the user's head value, an &-separated string. Its first field is the hero id,
 * its second the skin id, and an optional third field marks the awake model. BindSumIconData
 * rebuilds both lists from that value before the page shows. OnClickIcon and OnClickSkin, reached
 * through SumSkinInfor, change the viewed hero and skin and pick the label that decides what the
 * context's main button does. Hids, SkinId and IsAwake are public so the context can read them
 * when saving.
 */
using System;
using UnityEngine;
using EZData;
using System.Collections.Generic;

public class PageCorrectSumIcon : TweenPage 
{
    private CorrectSumIconContext correctSumIconContext;
    public UIScrollView usv;
    [HideInInspector]public bool IsAwake;
    [HideInInspector]public string SkinId = string.Empty;
    [HideInInspector]public string Hids = string.Empty;
    /// <summary>
    /// Fallback head value used while the user's head value has no &amp;; BindSumIconData and
    /// UpdateBindData replace it with the last value that has one.
    /// </summary>
    private string CurrentSummonerInfor = "101231&2012301";
    protected override void Awake()
    {
        base.Awake();
        correctSumIconContext = MonoSingleton<MainPageMgr>.instance.Context.correctSumIconContext;
        // Registering the page lets SumSkinInfor and CorrectSumIconContext reach it through
        // MainPageMgr.
        MonoSingleton<MainPageMgr>.instance.Context.pageCorrectSumIcon = this;
        Messenger.AddListener("HttpCorrectSummonerIconSuccess", HttpCorrectSummonerIconSuccess);
    }
    private void OnDestroy()
    {
        Messenger.RemoveListener("HttpCorrectSummonerIconSuccess", HttpCorrectSummonerIconSuccess);
    }
    /// <summary>
    /// After a save succeeds, re-reads the head value and moves the selection marks to the saved
    /// hero without rebuilding the lists.
    /// </summary>
    private void HttpCorrectSummonerIconSuccess()
    {
        UpdateBindData();
        MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("恭喜你，战队头像修改成功"));
    }
    protected override void OnPreBringIn()
    {
        base.OnPreBringIn();

        BindSumIconData();
    }
    /// <summary>
    /// Compares the whole first field with each entry's CurrentId; the matching entry gets both the
    /// saved and the viewed mark, and every other entry loses both.
    /// </summary>
    private void UpdateBindData()
    {

        string HSinfor = DataSingleton<UserMgr>.instance.GetValue(UserKey.head.ToString());
        if (HSinfor.Contains("&"))
        {
            CurrentSummonerInfor = HSinfor;
        }

        for (int i = 0; i < correctSumIconContext.SumIconList.Count; i++)
        {

            if (CurrentSummonerInfor.Split('&')[0] == correctSumIconContext.SumIconList.GetItem(i).CurrentId)
            {
                correctSumIconContext.SumIconList.GetItem(i).IsSelectSkin = true;
                correctSumIconContext.SumIconList.GetItem(i).CurrentSee = true;

            }
            else
            {
                correctSumIconContext.SumIconList.GetItem(i).IsSelectSkin = false;
                correctSumIconContext.SumIconList.GetItem(i).CurrentSee = false;
            }
        }
    }
    private void BindSumIconData()
    {


        // Both lists are cleared first, so showing the page again does not append duplicates.
        if (correctSumIconContext.SumIconList.Count >= 1)
        {
            correctSumIconContext.SumIconList.Clear();
        }
        if (correctSumIconContext.SkinList.Count >= 1)
        {
            correctSumIconContext.SkinList.Clear();
        }

        // 判断是否觉醒

        string HSinfor = DataSingleton<UserMgr>.instance.GetValue(UserKey.head.ToString());
        if (HSinfor.Contains("&"))
        {
            CurrentSummonerInfor = HSinfor;
        }

        // The star level is looked up with three characters starting at index 2 of the first
        // field, so xx123yy gives 123. A field shorter than five characters throws in Substring,
        // and a non-numeric level throws in int.Parse.
        string CurrentHeroID = DataSingleton<UserRolesMgr>.instance.GetHeroStarLvByCid(CurrentSummonerInfor.Split('&')[0].Substring(2, 3));
        int CurrentStarLv = int.Parse(CurrentHeroID);
        // ShowBtnState is 3 for star level 5 or more with a three-field head value, 2 at level 5
        // or more without the third field, and 1 below level 5.
        if (CurrentStarLv >= 5)
        {
            if (CurrentSummonerInfor.Split('&').Length == 3)
            {
                correctSumIconContext.ShowBtnState = 3;
            }
            else
            {
                correctSumIconContext.ShowBtnState = 2;
            }

        }
        else
        {
            correctSumIconContext.ShowBtnState = 1;
        }


        // 获取可选英雄数量
        Hids = CurrentSummonerInfor.Split('&')[0];
        // Together with Hids above, SkinId starts from the saved value, so OnClickSaveIcon has ids
        // before any click.
        SkinId = CurrentSummonerInfor.Split('&')[1];

        int HeroNumber = DataSingleton<RoleMgr>.instance.GetAllHeroNumber();
        List<string> OwnHeroIDlist = DataSingleton<UserRolesMgr>.instance.GetAllHeroIds();


        // Runs HeroNumber times over OwnHeroIDlist. Each entry's marks come from comparing the
        // three-character slice with the role id, MaskHero comes from ownership, and CurrentId
        // from GetHeroInforByHeroID field 1.
        for (int i = 0; i < HeroNumber; i++)
        {

            Dictionary<string, Dictionary<string, string>> d = DataSingleton<RoleMgr>.instance.getAllHeroData();
            List<string> SkinIds = new List<string>();
            string CurrentHeroRoleID = OwnHeroIDlist[i];
            SumSkinInfor ssi = new SumSkinInfor();

            string Hid = DataSingleton<UserRolesMgr>.instance.GetHeroInforByHeroID(CurrentHeroRoleID, 1);
            string Sid = DataSingleton<UserRolesMgr>.instance.GetHeroInforByHeroID(CurrentHeroRoleID, 2);

            if (CurrentSummonerInfor.Split('&')[0].Substring(2, 3) == CurrentHeroRoleID)
            {
                ssi.IsSelectSkin = true;
                ssi.CurrentSee = true;
            }
            else
            {
                ssi.IsSelectSkin = false;
                ssi.CurrentSee = false;
            }

            // 是否拥有英雄
            if (DataSingleton<UserRolesMgr>.instance.IsOwnHeroByRoleID(CurrentHeroRoleID))
            {
                ssi.MaskHero = false;
            }
            else
            {
                ssi.MaskHero = true;
            }

            ssi.CurrentId = Hid;
            ssi.HeroIcon = DataSingleton<HeroSkinMgr>.instance._GetValueByPropertyName(Sid, HeroSkinKey.icon);

            // Sprite names use the last digit of Hid. An id ending in 5 gives head_box05b and,
            // since 5 is at most 7, head_box051a; one ending in 8 gives head_box08b and
            // head_box08a.
            ssi.HeroBg = "head_box0" + Hid.Substring(Hid.Length - 1, 1) + "b";



            if (int.Parse(Hid.Substring(Hid.Length - 1, 1)) > 7)
            {
                ssi.HeroBox = "head_box0" + Hid.Substring(Hid.Length - 1, 1) + "a";
            }
            else
            {
                ssi.HeroBox = "head_box0" + Hid.Substring(Hid.Length - 1, 1) + "1a";
            }
            correctSumIconContext.SumIconList.Add(ssi);

        }


        // 时装

        string SkinID = CurrentSummonerInfor.Split('&')[1];
        // The skins shown belong to the role that owns the saved skin, found through the skin
        // table's heroId column.
        string RoleId = DataSingleton<HeroSkinMgr>.instance._GetValueByPropertyName(SkinID, HeroSkinKey.heroId);
        List<string> SkinIDs = DataSingleton<HeroSkinMgr>.instance.GetSkinIDsByRoleId(RoleId);


        for (int i = 0; i < SkinIDs.Count; i++)
        {

            SumSkinInfor ssi = new SumSkinInfor();
            ssi.CurrentId = SkinIDs[i];
            ssi.HeroIcon = DataSingleton<HeroSkinMgr>.instance._GetValueByPropertyName(SkinIDs[i], HeroSkinKey.icon);
            string borderLv = DataSingleton<HeroSkinMgr>.instance._GetValueByPropertyName(SkinIDs[i], HeroSkinKey.borderLv);

            // With unlockLv 0 the whole borderLv goes into the names, so 10 gives head_box10b.
            // Otherwise only its last digit is used, with a 0 prefix and a 1a box suffix, so 3
            // gives head_box03b and head_box031a.
            if (DataSingleton<HeroSkinMgr>.instance._GetValueByPropertyName(SkinIDs[i], HeroSkinKey.unlockLv) == "0")
            {
                string blv = DataSingleton<HeroSkinMgr>.instance._GetValueByPropertyName(SkinIDs[i], HeroSkinKey.borderLv);
                ssi.HeroBg = "head_box" + blv + "b";
                ssi.HeroBox = "head_box" + blv + "a";
            }
            else
            {
                ssi.HeroBg = "head_box0" + borderLv.Substring(borderLv.Length - 1, 1) + "b";
                ssi.HeroBox = "head_box0" + borderLv.Substring(borderLv.Length - 1, 1) + "1a";
            }


            // Only the saved skin is marked CurrentSelect.
            if (SkinID == SkinIDs[i])
            {
                ssi.CurrentSelect = true;
            }
            else
            {
                ssi.CurrentSelect = false;
            }

            correctSumIconContext.SkinList.Add(ssi);
        }

        Debug.Log("SkinId : " + SkinID);

        // 右边展示设置
        if (CurrentSummonerInfor.Split('&').Length == 3)
        {
            // A third field selects the awake model, matching ShowBtnState 3 above.
            correctSumIconContext.HeroModel = DataSingleton<HeroSkinMgr>.instance._GetValueByPropertyName(SkinID, HeroSkinKey.awakeModel);
        }
        else
        {
            correctSumIconContext.HeroModel = DataSingleton<HeroSkinMgr>.instance._GetValueByPropertyName(SkinID, HeroSkinKey.model);
        }

        // The button starts on the save label here, so OnClickSaveIcon saves until a click changes
        // the label.
        correctSumIconContext.btnName = DataSingleton<LocalizationMgr>.instance.GetValue("保   存");
        correctSumIconContext.btnIcon = "button_01";

        // Unity's null check skips the reset when no scroll view is assigned.
        if (usv)
        {
            usv.ResetPosition();
        }

    }
    /// <summary>
    /// Closes the page and broadcasts UpdateSummonerInformation as OnClickClosePlane does, then
    /// returns the base result.
    /// </summary>
    public override bool OnClickMask()
    {
        MonoSingleton<MainPageMgr>.instance.BringPageCorrectSumIcon(false);
        Messenger.Broadcast("UpdateSummonerInformation");
        return base.OnClickMask();
    }
    /// <summary>
    /// Views another hero. It sets Hids, sets ShowBtnState to 2 or 1 by star level (never 3,
    /// because the normal model is shown), marks only this entry CurrentSee and rebuilds SkinList
    /// from that hero's skins.
    /// </summary>
    public void OnClickIcon(string IconId)
    {
        Hids = IconId;

        string CurrentHeroID = DataSingleton<UserRolesMgr>.instance.GetHeroStarLvByCid(IconId.Substring(2, 3));

        int CurrentStarLv = int.Parse(CurrentHeroID);
        if (CurrentStarLv >= 5)
        {
            correctSumIconContext.ShowBtnState = 2;
        }
        else
        {
            correctSumIconContext.ShowBtnState = 1;
        }


        for (int i = 0; i < correctSumIconContext.SumIconList.Count; i++)
        {

            if (IconId == correctSumIconContext.SumIconList.GetItem(i).CurrentId)
            {
                correctSumIconContext.SumIconList.GetItem(i).CurrentSee = true;

            }
            else
            {
                correctSumIconContext.SumIconList.GetItem(i).CurrentSee = false;
            }
        }


        string HeroId = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(IconId, RoleKey.heroId);
        List<string> SkinIDs = DataSingleton<HeroSkinMgr>.instance.GetSkinIDsByRoleId(HeroId);


        string defHid = string.Empty;
        correctSumIconContext.SkinList.Clear();
        for (int i = 0; i < SkinIDs.Count; i++)
        {

            SumSkinInfor ssi = new SumSkinInfor();
            ssi.CurrentId = SkinIDs[i];
            ssi.HeroIcon = DataSingleton<HeroSkinMgr>.instance._GetValueByPropertyName(SkinIDs[i], HeroSkinKey.icon);
            string borderLv = DataSingleton<HeroSkinMgr>.instance._GetValueByPropertyName(SkinIDs[i], HeroSkinKey.borderLv);
            // Above 7 the whole borderLv is used, so 8 gives head_box8b and head_box8a; otherwise
            // only its last digit is used, as in BindSumIconData.
            if (int.Parse(borderLv) > 7)
            {
                ssi.HeroBg = "head_box" + borderLv + "b";
                ssi.HeroBox = "head_box" + borderLv + "a";
            }
            else
            {
                ssi.HeroBg = "head_box0" + borderLv.Substring(borderLv.Length - 1, 1) + "b";
                ssi.HeroBox = "head_box0" + borderLv.Substring(borderLv.Length - 1, 1) + "1a";
            }

            // The first skin is preselected and becomes the new SkinId and model; SkinIDs must not
            // be empty, because SkinIDs[0] is read below.
            if (i == 0)
            {
                ssi.CurrentSelect = true;
                defHid = SkinIDs[i];
            }
            else
            {
                ssi.CurrentSelect = false;
            }

            correctSumIconContext.SkinList.Add(ssi);
        }

        // For an owned hero the save label shows only when the first skin is in UserHeroSkinMgr,
        // else the skin-acquire label; an unowned hero gets the hero-acquire label. Each label
        // selects a branch in OnClickSaveIcon.
        if (DataSingleton<UserRolesMgr>.instance.IsOwnHeroByRoleID(HeroId))
        {
            if (!DataSingleton<UserHeroSkinMgr>.instance.HasID(SkinIDs[0]))
            {
                correctSumIconContext.btnName = DataSingleton<LocalizationMgr>.instance.GetValue("时装获取途径");
                correctSumIconContext.btnIcon = "button_01";
            }
            else
            {
                correctSumIconContext.btnName = DataSingleton<LocalizationMgr>.instance.GetValue("保   存");
                correctSumIconContext.btnIcon = "button_01";
            }

        }
        else
        {
            correctSumIconContext.btnName = DataSingleton<LocalizationMgr>.instance.GetValue("英雄获取途径");
            correctSumIconContext.btnIcon = "button_01";
        }
        SkinId = defHid;
        correctSumIconContext.HeroModel = DataSingleton<HeroSkinMgr>.instance._GetValueByPropertyName(defHid, HeroSkinKey.model);
    }
    /// <summary>
    /// Chooses a skin of the hero in Hids. It resets ShowBtnState by star level, marks only this
    /// skin CurrentSelect and picks the button label, then stores SkinId and shows the skin's
    /// normal model.
    /// </summary>
    public void OnClickSkin(string SkinID)
    {
        string CurrentHeroID = DataSingleton<UserRolesMgr>.instance.GetHeroStarLvByCid(Hids.Substring(2, 3));


        int CurrentStarLv = int.Parse(CurrentHeroID);
        if (CurrentStarLv >= 5)
        {
            correctSumIconContext.ShowBtnState = 2;
        }
        else
        {
            correctSumIconContext.ShowBtnState = 1;
        }


        for (int i = 0; i < correctSumIconContext.SkinList.Count; i++)
        {

            if (SkinID == correctSumIconContext.SkinList.GetItem(i).CurrentId)
            {
                correctSumIconContext.SkinList.GetItem(i).CurrentSelect = true;

            }
            else
            {
                correctSumIconContext.SkinList.GetItem(i).CurrentSelect = false;
            }
        }


        if (DataSingleton<UserRolesMgr>.instance.IsOwnHeroByHeroSkin(SkinID))
        {
            string HeroId = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(Hids, RoleKey.heroId);
            string HeroLv = DataSingleton<UserRolesMgr>.instance.GetHeroInforByHeroID(HeroId.ToString(), 1);
            string HeroSkinLv = DataSingleton<HeroSkinMgr>.instance._GetValueByPropertyName(SkinID, HeroSkinKey.borderLv);
            string UnLockLv = DataSingleton<HeroSkinMgr>.instance._GetValueByPropertyName(SkinID, HeroSkinKey.unlockLv);

            // A skin with unlockLv 0 must be owned in UserHeroSkinMgr; any other skin unlocks by
            // tier.
            if (UnLockLv == "0")
            {
                if (!DataSingleton<UserHeroSkinMgr>.instance.HasID(SkinID))
                {
                    correctSumIconContext.btnName = DataSingleton<LocalizationMgr>.instance.GetValue("时装获取途径");
                    correctSumIconContext.btnIcon = "button_01";
                }
                else
                {
                    correctSumIconContext.btnName = DataSingleton<LocalizationMgr>.instance.GetValue("保   存");
                    correctSumIconContext.btnIcon = "button_01";
                }


            }
            else
            {
                // Compares the last digit of the hero value from GetHeroInforByHeroID field 1 with
                // the last digit of the skin's borderLv. Hero 4 against skin 5 fails, so the label
                // names quality 5 and uses button_02, which OnClickSaveIcon treats as a plain tip.
                if (int.Parse(HeroLv.Substring(HeroLv.Length - 1, 1)) >= int.Parse(HeroSkinLv.Substring(HeroSkinLv.Length - 1, 1)))
                {
                    correctSumIconContext.btnName = DataSingleton<LocalizationMgr>.instance.GetValue("保   存");
                    correctSumIconContext.btnIcon = "button_01";
                }
                else
                {
                    correctSumIconContext.btnName = DataSingleton<LocalizationMgr>.instance.GetValue("{0}色阶级解锁", Tools.GetQualityNameByNumber(int.Parse(HeroSkinLv.Substring(HeroSkinLv.Length - 1, 1))));
                    correctSumIconContext.btnIcon = "button_02";
                }
            }
        }
        else
        {
            correctSumIconContext.btnName = DataSingleton<LocalizationMgr>.instance.GetValue("英雄获取途径");
            correctSumIconContext.btnIcon = "button_01";
        }

        SkinId = SkinID;
        correctSumIconContext.HeroModel = DataSingleton<HeroSkinMgr>.instance._GetValueByPropertyName(SkinID, HeroSkinKey.model);
    }
    private void Start()
    {

    }

    
    private void Update()
    {

    }
}
