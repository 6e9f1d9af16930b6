/*
 * Base for singletons that create and stack UI pages. CreatePage finds a page in the scene by name
 * or instantiates it from the UI resources under this object. BringPage keeps pageList ordered
 * from bottom to top and restacks the panel depths in steps of PerLayerAddDepth, so an opened page
 * sits above the rest and becomes the front page. Closing a page hands front status back and
 * resets its depth to 0.
 */
using UnityEngine;
using System.Collections.Generic;

public class NewPageMgrSingleton<T>:MonoSingleton<T>
where T:Component
{
    public const int PerLayerAddDepth = 50;

    public List<TweenPage> pageList=new List<TweenPage>();

	/// <summary>
	/// Does nothing if targetPage is already set, and the ref parameter lets a subclass keep the
	/// page in its own field. An active scene object with the same name is reused before the prefab
	/// is loaded.
	/// </summary>
	protected virtual void CreatePage(ref TweenPage targetPage,string pageName){
		if(targetPage!=null){
			return;
		}
		TweenPage newPage=null;
		GameObject obj=null;
		obj=GameObject.Find(pageName);

		
		if(obj!=null){
			newPage=obj.GetComponent<TweenPage>();
		}else{
			Object prefabUI=ResourceManager.instance.Load("UI/"+pageName,typeof(GameObject)) as GameObject;
			obj=GameObject.Instantiate(prefabUI) as GameObject;
            AssetBundleLoadMgr.instance.Unload("UI/"+pageName);
			obj.name=pageName;
			newPage=obj.GetComponent<TweenPage>();
			newPage.transform.parent=transform;
			newPage.transform.localScale=Vector3.one;
		}

		targetPage=newPage;
	}

	protected virtual void BringPage(TweenPage page,bool isIn){
        if(isIn){
            // A page that is already open is closed first, so reopening it moves it to the top
            // instead of leaving a duplicate entry in the list.
            if(pageList.Contains(page)){
                BringPage(page,false);
            }

            for(int i=0;i<pageList.Count;i++){
                pageList[i].IsFrontPage=false;
            }

            page.IsFrontPage=true;

            // change other page's depth
            int beginDepth = GetFirstPageDepth();

            // Existing pages are renumbered from GetFirstPageDepth upward, which closes any gaps
            // left by pages that were removed from the middle.
            for(int i=0;i<pageList.Count;i++){
                pageList[i].currentDepth = beginDepth + i * PerLayerAddDepth;
                pageList[i].Panel.depth=pageList[i].currentDepth;
            }

            // change new page's depth
            if(pageList.Count==0){
                page.currentDepth = beginDepth;
            }else{
                // For example, with a first depth of 0 and two open pages, those get 0 and 50 and
                // the new page gets 100.
                page.currentDepth=pageList[pageList.Count-1].currentDepth+PerLayerAddDepth;
            }
            page.Panel.depth=page.currentDepth;

            pageList.Add(page);
            page.Bring(isIn);
        }else{
            if(!pageList.Contains(page)){
                return;
            }

            // The page second from the top becomes the front page, which is the page revealed when
            // the one closing is on top.
            if(pageList.Count>1){
                pageList[pageList.Count-2].IsFrontPage=true;
            }

            page.IsFrontPage=false;
            page.Bring(isIn);
            pageList.Remove(page);

            page.currentDepth = 0;
            page.Panel.depth=0;

        }
	}

    protected virtual int GetFirstPageDepth()
    {
        return 0;
    }
}
