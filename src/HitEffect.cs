/*
 * Keeps an effect on its target AI at the height chosen by EffectPositon and removes it through
 * Spawner after duringTime. The timer restarts each time the object is enabled.
 */
using UnityEngine;

public class HitEffect : MonoBehaviour
{
    public float duringTime = 0f;
    public EffectBaseY EffectPositon = EffectBaseY.Center;
    private float beginTime;
    public AI targetAI;

    private void OnEnable()
    {
        this.beginTime = Time.time;
        this.SetPosition();
    }

    private void Update()
    {
        if (Time.time - this.beginTime > this.duringTime)
        {
            Spawner.Destroy(base.gameObject);
        }
        else
        {
            this.SetPosition();
        }
    }

    private void SetPosition()
    {
        if (this.targetAI == null)
        {
            return;
        }
        float height = 0f;
        if (this.EffectPositon == EffectBaseY.Top)
        {
            // Height is the agent height times the root's world Y scale. Height 2 at scale 1.5
            // gives 3 for Top and 1.5 for Center, and Bottom stays at 0.
            height = this.targetAI._navAgent.height * this.targetAI.GetRootGameObject().transform.lossyScale.y;
        }
        if (this.EffectPositon == EffectBaseY.Center)
        {
            height = this.targetAI._navAgent.height / 2f * this.targetAI.GetRootGameObject().transform.lossyScale.y;
        }
        if(this.EffectPositon == EffectBaseY.Bottom)
        {
            height = 0;
        }
        if (this.targetAI != null)
        {
            this.transform.position = this.targetAI.GetPosition() + new Vector3(0f, height, 0f);
        }
    }

}
