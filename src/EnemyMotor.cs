using UnityEngine;

[System.Serializable]
public class EnemyMotor : MonoBehaviour {
    public float itsSpeed;
    public float itsJump;
    // Moves away from the move target instead of toward it.
    public bool isAway;
    Transform itsTransform;
    Vector3 itsMoveTarget;
    float itsSpeedV;
    bool isActive;
    bool isMoving;
    bool isKnockDown;

    public virtual void Awake() {
        itsTransform = transform;
        itsMoveTarget = itsTransform.position;
        itsSpeedV = 0;
        isActive = false;
        isMoving = false;
        isKnockDown = false;
    }

    /// <summary>
    /// Stands at a height of 0.5. From under the ground it rises at 1 unit/s and is active once it
    /// stands; above it, it falls. Standing, it walks to or away from its move target at itsSpeed;
    /// in the air it keeps going forward. A knocked-down one sinks to -0.65 and stays there.
    /// </summary>
    public virtual void Update() {
        Vector3 thePosition = itsTransform.position;
        if (isKnockDown) {
            if (-0.65f < thePosition.y)
                itsTransform.Translate(Vector3.up * -2 * Time.deltaTime);
            return;
        }
        if (itsSpeedV != 0)
            itsTransform.Translate(Vector3.forward * itsSpeed * Time.deltaTime);
        else if (isMoving && thePosition.y == 0.5f) {
            Vector3 theTarget = itsTransform.InverseTransformPoint(itsMoveTarget);
            Vector2 theDirection = isAway ? new Vector2(-theTarget.x, -theTarget.z) : new Vector2(theTarget.x, theTarget.z);
            itsTransform.Rotate(Vector3.up * Vector2.Angle(theDirection, Vector2.up) * Mathf.Sign(theDirection.x) * 5 * Time.deltaTime);
            if (isAway || 0.5f < theDirection.magnitude)
                itsTransform.Translate(Vector3.forward * itsSpeed * Time.deltaTime);
        }
        thePosition = itsTransform.position;
        if (thePosition.y < 0.5f && itsSpeedV == 0)
            thePosition.y = Mathf.Min(thePosition.y + Time.deltaTime, 0.5f);
        else {
            itsSpeedV -= 10 * Time.deltaTime;
            thePosition.y += itsSpeedV * Time.deltaTime;
            if (thePosition.y <= 0.5f) {
                thePosition.y = 0.5f;
                itsSpeedV = 0;
            }
        }
        itsTransform.position = thePosition;
        if (thePosition.y == 0.5f)
            isActive = true;
    }

    public virtual bool IsActive() {
        return isActive;
    }

    public virtual void SetMoveTarget(Vector3 thePosition) {
        itsMoveTarget = thePosition;
    }

    public virtual void CommandStart() {
        isMoving = true;
    }

    public virtual void CommandStop() {
        isMoving = false;
    }

    public virtual void CommandAway(bool theAway) {
        isAway = theAway;
    }

    // Jumps only when it stands.
    public virtual void CommandJump() {
        if (isActive && itsSpeedV == 0 && itsTransform.position.y == 0.5f)
            itsSpeedV = itsJump;
    }

    /// <summary>
    /// A kick on its head knocks it down; the runner is gone instead.
    /// </summary>
    public virtual void HeadSensorHit() {
        if (gameObject.tag == "Runner")
            Destroy(gameObject);
        else {
            isKnockDown = true;
            isActive = false;
        }
    }
}
