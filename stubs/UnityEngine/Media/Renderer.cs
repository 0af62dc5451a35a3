// Stand-in for Unity's Renderer, MeshRenderer, MeshFilter and Mesh: they hold materials and geometry and draw nothing; a renderer is visible from its first frame while enabled.
using System.Linq;

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off, On }
}

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial;
        public Rendering.ShadowCastingMode shadowCastingMode = Rendering.ShadowCastingMode.On;
        public bool receiveShadows = true;
        [System.NonSerialized] bool _visible;
        [System.NonSerialized] int _lastFrame;

        // After LateUpdate each frame: an enabled renderer becomes visible on its first frame and again
        // when its object comes back after being inactive; a disabled one becomes invisible.
        internal override void EngineUpdate()
        {
            if (enabled && (!_visible || _lastFrame < Time.frameCount - 1))
            {
                _visible = true;
                gameObject.SendMessage("OnBecameVisible", SendMessageOptions.DontRequireReceiver);
            }
            else if (!enabled && _visible)
            {
                _visible = false;
                gameObject.SendMessage("OnBecameInvisible", SendMessageOptions.DontRequireReceiver);
            }
            _lastFrame = Time.frameCount;
        }
    }

    public class MeshRenderer : Renderer { }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public sealed class Mesh : Object
    {
        Vector3[] _vertices = new Vector3[0];
        int[] _triangles = new int[0];
        Color32[] _colors32 = new Color32[0];
        Vector2[] _uv = new Vector2[0];

        public Bounds bounds;
        // The mesh keeps its own copies, so later edits to the caller's arrays need another set.
        public Vector3[] vertices { get => _vertices.ToArray(); set => _vertices = value.ToArray(); }
        public int[] triangles { get => _triangles.ToArray(); set => _triangles = value.ToArray(); }
        public Color32[] colors32 { get => _colors32.ToArray(); set => _colors32 = value.ToArray(); }
        public Vector2[] uv { get => _uv.ToArray(); set => _uv = value.ToArray(); }
    }
}
