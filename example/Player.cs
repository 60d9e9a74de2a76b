/*
 * Drives the built scenes from text commands at a pace of about 60 frames per second. Frame sleeps
 * until 1/60 s has passed since the previous frame, then passes the measured elapsed time and an
 * optional input action to PlayerLoop.Frame; Wait repeats frames for a span of time. Execute
 * parses one command line, resolves its object by path with Find, and either runs an action inside
 * a frame or returns text. Show lists visible texts, fields, images and playing sounds. Every
 * non-empty result ends with a newline, so callers can write it directly.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Example
{
    public class Player
    {
        /// <summary>
        /// A monotonic clock started at construction; last is the clock time, in seconds, at which
        /// the previous frame ran.
        /// </summary>
        readonly Stopwatch clock = Stopwatch.StartNew();
        double last;

        public void Frame(Action input = null)
        {
            // Example: if the last frame ran at 2.000 s and it is now 2.010 s, wait is 2.000 +
            // 0.0167 - 2.010, about 0.0067 s of sleep; a late frame gives a negative wait and does
            // not sleep.
            double wait = last + 1.0 / 60 - clock.Elapsed.TotalSeconds;
            if (wait > 0)
            {
                Thread.Sleep(TimeSpan.FromSeconds(wait));
            }
            double now = clock.Elapsed.TotalSeconds;
            // The delta is measured after sleeping, and last is updated only after
            // PlayerLoop.Frame returns, so time spent inside a frame counts toward the next delta.
            PlayerLoop.Frame((float)(now - last), input);
            last = now;
        }

        public void Wait(double seconds)
        {
            // Runs whole frames until the deadline passes or a quit is requested; a zero or
            // negative span runs no frame.
            double end = clock.Elapsed.TotalSeconds + seconds;
            while (clock.Elapsed.TotalSeconds < end && !PlayerLoop.QuitRequested)
            {
                Frame();
            }
        }

        public string Execute(string line)
        {
            // Splits into at most three parts, the command, NAME, and the rest of the line kept
            // whole, so "type Username my name" types "my name" with its space.
            string[] words = line.Trim().Split(' ', 3);
            string name = words.Length > 1 ? words[1] : null;
            GameObject target = name == null ? null : Find(name);
            // For wait and key the second word is a number or key name, not an object, so those
            // two skip the missing-object error.
            if (name != null && target == null && words[0] != "wait" && words[0] != "key")
            {
                return "no object " + name + "\n";
            }
            // Show and pause also work without a name; show then lists the whole scene.
            if (name == null && (words[0] == "type" || words[0] == "click" || words[0] == "rightclick"))
            {
                return words[0] + " needs a NAME\n";
            }
            switch (words[0])
            {
                case "type":
                    InputField field = target.GetComponent<InputField>();
                    if (field == null)
                    {
                        return name + " is not a field\n";
                    }
                    // The field is selected and its text set as that frame's input.
                    Frame(() =>
                    {
                        field.Select();
                        field.text = words.Length > 2 ? words[2] : "";
                    });
                    return "";
                case "click":
                    Button button = target.GetComponent<Button>();
                    // Refuses a button that is missing, not interactable, disabled or inactive
                    // anywhere up its hierarchy.
                    if (button == null || !button.interactable || !button.enabled || !target.activeInHierarchy)
                    {
                        return name + " is not clickable\n";
                    }
                    Frame(button.onClick.Invoke);
                    return "";
                case "rightclick":
                    // A right-click spans three frames: pointer-enter handlers run, mouse button 1
                    // is pressed for the next frame, then pointer-exit handlers run.
                    Frame(() => Point(target, true));
                    PlayerLoop.PressMouse(1);
                    Frame();
                    Frame(() => Point(target, false));
                    return "";
                case "key":
                    // Key names match KeyCode ignoring case, so "escape" and "Escape" both parse.
                    if (!Enum.TryParse(name, true, out KeyCode key))
                    {
                        return "unknown key " + name + "\n";
                    }
                    PlayerLoop.PressKey(key);
                    Frame();
                    return "";
                case "pause":
                    // Pause and resume are sent within one frame, followed by one plain frame.
                    Frame(() =>
                    {
                        PlayerLoop.Broadcast("OnApplicationPause", true);
                        PlayerLoop.Broadcast("OnApplicationPause", false);
                    });
                    Frame();
                    return "";
                case "wait":
                    // Parsed with the invariant culture, so "1.5" means one and a half seconds
                    // whatever the system locale.
                    if (!double.TryParse(name, NumberStyles.Float, CultureInfo.InvariantCulture, out double seconds))
                    {
                        return "wait needs a number of seconds\n";
                    }
                    Wait(seconds);
                    return "";
                case "show":
                    return Show(target);
                // A blank line gives an empty command and prints nothing.
                case "":
                    return "";
            }
            return "unknown command " + words[0] + "\n";
        }

        /// <summary>
        /// Calls OnPointerEnter or OnPointerExit on each component of the object that implements
        /// the matching interface, using new event data tied to the current EventSystem.
        /// </summary>
        static void Point(GameObject target, bool enter)
        {
            PointerEventData data = new PointerEventData(EventSystem.current);
            foreach (Component component in target.GetComponents<Component>())
            {
                if (enter && component is IPointerEnterHandler entered)
                {
                    entered.OnPointerEnter(data);
                }
                if (!enter && component is IPointerExitHandler left)
                {
                    left.OnPointerExit(data);
                }
            }
        }

        /// <summary>
        /// Builds the path from the root down, joined with '/', for example Canvas/MainMenu/Quit.
        /// </summary>
        public static string PathOf(GameObject go)
        {
            return go.transform.parent == null ? go.name : PathOf(go.transform.parent.gameObject) + "/" + go.name;
        }

        public static GameObject Find(string name)
        {
            // A name matches when the full path equals it or ends with '/' plus it, so "Quit"
            // matches both Canvas/MainMenu/Quit and FunTarget/Quit but "uit" matches neither. The
            // first active match wins, otherwise the first match of any state, or null when
            // nothing matches.
            List<GameObject> found = PlayerLoop.Roots.SelectMany(PlayerLoop.Tree).Where(g => PathOf(g) == name || PathOf(g).EndsWith("/" + name)).ToList();
            return found.FirstOrDefault(g => g.activeInHierarchy) ?? found.FirstOrDefault();
        }

        static string Colour(Color colour)
        {
            // Four known colours are printed by name; any other colour uses Color.ToString.
            return colour == Color.white ? "white" : colour == Color.green ? "green" : colour == Color.red ? "red" : colour == Color.yellow ? "yellow" : colour.ToString();
        }

        public static string Show(GameObject under = null)
        {
            StringBuilder screen = new StringBuilder();
            // Only objects active in the hierarchy are listed; with a target, only that object's
            // subtree is walked.
            List<GameObject> shown = (under == null ? PlayerLoop.Roots.SelectMany(PlayerLoop.Tree) : PlayerLoop.Tree(under)).Where(g => g.activeInHierarchy).ToList();
            foreach (GameObject go in shown)
            {
                foreach (Component component in go.GetComponents<Component>())
                {
                    // Each component adds at most one line, and a sound is listed only while it is
                    // playing and not muted.
                    if (component is Text text && text.enabled)
                    {
                        screen.AppendLine(PathOf(go) + ": " + text.text);
                    }
                    else if (component is InputField field && field.enabled)
                    {
                        screen.AppendLine(PathOf(go) + ": " + field.text);
                    }
                    else if (component is Image image && image.enabled)
                    {
                        screen.AppendLine(PathOf(go) + ": image " + (image.sprite == null ? "none" : image.sprite.name) + ", " + Colour(image.color));
                    }
                    else if (component is AudioSource sound && sound.isPlaying && !sound.mute)
                    {
                        screen.AppendLine("playing: " + PathOf(go));
                    }
                }
            }
            GameObject selected = EventSystem.current.currentSelectedGameObject;
            // The selection is reported only when it is among the listed objects, so a selection
            // inside a hidden panel is left out.
            if (selected != null && shown.Contains(selected))
            {
                screen.AppendLine("selected: " + PathOf(selected));
            }
            return screen.ToString();
        }
    }
}
