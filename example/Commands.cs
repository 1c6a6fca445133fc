/*
 * Drives the engine from text commands on standard input. Start registers the scenes, loads
 * MainMenu and runs frames until none is pending, then Main hands each non-blank line to Run. Run
 * acts on the scene by object name or by screen point and prints failures instead of stopping. It
 * then runs frames until one loads no scene, so a click that starts a scene load shows the new
 * scene before the next command.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using StandIn;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>Plays Unity's part: loads MainMenu, then feeds the scenes clicks, typing and time.</summary>
public static class Commands
{
    static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;

    public static void Main()
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null)
            if (line.Trim() != "") Run(line);
    }

    public static void Start()
    {
        Scenes.Register();
        SceneManager.LoadScene("MainMenu");
        while (Engine.Frame()) { }
    }

    /// <summary>Runs one command; at least one frame runs after it, and after a scene load one more.</summary>
    public static void Run(string line)
    {
        // Splitting into at most three parts lets the TEXT after type NAME keep its spaces, while
        // a name containing spaces is cut here, which is why click by name re-reads the whole
        // line.
        string[] words = line.Trim().Split(' ', 3);
        string name = words.Length > 1 ? words[1] : "";
        try
        {
            switch (words[0])
            {
                // Both coordinates must parse as invariant floats, as in click 120 0, or the line
                // falls through to click by name; an object named like such a pair of numbers is
                // therefore reached only by point.
                case "click" when words.Length == 3 && float.TryParse(name, NumberStyles.Float, Invariant, out float x)
                                  && float.TryParse(words[2], NumberStyles.Float, Invariant, out float y):
                    if (!Engine.ClickAt(x, y)) Console.WriteLine("nothing clicked");
                    break;
                case "click":
                    // Substring(6) skips "click " and keeps the rest of the trimmed line, so names
                    // with spaces such as UI Camera work; a bare click throws and the catch prints
                    // it.
                    GameObject target = GameObject.Find(line.Trim().Substring(6));
                    if (target == null || !Engine.Click(target)) Console.WriteLine("nothing clicked");
                    break;
                case "type":
                    // A missing TEXT clears the field; Find throws for an object it cannot find
                    // and the catch below prints that.
                    Find(name).GetComponent<TMP_InputField>().text = words.Length > 2 ? words[2] : "";
                    break;
                case "pick":
                    // A missing N makes words[2] throw, which is reported like any other error.
                    Find(name).GetComponent<TMP_Dropdown>().value = int.Parse(words[2], Invariant);
                    break;
                case "wait":
                    // The limit is re-parsed each pass and time grows by Time.deltaTime per frame,
                    // so the last frame may pass the requested seconds by up to one deltaTime; a
                    // missing SECONDS throws.
                    for (float waited = 0; waited < float.Parse(name, Invariant); waited += Time.deltaTime) Engine.Frame();
                    break;
                case "show":
                    Console.Write(Show());
                    break;
                default:
                    Console.WriteLine("commands: click NAME | click X Y | type NAME TEXT | pick NAME N | wait SECONDS | show");
                    break;
            }
        }
        catch (Exception e)
        {
            // A failure prints as type and message, for example ArgumentException: no active
            // object X, and reading goes on.
            Console.WriteLine($"{e.GetType().Name}: {e.Message}");
        }
        while (Engine.Frame()) { }
    }

    static GameObject Find(string name) => GameObject.Find(name) ?? throw new ArgumentException("no active object " + name);

    /// <summary>Every active object by name, indented by depth, with its text and, for a button, its position.</summary>
    public static string Show()
    {
        var screen = new StringBuilder();
        foreach (GameObject o in Engine.All().Where(o => o.activeInHierarchy))
        {
            // Two spaces per ancestor: Slot1, under MainContainer under TeamsPanel, gets four.
            for (Transform t = o.transform.parent; t != null; t = t.parent) screen.Append("  ");
            screen.Append(o.name);
            TMP_Dropdown dropdown = o.GetComponent<TMP_Dropdown>();
            // Label text wins, then input text, then the selected dropdown option; a dropdown
            // value outside its options shows nothing.
            string text = o.GetComponent<TextMeshProUGUI>()?.text ?? o.GetComponent<TMP_InputField>()?.text
                ?? (dropdown != null && dropdown.value < dropdown.options.Count ? dropdown.options[dropdown.value] : null);
            if (text != null) screen.Append(": ").Append(text);
            Button button = o.GetComponent<Button>();
            if (button != null)
                screen.Append($" [{o.transform.position.x.ToString("0.##", Invariant)} {o.transform.position.y.ToString("0.##", Invariant)}]")
                      .Append(button.interactable ? "" : " (off)");
            screen.AppendLine();
        }
        return screen.ToString();
    }
}
