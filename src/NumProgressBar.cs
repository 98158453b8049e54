using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Bar with a value text and a name text. Sub-parts set by the view file: m_Bar (the fill, scaled
/// along x), m_ValueText, m_NameText (Text).
/// </summary>
public class NumProgressBar : MonoBehaviour
{
    public Transform m_Bar;
    public Text m_ValueText;
    public Text m_NameText;
    /// <summary>
    /// The fill last shown, 0..1.
    /// </summary>
    public float Value;

    /// <summary>
    /// A null text leaves that label as it is.
    /// </summary>
    public void Fresh(float pct, string valueText = null, string nameText = null)
    {
        Value = Mathf.Clamp01(pct);
        m_Bar.localScale = new Vector3(Value, 1, 1);
        if (valueText != null)
        {
            m_ValueText.text = valueText;
        }
        if (nameText != null)
        {
            m_NameText.text = nameText;
        }
    }
}
