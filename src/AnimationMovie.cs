using UnityEngine;
using System.Collections;
/// <summary>
/// 延迟一段时间后播放UIPlayTween动画
/// </summary>
public class AnimationMovie : MonoBehaviour {

    /// <summary>
    /// 播放动画的管理类
    /// <para>
    /// 真正的动画播放是这个类
    /// </para>
    /// </summary>
    private UIPlayTween currentPlayTween;

    /// <summary>
    /// 等待的时间
    /// <para>
    /// 静态赋值：在编辑器中赋值
    /// </para>
    /// </summary>
    public float needTime;
	// Use this for initialization
	IEnumerator Start () 
    {
        // Needs a UIPlayTween on the same object; the tween is played after needTime seconds.
        currentPlayTween = GetComponent<UIPlayTween>();
        yield return new WaitForSeconds(needTime);
        currentPlayTween.Play(true);
	}
}
