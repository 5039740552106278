// A stand-in for the Unity engine: the base of every engine object, with Unity's null rules for
// destroyed objects, Destroy at frame end and Instantiate of prefabs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int theLastId;
        internal readonly int itsId = ++theLastId;
        internal bool isDestroyed;
        string itsName;

        public virtual string name
        {
            get { return itsName; }
            set { itsName = value; }
        }

        static bool IsAlive(Object theObject)
        {
            return !ReferenceEquals(theObject, null) && !theObject.isDestroyed;
        }

        public static implicit operator bool(Object theObject)
        {
            return IsAlive(theObject);
        }

        public static bool operator ==(Object theLeft, Object theRight)
        {
            if (!IsAlive(theLeft) || !IsAlive(theRight))
            {
                return IsAlive(theLeft) == IsAlive(theRight);
            }
            return ReferenceEquals(theLeft, theRight);
        }

        public static bool operator !=(Object theLeft, Object theRight)
        {
            return !(theLeft == theRight);
        }

        public override bool Equals(object theOther)
        {
            return this == theOther as Object;
        }

        public override int GetHashCode()
        {
            return itsId;
        }

        // The object goes at the end of this frame (StandIn.Step).
        public static void Destroy(Object theObject)
        {
            if (IsAlive(theObject))
            {
                // Only a GameObject can be destroyed in this stub: a component throws an invalid
                // cast, unlike Unity, which removes just that component.
                StandIn.theDestroyed.Add((GameObject)theObject);
            }
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            // A component given here makes theOriginal null and throws, unlike Unity, which copies
            // the component's whole GameObject and returns the copied component.
            GameObject theOriginal = original as GameObject;
            return Instantiate(original, theOriginal.transform.position, theOriginal.transform.rotation);
        }

        // Copies the object with its children and components into the scene and sends Awake; fields
        // that point inside the original point into the copy.
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            Dictionary<Object, Object> theCopies = new Dictionary<Object, Object>();
            GameObject theCopy = CopyTree((GameObject)(Object)original, theCopies);
            theCopy.name = original.name + "(Clone)";
            theCopy.transform.position = position;
            theCopy.transform.rotation = rotation;
            foreach (KeyValuePair<Object, Object> thePair in theCopies)
            {
                if (thePair.Key is Component && !(thePair.Key is Transform))
                {
                    for (Type theType = thePair.Key.GetType(); theType != typeof(Component) && theType != typeof(Behaviour) && theType != typeof(MonoBehaviour); theType = theType.BaseType)
                    {
                        // Every instance field is copied, private and non-serialized ones too,
                        // unlike Unity, which copies only the fields it serializes.
                        foreach (FieldInfo theField in theType.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        {
                            theField.SetValue(thePair.Value, CopyValue(theField.GetValue(thePair.Key), theCopies));
                        }
                    }
                }
            }
            foreach (Object theObject in theCopies.Values)
            {
                if (theObject is MonoBehaviour)
                {
                    StandIn.Send(theObject, "Awake");
                }
            }
            return (T)(Object)theCopy;
        }

        static GameObject CopyTree(GameObject theOriginal, Dictionary<Object, Object> theCopies)
        {
            GameObject theCopy = new GameObject(theOriginal.name);
            theCopy.tag = theOriginal.tag;
            theCopies[theOriginal] = theCopy;
            foreach (Component theComponent in theOriginal.itsComponents)
            {
                if (theComponent is Transform theTransform)
                {
                    theCopy.transform.localPosition = theTransform.localPosition;
                    theCopy.transform.localRotation = theTransform.localRotation;
                    theCopies[theTransform] = theCopy.transform;
                }
                else
                {
                    theCopies[theComponent] = theCopy.Attach((Component)Activator.CreateInstance(theComponent.GetType(), true));
                }
            }
            foreach (Transform theChild in theOriginal.transform.itsChildren)
            {
                CopyTree(theChild.gameObject, theCopies).transform.SetParent(theCopy.transform);
            }
            return theCopy;
        }

        static object CopyValue(object theValue, Dictionary<Object, Object> theCopies)
        {
            if (theValue is Object theObject && theCopies.TryGetValue(theObject, out Object theCopy))
            {
                return theCopy;
            }
            if (theValue is Array theArray && !theArray.GetType().GetElementType().IsValueType)
            {
                Array theNewArray = (Array)theArray.Clone();
                for (int i = 0; i < theNewArray.Length; i++)
                {
                    theNewArray.SetValue(CopyValue(theArray.GetValue(i), theCopies), i);
                }
                return theNewArray;
            }
            // Any other reference, such as a List, stays shared between the original and the copy;
            // Unity's serializer gives the copy its own list.
            return theValue is Array theValues ? theValues.Clone() : theValue;
        }
    }
}
