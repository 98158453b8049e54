using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Hp bar of a battle role (the caller's CheckAddComponent finds the one the view file lists). Sub-parts
/// set by the view file: m_Bar (the fill, scaled along x), m_ValueText, m_NameText (Text).
/// </summary>
public class NumScrollTool : MonoBehaviour
{
    public Transform m_Bar;
    public Text m_ValueText;
    public Text m_NameText;

    public void Fresh(float pct, string valueText, string nameText)
    {
        m_Bar.localScale = new Vector3(Mathf.Clamp01(pct), 1, 1);
        m_ValueText.text = valueText;
        m_NameText.text = nameText;
    }
}
