using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tab button with an enabled and a disabled look. Sub-parts set by the view file: TextEnable,
/// TextDisable, Text (Text), Enable (Image).
/// </summary>
public class TextureButton : Button
{
    public Text TextDisable;
    public Text TextEnable;
    public Image Enable;
    public Text Text;

    /// <summary>
    /// Enabled: clickable, showing Enable and TextEnable; disabled (the selected tab): TextDisable only.
    /// </summary>
    public void SetEnable(bool enable)
    {
        interactable = enable;
        Enable.gameObject.SetActive(enable);
        TextEnable.gameObject.SetActive(enable);
        TextDisable.gameObject.SetActive(!enable);
    }
}
