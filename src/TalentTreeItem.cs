/*
 * Draws connector lines from this leaf toward a parent leaf. The chosen sprite sits at this leaf's
 * origin and points up toward the parent. Its height is their local-space distance with z dropped,
 * truncated to int, so a parent at local (30, 40) gives height 50.
 */
using UnityEngine;
public class TalentTreeItem : MonoBehaviour
{
    public TalentTreeItem parentLeaf;
    public UISprite line1;
    public UISprite line2;
    public void BindParent1(Transform parentLeaf)
    {
        this.BindParent(this.line1, parentLeaf);
    }
    public void BindParent2(Transform parentLeaf)
    {
        this.BindParent(this.line2, parentLeaf);
    }
    private void BindParent(UISprite line, Transform parentLeaf)
    {
        line.transform.localPosition = Vector3.zero;
        Vector3 vector = parentLeaf.position - base.transform.position;
        float f = Vector3.Angle(Vector3.up, vector.normalized);
        line.transform.up = vector.normalized;
        Vector3 position = base.transform.InverseTransformPoint(parentLeaf.position);
        position.z = 0f;
        float f2 = Vector3.Distance(position, Vector3.zero);
        line.height = (int)f2;
    }
}
