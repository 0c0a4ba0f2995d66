// The start: plays the host's part for the scripts, as Unity would (Unity can't run here). Loads a
// scene (default 0_Menu), then reads commands from standard input, one a line, and after each prints
// the new log and sound lines, and the GUI texts of the last frame when they changed. See README.md.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;

public static class Program
{
    const float Frame = 1f / 60;
    static string shownGui = "";

    public static void Main(string[] args)
    {
        Scenes.Network = args.Contains("--network");
        Scenes.Register();
        Load(args.FirstOrDefault(arg => !arg.StartsWith("--")) ?? "0_Menu");
        string line;
        while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                continue;
            try { Run(words); }
            catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException)
            {
                Console.WriteLine("usage: scene NAME | hold NAME [FRAMES] | axis NAME VALUE [FRAMES] | wait SECONDS | click TEXT | enter|stay|exit OBJECT OTHER | hit|part OBJECT OTHER | send OBJECT METHOD [ARG] | pref NAME VALUE | show OBJECT | move OBJECT X Y Z | targets N");
            }
            Print();
        }
    }

    static void Run(string[] words)
    {
        string rest = string.Join(" ", words.Skip(2));
        switch (words[0])
        {
            case "scene": Load(words[1]); break;
            case "hold":
                Host.Held.Add(words[1]);
                Frames(words.Length > 2 ? int.Parse(words[2]) : 1);
                Host.Held.Remove(words[1]);
                Frames(1);
                break;
            case "axis":
                Host.Axes[words[1]] = Number(words[2]);
                Frames(words.Length > 3 ? int.Parse(words[3]) : 1);
                Host.Axes.Remove(words[1]);
                Frames(1);
                break;
            case "wait": Frames((int)Math.Round(Number(words[1]) / Frame)); break;
            case "click": Host.Click(string.Join(" ", words.Skip(1))); Frames(2); break;
            case "enter": Raise("OnTriggerEnter", words); break;
            case "stay": Raise("OnTriggerStay", words); break;
            case "exit": Raise("OnTriggerExit", words); break;
            case "hit": Raise("OnCollisionEnter", words); break;
            case "part": Raise("OnCollisionExit", words); break;
            case "send": Send(Find(words[1]), words[2], string.Join(" ", words.Skip(3))); break;
            case "pref": PlayerPrefs.SetFloat(words[1], Number(words[2])); break;
            case "show": Show(Find(words[1])); break;
            case "move": Move(Find(words[1]), new Vector3(Number(words[2]), Number(words[3]), Number(words[4]))); break;
            // The collecting script that counts broken coconut targets is not among the scripts.
            case "targets": CoconutWin.targets = int.Parse(words[1]); Frames(1); break;
            default: throw new IndexOutOfRangeException();
        }
    }

    /// <summary>Loads the scene and runs its first frame.</summary>
    static void Load(string scene)
    {
        Host.Load(scene);
        Frames(1);
        Print();
    }

    static void Frames(int count)
    {
        for (int i = 0; i < count && !Host.QuitRequested; i++)
        {
            Host.Step(Frame);
            // A networked lift runs in real time, so that lines from the other side arrive.
            if (Scenes.Network)
                Thread.Sleep(16);
        }
    }

    static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

    static GameObject Find(string name)
    {
        GameObject found = Host.Find(name);
        if (found == null)
            Console.WriteLine("no object " + name);
        return found;
    }

    static void Raise(string message, string[] words)
    {
        GameObject obj = Find(words[1]), other = Find(words[2]);
        if (obj == null || other == null)
            return;
        if (message.StartsWith("OnTrigger"))
            Host.Trigger(message, obj, other);
        else
            Host.Collide(message, obj, other);
        Frames(1);
    }

    /// <summary>
    /// SendMessage, as a uGUI button, an animation event or the options menu would; the pointer
    /// and select handlers go through the current EventSystem, as uGUI's input would.
    /// </summary>
    static void Send(GameObject target, string method, string argument)
    {
        if (target == null)
            return;
        EventSystem events = EventSystem.current;
        if (method.StartsWith("OnPointer") || method.EndsWith("elect"))
        {
            if (events == null)
                Console.WriteLine("no EventSystem is enabled");
            else if (method.StartsWith("OnPointer"))
                events.MovePointer(target, method == "OnPointerEnter");
            else
                events.SetSelectedGameObject(method == "OnSelect" ? target : null);
        }
        else if (argument == "")
            target.SendMessage(method);
        else if (float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out float number))
            target.SendMessage(method, number);
        else
            target.SendMessage(method, argument);
        Frames(1);
    }

    /// <summary>Sets the local position, as the Scene view or an animation clip would.</summary>
    static void Move(GameObject obj, Vector3 position)
    {
        if (obj == null)
            return;
        obj.transform.localPosition = position;
        Frames(1);
    }

    /// <summary>Active flag, position, euler angles and each component's public fields.</summary>
    static void Show(GameObject obj)
    {
        if (obj == null)
            return;
        Console.WriteLine(obj.name + ": active " + obj.activeSelf + ", position " + obj.transform.position + ", euler " + obj.transform.eulerAngles + ", local " + obj.transform.localPosition + " " + obj.transform.localEulerAngles);
        foreach (Component component in obj.GetComponents<Component>().Where(c => !(c is Transform)))
        {
            string state = component is Behaviour behaviour && !behaviour.enabled ? " (disabled)" : "";
            if (component is AudioSource source && source.isPlaying)
                state += " (playing)";
            var fields = component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)
                .Select(field => field.Name + " " + Format(field.GetValue(component)));
            Console.WriteLine("  " + component.GetType().Name + state + ": " + string.Join(", ", fields));
        }
    }

    static string Format(object value)
    {
        if (value is UnityEngine.Object obj)
            return obj ? obj.name : "none";
        if (value is float number)
            return number.ToString("0.###", CultureInfo.InvariantCulture);
        if (value is Array array)
            return "[" + string.Join(", ", array.Cast<object>().Select(Format)) + "]";
        return value == null ? "none" : value.ToString();
    }

    static void Print()
    {
        // A line repeated frame after frame is printed once, with its count.
        for (int i = 0, n; i < Host.Output.Count; i += n)
        {
            for (n = 1; i + n < Host.Output.Count && Host.Output[i + n] == Host.Output[i]; n++) { }
            Console.WriteLine(Host.Output[i] + (n > 1 ? " (x" + n + ")" : ""));
        }
        Host.Output.Clear();
        string gui = string.Join(" | ", Host.GuiTexts);
        if (gui != shownGui)
            Console.WriteLine("gui: " + (gui == "" ? "(nothing)" : gui));
        shownGui = gui;
    }
}
