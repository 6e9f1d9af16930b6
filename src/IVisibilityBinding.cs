/*
 * Exposes three read-only visibility flags (overall, object and component) plus InvalidateParent,
 * with no implementation here.
 */
using UnityEngine;

public interface IVisibilityBinding
{
    bool Visible { get; }
    bool ObjectVisible { get; }
    bool ComponentVisible { get; }
    void InvalidateParent();
}
