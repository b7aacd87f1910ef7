// Stand-in for Unity's Transform and RectTransform: the parent/child hierarchy with position and scale (rotation is only stored).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space
    {
        World,
        Self
    }

    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 euler;

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;

        public Vector3 position
        {
            get
            {
                if (parentTransform is null)
                    return localPosition;
                // World position ignores every parent's rotation, so only offset and scale carry
                // down; Unity also rotates the local offset by the parents' rotations.
                return parentTransform.position + Vector3.Scale(parentTransform.lossyScale, localPosition);
            }
            set
            {
                if (parentTransform is null)
                    localPosition = value;
                else
                    localPosition = Divide(value - parentTransform.position, parentTransform.lossyScale);
            }
        }

        public Vector3 lossyScale
        {
            get
            {
                if (parentTransform is null)
                    return localScale;
                return Vector3.Scale(parentTransform.lossyScale, localScale);
            }
        }

        public Vector3 eulerAngles
        {
            get { return euler; }
            set { euler = new Vector3(WrapAngle(value.x), WrapAngle(value.y), WrapAngle(value.z)); }
        }

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value, true); }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public void SetParent(Transform newParent)
        {
            SetParent(newParent, true);
        }

        // worldPositionStays keeps the world position and world scale; otherwise the local values are kept.
        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            if (newParent is null && parentTransform is null)
                return;
            for (Transform t = newParent; !(t is null); t = t.parentTransform)
            {
                if (ReferenceEquals(t, this))
                {
                    Debug.LogError("SetParent: a transform cannot become a child of itself or its descendants.");
                    return;
                }
            }
            Vector3 worldPosition = position;
            Vector3 worldScale = lossyScale;
            Attach(newParent);
            if (worldPositionStays)
            {
                localScale = newParent is null ? worldScale : Divide(worldScale, newParent.lossyScale);
                position = worldPosition;
            }
            Engine.RefreshTree(gameObject);
        }

        // Moves this transform to the end of the new parent's children without changing local values or sending messages.
        internal void Attach(Transform newParent)
        {
            Detach();
            parentTransform = newParent;
            if (!(newParent is null))
                newParent.children.Add(this);
        }

        internal void Detach()
        {
            if (!(parentTransform is null))
                parentTransform.children.Remove(this);
            parentTransform = null;
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public int GetSiblingIndex()
        {
            if (!(parentTransform is null))
                return parentTransform.children.IndexOf(this);
            int index = 0;
            foreach (GameObject go in Engine.objects)
            {
                if (ReferenceEquals(go.transform, this))
                    return index;
                if (!go.destroyed && go.transform.parentTransform is null)
                    index++;
            }
            return 0;
        }

        public void Rotate(Vector3 eulers)
        {
            eulerAngles = euler + eulers;
        }

        public void Rotate(Vector3 eulers, Space relativeTo)
        {
            // relativeTo is ignored, unlike Unity, which turns about world axes for Space.World
            // and local axes for Space.Self. Both paths add the angles component by component,
            // which Unity's quaternion rotation does not do in general.
            Rotate(eulers);
        }

        public IEnumerator GetEnumerator()
        {
            // The loop runs over a snapshot, so children may be added or removed during a foreach;
            // Unity's enumerator reads the live child list by index.
            return children.ToArray().GetEnumerator();
        }

        static Vector3 Divide(Vector3 a, Vector3 b)
        {
            return new Vector3(b.x == 0f ? 0f : a.x / b.x, b.y == 0f ? 0f : a.y / b.y, b.z == 0f ? 0f : a.z / b.z);
        }

        static float WrapAngle(float angle)
        {
            angle %= 360f;
            return angle < 0f ? angle + 360f : angle;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);

        public Rect rect
        {
            // The rect is always sizeDelta centred on the origin, as if the pivot sat in the
            // middle and no anchors stretched; in Unity pivot and anchors change it.
            get { return new Rect(-sizeDelta.x / 2f, -sizeDelta.y / 2f, sizeDelta.x, sizeDelta.y); }
        }
    }
}
