/*
 * Shows the attachments of the mail held in MailMgr.EmailGoodList as a scrollable list of rows,
 * each with an icon, a name and a count. Each time the page is brought in, it parses the "annex"
 * entry as a JSON array, then clears and rebuilds the shared list in the root context. The scroll
 * view is reset afterwards. The back button and the OK handler on the context both close the page
 * through MainPageMgr.
 */
using UnityEngine;
using EZData;
using System.Collections.Generic;
using MiniJSON;

public class EmailShowGoodContext : Context{
	private readonly Collection<EmailShowItemContext> _privateEmailGoodList = new Collection<EmailShowItemContext>(false);
	public EmailShowGoodContext() {
	}
	public Collection<EmailShowItemContext> EmailGoodList {
		get {
			return _privateEmailGoodList;
		}
	}

	public void OnClickOK () {
		MainPageMgr.instance.BringPageEamilShowGood (false);
	}
}
public class EmailShowItemContext : Context{
	private readonly Property<string> _privateEmailGoodIconProperty = new Property<string>();
	private readonly Property<string> _privateEmailGoodNumberProperty = new Property<string>();
	private readonly Property<string> _privateEmailGoodNameProperty = new Property<string>();
	public EmailShowItemContext() {
	}
	public Property<string> EmailGoodIconProperty {
		get {
			return _privateEmailGoodIconProperty;
		}
	}
	public string EmailGoodIcon {
		get {
			return EmailGoodIconProperty.GetValue();
		}
		set {
			EmailGoodIconProperty.SetValue(value);
		}
	}
	public Property<string> EmailGoodNumberProperty {
		get {
			return _privateEmailGoodNumberProperty;
		}
	}
	public string EmailGoodNumber {
		get {
			return EmailGoodNumberProperty.GetValue();
		}
		set {
			EmailGoodNumberProperty.SetValue(value);
		}
	}
	public Property<string> EmailGoodNameProperty {
		get {
			return _privateEmailGoodNameProperty;
		}
	}
	public string EmailGoodName {
		get {
			return EmailGoodNameProperty.GetValue();
		}
		set {
			EmailGoodNameProperty.SetValue(value);
		}
	}
}
public class PageEamilShowGood : TweenPage {

	private EmailShowGoodContext emailShowGoodContext;

	public UIScrollView usv;

	protected override void Awake ()
	{
		base.Awake ();
		emailShowGoodContext = MainPageMgr.instance.Context.emailShowGoodContext;
	}
	protected override void OnBringIn ()
	{
		base.OnBringIn ();
		// The list is rebuilt on every bring-in, so the rows show whatever MailMgr holds at that
		// moment.
		ShowEmailGoodList ();
		if (usv != null) {
			usv.ResetPosition ();
		}
	}
	void ShowEmailGoodList(){
		Dictionary<string,object> dics = DataSingleton<MailMgr>.instance.EmailGoodList;
		// Clear runs only inside this branch, so with no "annex" key the previous rows stay as
		// they were.
		if (dics != null && dics.ContainsKey ("annex")) {
			List<object> lists = Json.Deserialize (dics ["annex"].ToString ()) as List<object>;
			emailShowGoodContext.EmailGoodList.Clear ();
			for (int i = 0; i < lists.Count; i++) {
				EmailShowItemContext emailShowItemContext = new EmailShowItemContext ();
				emailShowItemContext.EmailGoodNumber = GoodNumber (i, lists);
				Dictionary<string,object> goods = lists [i] as Dictionary<string,object>;
				if (goods.ContainsKey ("type")) {
					// Types 4 and 5 look up the name and icon by the entry's "id"; every other
					// type uses the type value itself as the data id. Example:
					// {"type":"4","id":"x"} is looked up by "x", and {"type":"1001"} by "1001". An
					// entry without "type" gets only a count.
					if (int.Parse (goods ["type"].ToString ()) == 4 || int.Parse (goods ["type"].ToString ()) == 5) {
						emailShowItemContext.EmailGoodName = Tools.GetNameByDataId (goods ["id"].ToString ());
						emailShowItemContext.EmailGoodIcon = Tools.GetIconByDataId (goods ["id"].ToString ());
					} else {
						emailShowItemContext.EmailGoodName = Tools.GetNameByDataId (goods ["type"].ToString ());
						emailShowItemContext.EmailGoodIcon = Tools.GetIconByDataId (goods ["type"].ToString ());
					}
				}
				emailShowGoodContext.EmailGoodList.Add (emailShowItemContext);
			}
		}
	}
	/// <summary>
	/// NID is a zero-based index into lists. The method returns the entry's "num" as text, or an
	/// empty string when the key is absent.
	/// </summary>
	public string GoodNumber(int NID,List<object> lists)
	{
		string num = string.Empty;
		Dictionary<string,object> goods = lists[NID] as Dictionary<string,object>;
		if(goods.ContainsKey("num"))
		{
			num = goods["num"].ToString();
		}
		return num;
	}

	public override void OnClickBack ()
	{
		base.OnClickBack ();
		MainPageMgr.instance.BringPageEamilShowGood (false);
	}
	void Start(){
	}
	void Update(){
	}
}
