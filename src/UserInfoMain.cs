using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using LitJson;

public class UserInfoMain : MonoBehaviour
{
	public UILabel keyLabel;
	public UILabel cashLabel;
	public UILabel coinLabel;
	public UILabel friendPointLabel;
	public UIImageGauge keyGauge;
	
	public UILabel[] nameLabel;
	public UIImageGauge[] gradeGauges;
	
	public UITexture profileTexture;
	private bool is_guest_ = false;
	public UILabel nickLabel;
	public UISprite kakaoSprite;
	public UIButton addButton;
	
	public GameObject friendInfo;
	public UIButton sendButton;
	public GameObject timeObjectPoint;

	private int csn_ = 0;
	private int slot2csn_ = 0;
	private int slot3csn_ = 0;
	
	public static UserInfoMain instance = null;
	public UserData userData = null;
	public List<CharacterData> character_list = new List<CharacterData>();
	
	// 유저정보 차단
	private bool block_info_ = false; // 유저정보 차단
	
	void Awake()
	{
		instance = this;

		if(null != LobbySceneBase.instance)
		{
			LobbySceneBase.instance.userInfoMain = this.gameObject;
		}
		friendInfo.SetActive(false);

	}
	
	void OnEnable()
	{

	}
	
	void OnDisable()
	{
		StopCoroutine( "UpdateTime" );
	}
	
	void OnBack()
	{
		Reset();
	}
	
	void Reset()
	{
		userData = null;
		
		for (int i=0; i<3; i++)
		{
			nameLabel[i].text = string.Empty;
			gradeGauges[i].SetCount(0);
		}
		
		profileTexture.transform.parent.gameObject.SetActive(false);
		profileTexture.mainTexture = null;
		profileTexture.alpha = 0f;
		nickLabel.text = string.Empty;
		kakaoSprite.gameObject.SetActive(false);
	}
	
	void onSuccess( string text )
	{
		JsonReader r = new JsonReader( text );
		JsonData jd = JsonMapper.ToObject( r );
		JsonData response = jd[ "response" ];
		string result = response[ "result" ].ToString();
		
		if (result == "0")
		{
			JsonData data = response[ "data" ];
			
			JsonData user = data[ "user" ];
			
			userData = new UserData()
			{
				usn         = int.Parse( user[ "usn" ].ToString() ),
				type        = int.Parse( user[ "type" ].ToString() ),
				nick        = user[ "nick" ].ToString(),
				character   = int.Parse( user[ "character" ].ToString() ),
				image_num   = int.Parse( user[ "image_num" ].ToString() ),
				mail_id     = user.IsObject && user[ "mail_id" ].IsObject && user[ "mail_id" ].IsArray && user[ "mail_id" ][0].IsString ? user[ "mail_id" ][0].ToString() : "",
				play_class   = int.Parse( user[ "play_class" ].ToString() ),
				rating       = int.Parse( user[ "rating" ].ToString() ),
				background_num = user[ "background_num" ].ToString(),
				background_value = user[ "background_title" ].ToString(),
				background_name = user[ "background_name" ].ToString(),
				background_description = user[ "background_description" ].ToString(),
				background_status = user[ "background_status" ].ToString(),
				block_info      = user.IsObject && user.ContainsKey("block_info") && user[ "block_info" ].IsInt && user[ "block_info" ].ToString()=="1" ? true : false,
				userInventoryItemsData = new UserInventoryItemsData()
				{
					key = user [CommonData.VAL_SQUALE_ITEM_KEY_STRING].ToString(),
					cash = user[ "cash" ].ToString(),
					coin = user[ "coin" ].ToString(),
					friend_point = user[ "friend_point" ].ToString()
				}
			};

			// 유저정보 차단
			block_info_ = (user.IsObject && user.ContainsKey("block_info") && user[ "block_info" ].IsInt && user[ "block_info" ].ToString()=="1") ? true : false;
			
			if (this.userData.image_num != 0)
			{
				StartCoroutine( LoadProfileImage() );
			}
			
			userData.mail_id = user[ "mail_id" ][0].ToString();
			if (userData.mail_id.IndexOf( "GUEST" ) != -1 )
			{
				is_guest_ = true;
			}
			kakaoSprite.gameObject.SetActive( user [ "exist_profile_img" ].ToString() == "1" );
			
			//character info
			if ( user["character_list"] != null && user["usn"] != null )
			{
				ParseCharacterList( new JsonReader( data["user"]["character_list"].ToJson() ) );

				if(userData.usn.ToString() == XKissLoadManager.Instance.myUsn.ToString())
					XKissLoadManager.Instance.myCharacterList = character_list;
				else 
					XKissLoadManager.Instance.userCharacterList = character_list;
			}

			csn_ = int.Parse( user[ "csn" ].ToString() );
			userData.char_no = UserInfoManager.GetChar_no(csn_);
			
			if ( user[ "custom" ].ToString() == "1" )
			{
				if ( user[ "csn" ].ToString() == "7" )
				{
					userData.char_no = 20;
					userData.custom_no = 1;
				}
				else if ( user[ "csn" ].ToString() == "8" )
				{
					userData.char_no = 20;
					userData.custom_no = 2;
				}
			}

			UpdateUI();
		}
	}


