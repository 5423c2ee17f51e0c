// The start: does the player's part of Unity and no more. It builds the scene that would be
// loaded, runs frames, and turns typed lines into input (see README).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Common;
using UnityEngine;
using UnityEngine.UI;

namespace Play
{
    /// <summary>
    /// Reads one command a line from standard input until it ends, and drives the engine's frames,
    /// pointer and buttons from them.
    /// </summary>
    public static class Player
    {
        /// <summary>
        /// The number of pointer moves in a drag, each covering a tenth of the way.
        /// </summary>
        const int dragFrames = 10;

        public static void Main(string[] args)
        {
            // With no argument the player opens the main menu.
            Start(args.Length > 0 ? args[0] : "Scenes/MainMenu");
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                // Echoes each command when input comes from a file or pipe, so the output shows
                // the command beside what it printed.
                if (Console.IsInputRedirected) Console.WriteLine("> " + line);
                Command(line);
            }
            // Preferences are saved once, after the last line of input.
            PlayerPrefs.Save();
        }

        /// <summary>
        /// A scene that plays levels opens the first level it plays, as the level select would;
        /// any other scene is loaded as it is.
        /// </summary>
        public static void Start(string scene)
        {
            // The scene table must be filled before a level's path is looked up or a scene is
            // loaded.
            Scenes.Register();
            // The index in the level list is the level id; a path no level has gives -1 and falls
            // to a plain load.
            int id = Array.FindIndex(LevelList.Levels(), level => level.path == scene);
            if (id >= 0)
            {
                PlayerPrefManager.LoadLevelById(id, false);
            }
            else
            {
                Engine.Load(scene);
            }
            // One frame runs before the first command, so commands meet a scene that has already
            // run a frame.
            Engine.Frame();
        }

        public static void Command(string line)
        {
            // Repeated spaces give no empty words, and a blank line gives no words at all, which
            // the null case ignores.
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Every word after the first is parsed with the invariant culture, and a word that is
            // not a number becomes NaN, so "drag 1 2 x 4" fails its guard and prints the usage
            // line.
            var numbers = words.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out var f) ? f : float.NaN).ToArray();
            switch (words.FirstOrDefault())
            {
                case "show":
                    foreach (var root in Engine.Roots) Show(root.transform, "");
                    break;
                // A name holding a space splits into more than two words and gets the usage line.
                case "click" when words.Length == 2:
                    Click(words[1]);
                    break;
                case "drag" when numbers.Length == 4 && !numbers.Any(float.IsNaN):
                    Drag(new Vector3(numbers[0], numbers[1]), new Vector3(numbers[2], numbers[3]));
                    break;
                case "wait" when numbers.Length == 1 && !float.IsNaN(numbers[0]):
                    Engine.Wait(numbers[0]);
                    break;
                case null:
                    break;
                default:
                    // Unknown commands and commands with the wrong arguments end here.
                    Console.WriteLine("Commands: show | click NAME | drag X1 Y1 X2 Y2 | wait SECONDS");
                    break;
            }
        }

        /// <summary>
        /// Presses at from, moves to to over a few frames, waits a frame and releases.
        /// </summary>
        static void Drag(Vector3 from, Vector3 to)
        {
            Engine.Press(from);
            Engine.Frame();
            // From (0, 0) to (100, 0) the pointer stops at 10, 20 and so on up to 100, so the last
            // move lands exactly on the end point.
            for (int i = 1; i <= dragFrames; i++)
            {
                Engine.MovePointer(Vector3.Lerp(from, to, i / (float)dragFrames));
                Engine.Frame();
            }
            // One more frame with the pointer held still at the end point comes before the
            // release.
            Engine.Frame();
            Engine.Release();
            Engine.Frame();
        }

        /// <summary>
        /// Taps the first active button whose name, or path, is the one given.
        /// </summary>
        static void Click(string name)
        {
            // Only active objects are searched, roots in order and each tree depth first; a name
            // matches a whole path or its last steps, so "Back" matches "Canvas/AboutMenu/Back",
            // and the first match carrying a Button wins.
            var button = Engine.Roots.SelectMany(root => Active(root.transform, ""))
                .Where(pair => pair.path == name || pair.path.EndsWith("/" + name))
                .Select(pair => pair.transform.GetComponent<Button>()).FirstOrDefault(b => b != null);
            if (button == null)
            {
                Console.WriteLine("No active button " + name);
                return;
            }
            // A button that is found but cannot be pressed is reported rather than skipped for a
            // later match.
            if (!button.interactable || !button.enabled)
            {
                Console.WriteLine(name + " is not interactable");
                return;
            }
            button.onClick.Invoke();
            Engine.Frame();
        }

        static IEnumerable<(string path, Transform transform)> Active(Transform transform, string parentPath)
        {
            // An inactive object ends the walk of its branch, so nothing under it is listed even
            // when its own flag is on.
            if (!transform.gameObject.activeSelf) yield break;
            var path = parentPath + transform.name;
            yield return (path, transform);
            for (int i = 0; i < transform.childCount; i++)
            {
                foreach (var pair in Active(transform.GetChild(i), path + "/")) yield return pair;
            }
        }

        static void Show(Transform root, string parentPath)
        {
            foreach (var (path, transform) in Active(root, parentPath))
            {
                Console.WriteLine(path + " " + transform.position + Describe(transform.gameObject));
            }
        }

        static string Describe(GameObject o)
        {
            var shown = "";
            if (o.transform.eulerAngles.z != 0) shown += " turned " + o.transform.eulerAngles.z.ToString(CultureInfo.InvariantCulture);
            var text = o.GetComponent<Text>();
            // Line breaks in text are written as \n so each object stays on one output line.
            if (text != null) shown += " \"" + text.text.Replace("\n", "\\n") + "\"";
            var button = o.GetComponent<Button>();
            if (button != null)
            {
                shown += button.interactable && button.enabled ? " [button]" : " [button, not interactable]";
                // A normal colour other than white is shown; colours are compared by their printed
                // form.
                if (button.colors.normalColor.ToString() != Color.white.ToString()) shown += " colour " + Hex(button.colors.normalColor);
            }
            var image = o.GetComponent<Image>();
            if (image != null && image.sprite != null) shown += " image " + image.sprite.name + (image.enabled ? "" : " (hidden)");
            var sprite = o.GetComponent<SpriteRenderer>();
            if (sprite != null) shown += " sprite " + (sprite.sprite == null ? "none" : sprite.sprite.name) + (sprite.enabled ? "" : " (hidden)");
            var slider = o.GetComponent<Slider>();
            if (slider != null) shown += " slider " + slider.value + " of " + slider.maxValue;
            var line = o.GetComponent<LineRenderer>();
            if (line != null)
            {
                // Only the first two points of a line are shown.
                shown += line.enabled ? " line " + line.GetPosition(0) + "-" + line.GetPosition(1) : " line (hidden)";
                shown += " width " + line.startWidth.ToString(CultureInfo.InvariantCulture);
                if (line.colorGradient.colorKeys.Length > 0) shown += " colour " + string.Join("-", line.colorGradient.colorKeys.Select(k => Hex(k.color)));
            }
            return shown;
        }

        /// <summary>
        /// Each channel is scaled to 0 to 255, rounded and written as two hex digits; a channel of
        /// 0.4 gives 102, written 66.
        /// </summary>
        static string Hex(Color c) => "#" + string.Concat(new[] { c.r, c.g, c.b }.Select(f => ((int)Math.Round(f * 255)).ToString("X2")));
    }
}
