/*
 * On a mouse click or the start of the first touch, takes the world point under the pointer as the
 * target. Each frame it then eases the object toward that point with SmoothDamp, stopping once it
 * is within 0.1 units in x and y.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class SmoothDampTest : MonoBehaviour
{
    Transform mTrans;

    public Camera camera;

    public Vector3 currentVelocity = Vector3.one;
    public float smoothTime = 2f;
    private Vector3 mTragetV3 = Vector3.zero;
    private bool mIsMoveEnd = true;

    // Use this for initialization
    void Start()
    {
        mTrans = transform;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0) || (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began))
        {
            mTragetV3 = camera.ScreenToWorldPoint(Input.mousePosition);
            currentVelocity = Vector3.Normalize(new Vector2(mTragetV3.x, mTragetV3.y) - new Vector2(mTrans.position.x, mTrans.position.y));
            mIsMoveEnd = false;
        }

        if (mIsMoveEnd) return;

        // z is held at 86 while x and y ease in. The stop test below compares only x and y,
        // because converting to Vector2 drops z.
        mTrans.position = Vector3.SmoothDamp(mTrans.position, new Vector3(mTragetV3.x, mTragetV3.y, 86f), ref currentVelocity, smoothTime);
        if (Vector2.Distance(mTrans.position, new Vector2(mTragetV3.x, mTragetV3.y)) <= 0.1f)
        {
            mIsMoveEnd = true;
        }

    }
}
