/*
 * Xunit tests that drive the angel's menu with scripted input and check it by the texts the GUI
 * shows. Each test feeds clicks, keys, axis values and waits to Do, then asserts on shown text, on
 * whether the angel object exists, or on the player's position. OpenMenu puts the game at the
 * menu's opening question before most tests start, and the short waits after each step let the
 * game advance before the next check.
 */
using UnityEngine;
using Xunit;

public class MenuTest : GameTest {
    [Fact]
    public void MenuScreensAndHelpPages() {
        OpenMenu();
        Do("click ◆ はい", "wait 0.1");
        Assert.True(Shows("レベルを選んでね。"));
        GUI.Shown theLevel2 = GUI.shown.Find(theShown => theShown.text == "◆ Level-2 簡単");
        // With no ClearLevel saved in this test, Level-2 is listed as plain text rather than a
        // button, and its style must be the very same object as the menu controller's pale style.
        Assert.False(theLevel2.isButton);
        Assert.Same(GameObject.Find("Angel(Clone)").GetComponent<GameMenuController>().itsPaleStyle, theLevel2.style);
        Do("click ◆ 戻る", "wait 0.1", "click ◆ 何をする", "wait 0.1");
        Assert.True(Shows("このフィールドに現れる小鬼たちを全て倒すんだ。"));
        Do("click ◆ わかりました", "wait 0.1", "click ◆ 詳しい", "wait 0.1");
        Assert.True(Shows("【操作】"));
        Do("click 次へ", "wait 0.1");
        Assert.True(Shows("【小鬼】"));
        Do("click 最後へ", "wait 0.1");
        Assert.True(Shows("【成績】") && !Shows("次へ"));
        Do("click 前へ", "wait 0.1");
        Assert.True(Shows("【小鬼】"));
        Do("click 最初へ", "wait 0.1");
        Assert.True(Shows("【操作】") && !Shows("前へ"));
        Do("click 戻る", "wait 0.1");
        Assert.True(Shows("ちょっと遊んで行くかい？"));
    }

    [Fact]
    public void MenuOpensOnlyNearAndFacingTheAngel() {
        // Driving forward for 1.5 s brings the angel into the scene without opening the menu; a
        // further 0.3 s closer opens it, and turning away for 2 s closes it again.
        Do("wait 0.3", "axis GoForward 1", "wait 1.5", "axis GoForward 0", "wait 1.5");
        Assert.NotNull(GameObject.Find("Angel(Clone)"));
        Assert.False(Shows("ちょっと遊んで行くかい？"));
        Do("axis GoForward 1", "wait 0.3", "axis GoForward 0", "wait 0.1");
        Assert.True(Shows("ちょっと遊んで行くかい？"));
        Do("axis TurnRight 1", "wait 2", "axis TurnRight 0", "wait 0.1");
        Assert.False(Shows("ちょっと遊んで行くかい？"));
    }

    [Fact]
    public void NumberKeysHonourTheClearedLevel() {
        // With ClearLevel at 2, key 4 is ignored and the menu stays open, while key 3 starts
        // Level-3.
        Save("ClearLevel", 2);
        Restart();
        OpenMenu();
        Do("key 4", "wait 0.5");
        Assert.True(Shows("ちょっと遊んで行くかい？"));
        Do("key 3");
        WaitFor("Level-3 困難");
    }

    [Fact]
    public void LeavingSaysGoodbyeAndQuits() {
        OpenMenu();
        Do("click ◆ 帰ります", "wait 0.1");
        Assert.True(Shows("本当に帰るのかい？"));
        Do("click ◆ いいえ", "wait 0.1", "click ◆ 帰ります", "wait 0.1", "click ◆ はい", "wait 0.1");
        Assert.True(Shows("また来てね。"));
        Do("wait 3");
        Assert.Null(GameObject.Find("Angel(Clone)"));
        Assert.True(Application.hasQuit);
    }

    [Fact]
    public void HomeDrivesBackToTheCentre() {
        OpenMenu();
        // After backing away, Home starts auto driving, shown by its message, which is gone after
        // 8 s. The player must then be 2.4 to 2.6 from the origin in the XZ plane, and the
        // origin's local x within ±0.01 means it lies on the player's forward axis.
        Do("axis GoForward -1", "wait 2.5", "axis GoForward 0", "key home", "wait 0.2");
        Assert.True(Shows("自動運転中です。"));
        Do("wait 8");
        Assert.False(Shows("自動運転中です。"));
        Assert.InRange(new Vector2(Player.position.x, Player.position.z).magnitude, 2.4f, 2.6f);
        Assert.InRange(Player.InverseTransformPoint(Vector3.zero).x, -0.01f, 0.01f);
    }
}
