/// <summary>
/// Shows one box with a normal, disabled, PvP or boss icon and an optional reward. Awake starts it
/// with no reward, SetReward adds an icon, a count and a clickable collider, and SetPvp or SetBoss
/// clears the reward again.
/// </summary>
public class MidasBox : UnityEngine.MonoBehaviour
{
    public UISprite icon;
    public UISprite icon_disable;
    public UISprite rewardIcon;
    public UILabel countLabel;
    private string rewardId;
    private void Awake()
    {
        this.DisabelReward();
    }
    /// <summary>
    /// Turning off the BoxCollider stops presses while no reward is shown.
    /// </summary>
    private void DisabelReward()
    {
        this.rewardIcon.enabled = false;
        this.countLabel.enabled = false;
        this.gameObject.GetComponent<UnityEngine.BoxCollider>().enabled = false;
    }
    public void SetDisable(bool isDisable)
    {
        this.icon_disable.enabled = isDisable;
        this.icon.enabled = !isDisable;
    }
    public void SetActive()
    {
        this.icon.spriteName = PageMidas.icon_normal;
    }
    public void SetReward(string id, int count)
    {
        this.rewardId = id;
        this.rewardIcon.enabled = true;
        this.countLabel.enabled = true;
        this.gameObject.GetComponent<UnityEngine.BoxCollider>().enabled = true;
        this.rewardIcon.spriteName = Tools.GetIconByDataId(id);
        // Shows the count with an "x" prefix, such as "x5".
        this.countLabel.text = "x" + count;
    }
    public void SetPvp()
    {
        this.DisabelReward();
        this.icon.spriteName = PageMidas.icon_pvp;
    }
    public void SetBoss()
    {
        this.DisabelReward();
        this.icon.spriteName = PageMidas.icon_boss;
    }
    /// <summary>
    /// Shows a tip for the reward only while a reward icon is enabled, that is after SetReward and
    /// before SetPvp or SetBoss.
    /// </summary>
    public void OnPress()
    {
        if (this.rewardIcon.enabled)
        {
            MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(true, this.rewardId, PressDirection.Top, PressShowType.Custom, string.Empty);
        }
    }
}
