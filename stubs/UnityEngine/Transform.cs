// Stand-in for Unity's Transform (Unity is the host engine and is not rebuilt here): parent and
// children, local and world position and rotation, Euler angles in [0, 360). No scale.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space { Self }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent { get { return parentTransform; } }

        /// <summary>Host side: hangs this transform under parent, keeping its local pose.</summary>
        public void SetParent(Transform parent)
        {
            parentTransform?.children.Remove(this);
            parentTransform = parent;
            parent?.children.Add(this);
        }

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
            set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
        }

        public Quaternion rotation
        {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
            set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 localEulerAngles
        {
            get { return localRotation.eulerAngles; }
            set { localRotation = Quaternion.Euler(value); }
        }

        public Vector3 forward { get { return rotation * Vector3.forward; } }

        /// <summary>Turns about this transform's own axes.</summary>
        public void Rotate(Vector3 eulers, Space relativeTo = Space.Self)
        {
            localRotation = localRotation * Quaternion.Euler(eulers);
        }

        /// <summary>Moves along this transform's own axes.</summary>
        public void Translate(Vector3 translation) { position = position + rotation * translation; }
        public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }

        /// <summary>Turns forward toward the point, keeping up toward world up.</summary>
        public void LookAt(Vector3 worldPosition)
        {
            Vector3 direction = worldPosition - position;
            if (direction.magnitude > 1e-6f)
                rotation = Quaternion.LookRotation(direction);
        }

        /// <summary>The direct child with this name, active or not.</summary>
        public Transform Find(string name)
        {
            foreach (Transform child in children)
                if (child.name == name)
                    return child;
            return null;
        }
    }
}
