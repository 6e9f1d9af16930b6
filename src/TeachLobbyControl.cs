/*
 * Runs the tutorial overlay on its own camera and panel. It can point at a target button by
 * cloning it onto the tutorial panel under a hand, play a scripted story sequence, show a tutorial
 * prefab, and play a voice clip for each step. ShowButton, ShowUIStory and ShowTeachPrefab share
 * one isShow flag and the camera's active state, so only one overlay is open at a time. Opening
 * twice, or closing when already closed, logs an error and does nothing. Update counts down the
 * clip length and turns the camera off or on as a common alert page appears or goes away.
 */
using UnityEngine;
using System.Collections;

public class TeachLobbyControl : MonoSingleton<TeachLobbyControl> {

	public UIPanel panel;
	public Camera myCamera;
	public UI_Story uiStory;
	public GameObject clickMask;
	public UIWidget blackMask;

	/// <summary>
	/// Clone of the target button shown on the tutorial panel. A reopen or a close destroys it.
	/// </summary>
	private GameObject currentCopyButton;	// 当前分身操作按钮
	private GameObject sourceButton;		// 当前源操作按钮
	private UICamera currentUiCamra;		// 当前Uicamera
	
	public AudioSource TeachAudio;
	[HideInInspector]public bool IsPlayingAudion = false;
	public bool IsRidOfAlert=false;
	[HideInInspector]public bool IsPausePlay = false;
	/// <summary>
	/// Seconds left of the current clip. It is set to the clip length and counted down in Update,
	/// which clears IsPlayingAudion once it reaches zero.
	/// </summary>
	private float PlayAudioTime = 0;
	private float OldTime = 0;
	[HideInInspector]public bool IsPlayUIStory = false;
	 
	//cache oldAudio
	private string OldStep = "XXXXX";//初始化

	private StoryController storyController;
	private TeachPrefab texturePrefab;

	/// <summary>
	/// Shared by all three Show methods. A call whose isShow equals this flag is rejected.
	/// </summary>
	private bool isShow=false;
	private bool isShowCamera=false;

	public bool IsShow
	{
		get
		{ 
			return isShow; 
		}
	}

	// Use this for initialization
	void Awake ()
	{
		// The UICamera is cached before the camera object is deactivated. Both stay hidden until a
		// Show method activates the object.
		currentUiCamra = myCamera.GetComponent<UICamera>();
		myCamera.gameObject.SetActive(false);
		uiStory.gameObject.SetActive(false);
	}

	void Start()
	{

	}

	protected override void OnRelease ()
	{
	}

	/// <summary>
	/// 开启或者关闭教学html摄像机
	//  解决ngui的一个bug  多个camera外覆panel,输入事件会传到下个camera..
	//在这裏教学用的cameraPanel遮盖住按钮滑动导致穿云屏幕下城堡向上滑动.
	//引导导致异步执行drag Hover要由我自己控制uicamera全局开关；
	//这裏每个camera外覆panel会优先响应事件.
	/// </summary>
	/// <param name="isShow">If set to <c>true</c> is show.</param>
	private void ShowTeachLobbyCamera(bool isShow)
	{ 
		// Only acts while an overlay is shown. It toggles the Camera and UICamera components, not
		// the GameObject, so isShow and the active state stay as they are.
		if(!IsShow)
		{
			return;
		}
		myCamera.enabled = isShow;
		currentUiCamra.enabled = isShow;
	}

	private IEnumerator YieldHideTeachLobbyCamera()
	{
		// Counts two seconds of real time, which timeScale does not affect, before disabling the
		// camera components.
		var beginTime = Time.realtimeSinceStartup;
		while(Time.realtimeSinceStartup-beginTime<2)
		{
			yield return null;
		}
		myCamera.enabled = false;
		currentUiCamra.enabled = false;
	}

