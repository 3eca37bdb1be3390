using UnityEngine;

/// <summary>
/// Shows a field in the inspector without letting it be edited; its drawer is editor-only.
/// </summary>
public class ReadOnlyAttribute : PropertyAttribute {
}
