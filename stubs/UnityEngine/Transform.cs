// Stand-in for the Unity engine: Transform, the hierarchy and placement of a GameObject (no rotation math).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        private Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        internal Transform()
        {
        }

        public Vector3 localPosition { get; set; }

        public Vector3 localScale { get; set; } = Vector3.one;

        public Vector3 localEulerAngles { get; set; }

        public Transform parent { get { return parentTransform; } }

        public Transform root { get { return parent == null ? this : parent.root; } }

        public Vector3 position
        {
            // World position here ignores the parents' rotation, while Unity also applies it.
            get { return parent == null ? localPosition : parent.position + Vector3.Scale(parent.lossyScale, localPosition); }
            set
            {
                Vector3 scale = parent == null ? Vector3.one : parent.lossyScale;
                Vector3 offset = parent == null ? value : value - parent.position;
                localPosition = new Vector3(offset.x / scale.x, offset.y / scale.y, offset.z / scale.z);
            }
        }

        public Vector3 lossyScale { get { return parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale); } }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void Rotate(Vector3 eulers)
        {
            localEulerAngles += eulers;
        }

        public void SetParent(Transform newParent)
        {
            SetParent(newParent, true);
        }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 world = position;
            bool was = gameObject.activeInHierarchy;
            if (parentTransform != null)
                parentTransform.children.Remove(this);
            parentTransform = newParent;
            if (newParent != null)
                newParent.children.Add(this);
            // This stub restores only the world position, while Unity with worldPositionStays also
            // keeps world rotation and scale by adjusting the local ones.
            if (worldPositionStays)
                position = world;
            EngineHost.ActiveChanged(gameObject, was);
        }

        public int GetSiblingIndex()
        {
            return parent == null ? EngineHost.objects.IndexOf(gameObject) : parent.children.IndexOf(this);
        }

        public void SetAsFirstSibling()
        {
            MoveTo(true);
        }

        public void SetAsLastSibling()
        {
            MoveTo(false);
        }

        private void MoveTo(bool first)
        {
            if (parent == null)
            {
                EngineHost.objects.Remove(gameObject);
                EngineHost.objects.Insert(first ? 0 : EngineHost.objects.Count, gameObject);
                return;
            }
            parent.children.Remove(this);
            parent.children.Insert(first ? 0 : parent.children.Count, this);
        }
    }
}