	/// <summary>
	/// Shows the button.
	/// 按键序列
	/// </summary>
	/// <param name="isShow">If set to <c>true</c> is show.</param>
	/// <param name="targetButton">Target button.</param>
	/// <param name="teachButtonData">Text.</param>
	/// <param name="stepID">Step I.</param>
	public void ShowButton(bool isShow,GameObject targetButton = null,TeachButtonData teachButtonData = null,string stepID=null)
	{
		// For example, ShowButton(true) followed by ShowButton(true) without a close in between
		// logs this and returns.
		if (isShow == this.isShow)
		{
			Debuger.LogError("重复打开教程界面");
			return;
		}

		myCamera.gameObject.SetActive(isShow);
		this.isShow = isShow;

		if(isShow)
		{
			if(currentCopyButton!=null)
			{
				Destroy(currentCopyButton);
			}

			#region 道具切换
			// For G_29, a scaled clone is put on the guideMidGUI layer and isShow is reset to
			// false, so the next ShowButton(true) is accepted. The hide branch finds this clone by
			// its "G_29(Clone)" name.
			if(targetButton.name == "G_29")
			{
				GameObject checkCopy = Instantiate(targetButton) as GameObject;
				checkCopy.transform.parent = panel.transform;
				checkCopy.transform.position = targetButton.transform.position;
				checkCopy.transform.localScale = new Vector3(384, 384, 384);
				NGUITools.SetLayer(checkCopy, LayerMask.NameToLayer("guideMidGUI"));
				this.isShow = false;
				return;
			}
			#endregion


			// A step whose isNotForce is "1" does not force the click. The click mask and black
			// mask stay off, and further down the copy is destroyed, leaving only the hand.
			var isNoChangePanel = DataSingleton<TeachMgr>.instance._GetValueByPropertyName(stepID,TeachKey.isNotForce)=="1";

			clickMask.SetActive(!isNoChangePanel);

			sourceButton = targetButton;

			// Climbs to the root of the source hierarchy and takes the first camera under it. That
			// camera drives the 3D/2D choice below and is handed to TeachCopyButton.
			Transform topFather = targetButton.transform;

			while(topFather.parent !=null)
			{
				topFather = topFather.parent;
			}

			Camera sourceCamera = topFather.GetComponentInChildren<Camera>();

			#region 分支处理
			MissionPoint3D missionCom = sourceButton.GetComponent<MissionPoint3D>();
			MissionStars3D missionStatusCom = sourceButton.GetComponent<MissionStars3D>();
			MissionReward3D missionRewardCom = sourceButton.GetComponent<MissionReward3D>();
			BattleMapItem battleMapCom = sourceButton.GetComponent<BattleMapItem>();
			// Ordinary buttons are cloned. Mission 3D objects instead get an empty GameObject with
			// the clone's name to anchor the hand, and the source gains TeachMapPoint unless it
			// has a BattleMapItem.
			if(missionCom==null &&
			   missionStatusCom == null &&
			   missionRewardCom == null)
			{
				Transform sourceFather = targetButton.transform.parent;

				//临时处理
				if(stepID == "guideCastellan_5")
				{
					targetButton.transform.parent = panel.transform;
				}


				currentCopyButton = Instantiate(targetButton) as GameObject;

				//分身的UIsprite没关闭
				var copyUIsprite = currentCopyButton.transform.GetComponent<UISprite>();
				if(copyUIsprite)
				{
					copyUIsprite.enabled = true;
				}

				var copyBC  = currentCopyButton.transform.GetComponent<BoxCollider>();
				if(copyBC)
				{
					copyBC.enabled = true;
				}

				//临时处理
				if(stepID == "guideCastellan_5")
				{
					currentCopyButton.transform.parent = panel.transform;
					currentCopyButton.transform.localScale = targetButton.transform.localScale;
					currentCopyButton.transform.position = targetButton.transform.position;
					targetButton.transform.parent = sourceFather;
				}
			}
			else
			{
				currentCopyButton = new GameObject(targetButton.name+"(Clone)");
				if(battleMapCom == null)
				{
					sourceButton.AddComponent<TeachMapPoint>();
				}
			}

			currentCopyButton.transform.parent = panel.transform;
			// The copy now sits under the panel. Copying localScale and the world position places
			// it over the source.
			if(stepID != "guideCastellan_5")
			{
				currentCopyButton.transform.localScale = targetButton.transform.localScale;
				currentCopyButton.transform.position = targetButton.transform.position;
			}
			// The guideGUI layer is what the tutorial camera renders.
			NGUITools.SetLayer(currentCopyButton, LayerMask.NameToLayer("guideGUI"));

			#region 屏蔽数据绑定以及点击事件
			//把绑定数据删掉

			var copyButtonDataContext = currentCopyButton.GetComponent<NguiDataContext>();
			if(copyButtonDataContext!=null)
			{
				Destroy(copyButtonDataContext);
			}

			NguiOnClickBinding copyButtonOnClickBinding = currentCopyButton.GetComponent<NguiOnClickBinding>();
			if(copyButtonOnClickBinding!=null)
			{
				Destroy(copyButtonOnClickBinding);
			}

			TeachCopyButton teachCopyButton = currentCopyButton.AddComponent<TeachCopyButton>();
			teachCopyButton.teachCamera = myCamera;
			teachCopyButton.sourceCamera = sourceCamera;
			teachCopyButton.sourceButton = sourceButton;
			teachCopyButton.stepID = stepID;


			TeachGUIButton copyTeachGUIButton = currentCopyButton.GetComponent<TeachGUIButton>();
			Destroy(copyTeachGUIButton);

			// With a perspective source camera, every UIWidget under the copy's sprite is
			// destroyed, including the sprite itself, because GetComponentsInChildren includes the
			// root.
			if(sourceCamera.orthographic==false)
			{
				//3D的UIsprite把所有的聚光灯都拿掉
				UISprite uisprite = currentCopyButton.GetComponent<UISprite>();
				if(uisprite!=null)
				{
					UIWidget[] children = uisprite.GetComponentsInChildren<UIWidget>();
					foreach(UIWidget child in children)
					{
						Destroy(child);
					}
				}
			}
			else
			{
				//UIwidget
				UIWidget uniqueUIwidget = currentCopyButton.GetComponent<UIWidget>();
				// With an orthographic camera, a sprite wider than 1000, for example 1280, is
				// replaced by a plain UIWidget without the sprite's image.
				if(uniqueUIwidget!=null && uniqueUIwidget.width>1000 && uniqueUIwidget is UISprite)
				{
					Destroy(uniqueUIwidget);
					currentCopyButton.AddComponent<UIWidget>();
				}
			}

			#region 全文链删除
			//绑定对象全部删掉
			DeleteChildComponents<NguiBinding>(currentCopyButton);

			DeleteChildComponents<UIDragScrollView>(currentCopyButton);
			#endregion

			#endregion

			#endregion

			#region 根据有无手触发设置门户
			if(isNoChangePanel)
			{
				blackMask.enabled = false;
			}
			else
			{
				blackMask.enabled = teachButtonData.isShowMask;
			}
			
			// The hand is anchored to the copy. For non-forced steps it is moved under the panel
			// before the copy is destroyed, so it survives.
			teachHand = MonoSingleton<TeachManager>.instance.CreateHand();
			teachHand.InitGUIButtonHand(currentCopyButton.transform,teachButtonData, stepID);	

			if(isNoChangePanel)
			{
				 teachHand.transform.parent = currentCopyButton.transform.parent;

                 Destroy(currentCopyButton);
			}

			//临时处理
			if(stepID == "guideCastellan_5")
			{
				teachHand.transform.parent = panel.transform;
				teachHand.transform.localScale = Vector3.one;
                NGUITools.SetLayer(currentCopyButton, LayerMask.NameToLayer("guideMidGUI"));
            }

			#endregion
		}
		else
		{

			// Closing removes any G_29 clone, the copy and the hand, and hides the black mask.
			Transform findTsll = panel.transform.Find("G_29(Clone)");
			if(findTsll)
			{
				Destroy(findTsll.gameObject);
			}

			if(currentCopyButton)
			{
				Destroy(currentCopyButton);
			}
			if(teachHand)
			{
				Destroy(teachHand.gameObject);
			}
			sourceButton = null;
			blackMask.enabled = false;
		}
	}


