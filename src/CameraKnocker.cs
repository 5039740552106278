using UnityEngine;
using System.Collections;

[System.Serializable]
public class CameraKnocker : MonoBehaviour {
    Transform itsTransform;
    Vector3 itsHomePosition;

    public virtual void Awake() {
        itsTransform = transform;
        itsHomePosition = itsTransform.localPosition;
    }

    /// <summary>
    /// Shakes the camera for 15 frames, then puts it back where it was set in the scene, so that
    /// knocks that overlap still end there.
    /// </summary>
    public virtual IEnumerator Knock() {
        for (int i = 0; i < 15; i++) {
            itsTransform.localPosition = itsHomePosition + new Vector3((i % 2 == 0) ? 0.1f : -0.1f, (i % 3 == 0) ? 0.05f : -0.05f, 0);
            yield return null;
        }
        itsTransform.localPosition = itsHomePosition;
    }
}
