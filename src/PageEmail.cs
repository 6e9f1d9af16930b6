/*
 * Lists the player's mails and handles receiving all their attachments at once. On the
 * "BrushEmail" message, the page takes every mail from MailMgr.IdDataDic and sorts it. It then
 * rebuilds the shared EmailList, giving each row a title, dates, a state icon, up to three
 * attachment icons and the mail id. Each row's ReadEmail sends its id with request "5001". The
 * bulk handler on EmailContext sends every mail id with request "5002" and type "2". The
 * "GetEmailGoodOk" message either shows a text tip or opens the reward page. Both listeners are
 * added in Awake and removed in OnDestroy.
 */
using UnityEngine;
using EZData;
using System.Collections.Generic;
using MiniJSON;
using System;

public class EmailContext : Context{
	private readonly Collection<SimpleEmailContext> _privateEmailList = new Collection<SimpleEmailContext>(false);
	private readonly Property<string> _privateEmailTripProperty = new Property<string>();
	/// <summary>
	/// BrushEmail sets this flag: true when the rebuilt list has no mails, false otherwise.
	/// </summary>
	private readonly Property<bool> _privateIsEmptyProperty = new Property<bool>();
	public EmailContext() {
	}
	public Collection<SimpleEmailContext> EmailList {
		get {
			return _privateEmailList;
		}
	}
	public Property<string> EmailTripProperty {
		get {
			return _privateEmailTripProperty;
		}
	}
	public string EmailTrip {
		get {
			return EmailTripProperty.GetValue();
		}
		set {
			EmailTripProperty.SetValue(value);
		}
	}
	public Property<bool> IsEmptyProperty {
		get {
			return _privateIsEmptyProperty;
		}
	}
	public bool IsEmpty {
		get {
			return IsEmptyProperty.GetValue();
		}
		set {
			IsEmptyProperty.SetValue(value);
		}
	}
	/// <summary>
	/// Collects the id of every mail in MailMgr.IdDataDic and skips only empty ids. Read state and
	/// attachments are not checked here. When no id is left, a text tip is shown and no request
	/// goes out.
	/// </summary>
	public void OnclickToReceive(){
		Dictionary<string,object> dics = new Dictionary<string, object> ();
		List<string> ids = new List<string> ();
		Dictionary<string,Dictionary<string,string>> IdDataDics = DataSingleton<MailMgr>.instance.IdDataDic;
		foreach (KeyValuePair<string,Dictionary<string,string>> item in IdDataDics) {
			// Every mail dictionary must carry the id key; the indexer throws KeyNotFoundException
			// if it does not.
			if(!string.IsNullOrEmpty(item.Value [MailKey.id.ToString ()].ToString()))
				ids.Add (item.Value[MailKey.id.ToString ()]);
		}
		if (ids.Count == 0) {
			CommonPageMgr.instance.BringTextTip (LocalizationMgr.instance.GetValue ("你没有邮件提取。"));
		} else {
			dics.Add ("ids", ids);
			dics.Add ("type", "2");
			HttpRequestControl.instance.SendRequest ("5002", dics, true);
		}
	}
}
public class SimpleEmailContext : Context{
	/// <summary>
	/// Kept as a plain field, not a bound property. BrushEmail sets it and ReadEmail sends it.
	/// </summary>
	public string EmailID = string.Empty;
	private readonly Property<string> _privateEmailNameProperty = new Property<string>();
	private readonly Property<string> _privateEmailIconProperty = new Property<string>();
	private readonly Property<string> _privateEmailSaveDateProperty = new Property<string>();
	private readonly Property<string> _privateEmailSaveTimeProperty = new Property<string>();
	private readonly Property<string> _privateGoodIcon1Property = new Property<string>();
	private readonly Property<string> _privateGoodIcon2Property = new Property<string>();
	private readonly Property<string> _privateGoodIcon3Property = new Property<string>();
	private readonly Property<bool> _privateEmailBg1Property = new Property<bool>();
	private readonly Property<bool> _privateEmailBg2Property = new Property<bool>();
	private readonly Property<string> _privateRedPointNameProperty = new Property<string>();
	public SimpleEmailContext() {
	}
	public Property<string> EmailNameProperty {
		get {
			return _privateEmailNameProperty;
		}
	}
	public string EmailName {
		get {
			return EmailNameProperty.GetValue();
		}
		set {
			EmailNameProperty.SetValue(value);
		}
	}
	public Property<string> EmailIconProperty {
		get {
			return _privateEmailIconProperty;
		}
	}
	public string EmailIcon {
		get {
			return EmailIconProperty.GetValue();
		}
		set {
			EmailIconProperty.SetValue(value);
		}
	}
	public Property<string> EmailSaveDateProperty {
		get {
			return _privateEmailSaveDateProperty;
		}
	}
	public string EmailSaveDate {
		get {
			return EmailSaveDateProperty.GetValue();
		}
		set {
			EmailSaveDateProperty.SetValue(value);
		}
	}
	public Property<string> EmailSaveTimeProperty {
		get {
			return _privateEmailSaveTimeProperty;
		}
	}
	public string EmailSaveTime {
		get {
			return EmailSaveTimeProperty.GetValue();
		}
		set {
			EmailSaveTimeProperty.SetValue(value);
		}
	}
	public Property<string> GoodIcon1Property {
		get {
			return _privateGoodIcon1Property;
		}
	}
	public string GoodIcon1 {
		get {
			return GoodIcon1Property.GetValue();
		}
		set {
			GoodIcon1Property.SetValue(value);
		}
	}
	public Property<string> GoodIcon2Property {
		get {
			return _privateGoodIcon2Property;
		}
	}
	public string GoodIcon2 {
		get {
			return GoodIcon2Property.GetValue();
		}
		set {
			GoodIcon2Property.SetValue(value);
		}
	}
	public Property<string> GoodIcon3Property {
		get {
			return _privateGoodIcon3Property;
		}
	}
	public string GoodIcon3 {
		get {
			return GoodIcon3Property.GetValue();
		}
		set {
			GoodIcon3Property.SetValue(value);
		}
	}
	public Property<bool> EmailBg1Property {
		get {
			return _privateEmailBg1Property;
		}
	}
	public bool EmailBg1 {
		get {
			return EmailBg1Property.GetValue();
		}
		set {
			EmailBg1Property.SetValue(value);
		}
	}
	public Property<bool> EmailBg2Property {
		get {
			return _privateEmailBg2Property;
		}
	}
	public bool EmailBg2 {
		get {
			return EmailBg2Property.GetValue();
		}
		set {
			EmailBg2Property.SetValue(value);
		}
	}
	public Property<string> RedPointNameProperty {
		get {
			return _privateRedPointNameProperty;
		}
	}
	public string RedPointName {
		get {
			return RedPointNameProperty.GetValue();
		}
		set {
			RedPointNameProperty.SetValue(value);
		}
	}

