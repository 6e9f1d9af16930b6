/*
 * Fields for a chat list: item prefab, root camera, line limit, grid, scroll view and cameras.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class ChatList : MonoBehaviour
{
	public GameObject prefab;
	public UICamera rootCamera;
	public int maxLines = 20;
	
	UIGrid grid_;
	UIScrollView drag_;
	
	bool isInit_ = false;
	
	List<UICamera> cameraList_ = new List<UICamera>();
}
