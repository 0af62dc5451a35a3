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
        public Texture2D(int width, int height) { _width = width; _height = height; }
    }

    public struct RenderBuffer
    {
        internal RenderTexture texture;
    }

    public class RenderTexture : Texture
    {
        RenderTexture() { }
        public RenderTexture(int width, int height, int depth) { _width = width; _height = height; }

        public RenderBuffer colorBuffer => new RenderBuffer { texture = this };
        public RenderBuffer depthBuffer => new RenderBuffer { texture = this };

        public static RenderTexture GetTemporary(int width, int height, int depthBuffer = 0) => new RenderTexture(width, height, depthBuffer);
        public static void ReleaseTemporary(RenderTexture temp) { }
    }

    public sealed class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { name = texture.name, texture = texture, rect = rect };
    }
}
