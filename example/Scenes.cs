using System.Collections.Generic;
using System.Linq;
using MHLab.Patch.Launcher.Scripts.UI;
using StandIn;
using SynoTec;
using SynoTec.Teams;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>Builds the scenes from the real classes, with the values that the inspector would hold.
/// Screen and world share one space with the origin at the centre; art is blank.</summary>
public static class Scenes
{
    public static void Register()
    {
        Engine.RegisterScene("MainMenu", MainMenu);
        Engine.RegisterScene("LockScene", () => { });
    }

    static void MainMenu()
    {
        Obj("MainCamera").AddComponent<Camera>();
        Cursor();
        Obj("TeamsController").AddComponent<TeamsController>().predefinedTeamsNames = Enumerable.Range(1, 6).Select(i => "Team " + i).ToList();

        var timer = Obj("Timer").AddComponent<Timer>();
        timer.predefinedTimes = new List<int> { 15, 30, 60 };
        GameObject setterPanel = Hidden(Obj("TimeSetter", timer.gameObject, 600, 0, 400, 400));
        UITimeSetter setter = timer.uiTimeSetter = setterPanel.AddComponent<UITimeSetter>();
        setter.panel = setterPanel;
        setter.messageText = Text("Message", setterPanel, "Minutes to add", 0, 150);
        setter.timeToAddInput = Field("TimeInput", setterPanel, 0, 100);
        setter.predefinedTimesToAdd = Obj("TimeDropdown", setterPanel, 0, 50).AddComponent<TMP_Dropdown>();
        setter.addButton = Btn("AddTime", setterPanel, 0, 0);
        Btn("SubtractTime", setterPanel, 0, -50, timer.SubtractTime);
        setter.restartButton = Btn("RestartTime", setterPanel, 0, -100);

        GameObject logo = Obj("LogoPanel", null, 0, 350, 400, 150);
        GameObject menuPanel = Obj("MainMenuPanel", null, 0, 0, 400, 300);
        var menu = menuPanel.AddComponent<MainMenu>();
        menu.panel = menuPanel;
        var loader = menuPanel.AddComponent<SceneLoader>();
        GameObject optionsPanel = Hidden(Obj("OptionsPanel", null, -600, 0, 400, 300));
        var options = optionsPanel.AddComponent<OptionsScreen>();
        Btn("Teams", menuPanel, 0, 90, menu.ShowTeams);
        Btn("PlayBullseye", menuPanel, 0, 30, () => loader.LoadScene("Bullseye"));
        Btn("PlayZombies", menuPanel, 0, -30, () => loader.LoadScene("Zombies"));
        Btn("Options", menuPanel, 0, -90, options.OpenOptions);
        UITime time = TimerPanel();

        GameObject changePanel = Obj("ChangePasswordPanel", null, -600, -250, 500, 250);
        var change = changePanel.AddComponent<ChangePassword>();
        change.panel = changePanel;
        change.newPasswordInput = Field("NewPassword", changePanel, 0, 80);
        change.confirmationPasswordInput = Field("ConfirmPassword", changePanel, 0, 30);
        change.acceptButton = Btn("ChangeAccept", changePanel, -100, -50);
        change.cancelButton = Btn("ChangeCancel", changePanel, 100, -50);
        Btn("ChangePassword", optionsPanel, 0, 40, change.OpenChangePassword);
        Btn("CloseOptions", optionsPanel, 0, -40, options.CloseOptions);

        GameObject teamsPanel = Obj("TeamsPanel", null, 0, 0, 1200, 800);
        var teams = teamsPanel.AddComponent<UITeamsMainMenu>();
        (teams.panel, teams.mainMenuPanel, teams.logoPanel, teams.timerPanel) = (teamsPanel, menuPanel, logo, time.panel);
        teams.predefinedTeamNames = new List<string> { "Select name", "Red", "Blue", "Green", "Yellow", "Purple", "Orange" };
        GameObject main = teams.mainContainer = Obj("MainContainer", teamsPanel, 0, 0, 1200, 800);
        teams.uiTeams = Enumerable.Range(1, 6).Select(i => TextButton("Slot" + i, main, -200, 250 - 70 * i, "")).ToArray();
        Btn("AddTeam", main, 200, 180, teams.AddTeam);
        Btn("RemoveTeam", main, 200, 120, teams.RemoveTeam);
        teams.RestartTeamsButton = Btn("RestartTeams", main, 200, 60);
        Btn("Back", main, 200, 0, teams.HidePanel);
        GameObject box = teams.teamContainer = Hidden(Obj("TeamContainer", teamsPanel, 0, 0, 1200, 800));
        UIModifyTeam modify = teams.uiModifyTeam = box.AddComponent<UIModifyTeam>();
        modify.titleText = Text("TeamTitle", box, "", 0, 250);
        modify.messageText = Text("TeamMessage", box, "Type or choose a name", 0, 200);
        modify.newNameInput = Field("NewName", box, 0, 150);
        modify.predefinedNames = Obj("NameDropdown", box, 0, 100).AddComponent<TMP_Dropdown>();
        modify.changeNameButton = Btn("ChangeName", box, 0, 40);
        modify.removeTeamButton = Btn("Remove", box, 0, -20);
        modify.mainMenuButton = Btn("MainMenu", box, 0, -80);

        Alert();
        PasswordPanel();
    }