	//播放音频
	public void PauseAudio()
	{
		if(TeachAudio && TeachAudio.clip)
		{
			TeachAudio.Pause();
		}
	}

	public void StopAudio()
	{
		if(TeachAudio && TeachAudio.clip)
		{
			// Clearing the clip makes PauseAudio and PlayAudio no-ops until PlayTeachAudio loads a
			// new clip.
			TeachAudio.clip = null;
			TeachAudio.Stop();
		}
	}

	public void PlayAudio()
	{
		if(TeachAudio && TeachAudio.clip)
		{
			TeachAudio.Play();
		}
	}

	public void PlayTeachAudion(string stepID)
	{
		if(stepID == OldStep)
		{
			return;
		}
		OldStep = stepID;
		StartCoroutine(PlayTeachAudio(stepID));
	}

	private IEnumerator PlayTeachAudio(string stepID)
	{
		var beginTime = Time.realtimeSinceStartup;
		// Waits 0.03 seconds of real time, then waits while a story is playing, before loading the
		// clip.
		while(Time.realtimeSinceStartup-beginTime<0.03f)
		{
			yield return null;
		}

		while(IsPlayUIStory){yield return null;}

		// The clip path is built from the step ID under Sound/TeachAudio/.
		AudioClip TeachAudioClip = MonoSingleton<ResourceManager>.instance.Load("Sound/TeachAudio/" + stepID,typeof(AudioClip),false,true) as AudioClip;

		if(TeachAudioClip && TeachAudio)
		{
			// Plays when the SystemAudio preference is unset or "1". Any other value leaves the
			// voice silent.
			if(string.IsNullOrEmpty(PlayerPrefs.GetString("SystemAudio")) || (!string.IsNullOrEmpty(PlayerPrefs.GetString("SystemAudio")) && PlayerPrefs.GetString("SystemAudio") == "1"))
			{
				TeachAudio.rolloffMode = AudioRolloffMode.Custom;

				TeachAudio.clip = TeachAudioClip;
				TeachAudio.playOnAwake = false;
				TeachAudio.Play();
				IsPlayingAudion = true;
				PlayAudioTime = TeachAudioClip.length;
			}
		}
	}

