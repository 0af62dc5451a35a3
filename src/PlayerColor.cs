/*
 * Holds the player's color, which alternates between Blue and Red, and the ground tag for each
 * color. Switches raise PlayerColorDidChangeEvent and restart TimeSinceLastColorSwitch.
 * FixedUpdate advances that timer only while it is non-negative, so -1 means there is no timed
 * switch.
 */
using System;
using UnityEngine;

/// <summary>
/// This class contains tags and stuff about Chameleon Color - blue and red.
/// There is a lot of stuff, that deals with tags and so on... 
/// </summary>
public class PlayerColor : MonoBehaviour 
{
    public event Action<ChameleonColor, bool> PlayerColorDidChangeEvent;

    [TagProperty]
    public string _redGroundTag;
    [TagProperty]
    public string _blueGroundTag;
    [TagProperty]
    public string _neutralGroundTag;

    private ChameleonColor _currentColor = ChameleonColor.Blue;
    public ChameleonColor CurrentColor
    {
        get { return _currentColor; }
    }

    public float TimeSinceLastColorSwitch { get; private set; }

    private void Awake()
    {
        Check.String(_redGroundTag);
        Check.String(_blueGroundTag);
        Check.String(_neutralGroundTag);

        TimeSinceLastColorSwitch = -1f;
    }

    private void FixedUpdate()
    {
        if (TimeSinceLastColorSwitch >= 0)
        {
            TimeSinceLastColorSwitch += Time.fixedDeltaTime;
        }
    }

    public void SwitchColor()
    {
        SwitchColor(false);
    }

    public void SetColor(ChameleonColor color)
    {
        if (_currentColor == color)
        {
            return;
        }
        // Because only two colors alternate, one flip reaches a Red or Blue target. The timer then
        // returns to -1, so this setup change does not count as a recent switch.
        SwitchColor(true);
        TimeSinceLastColorSwitch = -1f;
    }

    private void SwitchColor(bool initialChange)
    {
        _currentColor = (_currentColor == ChameleonColor.Blue) ? (ChameleonColor.Red) : (ChameleonColor.Blue);
        if (PlayerColorDidChangeEvent != null)
        {
            // The event is raised before the timer resets, so handlers reading
            // TimeSinceLastColorSwitch see the time since the previous switch.
            PlayerColorDidChangeEvent(_currentColor, initialChange);
        }
        TimeSinceLastColorSwitch = 0f;
    }
    
    public bool DoesTagMatchesPlayerColor(string tag)
    {
        if (tag == null)
        {
            return false;
        }
        // Neutral ground matches either color, and a null tag never matches.
        return (tag == _neutralGroundTag) || (tag == _redGroundTag && _currentColor == ChameleonColor.Red) || (tag == _blueGroundTag && _currentColor == ChameleonColor.Blue);
    }

    public bool TagIsNotAColorTag(string tag)
    {
        return tag == null || (tag != _neutralGroundTag && tag != _redGroundTag && tag != _blueGroundTag);
    }

    public ChameleonColor ColorForTag(string tag)
    {
        if (tag == _blueGroundTag)
        {
            return ChameleonColor.Blue;  
        }
        if (tag == _redGroundTag)
        {
            return ChameleonColor.Red;
        }
        // The neutral tag and any unknown tag map to Undefined.
        return ChameleonColor.Undefined;
    }
}
