// Stand-in for the game server: hero upgrades (level, star, skills, skill points) and selling from the bag.
using System;
using System.Collections.Generic;

namespace GameServer
{
	public partial class Handlers
	{
		Dictionary<string, object> RoleOf(Player p, string rid)
		{
			foreach (var r in p.Roles) if (r["id"].ToString() == rid) return r;
			return null;
		}

		static int Int(object v) { int n; return int.TryParse(v == null ? string.Empty : v.ToString(), out n) ? n : 0; }

		int ItemCount(Player p, string id) { int n; return p.Items.TryGetValue(id, out n) ? n : 0; }

		// ExpMgr: the total exp a level needs (type_level heroExp/userExp of the rows below it) and the level an exp reaches.
		int TotalExp(int level, string column)
		{
			int total = 0;
			for (int i = 1; i < level; i++) total += Int(T["level"].Get(i.ToString(), column, "0"));
			return total;
		}

		int LevelOf(long exp, string column)
		{
			int level = 1;
			long sum = 0;
			for (int i = 1; T["level"].Rows.ContainsKey(i.ToString()); i++)
			{
				int need = Int(T["level"].Get(i.ToString(), column, "0"));
				if (need == 0) break;
				sum += need;
				if (exp < sum) return level;
				level++;
			}
			return level;
		}

		Dictionary<string, object> UserAndRole(Player p, Dictionary<string, object> role)
		{
			return Ok(Obj("user", p.UserData(), "role", new Dictionary<string, object>(role)));
		}

		// 2013 {medid, num, rid} -> HttpCallBack.OnUpLevel: exp potions fed to a hero, the exp capped below the level
		// after the hero cap of the player's level (type_level heroMaxLevel), as ExpItemContext.AddExp caps it.
		[Cmd("2013")]
		object UpLevel(Request r)
		{
			Player p = r.Player;
			var role = RoleOf(p, r.Str("rid"));
			string med = r.Str("medid");
			int num = Int(r.Str("num"));
			int medExp = Int(T["expadd"].Get(med, "exp", "0"));
			if (role == null || num <= 0 || medExp == 0) return Info("param_error");
			if (ItemCount(p, med) < num) return Info("药水不足！");
			int heroMax = Int(T["level"].Get(LevelOf(p.Num("exp"), "userExp").ToString(), "heroMaxLevel", "1"));
			int cap = TotalExp(heroMax + 1, "heroExp") - 1;
			int exp = Int(role["exp"]);
			if (exp >= cap) return Info("英雄已达到最高级！");
			p.Items[med] = ItemCount(p, med) - num;
			role["exp"] = Math.Min(cap, exp + num * medExp);
			role["lv"] = LevelOf(Int(role["exp"]), "heroExp");
			return UserAndRole(p, role);
		}

		// 2010 {rid, stoneid} -> HttpCallBack.OnUpStar: soul stones and gold of type_starlevel's next-star row.
		[Cmd("2010")]
		object UpStar(Request r)
		{
			Player p = r.Player;
			var role = RoleOf(p, r.Str("rid"));
			if (role == null) return Info("param_error");
			string stone = "122" + T["hero"].Get(role["cid"].ToString(), "heroId");
			int star = Int(role["starlv"]);
			if (r.Str("stoneid") != stone) return Info("param_error");
			if (star >= T.ConstantInt("maxHeroStar", 5)) return Info("已达到最大星级");
			string next = (star + 1).ToString();
			int needStone = Int(T["starlevel"].Get(next, "stone", "0")), needGold = Int(T["starlevel"].Get(next, "money", "0"));
			if (ItemCount(p, stone) < needStone) return Info("英雄魂石不足");
			if (p.Num("gold") < needGold) return Info("gold_not_enough");
			p.Items[stone] = ItemCount(p, stone) - needStone;
			p.Set("gold", p.Num("gold") - needGold);
			role["starlv"] = star + 1;
			role["star"] = star + 1;
			return UserAndRole(p, role);
		}

		// Skill points come back as PageHero.RefreshSkillPoint counts them: below Constant.maxSkillPoint, one point once
		// skill_point_cd seconds (Constant.SkillPointCdTime, sent at login) have passed since the stamp skillpotcd, which is
		// then now; the page sends 2024 for each such point, and only then is one added.
		const int MaxSkillPoints = 10;

		// 2024 -> HttpCallBack.UpdateSkillPoint
		[Cmd("2024")]
		object SkillPoints(Request r)
		{
			Player p = r.Player;
			long now = Store.Now();
			if (p.Num("skillpots") < MaxSkillPoints && now - p.Num("skillpotcd") >= T.ConstantInt("skill_point_cd", 300) * 1000L)
			{
				p.Set("skillpots", p.Num("skillpots") + 1);
				p.Set("skillpotcd", now);
			}
			return Ok(Obj("skillpots", p.Num("skillpots"), "skillpotcd", p.Num("skillpotcd")));
		}

