// Stand-in for Unity's UnityEngine.Transform: position, rotation and parent of a GameObject,
// without scale. Not Unity.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        /// <summary>
        /// localPosition is a private field here; Unity exposes it as a public property.
        /// </summary>
        private Vector3 localPosition = Vector3.zero;

        /// <summary>
        /// parent has no public setter here, unlike Unity.
        /// </summary>
        public Transform parent { get; private set; }

        public Quaternion localRotation { get; set; } = Quaternion.identity;

        public Vector3 position
        {
            get => this.parent == null ? this.localPosition : this.parent.TransformPoint(this.localPosition);
            set => this.localPosition = this.parent == null ? value : this.parent.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => this.parent == null ? this.localRotation : this.parent.rotation * this.localRotation;
            set => this.localRotation = this.parent == null ? value : Quaternion.Inverse(this.parent.rotation) * value;
        }

        public void SetParent(Transform newParent)
        {
            Vector3 worldPosition = this.position;
            Quaternion worldRotation = this.rotation;
            this.parent?.children.Remove(this);
            this.parent = newParent;
            newParent?.children.Add(this);
            this.position = worldPosition;
            this.rotation = worldRotation;
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            return this.InverseTransformDirection(point - this.position);
        }

        public Vector3 InverseTransformDirection(Vector3 direction)
        {
            return Quaternion.Inverse(this.rotation) * direction;
        }

        /// <summary>
        /// Private here, unlike Unity's public TransformPoint.
        /// </summary>
        private Vector3 TransformPoint(Vector3 point)
        {
            return this.position + this.rotation * point;
        }
    }
}
