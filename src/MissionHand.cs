/// <summary>
/// Places a hand sprite over a target object on screen and hides the sprite while the target is
/// missing or inactive.
/// </summary>
public class MissionHand : UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject target;
    public UnityEngine.Camera targetCamera;
    public UnityEngine.Camera uiCamera;
    private UISprite sprite;
    private void Awake()
    {
        this.sprite = base.GetComponentInChildren<UISprite>();
    }
    /// <summary>
    /// Unity does not call this name by itself, so the hand moves only when other code invokes it.
    /// </summary>
    public void OnLateUpdate()
    {
        // activeInHierarchy is checked, so a target hidden by an inactive parent also hides the
        // hand.
        if (this.target == null || !this.target.activeInHierarchy)
        {
            this.sprite.enabled = false;
            return;
        }
        this.sprite.enabled = true;
        // Converts through screen space because the target and the UI use different cameras; z is
        // then cleared in both world and local space.
        UnityEngine.Vector3 vector = this.targetCamera.WorldToScreenPoint(this.target.transform.position);
        vector.z = 0f;
        UnityEngine.Vector3 position = this.uiCamera.ScreenToWorldPoint(vector);
        base.transform.position = position;
        UnityEngine.Vector3 localPosition = base.transform.localPosition;
        localPosition.z = 0f;
        base.transform.localPosition = localPosition;
    }
}