	// USER information parsing
	void ParseCharacterList( JsonReader reader )
	{
		character_list = new List<CharacterData>();

		CharacterData c_data=null;
	}


	void UpdateUI()
	{	
		if(CommonData.current_scene == GAMESCENE.LOBBY)
		{
			if(InventoryScroller.isActive())
				MonoSingleton<PopupManager>.instance.OnInventory();;	

			if( !( userData.usn.ToString() == XKissLoadManager.Instance.myUsn.ToString() ) )
			{
				// 마이 룸에서 들어오면 자기 자신한테 GET VALUE 아니면 다른 사람
				UserInfoBundle bundle = UserInfoBundle.GetBundle(userData) as UserInfoBundle;
				bundle.SetSendType(SendType.VALUE);

				SNSMessageDeliver.OnValueChanged(SNSMessageDeliver.MessageType.UserInfo, bundle);
			}
		}
	}

	IEnumerator LoadProfileImage()
	{
		var profile_text_url = UserInfoManager.GetProfileURL( userData.usn, userData.image_num );
		
		WWW www = new WWW(profile_text_url);
		yield return www;
		
		if ( www.texture != null && Application.loadedLevel == CommonData.GAME_FRIENDLIST_SCENE )
		{
			// UI 스프라이트 에러 때문에 늘려서 표시
			www.texture.wrapMode = TextureWrapMode.Repeat;
			profileTexture.mainTexture = www.texture;

			profileTexture.transform.parent.gameObject.SetActive(true);
			MTween.to(profileTexture.gameObject, CommonData.tweendefaulttime, "alpha", 0f, 1f);

		}
		
	}

	public CharacterData GetCharacterDataBySlotIndex(int slotIndex)
	{
		int csn = 0;
		if (slotIndex == 1) csn =  csn_;
		else if (slotIndex == 2) csn = slot2csn_;
		else if (slotIndex == 3) csn = slot3csn_;

		return GetCharacterData(csn);
    }

	public CharacterData GetCharacterData( int csn )
	{
        if (csn == 0)
        {
            return null;
        }
        foreach(var item in character_list)
        {
            if(item.csn == csn)
            {
                return item;
            }
        }
        return null;
	}
	
	IEnumerator UpdateTime()
	{
		float cooltime = userData.send_timer.remainTime;

		while (0 < cooltime)
		{
			int intTime = (int)cooltime;
			sendButton.transform.FindChild( "UILabel_time" ).GetComponent<UILabel>().text = string.Format("{0:00.000}", cooltime);

			userData.keyTimer.remainTime = intTime;
			userData.send_timer.remainTime = intTime;
			cooltime -= Time.deltaTime;
			
			yield return null;

			if(userData == null 
			   || userData.send_timer == null
			   )
			{
				break;
			}
		}
		
		UKiss.UserInventoryGetRequest();
	}


	void ClickAdd()
	{
		XKissLoadManager.Instance.FriendSetLinkRequest( userData.usn, userData.type, (result) => 
		{
		} );
	}
	
	void SendAdd()
	{
		var ws = new WWWStack();
		string url = UserInfoManager.baseURI + "setlink.php";
		
		JsonData jd = new JsonData();
		jd[ "sid" ] = commons.GetMidKey();
		jd[ "ot" ] = userData.type.ToString();
		jd[ "ov" ] = userData.usn.ToString();
		
		string request = jd.ToJson();
	
		ws.DownloadStringAsync( url, request, onSuccessAdd );
	}
	
