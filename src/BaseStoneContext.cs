/*
 * Holds a fragment item's view state along with the hero it belongs to. Init resolves the item's
 * CID to either an owned hero ID or a hero CID and hands it to HeroData. Next and previous lookups
 * cycle through the ordered list of all fragment IDs, wrapping at both ends, so the page can step
 * from hero to hero.
 */
using UnityEngine;
using System.Collections.Generic;

public class BaseStoneContext : BaseItemContext
{
	private readonly EZData.Property<int> _privateStateProperty = new EZData.Property<int>();
	private readonly EZData.Property<bool> _privateCanShowAllHeroProperty = new EZData.Property<bool>();
	public BaseStoneContext()
	{
		HeroData = new BaseHeroContext();
	}

	#region 界面事件属性定义
	// 状态
	public EZData.Property<int> StateProperty
	{
		get { return _privateStateProperty; }
	}

	public int State
	{
		get { return StateProperty.GetValue(); }
		set { StateProperty.SetValue(value); }
	}
	// 可显示所有英雄
	public EZData.Property<bool> CanShowAllHeroProperty
	{
		get { return _privateCanShowAllHeroProperty; }
	}

	public bool CanShowAllHero
	{
		get { return CanShowAllHeroProperty.GetValue(); }
		set { CanShowAllHeroProperty.SetValue(value); }
	}

	#endregion
	public BaseHeroContext HeroData { get; private set; }
	public override void Init()
	{
		string id = string.Empty;
		// When the player owns the hero, id holds its ID. Otherwise the value the lookup wrote
		// into id is used as the hero's CID, with ID cleared.
		bool haveId = DataSingleton<UserRolesMgr>.instance.GetHeroId(CID, ref id);
		if (haveId)
		{
			HeroData.ID = id;
		}
		else
		{
			HeroData.ID = string.Empty;
			HeroData.CID = id;
		}

		base.Init();
	}

	public override void Copy(BaseUnitContext source)
	{
		BaseStoneContext bSource = (BaseStoneContext)source;
		HeroData.Copy(bSource.HeroData);
		CanShowAllHero = bSource.CanShowAllHero;
		base.Copy(source);
	}

	/// <summary>
	/// Wraps around the list: for [a, b, c], the next after c is a. Returns empty when CID is not
	/// in the list.
	/// </summary>
	public string GetNextStoneID()
	{
		List<string> allStoneID = DataSingleton<ItemMgr>.instance.AllStoneID();
		for (int i = 0; i < allStoneID.Count; i++)
		{
			if (CID == allStoneID[i])
			{
				if (i != allStoneID.Count - 1)
				{
					return allStoneID[i + 1];
				}
				else
				{
					return allStoneID[0];
				}
			}
		}
		return string.Empty;
	}

	/// <summary>
	/// For [a, b, c], the previous before a is c. Returns empty when CID is not in the list.
	/// </summary>
	public string GetPreStoneID()
	{
		List<string> allStoneID = DataSingleton<ItemMgr>.instance.AllStoneID();
		for (int i = 0; i < allStoneID.Count; i++)
		{
			if (CID == allStoneID[i])
			{
				if (i != 0)
				{
					return allStoneID[i - 1];
				}
				else
				{
					return allStoneID[allStoneID.Count - 1];
				}
			}
		}
		return string.Empty;
	}

	/// <summary>
	/// Only replaces CID; if the current CID is not found, CID becomes empty.
	/// </summary>
	public void LookNextHeroInfo()
	{
		this.CID = GetNextStoneID();
	}

	public void LookPreHeroInfo()
	{
		this.CID = GetPreStoneID();
	}
}
