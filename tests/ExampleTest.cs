using StandIn;
using SynoTec;
using SynoTec.Teams;
using TMPro;
using UnityEngine;

/// <summary>Starts the example at MainMenu and drives it as staff and players do.</summary>
public abstract class ExampleTest : StandInTest
{
    protected ExampleTest() => Commands.Start();

    protected static void Run(params string[] lines)
    {
        foreach (string line in lines) Commands.Run(line);
    }

    protected static bool Shown(string name) => GameObject.Find(name) != null;

    protected static string Text(string name) => GameObject.Find(name).GetComponent<TextMeshProUGUI>().text;

    protected static string Typed(string name) => GameObject.Find(name).GetComponent<TMP_InputField>().text;

    protected static string Label(string slot) => GameObject.Find(slot).GetComponent<UITextButton>().buttonText.text;

    protected static string[] TeamNames() => TeamsController.instance.GetTeamsNames(TeamsController.instance.teams).ToArray();

    /// <summary>Opens the staff password prompt from the timer panel and enters the password.</summary>
    protected static void Staff(string password = "1234") => Run("click TimerPanel", "type PasswordInput " + password, "click PasswordAccept");

    /// <summary>Adds paid time as staff do: the password, then a predefined time (1 is 15 minutes).</summary>
    protected static void AddTime(int option = 1)
    {
        Staff();
        Run("pick TimeDropdown " + option, "click AddTime");
    }

    protected static void Restart()
    {
        Engine.Reset();
        Commands.Start();
    }
}
