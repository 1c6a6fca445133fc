/*
 * Builds each scene's objects in code and wires the game's components to them. Register maps four
 * scene names to builder delegates, and the engine runs a builder with waking held off, so fields
 * set right after AddComponent are in place before any Awake. Objects made inactive with Hidden
 * are skipped by the wake that follows. The helpers at the end create positioned rect objects,
 * buttons, labels and fields. The engine's ClickAt gives a point to the last-built image that
 * holds it, so creation order decides what lies on top.
 */
using System.Collections.Generic;
using System.Linq;
using MHLab.Patch.Launcher.Scripts.UI;
using StandIn;
using SynoTec;
using SynoTec.GameMode;
using SynoTec.UI;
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
        // LockScene builds nothing, so loading it leaves only persistent roots, since the loader
        // destroys every other root first.
        Engine.RegisterScene("LockScene", () => { });
        Engine.RegisterScene("Bullseye", () => GameScene(false));
        Engine.RegisterScene("Zombies", () => GameScene(true));
    }

    static void MainMenu()
    {
        Obj("MainCamera").AddComponent<Camera>();
        Cursor();
        // Six default names, Team 1 to Team 6.
        Obj("TeamsController").AddComponent<TeamsController>().predefinedTeamsNames = Enumerable.Range(1, 6).Select(i => "Team " + i).ToList();

        var timer = Obj("Timer").AddComponent<Timer>();
        timer.predefinedTimes = new List<int> { 15, 30, 60 };
        // The setter panel is a hidden child of Timer, 600 to its right, so it is not woken with
        // the rest of the scene.
        GameObject setterPanel = Hidden(Obj("TimeSetter", timer.gameObject, 600, 0, 400, 400));
        UITimeSetter setter = timer.uiTimeSetter = setterPanel.AddComponent<UITimeSetter>();
        setter.panel = setterPanel;
        setter.messageText = Text("Message", setterPanel, "Minutes to add", 0, 150);
        setter.timeToAddInput = Field("TimeInput", setterPanel, 0, 100);
        setter.predefinedTimesToAdd = Obj("TimeDropdown", setterPanel, 0, 50).AddComponent<TMP_Dropdown>();
        // AddTime and RestartTime get no listener here, only their references on the setter;
        // SubtractTime calls the timer directly.
        setter.addButton = Btn("AddTime", setterPanel, 0, 0);
        Btn("SubtractTime", setterPanel, 0, -50, timer.SubtractTime);
        setter.restartButton = Btn("RestartTime", setterPanel, 0, -100);

        GameObject logo = Obj("LogoPanel", null, 0, 350, 400, 150);
        GameObject menuPanel = Obj("MainMenuPanel", null, 0, 0, 400, 300);
        var menu = menuPanel.AddComponent<MainMenu>();
        menu.panel = menuPanel;
        var loader = menuPanel.AddComponent<SceneLoader>();
        // Options starts hidden at x -600; the Options button calls OpenOptions and CloseOptions
        // calls CloseOptions.
        GameObject optionsPanel = Hidden(Obj("OptionsPanel", null, -600, 0, 400, 300));
        var options = optionsPanel.AddComponent<OptionsScreen>();
        // The four menu buttons sit 60 apart at y 90, 30, -30 and -90 inside the 400x300 panel.
        Btn("Teams", menuPanel, 0, 90, menu.ShowTeams);
        Btn("PlayBullseye", menuPanel, 0, 30, () => loader.LoadScene("Bullseye"));
        Btn("PlayZombies", menuPanel, 0, -30, () => loader.LoadScene("Zombies"));
        Btn("Options", menuPanel, 0, -90, options.OpenOptions);
        // The timer panel is built at this point so its panel can be handed to the teams screen
        // below.
        UITime time = TimerPanel();

        // Unlike Options, this panel is not hidden at build time, so it is woken with the scene.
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
        // Index 0 holds Select name, ahead of the six colour names.
        teams.predefinedTeamNames = new List<string> { "Select name", "Red", "Blue", "Green", "Yellow", "Purple", "Orange" };
        GameObject main = teams.mainContainer = Obj("MainContainer", teamsPanel, 0, 0, 1200, 800);
        // Six slots at x -200, 70 apart from y 180 down to -170 (250 - 70 * i), each with an empty
        // label.
        teams.uiTeams = Enumerable.Range(1, 6).Select(i => TextButton("Slot" + i, main, -200, 250 - 70 * i, "")).ToArray();
        Btn("AddTeam", main, 200, 180, teams.AddTeam);
        Btn("RemoveTeam", main, 200, 120, teams.RemoveTeam);
        // RestartTeams only gets a reference here; AddTeam, RemoveTeam and Back call the teams
        // screen directly.
        teams.RestartTeamsButton = Btn("RestartTeams", main, 200, 60);
        Btn("Back", main, 200, 0, teams.HidePanel);
        // The team editor has the same size as MainContainer but starts hidden.
        GameObject box = teams.teamContainer = Hidden(Obj("TeamContainer", teamsPanel, 0, 0, 1200, 800));
        UIModifyTeam modify = teams.uiModifyTeam = box.AddComponent<UIModifyTeam>();
        modify.titleText = Text("TeamTitle", box, "", 0, 250);
        modify.messageText = Text("TeamMessage", box, "Type or choose a name", 0, 200);
        modify.newNameInput = Field("NewName", box, 0, 150);
        modify.predefinedNames = Obj("NameDropdown", box, 0, 100).AddComponent<TMP_Dropdown>();
        modify.changeNameButton = Btn("ChangeName", box, 0, 40);
        modify.removeTeamButton = Btn("Remove", box, 0, -20);
        modify.mainMenuButton = Btn("MainMenu", box, 0, -80);

        // Alert and PasswordPanel are the last roots, so for ClickAt their images lie above
        // everything built before them.
        Alert();
        PasswordPanel();
    }

    static void GameScene(bool zombies)
    {
        Obj("UI Camera").AddComponent<Camera>();
        Cursor();
        // The board comes first because the mode builders parent their targets under it.
        GameObject board = Area("Board", 0, 0, 1000, 600, "Game");
        // The mode sets amountOfRoundForGame (10 or 5), which the scoreboard rows read, so it must
        // be built before them.
        Game game = zombies ? ZombiesMode(board) : BullseyeMode(board);
        game.amountOfTeamsForGame = TeamsController.maximumAmountOfTeams;
        game.timeToWinnerAppear = 0.5f;
        game.timeToShowWinner = 1;

        GameObject top = Area("Top", 0, 480, 600, 80, "Top");
        var loader = top.AddComponent<SceneLoader>();
        Btn("Undo", top, -200, 0, game.Undo);
        Btn("NewGame", top, 0, 0, game.NewGame);
        Btn("Menu", top, 200, 0, () => loader.LoadScene("MainMenu"));
        GameObject scoreboard = Area("Scoreboard", -700, 0, 400, 800, "Teams");
        scoreboard.GetComponent<UITransformController>().teamsDependant = true;
        // Six rows, each with as many round cells as the mode has rounds.
        scoreboard.AddComponent<UITeams>().uiTeams = Enumerable.Range(1, 6).Select(i => Row(scoreboard, i, game.amountOfRoundForGame)).ToArray();
        // The logo is a root button at the top right, (760, 380), with a layout controller saved
        // as Logo.
        game.logoButton = Btn("Logo", null, 760, 380);
        Layout(game.logoButton.gameObject, "Logo");
        GameObject winnerPanel = Obj("Winner", null, 0, 0, 800, 400);
        UIWinner winner = game.uiWinner = winnerPanel.AddComponent<UIWinner>();
        winner.panel = winnerPanel;
        winner.winnerName = Text("WinnerName", winnerPanel, "");
        // The timer button sits at (760, 460), above the logo, with a layout controller saved as
        // Timer.
        Layout(TimerPanel().gameObject, "Timer");

        // The layout editor runs along the bottom at y -400 and is 1600 wide.
        GameObject layoutPanel = Obj("LayoutPanel", null, 0, -400, 1600, 200);
        var layout = layoutPanel.AddComponent<SizeAndPositionsController>();
        layout.panel = layoutPanel;
        (layout.topPanel, layout.teamsPanel, layout.gamePanel, layout.logoPanel) = (top.GetComponent<UITransformController>(),
            scoreboard.GetComponent<UITransformController>(), board.GetComponent<UITransformController>(), game.logoButton.GetComponent<UITransformController>());
        // Five area buttons at x -700, -525, -350, -175 and 0, labelled Top, Teams, Game, Logo and
        // Timer; the next line assigns them by that index.
        Button[] areas = new[] { "Top", "Teams", "Game", "Logo", "Timer" }.Select((area, i) => TextButton(area + "Area", layoutPanel, -700 + 175 * i, 50, area).button).ToArray();
        (layout.topPanelButton, layout.teamsPanelButton, layout.gamePanelButton, layout.logoButton, layout.timerButton) = (areas[0], areas[1], areas[2], areas[3], areas[4]);
        // Reset takes the sixth place in the top row, x 175; the eight move and scale buttons run
        // from -700 to 525 at y -50.
        layout.restartRectTransform = Btn("Reset", layoutPanel, 175, 50);
        layout.decreaseHorizontalPosition = Btn("MoveLeft", layoutPanel, -700, -50);
        layout.increaseHorizontalPosition = Btn("MoveRight", layoutPanel, -525, -50);
        layout.decreaseVerticalPosition = Btn("MoveDown", layoutPanel, -350, -50);
        layout.increaseVerticalPosition = Btn("MoveUp", layoutPanel, -175, -50);
        layout.decreaseHorizontalScale = Btn("Narrower", layoutPanel, 0, -50);
        layout.increaseHorizontalScale = Btn("Wider", layoutPanel, 175, -50);
        layout.decreaseVerticalScale = Btn("Shorter", layoutPanel, 350, -50);
        layout.increaseVerticalScale = Btn("Taller", layoutPanel, 525, -50);
        // CloseLayout is the only layout button given a listener here.
        Btn("CloseLayout", layoutPanel, 700, 50, layout.HidePanel);
        (layout.defaultColorImageButton, layout.defaultColorTextButton) = (Color.white, new Color(0, 0, 0));
        (layout.selectedColorImageButton, layout.selectedColorTextButton) = (new Color(1, 0.8f, 0), Color.white);

        Alert();
        PasswordPanel();
    }

    /// <summary>Five targets, the first shown, each three rings centred on the origin.</summary>
    static Game BullseyeMode(GameObject board)
    {
        var bullseye = Obj("GameMode").AddComponent<Bullseye>();
        // Ten rounds, so each scoreboard row gets R1 to R10.
        bullseye.amountOfRoundForGame = 10;
        for (int t = 1; t <= 5; t++)
        {
            GameObject target = Obj("Target" + t, board, 0, 0, 300, 300);
            // Only Target1 is active; Target2 to Target5 are not woken after the build.
            if (t > 1) Hidden(target);
            bullseye.bullseyes.Add(target);
            // Rings are built widest first, so smaller rings lie on top. ClickAt(120, 0) misses
            // the 100- and 200-wide rings (half-widths 50 and 100) and lands on the 300-wide ring
            // worth 1, while ClickAt(0, 0) lands on the ring worth 5, unless a later image such as
            // an active Alert holds the point.
            foreach (var (width, score) in new[] { (300, 1), (200, 3), (100, 5) })
            {
                Button button = Btn("Ring" + score, target, 0, 0, null, width, width);
                // While interactable stays false, a click on a ring reports nothing clicked.
                button.interactable = false;
                button.gameObject.AddComponent<Animator>();
                var ring = button.gameObject.AddComponent<UICircleButtonBullseye>();
                ring.score = score;
                // The filling is a child image the size of its ring; a click on it still reaches
                // the ring's button through the parent walk in ClickAt.
                ring.circleFilling = Obj("Filling", button.gameObject, 0, 0, width, width).AddComponent<Image>();
                // The score label sits 25 below the ring's top edge: y 125, 75 and 25 for widths
                // 300, 200 and 100.
                ring.scoreText = Text("Score", button.gameObject, "", 0, width / 2 - 25);
                (ring.defaultFillingColor, ring.animationFillingColor) = (Color.white, new Color(1, 0, 0));
            }
        }
        return bullseye;
    }

    /// <summary>Zombie and emoji prefabs under an inactive holder, blank heads, tiers small, medium and big.</summary>
    static Game ZombiesMode(GameObject board)
    {
        var zombies = Obj("GameMode").AddComponent<Zombies>();
        // Five rounds, so rows get R1 to R5.
        zombies.amountOfRoundForGame = 5;
        // The holder is inactive, so the prefabs under it are neither woken nor clickable;
        // Engine.Clone copies them, and a clone wakes only under an active parent.
        GameObject prefabs = Hidden(Obj("Prefabs"));
        zombies.zombieButtonPrefab = Target("Zombie", prefabs, 0);
        zombies.emojiPrefab = Target("Emoji", prefabs, 0);
        zombies.zombieHeads = Enumerable.Range(0, 5).Select(i => new Sprite()).ToList();
        zombies.possibleSizes = new List<float> { 0.6f, 0.8f, 1 };
        zombies.possibleScores = new List<int> { 5, 3, 1 };
        (zombies.amountOfSmallZombies, zombies.amountOfMediumZombies, zombies.amountOfBigZombies) = (2, 2, 1);
        (zombies.maxSpawnDistanceHorizontal, zombies.maxSpawnDistanceVertical, zombies.minimumButtonSeparation) = (400, 250, 110);
        // Miss spans the whole 1000x600 board and is built before ZombieButtons, so zombies in
        // that later container lie on top and a board click that misses them goes to ScoreMiss.
        Btn("Miss", board, 0, 0, zombies.ScoreMiss, 1000, 600);
        zombies.zombieButtonsContainer = Obj("ZombieButtons", board, 0, 0, 1000, 600);
        GameObject blood = zombies.bloodParticles = Obj("BloodParticles");
        blood.AddComponent<MoveToMousePosition>();
        var particles = blood.AddComponent<GameParticles>();
        particles.particlesContainer = Hidden(Obj("Blood", blood));
        particles.particlesPlayTime = 0.5f;
        return zombies;
    }

    /// <summary>
    /// A 100x100 button with a ButtonZombie of the given score; both prefabs pass 0.
    /// </summary>
    static GameObject Target(string name, GameObject parent, int score)
    {
        Button button = Btn(name, parent, 0, 0, null, 100, 100);
        button.gameObject.AddComponent<ButtonZombie>().score = score;
        return button.gameObject;
    }

    static UITeamScoreboard Row(GameObject scoreboard, int number, int rounds)
    {
        // Rows are 100 apart, from y 250 for Row1 to -250 for Row6, and 90 tall, leaving 10
        // between them.
        GameObject o = Obj("Row" + number, scoreboard, 0, 350 - 100 * number, 400, 90);
        var row = o.AddComponent<UITeamScoreboard>();
        row.nameText = Text("Name", o, "");
        row.nameBoxFilling = Hidden(Obj("NameFill", o));
        // One hidden label and one hidden filling per round, R1..Rk and F1..Fk; each label is
        // hidden through its GameObject and its text component fetched back.
        row.roundsText = Enumerable.Range(1, rounds).Select(k => Hidden(Text("R" + k, o, "").gameObject).GetComponent<TextMeshProUGUI>()).ToArray();
        row.roundBoxFilling = Enumerable.Range(1, rounds).Select(k => Hidden(Obj("F" + k, o))).ToList();
        row.totalScoreText = Text("Total", o, "0");
        return row;
    }

    /// <summary>
    /// A root rect with a layout controller whose rectTransformSaveName is saveName.
    /// </summary>
    static GameObject Area(string name, float x, float y, float width, float height, string saveName)
    {
        GameObject o = Obj(name, null, x, y, width, height);
        Layout(o, saveName);
        return o;
    }

    static void Layout(GameObject o, string saveName)
    {
        var layout = o.AddComponent<UITransformController>();
        layout.rectTransformSaveName = saveName;
        // Each step moves by 10 units or scales by 0.1.
        layout.changePositionAmount = 10;
        layout.changeScaleAmount = 0.1f;
    }

    static void Cursor() => Obj("Cursor").AddComponent<CursorController>().cursor = new Texture2D();

    static UITime TimerPanel()
    {
        // The timer panel is itself a root button at (760, 460), so clicks anywhere on it reach
        // that button.
        GameObject panel = Btn("TimerPanel", null, 760, 460).gameObject;
        var time = panel.AddComponent<UITime>();
        time.panel = panel;
        time.minutesText = Text("Minutes", panel, "0");
        return time;
    }

    static void Alert()
    {
        // The alert's Image covers a full 1920x1080 screen, so while the alert is active, any
        // ClickAt on screen that no later-built image holds lands on it and not on what lies
        // beneath.
        GameObject panel = Obj("Alert", null, 0, 0, 1920, 1080);
        panel.AddComponent<Image>();
        var alert = panel.AddComponent<UIAlert>();
        alert.panel = panel;
        alert.titleText = Text("Title", panel, "", 0, 100);
        alert.descriptionText = Text("Description", panel, "", 0, 40);
        // Both containers sit at y -80 on the same spot: Accept alone, or SelectionAccept and
        // SelectionUndo 200 apart.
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

    /// <summary>
    /// The cast needs the transform to be a RectTransform; x and y are local to the parent, or to
    /// the centre origin for a root, and size defaults to 160x40.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float width = 160, float height = 40)
    {
        var o = new GameObject(name);
        // The parent is set first, so the local position that follows is relative to it.
        if (parent != null) o.transform.parent = parent.transform;
        var rect = (RectTransform)o.transform;
        rect.localPosition = new Vector3(x, y, 0);
        rect.sizeDelta = new Vector2(width, height);
        return o;
    }

    static GameObject Hidden(GameObject o)
    {
        // Returning the object lets calls nest, as in Hidden(Obj(...)).
        o.SetActive(false);
        return o;
    }

    static TextMeshProUGUI Text(string name, GameObject parent, string text, float x = 0, float y = 0)
    {
        var label = Obj(name, parent, x, y).AddComponent<TextMeshProUGUI>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// Input fields get no Image, so ClickAt passes through them to any image beneath.
    /// </summary>
    static TMP_InputField Field(string name, GameObject parent, float x, float y) => Obj(name, parent, x, y).AddComponent<TMP_InputField>();

    static Button Btn(string name, GameObject parent, float x, float y, UnityAction onClick = null, float width = 160, float height = 40)
    {
        GameObject o = Obj(name, parent, x, y, width, height);
        // The Image is what lets ClickAt find the button; click by name needs only the Button.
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
        // The button's own Image is the background; a full-size Fill child image is the foreground
        // and a Label child holds the text.
        text.buttonBackgroundImage = button.GetComponent<Image>();
        text.buttonForegroundImage = Obj("Fill", button.gameObject).AddComponent<Image>();
        text.buttonText = Text("Label", button.gameObject, label);
        return text;
    }
}
