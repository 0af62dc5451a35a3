/*
 * Tints the chameleon material red or blue to follow the player's color. Awake derives the two
 * tints once from the red and blue materials using _colorValue, then applies the current color.
 * After that, every PlayerColor change reapplies the tint.
 */
using UnityEngine;
using ExtensionMethods;

public class CharacterColors : MonoBehaviour
{
    public Material _redMaterial;
    public Material _blueMaterial;
    public PlayerColor _playerColor;
    public Material _chameleonMaterial;

    private Color _redColor;
    private Color _blueColor;
    public float _colorValue = 0.7f;

    void Awake()
    {
        Check.Null(_redMaterial);
        Check.Null(_blueMaterial);
        Check.Null(_playerColor);
        Check.Null(_chameleonMaterial);

        _redColor = _redMaterial.color.ColorWithValue(_colorValue);
        _blueColor = _blueMaterial.color.ColorWithValue(_colorValue);

        UpdateMaterialColor(_playerColor.CurrentColor);

        _playerColor.PlayerColorDidChangeEvent += HandlePlayerColorDidChangeEvent;
    }

    private void HandlePlayerColorDidChangeEvent(ChameleonColor chameleonColor, bool initialChange)
    {
        UpdateMaterialColor(chameleonColor);
    }

    private void UpdateMaterialColor(ChameleonColor chameleonColor)
    {
        // Any color other than Blue, including Undefined, selects the red tint.
        _chameleonMaterial.color = (chameleonColor == ChameleonColor.Blue) ? (_blueColor) : (_redColor);
    }
}
