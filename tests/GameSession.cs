using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityPlayer;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Plays the game through the player host's commands, each start with a fresh engine, all
    /// starts of one session sharing a new PlayerPrefs folder.
    /// </summary>
    internal sealed class GameSession
    {
        private readonly string _prefsFolder = Directory.CreateTempSubdirectory("prefs-").FullName;

        private string PrefsFile => Path.Combine(_prefsFolder, "PlayerPrefs.json");

        /// <summary>
        /// Starts the game, runs the commands and returns all it printed.
        /// </summary>
        public string Play(params string[] commands)
        {
            Engine.PlayerPrefsFolder = _prefsFolder;
            var output = new StringWriter();
            new Host(new StringReader(string.Join("\n", commands)), output, true).Run();
            return output.ToString();
        }

        /// <summary>
        /// Starts the game, starts Morning anew from the level window, then runs the commands.
        /// </summary>
        public string PlayMorning(params string[] commands) =>
            Play(new[] { "click LevelsButton", "click MorningButton", "click StartNewButton" }.Concat(commands).ToArray());

        /// <summary>
        /// The progress saved under "Saves", as the game wrote it.
        /// </summary>
        public JObject Progress => JObject.Parse(JObject.Parse(File.ReadAllText(PrefsFile))["Saves"].Value<string>());

        /// <summary>
        /// Changes the saved progress in the PlayerPrefs file before the next start.
        /// </summary>
        public void EditProgress(Action<JObject> edit)
        {
            JObject progress = Progress;
            edit(progress);
            File.WriteAllText(PrefsFile, new JObject { ["Saves"] = progress.ToString(Newtonsoft.Json.Formatting.None) }.ToString());
        }

        /// <summary>
        /// What one command printed: the lines after "> command", up to the next command.
        /// </summary>
        public static string Shown(string output, string command, int occurrence = 1)
        {
            string[] parts = output.Split("> " + command + "\n");
            Assert.True(parts.Length > occurrence, "no output for '" + command + "'");
            return parts[occurrence].Split("\n> ")[0];
        }

        /// <summary>
        /// The position or facing printed on an object's line by show, e.g. "at" or "facing".
        /// </summary>
        public static Vector3 Read(string shown, string label)
        {
            string text = shown.Split(label + " (")[1].Split(')')[0];
            float[] values = text.Split(", ").Select(v => float.Parse(v, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
            return new Vector3(values[0], values[1], values[2]);
        }
    }
}
