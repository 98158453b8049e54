using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Button of an irregular shape (lobby buildings). Sub-part set by the view file: TextBtn (its label Text).
/// </summary>
public class IrregularButton : Button
{
    public Text TextBtn;
}