	/// <summary>
	/// Destorys the hand.
	/// </summary>
	public void DestoryTeachHand()
	{
		if(teachHand)
		{
			Destroy(teachHand.gameObject);
		}
	}

	private TeachHand teachHand;

	/// <summary>
	/// GetComponentsInChildren also returns components on targetObject itself, so those are
	/// destroyed as well.
	/// </summary>
	private void DeleteChildComponents<T>(GameObject targetObject) where T:Component
	{
		//扫描所有的ui元素。找到符合的节点
		var nguiBindinglist= targetObject.GetComponentsInChildren<T>();
		for(int i=0 ; i<nguiBindinglist.Length ;++i)
		{
			Destroy(nguiBindinglist[i]);
		}
	}

	/// <summary>
	/// Shows the user interface story.
	/// </summary>
	/// <param name="isShow">If set to <c>true</c> is show.</param>
	/// <param name="stepID">Step I.</param>
	/// <param name="typeID">Type I.</param>
	public void ShowUIStory(bool isShow,string stepID=null,string typeID=null)
	{
		if (isShow == this.isShow)
		{
			Debuger.LogError("重复打开教程界面");
			return;
		}

		myCamera.gameObject.SetActive(isShow);
		this.isShow = isShow;
		if(isShow)
		{
			blackMask.enabled = true;

			uiStory.gameObject.SetActive(isShow);
			MonoSingleton<TeachManager>.instance.OpenStep(stepID);
			// The story prefab is loaded by typeID and its bundle is unloaded once it has been
			// instantiated. If the prefab is missing, the method returns with isShow already true.
			GameObject storyController = MonoSingleton<ResourceManager>.instance.Load("UIStorys/" + typeID, typeof(GameObject)) as GameObject;
			if (storyController == null)
			{
				Debuger.LogError("教程不存在UIStory，stepID:" + stepID);		
				return;
			}

			GameObject storyControllerGameObject  = Instantiate(storyController) as GameObject;
			MonoSingleton<AssetBundleLoadMgr>.instance.Unload("UIStorys/" + typeID);
			// An earlier story controller is destroyed before the new one replaces it.
			if(this.storyController != null)
			{
				Destroy(this.storyController.gameObject);
			}
			this.storyController = storyControllerGameObject.GetComponent<StoryController>();
			this.storyController.UI_StoryTra = uiStory.transform;
			// When the story finishes, the overlay closes through the normal path, the step is
			// closed in TeachManager, and the controller is destroyed.
			this.storyController.OnFinish = ()=>{
				ShowUIStory(false);
				MonoSingleton<TeachManager>.instance.CloseStep(stepID);
				Destroy(this.storyController.gameObject);
			};
			this.storyController.stepId = stepID;
			this.storyController.nextStepId = string.Empty;


			this.storyController.BeginEvent();
		}
	}

