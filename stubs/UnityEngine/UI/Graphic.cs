// Stand-in for Unity's UI Graphic, Text, Image and RawImage: they hold what is drawn, nothing is rendered.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        string _text = string.Empty;

        // A null text shows nothing.
        public string text { get => _text; set => _text = value ?? string.Empty; }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }

    public class RawImage : Graphic
    {
    }
}
