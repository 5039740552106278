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
        PlayerPrefs.path = Path.GetTempFileName();
        Restart();
    }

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

    protected static Transform Player {
        get { return GameObject.Find("Player").transform; }
    }
}
