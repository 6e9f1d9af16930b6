using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps the chat received over the socket (SocketCallBack.GetChatData) by channel: "1" world,
/// "2" system, "3" guild, "4" private, "5" battlefield. It numbers the messages, adds the partner
/// of private messages (reciver*), tracks unread private chats and the red point of each channel,
/// and tells the chat views (PageChat per ChatPostion) what changed.
/// </summary>
public class UserChatMgr : MonoSingleton<UserChatMgr>
{
	/// <summary>
	/// The private-chat partner currently chosen.
	/// </summary>
	public class PrivateChatData
	{
		public string privateUserId = string.Empty;
		public string privateUserName = string.Empty;
		public string privateUserIcon = string.Empty;
		public string privateUserLevel = string.Empty;
	}

	/// <summary>
	/// One message of the mixed "all channels" view.
	/// </summary>
	public class ChatData
	{
		public Dictionary<object, object> datas;
		public int tabIndex;
	}

	//每个频道保留的条数，综合频道保留的条数
	private const int MaxChannelCount = 50;
	private const int MaxAllChatCount = 10;
	private const string PrivateChannel = "4";

	public PrivateChatData privateData = new PrivateChatData();

	/// <summary>
	/// Red point per channel (index = channel - 1): 1 while it has unseen messages.
	/// </summary>
	public int[] haveRedPoint = new int[5];

	/// <summary>
	/// Face codes typed into a message: "#face00" shows sprite "face00".
	/// </summary>
	public string[] faceTexs = CreateFaceTexs(24);

	public List<ChatData> allChatDatas = new List<ChatData>();

	private Dictionary<string, List<Dictionary<object, object>>> channelDatas = new Dictionary<string, List<Dictionary<object, object>>>();
	private Dictionary<ChatPostion, PageChat> chatViews = new Dictionary<ChatPostion, PageChat>();
	private PageChat _chatView;
	private int chatIndex;

	/// <summary>
	/// The chat view opened last; each view is also remembered under its ChatPostion.
	/// </summary>
	public PageChat chatView
	{
		get { return _chatView; }
		set
		{
			_chatView = value;
			if (value != null)
			{
				chatViews[value.chatPos] = value;
			}
		}
	}

	public PageChat getChatView(ChatPostion pos)
	{
		PageChat view;
		if (chatViews.TryGetValue(pos, out view) && view != null)
		{
			return view;
		}
		return _chatView;
	}

	private static string[] CreateFaceTexs(int count)
	{
		string[] faces = new string[count];
		for (int i = 0; i < count; i++)
		{
			faces[i] = string.Format("#face{0:D2}", i);
		}
		return faces;
	}

