/*
 * Keeps a 3D hero model drawn just above its NGUI panel. Start collects the distinct materials of
 * the enabled child renderers. Update then sets their render queue to the panel's starting queue
 * plus 2 whenever that starting queue changes.
 */
using System.Collections.Generic;
using UnityEngine;

public class HeroDepthOffset : MonoBehaviour {

	UIPanel parentPanel;

	int lastPanelDepth;

	List<Material> materials=new List<Material>();

	void Start(){
		parentPanel=NGUITools.FindInParents<UIPanel>(gameObject);
		Renderer[] renderers = GetComponentsInChildren<Renderer>();
		for (int i = 0; i < renderers.Length; i++) {
			if(!renderers[i].enabled)
				continue;
			// Renderer.materials returns per-renderer instances, so queue changes affect only this
			// model.
			Material[] mats = renderers[i].materials;
			for (int j = 0; j < mats.Length; j++) {
				if(!materials.Contains(mats[j]))
					materials.Add(mats[j]);
			}
		}
	}

	void RefreshDepth(){
		if (parentPanel != null && materials.Count>0) {
			for (int i = 0; i < materials.Count; i++) {
				materials[i].renderQueue = parentPanel.startingRenderQueue + 2;
			}
		}
	}

	void Update(){
		// lastPanelDepth starts at 0, so the first Update refreshes unless the panel's starting
		// queue is itself 0.
		if(parentPanel!=null && lastPanelDepth!=parentPanel.startingRenderQueue){
			lastPanelDepth = parentPanel.startingRenderQueue;
			RefreshDepth();
		}
	}
}
