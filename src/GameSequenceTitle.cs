/*
 * Draws a title label scaled by a GUI matrix taken from ScreenManager, which ChangeGuiMatrix can
 * later replace.
 */
using UnityEngine;

[System.Serializable]
public class GameSequenceTitle : MonoBehaviour {

	public	string	itsTitleText;
	public	GUIStyle	itsTitleStyle;
		private	Matrix4x4 itsGuiMatrix;

//---------------------------------------------------
	void Start(){
		itsGuiMatrix	= ScreenManager.GetGuiMatrix(Vector2.zero,1,0);
	}

//---------------------------------------------------
	void OnGUI(){
		// Setting GUI.matrix on every OnGUI pass keeps a replaced matrix in effect from the next
		// frame.
		GUI.matrix  = itsGuiMatrix;
		GUI.Label(new Rect(40, 35, 190, 30), itsTitleText, itsTitleStyle);
	}

//--------------------------------------------------------
	public void	ChangeGuiMatrix(Matrix4x4 theGuiMatrix){
		itsGuiMatrix	= theGuiMatrix;
	}

}
