using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Would lift root above a mobile on-screen keyboard while one of the fields is edited; there is no
/// such keyboard here, so it only keeps what was registered. No sub-parts.
/// </summary>
public class WindowAdaptMobileKeyBoard : MonoBehaviour
{
    private GameObject mRoot;
    private InputField[] mInputFields;

    public void Register(GameObject root, params InputField[] inputFields)
    {
        mRoot = root;
        mInputFields = inputFields;
    }
}
