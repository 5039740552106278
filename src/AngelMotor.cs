using UnityEngine;

[System.Serializable]
public class AngelMotor : MonoBehaviour {
    // The height that it comes down to, low enough that the player's jump reaches its head.
    public float itsMeetHeight;
    Transform itsTransform;
    Transform itsPlayerTransform;
    bool isLeaving;
    float itsLeaveTime;

    public virtual void Awake() {
        itsTransform = transform;
        itsPlayerTransform = GameObject.FindWithTag("Player").transform;
        isLeaving = false;
    }

    /// <summary>
    /// Turns toward the player and comes down at 1 unit/s; once it goes away, it rises and is gone
    /// after a second.
    /// </summary>
    public virtual void Update() {
        if (isLeaving) {
            itsTransform.Translate(Vector3.up * 3 * Time.deltaTime);
            if (itsLeaveTime + 1 < Time.time)
                Destroy(gameObject);
        }
        else {
            Vector2 thePlayerDirection = GetPlayerDirection();
            itsTransform.Rotate(Vector3.up * Vector2.Angle(thePlayerDirection, Vector2.up) * Mathf.Sign(thePlayerDirection.x) * 5 * Time.deltaTime);
            if (itsMeetHeight < itsTransform.position.y)
                itsTransform.Translate(Vector3.up * -Time.deltaTime);
        }
    }

    /// <summary>
    /// The player seen from the angel on the ground plane: x to its right, y ahead.
    /// </summary>
    public virtual Vector2 GetPlayerDirection() {
        Vector3 thePoint = itsTransform.InverseTransformPoint(itsPlayerTransform.position);
        return new Vector2(thePoint.x, thePoint.z);
    }

    public virtual void GoAway() {
        isLeaving = true;
        itsLeaveTime = Time.time;
    }

    // A kick on its head starts the runner course.
    public virtual void HeadSensorHit() {
        SendMessage("StartRunning");
    }
}
