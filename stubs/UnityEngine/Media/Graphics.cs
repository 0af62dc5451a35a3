// Stand-in for Unity's Graphics, GL, Gizmos and GUI: drawing calls draw nothing, GUI controls return the value given, and OnGUI runs once a frame after the cameras render.
using System.Linq;

namespace UnityEngine
{
    public static class Graphics
    {
        public static void Blit(Texture source, RenderTexture dest, Material mat, int pass) { }
        public static void SetRenderTarget(RenderTexture rt) { }
    }

    public static class GL
    {
        public static void Clear(bool clearDepth, bool clearColor, Color backgroundColor) { }
    }

    public static class Gizmos
    {
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }

    public static class GUI
    {
        public static void Label(Rect position, string text) { }
        public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue) => value;
        public static bool Button(Rect position, string text) => false;
        public static bool RepeatButton(Rect position, string text) => false;

        // OnGUI goes to each object with an enabled, started script that has one.
        internal static void Repaint()
        {
            var objects = Engine.Components<MonoBehaviour>()
                .Where(b => b.enabled && b.started && Engine.FindMethod(b.GetType(), "OnGUI", 0) != null)
                .Select(b => b.gameObject).Distinct().ToArray();
            foreach (var go in objects) Engine.Send(go, "OnGUI", null);
        }
    }
}
