// Stand-in for the Unity engine's Transform: a hierarchy with local position and Euler angles,
// no scale. Rotate and Translate work in the transform's own space, the only one the scripts use.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Vector3 eulerAngles;

        public Transform parent { get; private set; }
        public Vector3 localPosition;

        public Vector3 localEulerAngles
        {
            get => eulerAngles;
            set => eulerAngles = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z));
        }

        public Quaternion rotation => parent == null ? Quaternion.Euler(eulerAngles) : parent.rotation * Quaternion.Euler(eulerAngles);
        public Vector3 position => parent == null ? localPosition : parent.TransformPoint(localPosition);
        public Vector3 right => rotation * Vector3.right;
        public Vector3 forward => rotation * Vector3.forward;
        public Matrix4x4 localToWorldMatrix => Matrix4x4.TRS(position, rotation);

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }

        public void Rotate(Vector3 eulers, Space relativeTo) => localEulerAngles += eulers;

        public void Translate(Vector3 translation, Space relativeTo) => localPosition += Quaternion.Euler(eulerAngles) * translation;

        public Vector3 TransformPoint(Vector3 point) => rotation * point + position;

        public Vector3 InverseTransformPoint(Vector3 point) => Quaternion.Inverse(rotation) * (point - position);

        private static float Wrap(float angle) => (angle % 360f + 360f) % 360f;
    }

    public enum Space { Self }
}
