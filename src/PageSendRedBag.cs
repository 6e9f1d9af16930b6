/*
 * Fills the shared red-bag binding context with the amount, icon, title and button sprites for the
 * chosen RedBagType. Awake takes that context from MainPageMgr, registers the page there and
 * subscribes BindData to "UpdateSendRedBagData". BindData then runs on that message and each time
 * the page is about to be brought in, and OnDestroy removes the subscription.
 */
using UnityEngine;

public class PageSendRedBag : TweenPage
{
    SendRedBagContext sendRedBagContext;

	[HideInInspector]public string RedBagType = string.Empty;
	[HideInInspector]public int RedBagValue = 50000;
	[HideInInspector]public int RedBagNumber =5;
 
    protected override void Awake()
    {
        base.Awake();
        sendRedBagContext = MonoSingleton<MainPageMgr>.instance.Context.sendRedBagContext;
        MonoSingleton<MainPageMgr>.instance.Context.pageSendRedBag = this;
        Messenger.AddListener("UpdateSendRedBagData", BindData);
    }

    void OnDestroy()
    {
        Messenger.RemoveListener("UpdateSendRedBagData", BindData);
    }

   protected override void OnPreBringIn()
    {
        base.OnPreBringIn();
        BindData();
    }

   /// <summary>
   /// Type "0" and type "1" each set their own amount, icon, title and top-right sprite. Any other
   /// RedBagType, including the default empty string, keeps those fields as they were and only
   /// rewrites the count and the other three corner sprites. int.Parse throws if the stored balance
   /// is not numeric.
   /// </summary>
   void BindData()
   {
       	if(RedBagType == "0" )
		{
          sendRedBagContext.RedBagValue = "5w";
          sendRedBagContext.ItemIcon = "icon_jb";
		  RedBagValue = 50000;
		  sendRedBagContext.Title =  DataSingleton<LocalizationMgr>.instance.GetValue("金币");
          int value = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.coin.ToString()));
          // With a coin balance of 60000 the sprite is button_09, and with 60001 it is button_11.
          if(value <=60000)
          {
              sendRedBagContext.TopRight = "button_09";
          } else
          {
              sendRedBagContext.TopRight = "button_11";
          }
		}
		if(RedBagType == "1")
		{
          sendRedBagContext.RedBagValue = "100";
          sendRedBagContext.ItemIcon ="icon_zs";
		  RedBagValue = 100;
          sendRedBagContext.Title =  DataSingleton<LocalizationMgr>.instance.GetValue("钻石");
          int value = int.Parse(DataSingleton<ActivityRewardMgr>.instance.redDiam);
          // The diamond branch compares the other way round from the coin branch: a balance of 100
          // gives button_11, and 101 gives button_09.
          if(value <=100)
          {
              sendRedBagContext.TopRight = "button_11";
          } else
          {
              sendRedBagContext.TopRight = "button_09";
          }
		}
        sendRedBagContext.RedBagNumber = "5";
        RedBagNumber = 5;
        sendRedBagContext.TopLeft = "button_11";
        sendRedBagContext.BottomLeft = "button_11";
        sendRedBagContext.BottomRight = "button_09";
   }
    void Start()
    {

    }
    void Update()
    {

    }
}
