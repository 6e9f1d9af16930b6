/*
 * Copies the public RuleTitle and RuleContent fields into the shared BaccaratRuleContext each time
 * the page is about to be brought in, so the popup shows whatever those fields held at that
 * moment.
 */
using UnityEngine;

public class PageBaccaratRule : TweenPage 
{
	BaccaratRuleContext baccaratRuleContext;
	
	[HideInInspector]
	public string RuleTitle = string.Empty;
	[HideInInspector]
	public string RuleContent = string.Empty;
	
	protected override void Awake()
	{
		base.Awake();
		
		baccaratRuleContext = MonoSingleton<MainPageMgr>.instance.Context.baccaratRuleContext;
	}
	
	protected override void OnPreBringIn()
	{
		base.OnPreBringIn();
		
		baccaratRuleContext.Title = RuleTitle;
		baccaratRuleContext.Content = RuleContent;
	}

	void Start ()
	{

	}
	
	void Update ()
	{
	
	}
}
