/*
 * Runs the game headless as a line-driven console program. Main takes an optional "--platform"
 * value, registers the scene builders, loads Logo, runs one frame and reports, then hands each
 * line of standard input to Command and reports again after it. Command runs time, lists objects,
 * quits, presses a key, or calls a method or sets a member found by reflection on a named object.
 * Report prints scenes loaded since its last call and any visible text whose content changed, so
 * its output is a running log of what a player would see.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does the Unity player's part: loads the Logo scene, runs frames and takes typed clicks and keys.
/// </summary>
public static class Program
{
    /// <summary>
    /// The text last printed for each Text component. A missing entry counts as "", so a text that
    /// starts out empty is never printed.
    /// </summary>
    static readonly Dictionary<Text, string> seen = new Dictionary<Text, string>();
    /// <summary>
    /// How many entries of Engine.loadedScenes Report has already printed.
    /// </summary>
    static int scenesSeen;

    public static void Main(string[] args)
    {
        int p = Array.IndexOf(args, "--platform");
        if (p >= 0)
        {
            // The value must name a member of PlatFormSwitch.platform exactly, as in "--platform
            // ios"; Enum.Parse is case-sensitive here, so "iOS" throws.
            Scenes.Platform = Enum.Parse<PlatFormSwitch.platform>(args[p + 1]);
        }
        Scenes.Register();
        SceneManager.LoadScene("Logo");
        // The first report follows one frame, so whatever that frame changes is printed with it.
        Engine.Frame();
        Report();
        string line;
        // Reading stops at the end of input or once a quit went through; a cancelled quit leaves
        // Engine.quitted false and the loop goes on.
        while (!Engine.quitted && (line = Console.ReadLine()) != null)
        {
            try
            {
                Command(line.Trim());
            }
            catch (Exception e)
            {
                // Invoke wraps an exception thrown by the called method in a
                // TargetInvocationException, so its inner message is printed; a missing object
                // prints "? no object Foo".
                Console.WriteLine("? " + (e.InnerException ?? e).Message);
            }
            Report();
        }
        if (!Engine.quitted)
        {
            // Running out of input still sends OnApplicationQuit to the scripts, as a real quit
            // would.
            Application.Quit();
        }
    }

    public static void Command(string line)
    {
        // At most two parts: the command word and everything after it, so "Music.value = 0.5"
        // gives "Music.value" and "= 0.5".
        string[] words = line.Split(' ', 2);
        if (words[0] == "wait")
        {
            // Parsed with the invariant culture, so "wait 1.5" always means one and a half
            // seconds. Like "show", it returns before the extra frame.
            Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
            return;
        }
        if (words[0] == "show")
        {
            Show();
            return;
        }
        if (words[0] == "quit")
        {
            Application.Quit();
        }
        else if (words[0] == "key")
        {
            Engine.Press(Enum.Parse<KeyCode>(words[1]));
        }
        else if (words[0] != "")
        {
            // Splits at the first dot, so "Settings.SetVolume" targets "Settings" and member
            // "SetVolume". A word with no dot gives -1, Substring throws, and Main prints the
            // error.
            int dot = words[0].IndexOf('.');
            GameObject target = Find(words[0].Substring(0, dot));
            string member = words[0].Substring(dot + 1);
            string[] args = words.Length > 1 ? words[1].Split(' ') : new string[0];
            // Only an "=" followed by exactly one token sets a member; anything else is a call
            // whose arguments are split on spaces, so no argument can contain a space.
            if (args.Length == 2 && args[0] == "=")
            {
                Set(target, member, args[1]);
            }
            else
            {
                Call(target, member, args);
            }
        }
        // One frame follows each quit, key, call or set, so its effects show in the report that
        // Main prints next.
        Engine.Frame();
    }

    /// <summary>
    /// Finds a scene object by name, active or not, an active one first, as an inspector reference does.
    /// </summary>
    static GameObject Find(string name)
    {
        // OrderBy puts false before true, so active objects come first; the sort is stable, so
        // objects of equal activity keep their order in Engine.objects.
        GameObject g = Engine.objects.OrderBy(o => !o.activeInHierarchy).FirstOrDefault(o => o.name == name);
        if (g == null)
        {
            throw new ArgumentException("no object " + name);
        }
        return g;
    }

    static object Convert(string value, Type type)
    {
        if (type == typeof(GameObject))
        {
            return Find(value);
        }
        if (typeof(Component).IsAssignableFrom(type))
        {
            // For a component type, the first component on the named object that has that type, or
            // null when it has none.
            return Find(value).GetComponents<Component>().FirstOrDefault(type.IsInstanceOfType);
        }
        return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
    }

    static void Call(GameObject target, string method, string[] args)
    {
        // The GameObject itself is searched before its components, and the first public method
        // with that name and parameter count is invoked.
        foreach (object o in new object[] { target }.Concat(target.GetComponents<Component>()))
        {
            MethodInfo m = o.GetType().GetMethods().FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
            if (m != null)
            {
                m.Invoke(o, m.GetParameters().Select((x, i) => Convert(args[i], x.ParameterType)).ToArray());
                return;
            }
        }
        throw new ArgumentException(target.name + " has no " + method + " taking " + args.Length);
    }

    static void Set(GameObject target, string member, string value)
    {
        foreach (Component c in target.GetComponents<Component>())
        {
            // Only components are searched, not the GameObject. In each component a property wins
            // over a field, and the first component with either ends the search.
            PropertyInfo property = c.GetType().GetProperty(member);
            FieldInfo field = c.GetType().GetField(member);
            if (property != null)
            {
                property.SetValue(c, Convert(value, property.PropertyType));
                return;
            }
            if (field != null)
            {
                field.SetValue(c, Convert(value, field.FieldType));
                return;
            }
        }
        throw new ArgumentException(target.name + " has no " + member);
    }

    /// <summary>
    /// Prints the scenes that loaded, each shown text whose content changed, and the quit.
    /// </summary>
    static void Report()
    {
        // Skip yields only the scenes loaded since the last report.
        foreach (string scene in Engine.loadedScenes.Skip(scenesSeen))
        {
            Console.WriteLine("scene " + scene);
            // Clearing makes every text of the new scene print once.
            seen.Clear();
        }
        scenesSeen = Engine.loadedScenes.Count;
        foreach (GameObject g in Engine.objects.Where(o => o.activeInHierarchy))
        {
            foreach (Text t in g.GetComponents<Text>())
            {
                string old;
                seen.TryGetValue(t, out old);
                if ((old ?? "") != t.text)
                {
                    seen[t] = t.text;
                    Console.WriteLine(g.name + ": " + t.text);
                }
            }
        }
        if (Engine.quitted)
        {
            Console.WriteLine("quit");
        }
    }

    /// <summary>
    /// Prints one line per active object: its name, then for each component a Text's content, an
    /// Image or SpriteRenderer's sprite name in brackets, "(disabled)" for a Button that is not
    /// interactable, the chosen option of a Dropdown in angle brackets, or a Scrollbar's value.
    /// Each component adds only the first of these that fits.
    /// </summary>
    static void Show()
    {
        foreach (GameObject g in Engine.objects.Where(o => o.activeInHierarchy))
        {
            string s = g.name;
            foreach (Component c in g.GetComponents<Component>())
            {
                if (c is Text t)
                {
                    s += ": " + t.text;
                }
                else if (c is Image i && i.sprite)
                {
                    s += " [" + i.sprite.name + "]";
                }
                else if (c is SpriteRenderer r && r.sprite)
                {
                    s += " [" + r.sprite.name + "]";
                }
                else if (c is Button b && !b.interactable)
                {
                    s += " (disabled)";
                }
                else if (c is Dropdown d && d.options.Count > 0)
                {
                    s += " <" + d.options[d.value].text + ">";
                }
                else if (c is Scrollbar bar)
                {
                    s += " " + bar.value;
                }
            }
            Console.WriteLine(s);
        }
    }
}
