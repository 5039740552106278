/*
 * Calls GameScoreManager directly: after 50 a worse 60 is ignored, a better 40 replaces it, and a
 * time for level -1 leaves Level-2's record at 40.
 */
using UnityEngine;
using Xunit;

public class ScoreTest : GameTest {
    [Fact]
    public void BestTimeIsKeptAndNegativeLevelIgnored() {
        Do("wait 0.1");
        GameScoreManager theScores = GameObject.Find("MasterCube").GetComponent<GameScoreManager>();
        theScores.GameCleard(50, 2);
        theScores.GameCleard(60, 2);
        Assert.Equal(50, PlayerPrefs.GetFloat("HighScoreL2"));
        theScores.GameCleard(40, 2);
        theScores.GameCleard(10, -1);
        Assert.Equal(40, PlayerPrefs.GetFloat("HighScoreL2"));
    }
}
