/*
 * Base for a UI element that follows the pointer while dragged and can tween to a target before
 * hiding. Init must run first, since every other method uses mTrans. BeginDrag shows it on the top
 * lobby layer and Update tracks the pointer until EndDrag. SetMoveAni sets IsMoving, which blocks
 * BeginDrag, EndDrag and pointer tracking until the tween completes or Reset runs.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using DG.Tweening;

public class DragCursorItemBase : MonoBehaviour
{
    public Transform mTrans;
    public bool IsDrag { get; private set; }
    public bool IsMoving;
    private Tweener mMoveTweener;

    private Vector3 mConvertV3 = Vector3.zero;

    public void Init()
    {
        mTrans = transform;
    }

    /// <summary>
    /// The tween is killed, not completed, so its callback does not run; IsMoving is cleared here
    /// so BeginDrag and EndDrag work again.
    /// </summary>
    public void Reset()
    {
        mTrans.gameObject.SetActive(false);
        if (mMoveTweener != null)
            mMoveTweener.Kill();
        mMoveTweener = null;
        IsMoving = false;
    }

    public void BeginDrag(Transform beginTrans, WinName winName)
    {
        if (IsMoving)
            return;
        mTrans.gameObject.SetActive(true);
        UIRootMgr.Instance.SetRootInTopLobby(winName, mTrans, true);
        mTrans.localPosition = beginTrans.GetRelativeLocalPos(mTrans);
        IsDrag = true;
    }

    /// <summary>
    /// Both the start point and the target are expressed in mTrans's parent space, so the tween
    /// runs in local coordinates. The Vector2 cast drops the target's Z. IsMoving is cleared only
    /// in the completion callback, after onMoveEnd has run.
    /// </summary>
    public void SetMoveAni(Transform beginTrans, Transform targetTrans, float duration, UnityAction onMoveEnd = null)//动画结束后 关闭时被拉动对象的active
    {
        IsMoving = true;
        mTrans.localPosition = beginTrans.GetRelativeLocalPos(mTrans);
        var convertV3 = targetTrans.position;
        var targetPos = (Vector2)mTrans.parent.InverseTransformPoint(convertV3);
        mMoveTweener = mTrans.DOLocalMove(targetPos, duration).OnComplete(() =>
          {
              mTrans.gameObject.SetActive(false);
              if (onMoveEnd != null)
                  onMoveEnd();
              IsMoving = false;
          });
        mTrans.gameObject.SetActive(true);
    }

    public void EndDrag()
    {
        if (IsMoving)
            return;
        mTrans.gameObject.SetActive(false);
        IsDrag = false;
    }

    void Update()
    {
        if (IsDrag && !IsMoving)
        {
            // The world position is set first and localPosition is then rewritten from x and y
            // only. mConvertV3.z is never changed from 0, so the cursor's local Z stays 0 and it
            // stays flat on its parent's plane.
            mTrans.position = UIRootMgr.Instance.MyUICam.ScreenToWorldPoint(Input.mousePosition);
            var curPos = mTrans.localPosition;
            mConvertV3.x = curPos.x;
            mConvertV3.y = curPos.y;
            mTrans.localPosition = mConvertV3;
        }
    }
}