	/// <summary>
	/// Shows the teach prefab.
	/// </summary>
	/// <param name="isShow">If set to <c>true</c> is show.</param>
	/// <param name="stepID">Step I.</param>
	public void ShowTeachPrefab(bool isShow,string stepID=null)
	{
		if (isShow == this.isShow)
		{
			Debuger.LogError("重复打开教程界面");
			return;
		}

		myCamera.gameObject.SetActive(isShow);
		this.isShow = isShow;
		if(isShow)
		{
			// Loads the shared UI/TeachPrefab, resets its local transform under the panel, and
			// initialises it with the step.
			GameObject textpurePrefab = MonoSingleton<ResourceManager>.instance.Load("UI/TeachPrefab", typeof(GameObject)) as GameObject;
			GameObject texturePrefabGameObject  = Instantiate(textpurePrefab) as GameObject;

			MonoSingleton<AssetBundleLoadMgr>.instance.Unload("UI/TeachPrefab");
			texturePrefabGameObject.transform.parent = panel.transform;
			texturePrefabGameObject.transform.localPosition = Vector3.zero;
			texturePrefabGameObject.transform.localRotation = Quaternion.identity;
			texturePrefabGameObject.transform.localScale = Vector3.one;

			TeachPrefab textComponent = texturePrefabGameObject.GetComponent<TeachPrefab>();
			texturePrefab = textComponent;
			textComponent.Init(stepID);

			MonoSingleton<TeachManager>.instance.OpenStep(stepID);
		}
		else
		{
			// Closing destroys the prefab that was opened last.
			Destroy(texturePrefab.gameObject);
		}
	}

	void Update()
	{
		// Counts down by frame time while the clip starts from its full length, so IsPlayingAudion
		// follows the clip only approximately.
		PlayAudioTime -= Time.deltaTime;

		if(PlayAudioTime <= 0 && IsPlayingAudion)
		{
			IsPlayingAudion = false;
		}
		
		//公共ui弹出
		if(MonoSingleton<CommonPageMgr>.IsExist())
		{
			// An alert page hides the tutorial camera unless IsRidOfAlert is set. Once no alert
			// page is up, the camera is re-enabled, but only while an overlay is shown.
			if(MonoSingleton<CommonPageMgr>.instance.IsBringAlertPage)
			{
                if(!IsRidOfAlert)
                {
                    ShowTeachLobbyCamera(false);
                }
			}else{
                ShowTeachLobbyCamera(true);
            }
		}
	}
}