    static void Cursor() => Obj("Cursor").AddComponent<CursorController>().cursor = new Texture2D();

    static UITime TimerPanel()
    {
        GameObject panel = Btn("TimerPanel", null, 760, 460).gameObject;
        var time = panel.AddComponent<UITime>();
        time.panel = panel;
        time.minutesText = Text("Minutes", panel, "0");
        return time;
    }

    static void Alert()
    {
        GameObject panel = Obj("Alert", null, 0, 0, 600, 300);
        var alert = panel.AddComponent<UIAlert>();
        alert.panel = panel;
        alert.titleText = Text("Title", panel, "", 0, 100);
        alert.descriptionText = Text("Description", panel, "", 0, 40);
        alert.acceptContainer = Obj("AcceptContainer", panel, 0, -80);
        alert.acceptButton = Btn("Accept", alert.acceptContainer, 0, 0);
        alert.selectionContainer = Obj("SelectionContainer", panel, 0, -80);
        alert.selectionPanelAcceptButton = Btn("SelectionAccept", alert.selectionContainer, -100, 0);
        alert.selectionPanelUndoButton = Btn("SelectionUndo", alert.selectionContainer, 100, 0);
    }

    static void PasswordPanel()
    {
        GameObject panel = Obj("PasswordPanel", null, 0, -250, 500, 200);
        var authentication = panel.AddComponent<Authentication>();
        authentication.panel = panel;
        authentication.triesBeforeLoadingLockScene = 3;
        authentication.passwordInput = Field("PasswordInput", panel, 0, 40);
        authentication.acceptButton = Btn("PasswordAccept", panel, -100, -40);
        authentication.cancelButton = Btn("PasswordCancel", panel, 100, -40);
    }

    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float width = 160, float height = 40)
    {
        var o = new GameObject(name);
        if (parent != null) o.transform.parent = parent.transform;
        var rect = (RectTransform)o.transform;
        rect.localPosition = new Vector3(x, y, 0);
        rect.sizeDelta = new Vector2(width, height);
        return o;
    }

    static GameObject Hidden(GameObject o)
    {
        o.SetActive(false);
        return o;
    }

    static TextMeshProUGUI Text(string name, GameObject parent, string text, float x = 0, float y = 0)
    {
        var label = Obj(name, parent, x, y).AddComponent<TextMeshProUGUI>();
        label.text = text;
        return label;
    }

    static TMP_InputField Field(string name, GameObject parent, float x, float y) => Obj(name, parent, x, y).AddComponent<TMP_InputField>();

    static Button Btn(string name, GameObject parent, float x, float y, UnityAction onClick = null, float width = 160, float height = 40)
    {
        GameObject o = Obj(name, parent, x, y, width, height);
        o.AddComponent<Image>();
        var button = o.AddComponent<Button>();
        if (onClick != null) button.onClick.AddListener(onClick);
        return button;
    }

    static UITextButton TextButton(string name, GameObject parent, float x, float y, string label, UnityAction onClick = null)
    {
        Button button = Btn(name, parent, x, y, onClick);
        var text = button.gameObject.AddComponent<UITextButton>();
        text.button = button;
        text.buttonBackgroundImage = button.GetComponent<Image>();
        text.buttonForegroundImage = Obj("Fill", button.gameObject).AddComponent<Image>();
        text.buttonText = Text("Label", button.gameObject, label);
        return text;
    }
}
