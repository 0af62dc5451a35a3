// Stand-in for Unity's Graphics, GL, Gizmos and GUI: drawing calls draw nothing, GUI controls answer the pointer (a touch), and OnGUI runs once a frame after the cameras render.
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
        // A slider held inside its rect takes the value at the pointer's x across it.
        public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue) =>
            Held(position, false, out float x) ? Mathf.Lerp(leftValue, rightValue, (x - position.x) / position.width) : value;
        // A press when the pointer goes down inside the rect; a repeat button while it is held there.
        public static bool Button(Rect position, string text) => Held(position, true, out _);
        public static bool RepeatButton(Rect position, string text) => Held(position, false, out _);

        // The pointer is a touch (the mouse, as Unity simulates it), in GUI coordinates: y from the top.
        static bool Held(Rect r, bool justDown, out float x)
        {
            foreach (var t in Input.touches)
            {
                x = t.position.x;
                float y = Screen.height - t.position.y;
                if (t.phase != TouchPhase.Ended && (!justDown || t.phase == TouchPhase.Began)
                    && x >= r.x && x < r.x + r.width && y >= r.y && y < r.y + r.height) return true;
            }
            x = 0f;
            return false;
        }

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
