/// <summary>
/// Listens for "ShowMidasReward" messages and plays a tween over the box whose id comes with each
/// message, labeled with the reward name and count.
/// </summary>
public class MidasRewardPanel : UnityEngine.MonoBehaviour
{
    public UIPlayTween playTween;
    public UILabel label;
    public UISprite iconSprite;
    public PageMidas pageMidas;
    public void Awake()
    {
        Messenger<string, int, string>.AddListener("ShowMidasReward", new System.Action<string, int, string>(this.Play));
    }
    private void OnDestroy()
    {
        // Removes the same listener on destroy so messages no longer reach a destroyed panel.
        Messenger<string, int, string>.RemoveListener("ShowMidasReward", new System.Action<string, int, string>(this.Play));
    }
    private void Play(string cid, int count, string boxId)
    {
        this.playTween.resetOnPlay = true;
        UnityEngine.Transform box = this.pageMidas.GetBox(boxId);
        // Takes the box's x and y but keeps its own z.
        base.transform.position = new UnityEngine.Vector3(box.position.x, box.position.y, base.transform.position.z);
        string iconByDataId = Tools.GetIconByDataId(cid);
        string nameByDataId = Tools.GetNameByDataId(cid);
        // Label reads name, "+" and count, such as "Gold+3".
        this.label.text = nameByDataId + "+" + count;
        this.iconSprite.spriteName = iconByDataId;
        this.playTween.Play(true);
    }
}
