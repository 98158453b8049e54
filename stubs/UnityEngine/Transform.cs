// Plain stand-in of the Unity engine for this .NET build: the transform hierarchy (no rotation) and the
// RectTransform of UI objects, whose anchoredPosition is its local position.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        [SerializeField] Vector3 m_LocalPosition;
        [SerializeField] Vector3 m_LocalScale = Vector3.one;
        [SerializeField] Vector3 m_LocalEulerAngles;   // kept only: positions ignore rotation
        [NonSerialized] internal Transform mParent;
        [NonSerialized] internal readonly List<Transform> mChildren = new List<Transform>();

        public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }
        public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }
        public Vector3 localEulerAngles { get { return m_LocalEulerAngles; } set { m_LocalEulerAngles = value; } }
        public int childCount { get { return mChildren.Count; } }
        public Transform GetChild(int index) { return mChildren[index]; }

        public void SetSiblingIndex(int index)
        {
            if ((object)mParent == null) return;
            mParent.mChildren.Remove(this);
            mParent.mChildren.Insert(Mathf.Clamp(index, 0, mParent.mChildren.Count), this);
            FrameLoop.Dirty = true;
        }

        public Transform parent
        {
            get { return mParent; }
            set { SetParent(value, true); }
        }

        /// <summary>
        /// Private here; public in Unity.
        /// </summary>
        Vector3 lossyScale
        {
            get { return (object)mParent == null ? m_LocalScale : Vector3.Scale(mParent.lossyScale, m_LocalScale); }
        }

        public Vector3 position
        {
            get { return (object)mParent == null ? m_LocalPosition : mParent.TransformPoint(m_LocalPosition); }
            set { m_LocalPosition = (object)mParent == null ? value : mParent.InverseTransformPoint(value); }
        }

        public Vector3 TransformPoint(Vector3 p)
        {
            return position + Vector3.Scale(lossyScale, p);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 d = p - position, s = lossyScale;
            return new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
        }

        public void SetParent(Transform p)
        {
            SetParent(p, true);
        }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 worldPos = position, worldScale = lossyScale;
            if ((object)mParent != null) mParent.mChildren.Remove(this);
            else FrameLoop.sRoots.Remove(gameObject);
            mParent = p;
            if ((object)p != null) p.mChildren.Add(this);
            else if (!gameObject.mPrefab) FrameLoop.sRoots.Add(gameObject);
            if (worldPositionStays)
            {
                position = worldPos;
                Vector3 ps = (object)p == null ? Vector3.one : p.lossyScale;
                m_LocalScale = new Vector3(ps.x == 0 ? 0 : worldScale.x / ps.x, ps.y == 0 ? 0 : worldScale.y / ps.y, ps.z == 0 ? 0 : worldScale.z / ps.z);
            }
            FrameLoop.Dirty = true;
            FrameLoop.Wake(gameObject);
        }
    }

    public sealed class RectTransform : Transform
    {
        public enum Edge { Left, Right, Top, Bottom }

        [SerializeField] Vector2 m_SizeDelta;
        [SerializeField] Vector2 m_Pivot = new Vector2(0.5f, 0.5f);
        [SerializeField] Vector2 m_AnchorMin = new Vector2(0.5f, 0.5f);
        [SerializeField] Vector2 m_AnchorMax = new Vector2(0.5f, 0.5f);

        public Vector2 sizeDelta { get { return m_SizeDelta; } set { m_SizeDelta = value; } }
        public Vector2 pivot { get { return m_Pivot; } set { m_Pivot = value; } }
        public Vector2 anchorMin { get { return m_AnchorMin; } set { m_AnchorMin = value; } }
        public Vector2 anchorMax { get { return m_AnchorMax; } set { m_AnchorMax = value; } }

        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        public Vector3 anchoredPosition3D { get { return localPosition; } set { localPosition = value; } }

        // The local rect around the pivot.
        public Rect rect
        {
            // Size is sizeDelta alone; Unity adds the parent's size times (anchorMax - anchorMin),
            // so stretched anchors give a different rect.
            get { return new Rect(-m_Pivot.x * m_SizeDelta.x, -m_Pivot.y * m_SizeDelta.y, m_SizeDelta.x, m_SizeDelta.y); }
        }

        public Vector2 offsetMin
        {
            get { return anchoredPosition - Vector2.Scale(m_SizeDelta, m_Pivot); }
            set { Vector2 max = offsetMax; m_SizeDelta = max - value; anchoredPosition = value + Vector2.Scale(m_SizeDelta, m_Pivot); }
        }

        public Vector2 offsetMax
        {
            get { return anchoredPosition + Vector2.Scale(m_SizeDelta, Vector2.one - m_Pivot); }
            set { Vector2 min = offsetMin; m_SizeDelta = value - min; anchoredPosition = min + Vector2.Scale(m_SizeDelta, m_Pivot); }
        }

        // Places this rect at inset from the given edge of the parent's rect, with the given size along that axis.
        public void SetInsetAndSizeFromParentEdge(Edge edge, float inset, float size)
        {
            RectTransform p = parent as RectTransform;
            Rect pr = (object)p == null ? new Rect() : p.rect;
            Vector2 pos = anchoredPosition;
            // Anchors stay as they are; Unity also moves both anchors to the chosen edge.
            if (edge == Edge.Left || edge == Edge.Right)
            {
                m_SizeDelta.x = size;
                pos.x = edge == Edge.Left ? pr.xMin + inset + size * m_Pivot.x : pr.xMax - inset - size * (1 - m_Pivot.x);
            }
            else
            {
                m_SizeDelta.y = size;
                pos.y = edge == Edge.Bottom ? pr.yMin + inset + size * m_Pivot.y : pr.yMax - inset - size * (1 - m_Pivot.y);
            }
            anchoredPosition = pos;
        }
    }
}
