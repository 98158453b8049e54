using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scrolling log text. Sub-parts: the ScrollRect on this same object, and m_Text (set by the view
/// file), the Text that holds all the lines.
/// </summary>
public class TextScroller : MonoBehaviour
{
    public Text m_Text;

    public void AddNewTextLine(string line)
    {
        m_Text.text += line + "\n";
    }

    /// <summary>
    /// Appends str as it is (the caller adds its own line breaks); needClear empties the log first.
    /// </summary>
    public void AddTextCheckCanNewText(string str, bool needClear)
    {
        if (needClear)
        {
            m_Text.text = string.Empty;
        }
        m_Text.text += str;
    }

    public void MoveBottom()
    {
        GetComponent<ScrollRect>().verticalNormalizedPosition = 0;
    }
}