	public bool HaveFace(string msg)
	{
		if (string.IsNullOrEmpty(msg))
		{
			return false;
		}
		for (int i = 0; i < faceTexs.Length; i++)
		{
			if (msg.Contains(faceTexs[i]))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// A socket chat push: {"data": [message, ...]}, {"data": message} or the message itself.
	/// </summary>
	public void HandleData(object datas)
	{
		Dictionary<object, object> dic = datas as Dictionary<object, object>;
		if (dic == null)
		{
			return;
		}
		List<Dictionary<object, object>> messages = new List<Dictionary<object, object>>();
		object data;
		if (dic.TryGetValue("data", out data))
		{
			if (data is List<object>)
			{
				foreach (object o in (List<object>)data)
				{
					if (o is Dictionary<object, object>)
					{
						messages.Add((Dictionary<object, object>)o);
					}
				}
			}
			else if (data is Dictionary<object, object>)
			{
				messages.Add((Dictionary<object, object>)data);
			}
		}
		else if (dic.ContainsKey(UserChatKey.channel + string.Empty))
		{
			messages.Add(dic);
		}

		Dictionary<string, List<Dictionary<object, object>>> added = new Dictionary<string, List<Dictionary<object, object>>>();
		foreach (Dictionary<object, object> msg in messages)
		{
			object channel;
			if (!msg.TryGetValue(UserChatKey.channel + string.Empty, out channel))
			{
				continue;
			}
			string ch = channel.ToString();
			AddData(ch, msg);
			if (!added.ContainsKey(ch))
			{
				added.Add(ch, new List<Dictionary<object, object>>());
			}
			added[ch].Add(msg);
		}

		foreach (KeyValuePair<string, List<Dictionary<object, object>>> pair in added)
		{
			Messenger<string>.Broadcast("RefreshChatData", pair.Key);
			Messenger<string>.Broadcast("AddChatData", pair.Key);
			Messenger<List<Dictionary<object, object>>, int>.Broadcast("RefreshNewData", pair.Value, int.Parse(pair.Key));
			if (pair.Key == PrivateChannel)
			{
				Messenger.Broadcast("RefreshBeforeTalkData");
			}
		}
		if (added.Count > 0)
		{
			Messenger.Broadcast("RefreshRedPoints");
		}
	}

	private void AddData(string channel, Dictionary<object, object> msg)
	{
		string myUid = DataSingleton<UserMgr>.instance.GetValue(UserKey.uid + string.Empty);
		string talker = msg.ContainsKey(UserChatKey.talker + string.Empty) ? msg[UserChatKey.talker + string.Empty].ToString() : "-1";
		bool isMine = talker == myUid;
		msg[UserChatKey.index + string.Empty] = ++chatIndex;

		if (channel == PrivateChannel)
		{
			if (isMine)
			{
				//我发出的私聊：接收者就是当前私聊对象
				object target;
				msg[UserChatKey.reciverId + string.Empty] = msg.TryGetValue(UserChatKey.target + string.Empty, out target) ? target.ToString() : privateData.privateUserId;
				msg[UserChatKey.reciverName + string.Empty] = privateData.privateUserName;
				msg[UserChatKey.reciverIcon + string.Empty] = privateData.privateUserIcon;
				msg[UserChatKey.reciverLevel + string.Empty] = privateData.privateUserLevel;
				msg[UserChatKey.isCheck + string.Empty] = true;
			}
			else
			{
				msg[UserChatKey.reciverId + string.Empty] = myUid;
				msg[UserChatKey.reciverName + string.Empty] = DataSingleton<UserMgr>.instance.GetValue(UserKey.nickname);
				msg[UserChatKey.reciverIcon + string.Empty] = string.Empty;
				msg[UserChatKey.reciverLevel + string.Empty] = string.Empty;
				//正在与此人聊天则视为已读
				bool reading = _chatView != null && _chatView.IsShow && _chatView.IsTalkToThis(talker);
				msg[UserChatKey.isCheck + string.Empty] = reading;
			}
		}

		List<Dictionary<object, object>> list = GetChannel(channel);
		list.Add(msg);
		if (list.Count > MaxChannelCount)
		{
			list.RemoveAt(0);
		}

		ChatData all = new ChatData();
		all.datas = msg;
		all.tabIndex = int.Parse(channel);
		allChatDatas.Add(all);
		if (allChatDatas.Count > MaxAllChatCount)
		{
			allChatDatas.RemoveAt(0);
		}

		int redIndex = int.Parse(channel) - 1;
		if (!isMine && redIndex >= 0 && redIndex < haveRedPoint.Length)
		{
			if (channel != PrivateChannel || !(bool)msg[UserChatKey.isCheck + string.Empty])
			{
				haveRedPoint[redIndex] = 1;
			}
		}
	}

	private List<Dictionary<object, object>> GetChannel(string channel)
	{
		List<Dictionary<object, object>> list;
		if (!channelDatas.TryGetValue(channel, out list))
		{
			list = new List<Dictionary<object, object>>();
			channelDatas.Add(channel, list);
		}
		return list;
	}

	/// <summary>
	/// Stores a message made on this client (the greeting of the system channel) like a received
	/// system message; time is the server time in milliseconds.
	/// </summary>
	public void AddChatItem(ChatItem ci, string time)
	{
		Dictionary<object, object> msg = new Dictionary<object, object>();
		msg[UserChatKey.talker + string.Empty] = ci.ID;
		msg[UserChatKey.talkerName + string.Empty] = ci.Name;
		msg[UserChatKey.channel + string.Empty] = "2";
		msg[UserChatKey.msg + string.Empty] = ci.SayText;
		msg[UserChatKey.sayTime + string.Empty] = time;
		msg[UserChatKey.textType + string.Empty] = "1";
		msg[UserChatKey.voiceTime + string.Empty] = 0;
		msg[UserChatKey.index + string.Empty] = ++chatIndex;
		GetChannel("2").Add(msg);
		ChatData all = new ChatData();
		all.datas = msg;
		all.tabIndex = 2;
		allChatDatas.Add(all);
		if (allChatDatas.Count > MaxAllChatCount)
		{
			allChatDatas.RemoveAt(0);
		}
	}

	public List<Dictionary<object, object>> GetCurChannelDatas(string channel)
	{
		return GetChannel(channel);
	}

	/// <summary>
	/// Uids of everyone the player has private messages with, most recent first.
	/// </summary>
	public List<string> GetChanelAllUid(string channel)
	{
		List<string> uids = new List<string>();
		List<Dictionary<object, object>> list = GetChannel(channel);
		for (int i = list.Count - 1; i >= 0; i--)
		{
			string uid = PartnerOf(list[i]);
			if (!string.IsNullOrEmpty(uid) && !uids.Contains(uid))
			{
				uids.Add(uid);
			}
		}
		return uids;
	}

	public List<Dictionary<object, object>> GetPriChatByUid(string uid)
	{
		List<Dictionary<object, object>> result = new List<Dictionary<object, object>>();
		foreach (Dictionary<object, object> msg in GetChannel(PrivateChannel))
		{
			if (PartnerOf(msg) == uid)
			{
				result.Add(msg);
			}
		}
		return result;
	}

	/// <summary>
	/// Number of the newest private message with uid; 0 when there is none.
	/// </summary>
	public int GetMaxPraChatDataIndex(string uid)
	{
		int max = 0;
		foreach (Dictionary<object, object> msg in GetPriChatByUid(uid))
		{
			max = Mathf.Max(max, (int)msg[UserChatKey.index + string.Empty]);
		}
		return max;
	}

	public bool HasNotCheckPriData(string uid)
	{
		foreach (Dictionary<object, object> msg in GetPriChatByUid(uid))
		{
			if (!(bool)msg[UserChatKey.isCheck + string.Empty])
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Marks the private messages with uid as read; the private red point goes out once nothing is
	/// left unread.
	/// </summary>
	public void SetIsCheck(string uid)
	{
		foreach (Dictionary<object, object> msg in GetPriChatByUid(uid))
		{
			msg[UserChatKey.isCheck + string.Empty] = true;
		}
		foreach (string other in GetChanelAllUid(PrivateChannel))
		{
			if (HasNotCheckPriData(other))
			{
				return;
			}
		}
		haveRedPoint[int.Parse(PrivateChannel) - 1] = 0;
		Messenger.Broadcast("RefreshRedPoints");
	}

	private string PartnerOf(Dictionary<object, object> msg)
	{
		string myUid = DataSingleton<UserMgr>.instance.GetValue(UserKey.uid + string.Empty);
		string talker = msg[UserChatKey.talker + string.Empty].ToString();
		if (talker != myUid)
		{
			return talker;
		}
		object reciver;
		return msg.TryGetValue(UserChatKey.reciverId + string.Empty, out reciver) ? reciver.ToString() : string.Empty;
	}
}
