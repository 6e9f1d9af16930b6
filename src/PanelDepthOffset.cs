/*
 * Keeps this object's panel depth a fixed offset above a reference panel. It re-finds the
 * reference among the parents when it is unset or equal to its own panel.
 */
using UnityEngine;

public class PanelDepthOffset : MonoBehaviour
{
    public UIPanel orgPanel;
    public int offset;

    private UIPanel panel;

    void Awake()
    {
          
    }
	
    void Start()
    {
        panel = GetComponent<UIPanel>();
        if (orgPanel)
        {
            panel.depth = orgPanel.depth + offset;
        }
    }

    void Update()
    {
        if (!orgPanel || orgPanel == panel)
        {
            if(transform.parent)
                orgPanel = NGUITools.FindInParents<UIPanel>(transform.parent.gameObject);
        }


        if (panel != orgPanel && orgPanel != null)
        {
            // For example, a reference depth of 3 with offset 2 gives 5, re-applied every frame.
            panel.depth = orgPanel.depth + offset;
        }
    }
}
