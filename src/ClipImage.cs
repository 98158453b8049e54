using UnityEngine.UI;

/// <summary>
/// Image drawn clipped to a shape (hero portrait); headless it is a plain Image. No sub-parts.
/// </summary>
public class ClipImage : Image
{
}
