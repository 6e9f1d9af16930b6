/*
 * Displays a clickable user id in a chat line. SetId shows the id, measures its printed size, fits
 * the box collider and underline to that size and returns the width for the row layout. With
 * disableClick set, both the underline and the collider are turned off instead.
 */
using UnityEngine;

public class ChatId : MonoBehaviour
{
	public UILabel label;
	public UISprite lineSprite;
	
	public bool disableClick = false;
	
	string id_;
	
	void Awake()
	{
	}

	void OnClick()
	{
	}
	
	public float SetId(int usn, string id, bool isSystem)
	{
		id_ = id;
		
		label.text = GetString(usn, id, isSystem);
		Vector2 size = CommonUtil.CalculatePrintedSize(label);
		
		if (disableClick)
		{
			DisableClick();
		}
		else
		{
			BoxCollider boxCollider = GetComponent<BoxCollider>();
			boxCollider.center = new Vector3(size.x * 0.5f, -size.y * 0.5f, -4f);
			boxCollider.size = new Vector3(size.x, size.y, 1f);
			
			lineSprite.transform.localScale = new Vector3(size.x, 2f, 1f);
		}
		
		return size.x;
	}
	
	void DisableClick()
	{
		lineSprite.gameObject.SetActive(false);
		collider.enabled = false;
	}
	
	string GetString(int usn, string id, bool isSystem)
	{
		return id;
	}
}
