using UnityEngine;

/// <summary>
/// Places its active direct children in rows of ConstraintCount cells of CellSize, from the top left.
/// No sub-parts; the two fields may be set by the view file.
/// </summary>
public class CustomGridLayout : MonoBehaviour
{
    public Vector2 CellSize = new Vector2(100, 100);
    public int ConstraintCount = 2;

    public void Reset()
    {
        int n = 0;
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            if (child.gameObject.activeSelf)
            {
                child.localPosition = new Vector3(n % ConstraintCount * CellSize.x, -(n / ConstraintCount) * CellSize.y, 0);
                n++;
            }
        }
    }
}
