using System;
using System.Globalization;
using System.Text;
using UnityEngine;

// Starts the game: builds the scene and runs the console's commands from standard input.
CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
Console.OutputEncoding = Encoding.UTF8;
GameScene.Build();
GameConsole theConsole = new GameConsole(Console.Out);
for (string theLine = Console.ReadLine(); theLine != null && !Application.hasQuit; theLine = Console.ReadLine())
    theConsole.Execute(theLine);
// The end of input closes the window, which quits the game.
if (!Application.hasQuit)
    Application.Quit();
