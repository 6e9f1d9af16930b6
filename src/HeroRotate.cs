/*
 * Applies the drag rotation to this object itself and adds its own drag and tap recognizers. It
 * plays pose_2 on this object when a tap ray hits a Player-tagged collider within one unit.
 */
using UnityEngine;

public class HeroRotate : DragRotate
{
	void Awake()
	{
		gameObject.AddComponent<DragRecognizer>();
		gameObject.AddComponent<TapRecognizer>();
	} 

	// Use this for initialization
	void Start()
	{
		moveRatio = 1.0f;

		if (Camera.main)
		{
			mainCam = Camera.main.camera;
		}
		else
		{
			mainCam = UICamera.currentCamera;
		}

		targetTra = transform;
	}
	
	void OnTap(TapGesture gesture)
	{
		var ray = mainCam.ScreenPointToRay(gesture.Position);
		RaycastHit hit;
		int maxDistance = 1;
		if (Physics.Raycast(ray, out hit, maxDistance))
		{
			if (hit.collider.gameObject.CompareTag("Player"))
			{
				PlayAnimation(gameObject);
			}
		}
	}

	/// <summary>
	/// Only ends the drag: there is no slot snapping and no auto-rotation here.
	/// </summary>
	protected override void OnDragEnd(DragGesture gesture)
	{
		if (isTouched)
		{
			isTouched = false;
		}
	}
}
