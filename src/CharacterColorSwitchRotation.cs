using UnityEngine;

/// <summary>
/// For character color switch rotation "out of the box", 
/// without any previous state, without integration of anything else.
/// </summary>
public class CharacterColorSwitchRotation : MonoBehaviour
{
    public PlayerColor _playerColor;
    private float _targetRotationY;
    public float _smooth = 8f;

    void Awake () 
	{
        // Subscribed in Awake and never removed, so the handler outlives disabling of this
        // component.
        Check.Null(_playerColor);
        _playerColor.PlayerColorDidChangeEvent += HandlePlayerColorDidChangeEvent;
    }

    void Update () 
	{
        Vector3 currentRotation = transform.eulerAngles;
        currentRotation.y = Mathf.Lerp(currentRotation.y, _targetRotationY, Time.deltaTime * _smooth);
        transform.eulerAngles = currentRotation;
	}

    private void HandlePlayerColorDidChangeEvent(ChameleonColor chameleonColor, bool initialChange)
    {
        // Each change alternates the target between nearly 360 and nearly 0, so the lerp spins
        // through about half a turn or more each time; exact 0 and 360 are avoided since they are
        // the same angle.
        if (_targetRotationY < 180)
        {
            _targetRotationY = 359.9f;
        }
        else
        {
            _targetRotationY = 0.1f;
        }
    }
}
