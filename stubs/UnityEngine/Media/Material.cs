// Stand-in for Unity's Material and Shader: a material holds its colour, Shader holds property ids and global values; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        public Color color = Color.white;

        Material() { }
        public Material(Shader shader) { }

        // Nothing is drawn, so texture and vector properties are not kept.
        public void SetTexture(string name, Texture value) { }
        public void SetVector(int nameID, Vector4 value) { }
    }

    public sealed class Shader : Object
    {
        static readonly Dictionary<string, Shader> _shaders = new Dictionary<string, Shader>();
        static readonly Dictionary<string, int> _ids = new Dictionary<string, int>();
        static readonly Dictionary<int, object> _globals = new Dictionary<int, object>();

        Shader() { }

        /// <summary>A shader of that name (every name is found here).</summary>
        public static Shader Find(string name)
        {
            if (!_shaders.TryGetValue(name, out var s)) _shaders[name] = s = new Shader { name = name };
            return s;
        }

        public static int PropertyToID(string name)
        {
            if (!_ids.TryGetValue(name, out var id)) _ids[name] = id = _ids.Count + 1;
            return id;
        }

        public static void SetGlobalFloat(int nameID, float value) => _globals[nameID] = value;
        public static void SetGlobalFloat(string name, float value) => _globals[PropertyToID(name)] = value;
        public static void SetGlobalColor(string name, Color value) => _globals[PropertyToID(name)] = value;
        public static float GetGlobalFloat(string name) => _globals.TryGetValue(PropertyToID(name), out var v) && v is float f ? f : 0f;
    }
}
