using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Image that declares its own sprite setter (the ILRuntime binding looks it up on this type). No sub-parts.
/// </summary>
public class BaseImage : Image
{
    public new Sprite sprite
    {
        get { return base.sprite; }
        set { base.sprite = value; }
    }
}
