using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// A player's input as typed commands, one a line. Each is echoed ("> line"), then run; input
/// commands run one frame. Debug.Log and "[audio]" lines come from the engine stand-in as they
/// happen.
/// </summary>
public class Commands
{
    /// <summary>
    /// The help printed for an unknown command.
    /// </summary>
    public const string Usage = "commands: show | click NAME[#N] | toggle NAME on|off | select NAME INDEX"
        + " | press X Y | move X Y | release | drag NAME DX DY | wait SECONDS | quit";

    readonly TextWriter output;
    Vector3 mouse = new Vector3(960, 540, 0);

    /// <summary>
    /// True after `quit`.
    /// </summary>
    public bool quit { get; private set; }

    public Commands(TextWriter output = null)
    {
        this.output = output ?? Console.Out;
    }

    /// <summary>
    /// Echoes and runs one command line; prints and returns what the command itself printed: the
    /// usage for its own bad words, or why it found nothing to act on.
    /// </summary>
    public string Run(string line)
    {
        output.WriteLine("> " + line);
        string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        string result;
        try
        {
            result = words.Length == 0 || words[0].StartsWith("#") ? "" : Execute(words);
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
        {
            result = Usage;
        }
        catch (InvalidOperationException e)
        {
            result = e.Message;
        }
        if (result.Length > 0)
        {
            output.WriteLine(result);
        }
        return result;
    }

    string Execute(string[] w)
    {
        PointerEventData pointer = new PointerEventData(EventSystem.current) { position = mouse };
        switch (w[0])
        {
            case "show":
                return Show();
            case "wait":
                EngineHost.Run(Number(w[1]));
                return "";
            case "quit":
                quit = true;
                return "";
            case "press":
            case "move":
                mouse = new Vector3(Number(w[1]), Number(w[2]), 0);
                Input.SetMouse(true, mouse);
                break;
            case "release":
                Input.SetMouse(false, mouse);
                break;
            case "click":
                Button button = Get<Button>(w[1]);
                Play(() => button.OnPointerClick(pointer));
                break;
            case "toggle":
                Toggle toggle = Get<Toggle>(w[1]);
                bool on = w[2] == "on";
                Play(() => toggle.isOn = on);
                break;
            case "select":
                Dropdown dropdown = Get<Dropdown>(w[1]);
                int index = (int)Number(w[2]);
                Play(() => dropdown.value = index);
                break;
            case "drag":
                GameObject target = Get<Transform>(w[1]).gameObject;
                Vector2 delta = new Vector2(Number(w[2]), Number(w[3]));
                Play(() =>
                {
                    foreach (IBeginDragHandler handler in target.GetComponents<IBeginDragHandler>())
                    {
                        handler.OnBeginDrag(pointer);
                    }
                    pointer.position += delta;
                    foreach (IDragHandler handler in target.GetComponents<IDragHandler>())
                    {
                        handler.OnDrag(pointer);
                    }
                    EngineHost.Step();
                    foreach (IEndDragHandler handler in target.GetComponents<IEndDragHandler>())
                    {
                        handler.OnEndDrag(pointer);
                    }
                });
                break;
            default:
                return Usage;
        }
        EngineHost.Step();
        return "";
    }

    /// <summary>
    /// Runs the game's code behind an input; an exception it throws is reported as the engine
    /// reports one thrown in a frame.
    /// </summary>
    static void Play(Action input)
    {
        try
        {
            input();
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
    }

    /// <summary>
    /// The T on the active object of that name, or the reason there is none.
    /// </summary>
    static T Get<T>(string name) where T : Component
    {
        GameObject target = Find(name);
        if (target == null || target.GetComponent<T>() == null)
        {
            throw new InvalidOperationException(target == null ? "no active object " + name : "no " + typeof(T).Name + " on " + name);
        }
        return target.GetComponent<T>();
    }

    static float Number(string word)
    {
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// The active object of that name, in hierarchy order; "NAME#2" is the second of that name.
    /// </summary>
    public static GameObject Find(string name)
    {
        int hash = name.LastIndexOf('#');
        int index = hash > 0 ? int.Parse(name.Substring(hash + 1)) : 1;
        name = hash > 0 ? name.Substring(0, hash) : name;
        List<GameObject> found = new List<GameObject>();
        Walk((t, path) =>
        {
            if (t.name == name)
            {
                found.Add(t.gameObject);
            }
        });
        return index >= 1 && index <= found.Count ? found[index - 1] : null;
    }

    /// <summary>
    /// The scene's name, its active panels (singletons on a canvas), and every active Text that
    /// shows something as `path: text`, a Toggle as `path: on|off`, a Slider with its value.
    /// </summary>
    public static string Show()
    {
        StringBuilder texts = new StringBuilder();
        List<string> panels = new List<string>();
        Walk((t, path) =>
        {
            foreach (MonoBehaviour behaviour in t.GetComponents<MonoBehaviour>())
            {
                Type parent = behaviour.GetType().BaseType;
                bool singleton = parent.IsGenericType && parent.GetGenericTypeDefinition() == typeof(Cyvotor_ComponentSingletonObject<>);
                if (singleton && t.GetComponentInParent<Canvas>() != null)
                {
                    panels.Add(behaviour.GetType().Name);
                }
            }
            Text text = t.GetComponent<Text>();
            Toggle toggle = t.GetComponent<Toggle>();
            Slider slider = t.GetComponent<Slider>();
            string shown = text != null && text.enabled ? text.text
                : toggle != null ? (toggle.isOn ? "on" : "off")
                : slider != null ? slider.value.ToString("0.##", CultureInfo.InvariantCulture) : null;
            if (!string.IsNullOrEmpty(shown))
            {
                texts.Append('\n').Append(path).Append(": ").Append(shown.Replace("\n", "\\n"));
            }
        });
        return "scene " + EngineHost.activeScene + ", panels: " + string.Join(", ", panels) + texts;
    }

    /// <summary>
    /// Visits every active object, depth first in creation and sibling order, with its path.
    /// </summary>
    static void Walk(Action<Transform, string> visit)
    {
        foreach (GameObject root in EngineHost.RootObjects())
        {
            Walk(root.transform, "", visit);
        }
    }

    static void Walk(Transform t, string parentPath, Action<Transform, string> visit)
    {
        if (!t.gameObject.activeSelf)
        {
            return;
        }
        string path = parentPath + t.name;
        visit(t, path);
        for (int i = 0; i < t.childCount; i++)
        {
            Walk(t.GetChild(i), path + "/", visit);
        }
    }
}