	void onSuccessAdd ( string text )
	{
		// 차단 유저 정보를 가져올 수 없음
		if(CommonUtil.isExceptionResultCode(text))
		{
			UnBlockListManager.instance.ScrollReposition(false);
		}
		JsonReader r = new JsonReader( text );
		JsonData jd = JsonMapper.ToObject( r );
		JsonData response = jd[ "response" ];
		string result = response[ "result" ].ToString();
		
		if ( result == "0" )
		{
			Debug.Log("onSuccessAdd" + "Result : 0");

			int rcode = int.Parse(response[ "rcode" ].ToString());

			// 차단 유저정보 주의 글
			
			string msgBody;

			if (userData.block_info == true)
			{
				CodeLang.ERROR_CODE code = (CodeLang.ERROR_CODE) rcode;

				msgBody = LocalizationManager.instance.getString("Msg_TextWarning_3") + "\n"
					+ LocalizationManager.instance.getString("Msg_TextBlock_Warning_1") + "\n";

				msgBody += "(code =" + rcode.ToString() + " " + CodeLang.GetErrorCode(code) + ")";

				ChannelManager.instance.iPopup = InGamePopupManager.instance.CreateAlertPopup(false);
				ChannelManager.instance.iPopup.SetLabels(msgBody);
				ChannelManager.instance.iPopup.SetActiveUI(false, true, true, true);
			}


			if(rcode == 0 && CommonData.connectPercent < 100)
			{
				GameObject offObject = null;
				GameObject onObject = null;

				if(LobbyStack.stack == LobbyStack.LOBBY_STACK.GIFT_INVITE)
				{
					offObject = FriendListManager.appfriendInfoPopup.transform.FindChild("FriendInfo").gameObject;
					onObject = FriendListManager.appfriendListPopup.transform.FindChild("FriendList").gameObject;
				}
				else
				{
					offObject = FriendListManager.randomfriendInfoPopup.transform.FindChild("FriendInfo").gameObject;
					onObject = FriendListManager.randomfriendListPopup.transform.FindChild("FriendList").gameObject;
				}

				MultiObjectBodyEvent.onObject = onObject;
				MultiObjectBodyEvent.offObject = offObject;
				MultiObjectBodyEvent.virginOffPositionX = offObject.transform.localPosition.x;

				
				MultiObjectBodyEvent.ActionOffObject(onObject);
				MultiObjectBodyEvent.ActionOnObject(offObject);

				MultiObjectBodyEvent.recvType = MultiObjectBodyEvent.MOVE_OFF_FROM_ON;;

				iTween.ValueTo(offObject, iTween.Hash("easetype", iTween.EaseType.easeInSine,
				                                      "name", "info_out_on",
				                                      "from", offObject.transform.localPosition.x,
				                                      "to", -1000,
				                                      "onupdate", "HF_MultiObjectPositionUpdate",
				                                      "time", CommonData.tweendefaulttime));
			}

			if(text.IndexOf("room_user_list") == -1)

				SendUserInfoEvent.OnValueChanged(userData.usn, SendType.VALUE);

			else

				SendUserInfoEvent.OnValueChanged(userData.usn, SendType.ALL);


			UserInventoryItemsData tt = new UserInventoryItemsData();
			tt.SetGetTime(DateTime.UtcNow);
			CommonData.setUserInventoryItemsData = tt;

			
			if (response["data"].IsObject)
			{
				if (response["data"].ContainsKey("user_set"))
				{
					Debug.Log("onSuccessAdd" + "success friend add.");

					if (response["data"]["user_set"]["friend_point"] != null)
					{
						
						userData.userInventoryItemsData.friend_point = response["data"]["user_set"]["friend_point"].ToString();
					}

					if (CommonData.current_scene == GAMESCENE.FRIENDLIST_SCENE)
					{
						FriendListManager.Instance.ScrollReposition(false);
					}
				}
			}

			if(UserInfoManager.connectionFriendPointCallback != null)
			{
				Debug.Log("onSuccessAdd" + "connectionFriendPointCallback not null.");
				UserInfoManager.connectionFriendPointCallback(true);
			}

			if (Application.loadedLevel == CommonData.GAME_MYROOM_SCENE)
			{
				Debug.LogError("UpdateFriendStatus 1");

				if (FriendManager.instance != null)
				{
					FriendManager.instance.UpdateFriendStatus();
				}

			}

		}

	}


