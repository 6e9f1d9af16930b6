/// <summary>
/// Helper object of the animation-signal data, handed to hotfix scripts.
/// </summary>
public class AnimationSignalUtil
{
}
