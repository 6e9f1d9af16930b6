/*
 * Holds the bindable state of one soul stone entry, with its bag count, the count placed and the
 * hero it belongs to. AddStone and ReduceStone keep PutStoneCtn between 0 and BagStoneCtn. Every
 * change made through them triggers RefreshSoulHeroProb(true) on the blacksmith page. The press
 * handlers repeat those steps while a button is held, using press fields kept separately in each
 * item.
 */
using System;
using EZData;
using UnityEngine;

public class EquipSoulItem : Context
{
	/// <summary>
	/// Starts timing only on the first call of a hold. Repeated calls keep beginTime and beginIndex
	/// until an OnPressUp handler clears isBeginPress.
	/// </summary>
	private void ResetPress()
	{
		if (!isBeginPress)
		{
			isBeginPress = true;
			beginTime = Time.realtimeSinceStartup;
			beginIndex = 0;
		}
	}

	public void OnPressAddSoul()
	{
		ResetPress();
		// beginIndex is passed by ref so that Tools.OnPressAdd's counter persists across repeated
		// calls during one hold.
		Tools.OnPressAdd(ref beginIndex, beginTime, 0.1f, new Action(AddStone));
	}

	public void OnPressUpAddSoul()
	{
		isBeginPress = false;
	}

	public void OnPressReduceSoul()
	{
		ResetPress();
		Tools.OnPressAdd(ref beginIndex, beginTime, 0.1f, new Action(ReduceStone));
	}

	public void OnPressUpReduceSoul()
	{
		isBeginPress = false;
	}

	public void AddStone()
	{
		// Upper clamp: with BagStoneCtn 3 and PutStoneCtn 3 the call does nothing, so no more
		// stones can be placed than the bag holds.
		if (BagStoneCtn <= PutStoneCtn)
		{
			return;
		}
		ChangeStone(1);
	}

	public void ReduceStone()
	{
		// Lower clamp: PutStoneCtn never goes below 0 through this path.
		if (PutStoneCtn <= 0)
		{
			return;
		}
		ChangeStone(-1);
	}

	/// <summary>
	/// The refresh passes true, the same flag GotoAddStone uses while the add-stone list is
	/// showing.
	/// </summary>
	private void ChangeStone(int ctn)
	{
		PutStoneCtn += ctn;
		MonoSingleton<MainPageMgr>.instance.Context.pageBlacksmith.RefreshSoulHeroProb(true);
	}

	/// <summary>
	/// The key that EquipSoulContext.GetSoulStoneItem compares against.
	/// </summary>
	public string heroId;

	private bool isBeginPress;

	private float beginTime;

	private int beginIndex;

	private readonly Property<bool> _privateIsShowProperty = new Property<bool>();

	private readonly Property<string> _privateIconNameProperty = new Property<string>();

	private readonly Property<string> _privateTitleProperty = new Property<string>();

	private readonly Property<string> _privateDescriptProperty = new Property<string>();

	/// <summary>
	/// These two counts bound each other: AddStone and ReduceStone keep PutStoneCtn within
	/// 0..BagStoneCtn.
	/// </summary>
	private readonly Property<int> _privateBagStoneCtnProperty = new Property<int>();

	private readonly Property<int> _privatePutStoneCtnProperty = new Property<int>();

	private readonly Property<string> _privateProbProperty = new Property<string>();

	private readonly Property<bool> _privateIsShowAddingProperty = new Property<bool>();

	public Property<bool> IsShowProperty
	{
		get
		{
			return _privateIsShowProperty;
		}
	}

	public bool IsShow
	{
		get
		{
			return IsShowProperty.GetValue();
		}
		set
		{
			IsShowProperty.SetValue(value);
		}
	}

	public Property<string> IconNameProperty
	{
		get
		{
			return _privateIconNameProperty;
		}
	}

	public string IconName
	{
		get
		{
			return IconNameProperty.GetValue();
		}
		set
		{
			IconNameProperty.SetValue(value);
		}
	}

	public Property<string> TitleProperty
	{
		get
		{
			return _privateTitleProperty;
		}
	}

	public string Title
	{
		get
		{
			return TitleProperty.GetValue();
		}
		set
		{
			TitleProperty.SetValue(value);
		}
	}

	public Property<string> DescriptProperty
	{
		get
		{
			return _privateDescriptProperty;
		}
	}

	public string Descript
	{
		get
		{
			return DescriptProperty.GetValue();
		}
		set
		{
			DescriptProperty.SetValue(value);
		}
	}

	public Property<int> BagStoneCtnProperty
	{
		get
		{
			return _privateBagStoneCtnProperty;
		}
	}

	public int BagStoneCtn
	{
		get
		{
			return BagStoneCtnProperty.GetValue();
		}
		set
		{
			BagStoneCtnProperty.SetValue(value);
		}
	}

	public Property<int> PutStoneCtnProperty
	{
		get
		{
			return _privatePutStoneCtnProperty;
		}
	}

	public int PutStoneCtn
	{
		get
		{
			return PutStoneCtnProperty.GetValue();
		}
		set
		{
			PutStoneCtnProperty.SetValue(value);
		}
	}

	public Property<string> ProbProperty
	{
		get
		{
			return _privateProbProperty;
		}
	}

	public string Prob
	{
		get
		{
			return ProbProperty.GetValue();
		}
		set
		{
			ProbProperty.SetValue(value);
		}
	}

	public Property<bool> IsShowAddingProperty
	{
		get
		{
			return _privateIsShowAddingProperty;
		}
	}

	public bool IsShowAdding
	{
		get
		{
			return IsShowAddingProperty.GetValue();
		}
		set
		{
			IsShowAddingProperty.SetValue(value);
		}
	}
}
