/*
 * Rebuilds the hero stone list each time the page is brought in. Owned roles from the user's role
 * table come first, each with its stone count against what the next star needs. Then rows from the
 * role table that match no owned role are added, but only those whose role id ends in 1. A
 * coroutine copies the finished list into the shared context's collection. On Awake the page also
 * stores itself as pageSelectHeroStone in the main context.
 */
using UnityEngine;
using EZData;
using System.Collections.Generic;

public class PageSelectHeroStone : TweenPage
{
    SelectHeroStoneContext Context;

    protected override void Awake()
    {
        base.Awake();

        Context = MainPageMgr.instance.Context.selectHeroStoneContext;

        MainPageMgr.instance.Context.pageSelectHeroStone = this;
    }

    protected override void OnPreBringIn()
    {
        base.OnPreBringIn();

        BindData();
    }

    void BindData()
    {
        //已经召唤的武将指针法宝
        List<HeroStoreBaseInfor> heroStoneList = new List<HeroStoreBaseInfor>();
        List<string> roleIdList = new List<string>();
        List<string> heroRoleIdList = new List<string>();

        //处理已召唤武将指针信息
        foreach (KeyValuePair<string, Dictionary<string, string>> pair in UserRolesMgr.instance.IdDataDic)
        {
            string roleId = pair.Value[UserRolesKey.id.ToString()];
            string hid = pair.Value[UserRolesKey.cid.ToString()];

            // Characters 2 to 4 of the cid; for example, "ab123cd" gives "123". Substring throws
            // if the cid has fewer than five characters. This is collected to filter the unowned
            // loop below.
            string heroRoleId = hid.Substring(2, 3);
            heroRoleIdList.Add(heroRoleId);

            // The cid goes into roleIdList, which the second loop checks against role ids.
            roleIdList.Add(hid);
            // The stone item id is a fixed prefix joined to the hero id that is looked up by this
            // cid.
            string stoneId = "122" + RoleMgr.instance._GetValueByPropertyName(hid, RoleKey.heroId.ToString());

            //武将指针数量
            int currStoneCtn = UserMgr.instance.GetItemCtn(stoneId);

            int heroStar = int.Parse(pair.Value[UserRolesKey.starlv.ToString()]);

            int needStone = 0;
            // Below star 7 the need is read from the star table row for the next star; for
            // example, star 3 reads row "4". At star 7 or above the need equals the current count,
            // so the text reads like 12/12.
            if (heroStar < 7)
            {
                needStone = int.Parse(RoleStarMgr.instance._GetValueByPropertyName((heroStar + 1).ToString(), RoleStarKey.stone.ToString()));
            }
            else
            {
                needStone = currStoneCtn;
            }

            HeroStoreBaseInfor info = new HeroStoreBaseInfor();
            info.StoneId = stoneId;
            info.Hid = hid;
            info.MagicStoneIcon = stoneId;
            info.StoneProgress = currStoneCtn / (float)needStone;
            // For example, 30 held and 50 needed gives the text "30/50".
            info.StoneProgressDis = string.Format("{0}/{1}", currStoneCtn, needStone);
            
            Dictionary<string, string> vDict = ItemMgr.instance.GetValuesById(stoneId);
            info.HeroName = ItemMgr.instance.GetColorName(stoneId, vDict[ItemKey.name.ToString()]);

            heroStoneList.Add(info);
        }

        //处理未召唤武将指针信息
        foreach (KeyValuePair<string, Dictionary<string, string>> pair in RoleMgr.instance.IdDataDic)
        {
            string roleId = pair.Value[RoleKey.id.ToString()];
            string hid = pair.Value[RoleKey.heroId.ToString()];

            // The row is skipped when its id matches an owned cid, or when its hero id matches a
            // substring taken from an owned cid.
            if (!roleIdList.Contains(roleId) && !heroRoleIdList.Contains(hid))
            {
                string stoneId = "122" + pair.Value[RoleKey.heroId.ToString()];

                //武将指针数量
                int currStoneCtn = UserMgr.instance.GetItemCtn(stoneId);

                //获得此武将星级所需指针数量
                string currstar = pair.Value[RoleKey.star.ToString()];
                // This need comes from GetNeedStone for the row's configured star, not from the
                // next-star lookup used for owned roles.
                int needStone = RoleStarMgr.instance.GetNeedStone(int.Parse(currstar));

                // The last character of the role id is parsed as an int, and only rows where it is
                // 1 are listed: an id ending "1" is kept, one ending "2" is dropped. int.Parse
                // throws if that character is not a digit.
                int page = int.Parse(roleId.Substring(roleId.Length - 1));
                if (page == 1)
                {
                    HeroStoreBaseInfor info = new HeroStoreBaseInfor();
                    info.StoneId = stoneId;
                    // Here Hid holds the role id, not a cid.
                    info.Hid = roleId;
                    info.MagicStoneIcon = stoneId;
                    info.StoneProgress = currStoneCtn / (float)needStone;
                    info.StoneProgressDis = string.Format("{0}/{1}", currStoneCtn, needStone);

                    Dictionary<string, string> vDict = ItemMgr.instance.GetValuesById(stoneId);
                    info.HeroName = ItemMgr.instance.GetColorName(stoneId, vDict[ItemKey.name.ToString()]);

                    heroStoneList.Add(info);
                }
            }
        }

        // Hands the list to a coroutine with a delay argument of 0. How and when items land in the
        // context is up to Tools.DelayCopyContextList.
        StartCoroutine(Tools.DelayCopyContextList<HeroStoreBaseInfor>(heroStoneList, Context.HeroStoneList, 0));
    }

    

	void Start () {
	
	}
	
	void Update () {
	
	}
}
