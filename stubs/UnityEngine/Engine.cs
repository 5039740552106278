// A stand-in for the Unity engine: time, randomness, screen, application, saved preferences and
// input. Members marked "stand-in only" are for the host (the example or a test).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public const float deltaTime = 0.02f;

        public static float time
        {
            get { return StandIn.theFrame * deltaTime; }
        }
    }

    public static class Random
    {
        internal static System.Random theGenerator = new System.Random(0);

        public static float value
        {
            get { return (float)theGenerator.NextDouble(); }
        }
    }

    public static class Screen
    {
        // Settable: stand-in only.
        public static int width = 1024;
        public static int height = 768;
    }

    public static class Application
    {
        public static bool isEditor
        {
            get { return false; }
        }

        // Stand-in only: the host ends when the game has quit.
        public static bool hasQuit;

        // The host ends, and what PlayerPrefs holds is written, as the engine does when it quits.
        public static void Quit()
        {
            hasQuit = true;
            PlayerPrefs.Save();
        }
    }

    public static class Cursor
    {
        public static bool visible = true;
    }

    // Keys and values live in memory; Save writes them to a file that the next start reads.
    public static class PlayerPrefs
    {
        // Stand-in only: the file that keeps them.
        public static string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.DoNotVerify), "unity-stand-in", "PlayerPrefs.txt");
        static Dictionary<string, object> theValues;

        static Dictionary<string, object> Values
        {
            get
            {
                if (theValues == null)
                {
                    theValues = new Dictionary<string, object>();
                    foreach (string theLine in File.Exists(path) ? File.ReadAllLines(path) : new string[0])
                    {
                        string[] theParts = theLine.Split('\t');
                        theValues[theParts[0]] = theParts[1] == "i" ? int.Parse(theParts[2], CultureInfo.InvariantCulture) : (object)float.Parse(theParts[2], CultureInfo.InvariantCulture);
                    }
                }
                return theValues;
            }
        }

        // Stand-in only: the next read loads the file again, as a restart does.
        internal static void Reload()
        {
            theValues = null;
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue(key, out object theValue) && theValue is int theInt ? theInt : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
        }

        public static float GetFloat(string key, float defaultValue = 0)
        {
            return Values.TryGetValue(key, out object theValue) && theValue is float theFloat ? theFloat : defaultValue;
        }

        public static void SetFloat(string key, float value)
        {
            Values[key] = value;
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            List<string> theLines = new List<string>();
            foreach (KeyValuePair<string, object> thePair in Values)
            {
                theLines.Add(thePair.Key + (thePair.Value is int ? "\ti\t" : "\tf\t") + ((IFormattable)thePair.Value).ToString("R", CultureInfo.InvariantCulture));
            }
            File.WriteAllLines(path, theLines);
        }
    }

    // Held axes and buttons, and keys pressed for one frame, all set by the host.
    public static class Input
    {
        static readonly Dictionary<string, float> theAxes = new Dictionary<string, float>();
        static readonly HashSet<string> theButtons = new HashSet<string>();
        internal static readonly HashSet<string> theKeys = new HashSet<string>();
        static readonly HashSet<string> thePressedKeys = new HashSet<string>();

        public static bool GetKeyDown(string name)
        {
            return theKeys.Contains(name);
        }

        public static bool GetButton(string buttonName)
        {
            return theButtons.Contains(buttonName);
        }

        public static float GetAxis(string axisName)
        {
            return theAxes.TryGetValue(axisName, out float theValue) ? theValue : 0;
        }

        // Lets go of every axis, button and key.
        public static void ResetInputAxes()
        {
            theAxes.Clear();
            theButtons.Clear();
            theKeys.Clear();
        }

        // Stand-in only: hold an axis at a value (0 lets go).
        public static void SetAxis(string axisName, float value)
        {
            theAxes[axisName] = value;
        }

        // Stand-in only: hold or release a button.
        public static void SetButton(string buttonName, bool isHeld)
        {
            if (isHeld)
            {
                theButtons.Add(buttonName);
            }
            else
            {
                theButtons.Remove(buttonName);
            }
        }

        // Stand-in only: the key is down during the next frame.
        public static void PressKey(string name)
        {
            thePressedKeys.Add(name);
        }

        internal static void NextFrame()
        {
            theKeys.Clear();
            theKeys.UnionWith(thePressedKeys);
            thePressedKeys.Clear();
        }

        internal static void Clear()
        {
            ResetInputAxes();
            thePressedKeys.Clear();
        }
    }
}
