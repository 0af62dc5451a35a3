/*
 * Colors the words of a two- or three-word label with two alternating colors using rich-text tags;
 * any other word count is shown unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class DoubleColorText : MonoBehaviour
{
    private Text _text;
    public Color _color0 = Color.red;
    public Color _color1 = Color.black;

    public string Text
    {
        // Returns the markup, not the plain text that was set.
        get => _text.text;
        set
        {
            // Splits on single spaces, so with the default colors "Best Time" becomes
            // "<color=#FF0000>Best</color> <color=#000000>Time</color>". A double space yields an
            // empty word and changes the count, and a null value throws here.
            string[] split = value.Split(' ');
            if (split.Length == 2)
            {
                _text.text = string.Format("<color=#{0}>{1}</color> <color=#{2}>{3}</color>", ColorUtility.ToHtmlStringRGB(_color0), split[0], ColorUtility.ToHtmlStringRGB(_color1), split[1]);
            }
            else if (split.Length == 3)
            {
                _text.text = string.Format("<color=#{0}>{1}</color> <color=#{2}>{3}</color> <color=#{4}>{5}</color>", ColorUtility.ToHtmlStringRGB(_color0), split[0], ColorUtility.ToHtmlStringRGB(_color1), split[1], ColorUtility.ToHtmlStringRGB(_color0), split[2]);
            }
            else
            {
                _text.text = value;
            }
        }
    }

    void Awake()
    {
        _text = GetComponent<Text>();
    }
}
