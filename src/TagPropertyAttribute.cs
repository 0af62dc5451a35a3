using UnityEngine;

/// <summary>
/// Marks a string field that holds a tag name.
/// </summary>
public class TagPropertyAttribute : PropertyAttribute {
}
