// Stand-in for Unity's immediate-mode GUI, GUILayout and Gizmos: nothing is drawn; a GUILayout button answers true in the frame
// after the player clicks its label (OnGUI runs each frame after LateUpdate).
namespace UnityEngine
{
    public static class GUI
    {
        public static bool Button(Rect position, string text) { return false; }
        public static string TextField(Rect position, string text) { return text; }
        public static string TextArea(Rect position, string text) { return text; }
    }

    public static class GUILayout
    {
        static string s_Pressed, s_Next;

        public static bool Button(string text) { return text == s_Pressed; }

        /// <summary>The player touches the button of this label: the next frame's OnGUI sees it pressed.</summary>
        public static void Press(string text) { s_Next = text; }

        internal static void EndFrame() { s_Pressed = s_Next; s_Next = null; }
    }

    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawRay(Vector3 from, Vector3 direction) { }
        public static void DrawCube(Vector3 center, Vector3 size) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }
}
