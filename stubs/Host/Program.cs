// Stand-in for Unity's player: starts the game as TEngine would (GameApp.Entrance), runs frames at a fixed
// 1/60 s in real time (the game awaits Task.Delay) and turns typed lines into what a player does. Commands (one a line, from a file or standard input):
//   wait N | click WINDOW PATH | toggle WINDOW PATH on|off | down WINDOW PATH | up WINDOW PATH
//   drag WINDOW PATH X Y (a PATH part NAME#N: the N-th child so named) | gui LABEL | type TEXT | key KEYCODE.. | screen | scene | quit
using System;
using System.IO;
using System.Linq;
using TEngine;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
    public static void Main(string[] args)
    {
        var input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
        EngineLoop.Install();
        GameApp.Entrance(new object[] { typeof(GameApp).Assembly });
        Frames(30);
        string line;
        while ((line = input.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#"))
            {
                continue;
            }
            Console.WriteLine("> " + line);
            if (line == "quit")
            {
                break;
            }
            try
            {
                Run(line);
            }
            catch (Exception e)
            {
                Console.WriteLine("! " + e.Message);
            }
        }
    }

    static void Run(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string rest = line.Substring(words[0].Length).Trim();
        switch (words[0])
        {
            case "wait":
                Frames(int.Parse(words[1]));
                return;
            case "click":
                PointerInput.Click(Find(words[1], words[2]));
                break;
            case "toggle":
                Find(words[1], words[2]).GetComponent<Toggle>().isOn = words[3] == "on";
                break;
            case "down":
                PointerInput.Down(Find(words[1], words[2]), Centre(Find(words[1], words[2])));
                break;
            case "up":
                PointerInput.Up(Find(words[1], words[2]), Centre(Find(words[1], words[2])));
                break;
            case "drag":
                var from = Find(words[1], words[2]);
                PointerInput.Drag(from, Centre(from), new Vector2(float.Parse(words[3]), float.Parse(words[4])));
                break;
            case "gui":
                GUIInput.Press(rest);
                break;
            case "type":
                GUIInput.Type(rest);
                break;
            case "key":
                foreach (string key in words.Skip(1))
                {
                    UnityEngine.Input.PressKey(Enum.Parse<KeyCode>(key));
                }
                break;
            case "screen":
                foreach (var window in GameModule.UI.Windows)
                {
                    Console.WriteLine($"[{window.WindowName}]{(window.Visible ? "" : " (hidden)")}");
                    PrintUi(window.transform, "  ");
                }
                return;
            case "scene":
                foreach (var root in EngineLoop.RootObjects().Where(o => o.activeInHierarchy))
                {
                    PrintScene(root.transform, "");
                }
                return;
            default:
                throw new ArgumentException("unknown command " + words[0]);
        }
        Frames(1);
    }

    static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            var next = DateTime.UtcNow.AddSeconds(1 / 60.0);
            EngineLoop.Step();
            var rest = next - DateTime.UtcNow;
            if (rest > TimeSpan.Zero)
            {
                System.Threading.Thread.Sleep(rest);
            }
        }
    }

    static GameObject Find(string windowName, string path)
    {
        var window = GameModule.UI.GetWindow(windowName) ?? throw new ArgumentException("no window " + windowName);
        // a part NAME#N picks the N-th (from 0) of the children so named
        var node = window.transform;
        foreach (var part in path.Split('/'))
        {
            var named = part.Split('#');
            node = node?.Cast<Transform>().Where(c => c.name == named[0]).Skip(named.Length > 1 ? int.Parse(named[1]) : 0).FirstOrDefault();
        }
        return node?.gameObject ?? throw new ArgumentException("no " + path + " in " + windowName);
    }

    static Vector2 Centre(GameObject go)
    {
        var corners = new Vector3[4];
        ((RectTransform)go.transform).GetWorldCorners(corners);
        return (corners[0] + corners[2]) / 2;
    }

    static void PrintUi(Transform node, string indent)
    {
        foreach (Transform child in node)
        {
            if (!child.gameObject.activeSelf)
            {
                continue;
            }
            string value = child.GetComponent<TMP_Text>() is TMP_Text text ? $" \"{text.text}\""
                : child.GetComponent<Toggle>() is Toggle toggle ? $" toggle {(toggle.isOn ? "on" : "off")}"
                : child.GetComponent<Slider>() is Slider slider ? $" slider {slider.value:0.##}"
                : child.GetComponent<Button>() is Button button ? $" button{(button.interactable ? "" : " (disabled)")}"
                : "";
            Console.WriteLine(indent + child.name + value);
            PrintUi(child, indent + "  ");
        }
    }

    static void PrintScene(Transform node, string indent)
    {
        Console.WriteLine($"{indent}{node.name} {node.position}");
        foreach (Transform child in node)
        {
            if (child.gameObject.activeSelf)
            {
                PrintScene(child, indent + "  ");
            }
        }
    }
}
