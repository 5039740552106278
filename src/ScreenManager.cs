using UnityEngine;

/// <summary>
/// The OnGUI rects are written for a virtual 800x600 screen; this lays it onto the real one.
/// </summary>
public class ScreenManager {

    /// <summary>
    /// theOffset moves the virtual screen, in its own units, and theScale scales it. theFitMode 0
    /// keeps its 4:3 shape, as large as fits and centred; any other value stretches it over the
    /// whole screen.
    /// </summary>
    public static Matrix4x4 GetGuiMatrix(Vector2 theOffset, float theScale, int theFitMode) {
        float theScaleX = Screen.width / 800f;
        float theScaleY = Screen.height / 600f;
        if (theFitMode == 0) {
            theScaleX = Mathf.Min(theScaleX, theScaleY);
            theScaleY = theScaleX;
        }
        Matrix4x4 theMatrix = Matrix4x4.identity;
        theMatrix.m00 = theScaleX * theScale;
        theMatrix.m11 = theScaleY * theScale;
        theMatrix.m03 = (Screen.width - 800 * theMatrix.m00) * 0.5f + theOffset.x * theMatrix.m00;
        theMatrix.m13 = (Screen.height - 600 * theMatrix.m11) * 0.5f + theOffset.y * theMatrix.m11;
        return theMatrix;
    }
}
