/*
 * Binding model for the team window: hero icons, a fight value, a PvE/PvP mode flag and a medicine
 * count. Fight and close taps forward to the Midas page in the same way as MidasPveContext. The
 * medicine button first checks how many of item 123003 the player holds. When the player has none,
 * it offers to buy one at a configured cost instead of using one.
 */
using EZData;
using System.Collections.Generic;
public class MidasTeamContext : Context {
	private readonly Collection<MidasHeroIcon> _privateHeroCollection = new Collection<MidasHeroIcon>(false);
	public Collection<MidasHeroIcon> HeroCollection { get { return _privateHeroCollection; } }
	
	private readonly Property<string> _privateFightValProperty = new Property<string>();
	public Property<string> FightValProperty { get { return _privateFightValProperty; } }
	public string FightVal {
		get { return FightValProperty.GetValue(); }
		set { FightValProperty.SetValue(value); }
	}
	
	private readonly Property<bool> _privateIsShowPveOrPvpProperty = new Property<bool>();
	public Property<bool> IsShowPveOrPvpProperty { get { return _privateIsShowPveOrPvpProperty; } }
	public bool IsShowPveOrPvp {
		get { return IsShowPveOrPvpProperty.GetValue(); }
		set { IsShowPveOrPvpProperty.SetValue(value); }
	}
	
	private readonly Property<string> _privateMedicCountProperty = new Property<string>();
	public Property<string> MedicCountProperty { get { return _privateMedicCountProperty; } }
	public string MedicCount {
		get { return MedicCountProperty.GetValue(); }
		set { MedicCountProperty.SetValue(value); }
	}
	
	public void OnClickMask() {
		MonoSingleton<MainPageMgr>.instance.Context.pageMidas.BringTeamWindow(false);
	}
	public void OnClickFight() {
		// Same mode switch as MidasPveContext: true starts PvE, false starts PvP.
		if(IsShowPveOrPvp)
		{
			MonoSingleton<MainPageMgr>.instance.Context.pageMidas.PveFight();
		}else{
			MonoSingleton<MainPageMgr>.instance.Context.pageMidas.PvpFight();
		}
	}
	public virtual void OnClickUseMedic() {
		// Reads the live inventory from UserMgr rather than the MedicCount text, so the check does
		// not depend on what the view shows.
		int medicCount = DataSingleton<UserMgr>.instance.GetItemCtn("123003");
		// Only a count of exactly 0 leads to the purchase prompt. Any other value, including a
		// negative one, goes to UseFightMedic.
		if(medicCount == 0)
		{
			string itemName = DataSingleton<ItemMgr>.instance._GetValueByPropertyName("123003", ItemKey.name.ToString());
			// int.Parse throws if the constant's text is not an integer, and that happens before
			// any dialog is shown.
			int cost = int.Parse(DataSingleton<ConstantMgr>.instance.GetValue("diam_cost_buyPotion").ToString());
			Dictionary<string, object> SendValue = new Dictionary<string, object>();
			SendValue.Add("item", "123003");
			// The confirm callback only sends request "7328" with the item id in SendValue.
			// UseFightMedic is not called after buying.
			MonoSingleton<CommonPageMgr>.instance.BringMsgPageWithCost(DataSingleton<LocalizationMgr>.instance.GetValue("购买{0}",itemName), DataSingleton<LocalizationMgr>.instance.GetValue("是否购买{0}？",itemName), () =>
				{
					MonoSingleton<HttpRequestControl>.instance.SendRequest("7328", SendValue, true);
				}, DataSingleton<LocalizationMgr>.instance.GetValue("确定"), null, DataSingleton<LocalizationMgr>.instance.GetValue("取消"), true, "2", cost.ToString());
		}else{
			MonoSingleton<MainPageMgr>.instance.Context.pageMidas.UseFightMedic();
		}
	}
}
