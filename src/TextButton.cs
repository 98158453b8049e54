using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Button with a label. Sub-part set by the view file: TextBtn (its label Text).
/// </summary>
public class TextButton : Button
{
    public Text TextBtn;

    /// <summary>
    /// Switches clicking and the label colour together.
    /// </summary>
    public bool Enabled
    {
        get { return interactable; }
        set
        {
            interactable = value;
            TextBtn.color = value ? TUtility.Color_Btn_Enable : TUtility.Color_Text_Disable;
        }
    }
}
