/*
 * Times a game from Start, adds a penalty, displays the running time, and reports the result to
 * GameScoreManager when destroyed. GameClear freezes the time, and OnDestroy then chooses between
 * a clear report with that time and a failure report.
 */
using UnityEngine;

[System.Serializable]
public class GameTimerAction : MonoBehaviour {

	public	GUIStyle	itsTitleStyle;
	public	GUIStyle	itsTimerStyle;

		[System.NonSerialized]
		static	public	GameScoreManager	itsScoreManager;

		private	int	itsGameLevel;
		private	int	itsGamePenalty;
		
		private	float	itsStartTime;
		private	float	itsPastTime;
		private bool	isGameClear;
		private	Matrix4x4 itsGuiMatrix;

//--------------------------------------------------------
	void	Start () {

		if	(!itsScoreManager)		itsScoreManager	= GameObject.Find("MasterCube").GetComponent<GameScoreManager>();

		itsScoreManager.GameStarted();
	
		itsStartTime	= Time.time;
		itsPastTime		= 0;
		isGameClear		= false;
		itsGuiMatrix	= ScreenManager.GetGuiMatrix(Vector2.zero,1,0);
	}

//--------------------------------------------------------
	void	Update () {
		// Once cleared, the last value is kept for display and reporting.
		if(!isGameClear)	itsPastTime	= Time.time - itsStartTime + itsGamePenalty;
	}
	
//--------------------------------------------------------
	void	OnDestroy(){
		
		// The outcome is settled only on destruction, so GameClear must be called before this
		// object is destroyed.
		if(isGameClear){
			itsScoreManager.GameCleard(itsPastTime,itsGameLevel);
		}else{
			itsScoreManager.GameFailed(itsGameLevel);
		}
		
	}

//--------------------------------------------------------
	void	OnGUI(){
		GUI.matrix  = itsGuiMatrix;
		GUI.Label(new Rect(40, 65, 190, 30), "経過時間：", itsTitleStyle);
		// Shows one decimal, so 12.34 displays as 12.3.
		GUI.Label(new Rect(40, 64, 190, 30), itsPastTime.ToString("F1"), itsTimerStyle);
	}

//--------------------------------------------------------
	public void	SetGameLevel(int theLevel,int thePenalty){
		itsGameLevel	= theLevel;
		// The penalty is stored multiplied by 1000 and added straight into the elapsed seconds, so
		// a penalty of 2 adds 2000. The level stays 0 if this is never called.
		itsGamePenalty	= thePenalty*1000;
	}

//--------------------------------------------------------
	public void	GameClear(){
		isGameClear	= true;
	}
	
//--------------------------------------------------------
	public void	ChangeGuiMatrix(Matrix4x4 theGuiMatrix){
		itsGuiMatrix	= theGuiMatrix;
	}

}
