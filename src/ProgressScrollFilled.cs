using UnityEngine;

/// <summary>
/// A fill bar that is itself the fill: Fresh scales this object along x. No sub-parts.
/// </summary>
public class ProgressScrollFilled : MonoBehaviour
{
    public void Fresh(float pct)
    {
        transform.localScale = new Vector3(Mathf.Clamp01(pct), 1, 1);
    }
}
