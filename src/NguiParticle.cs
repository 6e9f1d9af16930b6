/*
 * Sets the render queue of child renderers' materials relative to an NGUI panel's draw calls each
 * LateUpdate, and can switch those renderers on and off with the panel. If no panel is assigned or
 * found in a parent, the component removes itself in Start.
 */
using UnityEngine;

public class NguiParticle : MonoBehaviour
{
    private int lastStartingRenderQueue;
    private int lastOffsetQueue;
    private int lastTargetRenderQueue;
    private int maxRenderQueue;
    public UIPanel parentPanel;
    public int offsetQueue = 1;

    private Renderer[] renders;
    public bool enableWithPanel = true;

    private void Start()
    {
        // Renderers are collected once, inactive ones included, so renderers added later are not
        // affected.
        this.renders = base.GetComponentsInChildren<Renderer>(true);
        if (this.parentPanel == null)
        {
            this.parentPanel = base.transform.GetComponentInParent<UIPanel>();
        }
        if (this.parentPanel == null)
        {
            DestroyImmediate(this);
            return;
        }
        this.SetRenderQueue();
    }

    private void LateUpdate()
    {
        this.SetRenderQueue();
        if (enableWithPanel)
            this.EnableWithPanel();
    }

    private void SetRenderQueue()
    {
        int count = this.parentPanel.drawCalls.Count;
        this.maxRenderQueue = this.parentPanel.startingRenderQueue;
        for (int i = 0; i < this.parentPanel.drawCalls.Count; i++)
        {
            if (this.parentPanel.drawCalls[i].finalRenderQueue > this.maxRenderQueue)
            {
                this.maxRenderQueue = this.parentPanel.drawCalls[i].finalRenderQueue;
            }
        }
        // A positive offset goes above the highest draw-call queue, so a maximum of 3005 with
        // offset 1 gives 3006. A zero or negative offset counts from the panel's starting queue,
        // so 3000 with -1 gives 2999.
        int targetRenderQueue = (this.offsetQueue <= 0) ? (this.parentPanel.startingRenderQueue + this.offsetQueue) : (this.maxRenderQueue + this.offsetQueue);
        // Materials are rewritten only when the target queue changes.
        if (targetRenderQueue == this.lastTargetRenderQueue)
        {
            return;
        }
        this.lastTargetRenderQueue = targetRenderQueue;

        foreach (Renderer render in this.renders)
        {
            if (render != null)
            {
                // Reading render.materials gives each renderer its own material instances, so
                // other objects using the same materials keep their queue.
                foreach (Material material in render.materials)
                {
                    material.renderQueue = targetRenderQueue;
                }
            }
        }
        this.lastStartingRenderQueue = this.parentPanel.startingRenderQueue;
        this.lastOffsetQueue = this.offsetQueue;
    }

    private void EnableWithPanel()
    {
        if (this.parentPanel)
        {
            foreach (Renderer r in this.renders)
            {
                if (r != null && this.parentPanel.enabled != r.enabled)
                {
                    r.enabled = this.parentPanel.enabled;
                }
            }
        }
    }

}
