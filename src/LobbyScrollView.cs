using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The lobby's scrolling scene. Sub-part: ScrollView = the ScrollRect on this same object.
/// </summary>
public class LobbyScrollView : MonoBehaviour
{
    public ScrollRect ScrollView { get { return GetComponent<ScrollRect>(); } }
}
