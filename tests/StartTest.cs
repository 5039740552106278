/*
 * Tests for the start screen, player movement and the GUI matrix that maps the virtual screen onto
 * the real one. The matrix test sets screen size and equipment before opening the menu, then sends
 * ChangeGuiMatrix with the identity to every object that draws GUI so rects can be checked in
 * virtual coordinates.
 */
using UnityEngine;
using Xunit;

public class StartTest : GameTest {
    [Fact]
    public void StartShowsWelcomeVersionAndPosition() {
        Do("wait 0.3");
        Assert.True(Shows("ようこそ「小鬼踏み」へ。"));
        Assert.True(Shows("Ver 1.0"));
        Assert.True(Shows("7.0 / 0.500"));
    }

    [Fact]
    public void MovingJumpingAndStopping() {
        // A short jump lifts the player above 0.6 and hides the welcome text; after 1.5 s the
        // height is back to 0.5, checked to three decimals.
        Do("wait 0.3", "hold Jump", "wait 0.1", "release Jump");
        Assert.False(Shows("ようこそ"));
        Assert.True(Player.position.y > 0.6f);
        Do("wait 1.5");
        Assert.Equal(0.5f, Player.position.y, 3);
        Do("axis TurnRight 1", "wait 1", "axis TurnRight 0", "axis GoForward 1", "wait 1");
        Assert.InRange(Player.position.x, 2.5f, 3.5f);
        // Holding Void stops movement: x must match exactly after a further second.
        Do("hold Void", "wait 0.1");
        float theX = Player.position.x;
        Do("wait 1");
        Assert.Equal(theX, Player.position.x);
    }

    [Fact]
    public void GuiMatrixMapsTheVirtualScreenAndCanBeReplaced() {
        Save("ClearLevel", 1);
        Restart();
        // Worked example: Ver 1.0 sits at (10, 5, 200, 20) in virtual coordinates, so with a 200
        // pixel left margin it maps to x 200 + 10 × 1.5 = 215, y 7.5, size 300 × 30.
        UnityEngine.Screen.width = 1600;
        UnityEngine.Screen.height = 900;
        GameObject.Find("Player").GetComponent<PlayersEquipments>().itsProtectorLevel = 1;
        OpenMenu();
        // 900 / 600 scales by 1.5, and the 1200 wide screen is centred in 1600.
        Assert.Equal(new Rect(215, 7.5f, 300, 30), RectOf("Ver 1.0"));
        // Each GUI drawer holds its own matrix, so the sequence and timer objects spawned by
        // starting Level-1 get the message separately.
        GameObject.Find("Angel(Clone)").SendMessage("ChangeGuiMatrix", Matrix4x4.identity);
        Do("wait 0.1");
        Assert.Equal(new Rect(10, 350, 780, 40), RectOf("ちょっと遊んで行くかい？"));
        Do("key 1", "wait 2");
        foreach (string theName in new[] { "MasterCube", "Player", "GameSequence1(Clone)", "GameTimer(Clone)" })
            GameObject.Find(theName).SendMessage("ChangeGuiMatrix", Matrix4x4.identity);
        Do("wait 0.1");
        Assert.Equal(new Rect(10, 5, 200, 20), RectOf("Ver 1.0"));
        Assert.Equal(new Rect(580, 35, 170, 30), RectOf("成績記録"));
        Assert.Equal(new Rect(40, 94, 190, 30), RectOf("防具+1"));
        Assert.Equal(new Rect(40, 35, 190, 30), RectOf("Level-1 練習"));
        Assert.Equal(new Rect(40, 65, 190, 30), RectOf("経過時間："));
    }

    static Rect RectOf(string theText) {
        return GUI.shown.Find(theShown => theShown.text == theText).rect;
    }
}
