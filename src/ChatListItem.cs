/*
 * Builds one chat line as a row of widgets laid out left to right. Set splits the message on
 * [#key:value] tokens: plain text becomes labels, id and character tokens become widgets, and
 * other tokens are shown as literal text. Each piece is created at the running xOffset_ and then
 * advances it by its own width. Reset clears the offset and the old pieces before each message. In
 * preview, labels are trimmed to a 400-unit width.
 */
using UnityEngine;

public class ChatListItem : MonoBehaviour
{
	public GameObject idPrefab;
	public GameObject labelPrefab;
	public GameObject characterPrefab;
	public UISprite chatSprite;
	
	public bool isPreview = false;
	
	float xOffset_ = 0f;
	bool isSystem_ = false;
	
	void Awake()
	{
		chatSprite.gameObject.SetActive(false);
	}
	
	public void SetMessage(int usn, string msg)
	{
		isSystem_ = false;
		Set(usn, msg);
	}
	
	void Set(int usn, string msg)
	{
		Reset();
		
		int index = 0;
		// For "hi [#id:bob] ok" this adds label "hi ", id "bob" and label " ok". A "[#" with no
		// closing bracket puts the rest of the message in one label.
		while (index < msg.Length)
		{
			int startIndex = msg.IndexOf("[#", index);
			if (startIndex == -1)
			{
				AddLabel(msg.Substring(index));
				return;
			}
			
			if (index != startIndex)
			{
				AddLabel(msg.Substring(index, startIndex-index));
			}
			
			int endIndex = msg.IndexOf("]", startIndex);
			
			if (endIndex != -1)
			{
				string keyword = msg.Substring(startIndex+2, endIndex-startIndex-2);
				if (!ParseKeyword(usn, keyword))
				{
					AddLabel("[#"+keyword+"]");
				}
				
				index = endIndex + 1;
			}
			else
			{
				AddLabel(msg.Substring(startIndex));
				return;
			}
		}
	}

	public void SetSystemMessage(int usn, string msg)
	{
		isSystem_ = true;
		Set(usn, msg);
	}
	
	void Reset()
	{
		xOffset_ = 0f;
		// Destroy takes effect only at the end of the frame, so childCount and the child indices
		// do not shift while this loop runs.
		for (int i = 0; i < transform.childCount; i++)
		{
			GameObject obj = transform.GetChild(i).gameObject;
			if (chatSprite.gameObject != obj)
				Destroy(obj);
		}
		chatSprite.gameObject.SetActive(false);
	}
	
	bool ParseKeyword(int usn, string keyword)
	{
		string[] parts = keyword.Split(':');
		// A keyword without exactly one colon, such as "id:a:b" or "x", is rejected here, and Set
		// shows it as literal text.
		if (parts.Length != 2)
			return false;
		
		if (parts[0] == "id")
		{
			AddId(usn, parts[1]);
		}
		else if (parts[0] == "character")
		{
			AddCharacter(parts[1]);
		}
		else
		{
			return false;
		}
		
		return true;
	}
	
	void AddLabel(string msg)
	{
		GameObject labelObject = CreateObject(labelPrefab);
		UILabel label = labelObject.GetComponent<UILabel>();
		
		if (isPreview)
		{
			msg = CommonUtil.GetSlicedString(msg, label, 400f-xOffset_);
		}
		
		label.text = msg;
		label.UpdateNGUIText();
		Vector2 size = NGUIText.CalculatePrintedSize(msg);
		xOffset_ += size.x * labelObject.transform.localScale.x;
	}
	
	void AddId(int usn, string id)
	{
		GameObject idObject = CreateObject(idPrefab);
		ChatId chatId = idObject.GetComponent<ChatId>();
		chatId.disableClick = isPreview;
		
		xOffset_ += chatId.SetId(usn, id, isSystem_);
		
		if (!isSystem_)
		{
			chatSprite.gameObject.SetActive(true);
			Vector3 position = chatSprite.transform.localPosition;
			position.x = xOffset_ + 2f;
			chatSprite.transform.localPosition = position;
			xOffset_ += 22f;
		}
	}
	
	void AddCharacter(string id)
	{
		if (!isPreview)
		{
			GameObject packageItemObject = CreateObject(characterPrefab);
			ChatCharacter chatCharacter = packageItemObject.GetComponent<ChatCharacter>();
			
			xOffset_ += chatCharacter.SetCharacter( int.Parse(id) );
		}
		else 
		{
			AddLabel("[FF6000]"+CharacterDataManager.GetCharacterName(int.Parse(id)));
		}
	}
	
	GameObject CreateObject(GameObject prefab)
	{
		GameObject newObject = Instantiate(prefab) as GameObject;
		newObject.transform.parent = transform;
		newObject.transform.localPosition = new Vector3(xOffset_, 0f, 0f);
		// Setting transform.parent keeps the world scale, so the prefab's local scale is put back
		// to size the piece in this row's space.
		newObject.transform.localScale = prefab.transform.localScale;
		return newObject;
	}
}
