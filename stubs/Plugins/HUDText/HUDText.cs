// Stand-in for Tasharen's HUDText kit (HUDText, HUDRoot, UIFollowTarget): floating labels over a followed object.
using System.Collections.Generic;
using UnityEngine;

public class HUDRoot : MonoBehaviour
{
	public static GameObject go;

	void Awake() { go = gameObject; }

	void OnDestroy() { if (go == gameObject) go = null; }
}

public class HUDText : MonoBehaviour
{
	// Seconds an entry takes to fade after its stay, and how far (in UI units) it rises per second.
	public float fadeTime = 0.5f;
	public float riseSpeed = 60f;

	class Entry
	{
		public UILabel label;
		public float start, stay;
	}

	readonly List<Entry> entries = new List<Entry>();

	// Adds a label showing text in color c, with its gradient colors, that stays stayDuration seconds and then fades.
	public void Add(object text, Color c, Color gradientTop, Color gradientBottom, float stayDuration)
	{
		var child = new GameObject("HUDText " + entries.Count);
		child.layer = gameObject.layer;
		child.transform.parent = transform;
		child.transform.localPosition = Vector3.zero;
		var e = new Entry();
		e.label = child.AddComponent<UILabel>();
		e.label.text = text == null ? string.Empty : text.ToString();
		e.label.color = c;
		e.label.gradientTop = gradientTop;
		e.label.gradientBottom = gradientBottom;
		e.start = Time.time;
		e.stay = stayDuration;
		entries.Add(e);
	}

	void Update()
	{
		float now = Time.time;
		for (int i = entries.Count - 1; i >= 0; i--)
		{
			Entry e = entries[i];
			float age = now - e.start;
			if (e.label == null || age >= e.stay + fadeTime)
			{
				if (e.label != null) Destroy(e.label.gameObject);
				entries.RemoveAt(i);
				continue;
			}
			e.label.transform.localPosition = new Vector3(0f, riseSpeed * age, 0f);
			e.label.alpha = age <= e.stay ? 1f : 1f - (age - e.stay) / fadeTime;
		}
	}
}

public class UIFollowTarget : MonoBehaviour
{
	public Transform target;

	// Places this UI object where the target shows on screen: the target's camera maps it to the viewport, the UI camera back to the world.
	void LateUpdate()
	{
		if (target == null) return;
		Camera gameCamera = NGUITools.FindCameraForLayer(target.gameObject.layer);
		Camera uiCamera = NGUITools.FindCameraForLayer(gameObject.layer);
		if (gameCamera == null || uiCamera == null) return;
		Vector3 vp = gameCamera.WorldToViewportPoint(target.position);
		Vector3 pos = uiCamera.ViewportToWorldPoint(vp);
		transform.position = pos;
		Vector3 lp = transform.localPosition;
		transform.localPosition = new Vector3(Mathf.Round(lp.x), Mathf.Round(lp.y), 0f);
	}
}
