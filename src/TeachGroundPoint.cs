/*
 * When its step opens, shows the ground target and puts a tutorial hand under the 2D UI root that
 * follows this object on screen. Holding the left mouse button while the step runs removes the
 * hand. Closing the step also removes it, sets the fight auto state to "1" and hides this object.
 */
using UnityEngine;

/// <summary>
/// 教学时路径搜寻
/// </summary>
public class TeachGroundPoint : TeachEventReciveBase
{
    /// <summary>
    /// 目标物
    /// </summary>
    public GameObject groundTarget;

    /// <summary>
    /// 构造
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        groundTarget.SetActive(false);
    }

    protected override void OnOpenStep()
    {
        groundTarget.SetActive(true);
        teachHand = MonoSingleton<TeachManager>.instance.CreateHand();
        teachHand.transform.parent = GameObject.Find("UI Root (2D)").transform;
        teachHand.InitHand(stepID, false);
        UIFollowTarget uft = teachHand.gameObject.AddComponent<UIFollowTarget>();
        uft.target = transform;
    }

    protected override void OnCloseStep()
    {
        MonoSingleton<UI_Fight>.instance.SwitchAutoFightState("1");
        if (teachHand)
        {
            Destroy(teachHand.gameObject);
        }
        gameObject.SetActive(false);
    }

    void Update()
    {
        if (isBegin)
        {
            if (Input.GetMouseButton(0))
            {
                if (teachHand)
                {
                    Destroy(teachHand.gameObject);
                }
            }
        }
    }
}
