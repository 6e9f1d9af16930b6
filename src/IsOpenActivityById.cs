/*
 * At start, shows this object only if PayActivityMgr knows activityId and that activity's
 * isAutoOpen value is the string 1; otherwise the object is hidden.
 */
using UnityEngine;
public class IsOpenActivityById : MonoBehaviour
{
    public string activityId;
    private void Start()
    {
        if (DataSingleton<PayActivityMgr>.instance.HasActivityById(this.activityId))
        {
            string text = DataSingleton<PayActivityMgr>.instance._GetValueByPropertyName(this.activityId, PayActivityKey.isAutoOpen);
            base.gameObject.SetActive((text == "1") ? true : false);
        }
        else
        {
            base.gameObject.SetActive(false);
        }
    }
}
