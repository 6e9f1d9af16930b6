/*
 * Shows a batch of rewards one at a time. Init hands over the list, and bringing the page in
 * starts DelayShow, which reveals each item and scrolls the row. For a new hero or skin, DelayShow
 * opens that page and waits until a "HideGetHero" message clears showHero. Items land in the
 * context's Rewards collection that the view binds, except skins already owned. While isDelay is
 * set, OK and mask clicks do not close the page, and bringing the page out clears the collection.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using EZData;

public class PageGetRewardContext : Context {

	public PageGetRewardContext(){
	}

	readonly Collection<BaseItemContext> _privateRewards = new Collection<BaseItemContext>(false);

	public Collection<BaseItemContext> Rewards {
        get { return _privateRewards; }
    }

	public void OnClickOK()
	{
		MonoSingleton<MainPageMgr>.instance.Context.pageGetReward.OnClickOK ();
	}
}

public class PageGetReward : TweenPage 
{
	public UIScrollView scroll;
	PageGetRewardContext Context;
	bool showHero = false;
	public bool isDelay = false;
	public float delayShowTime = 0.2f;

	List<BaseItemContext> rewards = new List<BaseItemContext>();

	public PageGetReward(){}

	protected override void Awake(){
		base.Awake();

		MonoSingleton<MainPageMgr>.instance.Context.pageGetReward = this;
		Context = MonoSingleton<MainPageMgr>.instance.Context.getRewardCtx;
		Messenger.AddListener ("HideGetHero", HideGetHero);          
    }

	void OnDestroy()
	{
		Messenger.RemoveListener ("HideGetHero", HideGetHero);  
	}

	void HideGetHero()
	{
	    showHero = false;       
	}

    protected override void OnPreBringIn()
    {
        base.OnPreBringIn();

        StartCoroutine(DelayShow());
    }

	protected override void OnPreBringOut ()
	{
		base.OnPreBringOut ();
		// Clearing here lets the next batch start from an empty row. The spring pulls the scroll
		// view back to the origin after DelayShow's moves.
		Context.Rewards.Clear();
		SpringPanel.Begin(scroll.panel.cachedGameObject, Vector3.zero, 8f);
	}
	
	IEnumerator DelayShow()
	{
		isDelay = true;
		for (int i = 0; i < rewards.Count; i++) {
			// The fifth item shifts the row by 20 and each later one by 65, so seven items move it
			// 150 in all.
			if(i==4)
		    {
				scroll.MoveRelative(new Vector3(-20,0,0));
		    }else if(i>4)
			{
				scroll.MoveRelative(new Vector3(-65,0,0));
			}
		    BaseItemContext bic = rewards[i];
			bic.IsShow = true; 
			if(bic.isGetNewHero)
			{
				Debug.Log("英雄:" + bic.ShowHeroId);
				showHero = true;
				MonoSingleton<MainPageMgr>.instance.BringGetHeroPage (true,bic.ShowHeroId,bic.State,bic.NstarLv,bic.Amount);
				// Polled once a frame; the loop ends only after HideGetHero has run.
				while(showHero)
				{			
					yield return null;
				}
			}else if(bic.IsSkin)
			{
				Debug.Log("皮肤:" + bic.CID);
				showHero = true;
				Debug.Log("bic.state:"+bic.State);
				MonoSingleton<MainPageMgr>.instance.BringGetSkinPage (true,bic.ShowHeroId,bic.CID, bic.State, bic.ChangeToDiamond + string.Empty);
				while(showHero)
				{			
					yield return null;
				}
			}

			bic.PlayTween = "1";

			bic.press = this.OnPressItem;
			bic.pressUp = this.OnPressUpItem;
			
			// ShowEffect is set only after this pause. At the end, after one more pause, it is
			// cleared on every item that was added.
			yield return new WaitForSeconds (delayShowTime);
		    bic.ShowEffect = "1";        
			if(bic.IsSkin && bic.State == SKIN_RES.NOT_SINGLE_OWNED)
			{
				Debug.Log("已有时装，转化为钻石");
			}else
			{
				Context.Rewards.Add(bic);
			}                   
		}
		yield return new WaitForSeconds (delayShowTime);
		for (int i = 0; i < Context.Rewards.Count; i++) 
		{		
		  	BaseItemContext bic = Context.Rewards.GetItem(i);
			bic.ShowEffect = string.Empty;
		}		
		isDelay = false;
	}

	public void Init(List<BaseItemContext> list){
		// Keeps the caller's list itself, so this must be called before the page is brought in for
		// DelayShow to see the items.
		rewards = list;
	}

	public void OnClickOK(){
		if (isDelay) {
			return;
		}
		MonoSingleton<MainPageMgr>.instance.BringPageGetReward (false,null);
	}
	
	void OnPressItem(BaseItemContext bic)
	{
		MonoSingleton<CommonPageMgr>.instance.BringPressShowTips (true,bic.CID + string.Empty,PressDirection.Top,PressShowType.Custom);
	}
	
	void OnPressUpItem()
	{
		MonoSingleton<CommonPageMgr>.instance.BringPressShowTips (false,string.Empty,PressDirection.Top,PressShowType.Custom);
	}

	public override bool OnClickMask (){
		return !isDelay;
	}
}
