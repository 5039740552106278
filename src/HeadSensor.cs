using UnityEngine;

[System.Serializable]
public class HeadSensor : MonoBehaviour {

    /// <summary>
    /// A kick is another body's "Kicker" entering this head; the body that the head is on is told
    /// by HeadSensorHit.
    /// </summary>
    public virtual void OnTriggerEnter(Collider theOther) {
        if (theOther.name == "Kicker" && theOther.transform.parent != transform.parent)
            SendMessageUpwards("HeadSensorHit");
    }
}
