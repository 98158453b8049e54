using UnityEngine.UI;

/// <summary>
/// Invisible graphic that only catches (or, with raycastTarget off, lets through) pointer input. No sub-parts.
/// </summary>
public class Empty4Raycast : Graphic
{
}
