/*
 * Drives the Bullseye and Zombies scenes through the example's command lines and checks the
 * scoreboard, the turn highlight, targets, zombies, the winner display and the layout tool. The
 * commands are clicks on a named object or a screen point, typed text, dropdown picks and waits.
 * The helpers read each team's row from UITeams, and a round box that is hidden counts as no
 * score. Each test starts at the main menu through the ExampleTest constructor. Most tests add
 * paid time first, because a game with no time left ignores clicks.
 */
using System;
using System.Globalization;
using System.Linq;
using StandIn;
using SynoTec;
using SynoTec.GameMode;
using SynoTec.Teams;
using SynoTec.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class GameJobsTests : ExampleTest
{
    /// <summary>
    /// The cast holds only while the Zombies scene's game is current; with Bullseye current it
    /// throws InvalidCastException.
    /// </summary>
    static Zombies ZombiesGame => (Zombies)Game.instance;

    /// <summary>
    /// Team index 0 is the first team, matching the order TeamsController keeps its teams in.
    /// </summary>
    static UITeamScoreboard Row(int team) => UITeams.instance.uiTeams[team];

    /// <summary>A round's score as the scoreboard shows it, or null while its box is hidden.</summary>
    static string Score(int team, int round) => Row(team).roundsText[round].gameObject.activeSelf ? Row(team).roundsText[round].text : null;

    /// <summary>
    /// Both fillings must be active, so this checks whose turn it is and which round in one call; a
    /// later round of the same team fails.
    /// </summary>
    static bool Highlighted(int team, int round) => Row(team).nameBoxFilling.activeSelf && Row(team).roundBoxFilling[round].activeSelf;

    /// <summary>
    /// The "R" format with the invariant culture makes the command text parse back to the exact
    /// float, even under a locale that writes a decimal comma.
    /// </summary>
    static void ClickAt(Component target) => Run(string.Format(CultureInfo.InvariantCulture, "click {0:R} {1:R}", target.transform.position.x, target.transform.position.y));

    /// <summary>
    /// A faded zombie or a locked button both count as not visible, so the check needs full opacity
    /// and an interactable button together.
    /// </summary>
    static bool Visible(ButtonZombie zombie) => zombie.GetComponent<Image>().color.a == 1 && zombie.GetComponent<Button>().interactable;

    /// <summary>
    /// The wait of 1.1 s lets the turn pass before the next throw; the bullseye test below shows
    /// the score arriving within 0.5 s and the target changing only between 0.5 s and 1.1 s.
    /// </summary>
    static void Throw(string at) => Run("click " + at, "wait 1.1");

    [Fact]
    public void WithNoTimeLeftAGameShowsTimeIsOverAndItsAcceptReturnsToTheMainMenu()
    {
        Staff();
        // One typed minute. After 30 s the display still reads 1, so the shown minutes are rounded
        // up.
        Run("type TimeInput 1", "click AddTime", "click PlayZombies", "wait 30");
        Assert.Equal("1", Text("Minutes"));
        Assert.False(Shown("Alert"));
        // 30 + 31 = 61 s passes the 60 s that were bought, so the count reaches 0 and the alert
        // title appears.
        Run("wait 31");
        Assert.Equal("0", Text("Minutes"));
        Assert.Equal("Time is over", Text("Title"));
        // With the time out, a click right on a zombie registers no hit.
        ClickAt(ZombiesGame.zombieButtons[0]);
        Assert.Empty(ZombiesGame.hitButtons);
        Run("click Accept");
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void EachModeStartsWithTheTeamsOnTheScoreboardAndMenuReturns()
    {
        AddTime();
        Run("click Teams", "click AddTeam", "click Back", "click PlayBullseye");
        Assert.Equal("Bullseye", SceneManager.GetActiveScene().name);
        // Only active rows are counted, since the scoreboard's unused rows stay hidden.
        Assert.Equal(new[] { "Team 1", "Team 2", "Team 3" }, UITeams.instance.uiTeams.Where(r => r.gameObject.activeSelf).Select(r => r.nameText.text));
        Assert.True(Highlighted(0, 0));
        Run("click Menu");
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Run("click PlayZombies");
        Assert.Equal("Zombies", SceneManager.GetActiveScene().name);
        // The third team added in the menu is still the third row after going back to the menu and
        // into the other mode.
        Assert.Equal("Team 3", Row(2).nameText.text);
        // UpdatedScores is read as a static member holding a delegate. A single entry after two
        // scene loads means the first scene's handler did not stay subscribed next to the second
        // one's.
        Assert.Single(((Delegate)UpdatedScores.GetValue(null)).GetInvocationList());
    }

    [Fact]
    public void ABullseyeHitScoresForTheTeamWhoseTurnItIsAndTheTargetFollowsTheRound()
    {
        AddTime();
        // A click at the centre (0, 0) is worth 5 points, and a click at (120, 0) further out is
        // worth 1.
        Run("click PlayBullseye", "click 0 0", "wait 2");
        Assert.Equal("5", Score(0, 0));
        Assert.Equal("5", Row(0).totalScoreText.text);
        Assert.True(Highlighted(1, 0));
        Assert.False(Highlighted(0, 0));
        // After the second team's throw, round 0 is complete, so the highlight moves to the first
        // team in round 1.
        Run("click 120 0", "wait 0.5");
        Assert.Equal("1", Score(1, 0));
        Assert.True(Highlighted(0, 1));
        Assert.True(Shown("Target1"));
        // The target for round 1 replaces the first one only between 0.5 s and 1.1 s after the
        // throw, later than the highlight moves.
        Run("wait 0.6");
        Assert.False(Shown("Target1"));
        Assert.True(Shown("Target2"));
    }

    [Fact]
    public void ARingRefusesAPointOutsideItsCircleAndAnyClickWithoutTime()
    {
        // Without paid time even a click on a ring object scores nothing.
        Run("click PlayBullseye", "click Ring5");
        Assert.Null(Score(0, 0));
        Run("click Menu");
        AddTime();
        // (140, 140) lies about 198 units from the centre, further than (120, 0), which still
        // scores 1, so it falls outside every ring.
        Run("click PlayBullseye", "click 140 140");
        Assert.Null(Score(0, 0));
        Run("click 120 0");
        Assert.Equal("1", Score(0, 0));
        Run("click Logo", "type PasswordInput 1234", "click PasswordAccept", "click GameArea");
        for (int i = 0; i < 8; i++) Run("click MoveRight");
        // After eight MoveRight steps a click at x 80 scores 5, as the centre hit at (0, 0) did
        // before, so the rings moved with the game area; the throw counts for the second team.
        Run("click CloseLayout", "click 80 0");
        Assert.Equal("5", Score(1, 0));
    }

    [Fact]
    public void TheTargetShownFollowsRoundsZeroToFourThenAgainForFiveToNineAndNoneAfter()
    {
        AddTime();
        Run("click PlayBullseye");
        var bullseye = (Bullseye)Game.instance;
        var shown = new int[10];
        for (int round = 0; round < 10; round++)
        {
            // Two throws complete one round for the two default teams; calling Score directly
            // skips the click handling.
            bullseye.Score(1);
            bullseye.Score(1);
            Run("wait 1.1");
            // FindIndex gives -1 when no target is active.
            shown[round] = bullseye.bullseyes.FindIndex(t => t.activeSelf);
        }
        // After round r the target of round r + 1 shows, as index (r + 1) mod 5: after round 3 it
        // is 4, after round 4 it is 0, and after the tenth and last round none is shown.
        Assert.Equal(new[] { 1, 2, 3, 4, 0, 1, 2, 3, 4, -1 }, shown);
    }

    [Fact]
    public void AZombieHitShowsBloodAtTheClickLocksEveryZombieThenScores()
    {
        AddTime();
        Run("click PlayZombies");
        ButtonZombie zombie = ZombiesGame.zombieButtons[0];
        ClickAt(zombie);
        // The blood effect appears at once, but the score waits, and until then every zombie is
        // locked against a second hit.
        Assert.True(Shown("Blood"));
        Assert.Equal(zombie.transform.position.x, GameObject.Find("BloodParticles").transform.position.x);
        Assert.All(ZombiesGame.zombieButtons, z => Assert.False(z.GetComponent<Button>().interactable));
        Assert.Null(Score(0, 0));
        Run("wait 0.5");
        Assert.False(Shown("Blood"));
        // Half a second later the blood is gone, the zombie's own score value is entered and the
        // turn passes to the second team.
        Assert.Equal(zombie.score.ToString(), Score(0, 0));
        Assert.True(Highlighted(1, 0));
        // The zombie stays visible for the second team because only the first team hit it.
        Assert.True(Visible(zombie));
        Run("click 0 0", "wait 0.5");
        // A click at (0, 0) hits no zombie and records 0 for the second team.
        Assert.Equal("0", Score(1, 0));
        // Back on the first team's turn, the zombie it hit is hidden while the others remain.
        Assert.False(Visible(zombie));
        Assert.True(Visible(ZombiesGame.zombieButtons[1]));
    }

    [Fact]
    public void ZombieTiersGoSmallMediumBigAndSpawnPointsKeepWithinEachAxisLimitAndApart()
    {
        SceneManager.LoadScene("Zombies");
        // The first frame makes the queued scene load take effect. The limit is changed before the
        // second frame, so the zombies checked below are placed with 1200.
        Engine.Frame();
        ZombiesGame.maxSpawnDistanceHorizontal = 1200;
        Engine.Frame();
        var zombies = ZombiesGame.zombieButtons;
        // Smaller zombies score more: the two at scale 0.6 give 5 and the two at 0.8 give 3. The
        // last one at full scale is the Emoji clone, worth 0.
        Assert.Equal(new[] { 5, 5, 3, 3, 1, 0 }, zombies.Select(z => z.score));
        // Math.Abs lets a zombie whose x scale is negative pass with the same size.
        Assert.Equal(new[] { 0.6f, 0.6f, 0.8f, 0.8f, 1, 1 }, zombies.Select(z => Math.Abs(z.transform.localScale.x)));
        Assert.Equal("Emoji(Clone)", zombies[5].gameObject.name);
        foreach (ButtonZombie a in zombies)
        {
            // Each axis keeps a quarter of its limit clear of the centre: 1200 / 4 = 300 across
            // and 250 / 4 = 62.5 up and down.
            Assert.InRange(Math.Abs(a.transform.localPosition.x), 1200 / 4f, 1200);
            Assert.InRange(Math.Abs(a.transform.localPosition.y), 250 / 4f, 250);
            foreach (ButtonZombie b in zombies.Where(b => b != a))
                Assert.True(Vector3.Distance(a.transform.localPosition, b.transform.localPosition) > 110);
        }
    }

    [Fact]
    public void AZombieIsHiddenOnTheTurnsOfATeamThatHitItAndBackAfterUndo()
    {
        AddTime();
        Run("click PlayZombies");
        ButtonZombie zombie = ZombiesGame.zombieButtons[2];
        ClickAt(zombie);
        // The first team hits zombie 2 and the second team misses, so on the first team's next
        // turn the zombie is hidden.
        Run("wait 0.5", "click 0 0", "wait 0.5");
        Assert.False(Visible(zombie));
        // The first Undo takes back the miss, returning to the second team's turn, for which the
        // zombie shows.
        Run("click Undo");
        Assert.True(Visible(zombie));
        // The second Undo takes back the hit itself, so the zombie no longer lists the first team
        // and can be hit and scored again.
        Run("click Undo");
        Assert.True(Highlighted(0, 0));
        Assert.Empty(zombie.teamsHit);
        ClickAt(zombie);
        Run("wait 0.5");
        Assert.Equal(zombie.score.ToString(), Score(0, 0));
    }

    [Fact]
    public void UndoTakesTheLastThrowOffTheScoreboard()
    {
        AddTime();
        // An Undo before any throw leaves the first turn in place.
        Run("click PlayBullseye", "click Undo");
        Assert.True(Highlighted(0, 0));
        Throw("0 0");
        Throw("0 0");
        // Undo removes the second team's 5: its box is hidden again, its total drops to 0 and the
        // turn is its own again, while the first team keeps its 5.
        Run("click Undo");
        Assert.Null(Score(1, 0));
        Assert.Equal("0", Row(1).totalScoreText.text);
        Assert.True(Highlighted(1, 0));
        Assert.Equal("5", Score(0, 0));
    }

    [Fact]
    public void AfterTheLastThrowTheWinnerIsShownTheTotalsKeptAndTheMainMenuLoads()
    {
        AddTime();
        Run("click PlayBullseye");
        Throw("0 0");
        // NewGame clears the throw just made, so the totals below come from the ten rounds alone.
        Run("click NewGame");
        Assert.Null(Score(0, 0));
        for (int round = 0; round < 10; round++)
        {
            Throw("0 0");
            Throw("120 0");
        }
        Assert.True(Game.instance.finishedGame);
        Assert.Equal("Team 1", Text("WinnerName"));
        Run("wait 2");
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        // 10 rounds of 5 and 10 rounds of 1 give 50 and 10, and these totals are still held after
        // the return to the main menu.
        Assert.Equal(new[] { 50, 10 }, TeamsController.instance.teams.Select(t => t.totalScore));
    }

    [Fact]
    public void ATieNamesEveryBestTeamInTurn()
    {
        AddTime();
        Run("click PlayBullseye");
        // Nineteen throws plus the last click are 20 centre hits, 5 each, leaving both teams at
        // 50.
        for (int i = 0; i < 19; i++) Throw("0 0");
        Run("click 0 0", "wait 0.25");
        Assert.Equal("We have a tie", Text("WinnerName"));
        float scale = GameObject.Find("Winner").transform.localScale.x;
        // A scale strictly between 0.1 and 0.9 at 0.25 s shows the winner display still growing.
        Assert.InRange(scale, 0.1f, 0.9f);
        Run("wait 1");
        // After the tie message, the tied teams' names are shown one after another in team order.
        Assert.Equal("Team 1", Text("WinnerName"));
        Run("wait 1.5");
        Assert.Equal("Team 2", Text("WinnerName"));
    }

    [Fact]
    public void TheLayoutToolMovesScalesAndKeepsTheChosenAreaAlsoAfterARestart()
    {
        AddTime();
        Run("click PlayBullseye", "click Logo");
        // In a game the logo asks for the staff password before the layout panel opens.
        Assert.False(Shown("LayoutPanel"));
        Run("type PasswordInput 1234", "click PasswordAccept", "click LogoArea");
        var layout = SizeAndPositionsController.instance;
        // The chosen area's button takes the selected colour and the others keep the default one.
        Assert.Equal(layout.selectedColorImageButton, layout.logoButton.GetComponent<UITextButton>().buttonForegroundImage.color);
        Assert.Equal(layout.defaultColorImageButton, layout.topPanelButton.GetComponent<UITextButton>().buttonForegroundImage.color);
        Run("click MoveLeft", "click MoveLeft", "click Taller");
        Restart();
        AddTime();
        Run("click PlayZombies");
        // The layout chosen in Bullseye is kept through Restart and also applies in Zombies: two
        // MoveLeft steps end at x 740, and Taller gives a y scale of 1.1.
        Assert.Equal((740f, 1.1f), (GameObject.Find("Logo").transform.position.x, GameObject.Find("Logo").transform.localScale.y));
    }

    [Fact]
    public void ATeamsLayoutIsKeptPerTeamCountAndResetRestoresTheDefault()
    {
        AddTime();
        Run("click PlayBullseye", "click Logo", "type PasswordInput 1234", "click PasswordAccept", "click TeamsArea", "click MoveUp");
        // One MoveUp lifts the scoreboard from y 0 to 10 for two teams.
        Assert.Equal(10, GameObject.Find("Scoreboard").transform.position.y);
        Run("click Menu", "click Teams", "click AddTeam", "click Back", "click PlayBullseye");
        // Three teams have a layout of their own, still at the default y 0.
        Assert.Equal(0, GameObject.Find("Scoreboard").transform.position.y);
        Run("click Menu", "click Teams", "click RemoveTeam", "click Slot3", "click Back", "click PlayBullseye");
        // Back at two teams, the layout saved for two teams returns.
        Assert.Equal(10, GameObject.Find("Scoreboard").transform.position.y);
        Run("click Logo", "type PasswordInput 1234", "click PasswordAccept", "click TeamsArea", "click Reset", "click Menu", "click PlayBullseye");
        // Reset brings the two-team layout back to y 0.
        Assert.Equal(0, GameObject.Find("Scoreboard").transform.position.y);
    }
}
