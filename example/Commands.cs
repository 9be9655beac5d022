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
    public const string Usage = "commands: show | click NAME[#N] | toggle NAME on|off | select NAME INDEX | press X Y | move X Y | release | drag NAME DX DY | wait SECONDS | quit";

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
    /// Echoes and runs one command line; prints and returns what the command itself printed.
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
        if (result.Length > 0)
        {
            output.WriteLine(result);
        }
        return result;
    }

    string Execute(string[] w)
    {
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
            case "toggle":
            case "select":
            case "drag":
                GameObject target = Find(w[1]);
                if (target == null)
                {
                    return "no active object " + w[1];
                }
                string refused = Act(target, w);
                if (refused != null)
                {
                    return refused;
                }
                break;
            default:
                return Usage;
        }
        EngineHost.Step();
        return "";
    }

    /// <summary>
    /// Clicks, toggles, selects or drags on the object as a player would; null when done, else
    /// why not.
    /// </summary>
    string Act(GameObject target, string[] w)
    {
        PointerEventData pointer = new PointerEventData(EventSystem.current) { position = mouse };
        switch (w[0])
        {
            case "click":
                Button button = target.GetComponent<Button>();
                if (button == null)
                {
                    return "no button on " + w[1];
                }
                button.OnPointerClick(pointer);
                return null;
            case "toggle":
                Toggle toggle = target.GetComponent<Toggle>();
                if (toggle == null)
                {
                    return "no toggle on " + w[1];
                }
                toggle.isOn = w[2] == "on";
                return null;
            case "select":
                Dropdown dropdown = target.GetComponent<Dropdown>();
                if (dropdown == null)
                {
                    return "no dropdown on " + w[1];
                }
                dropdown.value = (int)Number(w[2]);
                return null;
            default:
                foreach (IBeginDragHandler handler in target.GetComponents<IBeginDragHandler>())
                {
                    handler.OnBeginDrag(pointer);
                }
                pointer.position += new Vector2(Number(w[2]), Number(w[3]));
                foreach (IDragHandler handler in target.GetComponents<IDragHandler>())
                {
                    handler.OnDrag(pointer);
                }
                EngineHost.Step();
                foreach (IEndDragHandler handler in target.GetComponents<IEndDragHandler>())
                {
                    handler.OnEndDrag(pointer);
                }
                return null;
        }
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
        foreach (GameObject root in EngineHost.RootObjects())
        {
            Walk(root.transform, "", (t, path) =>
            {
                if (t.name == name)
                {
                    found.Add(t.gameObject);
                }
            });
        }
        return index >= 1 && index <= found.Count ? found[index - 1] : null;
    }

    /// <summary>
    /// The scene's name, its active panels (singletons on a canvas), and every active Text that shows something, as
    /// `path: text` (a Toggle or Slider as `path: on|off` or its value).
    /// </summary>
    public static string Show()
    {
        StringBuilder texts = new StringBuilder();
        List<string> panels = new List<string>();
        foreach (GameObject root in EngineHost.RootObjects())
        {
            Walk(root.transform, "", (t, path) =>
            {
                foreach (MonoBehaviour behaviour in t.GetComponents<MonoBehaviour>())
                {
                    if (IsPanel(behaviour.GetType()) && behaviour.GetComponentInParent<Canvas>() != null)
                    {
                        panels.Add(behaviour.GetType().Name);
                    }
                }
                Text text = t.GetComponent<Text>();
                Toggle toggle = t.GetComponent<Toggle>();
                Slider slider = t.GetComponent<Slider>();
                string shown = text != null && text.enabled ? text.text : toggle != null ? (toggle.isOn ? "on" : "off") : slider != null ? slider.value.ToString("0.##", CultureInfo.InvariantCulture) : null;
                if (!string.IsNullOrEmpty(shown))
                {
                    texts.Append(path).Append(": ").Append(shown.Replace("\n", "\\n")).Append('\n');
                }
            });
        }
        return "scene " + EngineHost.activeScene + ", panels: " + string.Join(", ", panels) + "\n" + texts.ToString().TrimEnd('\n');
    }

    /// <summary>
    /// Visits the active objects under t, depth first in sibling order, with their paths.
    /// </summary>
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

    static bool IsPanel(Type type)
    {
        for (; type != null; type = type.BaseType)
        {
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Cyvotor_ComponentSingletonObject<>))
            {
                return true;
            }
        }
        return false;
    }
}
