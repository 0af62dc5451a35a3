/*
 * Formats elapsed time as a zero-padded seconds.hundredths string for the top bar, and hides or
 * shows the time text and its icon together.
 */
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using ExtensionMethods;

public class HUDTopBar : MonoBehaviour
{
    public Text _timeText;
    public RawImage _timeImage;

    private StringBuilder _stringBuilder;
    private float _bestTime;
    private bool _hide;

    public float ElapsedTime
    {
        set
        {
            // Rounded to hundredths first, so 0.996 carries into the seconds and shows "01.00".
            int hundredths = Mathf.RoundToInt(value * 100);
            // For example, 7.049 gives 705 hundredths, 7 seconds and a remainder of 5, shown as
            // "07.05"; seconds above 99 simply get more digits.
            int intSeconds = hundredths / 100;

            // The same builder is cleared and reused on every set instead of being reallocated.
            _stringBuilder.Remove(0, _stringBuilder.Length);

            if (intSeconds < 10)
            {
                _stringBuilder.Append("0");
            }

            _stringBuilder.AppendNumber(intSeconds);
            _stringBuilder.Append(".");

            int restOfSeconds = hundredths % 100;
            if (restOfSeconds < 10)
            {
                _stringBuilder.Append("0");
            }

            _stringBuilder.AppendNumber(restOfSeconds);

            _timeText.text = _stringBuilder.ToString();
        }
    }

    public bool Hide
    {
        set
        {
            _hide = value;
            RefreshHiden();
        }
    }

    void Awake()
    {
        _stringBuilder = new StringBuilder();
        _stringBuilder.Capacity = 15;

        Check.Null(_timeText);
        Check.Null(_timeImage);
    }

    /// <summary>
    /// Both elements follow one flag, so they can't get out of step.
    /// </summary>
    private void RefreshHiden()
    {
        _timeText.enabled = !_hide;
        _timeImage.enabled = !_hide;
    }
}
