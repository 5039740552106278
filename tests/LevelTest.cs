/*
 * Plays levels of the game through GameTest's console commands and checks what shows on screen,
 * where bodies move and what PlayerPrefs keeps. It covers a won level, an imp that rises, closes
 * in and moves off, a loss to imps, a loss to GameBreak, and the runner that kicking the angel
 * starts.
 */
using UnityEngine;
using Xunit;

public class LevelTest : GameTest {
    /// <summary>
    /// Sets the player's protector level directly, before the menu opens, so the run starts with
    /// it.
    /// </summary>
    static void Protect(int theLevel) {
        GameObject.Find("Player").GetComponent<PlayersEquipments>().itsProtectorLevel = theLevel;
    }

    static float Distance(GameObject theBody) {
        return (theBody.transform.position - Player.position).magnitude;
    }

    [Fact]
    public void KickingEveryImpWinsTheLevelWithTheProtectorPenalty() {
        Protect(1);
        WinLevel("1");
        Assert.InRange(PlayerPrefs.GetFloat("HighScoreL1"), 1005, 1030);
        Assert.Equal(1, PlayerPrefs.GetInt("ClearLevel"));
    }

    [Fact]
    public void ImpsRiseChaseJumpAndRetreat() {
        Protect(9);
        OpenMenu();
        Do("key 0");
        WaitFor("Level-0");
        Do("wait 1.1");
        // The second body tagged Enemy, in the order that FindGameObjectsWithTag returns them.
        GameObject theImp = Enemies[1];
        EnemyMotor theMotor = theImp.GetComponent<EnemyMotor>();
        Assert.True(theImp.transform.position.y < 0 && !theMotor.IsActive());
        Do("wait 1.5");
        // After 2.6 s in all, the imp stands at exactly y 0.5 and is active; at 1.1 s it was still
        // under the ground and inactive.
        Assert.True(theImp.transform.position.y == 0.5f && theMotor.IsActive());
        float theDistance = Distance(theImp);
        Do("wait 1");
        Assert.True(Distance(theImp) < theDistance - 1);
        // Puts the player one unit in front of the imp along its facing; 1.5 s later the imp must
        // be more than 2 away.
        Player.position = theImp.transform.position + theImp.transform.TransformDirection(Vector3.forward);
        Do("wait 1.5");
        Assert.True(Distance(theImp) > 2);
        // Waits until the imp leaves y 0.5 or 10 s pass, then checks how far it is from the
        // player.
        for (float theEnd = Time.time + 10; theImp.transform.position.y == 0.5f && Time.time < theEnd; )
            Do("wait 0.02");
        Assert.InRange(Distance(theImp), 1.2f, 2.1f);
    }

    [Fact]
    public void AnImpKickingTheHeadCostsTheProtectorThenTheLevel() {
        Save("ClearLevel", 1);
        // Restarting reloads PlayerPrefs, so the game starts with the saved ClearLevel of 1.
        Restart();
        Protect(1);
        Transform theCamera = GameObject.Find("Main Camera").transform;
        Vector3 theCameraPosition = theCamera.localPosition;
        OpenMenu();
        Do("key 0");
        WaitFor("防具+1");
        for (float theEnd = Time.time + 30; Shows("防具+1") && Time.time < theEnd; )
            Do("wait 0.02");
        Assert.NotEqual(theCameraPosition, theCamera.localPosition);
        Assert.False(Shows("やられた！"));
        WaitFor("やられた！");
        WaitFor("失敗");
        Assert.Equal(1, PlayerPrefs.GetInt("FailedGameL0"));
        WaitFor("自動運転中です。");
        Assert.True(Player.position.y > -0.1f);
        Assert.Equal(theCameraPosition, theCamera.localPosition);
    }

    [Fact]
    public void KickingTheAngelStartsTheRunnerCourse() {
        OpenMenu();
        Do("wait 1.5", "axis GoForward 1", "hold Jump", "wait 0.3", "release Jump", "wait 1", "axis GoForward 0");
        Assert.Null(GameObject.Find("Angel(Clone)"));
        WaitFor("追いかけっこ");
        GameObject theRunner = GameObject.FindWithTag("Runner");
        Do("wait 1");
        float theDistance = Distance(theRunner);
        Do("wait 1");
        Assert.True(Distance(theRunner) > theDistance);
        Kick(theRunner);
        // Object's bool conversion gives false once the runner's GameObject is destroyed.
        Assert.False(theRunner);
        WaitFor("勝利！");
    }

    [Fact]
    public void GameBreakEndsTheGameAsLost() {
        Save("ClearLevel", 1);
        Restart();
        OpenMenu();
        Do("key 1", "wait 2");
        World.GameBreak();
        WaitFor("失敗");
        Assert.Equal(1, PlayerPrefs.GetInt("FailedGameL1"));
        WaitFor("自動運転中です。");
        OpenMenu();
        Do("click ◆ 帰ります", "wait 0.1", "click ◆ はい", "wait 3");
        Restart();
        // The count read after a second Restart comes from the saved file.
        Assert.Equal(1, PlayerPrefs.GetInt("FailedGameL1"));
    }
}
