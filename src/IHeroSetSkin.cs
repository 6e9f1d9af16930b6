/// <summary>
/// Declares SetSkinIcon taking an id and a flag; a call made through this interface that omits
/// isPvp passes false, because C# takes optional defaults from the declaration used at compile
/// time.
/// </summary>
public interface IHeroSetSkin
{
    void SetSkinIcon(string id, bool isHid, bool isPvp = false);
}
