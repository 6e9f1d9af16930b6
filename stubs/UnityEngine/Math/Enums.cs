// Stand-in for Unity's engine enums that the code names.
namespace UnityEngine
{
    public enum WrapMode { Default = 0, Once = 1, Loop = 2 }
    public enum Space { World = 0, Self = 1 }
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
    public enum AudioRolloffMode { Logarithmic = 0, Linear = 1, Custom = 2 }
    public enum QueueMode { CompleteOthers = 0 }
    public enum TextAnchor { UpperLeft = 0, UpperRight = 2 }
    public enum TextureWrapMode { Repeat = 0 }
    public enum NavMeshPathStatus { PathComplete = 0, PathInvalid = 2 }
    public enum KeyCode { Escape = 27, M = 109 }
}
