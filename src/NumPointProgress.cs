using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Bar showing cur/max. Sub-parts set by the view file: m_Bar (the fill, scaled along x),
/// m_ValueText, m_NameText (Text).
/// </summary>
public class NumPointProgress : MonoBehaviour
{
    public Transform m_Bar;
    public Text m_ValueText;
    public Text m_NameText;

    public void Fresh(int cur, int max, string label)
    {
        m_Bar.localScale = new Vector3(max > 0 ? Mathf.Clamp01((float)cur / max) : 0, 1, 1);
        m_ValueText.text = string.Format("{0}/{1}", cur, max);
        m_NameText.text = label;
    }
}
