/*
 * Mirrors a button shown by another camera onto this object under the teaching camera. Start
 * caches the UIRoot parents and the UIWidget of both objects. Each LateUpdate maps the source's
 * position through both cameras and copies the source widget's color and alpha. Clicks and presses
 * on this copy are broadcast to the source button, so the source's own handlers run.
 */
using UnityEngine;

/// <summary>
/// 教学高亮copy,暂时没用到
/// </summary>
public class TeachCopyButton : MonoBehaviour
{
    /// <summary>
    /// 被copy的 GameObject
    /// </summary>
    public GameObject sourceButton;
    /// <summary>
    /// 步骤ID
    /// </summary>
    public string stepID;
    /// <summary>
    /// 教学摄像机
    /// </summary>
    public Camera teachCamera;
    /// <summary>
    /// 被copy的摄像机
    /// </summary>
    public Camera sourceCamera;

    UIRoot sourceRoot;
    UIRoot myRoot;
    UIWidget currentWidget;
    UIWidget sourceWidget;

    void Start()
    {
        sourceRoot = NGUITools.FindInParents<UIRoot>(sourceButton);
        myRoot = NGUITools.FindInParents<UIRoot>(gameObject);
        if (sourceButton != null)
        {
            sourceWidget = sourceButton.GetComponent<UIWidget>();
        }

        currentWidget = GetComponent<UIWidget>();
    }

    void OnClick()
    {
        if (sourceButton)
        {
            sourceButton.BroadcastMessage("OnClick");
        }
    }

    void OnPress(bool isPress)
    {
        if (sourceButton)
        {
            // DontRequireReceiver lets the press reach a source with no OnPress handler without an
            // error, unlike the click relay above, which uses the default options.
            sourceButton.BroadcastMessage("OnPress",isPress,SendMessageOptions.DontRequireReceiver);
        }
    }

    void LateUpdate()
    {
        if (sourceButton != null && teachCamera != null && sourceCamera != null)
        {
            if (stepID == "guideCastellan_5")
            {
                return;
            }

            Vector3 viewportPoint = sourceCamera.WorldToViewportPoint(sourceButton.transform.position);
            // Only the source's screen fraction carries over, not its depth: a source at viewport
            // (0.5, 0.5, 12) lands at the centre of the teaching camera's view.
            viewportPoint.z = 0;
            Vector3 wPos = teachCamera.ViewportToWorldPoint(viewportPoint);

            transform.position = wPos;
            transform.localScale = Vector3.one;
            if (sourceButton != null)
            {
                sourceWidget = sourceButton.GetComponent<UIWidget>();
            }
            if (sourceWidget && currentWidget)
            {
                currentWidget.color = sourceWidget.color;
                currentWidget.alpha = sourceWidget.alpha;
            }
        }
    }

    void SetScale()
    {

        UISprite spt = sourceButton.GetComponent<UISprite>();
        Bounds bounds = spt.CalculateBounds(sourceCamera.transform);

        int sptWidth = spt.width;

        float preScale = bounds.size.x / sptWidth;

        transform.localScale = new Vector3(preScale,preScale,preScale);
    }
}
