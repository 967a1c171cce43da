using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: boots scene 0 on the engine stand-in and reads typed lines, one a line, each followed
/// by a frame, until the end of input or until the game ends itself.
/// </summary>
public static class Host
{
    /// <summary>Exits with 1 when a script threw, as the engine's log would show.</summary>
    public static int Main(string[] args)
    {
        Console.OutputEncoding = Encoding.UTF8;
        Boot(args.Length > 0 ? args[0] : null);
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
            Do(line);
        return Engine.errors > 0 ? 1 : 0;
    }

    /// <summary>Loads scene 0, hands the billing strategy to StartManage as the SDK does, and runs the first frame.</summary>
    public static void Boot(string strategy)
    {
        Engine.Reset();
        Directory.CreateDirectory(Application.persistentDataPath);
        Engine.scenes = new Action[] { Scenes.Start, Scenes.Run, Scenes.Ranking };
        Scenes.RegisterResources();
        Engine.Load(0);
        if (strategy != null)
            GameObject.Find("StartManage").SendMessage("SetBillingNum", strategy);
        Engine.Frame();
    }

    /// <summary>Runs one typed line.</summary>
    public static void Do(string line)
    {
        var words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        string command = words.Length > 0 ? words[0] : "", name = words.Length > 1 ? words[1] : "";
        switch (command)
        {
            case "click":
                Tap(name);
                break;
            case "tap":
                Tap(null);
                break;
            case "toggle":
                var toggle = Find<Toggle>(name);
                if (toggle != null)
                    toggle.isOn = words.Length > 2 && words[2] == "on";
                Engine.Frame();
                break;
            case "type":
                var field = Find<InputField>(name);
                if (field != null)
                    field.text = words.Length > 2 ? words[2] : "";
                Engine.Frame();
                break;
            case "drag":
                var rest = (words.Length > 2 ? words[2] : "").Split(' ', StringSplitOptions.RemoveEmptyEntries);
                float seconds = rest.Length > 0 ? float.Parse(rest[0], CultureInfo.InvariantCulture) : 0.02f;
                for (int i = 0; i < Frames(seconds); i++)
                {
                    Input.held = true;
                    Input.mouseX = float.Parse(name, CultureInfo.InvariantCulture);
                    Input.touches = new[] { new Touch { phase = TouchPhase.Moved } };
                    Engine.Frame();
                }
                Lift();
                break;
            case "wait":
                int frames = Frames(float.Parse(name, CultureInfo.InvariantCulture));
                for (int i = 0; i < frames && !Engine.quit; i++)
                    Engine.Frame();
                break;
            case "show":
                Console.Write(Show());
                Engine.Frame();
                break;
            default:
                Console.WriteLine("commands: click NAME, tap, toggle NAME on|off, type NAME TEXT, drag DX [SECONDS], wait SECONDS, show");
                break;
        }
    }

    static int Frames(float seconds) => Math.Max(1, (int)Math.Round(seconds / 0.02f));

    /// <summary>A frame with the finger down, then the release, where the button's onClick runs.</summary>
    static void Tap(string buttonName)
    {
        Input.down = Input.held = true;
        Input.touches = new[] { new Touch { phase = TouchPhase.Began } };
        Engine.Frame();
        Input.Release();
        var button = buttonName == null ? null : Find<Button>(buttonName);
        if (button != null && button.interactable)
            button.onClick.Invoke();
        Lift();
    }

    // The release frame, then no finger on the screen.
    static void Lift()
    {
        Input.Release();
        Input.up = true;
        Input.touches = new[] { new Touch { phase = TouchPhase.Ended } };
        Engine.Frame();
        Input.Release();
    }

    static T Find<T>(string name) where T : Component
    {
        var found = Engine.Scene().Where(g => g.name == name).Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);
        if (found == null)
            Console.WriteLine("nothing active named " + name);
        return found;
    }

    /// <summary>What a player sees: the active texts as name: text, toggles, fields and buttons.</summary>
    public static string Show()
    {
        var screen = new StringBuilder();
        foreach (var go in Engine.Scene())
        {
            if (go.GetComponent<Text>() is Text text)
                screen.AppendLine(go.name + ": " + text.text);
            if (go.GetComponent<InputField>() is InputField field)
                screen.AppendLine(go.name + ": " + field.text);
            if (go.GetComponent<Toggle>() is Toggle toggle)
                screen.AppendLine(go.name + ": " + (toggle.isOn ? "on" : "off"));
            if (go.GetComponent<Button>() is Button button)
                screen.AppendLine("[" + go.name + "]" + (button.interactable ? "" : " (off)"));
        }
        return screen.ToString();
    }
}
