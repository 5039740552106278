/*
 * Tests for progress and records kept in PlayerPrefs: ClearLevel, the best times HighScoreL0 to
 * HighScoreL6, the BonusStageRevision upgrade and the FailedGameL counters. Each test seeds values
 * with Save or PlayerPrefs, usually restarts so they are read at startup, then plays and checks
 * the stored values or the records line.
 */
using UnityEngine;
using Xunit;

public class RecordsTest : GameTest {
    [Fact]
    public void ProgressOnlyRisesAndRecordsSurviveARestart() {
        Save("ClearLevel", 3);
        Restart();
        WinLevel("1");
        // Winning Level-1 while ClearLevel is 3 leaves it at 3, so progress is not lowered.
        Assert.Equal(3, PlayerPrefs.GetInt("ClearLevel"));
        Restart();
        Do("wait 0.1");
        string theTime = PlayerPrefs.GetFloat("HighScoreL1").ToString("F1");
        Assert.Contains("成績記録 | Level-1 | " + theTime + " | Level-2 | --- | Level-3 | ---", Screen());
    }

    [Fact]
    public void FirstStartAndOldSaves() {
        Do("wait 0.1");
        for (int i = 0; i < 7; i++)
            Assert.Equal(10000, PlayerPrefs.GetFloat("HighScoreL" + i));
        // For revision 0 and 1, every time is set to 50: Level-3 keeps 50, Level-4 is reset only
        // from revision 0, Levels 5 and 6 are reset from both, and the revision ends at 2.
        foreach (int theRevision in new[] { 0, 1 }) {
            for (int i = 0; i < 7; i++)
                PlayerPrefs.SetFloat("HighScoreL" + i, 50);
            Save("BonusStageRevision", theRevision);
            Restart();
            Do("wait 0.1");
            Assert.Equal(50, PlayerPrefs.GetFloat("HighScoreL3"));
            Assert.Equal(theRevision == 0 ? 10000 : 50, PlayerPrefs.GetFloat("HighScoreL4"));
            Assert.Equal(10000, PlayerPrefs.GetFloat("HighScoreL5"));
            Assert.Equal(10000, PlayerPrefs.GetFloat("HighScoreL6"));
            Assert.Equal(2, PlayerPrefs.GetInt("BonusStageRevision"));
        }
    }

    [Fact]
    public void ALossUnlocksTheLevelByChanceOnlyAfterManyFails() {
        // Each tuple gives the level key, the preset fail count and the expected ClearLevel after
        // one loss. ClearLevel is not reset between rounds, so the last case's 1 comes from its
        // own loss.
        foreach ((string theKey, int theFails, int theClearLevel) in new[] { ("1", 28, 0), ("0", 1000, 0), ("1", 299, 1) }) {
            PlayerPrefs.SetInt("FailedGameL" + theKey, theFails);
            OpenMenu();
            Do("key " + theKey, "wait 2");
            World.GameBreak();
            WaitFor("自動運転中です。");
            Assert.Equal(theClearLevel, PlayerPrefs.GetInt("ClearLevel"));
        }
    }

    [Fact]
    public void EscapeBesideTheMasterCubeClearsTheRecords() {
        PlayerPrefs.SetFloat("HighScoreL0", 30);
        Save("ClearLevel", 2);
        Restart();
        // Driving forward 11 s brings the player beside the master cube, where Escape asks to
        // clear records. Answering no keeps ClearLevel at 2, while yes resets it to 0, HighScoreL0
        // to 10000, and hides the records line.
        Do("wait 0.3", "axis GoForward 1", "wait 11", "axis GoForward 0", "key escape", "wait 0.2");
        Assert.True(Shows("成績をクリアしますか？"));
        Do("click ◆ いいえ", "wait 0.1");
        Assert.False(Shows("成績をクリアしますか？"));
        Assert.Equal(2, PlayerPrefs.GetInt("ClearLevel"));
        Do("key escape", "wait 0.2", "click ◆ はい", "wait 0.1");
        Assert.False(Shows("成績をクリアしますか？") || Shows("成績記録"));
        Assert.Equal(0, PlayerPrefs.GetInt("ClearLevel"));
        Assert.Equal(10000, PlayerPrefs.GetFloat("HighScoreL0"));
    }
}
