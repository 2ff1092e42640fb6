/*
 * Runs the game's scenes from the console: Main calls Open once to register the scenes and load
 * index 0, then passes each line of standard input to Do. Do splits a line on spaces, finds
 * objects by name in SceneManager.objects, and moves time forward only through Engine.Frame with
 * the fixed Step. Actions that change the scene (a contact, a move, a method call) go to Frame as
 * its input callback, so they run after due timers and before every Update of that frame. The show
 * command prints the active hierarchy and the shared materials without running a frame.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part: loads the scene "Start", then reads one command a line from standard input
/// (click, enter, exit, move, key, wait, show) and runs frames of a fixed step.
/// </summary>
public static class Host
{
    /// <summary>
    /// Seconds per frame; a wait of 1 second runs Math.Round(1 / 0.05) = 20 frames.
    /// </summary>
    public const float Step = 0.05f;

    public static void Main()
    {
        // Open must come first: it registers the builders, and until a scene is loaded every
        // lookup by name finds nothing.
        Open();
        string line;
        while ((line = Console.ReadLine()) != null) Do(line);
    }

    /// <summary>Loads "Start".</summary>
    public static void Open()
    {
        Scenes.Register();
        SceneManager.LoadScene(0);
    }

    public static void Do(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        GameObject a = null, b = null;
        // A case whose guard fails matches nothing and falls through to the unknown-command line.
        // Examples are a move with a word that is not a number, or a key with a name that KeyCode
        // lacks.
        switch (words[0])
        {
            case "click" when words.Length >= 2:
                Click(words);
                return;
            case "enter" or "exit" when words.Length == 3:
                if (!Named(words[1], out a) || !Named(words[2], out b)) return;
                // Both names must resolve. Named prints each unknown one, and then the command is
                // dropped and no frame runs.
                Engine.Frame(Step, () => Engine.Contact(a, b, words[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit"));
                return;
            case "move" when words.Length == 5 && Number(words[2], out float x) && Number(words[3], out float y) && Number(words[4], out float z):
                if (Named(words[1], out a)) Engine.Frame(Step, () => a.transform.position = new Vector3(x, y, z));
                return;
            case "key" when words.Length == 2 && Enum.TryParse(words[1], out KeyCode key):
                // The key stays down for this one frame only, since Frame clears the pressed keys
                // after Update and Start.
                Engine.PressKey(key);
                Engine.Frame(Step);
                return;
            case "wait" when words.Length == 2 && Number(words[1], out float seconds):
                // Rounded to whole frames: wait 0.12 gives Math.Round(2.4) = 2 frames, and a zero
                // or negative wait gives none.
                for (int i = (int)Math.Round(seconds / Step); i > 0; i--) Engine.Frame(Step);
                return;
            case "show" when words.Length == 1:
                // Walks down from the parentless objects; Show skips inactive ones together with
                // their children.
                foreach (var root in SceneManager.objects.Where(g => g.transform.parent == null)) Show(root, "");
                foreach (var m in Scenes.materials) Console.WriteLine($"material {m.name}: texture {(m.mainTexture ? m.mainTexture.name : "none")}, alpha {m.color.a:0.##}");
                return;
        }
        Console.WriteLine("unknown command: " + line);
    }

    static bool Number(string word, out float value) =>
        float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value);

    static bool Named(string name, out GameObject found)
    {
        // Takes the first match in creation order, whether active or not.
        found = SceneManager.objects.FirstOrDefault(g => g.name == name);
        if (found == null) Console.WriteLine("unknown object: " + name);
        return found != null;
    }

    // click TARGET.METHOD [ARG] [BUTTON]: TARGET is a script's class (its first active instance) or an object's name.
    static void Click(string[] words)
    {
        int dot = words[1].LastIndexOf('.');
        // For "gamePlayScript.Pause" the target is "gamePlayScript" and the method is "Pause".
        // With no dot, LastIndexOf gives -1, so the target is empty and the whole word is the
        // method.
        string targetName = dot > 0 ? words[1].Substring(0, dot) : "", methodName = words[1].Substring(dot + 1);
        object arg = null;
        // An integer is tried before a bool, so "1" becomes an int argument; a word that is
        // neither is taken as the button's name.
        if (words.Length > 2 && int.TryParse(words[2], out int number)) arg = number;
        else if (words.Length > 2 && bool.TryParse(words[2], out bool flag)) arg = flag;
        int next = arg == null ? 2 : 3;
        GameObject button = null;
        // At most one word may follow the method and argument. More words, or an unknown button
        // name, drop the command without running a frame.
        if (words.Length > next + 1 || (words.Length == next + 1 && !Named(words[next], out button))) return;

        var type = typeof(levelManager).Assembly.GetType(targetName);
        // Candidates come in this order: first the active instance of the script type, when the
        // name is a Component type, then the first object with that name followed by its
        // components.
        var targets = SceneManager.objects.Where(g => g.name == targetName).Take(1).SelectMany(g => g.GetComponents<UnityEngine.Object>().Prepend(g));
        if (type != null && typeof(Component).IsAssignableFrom(type)) targets = targets.Prepend(UnityEngine.Object.FindObjectOfType(type));
        var types = arg == null ? Type.EmptyTypes : new[] { arg.GetType() };
        // The first candidate with a public method taking exactly these parameter types wins, so
        // an int argument such as "1" will not match a float or string parameter.
        var target = targets.FirstOrDefault(t => t != null && Method(t, methodName, types) != null);
        if (target == null)
        {
            Console.WriteLine("unknown target or method: " + words[1]);
            return;
        }
        // Set before the frame so that the called method can read which button was pressed.
        if (button != null) EventSystem.current.currentSelectedGameObject = button;
        Engine.Frame(Step, () => Engine.Call(target, Method(target, methodName, types), arg == null ? null : new[] { arg }));
    }

    static MethodInfo Method(UnityEngine.Object target, string name, Type[] types) => target.GetType().GetMethod(name, types);

    // One line an active object: its Text, Image colour, Animator parameters, position and scale.
    static void Show(GameObject g, string indent)
    {
        if (!g.activeSelf) return;
        string line = indent + g.name;
        var text = g.GetComponent<Text>();
        if (text != null) line += text.enabled ? $" \"{text.text}\"" : " (text hidden)";
        var image = g.GetComponent<Image>();
        if (image != null) line += " colour " + image.color;
        var animator = g.GetComponent<Animator>();
        if (animator != null && animator.parameters.Count > 0) line += " [" + string.Join(" ", animator.parameters.Select(p => p.Key + "=" + p.Value)) + "]";
        if (animator != null && animator.runtimeAnimatorController) line += " controller " + animator.runtimeAnimatorController.name;
        var t = g.transform;
        // Position is printed only when it is not the origin, and scale only when it is not (1, 1,
        // 1), which keeps untouched objects to a short line.
        if (t.position.x != 0 || t.position.y != 0 || t.position.z != 0) line += " at " + t.position;
        if (t.localScale.x != 1 || t.localScale.y != 1 || t.localScale.z != 1) line += " scale " + t.localScale;
        Console.WriteLine(line);
        for (int i = 0; i < t.childCount; i++) Show(t.GetChild(i).gameObject, indent + "  ");
    }
}
