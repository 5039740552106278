/*
 * Keeps a best score per level for levels 0 to 6 in PlayerPrefs (HighScoreL0 to L6), plus a
 * failure counter per level; a lower score is better and 10000 means no record. Start loads or
 * creates these records, applies a bonus-stage migration and takes the GUI matrix. Runs are then
 * reported through GameStarted, GameCleard or GameFailed. OnGUI draws a records table up to the
 * stored ClearLevel and, after a run ends, that run's level and result.
 */
using System;
using UnityEngine;

[Serializable]
public class GameScoreManager : MonoBehaviour
{
    public GUIStyle itsHeaderStyle;

    public GUIStyle itsHeaderStyle2;

    public GUIStyle itsScoreStyle;

    public GUIStyle itsScoreStyle2;

    public GUIStyle itsTitleStyle;

    public GUIStyle itsTitleStyle2;

    /// <summary>
    /// Best score per level, indexed by level number; OnGUI shows "---" for any value at or above
    /// 10000.
    /// </summary>
    private float[] itsScore = new float[7];

    /// <summary>
    /// A value of -1 marks a failed or unfinished run; OnGUI shows the failure label for any value
    /// not above zero.
    /// </summary>
    private float itsLastScore;

    private int itsLastLevel;

    private Matrix4x4 itsGuiMatrix;

    public void Awake()
    {
        itsLastScore = 0;
        // A level of -1 keeps the last-game panel hidden until GameCleard or GameFailed reports a
        // level.
        itsLastLevel = -1;
    }


    public void Start()
    {
        // Only the level 0 key is checked. If it exists, all seven are read and any other missing
        // key falls back to 1. If it does not exist, ResetScores writes every record.
        if (PlayerPrefs.HasKey("HighScoreL0"))
        {
            itsScore[0] = PlayerPrefs.GetFloat("HighScoreL0", 1);
            itsScore[1] = PlayerPrefs.GetFloat("HighScoreL1", 1);
            itsScore[2] = PlayerPrefs.GetFloat("HighScoreL2", 1);
            itsScore[3] = PlayerPrefs.GetFloat("HighScoreL3", 1);
            itsScore[4] = PlayerPrefs.GetFloat("HighScoreL4", 1);
            itsScore[5] = PlayerPrefs.GetFloat("HighScoreL5", 1);
            itsScore[6] = PlayerPrefs.GetFloat("HighScoreL6", 1);
        }
        else
        {
            ResetScores();
        }
        //Bonus Stage追加
        if (PlayerPrefs.GetInt("BonusStageRevision", 0) < 2)
        {
            if (PlayerPrefs.GetInt("BonusStageRevision", 0) < 1)
            {
                PlayerPrefs.SetFloat("HighScoreL4", 10000.0f);
                itsScore[4] = 10000;
            }
            PlayerPrefs.SetFloat("HighScoreL5", 10000.0f);
            PlayerPrefs.SetFloat("HighScoreL6", 10000.0f);
            itsScore[5] = 10000;
            itsScore[6] = 10000;
            PlayerPrefs.SetInt("BonusStageRevision", 2);
            PlayerPrefs.Save();
        }
        // This assignment comes last in Start, so a ChangeGuiMatrix call made before Start runs is
        // overwritten here.
        itsGuiMatrix = ScreenManager.GetGuiMatrix(Vector2.zero, 1, 0);
    }

    public void OnGUI()
    {
        int lastClearLevel = PlayerPrefs.GetInt("ClearLevel", 0);
        // While ClearLevel is 0, nothing is drawn, not even the last-game panel.
        if (0 < lastClearLevel)
        {
            GUI.matrix = itsGuiMatrix;
            GUI.BeginGroup(new Rect(580, 35, 170, 210), string.Empty);
            GUI.Label(new Rect(0, 0, 170, 30), "成績記録", itsHeaderStyle);
            // Rows start at level 1, so level 0 never appears. Row i sits at y = i * 30 under the
            // header; for example, ClearLevel 3 fills y 30, 60 and 90.
            for (int i = 1; i <= lastClearLevel; i++)
            {
                GUI.Label(new Rect(0, i * 30, 170, 30), "Level-" + i, itsTitleStyle);
                if (itsScore[i] < 10000)
                {
                    GUI.Label(new Rect(0, i * 30, 170, 30), itsScore[i].ToString("F1"), itsScoreStyle);
                }
                else
                {
                    GUI.Label(new Rect(0, i * 30, 170, 30), "---", itsScoreStyle);
                }
            }
            GUI.EndGroup();
            // Example: after GameFailed(2) this shows Level-2 with the failure label, and
            // GameStarted hides it again.
            if (0 <= itsLastLevel)
            {
                GUI.BeginGroup(new Rect(50, 35, 170, 60), string.Empty);
                GUI.Label(new Rect(0, 0, 170, 30), "直前のゲーム", itsHeaderStyle2);
                GUI.Label(new Rect(0, 30, 170, 30), "Level-" + itsLastLevel, itsTitleStyle2);
                if (0 < itsLastScore)
                {
                    GUI.Label(new Rect(0, 30, 170, 30), itsLastScore.ToString("F1"), itsScoreStyle2);
                }
                else
                {
                    GUI.Label(new Rect(0, 30, 170, 30), "失敗", itsScoreStyle2);
                }
                GUI.EndGroup();
            }
        }
    }

