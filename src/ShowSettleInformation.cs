/*
 * Shows a floating text popup at a world position. Its label font grows quickly and then holds,
 * after which the popup rises and fades before destroying itself and two helper GameObjects. Start
 * creates the helpers. The first Update places them at FoodsPosition and points a UIFollowTarget
 * at the inner one, and stages of elapsed time drive everything after that. A
 * "DeatroyCoinsAndEquipment" message tears it all down on the next frame.
 */
using UnityEngine;

public class ShowSettleInformation : MonoBehaviour {
    [HideInInspector]
    public string SettleIcon = string.Empty;
    [HideInInspector]
    public string SettleInformation = string.Empty;
    [HideInInspector]
    public float WaitTime;
    [HideInInspector]
    public Vector3 FoodsPosition;
    private float TempTime;
    private float MoveUpTime;
    private GameObject targetGo;
    private GameObject TtargetGO;
    private UIFollowTarget uiFollowTarget;
    private UILabel label;
    private UISprite us;
    private bool IsDestroyObject;
    private Color TxtColor;
    private float UpTempTime;
    /// <summary>
    /// True until the first Update sets up the follow target; Unity runs Start before that, so the
    /// helpers already exist.
    /// </summary>
    private bool CreateTarget = true;

    void Start() {
        label = gameObject.GetComponentInChildren<UILabel>();
        label.text = SettleInformation;
        TxtColor = label.color;
        targetGo = new GameObject();
        TtargetGO = new GameObject();
    }

    void Awake() {
        // Registered in Awake and removed in OnDestroy, so a destroyed popup leaves no handler in
        // the Messenger.
        Messenger.AddListener("DeatroyCoinsAndEquipment", DeatroyCoinsAndEquipment);
    }

    void OnDestroy() {
        Messenger.RemoveListener("DeatroyCoinsAndEquipment", DeatroyCoinsAndEquipment);
    }

    void DeatroyCoinsAndEquipment() {
        IsDestroyObject = true;
    }

    void Update() {

        if (IsDestroyObject) {
            GameObject.Destroy(targetGo);
            GameObject.Destroy(gameObject);
            GameObject.Destroy(TtargetGO);
        }
        MoveUpTime += Time.deltaTime;

        if (CreateTarget) {
            TtargetGO.transform.position = FoodsPosition;
            targetGo.transform.position = FoodsPosition;
            targetGo.transform.parent = TtargetGO.transform;
            uiFollowTarget = gameObject.GetComponent<UIFollowTarget>();
            if (uiFollowTarget == null) {
                uiFollowTarget = gameObject.AddComponent<UIFollowTarget>();
            }
            uiFollowTarget.target = targetGo.transform;
            CreateTarget = false;
        }
        if (MoveUpTime <= 0.2f)
        {
            if (label)
            {
                // Font size grows 265 per second over the first 0.2 s, from at least 2 up to 53
                // (265 × 0.2), then stays at 53.
                if (System.Convert.ToInt32(265 * MoveUpTime) < 2)
                {
                    label.fontSize = 2;
                }
                else
                {
                    label.fontSize = System.Convert.ToInt32(265 * MoveUpTime);
                }
            }
        }
        else
        {
            if (label)
            {
                label.fontSize = 53;
            }
        }
        // After 0.8 s the follow target rises 2 units per second while alpha falls from 0.5; by
        // 1.3 s it has risen about 1 unit with alpha near 0, and everything is destroyed.
        if (MoveUpTime > 0.8f)
        {
            UpTempTime += Time.deltaTime;
            targetGo.transform.position = FoodsPosition + new Vector3(0, UpTempTime * 2, 0);
            if (label)
            {
                label.color = new Color(TxtColor.r, TxtColor.g, TxtColor.b, 0.5f - UpTempTime);
            }
        }
        if (MoveUpTime >= 1.3f)
        {
            GameObject.Destroy(targetGo);
            GameObject.Destroy(gameObject);
            GameObject.Destroy(TtargetGO);
        }
    }
}
