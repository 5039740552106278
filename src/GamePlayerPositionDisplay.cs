/*
 * Draws a label at the top centre with the horizontal distance from the world origin (to one
 * decimal) and the height (to three decimals).
 */
using UnityEngine;

[System.Serializable]
public class GamePlayerPositionDisplay : MonoBehaviour {
    public GUIStyle itsDisplayStyle;
    Transform itsTransform;

    public virtual void Awake() {
        itsTransform = transform;
    }

    public virtual void OnGUI() {
        Vector3 itsPosition = itsTransform.position;
        GUI.Label(new Rect(Screen.width * 0.5f - 50, 0, 100, 20), (new Vector2(itsPosition.x, itsPosition.z)).magnitude.ToString("F1") + " / " + itsPosition.y.ToString("F3"), itsDisplayStyle);
    }
}
