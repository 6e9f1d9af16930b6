// Stand-in for UnityEngine.Object (Unity is not rebuilt; see README).
namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }
    }
}
