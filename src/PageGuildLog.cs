/*
 * Rebuilds the guild log list each time the page is brought in, copying every entry in
 * GuildLogMgr's IdDataDic into the shared guild log context held by MainPageMgr. The context is
 * fetched once in Awake, so BindGuildLog depends on Awake having run first.
 */
using UnityEngine;
using System.Collections.Generic;

public class PageGuildLog : TweenPage
{
    private GuildLogContext guildLogContext;
    public UIScrollView usv;
      public  PageGuildLog()
        : base()
    {

    }
    protected override void Awake()
    { 
        base.Awake();
        // The context is shared through MainPageMgr rather than created here, so the list it holds
        // is the one the bound view shows.
        guildLogContext = MonoSingleton<MainPageMgr>.instance.Context.guildLogContext;
     }


    protected override void OnBringIn()
    {
        base.OnBringIn();
        // Resets the scroll before rebinding so the refilled list starts from the top.
        if (usv != null)
        {
            usv.ResetPosition();
        }
        BindGuildLog();
    }

    void BindGuildLog()
    {
        Dictionary<string,Dictionary<string, string>> _DicLogValue = DataSingleton<GuildLogMgr>.instance.IdDataDic;
        // Clearing before refilling keeps repeated openings from appending the same entries again.
        if (guildLogContext.LogList != null&&guildLogContext.LogList.Count>0)
        {
            guildLogContext.LogList.Clear();
        }
        foreach (var Item in _DicLogValue)
        {
           LogInfor Log=new LogInfor();
            // Each entry must have title, logTime and info keys; the dictionary indexer throws
            // KeyNotFoundException if any of them is absent.
            Log.LTitle=Item.Value[GuildLogKey.title.ToString()];
            Log.LTime = Item.Value[GuildLogKey.logTime.ToString()];
            Log.LContent = Item.Value[GuildLogKey.info.ToString()];
            guildLogContext.LogList.Add(Log);
        }
    }

    void Start()
    {

    }
	
	void Update()
    {
	    
	}
      
}
