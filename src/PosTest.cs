/*
 * Debug component that each frame records the object's position in several spaces: world, local,
 * screen, viewport, anchored, and relative to a target transform. It then moves the object to the
 * world point under the mouse and zeroes its local z.
 */
using DG.Tweening;
using UnityEngine;

public class PosTest : MonoBehaviour
{
    Transform mTrans;

    public Camera Camera;

    public Vector3 WorldPos;
    public Vector3 LocalPos;

    public Vector2 ViewPos;

    public Vector2 ScreenPos;

    public Vector3 AnPos;

    public Transform TargetTrans;
    public Vector3 RelativeWorldPos;
    public Vector3 RelativeLocalPos;
    public Vector2 RelativeMouseLocalPos;

    public Vector3 MousePos;
    public Vector3 WorldPos1;
    public Vector3 LocalPos1;

    public Vector2 ViewPos2;
    public Vector3 WorldPos2;
    public Vector2 LocalPos2;

    void Start()
    {
        mTrans = transform;
    }

    void Update()
    {
        WorldPos = mTrans.position;
        LocalPos = mTrans.localPosition;

        if (Camera != null)
        {
            ScreenPos = Camera.WorldToScreenPoint(WorldPos);
            ViewPos = Camera.WorldToViewportPoint(WorldPos);
        }

        if (mTrans.GetComponent<RectTransform>() != null)
        {
            AnPos = mTrans.GetComponent<RectTransform>().anchoredPosition3D;
        }

        if (TargetTrans != null)
        {
            //局部变世界
            RelativeWorldPos = TargetTrans.TransformPoint(mTrans.localPosition);
            //世界变局部
            RelativeLocalPos = mTrans.InverseTransformPoint(RelativeWorldPos);
        }

        MousePos = Input.mousePosition;
        // Unlike the guarded block above, this uses Camera unconditionally, so that field must be
        // set; the next line also needs mTrans.parent to be non-null.
        WorldPos1 = Camera.ScreenToWorldPoint(MousePos);
        LocalPos1 = mTrans.parent.InverseTransformPoint(WorldPos1);
        // Mouse pixels divided by screen size, then clamped, give 0..1 viewport coordinates. For
        // example, (960, 540) on a 1920×1080 screen gives (0.5, 0.5).
        ViewPos2 = new Vector2(Mathf.Clamp01(MousePos.x / Screen.width), Mathf.Clamp01(MousePos.y / Screen.height));
        WorldPos2 = Camera.ViewportToWorldPoint(ViewPos2);

        // Camera.ScreenToWorldPoint() 返回的点是一个3D的空间坐标, 并且因为屏幕坐标是2D的，所以要在Camera.ScreenToWorldPoint()函数要传的参数中推送一个3D问题。
        mTrans.position = Camera.ScreenToWorldPoint(MousePos);

        // Resetting local z after the move keeps the object in its parent's plane, whatever depth
        // ScreenToWorldPoint produced.
        Vector3 local = mTrans.localPosition;
        mTrans.localPosition = new Vector3(local.x, local.y, 0);

    }

}
