/*
 * Drives the main-menu jobs through the example's command lines: the staff password prompt, the
 * lockout after wrong passwords and changing the password, which must survive Restart. It also
 * covers adding and subtracting play time, the placeholder options of the dropdowns, the teams
 * panel and the options panel. Two last tests build a ProgressBar directly and read the cursor
 * that CursorController set at start.
 */
using MHLab.Patch.Launcher.Scripts.UI;
using StandIn;
using SynoTec;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuJobsTests : ExampleTest
{
    [Fact]
    public void TheStaffPasswordShowsTheAskedPanelAndCancelHidesThePrompt()
    {
        Run("click TimerPanel");
        Assert.True(Shown("PasswordPanel"));
        Run("click PasswordCancel");
        Assert.False(Shown("PasswordPanel"));
        // A wrong password closes the prompt without opening the time setter, and the right one
        // opens it.
        Staff("0000");
        Assert.False(Shown("PasswordPanel"));
        Assert.False(Shown("TimeSetter"));
        Staff();
        Assert.True(Shown("TimeSetter"));
    }

    [Fact]
    public void TheFourthWrongPasswordInARowLoadsLockScene()
    {
        // The correct password in between resets the count, so three more wrong ones still leave
        // the main menu.
        for (int i = 0; i < 3; i++) Staff("0000");
        Staff();
        for (int i = 0; i < 3; i++) Staff("0000");
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        // The fourth wrong password in a row loads LockScene.
        Staff("0000");
        Assert.Equal("LockScene", SceneManager.GetActiveScene().name);
        Assert.False(Shown("MainMenuPanel"));
    }

    [Fact]
    public void AChangedPasswordOpensThePromptFromThenOnAlsoAfterARestart()
    {
        Run("click Options", "click ChangePassword");
        // Changing the password first asks for the current one, so its panel stays closed until
        // that is accepted.
        Assert.False(Shown("ChangePasswordPanel"));
        Run("type PasswordInput 1234", "click PasswordAccept", "type NewPassword 4321", "type ConfirmPassword 4321", "click ChangeAccept");
        Assert.Equal("Password changed", Text("Title"));
        // The new password survives Restart, which resets the engine and starts again at the main
        // menu; the old one no longer opens the time setter.
        Restart();
        Staff("1234");
        Assert.False(Shown("TimeSetter"));
        Staff("4321");
        Assert.True(Shown("TimeSetter"));
    }

    [Fact]
    public void DifferingNewPasswordsChangeNothing()
    {
        Run("click Options", "click ChangePassword", "type PasswordInput 1234", "click PasswordAccept",
            "type NewPassword 4321", "type ConfirmPassword 4322", "click ChangeAccept");
        Assert.Equal("Password didn't match", Text("Title"));
        // On a mismatch the panel closes and the old password stays in force.
        Assert.False(Shown("ChangePasswordPanel"));
        Staff("4321");
        Assert.False(Shown("TimeSetter"));
        Staff();
        Assert.True(Shown("TimeSetter"));
    }

    [Fact]
    public void StaffAddSubtractAndRestartPlayTimeWhichCountsDownInWholeMinutes()
    {
        // Option 1 gives 15 minutes, and the prompt closes after adding.
        AddTime(1);
        Assert.Equal("15", Text("Minutes"));
        Assert.False(Shown("TimeSetter"));
        Run("wait 61");
        // 900 s less 61 leaves 839 s, about 13.98 minutes, shown rounded up as 14.
        Assert.Equal("14", Text("Minutes"));
        AddTime(2);
        // Option 2 adds 30 minutes: 839 + 1800 = 2639 s, shown as 44.
        Assert.Equal("44", Text("Minutes"));
        Staff();
        Run("type TimeInput 4", "click SubtractTime");
        // Subtracting 4 typed minutes leaves 2399 s, shown as 40.
        Assert.Equal("40", Text("Minutes"));
        Staff();
        Run("type TimeInput 100", "click SubtractTime");
        // Subtracting more than is left stops at 0 and never goes below it.
        Assert.Equal("0", Text("Minutes"));
        AddTime(3);
        // Option 3 adds 60 minutes to an empty clock.
        Assert.Equal("60", Text("Minutes"));
        Staff();
        Run("click RestartTime");
        Assert.Equal("0", Text("Minutes"));
    }

    [Fact]
    public void ThePlaceholderOptionOfEitherDropdownLeavesTheTypedText()
    {
        Staff();
        // Option 0 is a placeholder and keeps the typed 20, which AddTime then uses as the minutes
        // to add.
        Run("type TimeInput 20", "pick TimeDropdown 0");
        Assert.Equal("20", Typed("TimeInput"));
        Run("click AddTime");
        Assert.Equal("20", Text("Minutes"));
        Run("click Teams", "click Slot1", "type NewName Champions", "pick NameDropdown 0");
        Assert.Equal("Champions", Typed("NewName"));
        // Name options 1 and 2 fill in Red and Blue, as the rename test also shows.
        Run("pick NameDropdown 2");
        Assert.Equal("Blue", Typed("NewName"));
    }

    [Fact]
    public void TeamsAreAddedUpToSixRestartedAndLeftWithBack()
    {
        Run("click Teams");
        Assert.False(Shown("MainMenuPanel"));
        Assert.Equal(new[] { "Team 1", "Team 2" }, TeamNames());
        Assert.False(Shown("Slot3"));
        // Five additions to the default two reach the cap of six teams.
        for (int i = 0; i < 5; i++) Run("click AddTeam");
        Assert.Equal(new[] { "Team 1", "Team 2", "Team 3", "Team 4", "Team 5", "Team 6" }, TeamNames());
        Assert.Equal("Team 6", Label("Slot6"));
        Run("click RestartTeams");
        Assert.Equal(new[] { "Team 1", "Team 2" }, TeamNames());
        Assert.False(Shown("Slot3"));
        Run("click Back");
        Assert.False(Shown("TeamsPanel"));
        Assert.True(Shown("MainMenuPanel") && Shown("LogoPanel") && Shown("TimerPanel"));
    }

    [Fact]
    public void InRemoveModeASlotRemovesItsTeamAndThenSlotsOpenTeamsAgain()
    {
        Run("click Teams", "click AddTeam", "click RemoveTeam", "click Slot2");
        Assert.Equal(new[] { "Team 1", "Team 3" }, TeamNames());
        // The slots shift left after a removal, so Slot2 now labels Team 3 and Slot3 is hidden.
        Assert.Equal("Team 3", Label("Slot2"));
        Assert.False(Shown("Slot3"));
        // Remove mode lasts for one removal: the next click on a slot opens that team and removes
        // nothing.
        Run("click Slot2");
        Assert.Equal(new[] { "Team 1", "Team 3" }, TeamNames());
        Assert.Equal("Team 3", Text("TeamTitle"));
    }

    [Fact]
    public void ASlotOpensItsTeamToRenameByTypingOrChoosingOrToRemove()
    {
        Run("click Teams", "click Slot2");
        // A team's panel takes the place of the main container.
        Assert.False(Shown("MainContainer"));
        Assert.Equal("Team 2", Text("TeamTitle"));
        Run("type NewName Champions", "click ChangeName");
        Assert.Equal(new[] { "Team 1", "Champions" }, TeamNames());
        Assert.Equal("Champions", Label("Slot2"));
        // Picking name option 1 and confirming renames the team to Red.
        Run("click Slot1", "pick NameDropdown 1", "click ChangeName");
        Assert.Equal(new[] { "Red", "Champions" }, TeamNames());
        // Removing one of the two teams leaves a single slot shown.
        Run("click Slot1", "click Remove");
        Assert.Equal(new[] { "Champions" }, TeamNames());
        Assert.False(Shown("Slot2"));
    }

    [Fact]
    public void OptionsOpenAndClose()
    {
        Run("click Options");
        Assert.True(Shown("OptionsPanel"));
        Run("click CloseOptions");
        Assert.False(Shown("OptionsPanel"));
    }

    [Fact]
    public void TheProgressBarsRightAnchorFollowsProgressEachFrame()
    {
        // The bar is built without any scene, with only its inner RectTransform set.
        var bar = new GameObject("ProgressBar").AddComponent<ProgressBar>();
        bar.InnerProgressBar = (RectTransform)new GameObject("Inner").transform;
        bar.InnerProgressBar.anchorMax = new Vector2(0, 0.5f);
        bar.Progress = 0.25f;
        Engine.Frame();
        // After one frame the right anchor's x equals the progress of 0.25, and y keeps its 0.5.
        Assert.Equal((0.25f, 0.5f), (bar.InnerProgressBar.anchorMax.x, bar.InnerProgressBar.anchorMax.y));
        bar.Progress = 1;
        Engine.Frame();
        Assert.Equal(1, bar.InnerProgressBar.anchorMax.x);
    }

    [Fact]
    public void TheCursorTextureIsSetAsASoftwareCursorAtStart()
    {
        Texture2D texture = GameObject.Find("Cursor").GetComponent<CursorController>().cursor;
        Assert.Same(texture, UnityEngine.Cursor.current.texture);
        Assert.Equal(CursorMode.ForceSoftware, UnityEngine.Cursor.current.mode);
    }
}
