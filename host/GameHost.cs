// The start: builds the persistent root and the menu, runs the frames and takes the player's
// commands, one a line, printing the screen as text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace GameHost
{
    /// <summary>
    /// Holds one play session: the constructor starts the engine and opens the menu, Run turns each
    /// command line into engine calls, and Ended becomes true on "quit" or when the game itself
    /// asks the engine to quit.
    /// </summary>
    public class GameHost
    {
        public bool Ended { get; private set; }

        public GameHost(string prefs = "PlayerPrefs.json", string db = "firebase.json", bool offline = false, int? seed = null)
        {
            // The engine is reset before anything is built; with no seed the tick count is used,
            // so two runs differ unless a seed is given.
            StubEngine.Reset(prefs, offline, seed ?? Environment.TickCount);
            Firebase.Database.FirebaseDatabase.SetStoreFile(db);
            Scenes.Register();
            Scenes.BuildPersistent();
            StubEngine.LoadScene("Menu");
            // Two frames run before the first command, so the menu's starting scripts have already
            // run when the player first looks at it.
            Step();
        }

        /// <summary>Runs one command line and returns what it prints.</summary>
        public string Run(string line)
        {
            // The split stops after the first space, so the command is the first word and the rest
            // stays whole, e.g. "set Name Ann Lee" gives "set" and "Name Ann Lee"; a blank line
            // gives no parts and prints nothing.
            var parts = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0) return "";
            string arg = parts.Length > 1 ? parts[1].Trim() : null;
            switch (parts[0])
            {
                // Active objects are searched first, then hidden ones too; a match prints its
                // subtree, and no argument prints every active root.
                case "show": return arg == null ? Show(null) : (Find(arg) ?? Find(arg, true)) is GameObject g ? Show(g) : Unknown(arg);
                case "click": return Click(arg);
                case "set": return SetValue(arg);
                case "press": return Pointer(arg, true);
                case "release": return Pointer(arg, false);
                case "key": return Key(arg);
                case "stick": return Stick(arg);
                case "wait":
                    // The invariant culture makes "0.5" parse the same on every locale; wait runs
                    // the engine for that time, so it needs no extra Step.
                    if (!float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out var s)) return "wait needs seconds";
                    StubEngine.Run(s);
                    return Done();
                case "quit": StubEngine.Quit(); Ended = true; return "";
                default: return "unknown command: " + parts[0];
            }
        }

        /// <summary>Two frames after an input: what it switched on starts, as a player's next touch
        /// comes frames later.</summary>
        static void Step()
        {
            StubEngine.Frame();
            StubEngine.Frame();
        }

        string Done()
        {
            // A quit that the game itself requested during the frames also ends the host's loop.
            if (StubEngine.QuitRequested) Ended = true;
            return "";
        }

        static string Unknown(string name) => "no such object: " + name;

        string Click(string name)
        {
            var go = name == null ? null : Find(name);
            if (go == null) return Unknown(name);
            var toggle = go.GetComponent<Toggle>();
            var button = go.GetComponent<Button>();
            // A toggle wins over a button on the same object and flips without an interactable
            // check; a button must be interactable to be invoked.
            if (toggle != null) toggle.isOn = !toggle.isOn;
            else if (button == null) return name + " is no button";
            else if (!button.IsInteractable()) return name + " is off";
            else button.onClick.Invoke();
            Step();
            return Done();
        }

        string SetValue(string arg)
        {
            // Only the name is split off, so an input field's value may contain spaces; the input
            // field is tried before the slider, and a slider value must parse as a number.
            var p = arg?.Split(' ', 2);
            if (p == null || p.Length < 2) return "set needs NAME VALUE";
            var go = Find(p[0]);
            if (go == null) return Unknown(p[0]);
            var input = go.GetComponent<TMPro.TMP_InputField>();
            var slider = go.GetComponent<Slider>();
            if (input != null) input.text = p[1];
            else if (slider != null && float.TryParse(p[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var v)) slider.value = v;
            else return p[0] + " takes no value";
            Step();
            return Done();
        }

        string Pointer(string name, bool down)
        {
            var go = name == null ? null : Find(name);
            if (go == null) return Unknown(name);
            // A fresh event with default data goes straight to every handler on this one object,
            // with no raycast, so objects beneath it never receive it.
            var data = new PointerEventData();
            foreach (var c in go.GetComponents<MonoBehaviour>())
            {
                if (down && c is IPointerDownHandler d) d.OnPointerDown(data);
                if (!down && c is IPointerUpHandler u) u.OnPointerUp(data);
            }
            Step();
            return Done();
        }

        string Key(string arg)
        {
            var p = arg?.Split(' ');
            // Exactly two words are needed, e.g. "LeftArrow down"; "Jump" goes to the input button
            // of that name, and any other key must name a KeyCode member.
            if (p == null || p.Length != 2 || (p[1] != "down" && p[1] != "up")) return "key needs KEY down|up";
            bool down = p[1] == "down";
            if (p[0] == "Jump") Input.SetButton("Jump", down);
            else if (Enum.TryParse<KeyCode>(p[0], out var k)) Input.SetKey(k, down);
            else return "unknown key: " + p[0];
            Step();
            return Done();
        }

        string Stick(string arg)
        {
            if (!float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out var x)) return "stick needs a number";
            var stick = Object.FindObjectOfType<BRITEVEX.Battle.VirtualJoystick>();
            if (stick == null) return "no joystick";
            // Only the horizontal axis is set, clamped, e.g. 2.5 becomes 1; no frames run here, so
            // the change takes effect on the next command that steps or waits.
            stick.InputDirection = new Vector3(Mathf.Clamp(x, -1, 1), 0, 0);
            return "";
        }

        /// <summary>The first active object (or, with <paramref name="hidden"/>, any), in tree order, named NAME or whose path ends with it.</summary>
        public static GameObject Find(string name, bool hidden = false)
        {
            // Roots are searched in the engine's order and each depth first, so the first match in
            // tree order wins when names repeat.
            foreach (var root in StubEngine.Roots())
            {
                var found = Find(root.transform, root.name, name, hidden);
                if (found != null) return found;
            }
            return null;
        }

        static GameObject Find(Transform t, string path, string name, bool hidden)
        {
            // An inactive object hides its whole subtree unless hidden objects are asked for.
            if (!hidden && !t.gameObject.activeInHierarchy) return null;
            // The path joins names with "/" from the root, so a tail such as "panelWin/star2"
            // matches; the leading "/" keeps "Win" from matching "panelWin".
            if (t.name == name || path.EndsWith("/" + name)) return t.gameObject;
            for (int i = 0; i < t.childCount; i++)
            {
                var c = t.GetChild(i);
                var found = Find(c, path + "/" + c.name, name, hidden);
                if (found != null) return found;
            }
            return null;
        }

        /// <summary>The active objects under <paramref name="root"/> (all when null), a line each.</summary>
        public static string Show(GameObject root)
        {
            var sb = new StringBuilder();
            if (root != null) Show(root.transform, 0, sb);
            else foreach (var r in StubEngine.Roots()) if (r.activeSelf) Show(r.transform, 0, sb);
            return sb.ToString().TrimEnd('\n');
        }

        static void Show(Transform t, int depth, StringBuilder sb)
        {
            sb.Append(' ', depth * 2).Append(t.name);
            // An inactive object is printed once with a marker and its children are left out.
            if (!t.gameObject.activeInHierarchy) { sb.Append(" (inactive)\n"); return; }
            sb.Append(Shows(t.gameObject)).Append('\n');
            for (int i = 0; i < t.childCount; i++)
                if (t.GetChild(i).gameObject.activeSelf) Show(t.GetChild(i), depth + 1, sb);
        }

        /// <summary>
        /// At most three decimals with trailing zeros dropped, e.g. 0.5 gives "0.5", 0.33333 gives
        /// "0.333" and 1 gives "1".
        /// </summary>
        static string F(float v) => v.ToString("0.###", CultureInfo.InvariantCulture);

        /// <summary>What an object shows: its text, button, toggle, slider or fill.</summary>
        public static string Shows(GameObject go)
        {
            var sb = new StringBuilder();
            var tmp = go.GetComponent<TMPro.TMP_Text>();
            var input = go.GetComponent<TMPro.TMP_InputField>();
            var text = go.GetComponent<Text>();
            if (tmp != null && tmp.text != null) sb.Append($" \"{tmp.text}\"");
            if (input != null) sb.Append($" \"{input.text}\"");
            if (text != null && text.text != null) sb.Append($" \"{text.text}\"");
            var button = go.GetComponent<Button>();
            if (button != null) sb.Append(button.IsInteractable() ? " [button]" : " [button off]");
            var toggle = go.GetComponent<Toggle>();
            if (toggle != null) sb.Append(toggle.isOn ? " [toggle on]" : " [toggle off]");
            var slider = go.GetComponent<Slider>();
            if (slider != null) sb.Append($" [slider {F(slider.value)}]");
            var image = go.GetComponent<Image>();
            // A fill is listed only below 1, so full images add nothing, while an empty cooldown
            // cover shows "[fill 0]".
            if (image != null && image.fillAmount < 1f) sb.Append($" [fill {F(image.fillAmount)}]");
            return sb.ToString();
        }
    }
}
