/*
 * Which side supplies a binding's first value: TakeFromModel 0 or TakeFromView 1.
 */
using UnityEngine;

public enum NguiBindingInitialValue
{
    TakeFromModel,
    TakeFromView,
}
