using UnityEngine;

[System.Serializable]
public class TargetViewer : MonoBehaviour {
    // The target is seen when it is nearer than this, whichever way it stands.
    public float itsViewDistance;
    Transform itsTransform;
    Transform itsTargetTransform;

    public virtual void Awake() {
        itsTransform = transform;
        itsTargetTransform = GameObject.FindWithTag("Player").transform;
    }

    public virtual bool IsTargetInSight() {
        return GetTargetDirection().magnitude < itsViewDistance;
    }

    public virtual Vector3 GetTargetPosition() {
        return itsTargetTransform.position;
    }

    /// <summary>
    /// The target seen from here on the ground plane: x to the right, y ahead.
    /// </summary>
    public virtual Vector2 GetTargetDirection() {
        Vector3 thePoint = itsTransform.InverseTransformPoint(itsTargetTransform.position);
        return new Vector2(thePoint.x, thePoint.z);
    }
}
