/*
 * Spawns short-lived popups under this object. Show loads the "UI/TextTip" prefab on first use,
 * clones it, and either sets its label text or binds an EZData.Context. ShowFetterData does the
 * same with "UI/PageFettersActivation", filling in a hero head, quality frame and description.
 * Each clone gets unit scale and zero rotation, starts its tween through Tools.DelayPlayTween, and
 * is destroyed after 1.5 or 2.5 seconds.
 */
using UnityEngine;

public class FloatText : MonoBehaviour {
	public GameObject source;
    public GameObject titleSource;
    public GameObject FetterGo;

	public void Show (object obj) {
		if (!source) {
			source = MonoSingleton<ResourceManager>.instance.Load("UI/TextTip", typeof(GameObject), false, false) as GameObject;
			
		}
      
		GameObject go = (GameObject)Instantiate (source);
         
        // The bundle is unloaded right after cloning. source keeps the loaded reference, so later
        // calls skip Load.
        MonoSingleton<AssetBundleLoadMgr>.instance.Unload("UI/TextTip");
		// The two type checks are independent. Any other object yields the bare clone with neither
		// text nor context.
		if (obj is string) {
			UILabel label = go.transform.GetComponentInChildren<UILabel> ();
			label.text = obj.ToString ();
		}
		if (obj is EZData.Context) {
			NguiItemDataContext dataContext = go.transform.GetComponent<NguiItemDataContext> ();
			dataContext.SetContext (obj as EZData.Context);
		}
		go.name = source.name;
		go.transform.parent = transform;
		go.transform.localPosition = source.transform.localPosition;
		go.transform.localScale = Vector3.one;
		go.transform.localEulerAngles = Vector3.zero;

		StartCoroutine (Tools.DelayPlayTween (go.transform));
		Destroy (go, 1.5f);
	}


    public void ShowFetterData(string HeroIcon, string FetterDes)
    {
        Debuger.Log("HeroIcon : " + HeroIcon);
        if (!FetterGo) {
            FetterGo = MonoSingleton<ResourceManager>.instance.Load("UI/PageFettersActivation", typeof(GameObject), false, false) as GameObject;
		}

        GameObject go = (GameObject)Instantiate(FetterGo);

        MonoSingleton<AssetBundleLoadMgr>.instance.Unload("UI/PageFettersActivation"); 

        UISprite headicon = go.transform.FindChild("bg/HeroIcon").gameObject.GetComponent<UISprite>();
        UISprite bg = go.transform.FindChild("bg/HeroBg").gameObject.GetComponent<UISprite>();
        UISprite box = go.transform.FindChild("bg/HeroBox").gameObject.GetComponent<UISprite>();

        // Takes the three characters starting at index 2 as the hero id, so HeroIcon needs at
        // least five characters or Substring throws. For example, id "123" gives the skin icon key
        // "101231".
        string hid = HeroIcon.Substring(2, 3);

        if(headicon != null) {
            headicon.spriteName = DataSingleton<HeroSkinMgr>.instance.GetSkinIcon("10"+hid+"1");
        }
        if(bg != null) {
            // Frame names are built from the hero's quality. Quality 3 gives "head_box03b" here
            // and "head_box031a" for the box.
            bg.spriteName = "head_box0" + DataSingleton<UserRolesMgr>.instance.GetHeroQuByRoleId(hid) + "b";
        }
        if(box != null) {
            box.spriteName = "head_box0" + DataSingleton<UserRolesMgr>.instance.GetHeroQuByRoleId(hid) + "1a";
        }
        

        UILabel label = go.transform.FindChild("bg/HeroIcon/FetterTip").gameObject.GetComponent<UILabel>();
        if(label != null) {
            label.text = FetterDes;
        }

        go.transform.parent = transform;
        go.transform.localPosition = FetterGo.transform.localPosition;
        go.transform.localScale = Vector3.one;
        go.transform.localEulerAngles = Vector3.zero;

        StartCoroutine(Tools.DelayPlayTween(go.transform));
        Destroy(go, 2.5f);
    }
}
