using UnityEngine;

///
/// Binding direction.
///
public enum NguiBindingDirection
{
    /// <summary>
    /// 互相更新
    /// </summary>
    TwoWay,

    /// <summary>
    /// 自定义更新
    /// </summary>
    ModelToViewOnly,

    /// <summary>
    /// 一般更新
    /// </summary>
    ViewToModelOnly,
}
