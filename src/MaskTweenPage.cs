/*
 * A tween page used as a click mask that broadcasts ClickMask on click. While targetPage is set,
 * it stays 100 units behind that page in z and one panel depth below it.
 */
using UnityEngine;
public class MaskTweenPage : TweenPage
{
    public TweenPage targetPage;
    private float offsetZ = 100f;
    public Transform myTransform;
    protected override void Awake()
    {
        base.Awake();
        this.myTransform = base.transform;
    }
    public void OnClick()
    {
        Messenger<TweenPage>.Broadcast("ClickMask", this);
    }
    /// <summary>
    /// Overridden with no body, so the base delay setup does not run for the mask.
    /// </summary>
    protected override void SetDelayTime(bool forward)
    {
    }
    private void Update()
    {
        if (this.targetPage != null)
        {
            Vector3 localPosition = this.myTransform.localPosition;
            localPosition.z = this.targetPage.transform.localPosition.z + this.offsetZ;
            this.myTransform.localPosition = localPosition;
            this.Panel.depth = this.targetPage.Panel.depth - 1;
        }
    }
}