    public void GameStarted()
    {
        itsLastScore = -1;
        itsLastLevel = -1;
    }

    /// <summary>
    /// A negative level is ignored entirely. Otherwise the run becomes the last result and replaces
    /// the best only if it is strictly lower. Example: with a best of 42.5, a score of 38.0 is
    /// stored, while 42.5 or 45.0 changes only the last result.
    /// </summary>
    public void GameCleard(float theScore, int theLevel)
    {
        if (0 <= theLevel)
        {
            itsLastScore = theScore;
            itsLastLevel = theLevel;
            if (theScore < itsScore[theLevel])
            {
                itsScore[theLevel] = theScore;
                if (theLevel == 0)
                {
                    PlayerPrefs.SetFloat("HighScoreL0", theScore);
                }
                else if (theLevel == 1)
                {
                    PlayerPrefs.SetFloat("HighScoreL1", theScore);
                }
                else if (theLevel == 2)
                {
                    PlayerPrefs.SetFloat("HighScoreL2", theScore);
                }
                else if (theLevel == 3)
                {
                    PlayerPrefs.SetFloat("HighScoreL3", theScore);
                }
                else if (theLevel == 4)
                {
                    PlayerPrefs.SetFloat("HighScoreL4", theScore);
                }
                else if (theLevel == 5)
                {
                    PlayerPrefs.SetFloat("HighScoreL5", theScore);
                }
                else if (theLevel == 6)
                {
                    PlayerPrefs.SetFloat("HighScoreL6", theScore);
                }
                PlayerPrefs.Save();
            }
        }
    }

    /// <summary>
    /// Marks the last run as failed and adds one to that level's FailedGameL counter. Levels
    /// outside 0 to 6 update only the last-result fields, and unlike GameCleard, no
    /// PlayerPrefs.Save follows.
    /// </summary>
    public void GameFailed(int theLevel)
    {
        itsLastScore = -1;
        itsLastLevel = theLevel;
        if (theLevel == 0)
        {
            PlayerPrefs.SetInt("FailedGameL0", PlayerPrefs.GetInt("FailedGameL0", 0) + 1);
        }
        else if (theLevel == 1)
        {
            PlayerPrefs.SetInt("FailedGameL1", PlayerPrefs.GetInt("FailedGameL1", 0) + 1);
        }
        else if (theLevel == 2)
        {
            PlayerPrefs.SetInt("FailedGameL2", PlayerPrefs.GetInt("FailedGameL2", 0) + 1);
        }
        else if (theLevel == 3)
        {
            PlayerPrefs.SetInt("FailedGameL3", PlayerPrefs.GetInt("FailedGameL3", 0) + 1);
        }
        else if (theLevel == 4)
        {
            PlayerPrefs.SetInt("FailedGameL4", PlayerPrefs.GetInt("FailedGameL4", 0) + 1);
        }
        else if (theLevel == 5)
        {
            PlayerPrefs.SetInt("FailedGameL5", PlayerPrefs.GetInt("FailedGameL5", 0) + 1);
        }
        else if (theLevel == 6)
        {
            PlayerPrefs.SetInt("FailedGameL6", PlayerPrefs.GetInt("FailedGameL6", 0) + 1);
        }
    }

    /// <summary>
    /// Writes 10000 to every best score and 0 to every failure counter, saves them, then mirrors
    /// the scores in memory. ClearLevel and BonusStageRevision are left unchanged.
    /// </summary>
    public void ResetScores()
    {
        PlayerPrefs.SetFloat("HighScoreL0", 10000.0f);
        PlayerPrefs.SetFloat("HighScoreL1", 10000.0f);
        PlayerPrefs.SetFloat("HighScoreL2", 10000.0f);
        PlayerPrefs.SetFloat("HighScoreL3", 10000.0f);
        PlayerPrefs.SetFloat("HighScoreL4", 10000.0f);
        PlayerPrefs.SetFloat("HighScoreL5", 10000.0f);
        PlayerPrefs.SetFloat("HighScoreL6", 10000.0f);
        PlayerPrefs.SetInt("FailedGameL0", 0);
        PlayerPrefs.SetInt("FailedGameL1", 0);
        PlayerPrefs.SetInt("FailedGameL2", 0);
        PlayerPrefs.SetInt("FailedGameL3", 0);
        PlayerPrefs.SetInt("FailedGameL4", 0);
        PlayerPrefs.SetInt("FailedGameL5", 0);
        PlayerPrefs.SetInt("FailedGameL6", 0);
        PlayerPrefs.Save();
        itsScore[0] = 10000;
        itsScore[1] = 10000;
        itsScore[2] = 10000;
        itsScore[3] = 10000;
        itsScore[4] = 10000;
        itsScore[5] = 10000;
        itsScore[6] = 10000;
    }

    public void ChangeGuiMatrix(Matrix4x4 theGuiMatrix)
    {
        itsGuiMatrix = theGuiMatrix;
    }
}
