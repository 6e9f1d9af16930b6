/*
 * Fills the wash page's two attribute lists for the hero currently selected in the hero page. The
 * first list shows current ranks and limits; the second shows the pending result and its change
 * against them. Awake registers the page with MainPageMgr and takes its shared PageWashContext.
 * Every OnPreBringIn clears and rebuilds both lists from the hero's stored JSON strings and the
 * career's ChangeBornMgr config.
 */
using System.Collections.Generic;
using UnityEngine;

public class PageWash : TweenPage
{
    PageWashContext context;

    protected override void Awake()
    {
        base.Awake();
        MonoSingleton<MainPageMgr>.instance.Context.pageWash = this;
        context = MonoSingleton<MainPageMgr>.instance.Context.pageWashCtx;        
    }

    protected override void OnPreBringIn()
    {
        base.OnPreBringIn();
        context.BeforeRiseAttrs.Clear();
        context.AfterRiseAttrs.Clear();

        // Ranks and Sprites are indexed by the stored rank value minus one, so stored values run
        // from 1 to 5; e.g. 3 gives index 2, rank 'B' and 'progress_03blue'.
        string[] ranks = { "D", "C", "B", "A", "S" };
        var heroAttr = DataSingleton<UserRolesMgr>.instance.GetValuesById(MonoSingleton<MainPageMgr>.instance.Context.pageHeroCtx.CurHeroId);
        string cid = heroAttr[UserRolesKey.cid.ToString() + string.Empty];
        string bornAttType = DataSingleton<RoleMgr>.instance._GetValueByPropertyName(cid, RoleKey.career);
        string buff = heroAttr[UserRolesKey.washTempAtt.ToString() + string.Empty];
        string content = heroAttr[UserRolesKey.washAtt.ToString() + string.Empty];
        string washLimits = heroAttr[UserRolesKey.washLimits.ToString() + string.Empty];
        string washTempLimits = heroAttr[UserRolesKey.washTempLimits.ToString() + string.Empty];
        Dictionary<string, object> washValues = MiniJSON.Json.Deserialize(content) as Dictionary<string, object>;
        Dictionary<string, object> washLimitsValues = MiniJSON.Json.Deserialize(washLimits) as Dictionary<string, object>;
        Dictionary<string, object> washTempLimitsValues = MiniJSON.Json.Deserialize(washTempLimits) as Dictionary<string, object>;
        string[] Sprites = { "progress_01white", "progress_02green", "progress_03blue", "progress_04purple", "progress_05orange" };

        List<WashItem> attrLi = new List<WashItem>();
        // Exactly five attributes, att1 to att5, are read for each career.
        for (int i = 0; i < 5; i++)
        {
            string cid_TempAtt = DataSingleton<ChangeBornMgr>.instance._GetValueByPropertyName(bornAttType, string.Format("att{0}Type", i + 1));
            // Each attNlimit entry holds one limit per rank joined by '&', and the rank index
            // picks the limit; e.g. '100&200&300&400&500' with rank index 2 gives 300.
            string[] att_LimitList = DataSingleton<ChangeBornMgr>.instance._GetValueByPropertyName(bornAttType, string.Format("att{0}limit", i + 1)).Split(new char[] { '&' });

            // The attribute must exist in the washLimits JSON, since a missing key throws. A
            // missing key in washAtt counts as 0 instead.
            int type = int.Parse(washLimitsValues[cid_TempAtt].ToString()) - 1;

            WashItem item = new WashItem();
            item.Name = DataSingleton<RoleMgr>.instance.GetColorName(type + 1, string.Format("{0}：{1}", DataSingleton<LocalizationMgr>.instance.GetValue(cid_TempAtt), ranks[type]));

            decimal value = washValues.ContainsKey(cid_TempAtt) ? decimal.Parse(washValues[cid_TempAtt].ToString()) : 0;
            decimal ultimateLimit = decimal.Parse(att_LimitList[type]);

            item.WashBg = Sprites[type];
            // Current value over the current rank's limit; e.g. 45 of 300 gives 0.15 and the text
            // '45/300'.
            item.Progress = value / ultimateLimit;
            item.ProgressDis = string.Format("{0}/{1}", value, ultimateLimit);
            attrLi.Add(item);
        }
        Tools.CopyContextList(attrLi, context.BeforeRiseAttrs);

        attrLi.Clear();
        for (int i = 0; i < 5; i++)
        {
            string cid_TempAtt = DataSingleton<ChangeBornMgr>.instance._GetValueByPropertyName(bornAttType, string.Format("att{0}Type", i + 1));
            string[] att_LimitList = DataSingleton<ChangeBornMgr>.instance._GetValueByPropertyName(bornAttType, string.Format("att{0}limit", i + 1)).Split(new char[] { '&' });

            int type = int.Parse(washLimitsValues[cid_TempAtt].ToString()) - 1;
            // Pending rank from washTempLimits. The name and bar colour follow it, while the
            // change is measured against the current rank's limit.
            int maxType = int.Parse(washTempLimitsValues[cid_TempAtt].ToString()) - 1;

            WashItem item = new WashItem();
            item.Name = DataSingleton<RoleMgr>.instance.GetColorName(maxType + 1, string.Format("{0}：{1}", DataSingleton<LocalizationMgr>.instance.GetValue(cid_TempAtt), ranks[maxType]));

            decimal value = washValues.ContainsKey(cid_TempAtt) ? decimal.Parse(washValues[cid_TempAtt].ToString()) : 0;
            decimal ultimateLimit = decimal.Parse(att_LimitList[type]);
            decimal afterLimit = decimal.Parse(att_LimitList[maxType]);

            item.WashBg = Sprites[maxType];

            Color maxColor = Color.white;
            item.ShowSave = true;
            item.State = 0;

            // A higher pending limit is green with State 1, and a lower one is red with State 2.
            // An equal limit stays white with State 0 and '+0'. E.g. a limit going from 300 to 400
            // gives '+100'.
            if (afterLimit > ultimateLimit)
            {
                maxColor = Color.green;
                item.State = 1;
                item.Amount = "+" + (afterLimit - ultimateLimit);
            }
            else if (afterLimit < ultimateLimit)
            {
                maxColor = Color.red;
                item.State = 2;
                item.Amount = "-" + (ultimateLimit - afterLimit);
            }
            else
            {
                item.Amount = "+" + 0;
            }

            // The bar and text use the pending limit, so the same value may fill more or less of
            // the bar than in the first list.
            item.Progress = value / afterLimit;
            item.ProgressDis = string.Format("{0}/{1}", value, Tools.TargetColorText(maxColor, afterLimit + string.Empty));
            attrLi.Add(item);
        }

        Tools.CopyContextList(attrLi, context.AfterRiseAttrs);

    }

    /// <summary>
    /// Mask clicks on this page always return false.
    /// </summary>
    public override bool OnClickMask()
    {
        return false;
    }
}
