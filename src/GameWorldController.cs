/*
 * Runs the game's top-level loop: a menu phase, then either a level or a runner game, repeated
 * until a menu choice of 9 or more ends the session. Start drives the loop as a coroutine. Each
 * phase instantiates a controller object and polls every 0.1 s until that object is destroyed.
 * Update, ActionCommand and GameBreak only set fields (key requests, the chosen index, a break
 * flag), which the running coroutine reads on its next poll. OnGUI draws from the same shared
 * state: the end notice, the score-reset prompt or the win label.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class GameWorldController : MonoBehaviour
{
	public GameObject itsMenuController;

	/// <summary>
	/// LevelGames indexes this with itsActionIndex, and Start only calls it for values 0 to 6,
	/// matching the seven slots the constructor allocates.
	/// </summary>
	public GameObject[] itsGameSequence;

	public GameObject itsGameSequenceR;

	public GameObject itsGameTimer;

	public TextAsset itsVersionText;

	public GUIStyle itsVersionStyle;

	public GUIStyle itsEndStyle;

	public GUIStyle itsMenuStyle;

	/// <summary>
	/// Negative values run RunnerGame, 0 to 6 run a level, 7 or 8 go straight back to the menu, and
	/// 9 or more leave the Start loop.
	/// </summary>
	private int itsActionIndex;

	private GameObject itsControllInstance;

	private GameObject itsTimerInstance;

	private Transform itsGamePlayerTransform;

	private GamePlayerController itsGamePlayerController;

	/// <summary>
	/// Set to -1 while a game runs, 1 after a clear (shown as the win label), 2 after a fall or
	/// break request, and 0 otherwise.
	/// </summary>
	private int itsEndStatus;

	private bool itsBreakRequest;

	private bool itsHomeRequest;

	private bool itsMntRequest;

	private bool isMntMode;

	private bool isEnded;

	private Matrix4x4 itsGuiMatrix;

	public GameWorldController()
	{
		itsGameSequence = new GameObject[7];
	}

	public virtual IEnumerator Start()
	{
		if (!PlayerPrefs.HasKey("ClearLevel"))
		{
			PlayerPrefs.SetInt("ClearLevel", 0);
			PlayerPrefs.Save();
		}
		// A Player-tagged object must exist when Start runs, or the transform access throws.
		itsGamePlayerTransform = GameObject.FindWithTag("Player").transform;
		itsGamePlayerController = itsGamePlayerTransform.GetComponent<GamePlayerController>();
		itsActionIndex = 0;
		itsEndStatus = 0;
		isMntMode = false;
		isEnded = false;
		itsGuiMatrix = ScreenManager.GetGuiMatrix(Vector2.zero, 1, 0);
		yield return new WaitForSeconds(0.1f);
		// MainMenu resets the index to 0 on entry, so the value tested here is whatever
		// ActionCommand set while the menu instance was alive.
		while (itsActionIndex < 9)
		{
			yield return StartCoroutine(MainMenu());
			yield return new WaitForSeconds(0.2f);
			if (itsActionIndex < 7)
			{
				if (itsActionIndex < 0)
				{
					yield return StartCoroutine(RunnerGame());
				}
				else
				{
					yield return StartCoroutine(LevelGames());
				}
			}
		}
		yield return new WaitForSeconds(0.3f);
		// Application.Quit has no effect in the editor, so the end notice is shown there instead.
		if (Application.isEditor)
		{
			isEnded = true;
		}
		else
		{
			Application.Quit();
		}
	}

	public virtual void Update()
	{
		// Key presses are only recorded while a menu or game instance exists; they are consumed by
		// MainMenu.
		if (itsControllInstance)
		{
			if (Input.GetKeyDown("home"))
			{
				itsHomeRequest = true;
			}
			if (Input.GetKeyDown("escape"))
			{
				itsMntRequest = true;
			}
		}
	}

	public virtual void OnGUI()
	{
		GUI.matrix = itsGuiMatrix;
		GUI.Label(new Rect(10f, 5f, 200f, 20f), itsVersionText.text, itsVersionStyle);
		if (isEnded)
		{
			GUI.BeginGroup(new Rect(10f, 350f, 780f, 240f));
			GUI.Label(new Rect(0f, 0f, 780f, 40f), "終了しました。", itsMenuStyle);
			GUI.Label(new Rect(0f, 50f, 780f, 40f), "ウインドウを閉じてください。", itsMenuStyle);
			GUI.Label(new Rect(0f, 100f, 780f, 40f), string.Empty, itsMenuStyle);
			GUI.Label(new Rect(0f, 150f, 780f, 40f), string.Empty, itsMenuStyle);
			GUI.Label(new Rect(0f, 200f, 780f, 40f), string.Empty, itsMenuStyle);
			GUI.EndGroup();
		}
		else if (isMntMode)
		{
			GUI.BeginGroup(new Rect(10f, 350f, 780f, 240f));
			GUI.Label(new Rect(0f, 0f, 780f, 40f), "成績をクリアしますか？", itsMenuStyle);
			// Confirming resets the stored clear level and the scores held by GameScoreManager on
			// this object.
			if (GUI.Button(new Rect(0f, 50f, 780f, 40f), "◆ はい。", itsMenuStyle))
			{
				PlayerPrefs.SetInt("ClearLevel", 0);
				GetComponent<GameScoreManager>().ResetScores();
				isMntMode = false;
			}
			if (GUI.Button(new Rect(0f, 100f, 780f, 40f), "◆ いいえ。", itsMenuStyle))
			{
				isMntMode = false;
			}
			GUI.Label(new Rect(0f, 150f, 780f, 40f), string.Empty, itsMenuStyle);
			GUI.Label(new Rect(0f, 200f, 780f, 40f), string.Empty, itsMenuStyle);
			GUI.EndGroup();
		}
		else if (itsEndStatus == 1)
		{
			GUI.Label(new Rect(0f, 0f, 800f, 600f), "勝利！", itsEndStyle);
		}
	}

	public virtual void ActionCommand(int theValue)
	{
		itsActionIndex = theValue;
	}

	public virtual void GameBreak()
	{
		itsBreakRequest = true;
	}

	private IEnumerator MainMenu()
	{
		// Waits until the player's distance from the origin is within 0.35 of 2.5, so between 2.15
		// and 2.85.
		while (0.35f < Mathf.Abs(itsGamePlayerTransform.position.magnitude - 2.5f))
		{
			yield return new WaitForSeconds(0.1f);
		}
		itsHomeRequest = false;
		itsMntRequest = false;
		itsActionIndex = 0;
		itsControllInstance = Instantiate(itsMenuController, Vector3.up * 2.5f, Quaternion.identity);
		while (itsControllInstance)
		{
			float thePlayerDistance = itsGamePlayerTransform.position.magnitude;
			if (itsHomeRequest)
			{
				if (!isMntMode && thePlayerDistance > 3f)
				{
					itsGamePlayerController.StartAutoDrive();
				}
				itsHomeRequest = false;
			}
			if (itsMntRequest)
			{
				// The reset prompt opens only if this object's renderer is visible and its depth
				// in front of the main camera is under 10.
				if (GetComponent<Renderer>().isVisible && Camera.main.WorldToViewportPoint(transform.position).z < 10f)
				{
					isMntMode = true;
				}
				itsMntRequest = false;
			}
			// Any tick with the player closer than 25 to the origin clears the reset prompt.
			if (thePlayerDistance < 25f)
			{
				isMntMode = false;
			}
			yield return new WaitForSeconds(0.1f);
		}
	}

	private IEnumerator LevelGames()
	{
		// The penalty level returned here is passed on to the timer together with the level index.
		int thePenaltyLevel = itsGamePlayerController.GameStart();
		Cursor.visible = false;
		itsEndStatus = -1;
		itsBreakRequest = false;
		itsControllInstance = Instantiate(itsGameSequence[itsActionIndex]);
		itsTimerInstance = Instantiate(itsGameTimer);
		itsTimerInstance.GetComponent<GameTimerAction>().SetGameLevel(itsActionIndex, thePenaltyLevel);
		while (itsControllInstance)
		{
			yield return new WaitForSeconds(0.1f);
			// Falling below y = 0 ends the level as a failure, the same as a break request.
			if (itsGamePlayerTransform.position.y < 0f)
			{
				Destroy(itsControllInstance);
				itsEndStatus = 2;
			}
			if (itsBreakRequest)
			{
				Destroy(itsControllInstance);
				itsEndStatus = 2;
			}
		}
		// The status is still -1 only if the sequence object destroyed itself, which counts as a
		// clear.
		if (itsEndStatus < 0)
		{
			itsEndStatus = 1;
			itsTimerInstance.GetComponent<GameTimerAction>().GameClear();
			GetComponent<AudioSource>().PlayDelayed(0.2f);
		}
		yield return new WaitForSeconds(0.5f);
		Destroy(itsTimerInstance);
		yield return new WaitForSeconds(0.5f);
		// Raises stored progress only to a higher level, on a clear or by chance: with 165
		// recorded failures BountyRate gives (165 - 30) / 270 = 0.5.
		if (PlayerPrefs.GetInt("ClearLevel") < itsActionIndex && (itsEndStatus == 1 || UnityEngine.Random.value < BountyRate()))
		{
			PlayerPrefs.SetInt("ClearLevel", itsActionIndex);
			PlayerPrefs.Save();
		}
		yield return new WaitForSeconds(4f);
		Cursor.visible = true;
		GameObject[] theCleanObjects = GameObject.FindGameObjectsWithTag("Enemy");
		if (theCleanObjects != null)
		{
			foreach (GameObject theCleanObject in theCleanObjects)
			{
				if (theCleanObject)
				{
					Destroy(theCleanObject);
				}
			}
		}
		yield return new WaitForSeconds(0.1f);
		// Destroy takes effect at the end of the frame, so the object is renamed first; otherwise
		// Find would return it again and the loop would not end.
		for (GameObject theKnockDown = GameObject.Find("KnockDown"); theKnockDown; theKnockDown = GameObject.Find("KnockDown"))
		{
			theKnockDown.name = "KnockDownDestroyed";
			Destroy(theKnockDown);
		}
		// After a failure the player first stands up, and waits longer before auto drive resumes
		// than after a clear.
		if (1 < itsEndStatus)
		{
			itsEndStatus = 0;
			itsGamePlayerController.StandUp();
			yield return new WaitForSeconds(0.1f);
			itsGamePlayerController.GameEnd();
			yield return new WaitForSeconds(0.77f);
			itsGamePlayerController.StartAutoDrive();
		}
		else
		{
			itsEndStatus = 0;
			itsGamePlayerController.GameEnd();
			yield return new WaitForSeconds(0.2f);
			itsGamePlayerController.StartAutoDrive();
		}
	}

	private float BountyRate()
	{
		int theRetries;
		switch (itsActionIndex)
		{
		case 1:
			theRetries = PlayerPrefs.GetInt("FailedGameL1", 0);
			break;
		case 2:
			theRetries = PlayerPrefs.GetInt("FailedGameL2", 0);
			break;
		case 3:
			theRetries = PlayerPrefs.GetInt("FailedGameL3", 0);
			break;
		case 4:
			theRetries = PlayerPrefs.GetInt("FailedGameL4", 0);
			break;
		case 5:
			theRetries = PlayerPrefs.GetInt("FailedGameL5", 0);
			break;
		case 6:
			theRetries = PlayerPrefs.GetInt("FailedGameL6", 0);
			break;
		default:
			theRetries = 0;
			break;
		}
		// Thirty or fewer failures give a rate of 0 or less, so the random draw never succeeds;
		// 300 failures give 1.
		return (theRetries - 30) / 270f;
	}

	/// <summary>
	/// Like LevelGames, but with no fall check, no progress saving and a penalty level of 0.
	/// </summary>
	private IEnumerator RunnerGame()
	{
		itsGamePlayerController.GameStart();
		Cursor.visible = false;
		itsEndStatus = -1;
		itsBreakRequest = false;
		itsControllInstance = Instantiate(itsGameSequenceR);
		itsTimerInstance = Instantiate(itsGameTimer);
		itsTimerInstance.GetComponent<GameTimerAction>().SetGameLevel(itsActionIndex, 0);
		while (itsControllInstance)
		{
			yield return new WaitForSeconds(0.1f);
			if (itsBreakRequest)
			{
				Destroy(itsControllInstance);
				itsEndStatus = 2;
			}
		}
		if (itsEndStatus < 0)
		{
			itsTimerInstance.GetComponent<GameTimerAction>().GameClear();
			itsEndStatus = 1;
			GetComponent<AudioSource>().PlayDelayed(0.2f);
		}
		yield return new WaitForSeconds(0.5f);
		Destroy(itsTimerInstance);
		// A clear holds the result for 4.5 s, a break only 0.5 s.
		if (itsEndStatus == 1)
		{
			yield return new WaitForSeconds(4.5f);
		}
		else
		{
			yield return new WaitForSeconds(0.5f);
		}
		Cursor.visible = true;
		itsEndStatus = 0;
		itsGamePlayerController.GameEnd();
		yield return new WaitForSeconds(0.2f);
		itsGamePlayerController.StartAutoDrive();
	}

	/// <summary>
	/// Replaces the matrix OnGUI applies on every call.
	/// </summary>
	public virtual void ChangeGuiMatrix(Matrix4x4 theGuiMatrix)
	{
		itsGuiMatrix = theGuiMatrix;
	}
}