	/// <summary>
	/// Sends only this row's EmailID under "id" with request "5001"; nothing on the page changes
	/// here.
	/// </summary>
	public void ReadEmail(){
		Dictionary<string,object> dics = new Dictionary<string, object> ();
		dics.Add ("id", EmailID);
		HttpRequestControl.instance.SendRequest ("5001", dics, true);
	}
}
	public class PageEmail : TweenPage {

	private EmailContext emailContext;
	/// <summary>
	/// BrushEmail resets every scroll view in this list each time it rebuilds the rows.
	/// </summary>
	public List<UIScrollView> ScrollViews;

	protected override void Awake ()
	{
		base.Awake ();
		emailContext = MainPageMgr.instance.Context.emailContext;
		Messenger.AddListener ("BrushEmail", BrushEmail);
		Messenger<string>.AddListener("GetEmailGoodOk", GetEmailGoodOk);
	}

	void OnDestroy(){
		Messenger.RemoveListener ("BrushEmail", BrushEmail);
		Messenger<string>.RemoveListener("GetEmailGoodOk", GetEmailGoodOk);
	}
	/// <summary>
	/// The value "2" shows only a success tip. Any other value opens the reward page with items
	/// from GetEmailGoodList. That method reads MailMgr.EmailGoodList, which
	/// PageEmailContent.ReadEmailContent sets when a mail is opened.
	/// </summary>
	void GetEmailGoodOk(string Types){
		if (Types == "2") {
			CommonPageMgr.instance.BringTextTip(LocalizationMgr.instance.GetValue("附件提取成功。"));
		} else {
			MainPageMgr.instance.BringPageGetReward(true,GetEmailGoodList());
		}
	}

	/// <summary>
	/// Builds reward items from the "annex" JSON array. Amount is "X" followed by num, and CID is
	/// the entry's type. Example: {"type":"1001","num":"50"} gives Amount "X50" and CID "1001",
	/// while an entry without num gives "X". Without an annex the returned list is empty.
	/// </summary>
	List<BaseItemContext> GetEmailGoodList(){
		Dictionary<string,object> dics = DataSingleton<MailMgr>.instance.EmailGoodList;
		List<BaseItemContext> goodContexts = new List<BaseItemContext>();
		if (dics != null && dics.ContainsKey ("annex")) {
			List<object> lists = Json.Deserialize (dics ["annex"].ToString ()) as List<object>;
			for (int i = 0; i < lists.Count; i++) {
				BaseItemContext emailShowItemContext = new BaseItemContext ();
				emailShowItemContext.Amount = "X" + GoodNumber (i, lists);
				Dictionary<string,object> goods = lists [i] as Dictionary<string,object>;
				if (goods.ContainsKey ("type")) {
					emailShowItemContext.CID = goods ["type"].ToString ();
				}
				goodContexts.Add (emailShowItemContext);
			}
		}
		return goodContexts;
	}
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
	/// <summary>
	/// Sorts by lower state first, then by newer sendTimeStamp first. Example: states 0 and 1 put
	/// the state-0 mail first; two state-0 mails stamped 200 and 100 put 200 first. Both fields
	/// must parse as numbers, or int.Parse or long.Parse throws.
	/// </summary>
	private int CompareEmail (Dictionary<string,string> mail1,Dictionary<string,string> mail2) {
		int state1 = int.Parse(mail1[MailKey.state.ToString()]);
		int state2 = int.Parse(mail2[MailKey.state.ToString()]);
		if (state1 > state2) {
			return 1;
		} else if (state1 < state2) {
			return -1;
		}
		long time1 = long.Parse(mail1[MailKey.sendTimeStamp.ToString()]);
		long time2 = long.Parse(mail2[MailKey.sendTimeStamp.ToString()]);
		if (time1 > time2) {
			return -1;
		} else if (time1 < time2) {
			return 1;
		}
		return 0;
	}
	void BrushEmail(){
		Dictionary<string,Dictionary<string,string>> IdDataDic = DataSingleton<MailMgr>.instance.IdDataDic;
		// The values are copied into a list because a Dictionary has no order that can be sorted
		// in place.
		List<Dictionary<string,string>> IdDatasList = new List<Dictionary<string, string>> (IdDataDic.Values);
		IdDatasList.Sort (CompareEmail);
		if(ScrollViews != null){
			foreach(UIScrollView usv in ScrollViews){
				usv.ResetPosition();
			}
		}
		emailContext.EmailList.Clear ();
		int mailCount = 0;
		for (int i = 0; i < IdDatasList.Count; i++) {
			SimpleEmailContext simpleEmailContext = new SimpleEmailContext ();
			simpleEmailContext.EmailBg1 = true;
			simpleEmailContext.EmailBg2 = true;
			simpleEmailContext.EmailName = IdDatasList[i][MailKey.title.ToString()];
			// A state of exactly "0" gets icon_mail01 and the point_red sprite. Any other state
			// string gets the other two sprite names.
			simpleEmailContext.EmailIcon = IdDatasList[i][MailKey.state.ToString()] == "0" ?"icon_mail01":"icon_mail02";
			simpleEmailContext.RedPointName = IdDatasList[i][MailKey.state.ToString()] == "0" ?"point_red":"AAAAXXXXXX";
			simpleEmailContext.EmailSaveDate = LocalizationMgr.instance.GetValue ("日期：{0}",IdDatasList[i][MailKey.sendTime.ToString()]);
			simpleEmailContext.EmailSaveTime = LocalizationMgr.instance.GetValue("保存：{0}",IdDatasList[i][MailKey.validEndTime.ToString()]);
			Dictionary<string,string> data = IdDatasList [i];
			// Every mail must carry an "annex" key holding a JSON array, because GoodIcon indexes
			// into the parsed list.
			List<object> lists = Json.Deserialize (data ["annex"]) as List<object>;
			simpleEmailContext.GoodIcon1 = GoodIcon (1, lists);
			simpleEmailContext.GoodIcon2 = GoodIcon (2, lists);
			simpleEmailContext.GoodIcon3 = GoodIcon (3, lists);
			simpleEmailContext.EmailID = IdDatasList[i][MailKey.id.ToString()];
			emailContext.EmailList.Add (simpleEmailContext);
			++mailCount;
		}
		// mailCount counts the mails added, so it equals IdDatasList.Count. The empty-box text is set only
		// at zero and is not cleared here otherwise.
		if (mailCount == 0) {
			emailContext.EmailTrip = LocalizationMgr.instance.GetValue ("邮箱空空如也，整洁干净。");
			emailContext.IsEmpty = true;
		} else {
			emailContext.IsEmpty = false;
		}
	}

	/// <summary>
	/// NID is one-based, so GoodIcon(1, lists) reads lists[0]. When the list has fewer than NID
	/// entries, or the entry has no "type", the default "aaa" is returned. Example: with two
	/// attachments, icons 1 and 2 come from lookups and icon 3 stays "aaa".
	/// </summary>
	public string GoodIcon(int NID,List<object> lists)
	{
		string icon = "aaa";
		if (lists.Count >= NID) {
			Dictionary<string,object> goods = lists[NID-1] as Dictionary<string,object>;
			if(goods.ContainsKey("type"))
			{
				string id = goods["type"].ToString();
				icon = Tools.GetIconByDataId(id);
			}
		}
		return icon;
	}

	public override void OnClickBack ()
	{
		base.OnClickBack ();
		MainPageMgr.instance.BringPageEmail (false);
	}
	void Start(){
	}
	void Update(){
	}
}
