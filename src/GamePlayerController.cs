/*
 * Moves the player's CharacterController in one of three modes, chosen on each Update. In
 * auto-drive it steers to 2.5 units from the world origin while facing it. When knocked down it
 * sinks to height -0.15. Otherwise it follows the keyboard, with jumping and gravity. GameStart
 * and GameEnd mark a game session and load the protector count. HeadSensorHit uses up protector
 * levels before it knocks the player down, and StandUp reverses that. StartAutoDrive begins the
 * auto-drive mode, and the StopAutoDrive coroutine ends it after the player lines up. OnGUI shows
 * the start message, the auto-drive notice, or the protector count and the knockdown banner.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GamePlayerController : MonoBehaviour {
    public GameObject itsStarsEffect1;
    public GameObject itsStarsEffect2;
    public float itsMaxSpeed;
    public float itsMaxJump;
    public float itsMaxRotation;
    public GUIStyle itsMessageStyle;
    public GUIStyle itsInfoStyle;
    public GUIStyle itsDownStyle;
    Transform itsTransform;
    CharacterController itsCharacterController;
    PlayersEquipments itsPlayersEquipments;
    /// <summary>
    /// Spawned on knockdown and destroyed by StandUp.
    /// </summary>
    GameObject itsStarsInstance;
    /// <summary>
    /// The child named Kicker, shifted sideways while the player is high in the air.
    /// </summary>
    GameObject itsKicker;
    /// <summary>
    /// The forward, vertical and turn speeds, in units per second and degrees per second; Update
    /// scales them by Time.deltaTime.
    /// </summary>
    float itsSpeedF;
    float itsSpeedV;
    float itsSpeedR;
    bool isGameBusy;
    /// <summary>
    /// Loaded at GameStart; each head hit uses up one level before a knockdown happens.
    /// </summary>
    int itsProtectorLevel;
    bool isKnockDown;
    bool isAutoDrive;
    /// <summary>
    /// Ensures that only one StopAutoDrive coroutine is pending at a time.
    /// </summary>
    bool isAutoDriveStopping;
    bool isStartMessage;
    Matrix4x4 itsGuiMatrix;


    public virtual void Awake() {
        itsTransform = transform;
        itsCharacterController = GetComponent<CharacterController>();
        itsPlayersEquipments = GetComponent<PlayersEquipments>();
        itsSpeedF = 0;
        itsSpeedV = 0;
        itsSpeedR = 0;
        isGameBusy = false;
        isKnockDown = false;
        isAutoDrive = false;
        isStartMessage = false;
    }

    public virtual IEnumerator Start() {
        itsKicker = itsTransform.Find("Kicker").gameObject;
        itsGuiMatrix = ScreenManager.GetGuiMatrix(Vector2.zero, 1, 0);
        // Short delay before the welcome message appears.
        yield return new WaitForSeconds(0.2f);
        isStartMessage = true;
    }

    public virtual void Update() {
        if (isAutoDrive) {
            // The world origin in local space: x is to the right and z is forward.
            Vector3 itsRelativePoint = itsTransform.InverseTransformPoint(Vector3.zero);
            Vector2 itsRelativePoint2 = new Vector2(itsRelativePoint.x, itsRelativePoint.z);
            float itsDistance = itsRelativePoint2.magnitude;
            float itsAngle = Vector2.Angle(itsRelativePoint2, Vector2.up);
            // When the origin is more than 10° off and not underfoot, the player turns in place at
            // 90°/s toward the side that the sign of x gives.
            if (10 < itsAngle && 0.01f < itsDistance) {
                itsSpeedR = 90 * Mathf.Sign(itsRelativePoint2.x);
                itsSpeedF = 0;
            }
            else {
                // Proportional steering: a normalised x of 0.1 gives 26°/s.
                itsSpeedR = 260 * itsRelativePoint2.normalized.x;
                // Holds distance within 2.4 to 2.6 units: forward at 5 when farther, backward at 1
                // when nearer.
                if (2.6f < itsDistance)
                    itsSpeedF = 5;
                else if (itsDistance < 2.4f) {
                    itsSpeedF = -1;
                }
                else {
                    itsSpeedF = 0;
                    // Once within the band, under 0.2° off, and near ground height, the player
                    // snaps to face the origin exactly and the stop is scheduled.
                    if (itsAngle < 0.2f && itsTransform.position.y < 0.51f) {
                        // Asin of the normalized x gives the leftover angle in radians;
                        // Mathf.Rad2Deg converts it to degrees.
                        itsTransform.Rotate(Vector3.up * Mathf.Asin(itsRelativePoint2.normalized.x) * Mathf.Rad2Deg);
                        itsSpeedR = 0;
                        // This branch can run on every frame of the 0.2 s wait; only the first
                        // starts StopAutoDrive.
                        if (!isAutoDriveStopping) {
                            isAutoDriveStopping = true;
                            StartCoroutine(StopAutoDrive());
                        }
                    }
                }
            }
            // Pulls the height toward 0.5. At y 0.6 this gives -0.5 units/s; at or below 0.51 the
            // factor is only 0.02, a gentle drift.
            itsSpeedV = (0.5f - itsTransform.position.y) * ((itsTransform.position.y <= 0.51f) ? 0.02f : 5);
            itsTransform.Rotate(Vector3.up * itsSpeedR * Time.deltaTime);
            itsCharacterController.Move((itsTransform.TransformDirection(Vector3.forward) * itsSpeedF + Vector3.up * itsSpeedV) * Time.deltaTime);
        }
        else if (isKnockDown) {
            // Does nothing within ±0.001 of -0.15. Above 0 the player sinks at 4 units/s;
            // otherwise it snaps to -0.15. For example, y 0.3 sinks for about 0.075 s, then snaps.
            if (-0.149f < itsTransform.position.y || itsTransform.position.y < -0.151f) {
                if (0 < itsTransform.position.y)
                    itsTransform.Translate(Vector3.up * -4 * Time.deltaTime);
                else {
                    Vector3 itsPosition = itsTransform.position;
                    itsPosition.y = -0.15f;
                    itsTransform.position = itsPosition;
                }
            }
        }
        else {
            if (itsCharacterController.isGrounded) {
                // Holding Void on the ground stops all motion.
                if (Input.GetButton("Void")) {
                    itsSpeedF = 0;
                    // A hard landing bounces. If the fall speed is beyond half of itsMaxJump, 10%
                    // of it returns upward; otherwise the vertical speed becomes 0. With
                    // itsMaxJump 6, landing at -5 gives +0.5.
                    itsSpeedV = ((itsSpeedV >= itsMaxJump * -0.5f)) ? 0 : (itsSpeedV * -0.1f);
                    itsSpeedR = 0;
                }
                else {
                    // Backward movement runs at half the maximum speed.
                    if (Input.GetAxis("GoForward") == 0)
                        itsSpeedF = 0;
                    else if (0 < Input.GetAxis("GoForward"))
                        itsSpeedF = itsMaxSpeed;
                    else
                        itsSpeedF = -itsMaxSpeed * 0.5f;
                    if (Input.GetButton("Jump")) {
                        // A jump boosts forward speed by 1.5 times, but only when moving forward.
                        if (0 < itsSpeedF)
                            itsSpeedF *= 1.5f;
                        itsSpeedV = itsMaxJump;
                    }
                    else
                        itsSpeedV = ((itsSpeedV >= itsMaxJump * -0.5f)) ? 0 : (itsSpeedV * -0.1f);
                    // Only the axis sign counts, so turning is either full rate or none, and it is
                    // halved while moving.
                    if (Input.GetAxis("TurnRight") == 0)
                        itsSpeedR = 0;
                    else
                        itsSpeedR = Mathf.Sign(Input.GetAxis("TurnRight")) * itsMaxRotation;
                    if (itsSpeedF != 0)
                        itsSpeedR *= 0.5f;
                }
            }
            else if (0.44f < itsTransform.position.y) {
                itsSpeedV -= 10 * Time.deltaTime;
                if (Input.GetButton("Void")) {
                    Vector3 itsKickerPosition = itsKicker.transform.localPosition;
                    itsKickerPosition.x = 0;
                    itsKicker.transform.localPosition = itsKickerPosition;
                }
                else {
                    Vector3 itsKickerPosition = itsKicker.transform.localPosition;
                    // The Kicker is offset sideways by TurnRight times 0.35, only above height 1.
                    itsKickerPosition.x = (itsTransform.position.y <= 1) ? 0 : (Input.GetAxis("TurnRight") * 0.35f);
                    itsKicker.transform.localPosition = itsKickerPosition;
                }
            }
            else if (itsSpeedV < 2.1f)
                itsSpeedV += 5 * Time.deltaTime;
            itsTransform.Rotate(Vector3.up * itsSpeedR * Time.deltaTime);
            itsCharacterController.Move((itsTransform.TransformDirection(Vector3.forward) * itsSpeedF + Vector3.up * itsSpeedV) * Time.deltaTime);
        }
    }

    public virtual void OnGUI() {
        GUI.matrix = itsGuiMatrix;
        if (isStartMessage) {
            // The message hides on the first turn, forward move or upward speed; falling alone
            // does not hide it.
            if (itsSpeedF != 0 || itsSpeedR != 0 || 0 < itsSpeedV)
                isStartMessage = false;
            else {
                GUI.BeginGroup(new Rect(10, 350, 780, 240));
                GUI.Label(new Rect(0, 0, 780, 40), "ようこそ「小鬼踏み」へ。", itsMessageStyle);
                GUI.Label(new Rect(0, 50, 780, 40), "キーボードの矢印キーで移動します。", itsMessageStyle);
                GUI.Label(new Rect(0, 100, 780, 40), "キーボードのスペースキーでジャンプします。", itsMessageStyle);
                GUI.Label(new Rect(0, 150, 780, 40), "取りあえず前進して天使さんに会ってください。", itsMessageStyle);
                GUI.Label(new Rect(0, 200, 780, 40), "メニューはマウスで操作します。", itsMessageStyle);
                GUI.EndGroup();
            }
        }
        else if (isAutoDrive) {
            GUI.BeginGroup(new Rect(10, 350, 780, 240));
            GUI.Label(new Rect(0, 0, 780, 40), "自動運転中です。", itsMessageStyle);
            GUI.Label(new Rect(0, 50, 780, 40), "フィールド中央に戻ります。", itsMessageStyle);
            GUI.Label(new Rect(0, 100, 780, 40), string.Empty, itsMessageStyle);
            GUI.Label(new Rect(0, 150, 780, 40), string.Empty, itsMessageStyle);
            GUI.Label(new Rect(0, 200, 780, 40), string.Empty, itsMessageStyle);
            GUI.EndGroup();
        }
        else if (isGameBusy) {
            if (0 < itsProtectorLevel)
                GUI.Label(new Rect(40, 94, 190, 30), "防具+" + itsProtectorLevel.ToString(), itsInfoStyle);
            // A knocked-down player settles at -0.15, so this banner shows.
            if (itsTransform.position.y < -0.14f)
                GUI.Label(new Rect(0, 400, 800, 200), "やられた！", itsDownStyle);
        }
    }

    /// <summary>
    /// This counts only during a game and when not already down. Stars and a camera knock happen on
    /// every hit, while the protector absorbs the knockdown.
    /// </summary>
    public virtual void HeadSensorHit() {
        if (isGameBusy && !isKnockDown) {
            GameObject theStars = Instantiate(itsStarsEffect1, itsTransform.position, itsTransform.rotation);
            theStars.transform.parent = itsTransform;
            theStars.transform.localPosition = new Vector3(0, 0.25f, 0.3f);
            StartCoroutine(Camera.main.GetComponent<CameraKnocker>().Knock());
            if (0 < itsProtectorLevel)
                itsProtectorLevel--;
            else {
                isKnockDown = true;
                itsSpeedF = 0;
                itsSpeedV = 0;
                itsSpeedR = 0;
                itsStarsInstance = Instantiate(itsStarsEffect2);
            }
        }
    }

    public virtual int GameStart() {
        isGameBusy = true;
        // Notifies the other components on this object.
        SendMessage("GameStarted");
        itsProtectorLevel = itsPlayersEquipments.GetProtectorLevel();
        return itsProtectorLevel;
    }

    public virtual int GameEnd() {
        isGameBusy = false;
        SendMessage("GameEnded");
        // Returns the protector levels that remain.
        return itsProtectorLevel;
    }

    public virtual void StandUp() {
        if (isKnockDown) {
            isKnockDown = false;
            Destroy(itsStarsInstance);
        }
    }

    public virtual void StartAutoDrive() {
        isAutoDrive = true;
        itsSpeedF = 0;
        itsSpeedV = 0;
        itsSpeedR = 0;
        // Clears the input axes, so keys held before auto-drive do not carry over afterwards.
        Input.ResetInputAxes();
    }

    IEnumerator StopAutoDrive() {
        yield return new WaitForSeconds(0.2f);
        isAutoDrive = false;
        isAutoDriveStopping = false;
        Input.ResetInputAxes();
    }

    public virtual void ChangeGuiMatrix(Matrix4x4 theGuiMatrix) {
        itsGuiMatrix = theGuiMatrix;
    }
}
