// A stand-in for the Unity engine: the plain physics and camera that the game needs. The ground is
// the plane y = 0; triggers are spheres; visibility is a point inside the main camera's view.
using System;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;
    }

    // StandIn.Step sends OnTriggerEnter when two of these start to overlap.
    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    public class CharacterController : Component
    {
        public float height = 2;
        bool itsGrounded;

        public bool isGrounded
        {
            get { return itsGrounded; }
        }

        // A move that starts on or above the ground and would end under it lands on it; one that
        // starts below the ground rises through it freely.
        public void Move(Vector3 motion)
        {
            Vector3 thePosition = transform.position;
            float theStandingHeight = height * 0.5f;
            bool isAbove = thePosition.y >= theStandingHeight - 1e-4f;
            thePosition = thePosition + motion;
            itsGrounded = isAbove && thePosition.y <= theStandingHeight;
            if (itsGrounded)
            {
                thePosition.y = theStandingHeight;
            }
            transform.position = thePosition;
        }
    }

    public class Renderer : Component
    {
        public bool isVisible
        {
            get
            {
                Camera theCamera = Camera.main;
                if (theCamera == null)
                {
                    return false;
                }
                Vector3 thePoint = theCamera.WorldToViewportPoint(transform.position);
                return thePoint.z > theCamera.nearClipPlane && thePoint.x >= 0 && thePoint.x <= 1 && thePoint.y >= 0 && thePoint.y <= 1;
            }
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public float nearClipPlane = 0.3f;

        public static Camera main
        {
            get
            {
                GameObject theObject = GameObject.FindWithTag("MainCamera");
                return theObject == null ? null : theObject.GetComponent<Camera>();
            }
        }

        // x and y from 0 to 1 across the view, z the depth in front of the camera.
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 theLocal = transform.InverseTransformPoint(position);
            float theHalfHeight = (float)Math.Tan(fieldOfView * Math.PI / 360) * theLocal.z;
            float theHalfWidth = theHalfHeight * Screen.width / Screen.height;
            return new Vector3(0.5f + 0.5f * theLocal.x / theHalfWidth, 0.5f + 0.5f * theLocal.y / theHalfHeight, theLocal.z);
        }
    }
}
