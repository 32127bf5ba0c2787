// A stand-in for the Unity engine, not the engine: a Transform hierarchy with local and world values.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform parentRaw;
        internal readonly List<Transform> children = new List<Transform>();
        internal Vector3 localPositionRaw;
        internal Quaternion localRotationRaw = new Quaternion(0, 0, 0, 1);
        internal Vector3 localScaleRaw = new Vector3(1, 1, 1);

        public Vector3 localPosition { get => localPositionRaw; set => localPositionRaw = value; }
        public Quaternion localRotation { get => localRotationRaw; set => localRotationRaw = value; }
        public Vector3 localScale { get => localScaleRaw; set => localScaleRaw = value; }

        public Vector3 localEulerAngles
        {
            get => localRotationRaw.eulerAngles;
            set => localRotationRaw = Quaternion.Euler(value);
        }

        public Vector3 eulerAngles
        {
            get => rotation.eulerAngles;
            set => rotation = Quaternion.Euler(value);
        }

        public Vector3 position
        {
            get => parentRaw == null ? localPositionRaw : parentRaw.TransformPoint(localPositionRaw);
            set => localPositionRaw = parentRaw == null ? value : parentRaw.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => parentRaw == null ? localRotationRaw : parentRaw.rotation * localRotationRaw;
            set => localRotationRaw = parentRaw == null ? value : Quaternion.Inverse(parentRaw.rotation) * value;
        }

        /// <summary>
        /// Multiplies the local scales up the parent chain axis by axis, ignoring rotation; Unity
        /// derives it from the world matrix, so the two differ under a turned parent with uneven
        /// scale.
        /// </summary>
        internal Vector3 lossyScale
        {
            get
            {
                Vector3 s = localScaleRaw;
                for (Transform t = parentRaw; t != null; t = t.parentRaw) s = Vector3.Scale(s, t.localScaleRaw);
                return s;
            }
        }

        public Vector3 right
        {
            get => rotation * new Vector3(1, 0, 0);
            // The setter turns only about z, from the value's x and y; Unity uses a rotation from
            // the x axis to the value, which can also tilt out of the plane. The up setter does
            // the same from the y axis.
            set => rotation = Quaternion.Euler(0, 0, Mathf.Atan2(value.y, value.x) * Mathf.Rad2Deg);
        }

        public Vector3 up
        {
            get => rotation * new Vector3(0, 1, 0);
            set => rotation = Quaternion.Euler(0, 0, Mathf.Atan2(value.y, value.x) * Mathf.Rad2Deg - 90);
        }

        public Transform parent
        {
            get => parentRaw;
            set
            {
                Vector3 worldPosition = position;
                Quaternion worldRotation = rotation;
                Vector3 worldScale = lossyScale;
                SetParentRaw(value);
                Vector3 parentScale = value == null ? new Vector3(1, 1, 1) : value.lossyScale;
                localScaleRaw = new Vector3(Divide(worldScale.x, parentScale.x), Divide(worldScale.y, parentScale.y), Divide(worldScale.z, parentScale.z));
                position = worldPosition;
                rotation = worldRotation;
                World.Refresh(gameObject);
            }
        }

        static float Divide(float a, float b) => b == 0 ? 0 : a / b;

        internal void SetParentRaw(Transform value)
        {
            parentRaw?.children.Remove(this);
            parentRaw = value;
            value?.children.Add(this);
        }

        internal Vector3 TransformPoint(Vector3 point)
        {
            Vector3 p = localPositionRaw + localRotationRaw * Vector3.Scale(localScaleRaw, point);
            return parentRaw == null ? p : parentRaw.TransformPoint(p);
        }

        internal Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 p = parentRaw == null ? point : parentRaw.InverseTransformPoint(point);
            p = Quaternion.Inverse(localRotationRaw) * (p - localPositionRaw);
            return new Vector3(Divide(p.x, localScaleRaw.x), Divide(p.y, localScaleRaw.y), Divide(p.z, localScaleRaw.z));
        }

        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            localRotationRaw = localRotationRaw * Quaternion.Euler(xAngle, yAngle, zAngle);
        }

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

        internal RectTransform ToRect()
        {
            if (this is RectTransform rect) return rect;
            rect = new RectTransform
            {
                localPositionRaw = localPositionRaw,
                localRotationRaw = localRotationRaw,
                localScaleRaw = localScaleRaw,
            };
            if (parentRaw != null) parentRaw.children[parentRaw.children.IndexOf(this)] = rect;
            rect.parentRaw = parentRaw;
            rect.children.AddRange(children);
            foreach (Transform child in children) child.parentRaw = rect;
            GameObject owner = gameObject;
            owner.Attach(rect);
            destroyed = true;
            return rect;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }
    }
}
