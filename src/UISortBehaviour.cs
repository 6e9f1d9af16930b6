using UnityEngine;

// This MonoBehaviour implements sorting UI Widgets with Unity render queues.
public class UISortBehaviour : MonoBehaviour
{
    // Specify a UI widget in front of this gameObject.
    public UIWidget widgetInFrontOfMe;
    // Cached gameObject renderer.
    [System.NonSerialized]
    private Renderer m_renderer;

    void Awake()
    {
        m_renderer = renderer;
    }

    /// <summary>
    /// Runs in LateUpdate so it reads the draw call's queue after NGUI has assigned it this frame.
    /// One less than the widget's queue draws this renderer just behind it.
    /// </summary>
    void LateUpdate()
    {
        // drawCall is null until the widget has been batched, so nothing changes before then.
        if (widgetInFrontOfMe != null && widgetInFrontOfMe.drawCall != null)
        {
            int newRenderQueue = widgetInFrontOfMe.drawCall.renderQueue - 1;
            foreach (Material material in m_renderer.materials)
            {
                material.renderQueue = newRenderQueue;
            }
        }
    }
}
