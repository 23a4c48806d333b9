// Stand-in of the Unity player: a console host that plays the engine's part for a person at a
// terminal (or a test): it loads the first scene, runs frames and reads typed commands.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

namespace UnityPlayer
{
    /// <summary>
    /// Reads one command a line; each runs inside a frame, as input does. A command that loads a
    /// scene runs on until the load and its loading screen are done.
    /// </summary>
    public sealed class Host
    {
        private const float SettleSeconds = 1;

        private readonly TextReader _input;
        private readonly TextWriter _output;
        private readonly bool _echo;

        public Host(TextReader input, TextWriter output, bool echo)
        {
            _input = input;
            _output = output;
            _echo = echo;
        }

        /// <summary>
        /// Unlike the Unity player, which runs frames on its own clock, time here moves only when a
        /// command runs a frame or waits, and one settling second follows boot before the first
        /// command is read.
        /// </summary>
        public void Run()
        {
            Engine.Reset();
            Engine.Output = _output;
            Engine.Boot();
            Engine.Run(SettleSeconds);

            string line;
            while ((line = _input.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                    continue;
                if (_echo)
                    _output.WriteLine("> " + line);
                if (line == "quit")
                    break;
                Execute(line);
            }
        }

        private void Execute(string line)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            string command = words[0];
            string argument = string.Join(" ", words.Skip(1));
            int scenesBefore = Engine.ScenesLoaded;

            switch (command)
            {
                case "click":
                    Engine.RunFrame(() => Click(argument));
                    break;
                case "slide":
                    Engine.RunFrame(() => Slide(NameOf(words), ValueOf(words)));
                    break;
                case "axis":
                    Engine.RunFrame(() => SimpleInput.SetAxis(NameOf(words), ValueOf(words)));
                    break;
                case "press":
                    Engine.RunFrame(() => Press(argument));
                    break;
                case "hold":
                case "release":
                    Engine.RunFrame(() => Hold(argument, command == "hold"));
                    break;
                case "touch":
                case "leave":
                    Engine.RunFrame(() => Touch(argument, command == "leave"));
                    break;
                case "wait":
                    Engine.Run(float.Parse(argument, CultureInfo.InvariantCulture));
                    break;
                case "show":
                    Show(argument);
                    break;
                default:
                    _output.WriteLine("unknown command '" + command + "': click, slide, axis, press, hold, release, touch, leave, wait, show, quit");
                    break;
            }

            if (Engine.ScenesLoaded != scenesBefore && command != "wait")
                Engine.Run(SettleSeconds);
        }

        private static string NameOf(string[] words) => string.Join(" ", words.Skip(1).Take(words.Length - 2));

        private static float ValueOf(string[] words) => float.Parse(words[^1], CultureInfo.InvariantCulture);

        private GameObject Find(string name)
        {
            GameObject found = Engine.Find(name);
            if (found == null)
                _output.WriteLine("no active object '" + name + "'");
            return found;
        }

        private void Click(string name)
        {
            // The button is found by name and its handler is invoked directly; Unity sends a click
            // to whatever the pointer hits, so an object covering the button does not stop it
            // here.
            Button button = Find(name)?.GetComponent<Button>();
            if (button == null)
                return;
            if (!button.interactable || !button.enabled)
                _output.WriteLine(name + " can't be pressed");
            else
                button.onClick.Invoke();
        }

        private void Slide(string name, float value)
        {
            Slider slider = Find(name)?.GetComponent<Slider>();
            if (slider != null)
                slider.value = value;
        }

        private static void Press(string name)
        {
            if (Enum.TryParse(name, out KeyCode key))
                Input.PressKey(key);
            else
                SimpleInput.PressButton(name);
        }

        private static void Hold(string name, bool held)
        {
            if (Enum.TryParse(name, out KeyCode key))
                Input.HoldKey(key, held);
            else
                SimpleInput.HoldButton(name, held);
        }

        private void Touch(string name, bool leave)
        {
            GameObject player = Engine.LoadedRoots().SelectMany(r => r.GetComponentsInChildren<Transform>()).Select(t => t.gameObject).FirstOrDefault(o => o.CompareTag("Player"));
            GameObject other = Find(name);
            if (player == null)
                _output.WriteLine("no player in this scene");
            else if (other != null && !Physics.Touch(player, other, leave))
                _output.WriteLine(name + " has no collider to touch");
        }

        private void Show(string name)
        {
            if (name.Length > 0)
            {
                GameObject root = Find(name);
                if (root != null)
                    Print(root, 0, true);
                return;
            }
            _output.WriteLine("scene " + Engine.ActiveScene.Name);
            foreach (GameObject root in Engine.LoadedRoots())
                Print(root, 0, false);
            foreach (AudioMixer mixer in Resources.Placeholders<AudioMixer>())
                _output.WriteLine(mixer.Describe());
        }

        private void Print(GameObject gameObject, int depth, bool withPlace)
        {
            if (!gameObject.activeInHierarchy)
                return;
            var parts = gameObject.GetComponents<Component>().Select(c => c.Describe()).Where(d => d != null).ToList();
            if (withPlace && gameObject.GetComponent<Rigidbody>() == null)
                parts.Add("at " + Engine.Rounded(gameObject.transform.position));
            if (withPlace)
                parts.Add("facing " + Engine.Rounded(gameObject.transform.rotation.eulerAngles));
            _output.WriteLine(new string(' ', depth * 2) + gameObject.name + (parts.Count > 0 ? ": " + string.Join(", ", parts) : ""));
            foreach (Transform child in gameObject.transform)
                Print(child.gameObject, depth + 1, false);
        }
    }
}
