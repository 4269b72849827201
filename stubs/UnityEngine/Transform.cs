// Stand-in for the Unity engine: Transform (hierarchy and local/world position, rotation, scale) and
// RectTransform. A RectTransform here is centred on its anchors: its position is the centre of its
// rectangle, in screen pixels under the canvas.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// World position, rotation and scale are not stored: each read composes local values up the
    /// parent chain, and each world write solves back into local values, so moving a parent carries
    /// its whole subtree. Reparenting also moves the object into or out of the scene's root list
    /// and reports the activation change to the player loop.
    /// </summary>
    public class Transform : Component
    {
        private Transform parentTransform;
        private readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value, true); }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            // An index past the end throws the list's ArgumentOutOfRangeException here, where
            // Unity throws a UnityException for a child out of bounds.
            return children[index];
        }

        public void SetParent(Transform newParent)
        {
            SetParent(newParent, true);
        }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            if (newParent == parentTransform)
            {
                return;
            }
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            Vector3 worldScale = lossyScale;
            bool wasActive = gameObject.activeInHierarchy;
            if (parentTransform != null)
            {
                parentTransform.children.Remove(this);
            }
            else
            {
                Scene.RemoveRoot(gameObject);
            }
            parentTransform = newParent;
            if (newParent != null)
            {
                newParent.children.Add(this);
            }
            else
            {
                Scene.AddRoot(gameObject);
            }
            if (worldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
                Vector3 parentScale = newParent != null ? newParent.lossyScale : Vector3.one;
                localScale = new Vector3(Divide(worldScale.x, parentScale.x), Divide(worldScale.y, parentScale.y), Divide(worldScale.z, parentScale.z));
            }
            PlayerLoop.HierarchyActivationChanged(gameObject, wasActive);
        }

        private static float Divide(float a, float b)
        {
            return b == 0 ? a : a / b;
        }

        internal void AttachChild(Transform child)
        {
            child.parentTransform = this;
            children.Add(child);
        }

        internal void RemoveChild(Transform child)
        {
            children.Remove(child);
        }

        /// <summary>This object and every object below it, parents before children.</summary>
        internal IEnumerable<GameObject> Walk()
        {
            yield return gameObject;
            foreach (Transform child in children.ToArray())
            {
                foreach (GameObject go in child.Walk())
                {
                    yield return go;
                }
            }
        }

        internal Matrix localToWorld
        {
            get
            {
                Matrix local = Matrix.TRS(localPosition, localRotation, localScale);
                return parentTransform == null ? local : parentTransform.localToWorld * local;
            }
        }

        public Vector3 position
        {
            get { return localToWorld.MultiplyPoint(Vector3.zero); }
            set { localPosition = parentTransform == null ? value : parentTransform.localToWorld.Inverse().MultiplyPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
            set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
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

        public Vector3 lossyScale
        {
            get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); }
        }

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
        }

        public Vector3 right
        {
            get { return rotation * Vector3.right; }
        }

        public Vector3 up
        {
            get { return rotation * Vector3.up; }
        }

        public Vector3 TransformPoint(Vector3 point)
        {
            return localToWorld.MultiplyPoint(point);
        }

        public void LookAt(Transform target)
        {
            LookAt(target.position, Vector3.up);
        }

        public void LookAt(Transform target, Vector3 worldUp)
        {
            LookAt(target.position, worldUp);
        }

        public void LookAt(Vector3 worldPosition)
        {
            LookAt(worldPosition, Vector3.up);
        }

        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            Vector3 direction = worldPosition - position;
            if (direction.sqrMagnitude > 0)
            {
                rotation = Quaternion.LookRotation(direction, worldUp);
            }
        }

        internal void CopyFrom(Transform other)
        {
            localPosition = other.localPosition;
            localRotation = other.localRotation;
            localScale = other.localScale;
            parentTransform = other.parentTransform;
            if (parentTransform != null)
            {
                parentTransform.children[parentTransform.children.IndexOf(other)] = this;
            }
            foreach (Transform child in other.children)
            {
                child.parentTransform = this;
                children.Add(child);
            }
        }
    }

    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);

        /// <summary>Whether a screen point lies in this rectangle as it is placed on screen.</summary>
        internal bool Contains(Vector2 screenPoint)
        {
            Vector3 centre = position;
            Vector3 scale = lossyScale;
            float halfWidth = Mathf.Abs(sizeDelta.x * scale.x) * 0.5f;
            float halfHeight = Mathf.Abs(sizeDelta.y * scale.y) * 0.5f;
            return Mathf.Abs(screenPoint.x - centre.x) <= halfWidth && Mathf.Abs(screenPoint.y - centre.y) <= halfHeight;
        }
    }
}