	void ClickSend()
	{
#if UNITY_ANDROID
		if (userData.block_info == false)
		{
			XKissLoadManager.Instance.FriendSendKeyRequest( userData.usn, (result) => 
			{
			} );
		}
		else
		{
			LobbySceneBase.instance.SpecialPopup(SpecialCase.Block_FriendSendKey);
		}

#else
		XKissLoadManager.Instance.FriendSendKeyRequest( userData.usn, (result) => 
		{
		} );
#endif
	}
	
	void onSuccessSend ( string text )
	{
		// 차단 유저 정보를 가져올 수 없음
		if(CommonUtil.isExceptionResultCode(text))
		{
			UnBlockListManager.instance.ScrollReposition(false);
		}
		
		JsonReader r = new JsonReader( text );
		JsonData jd = JsonMapper.ToObject( r );
		JsonData response = jd[ "response" ];
		string result = response[ "result" ].ToString();
		
		if ( result == "0" )
		{
			int rcode = int.Parse(response[ "rcode" ].ToString());

			// 차단 유저정보 주의 글
			
			string msgBody;

			if (userData.block_info == true)
			{
				CodeLang.ERROR_CODE code = (CodeLang.ERROR_CODE) rcode;

				msgBody = LocalizationManager.instance.getString("Msg_TextWarning_3") + "\n"
					+ LocalizationManager.instance.getString("Msg_TextBlock_Warning_1") + "\n";

				msgBody += "(code =" + rcode.ToString() + " " + CodeLang.GetErrorCode(code) + ")";

				ChannelManager.instance.iPopup = InGamePopupManager.instance.CreateAlertPopup(false);
				ChannelManager.instance.iPopup.SetLabels(msgBody);
				ChannelManager.instance.iPopup.SetActiveUI(false, true, true, true);

				Debug.Log("block after return result code is 0" + userData.block_info);
			}

			if(rcode == 0 && CommonData.connectPercent < 100)
			{	
				Debug.Log("SendKey Success userData.block_info " + userData.block_info);
				GameObject offObject;
				GameObject onObject;

				if(LobbyStack.stack == LobbyStack.LOBBY_STACK.GIFT_INVITE)
				{
					offObject = FriendListManager.appfriendInfoPopup.transform.FindChild("FriendInfo").gameObject;
					onObject = FriendListManager.appfriendListPopup.transform.FindChild("FriendList").gameObject;
				}
				else
				{
					offObject = FriendListManager.randomfriendInfoPopup.transform.FindChild("FriendInfo").gameObject;
					onObject = FriendListManager.randomfriendListPopup.transform.FindChild("FriendList").gameObject;
				}

				MultiObjectBodyEvent.onObject = onObject;
				MultiObjectBodyEvent.offObject = offObject;
				
				MultiObjectBodyEvent.virginOffPositionX = offObject.transform.localPosition.x;
				
				MultiObjectBodyEvent.ActionOffObject(onObject);
				MultiObjectBodyEvent.ActionOnObject(offObject);
				
				MultiObjectBodyEvent.recvType = MultiObjectBodyEvent.MOVE_OFF_FROM_ON;
				
				iTween.ValueTo(offObject, iTween.Hash("easetype", iTween.EaseType.easeInSine,
				                                      "name", "info_out_on",
				                                      "from", offObject.transform.localPosition.x,
				                                      "to", -1000,
				                                      "onupdate", "HF_MultiObjectPositionUpdate",
				                                      "time", CommonData.tweendefaulttime));
			}
			
			SendUserInfoEvent.OnValueChanged(userData.usn, SendType.ALL);
			
			UserInventoryItemsData tt = new UserInventoryItemsData();
			tt.SetGetTime(DateTime.UtcNow);
			CommonData.setUserInventoryItemsData = tt;


			
			if (response["data"].IsObject)
			{
				if (response["data"].ContainsKey("user_set"))
				{
					if (response["data"]["user_set"]["plus_key"] != null)
					{
						if (response["data"]["user_set"]["plus_key"].ToString() != "0")
						{
							userData.userInventoryItemsData.key = (int.Parse(userData.userInventoryItemsData.key) + int.Parse(response["data"]["user_set"]["plus_key"].ToString())).ToString();
						}
					}
					
					#if UNITY_ANDROID
					if (userData.block_info == true)
					{
						userData.send_timer.remainTime = 999800;
					}
					else
					{
						if(response["data"]["user_set"]["key_get_time"] != null)
							userData.send_timer.remainTime = float.Parse(response["data"]["user_set"]["key_get_time"].ToString());
					}
					#else
					if(response["data"]["user_set"]["key_get_time"] != null)
						userData.send_timer.remainTime = float.Parse(response["data"]["user_set"]["key_get_time"].ToString());
					#endif

					if (CommonData.current_scene == GAMESCENE.FRIENDLIST_SCENE)
					{
						
						FriendListManager.Instance.ScrollReposition(false);
					}

				}
			}
			
			if(UserInfoManager.connectionFriendPointCallback != null)
				UserInfoManager.connectionFriendPointCallback(false);

			if (Application.loadedLevel == CommonData.GAME_MYROOM_SCENE)
			{
				Debug.LogError("UpdateFriendStatus 3");

				if (FriendManager.instance != null)
				{
					FriendManager.instance.UpdateFriendStatus();
				}

			}
		}
		else
		{
			JsonReader reader = new JsonReader( text );
			JsonData jsonData = JsonMapper.ToObject( reader );
			Debug.Log( jsonData );
			JsonData errorResponse = jsonData[ "response" ];
			int rcode = int.Parse(errorResponse[ "rcode" ].ToString());
			
			Debug.LogError("Test : result의 코드 : " + CodeLang.GetErrorCode((CodeLang.ERROR_CODE)rcode ) + " / rcode : " + rcode);
			

			// 차단 관련해서 들어왔을 경우 --> 차단할 때 보내기 버튼 눌렀을 때
			if(rcode == -6990999)
			{
				Debug.Log("result is fail");
				Debug.LogError("차단이 안된거얌 너 뉴라면 너 유저 프로필 가보자 어여이이이이이이이이인");
			}


		}
	}
	
