// A stand-in for the Unity engine, stand-in only: the host's side of the engine, which steps the
// frames, keeps the scene and resets it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class StandIn
    {
        internal static int theFrame;
        internal static readonly List<GameObject> theObjects = new List<GameObject>();
        internal static readonly List<Coroutine> theCoroutines = new List<Coroutine>();
        internal static readonly HashSet<GameObject> theDestroyed = new HashSet<GameObject>();
        static readonly HashSet<long> theContacts = new HashSet<long>();
        static readonly Dictionary<(Type, string), MethodInfo> theMethods = new Dictionary<(Type, string), MethodInfo>();

        // A GameObject kept out of the scene, for Instantiate to copy; its children join it by
        // having their parent set before their components are added.
        public static GameObject Prefab(string name)
        {
            GameObject thePrefab = new GameObject(name);
            thePrefab.isInScene = false;
            return thePrefab;
        }

        // Calls a message (public or not) on a component that has it; a Start that returns an
        // IEnumerator runs as a coroutine.
        internal static void Send(Object theTarget, string theName, params object[] theArguments)
        {
            Type theType = theTarget.GetType();
            if (!theMethods.TryGetValue((theType, theName), out MethodInfo theMethod))
            {
                theMethod = theType.GetMethod(theName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                theMethods[(theType, theName)] = theMethod;
            }
            // An exception from the message goes straight out of Step, unlike Unity, which logs it
            // and goes on with the other scripts.
            if (theMethod != null && theMethod.GetParameters().Length == theArguments.Length && theMethod.Invoke(theTarget, BindingFlags.DoNotWrapExceptions, null, theArguments, null) is IEnumerator theRoutine)
            {
                ((MonoBehaviour)theTarget).StartCoroutine(theRoutine);
            }
        }

        static List<T> Live<T>() where T : Component
        {
            List<T> theComponents = new List<T>();
            foreach (GameObject theObject in theObjects)
            {
                if (theObject.isInScene && !theObject.isDestroyed)
                {
                    theComponents.AddRange(theObject.itsComponents.FindAll(theComponent => theComponent is T).ConvertAll(theComponent => (T)theComponent));
                }
            }
            return theComponents;
        }

        // One frame: Start, Update, coroutines, trigger contacts, OnGUI, then what was destroyed goes.
        public static void Step()
        {
            theFrame++;
            Input.NextFrame();
            List<MonoBehaviour> theBehaviours = Live<MonoBehaviour>();
            foreach (MonoBehaviour theBehaviour in theBehaviours)
            {
                if (!theBehaviour.isStarted)
                {
                    theBehaviour.isStarted = true;
                    Send(theBehaviour, "Start");
                }
            }
            // Neither FixedUpdate nor LateUpdate is sent in this frame loop, unlike Unity.
            foreach (MonoBehaviour theBehaviour in theBehaviours)
            {
                Send(theBehaviour, "Update");
            }
            foreach (Coroutine theCoroutine in theCoroutines.ToArray())
            {
                if (!theCoroutine.isDone && !theCoroutine.IsWaiting() && !theCoroutine.itsOwner.gameObject.isDestroyed)
                {
                    theCoroutine.Resume();
                }
            }
            theCoroutines.RemoveAll(theCoroutine => theCoroutine.isDone || theCoroutine.itsOwner.gameObject.isDestroyed);
            TouchTriggers();
            GUI.shown.Clear();
            foreach (MonoBehaviour theBehaviour in Live<MonoBehaviour>())
            {
                GUI.BeginBehaviour();
                Send(theBehaviour, "OnGUI");
            }
            GUI.theClick = null;
            while (theDestroyed.Count > 0)
            {
                GameObject[] theGoing = new GameObject[theDestroyed.Count];
                theDestroyed.CopyTo(theGoing);
                theDestroyed.Clear();
                foreach (GameObject theObject in theGoing)
                {
                    Remove(theObject);
                }
            }
        }

        static void Remove(GameObject theObject)
        {
            if (theObject.isDestroyed)
            {
                return;
            }
            foreach (Transform theChild in theObject.transform.itsChildren.ToArray())
            {
                Remove(theChild.gameObject);
            }
            theObject.isDestroyed = true;
            theObject.transform.SetParent(null);
            foreach (Component theComponent in theObject.itsComponents)
            {
                theComponent.isDestroyed = true;
                if (theComponent is MonoBehaviour && theObject.isInScene)
                {
                    // Only OnDestroy is sent here, with no OnDisable before it as Unity sends.
                    Send(theComponent, "OnDestroy");
                }
            }
            theObjects.Remove(theObject);
        }

        // Sends OnTriggerEnter to both sides of each pair of spheres that starts to overlap.
        static void TouchTriggers()
        {
            List<SphereCollider> theColliders = Live<SphereCollider>();
            HashSet<long> theTouching = new HashSet<long>();
            for (int i = 0; i < theColliders.Count; i++)
            {
                for (int j = i + 1; j < theColliders.Count; j++)
                {
                    SphereCollider a = theColliders[i];
                    SphereCollider b = theColliders[j];
                    // No Rigidbody is needed for a contact here, unlike Unity, where one side must
                    // have one; no OnTriggerStay or OnTriggerExit is ever sent.
                    if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && (a.transform.position - b.transform.position).magnitude < a.radius + b.radius)
                    {
                        long thePair = (long)a.itsId << 32 | (uint)b.itsId;
                        theTouching.Add(thePair);
                        if (!theContacts.Contains(thePair))
                        {
                            a.gameObject.SendMessage("OnTriggerEnter", b);
                            b.gameObject.SendMessage("OnTriggerEnter", a);
                        }
                    }
                }
            }
            theContacts.Clear();
            theContacts.UnionWith(theTouching);
        }

        // Empties the scene and the engine's state, as a fresh start of the program does; the saved
        // preferences are read again from their file.
        public static void Reset()
        {
            foreach (GameObject theObject in theObjects)
            {
                theObject.isDestroyed = true;
                theObject.itsComponents.ForEach(theComponent => theComponent.isDestroyed = true);
            }
            theObjects.Clear();
            theCoroutines.Clear();
            theDestroyed.Clear();
            theContacts.Clear();
            theFrame = 0;
            Input.Clear();
            GUI.shown.Clear();
            GUI.theClick = null;
            Application.hasQuit = false;
            Cursor.visible = true;
            Screen.width = 1024;
            Screen.height = 768;
            Random.theGenerator = new System.Random(0);
            PlayerPrefs.Reload();
        }
    }
}
