// A stand-in for the Unity engine: a scene object holding components, found by name or tag.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class GameObject : Object
    {
        internal readonly List<Component> itsComponents = new List<Component>();
        internal bool isInScene;
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            isInScene = true;
            StandIn.theObjects.Add(this);
            Attach(new Transform());
        }

        public Transform transform
        {
            get { return (Transform)itsComponents[0]; }
        }

        internal Component Attach(Component theComponent)
        {
            theComponent.gameObject = this;
            itsComponents.Add(theComponent);
            return theComponent;
        }

        // Awake comes at once for an object in the scene; a prefab's components wait for Instantiate.
        public T AddComponent<T>() where T : Component, new()
        {
            T theComponent = (T)Attach(new T());
            if (isInScene && theComponent is MonoBehaviour)
            {
                StandIn.Send(theComponent, "Awake");
            }
            return theComponent;
        }

        public Component GetComponent(Type type)
        {
            return itsComponents.Find(type.IsInstanceOfType);
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)GetComponent(typeof(T));
        }

        // Calls the method of that name on every component that has one.
        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component theComponent in itsComponents.ToArray())
            {
                StandIn.Send(theComponent, methodName, value == null ? new object[0] : new[] { value });
            }
        }

        public void SendMessageUpwards(string methodName)
        {
            for (Transform theTransform = transform; theTransform != null; theTransform = theTransform.parent)
            {
                theTransform.gameObject.SendMessage(methodName);
            }
        }

        public static GameObject Find(string name)
        {
            return StandIn.theObjects.Find(theObject => theObject.isInScene && !theObject.isDestroyed && theObject.name == name);
        }

        /// <summary>
        /// A tag that no object carries gives null here for any string, unlike Unity, which throws
        /// when the tag is not defined in its tag list.
        /// </summary>
        public static GameObject FindWithTag(string tag)
        {
            return StandIn.theObjects.Find(theObject => theObject.isInScene && !theObject.isDestroyed && theObject.tag == tag);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return StandIn.theObjects.FindAll(theObject => theObject.isInScene && !theObject.isDestroyed && theObject.tag == tag).ToArray();
        }
    }
}
