/*
 * Keeps every renderer under this object drawn just above NGUI: one above the widget's draw call
 * queue, or, with no widget, one above the highest queue among its panel's draw calls. Materials
 * are rewritten only when that queue changes.
 */
using UnityEngine;

public class SetRenderQByWight : MonoBehaviour {
	public UIWidget wight;
	
	int lastRenderQ;
	int curRenderQ;
	
	Renderer[] renders;

	UIPanel panel;
	int panelMaxRenderQ;
	void Start () {
		renders = GetComponentsInChildren<Renderer>();
		if(wight == null)
		{
			panel = transform.GetComponentInParent<UIPanel>();
		}
	}
	
	void Update () {
		if(wight == null)
		{
			// Starting from startingRenderQueue means a panel with no draw calls yields that
			// value.
			panelMaxRenderQ = panel.startingRenderQueue;
			for(int i = 0;i < panel.widgets.Count ;i ++)
			{
				if(panel.widgets[i].drawCall!= null)
				{
					panelMaxRenderQ = Mathf.Max( panel.widgets[i].drawCall.finalRenderQueue , panelMaxRenderQ );
				}
			}
			curRenderQ = panelMaxRenderQ;
			UpdateRenderQueue();
		}
		else if(wight.drawCall != null)
		{
			curRenderQ = wight.drawCall.finalRenderQueue;
			UpdateRenderQueue();
		}
	}

	void UpdateRenderQueue()
	{
		if(lastRenderQ != curRenderQ)
		{
			SetRenderQueue();
			lastRenderQ = curRenderQ;
		}
	}

	void SetRenderQueue()
	{
		foreach(Renderer ren in renders)
		{
			if(ren != null)
			{
				foreach(Material mat in ren.materials)
				{
					mat.renderQueue = curRenderQ + 1;
				}
			}
		}
	}
}
