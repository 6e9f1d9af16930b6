/*
 * Drives the popup page. Awake creates a PagePopModuleContext and binds it to the view. Before
 * each bring-in, the page copies the icon, target page, main-page key and guide id out of data
 * into that context, and reports a non-empty guide id to TeachManager.
 */
using UnityEngine;
using System.Collections.Generic;

public class PagePopNewModule : TweenPage
{
    /// <summary>
    /// 页面上下文
    /// </summary>
    PagePopModuleContext context;

    /// <summary>
    /// 弹出框的数据
    /// </summary>
    public Dictionary<string, string> data;

	public NguiRootContext view;

	string lastTeachId;

    protected override void Awake()
    {
        base.Awake();

        context = new PagePopModuleContext();
        view.SetContext(context);
    }

    protected override void OnPreBringIn()
    {
        base.OnPreBringIn();
        // The indexer throws if data lacks any of the four keys.
        context.Icon = data[ModuleKey.popIcon.ToString()];
        context.gotoPage= data[ModuleKey.pageName.ToString()];
        context.mainPageKey = data[ModuleKey.mainPageKey.ToString()];
		context.teachId = data [ModuleKey.teachId.ToString ()];
		if (!string.IsNullOrEmpty(context.teachId)) {
			// If the guide id matches the previous bring-in, it is not reported again; an empty id
			// leaves lastTeachId unchanged.
			if (lastTeachId == context.teachId)
				return;
			MonoSingleton<TeachManager>.instance.ReceiveEvent (context.teachId);
			MonoSingleton<TeachManager>.instance.SaveStep (context.teachId);
			lastTeachId = context.teachId;
		}
    }
}
