/*
 * Stretches a link effect between start and end every frame, raised by height and scaled along z
 * to their distance, and destroys it once either end is gone. On a "ChangeModel" message, any end
 * that was the old AI's root is moved to the new AI's root.
 */
using UnityEngine;

/// <summary>
/// 魂链，用来创新召唤兽状态下连接主体和召唤兽的连接特效
/// </summary>
public class SoulChain : MonoBehaviour
{
    private float height = 1f;
    public Transform start;
    public Transform end;

    private void Awake()
    {
        Messenger<AI, AI>.AddListener("ChangeModel", OnChangeModel);
    }

    private void OnDestroy()
    {
        Messenger<AI, AI>.RemoveListener("ChangeModel", OnChangeModel);
    }

    private void Start()
    {
    }

    private void Update()
    {
        SetPosition();
    }

    private void SetPosition()
    {
        if (start && end)
        {
            this.transform.position = this.start.position + Vector3.up * this.height;
            this.transform.LookAt(this.end.position + Vector3.up * this.height);

            float distance = Vector3.Distance(this.end.position, this.start.position);
            this.transform.localScale = new Vector3(this.transform.localScale.x, this.transform.localScale.y, distance);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    private void OnChangeModel(AI newAI, AI oldAI)
    {
        // The two ends are checked separately, so if both were on the old root, both move.
        if (oldAI.GetRootGameObject() == start.gameObject)
        {
            start = newAI.GetRootGameObject().transform;
        }
        if (oldAI.GetRootGameObject() == end.gameObject)
        {
            end = newAI.GetRootGameObject().transform;
        }
    }
}
