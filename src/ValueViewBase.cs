using UnityEngine;

/// <summary>
/// Named string values of a view (e.g. a typewriter's CharsPerSecond). Sub-parts: none; the view
/// file sets Keys and Values, two lists of the same length.
/// </summary>
public class ValueViewBase : MonoBehaviour
{
    public string[] Keys = new string[0];
    public string[] Values = new string[0];

    /// <summary>
    /// The value stored under key, or null when there is none.
    /// </summary>
    public string Getstring(string key)
    {
        for (int i = 0; i < Keys.Length; i++)
        {
            if (Keys[i] == key)
            {
                return Values[i];
            }
        }
        return null;
    }
}
