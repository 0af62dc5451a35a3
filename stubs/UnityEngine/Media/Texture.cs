// Stand-in for Unity's Texture, Texture2D, RenderTexture, RenderBuffer and Sprite: sizes and references, no pixels.
namespace UnityEngine
{
    public class Texture : Object
    {
        internal int _width, _height;
        public int width => _width;
        public int height => _height;
    }

    public class Texture2D : Texture
    {
        Texture2D() { }
    }

    public struct RenderBuffer { }

    public class RenderTexture : Texture
    {
        RenderTexture() { }
        public RenderTexture(int width, int height, int depth) { _width = width; _height = height; }

        public RenderBuffer colorBuffer => new RenderBuffer();
        public RenderBuffer depthBuffer => new RenderBuffer();

        /// <summary>
        /// Unlike Unity, nothing is pooled here: each call makes a new texture, the depth argument
        /// is dropped, and ReleaseTemporary does nothing.
        /// </summary>
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer = 0) => new RenderTexture(width, height, depthBuffer);
        public static void ReleaseTemporary(RenderTexture temp) { }
    }

    public sealed class Sprite : Object
    {
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { name = texture.name };
    }
}
