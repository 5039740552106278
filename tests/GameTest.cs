using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game afresh from the example's scene, with its own saved preferences, and
// plays it through the example's console.
public abstract class GameTest {
    protected readonly GameConsole itsConsole = new GameConsole(TextWriter.Null);

    protected GameTest() {
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "game-test-PlayerPrefs.txt");
        File.Delete(PlayerPrefs.path);
        Restart();
    }

    // A start of the program with what was saved.
    protected void Restart() {
        StandIn.Reset();
        GameScene.Build();
    }

    protected void Do(params string[] theLines) {
        foreach (string theLine in theLines)
            itsConsole.Execute(theLine);
    }

    protected static bool Shows(string theText) {
        return GUI.shown.Any(theShown => theShown.text.StartsWith(theText));
    }

    protected static string Screen() {
        return string.Join(" | ", GUI.shown.Select(theShown => theShown.text));
    }

    // Runs until the text shows, for at most that many seconds.
    protected void WaitFor(string theText, float theSeconds = 30) {
        for (float theEnd = Time.time + theSeconds; !Shows(theText) && Time.time < theEnd; )
            Do("wait 0.02");
        Assert.True(Shows(theText), theText + " is not on screen: " + Screen());
    }

    // Walks forward until the angel's menu opens.
    protected void OpenMenu() {
        Do("wait 0.3");
        for (float theEnd = Time.time + 20; Shows("自動運転中です。") && Time.time < theEnd; )
            Do("wait 0.1");
        Do("wait 0.3", "axis GoForward 1");
        WaitFor("ちょっと遊んで行くかい？");
        Do("axis GoForward 0");
    }

    // Lands the player on the body's head from just above it.
    protected void Kick(GameObject theBody) {
        Player.position = theBody.transform.position + Vector3.up;
        Do("wait 0.7");
    }

    // Kicks every imp of the level that the key starts; the game ends won and auto drive begins.
    protected void WinLevel(string theKey) {
        OpenMenu();
        Do("key " + theKey, "wait 3");
        foreach (GameObject theImp in Enemies) {
            Kick(theImp);
            Assert.True(theImp.transform.position.y < 0);
        }
        WaitFor("勝利！");
        WaitFor("自動運転中です。");
    }

    protected static Transform Player {
        get { return GameObject.Find("Player").transform; }
    }

    protected static GameObject[] Enemies {
        get { return GameObject.FindGameObjectsWithTag("Enemy"); }
    }

    protected static GameWorldController World {
        get { return GameObject.Find("MasterCube").GetComponent<GameWorldController>(); }
    }

    protected static void Save(string theKey, int theValue) {
        PlayerPrefs.SetInt(theKey, theValue);
        PlayerPrefs.Save();
    }
}
