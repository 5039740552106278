// A stand-in for the Unity engine: components, behaviours and coroutines.
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        /// <summary>
        /// Takes only Component types, unlike Unity's GetComponent&lt;T&gt;, which also accepts an
        /// interface type.
        /// </summary>
        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        public void SendMessage(string methodName)
        {
            gameObject.SendMessage(methodName);
        }

        public void SendMessageUpwards(string methodName)
        {
            gameObject.SendMessageUpwards(methodName);
        }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool isStarted;

        // Runs the routine to its first yield at once; StandIn.Step resumes it.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine theCoroutine = new Coroutine(this, routine);
            theCoroutine.Resume();
            if (!theCoroutine.isDone)
            {
                StandIn.theCoroutines.Add(theCoroutine);
            }
            return theCoroutine;
        }
    }

    public sealed class Coroutine
    {
        internal readonly MonoBehaviour itsOwner;
        readonly IEnumerator itsRoutine;
        internal bool isDone;
        int itsResumeFrame;
        float itsResumeTime;
        Coroutine itsAwaited;

        internal Coroutine(MonoBehaviour theOwner, IEnumerator theRoutine)
        {
            itsOwner = theOwner;
            itsRoutine = theRoutine;
        }

        internal bool IsWaiting()
        {
            return StandIn.theFrame < itsResumeFrame || Time.time < itsResumeTime || (itsAwaited != null && !itsAwaited.isDone);
        }

        internal void Resume()
        {
            if (!itsRoutine.MoveNext())
            {
                isDone = true;
                return;
            }
            itsResumeFrame = StandIn.theFrame + 1;
            itsResumeTime = itsRoutine.Current is WaitForSeconds theWait ? Time.time + theWait.itsSeconds : 0;
            itsAwaited = itsRoutine.Current as Coroutine;
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float itsSeconds;

        public WaitForSeconds(float seconds)
        {
            itsSeconds = seconds;
        }
    }
}
