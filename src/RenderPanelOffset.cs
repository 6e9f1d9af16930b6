/*
 * Each frame, sets this renderer's material queue to the panel's starting render queue plus
 * offset.
 */
using UnityEngine;

public class RenderPanelOffset : MonoBehaviour {
	public UIPanel orgPanel;
	public int offset = 0;

	private Renderer currentRender;
	void Start () {
		currentRender = renderer;
	}

	void Update () {
		if(currentRender != null&&orgPanel!=null)
		{
			currentRender.material.renderQueue=offset+orgPanel.startingRenderQueue;
		}
	}
}
