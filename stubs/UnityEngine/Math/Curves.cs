// Stand-in for Unity's Keyframe and AnimationCurve (the code only names the types).
namespace UnityEngine
{
    public struct Keyframe { }

    public class AnimationCurve { }
}
