/*
 * Holds a transform together with another transform passed in at construction and stored as
 * OriginParent.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using DG.Tweening;

public class SetTopTrans
{
    public Transform MyTrans;
    public Transform OriginParent;
    public SetTopTrans(Transform myTrans,Transform parentTrans)
    {
        MyTrans = myTrans;
        OriginParent = parentTrans;
    }
}
