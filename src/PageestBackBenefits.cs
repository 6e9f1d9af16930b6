/*
 * Child page that creates a new BackBenefitsContext on awake and binds it through
 * itemData.SetContext, so the view reads the activity name and time from that context.
 */
using UnityEngine;

/// <summary>
/// 老服回流活动界面
/// </summary>
public class PageestBackBenefits : ChildTweenPage
{

    /// <summary>
    /// 老服回流活动的context
    /// </summary>
    private BackBenefitsContext backBenefitsContext;

    public override void OnAwake()
    {
        base.OnAwake();

        backBenefitsContext = new BackBenefitsContext();
        itemData.SetContext(backBenefitsContext);
    }

    public override void OnPreBringIn()
    {
        base.OnPreBringIn();

    }

    void Start()
    {

    }

    void Update()
    {

    }

}
