/*
 * Shows one mail's title, text, send date and attachments, and offers receive and delete. The page
 * listens for "ReadEmailContent" and copies the received dictionary into the shared
 * SimEmailContext and into MailMgr.EmailGoodList. It then rebuilds the attachment rows from the
 * "annex" JSON array. The context's handlers work from that stored dictionary and EmailID.
 * Receiving sends request "5002" with type "1" for this one mail, deleting sends "5004", and both
 * close the page straight away. PageEmail and PageEamilShowGood later read the stored
 * EmailGoodList.
 */
using UnityEngine;
using EZData;
using System.Collections.Generic;
using System;
using MiniJSON;

public class SimEmailContext : Context{
	/// <summary>
	/// Holds the raw dictionary from the last ReadEmailContent. OnClickToRecevice reads its "annex"
	/// key, so it must be set before that handler runs.
	/// </summary>
	public Dictionary<string,object> dics;
	/// <summary>
	/// Kept from the last mail read; ReadEmailContent replaces it only when the dictionary has an
	/// "id" key.
	/// </summary>
	public string EmailID = string.Empty;
	private readonly Property<string> _privateEmailTitleProperty = new Property<string>();
	private readonly Property<string> _privateEmailContentProperty = new Property<string>();
	private readonly Property<string> _privateEmailSaveDateProperty = new Property<string>();
	private readonly Collection<EmailGoodsContext> _privateEmailGoodList = new Collection<EmailGoodsContext>(false);
	private readonly Property<bool> _privateShowAnnexProperty = new Property<bool>();
	private readonly Property<string> _privateEmailButtonNameProperty = new Property<string>();
	private readonly Property<bool> _privateHaveRewardProperty = new Property<bool>();
	public SimEmailContext() {
	}
	public Property<string> EmailTitleProperty {
		get {
			return _privateEmailTitleProperty;
		}
	}
	public string EmailTitle {
		get {
			return EmailTitleProperty.GetValue();
		}
		set {
			EmailTitleProperty.SetValue(value);
		}
	}
	public Property<string> EmailContentProperty {
		get {
			return _privateEmailContentProperty;
		}
	}
	public string EmailContent {
		get {
			return EmailContentProperty.GetValue();
		}
		set {
			EmailContentProperty.SetValue(value);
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
	public Collection<EmailGoodsContext> EmailGoodList {
		get {
			return _privateEmailGoodList;
		}
	}
	public Property<bool> ShowAnnexProperty {
		get {
			return _privateShowAnnexProperty;
		}
	}
	public bool ShowAnnex {
		get {
			return ShowAnnexProperty.GetValue();
		}
		set {
			ShowAnnexProperty.SetValue(value);
		}
	}
	public Property<string> EmailButtonNameProperty {
		get {
			return _privateEmailButtonNameProperty;
		}
	}
	public string EmailButtonName {
		get {
			return EmailButtonNameProperty.GetValue();
		}
		set {
			EmailButtonNameProperty.SetValue(value);
		}
	}
	public Property<bool> HaveRewardProperty {
		get {
			return _privateHaveRewardProperty;
		}
	}
	public bool HaveReward {
		get {
			return HaveRewardProperty.GetValue();
		}
		set {
			HaveRewardProperty.SetValue(value);
		}
	}

	public void ClosePlane(){
		MainPageMgr.instance.BringPageEmailContent (false);
	}
	/// <summary>
	/// The request goes out only when "annex" parses to at least one entry. A mail without
	/// attachments just closes the page. Either way the page closes without waiting for a reply.
	/// </summary>
	public void OnClickToRecevice(){
		List<object> lists = dics.ContainsKey ("annex") ? Json.Deserialize (dics ["annex"].ToString ()) as List<object> : new List<object> ();
		if (lists.Count > 0) {
			Dictionary<string,object> dicss = new Dictionary<string, object> ();
			List<string> ids = new List<string> ();
			ids.Add (EmailID);
			dicss.Add ("ids", ids);
			dicss.Add ("type", "1");
			HttpRequestControl.instance.SendRequest ("5002", dicss, true);
		}
		MainPageMgr.instance.BringPageEmailContent (false);
	}
	/// <summary>
	/// Sends EmailID under "delId" and closes the page at once. The shared mail list is not changed
	/// here.
	/// </summary>
	public void OnClickDelEmail(){
		Dictionary<string,object> dics = new Dictionary<string, object> ();
		dics.Add ("delId", EmailID);
		HttpRequestControl.instance.SendRequest ("5004", dics, true);
		MainPageMgr.instance.BringPageEmailContent (false);
	}
}
public class EmailGoodsContext : Context {
	private readonly Property<string> _privateEmailGoodIconProperty = new Property<string>();
	private readonly Property<string> _privateEmailGoodNumberProperty = new Property<string>();
	private readonly Property<string> _privateEmailGoodNameProperty = new Property<string>();
	public EmailGoodsContext() {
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
public class PageEmailContent : TweenPage {
	public List<UIScrollView> ScrollViews;
	private SimEmailContext simEmailContext;

	protected override void Awake ()
	{
		base.Awake ();
		simEmailContext = MainPageMgr.instance.Context.simEmailContext;
		Messenger<Dictionary<string,object>>.AddListener ("ReadEmailContent", ReadEmailContent);
	}
	protected override void OnPreBringIn ()
	{
		base.OnPreBringIn ();
	}

	void OnDestroy(){
		Messenger<Dictionary<string,object>>.RemoveListener ("ReadEmailContent", ReadEmailContent);
	}
	/// <summary>
	/// Each field is written only when its key is present, so a missing key leaves the previous
	/// mail's value in the context.
	/// </summary>
	private void ReadEmailContent(Dictionary<string,object> dics){
		if(ScrollViews != null){
			foreach(UIScrollView usv in ScrollViews){
				usv.ResetPosition();
			}
		}
		simEmailContext.dics = dics;
		// Stored in MailMgr so that the attachment page and PageEmail's reward list both read this
		// mail's annex.
		DataSingleton<MailMgr>.instance.EmailGoodList = dics;
		if (dics.ContainsKey ("title"))
			simEmailContext.EmailTitle = dics ["title"].ToString ();
		if (dics.ContainsKey ("content"))
			simEmailContext.EmailContent = dics ["content"].ToString ().Replace ("|", "\n");
		if (dics.ContainsKey ("sendTime"))
			simEmailContext.EmailSaveDate = dics ["sendTime"].ToString ();
		if(dics.ContainsKey("id"))
			simEmailContext.EmailID = dics["id"].ToString();
		if(dics.ContainsKey("annex")){
			List<object> lists = Json.Deserialize(dics["annex"].ToString()) as List<object>;
			// Rows are cleared only inside this branch. A dictionary without "annex" keeps the
			// previous rows, though HaveReward is still set to false.
			simEmailContext.EmailGoodList.Clear();
			// ShowAnnex and the button label follow the attachment count: any entries show the
			// attachments with the receive label, and none hides them with the confirm label.
			if(lists.Count>0){
					simEmailContext.ShowAnnex = true;
					simEmailContext.EmailButtonName =LocalizationMgr.instance.GetValue("领 取");
			}else {
				simEmailContext.ShowAnnex = false;
				simEmailContext.EmailButtonName =LocalizationMgr.instance.GetValue("确 定");
			}
			for(int i=0;i<lists.Count;i++){
				EmailGoodsContext emailTextureContext = new EmailGoodsContext();
				emailTextureContext.EmailGoodNumber = GoodNumber(i,lists);
				Dictionary<string,object> goods = lists[i] as Dictionary<string,object>;
				// Here the name and icon always come from "type", with no special case for types 4
				// and 5 as in PageEamilShowGood.
				if(goods.ContainsKey("type")){
					emailTextureContext.EmailGoodName = Tools.GetNameByDataId(goods["type"].ToString());
					emailTextureContext.EmailGoodIcon = Tools.GetIconByDataId(goods["type"].ToString());
				}
				simEmailContext.EmailGoodList.Add(emailTextureContext);
			}
			if(lists.Count>=1){
				simEmailContext.HaveReward=true;
			}else{
				simEmailContext.HaveReward=false;
			}
		}else{
			simEmailContext.HaveReward=false;
		}
	}
	/// <summary>
	/// NID is a zero-based index. The method returns the entry's "num" as text, or an empty string
	/// when the key is absent.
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

	void Start(){
	}
	void Update(){
	}
}
