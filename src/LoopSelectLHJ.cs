/// <summary>
/// Sets each pooled item's sprite to a two-digit "icon_lb" name taken from its index.
/// </summary>
public class LoopSelectLHJ : LoopSelect
{
    protected override void UpdateItems()
    {
        for (int i = 0; i < infos.Length; i++)
        {
            childs[i] = infos[i].gameObject;
            UISprite component = infos[i].transform.Find("Sprite").GetComponent<UISprite>();
            // Indices above 10 drop by 10, so index 13 gives "icon_lb03".
            component.spriteName = string.Format("icon_lb{0:D2}", (!(infos[i].index > 10)) ? infos[i].index : (infos[i].index - 10));
        }
    }
}