		// 2052 -> HttpCallBack.BuySkillPoints: 10 skill points (PageHero.OnClickBuySkill's offer) for type_buyPower skillPointCost of the
		// next purchase, up to the VIP level's buySkillLimit.
		[Cmd("2052")]
		object BuySkillPoints(Request r)
		{
			int n;
			Dictionary<string, object> changed = BuyTimes(r, "buySkillPointCount", "buySkillLimit", "skillPointCost", out n);
			if (changed.ContainsKey("infocode")) return changed;
			Player p = r.Player;
			p.Set("skillpots", p.Num("skillpots") + 10 * n);
			// PageHero.OnBuySkillPoints restarts the regeneration from now.
			p.Set("skillpotcd", Store.Now());
			changed["skillpots"] = p.Num("skillpots");
			changed["skillpotcd"] = p.Num("skillpotcd");
			return Ok(changed);
		}

		// 2023 {rid, skillInfo {slot: times}, skillIndex} -> HttpCallBack.SkillLevelUpSuccess: each level costs one skill
		// point and the gold of the skill's costGoldRule column (type_level row of the current level), up to limitLv and
		// to the hero level / heroPerLv (UserRolesMgr.IsSkillLevelInHeroLevel).
		[Cmd("2023")]
		object SkillLevelUp(Request r)
		{
			Player p = r.Player;
			var role = RoleOf(p, r.Str("rid"));
			var info = r.Body.ContainsKey("skillInfo") ? r.Body["skillInfo"] as Dictionary<string, object> : null;
			if (role == null || info == null) return Info("param_error");
			var levels = MiniJSON.Json.Deserialize(role["skills"].ToString()) as List<object>;
			string cid = role["cid"].ToString();
			int heroLevel = LevelOf(Int(role["exp"]), "heroExp");
			long gold = p.Num("gold"), pots = p.Num("skillpots");
			foreach (var kv in info)
			{
				int slot = Int(kv.Key), times = Int(kv.Value);
				string skill = T["hero"].Get(cid, "skill" + (slot + 1));
				if (slot < 0 || slot >= levels.Count || skill.Length == 0) return Info("param_error");
				int perLv = Math.Max(1, Int(T["skill"].Get(skill, "heroPerLv", "1")));
				for (int i = 0; i < times; i++)
				{
					int lv = Int(levels[slot]);
					int price = Int(T["level"].Get(lv.ToString(), T["skill"].Get(skill, "costGoldRule"), "0"));
					if (lv >= Int(T["skill"].Get(skill, "limitLv", "0")) || lv >= (int)Math.Ceiling(heroLevel / (double)perLv)) return Info("技能已经达到最大等级");
					if (pots < 1) return Info("skill_point_not_enough");
					if (gold < price) return Info("gold_not_enough");
					gold -= price;
					pots--;
					levels[slot] = lv + 1;
				}
			}
			// As PageHero.CopyUpSkillLevelEffect: dropping below the cap starts the regeneration from now.
			if (pots < MaxSkillPoints && p.Num("skillpots") >= MaxSkillPoints) p.Set("skillpotcd", Store.Now());
			p.Set("gold", gold);
			p.Set("skillpots", pots);
			role["skills"] = MiniJSON.Json.Serialize(levels);
			return Ok(Obj("skillpots", pots, "gold", gold, "rid", role["id"], "skillpotcd", p.Num("skillpotcd"), "skills", levels));
		}

		// 2017 {id, num} -> HttpCallBack.OnSellItem: a prop (id = cid, num of them) sells for its type_item price
		// "resource&price"; an equipment (id = its eid) for its type_equipment price.
		[Cmd("2017")]
		object SellItem(Request r)
		{
			Player p = r.Player;
			string id = r.Str("id");
			int num = Int(r.Str("num"));
			if (num > 0)
			{
				string[] price = T["item"].Get(id, "price").Split('&');
				if (price.Length != 2 || Int(price[1]) <= 0) return Info("item_cannot_sell");
				if (ItemCount(p, id) < num) return Info("props_not_enough");
				p.Items[id] = ItemCount(p, id) - num;
				string field = T["resources"].Get(price[0], "userField", "gold");
				p.Set(field, p.Num(field) + (long)Int(price[1]) * num);
				return Ok(Obj("gold", p.Num("gold"), "res", MiniJSON.Json.Serialize(p.Items)));
			}
			var equip = p.Equips.Find(e => e["id"].ToString() == id);
			if (equip == null || Int(equip["rid"]) != 0) return Info("item_cannot_sell");
			int gold = Int(T["equipment"].Get(equip["cid"].ToString(), "price", "0"));
			if (gold <= 0) return Info("item_cannot_sell");
			p.Equips.Remove(equip);
			p.Set("gold", p.Num("gold") + gold);
			return Ok(Obj("gold", p.Num("gold"), "equi", id));
		}
	}
}
