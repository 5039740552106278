/*
 * Parses one command a line in Execute. Each command either holds an axis or button, presses a key
 * for one frame, queues a button click for the next GUI pass, or runs frames through Run. A line
 * that matches no form prints the usage. Run steps frames and, after each one, joins the texts of
 * the last GUI pass into one line. It prints that line with the game time only when it differs
 * from itsScreen, the last line printed.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// The example's console: runs the commands of a player, one a line, and prints the texts on screen
/// whenever they change, with the game time.
/// </summary>
public class GameConsole {
    const string Usage = "commands: wait S | axis GoForward|TurnRight V | hold NAME | release NAME | key NAME | click TEXT";
    readonly TextWriter itsOutput;
    string itsScreen = string.Empty;

    public GameConsole(TextWriter theOutput) {
        itsOutput = theOutput;
    }

    public void Execute(string theLine) {
        // At most three words are split off, so "axis GoForward 1 2" leaves "1 2" as the value,
        // which fails to parse and prints the usage.
        string[] theWords = theLine.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        string theCommand = theWords.Length > 0 ? theWords[0] : string.Empty;
        float theValue = 0;
        if (theCommand == "wait" && theWords.Length == 2 && float.TryParse(theWords[1], NumberStyles.Float, CultureInfo.InvariantCulture, out theValue))
            Run(theValue);
        else if (theCommand == "axis" && theWords.Length == 3 && float.TryParse(theWords[2], NumberStyles.Float, CultureInfo.InvariantCulture, out theValue))
            Input.SetAxis(theWords[1], theValue);
        else if ((theCommand == "hold" || theCommand == "release") && theWords.Length == 2)
            Input.SetButton(theWords[1], theCommand == "hold");
        else if (theCommand == "key" && theWords.Length == 2)
            Input.PressKey(theWords[1]);
        else if (theCommand == "click" && theWords.Length > 1)
            GUI.Click(theLine.Trim().Substring(6).Trim());
        else
            itsOutput.WriteLine(Usage);
    }

    // Runs frames for that much game time, or until the game quits.
    public void Run(float theSeconds) {
        // Half a frame comes off the end so that rounding in the time cannot add one more frame:
        // wait 1 from time 0 stops when the time reaches 1.00, after 50 frames of 0.02 s, and wait
        // 0 runs none.
        for (float theEnd = Time.time + theSeconds - Time.deltaTime * 0.5f; Time.time < theEnd && !Application.hasQuit; ) {
            StandIn.Step();
            // Newlines become spaces so that each screen stays on one output line.
            string theScreen = string.Join(" | ", GUI.shown.ConvertAll(theShown => theShown.text.Replace("\n", " ")));
            if (theScreen != itsScreen) {
                itsScreen = theScreen;
                itsOutput.WriteLine(Time.time.ToString("F2", CultureInfo.InvariantCulture) + "  " + theScreen);
            }
        }
    }
}
