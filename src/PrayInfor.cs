/*
 * Bindable data for one pray tier, filled by PageGuildPray.SetPrayInfor, together with the action
 * that starts a pray. Each value lives in an EZData Property with a plain wrapper over it, so UI
 * bound to the Property sees writes made through the wrapper. TypeID is a plain field and not a
 * Property, so changing it notifies no binding. It chooses the currency checked in DoPray and is
 * sent as the request type.
 */
using System.Collections.Generic;
using EZData;

public class PrayInfor : Context
{
    /// <summary>
    /// 1 for the gold-priced tier and 2 or 3 for the two diamond-priced tiers, assigned by
    /// SetPrayInfor before DoPray is used.
    /// </summary>
    public int TypeID;
    private readonly EZData.Property<string> _privatePMaterialProperty = new EZData.Property<string>();
	
	public EZData.Property<string> PMaterialProperty
	{
		get {
			return _privatePMaterialProperty;
		}
	}
	public string PMaterial
	{
		get{
			return PMaterialProperty.GetValue();
		}
		set{
			PMaterialProperty.SetValue(value);
		}
	}	
	
	

	private readonly EZData.Property<string> _privatePGuildGoldCoinProperty = new EZData.Property<string>();
	
	public EZData.Property<string> PGuildGoldCoinProperty
	{
		get {
			return _privatePGuildGoldCoinProperty;
		}
	}
	public string PGuildGoldCoin
	{
		get{
			return PGuildGoldCoinProperty.GetValue();
		}
		set{
			PGuildGoldCoinProperty.SetValue(value);
		}
	}	
	
	

	private readonly EZData.Property<string> _privatePConsumptionIconProperty = new EZData.Property<string>();
	
	public EZData.Property<string> PConsumptionIconProperty
	{
		get {
			return _privatePConsumptionIconProperty;
		}
	}
	public string PConsumptionIcon
	{
		get{
			return PConsumptionIconProperty.GetValue();
		}
		set{
			PConsumptionIconProperty.SetValue(value);
		}
	}	
	
	

	private readonly EZData.Property<string> _privatePConsumptionNumberProperty = new EZData.Property<string>();
	
	public EZData.Property<string> PConsumptionNumberProperty
	{
		get {
			return _privatePConsumptionNumberProperty;
		}
	}
	public string PConsumptionNumber
	{
		get{
			return PConsumptionNumberProperty.GetValue();
		}
		set{
			PConsumptionNumberProperty.SetValue(value);
		}
	}	
	
	

	/// <summary>
	/// Text taken directly from the table's progress column; it is left unchanged when that column
	/// is empty.
	/// </summary>
	private readonly EZData.Property<string> _privateGProgressProperty = new EZData.Property<string>();
	
	public EZData.Property<string> GProgressProperty
	{
		get {
			return _privateGProgressProperty;
		}
	}
	public string GProgress
	{
		get{
			return GProgressProperty.GetValue();
		}
		set{
			GProgressProperty.SetValue(value);
		}
	}	
	
	

	private readonly EZData.Property<bool> _privateIsPrayOverProperty = new EZData.Property<bool>();
	
	public EZData.Property<bool> IsPrayOverProperty
	{
		get {
			return _privateIsPrayOverProperty;
		}
	}
	public bool IsPrayOver
	{
		get{
			return IsPrayOverProperty.GetValue();
		}
		set{
			IsPrayOverProperty.SetValue(value);
		}
	}	
	
	

    /// <summary>
    /// Hands CommonPageMgr the cost, checked against the gold or diamond limit, along with a
    /// callback that sends request 7215 carrying this tier's type. PConsumptionNumber must hold an
    /// integer, so the tier must first have been filled from a non-empty sale column, or int.Parse
    /// throws. Any other TypeID does nothing. The callback reads TypeID when it runs, not when it
    /// is created.
    /// </summary>
    public void DoPray()
    {
        if(TypeID==1)
        {
            MonoSingleton<CommonPageMgr>.instance.BringCostLimit(CommonPageMgr.CostLimitType.goldLimit, int.Parse(this.PConsumptionNumber), () => {
                var dict = new Dictionary<string, object>();
                dict.Add("type", this.TypeID);
                MonoSingleton<HttpRequestControl>.instance.SendRequest("7215", dict, true);	
            }, string.Empty);
        }
        else if (TypeID == 2||TypeID==3)
        {
            MonoSingleton<CommonPageMgr>.instance.BringCostLimit(CommonPageMgr.CostLimitType.diamLimit, int.Parse(this.PConsumptionNumber), () => {
                var dict = new Dictionary<string, object>();
                dict.Add("type", this.TypeID);
                MonoSingleton<HttpRequestControl>.instance.SendRequest("7215", dict, true);
            }, string.Empty);
        }

    }

}
