/*
 * Flips the player's color whenever this collider enters a trigger on the auto-switch gate layers.
 */
using UnityEngine;
using ExtensionMethods;

[RequireComponent(typeof(Collider2D))]
public class PlayerAutoSwitch : MonoBehaviour
{
    [SerializeField] private LayerMask _autoSwitchGateLayerMask;
    [SerializeField] private PlayerColor _playerColor;

    private void Awake()
    {
        Check.Null(GetComponent<Collider2D>());
        Check.LayerMask(_autoSwitchGateLayerMask);
        Check.Null(_playerColor);
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // Each entry flips the color once, so passing two gates in a row restores the original
        // color.
        if (_autoSwitchGateLayerMask.ContainsLayer(other.gameObject.layer))
        {
            _playerColor.SwitchColor();
        }
    }
}
