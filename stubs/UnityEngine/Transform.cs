// A stand-in for the Unity engine: position and rotation in a hierarchy (no scale).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal readonly List<Transform> itsChildren = new List<Transform>();
        Transform itsParent;
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Vector3 position
        {
            get { return itsParent == null ? localPosition : itsParent.position + itsParent.rotation * localPosition; }
            set { localPosition = itsParent == null ? value : Quaternion.Inverse(itsParent.rotation) * (value - itsParent.position); }
        }

        public Quaternion rotation
        {
            get { return itsParent == null ? localRotation : itsParent.rotation * localRotation; }
            set { localRotation = itsParent == null ? value : Quaternion.Inverse(itsParent.rotation) * value; }
        }

        // Setting the parent keeps the world position and rotation, as Unity does.
        public Transform parent
        {
            get { return itsParent; }
            set
            {
                Vector3 thePosition = position;
                Quaternion theRotation = rotation;
                SetParent(value);
                position = thePosition;
                rotation = theRotation;
            }
        }

        internal void SetParent(Transform theParent)
        {
            itsParent?.itsChildren.Remove(this);
            itsParent = theParent;
            theParent?.itsChildren.Add(this);
            if (theParent != null && !theParent.gameObject.isInScene)
            {
                gameObject.isInScene = false;
            }
        }

        public Transform Find(string name)
        {
            // A name with slashes finds nothing here, unlike Unity, which reads it as a path down
            // the hierarchy.
            return itsChildren.Find(theChild => theChild.name == name);
        }

        public void Rotate(Vector3 eulers)
        {
            localRotation = localRotation * Quaternion.Euler(eulers);
        }

        public void Translate(Vector3 translation)
        {
            position = position + TransformDirection(translation);
        }

        public Vector3 TransformDirection(Vector3 direction)
        {
            return rotation * direction;
        }

        public Vector3 InverseTransformPoint(Vector3 position)
        {
            return Quaternion.Inverse(rotation) * (position - this.position);
        }
    }
}