	bool IsSendable()
	{
		// remainTime : 가져올 수 있는 시간
		if (userData.send_timer.remainTime == 0) return true; 
		
		float beforeTime = userData.send_timer.remainTime + (Time.realtimeSinceStartup - userData.send_timer.timeStamp);
		
		return beforeTime > CommonData.friendpointCooltime;
	}
	
	void UpdateButton()
	{
		int sendEnable = 0;
		
		if (IsSendable() == false)
		{
			StopCoroutine( "UpdateTime" );
			StartCoroutine( "UpdateTime" );
		}
		else
		{
			sendEnable = 1;
		}

		bool enabled = userData.usn.ToString() != UKiss.MyUsn();
		
		sendButton.transform.FindChild( "UILabel_time" ).gameObject.SetActive(sendEnable != 1);
		GameObject obj = enabled ? sendButton.transform.FindChild( "Sprite_Bg" ).gameObject.transform.FindChild( "Sprite_on" ).gameObject :
			sendButton.transform.FindChild( "Sprite_Bg" ).gameObject.transform.FindChild( "Sprite_off" ).gameObject;
		
		obj.SetActive( true );
		sendButton.transform.FindChild( "Sprite_Bg" ).gameObject.transform.FindChild( "Sprite_Key_Bg" ).gameObject.SetActive( false );
		
		addButton.enabled = userData.usn.ToString() == UKiss.MyUsn() ? false : true;

	}
	
	/// <summary>
	/// 선물을 받을 수 있는 시간. 1시간 간격.
	/// </summary>
	/// <returns></returns>
	IEnumerator UpdateTimer()
	{
		while ( true )
		{
			yield return null;

			float resetTime = CommonData.GetGiftResetTime();

			if ( resetTime <= 0 )
			{
				UKiss.UserInventoryGetRequest();
				break;
			}
		}
	}

	public int GetUsingSlot(int csn)
	{
		if (csn == csn_) return 1;
		if (csn == slot2csn_) return 2;
		if (csn == slot3csn_) return 3;

		return 0;
	}

	#region 차단유저 0912일자 추가
	private void EnableButton()
	{
		addButton.isEnabled = true;
		friendInfo.SetActive(true);
		TweenScale slot0Tween = addButton.transform.GetChild(0).GetComponent<TweenScale>();
		slot0Tween.enabled = true;
	}

	private void DisableButton()
	{
		addButton.isEnabled = false;
		friendInfo.SetActive(false);
		TweenScale slot0Tween = addButton.transform.GetChild(0).GetComponent<TweenScale>();
		CommonUtil.SetLocalScale(slot0Tween.gameObject, 70, 75);
		slot0Tween.enabled = false;
	}
	#endregion
}
